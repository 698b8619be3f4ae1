/*
 * Shows one arts cut-in panel. setArtsCut places and textures the lrig illustration and the arts
 * card image, tints the caption with gradient colors from the current lrig's cutscene record, and
 * sets the caption to the arts card's flavor text. PlayArtsCut and StopArtsCut only start and stop
 * the particle effect, so setArtsCut should run before playing.
 */
using UnityEngine;

public class ArtsCutScene : MonoBehaviour 
{
    public CommonEffect _Main;
    public ImageLoader _Lrig;
    public ImageLoader _Arts;
    public EffectLabel _Text;

    public void setArtsCut( int nArtsIdx, string strArts )
    {
        Cutscene_Data_Param pCutscene = new Cutscene_Data_Param();
        // The cutscene record is looked up by the current lrig's index, not by nArtsIdx. If no
        // record is found, nothing on screen changes, including the caption.
        pCutscene = SelectorDB.Instance.GetParam<Cutscene_Data_Param>( SelectorData.InGameData._Lrig._idx, 0 );

        if ( pCutscene != null )
        {
            Color color1 = HexToColor( pCutscene.topcolor );
            Color color2 = HexToColor( pCutscene.botcolor );

            _Lrig.transform.localPosition = new Vector3( pCutscene.x, pCutscene.y, 0.0f );
            _Lrig.LoadTexture( "texture_lrigillust", ResPath.GenCardName( SelectorData.InGameData._Lrig, CARD_IMAGE_TYPE.ILLUST ) );
            _Arts.LoadTexture( "texture_cardoriginal", "deck_" + strArts );
            _Text.topColor = color1;
            _Text.bottomColor = color2;

            CardSpell_Data_Param pCard = new CardSpell_Data_Param();
            pCard = SelectorDB.Instance.GetParam<CardSpell_Data_Param>( nArtsIdx, 0 );

            if( pCard != null )
            {
                _Text.Text = pCard.flavortext;
                SelectorLog.Instance.DebugLog( "ArtsCut Text : " + pCard.flavortext );
            }
            else
            {
                SelectorLog.Instance.DebugErrorLog( "ArtsCut Text Load Fail: " + nArtsIdx );
            }
        }
    }

    public void PlayArtsCut()
    {
        _Main.Play();
    }

    public void StopArtsCut()
    {
        _Main.Stop();
    }

    Color HexToColor( string hex )
    {
        // Reads the first six characters as two-digit hex pairs, so "FF8000" gives r 255, g 128, b
        // 0, with alpha always 255. A string shorter than six characters throws.
        byte r = byte.Parse( hex.Substring( 0, 2 ), System.Globalization.NumberStyles.AllowHexSpecifier );
        byte g = byte.Parse( hex.Substring( 2, 2 ), System.Globalization.NumberStyles.AllowHexSpecifier );
        byte b = byte.Parse( hex.Substring( 4, 2 ), System.Globalization.NumberStyles.AllowHexSpecifier );
        return new Color32( r, g, b, 255 );
    }

}
