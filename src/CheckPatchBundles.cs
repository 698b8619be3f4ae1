/*
 * Tries to load, from local storage, every asset bundle the game tables name, so a missing or
 * broken bundle shows up as an error. Start asks SelectorDB to load its tables; the callback
 * _OnLoadTableEnd walks sheet 0 of the unit, unit card, spell card and skill tables and calls
 * LoadAssetBundle for each image and effect id. LoadAssetBundle turns a type and name into a file
 * URL and starts a LoadBundle coroutine, which throws on a load error and otherwise unloads the
 * bundle at once, so nothing stays loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckPatchBundles:MonoBehaviour
{
    CardUnit_Data_Param _param = null;
    Units_Data_Param _unitParam = null;

    CARD_TYPE _cardType;
    ELEMENTAL _elemental = ELEMENTAL.BLUE;
    void Start()
    {
        // The checks start only from the callback, after LoadTable reports completion, because
        // they read sheets from SelectorDB.
        SelectorDB.Instance.LoadTable(_OnLoadTableEnd);
    }

    void _OnLoadTableEnd()
    {
        Units_Data_Sheet Udata = SelectorDB.Instance.GetSheet<Units_Data_Sheet>(0);
        foreach ( Units_Data_Param sheetU in Udata.list)
        {
            // Rows with cost 999 are skipped entirely, including their effect bundles.
            if ( sheetU.cost == 999 )
            {
                continue;
            }

            string bundleName = sheetU.unit_img_id.ToString();
            // 1. 유닛 이미지
            LoadAssetBundle(BundlesType.UNIT, bundleName);

            // An effect id of 0 means there is no bundle to check; any other number becomes its
            // decimal text as the bundle name, e.g. 1203 gives "1203".
            if(sheetU.atk_fx != 0)
            {
                string effectbundleName = sheetU.atk_fx.ToString();
                LoadAssetBundle(BundlesType.EFFECT, effectbundleName);
            }           

            if(sheetU.hit_fx != 0)
            {
                string effectbundleName = sheetU.hit_fx.ToString();
                LoadAssetBundle(BundlesType.EFFECT, effectbundleName);
            }    
        }

        CardUnit_Data_Sheet data = SelectorDB.Instance.GetSheet<CardUnit_Data_Sheet>(0);
        foreach (CardUnit_Data_Param sheet in data.list)
        {
            string bundleName = sheet.cardimg_id.ToString();

            if ( sheet.cost == 999 )
            {
                continue;
            }
            // Any image id containing lb, lw or lr anywhere is checked only as a lrig icon named
            // Face_ plus the id, e.g. "lb01" gives "Face_lb01"; other ids are checked as card and
            // character icon bundles.
            if( bundleName.Contains("lb") || bundleName.Contains("lw") || bundleName.Contains("lr"))
            {
                LoadAssetBundle(BundlesType.LURIGICON, "Face_" + bundleName);
            }
            else
            {
                LoadAssetBundle(BundlesType.CARD, bundleName);
                LoadAssetBundle(BundlesType.CHARICON, bundleName);
                
                // A _2-suffixed bundle is tried as well in both sets, e.g. "c10" also tries
                // "c10_2".
                try {
                    LoadAssetBundle(BundlesType.CARD, bundleName + "_2");
                } catch (System.Exception) {
                    Debug.LogError("Checkt Bundles Unit error:" + bundleName + "_2");;
                }
                try {
                    LoadAssetBundle(BundlesType.CHARICON, bundleName + "_2");
                } catch (System.Exception) {
                    Debug.LogError("Checkt Bundles CHARICON error:" + bundleName + "_2");;
                }
            }
        }

        CardSpell_Data_Sheet scData = SelectorDB.Instance.GetSheet<CardSpell_Data_Sheet>(0);
        foreach(CardSpell_Data_Param sheetSC in scData.list)
        {
            string bundleName = sheetSC.cardimg_id.ToString();
            // Spell cards are not filtered by cost; every row's card image is checked.
            LoadAssetBundle(BundlesType.CARD, bundleName);
            
            if (sheetSC.cast_fx != 0)
            {
                string casteffectbundleName = sheetSC.cast_fx.ToString();
                LoadAssetBundle(BundlesType.EFFECT, casteffectbundleName);
            }
                        
            if (sheetSC.hit_fx != 0)
            {
                string hiteffectbundleName = sheetSC.hit_fx.ToString();
                LoadAssetBundle(BundlesType.EFFECT, hiteffectbundleName);
            }
            
        }
        

        Skill_Data_Sheet skilldata = SelectorDB.Instance.GetSheet<Skill_Data_Sheet>(0);
        foreach (Skill_Data_Param sheetS in skilldata.list)
        {
            // Skill effect ids are compared against 0f; a nonzero value's ToString text is the
            // bundle name.
            if (sheetS.cast_fx != 0f)
            {
                string casteffectbundleName = sheetS.cast_fx.ToString();
                LoadAssetBundle(BundlesType.EFFECT, casteffectbundleName);
            }

            if (sheetS.hit_fx != 0f)
            {
                string hiteffectbundleName = sheetS.hit_fx.ToString();
                LoadAssetBundle(BundlesType.EFFECT, hiteffectbundleName);
            }
        }

    }

    void LoadAssetBundle(BundlesType TYPE, string bundleName)
    {
        string path = string.Empty;
        string deviceName = string.Empty;
        string fileType = string.Empty;
        string fileExtension = ".unity3d";
        string fileName = string.Empty;

        
        // Maps the bundle type to its folder and file-name part; a type without a case here leaves
        // fileType empty.
        switch (TYPE)
        {
            case BundlesType.UNIT:
                fileType = "prefab_unit";
                break;
            case BundlesType.CARD:
                fileType = "texture_card";
                break;
            case BundlesType.CHARICON:
                fileType = "texture_charicon";
                break;
            case BundlesType.LURIGICON:
                fileType = "texture_lrigicon";
                break;
            case BundlesType.BACKGROUND:
                fileType = "texture_background";
                break;
            case BundlesType.EFFECT:
                fileType = "prefab_effect";
                break;
        }

        path = "file:///" + UnityEngine.Application.persistentDataPath + "/Resources/Bundle/android/" + fileType + "/";

        deviceName = "android";

        // Example: CARD with bundleName "c001" gives android_texture_card_c001.unity3d inside
        // .../Bundle/android/texture_card/.
        fileName = deviceName + "_" + fileType + "_" + bundleName + fileExtension;

        // Each call starts its own coroutine, so all checks run interleaved without waiting for
        // one another.
        StartCoroutine(LoadBundle(path + fileName, bundleName.ToLower(), TYPE));
    }

    IEnumerator LoadBundle(string docPath, string bundleName, BundlesType TYPE)
    {
        using (WWW www = new WWW(docPath))
        {
            yield return www;

            // A missing or unreadable file sets error; the throw ends this coroutine, and the
            // message names the bundle type.
            if (www.error != null)
            {
                throw new System.Exception( "Checkt Bundles error:" + www.error + " " + TYPE.ToString());
            }

            if (www.isDone)
            {
                // Unload(false) drops the bundle but keeps assets already loaded from it; none are
                // loaded here, so nothing is held afterwards.
                www.assetBundle.Unload(false);
                www.Dispose();
            }
        }
    }
}
