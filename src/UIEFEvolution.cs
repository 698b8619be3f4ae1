/*
 * Evolution effect scene. CR_LoadRes loads the before and after illustrations and the frame for
 * the selected card, and creates the effect hidden. UpdateUI then hides the back button, locks
 * escape and starts PlayEffect. PlayEffect waits the configured delay, plays the tween and the
 * effect, and shows the back button only after the tween's duration has passed. _OnContinue
 * unlocks escape before leaving.
 */
using UnityEngine;
using System.Collections;

public class UIEFEvolution : UIScene
{
    public UITweenPlayer tweenPlayer;

    public ImageLoader texCardFrame;
    public ImageLoader texPrevChr;
    public ImageLoader texNextChr;

    public GameObject goBackBtn;

    public GameObject prefabEff;
    public Transform transEffPivot;

    private CommonEffect m_effect;

    public float delay;

    public override IEnumerator CR_LoadRes()
    {
        CardBase cardBase = SelectorData.MyData.GetCard(SelectorData.MyData.SelectedCardDBIdx);
        if( cardBase._cardType == CARD_TYPE.LRIG )
        {
            // For LRIG cards the before image comes from the data entry at the card's index minus
            // 10000, and the after image comes from the card itself.
            int idxPre = cardBase._idx - 10000;
            var param = SelectorDB.Instance.GetParam<CardUnit_Data_Param>( idxPre, 0 );
            texPrevChr.LoadTexture("texture_lrigillust", ResPath.GenCardName( cardBase._cardType, param, CARD_IMAGE_TYPE.ILLUST, false ));
            texNextChr.LoadTexture( "texture_lrigillust", ResPath.GenCardName( cardBase, CARD_IMAGE_TYPE.ILLUST ) );
            texCardFrame.LoadTexture( "texture_cardoriginal", UIUtil.CardFramePath( cardBase._elemental ) );
        }
        else
        {
            CardUnit_Data_Param param = SelectorDB.Instance.GetParam<CardUnit_Data_Param>( cardBase._idx, 0 );
            // Other cards use one data entry for both images, and the last argument picks the
            // before or after illustration.
            texPrevChr.LoadTexture( "texture_lrigillust", ResPath.GenCardName( cardBase._cardType, param, CARD_IMAGE_TYPE.ILLUST, false ) );
            texNextChr.LoadTexture( "texture_lrigillust", ResPath.GenCardName( cardBase._cardType, param, CARD_IMAGE_TYPE.ILLUST, true ) );
            texCardFrame.LoadTexture( "texture_cardoriginal", UIUtil.CardFramePath( cardBase._elemental ) );
        }

        var effObj = Instantiate( prefabEff ) as GameObject;
        m_effect = effObj.GetComponent<CommonEffect>();
        m_effect.SetRenderQueue( 3020 );
        effObj.transform.parent = transEffPivot;
        effObj.transform.localPosition = Vector3.zero;

        // The effect stays inactive until PlayEffect turns it on.
        NGUITools.SetActive( effObj, false );

        yield return null;
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.CHANGE_BACKGROUND, 5 );

        NGUITools.SetActive( goBackBtn, false );

        StartCoroutine( PlayEffect( delay ) );

        UINotificationCenter.Instance.PostNotification( NOTIFICATION.LOCK_ESCAPE, true );
    }

    /// <summary>
    /// The delay parameter hides the field of the same name; UpdateUI passes the field in.
    /// </summary>
    IEnumerator PlayEffect( float delay )
    {
        yield return new WaitForSeconds( delay );

        tweenPlayer.Play( 20001, true );

        NGUITools.SetActive( m_effect.gameObject, true );
        m_effect.Play( true );

        yield return new WaitForSeconds( tweenPlayer.GetDuration( 20001 ) );

        if (TutorialMng.IsProgressing)
        {
            UIPopUpFirstInScript popup = UIManager.Instance.GetPopupUI<UIPopUpFirstInScript>();
            popup.StartFirstIn("Lrig", 67);
        }

        NGUITools.SetActive( goBackBtn, true );
    }

    public override void DisableUI()
    {
    }

    void _OnContinue()
    {
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.LOCK_ESCAPE, false );
        // History is popped before BACK is posted.
        UIManager.Instance.PopHistory();
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.BACK );
    }
}
