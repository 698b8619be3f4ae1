/*
 * Shows one banner prefab, chosen by the static s_banner. UpdateUI locks escape and buttons, shows
 * loading and starts an asynchronous load of "banner_" plus the lower-cased enum name. _ResLoadEnd
 * attaches the prefab, gives each of its buttons a BACK click and a sound, then hides loading and
 * unlocks. DisableUI removes those added components and releases the instance.
 */
using UnityEngine;

public class UIBannerScene : UIScene
{
    public enum BANNER
    {
        TAC,
        MUGEN_PRE,
        MUGEN_FINAL,
    }

    public static BANNER s_banner = BANNER.TAC;

    int m_instanceID = -1;

    BannerObj m_bannerObj = null;
    UIButton[] m_btns;

    void _ResLoadEnd( Object obj )
    {
        m_bannerObj = obj as BannerObj;
        // Setting the parent keeps the world scale, so the local scale is reset to one afterwards.
        m_bannerObj.transform.parent = this.transform;
        m_bannerObj.transform.localScale = Vector3.one;

        m_btns = m_bannerObj.gameObject.GetComponentsInChildren<UIButton>( true );
        foreach( var btn in m_btns )
        {
            // Every button in the prefab, inactive ones included, posts BACK.
            btn.gameObject.AddComponent<UIButtonClick>().m_EventName = NOTIFICATION.BACK;
            btn.gameObject.AddComponent<UIButtonSound>().sfxName = "SE_002";
        }

        UINotificationCenter.Instance.PostNotification( NOTIFICATION.SHOW_LOADING, false );
        NGUITools.SetActive( m_bannerObj.gameObject, true );
        UIManager.Instance.OnLockEscape( false );
        UIButtonClick.s_locked = false;
    }

    #region override
    public override void UpdateUI()
    {
        base.UpdateUI();
        UIManager.Instance.OnLockEscape( true );
        UIButtonClick.s_locked = true;

        UINotificationCenter.Instance.PostNotification( NOTIFICATION.SHOW_LOADING, true );
        m_instanceID = ResourceMng.Load<BannerObj>( "prefab_etc", "banner_" + s_banner.ToString().ToLower(), _ResLoadEnd );
    }

    public override void DisableUI()
    {
        // m_bannerObj stays null until the load completes, and m_btns is set together with it, so
        // there is nothing to undo before then.
        if( m_bannerObj != null )
        {
            foreach( var btn in m_btns )
            {
                Destroy( btn.gameObject.GetComponent<UIButtonClick>() );
                Destroy( btn.gameObject.GetComponent<UIButtonSound>() );
            }

            ResourceMng.SafeRelease( "prefab_etc", "Banner_" + s_banner.ToString(), m_instanceID, m_bannerObj );
            m_bannerObj = null;
        }
    }
    #endregion
}
