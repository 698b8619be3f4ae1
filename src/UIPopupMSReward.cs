/*
 * Shows a reward popup that lists one icon row per reward kind. Each UIItemMSReward picks its
 * display by the category UIUtil derives from the kind: card categories load a thumbnail texture,
 * items use an atlas sprite, and notifications hide both. UIPopupMSReward fills the title, the
 * description and the rows, stores a callback and opens itself. DisableUI runs that callback once
 * and drops it, while ClearCallBack drops it without running it.
 */
using UnityEngine;

public class UIItemMSReward : MonoBehaviour
{
    #region 변수
    public ImageLoader imgLoader;
    public UISprite sprItemIcon;

    public UILabel labelName;

    #endregion
    /// <summary>
    /// LRIG and SIGN read card unit params and take the name field, while ARTS and SPELL read spell
    /// params and take name_jp. A category not listed in the switch leaves both visuals in whatever
    /// state they were before.
    /// </summary>
    public void SetItem(int kind)
    {
        UIUtil.CATEGORY ct = UIUtil.GetCategory(kind);

        ParamBase pb = null;
        switch(ct)
        {
            case UIUtil.CATEGORY.LRIG:
            case UIUtil.CATEGORY.SIGN:
                NGUITools.SetActive(sprItemIcon.gameObject, false);
                NGUITools.SetActive(imgLoader.gameObject, true);
                sprItemIcon.spriteName = string.Empty;
                pb = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(kind);
                if (pb != null)
                {
                    imgLoader.LoadTexture("texture_cardthumnail", ResPath.GenCardName(UIUtil.GetCardType(kind), pb, CARD_IMAGE_TYPE.THUMNAIL));
                }

                if (labelName != null)
                {
                    labelName.text = (pb as CardUnit_Data_Param).name;
                }
                break;
            case UIUtil.CATEGORY.ARTS:
            case UIUtil.CATEGORY.SPELL:
                NGUITools.SetActive(sprItemIcon.gameObject, false);
                NGUITools.SetActive(imgLoader.gameObject, true);
                sprItemIcon.spriteName = string.Empty;
                pb = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(kind);
                if (pb != null)
                {
                    imgLoader.LoadTexture("texture_cardthumnail", ResPath.GenCardName(UIUtil.GetCardType(kind), pb, CARD_IMAGE_TYPE.THUMNAIL));
                }

                if (labelName != null)
                {
                    labelName.text = (pb as CardSpell_Data_Param).name_jp;
                }
                break;
            case UIUtil.CATEGORY.ITEM:
                NGUITools.SetActive(sprItemIcon.gameObject, true);
                NGUITools.SetActive(imgLoader.gameObject, false);
                
                Item_Data_Param ip = SelectorDB.Instance.GetParam<Item_Data_Param>(kind);

                sprItemIcon.spriteName = ip.item_img;
                // Resizes the sprite to the pixel size of the newly chosen atlas image.
                sprItemIcon.MakePixelPerfect();

                if (labelName != null)
                {
                    labelName.text = ip.name;
                }
                break;
            case UIUtil.CATEGORY.NOTIFICANTION:
                NGUITools.SetActive(sprItemIcon.gameObject, false);
                NGUITools.SetActive(imgLoader.gameObject, false);
                break;
        }
        
    }
}
 
public class UIPopupMSReward : UIPopUp {
    public UILabel labelTitle;
    public UILabel labelDesc;

    public GameObject prefab;
    public UIGrid grid;

    System.Action m_action;


    /// <summary>
    /// Rows are built in the order of kinds; an empty array leaves the grid empty but still opens
    /// the popup.
    /// </summary>
    public void SetItems(string title, string desc, int[] kinds, System.Action action)
    {
        labelTitle.text = title;
        labelDesc.text = desc;

        // Rows from a previous call are detached and destroyed before the new entries are added.
        for (int i = grid.transform.childCount - 1; i >= 0; --i)
            NGUITools.Destroy(grid.transform.GetChild(i).gameObject);
        foreach(int k in kinds)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, prefab);
                        
            UIItemMSReward itemReward = go.GetComponent<UIItemMSReward>();
            itemReward.SetItem(k);
        }

        // Replaces any callback stored by an earlier call without running it.
        m_action = action;

        grid.Reposition();
        OpenUI();
    }

    public void SetItem(string title, string desc, int kind, System.Action action)
    {
        // 타이틀 / 보상 / 보상목록
        labelTitle.text = title;
        labelDesc.text = desc;
        // Unlike SetItems, this does not remove earlier rows, so the new row is added next to any
        // rows already in the grid.
        GameObject go = NGUITools.AddChild(grid.gameObject, prefab);

        UIItemMSReward itemReward = go.GetComponent<UIItemMSReward>();
        itemReward.SetItem(kind);
        
        // 액션 저장
        m_action = action;

        grid.Reposition();
        OpenUI();
    }

    public void ClearCallBack()
    {
        m_action = null;
    }

    public override void DisableUI()
    {
        // The callback is cleared after it runs, so disabling the popup again does not repeat it.
        if(m_action != null)
        {
            m_action();
            m_action = null;
        }
    }
}
