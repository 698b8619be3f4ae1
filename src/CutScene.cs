/*
 * Runs the arts cut-in that pauses play before an arts card takes effect. ShowArtsCut sets the
 * shared pause flag, then picks and starts the panel indexed by the current lrig's element. While
 * paused, Update counts frame time and calls EndArtsCut once the configured cut time passes.
 * EndArtsCut clears the pause, hides the panel and fires the card's arts.
 */
using UnityEngine;

public class CutScene : MonoBehaviour 
{
    public ArtsCutScene[] _ArtsCut;

    float   _fAniTime;
    int     _nColor;
    CardObj _ArtsCard;
    bool    _bEndCut;
    Vector3 _v3Local;

    void Start()
    {

    }

    void Update()
    {
        if( SelectorData.InGameData._bGamePause && !_bEndCut )
        {
            _fAniTime += Time.deltaTime;

            if( _fAniTime > SelectorData.InGameData._fArtsCutTime )
            {
                EndArtsCut();
            }
        }
    }

    public void ShowArtsCut( int nArtsIdx, CardObj pArtscard, Vector3 v3 )
    {
        _ArtsCard = new CardObj();
        _ArtsCard = pArtscard;
        _bEndCut = false;
        _v3Local = v3;
        _fAniTime = 0.0f;
        SelectorData.InGameData._bGamePause = true;

        // The element enum's integer value indexes _ArtsCut directly, so the array order must
        // match that enum.
        _nColor = (int)SelectorData.InGameData._Lrig._elemental;
        _ArtsCut[_nColor].gameObject.SetActive( true );
        _ArtsCut[_nColor].setArtsCut( nArtsIdx, _ArtsCard.getCardName() );
        _ArtsCut[_nColor].PlayArtsCut();
    }

    public void EndArtsCut()
    {
        // A null card means no cut is pending, so a repeated end call does nothing.
        if( _ArtsCard == null )
        {
            return;
        }

        _fAniTime = 0.0f;
        SelectorData.InGameData._bGamePause = false;
        _ArtsCut[_nColor].StopArtsCut();
        _ArtsCut[_nColor].gameObject.SetActive( false );

        if( _ArtsCard.getAllyType() == "ally" )
        {
            _ArtsCard.ActiveArts( _ArtsCard.getIndex(), eSummonType._SUMMON_L, Vector3.zero );
        }
        else if( _ArtsCard.getAllyType() == "enemy" )
        {
            // Only enemy area ("aoe") arts receive the position stored by ShowArtsCut; ally arts
            // and other enemy arts get Vector3.zero.
            if( _ArtsCard.getTargetType() == "aoe" )
            {
                _ArtsCard.ActiveArts( _ArtsCard.getIndex(), eSummonType._SUMMON_R, _v3Local );
            }
            else
            {
                _ArtsCard.ActiveArts( _ArtsCard.getIndex(), eSummonType._SUMMON_R, Vector3.zero );
            }
        }

        _bEndCut = true;
        _ArtsCard = null;
    }
}
