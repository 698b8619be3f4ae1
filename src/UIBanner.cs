/*
 * Shows one BannerParam in a banner widget: its image, title and dates. It also sets every child
 * UIButtonClick, gathered once in Awake including inactive ones, to post a notification chosen
 * from the link type, carrying param.
 */
using UnityEngine;

public class UIBanner : MonoBehaviour
{
    public ImageLoader imageBanner;
    public UILabel labelTitle;
    public UILabel labelDates;

    UIButtonClick[] m_btnNotices;

    public int Idx = -1;

    void Awake()
    {
        m_btnNotices = gameObject.GetComponentsInChildren<UIButtonClick>( true );
    }

    public void Set( BannerParam param )
    {
        // A missing or unused banner clears the widget and resets the buttons to UNKNOWN with an
        // empty parameter, so they carry no link.
        if( param == null || param.use == 0 )
        {
            imageBanner.ReleaseTexture();
            if( labelTitle != null )
                labelTitle.text = string.Empty;
            if( labelDates != null )
                labelDates.text = string.Empty;

            foreach( var btnClick in m_btnNotices )
            {
                btnClick.m_EventName = NOTIFICATION.UNKNOWN;
                btnClick.m_EventParam = string.Empty;
            }
            return;
        }

        imageBanner.LoadTexture( "texture_banner", param.image_id );
        if( labelTitle != null )
            labelTitle.text = param.title;
        if( labelDates != null )
            labelDates.text = param.dates;

        // The comparisons are case-sensitive. Any other linkType leaves the buttons on UNKNOWN
        // while still passing param.
        NOTIFICATION nextState = NOTIFICATION.UNKNOWN;
        if( param.linkType == "WEB_LINK" )
            nextState = NOTIFICATION.OPEN_URL;
        if( param.linkType == "GAME_SCENE" )
            nextState = NOTIFICATION.GO_SCENE;

        foreach( var btnClick in m_btnNotices )
        {
            btnClick.m_EventName = nextState;
            btnClick.m_EventParam = param.param;
        }
    }
}
