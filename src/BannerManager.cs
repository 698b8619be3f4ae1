/*
 * Loads banner data from the download server in two steps and caches it until its time window
 * ends. LoadBanner first downloads the dates file, _FnSetBannerDates picks the window that
 * contains the server time and downloads that window's banner file, and _FnEndLoad parses it, then
 * either finishes or sends the optional event request. The completion handler only records the
 * outcome and the text. Update later calls the stored callback, or shows a network message whose
 * retry repeats the last path. The coroutine waits until m_loadEnd is set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using LitJson;

public sealed class BannerManager : MonoBehaviour
{
    // 싱글턴 패턴.
    static BannerManager s_instance = null;

    /// <summary>
    /// Uses a BannerManager already in the scene, or creates a GameObject to hold one. _Init runs
    /// only when the static reference is first set.
    /// </summary>
    public static BannerManager Instance
    {
        get
        {
            if( null == s_instance )
            {
                s_instance = FindObjectOfType( typeof( BannerManager ) ) as BannerManager;

                if( null == s_instance )
                {
                    GameObject go = new GameObject( "[Banner_Manager]" );
                    s_instance = go.AddComponent( typeof( BannerManager ) ) as BannerManager;
                }

                s_instance._Init();
            }

            return s_instance;
        }
    }

    private string m_datesPath = SelectorData.GD.Server.DownLoadServer + "/banner/BannerDates.json";
    private List<BannerDates> m_bannerDates = new List<BannerDates>();

    private string m_path = string.Empty;
    private string m_bannerPath = string.Empty;

    private eReq m_eventPacket = eReq.None;
    /// <summary>
    /// This starts as DateTime.MinValue, so the first LoadBanner always downloads.
    /// </summary>
    private DateTime m_endTime = new DateTime();

    private bool m_loadEnd = false;
    private Action<string> m_callBack = null;

    private WebClient m_webClient = new WebClient();

    private BannerData m_bannerData = null;

    private void _Init()
    {
        // Replaces the client created by the field initializer with one that decodes UTF-8 and
        // reports to _DownloadComplete. Download results reach the manager only through this
        // handler.
        m_webClient = new WebClient();
        m_webClient.Encoding = Encoding.UTF8;
        m_webClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler( _DownloadComplete );
    }

    public enum DOWNLOAD_STATE
    {
        UNKNOWN = -1,
        DOWNLOADING,
        DOWNLOADED,
        ERROR,
    }
    private DOWNLOAD_STATE m_downloadState = DOWNLOAD_STATE.UNKNOWN;
    private string m_resultString = string.Empty;

    /// <summary>
    /// Polls the state each frame and resets it to UNKNOWN, so each outcome is handled once.
    /// </summary>
    private void Update()
    {
        switch( m_downloadState )
        {
        case DOWNLOAD_STATE.ERROR:
            UINotificationCenter.Instance.PostNotification( NOTIFICATION.SHOW_LOADING, false );
            UIButtonClick.s_locked = false;

            UIManager.Instance.Message( SYSTEM_STRING.NOTICE, SYSTEM_STRING.NETWORK, MSG_BOX_TYPE.OK, _FnRetry );
            m_downloadState = DOWNLOAD_STATE.UNKNOWN;
            break;
        case DOWNLOAD_STATE.DOWNLOADED:
            // The state is reset before the callback runs because the callback can start the next
            // download, which sets DOWNLOADING. Resetting it afterwards would wipe out that state.
            m_downloadState = DOWNLOAD_STATE.UNKNOWN;
            if( m_callBack != null )
            {
                m_callBack( m_resultString );
            }
            break;
        }
    }

    void _ClearData()
    {
        m_bannerData = null;
    }

    /// <summary>
    /// The path and callback are kept so _FnRetry can repeat exactly the same request.
    /// </summary>
    void _DownLoadFile( string _path, Action<string> _callBack )
    {
        m_resultString = string.Empty;
        m_downloadState = DOWNLOAD_STATE.DOWNLOADING;

        m_path = _path;
        m_callBack = _callBack;

        m_webClient.DownloadStringAsync( new Uri( _path ) );
    }

    void _DownloadComplete( object sender, DownloadStringCompletedEventArgs e )
    {
        if( e.Error != null )
        {
            Debug.LogError( "DownLoad Error : " + e.Error.Message );
            Debug.LogError( "DownLoad Error : " + m_path );
            m_downloadState = DOWNLOAD_STATE.ERROR;
            return;
        }

        m_downloadState = DOWNLOAD_STATE.DOWNLOADED;
        m_resultString = e.Result;
    }

    void _FnSetBannerDates( string _data )
    {
        m_bannerDates = JsonMapper.ToObject<List<BannerDates>>( _data );
        // Takes the first window where start <= server time < end, so the end is exclusive. If one
        // window ends at 10:00 and the next starts at 10:00, a server time of 10:00 selects the
        // second.
        BannerDates bannerDates = m_bannerDates.Find( rhs => rhs.startDates <= SelectorData.MyData.ServerTime && rhs.endDates > SelectorData.MyData.ServerTime );
        // When no window matches, the ERROR state brings up the retry message. m_path still holds
        // the dates path, so a retry downloads the dates file and selects a window again.
        if( bannerDates == null )
        {
            Debug.LogError( "Can't Found Valid Banner!!!" );
            m_downloadState = DOWNLOAD_STATE.ERROR;
            return;
        }

        // Caching the end time lets later LoadBanner calls skip both downloads until the server
        // time passes it.
        m_endTime = bannerDates.endDates;
        m_bannerPath = SelectorData.GD.Server.DownLoadServer + "/banner/" + bannerDates.path + ".json";
        _DownLoadFile( m_bannerPath, _FnEndLoad );
    }

    void _FnEndLoad( string _data )
    {
        m_bannerData = JsonMapper.ToObject<BannerData>( _data );

        // During a tutorial, or when no event request was given, loading finishes without
        // contacting the game server.
        if( TutorialMng.IsProgressing || m_eventPacket == eReq.None )
            _FnFinish( 0 );
        else
            NetManager.Instance.Send( m_eventPacket, _FnFinish );
    }

    void _FnFinish( int result )
    {
        m_loadEnd = true;
    }

    void _FnRetry( MSG_BOX_RETURN ret )
    {
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.SHOW_LOADING, true );
        UIButtonClick.s_locked = true;
        _DownLoadFile( m_path, m_callBack );
    }
    void _ReLogin( MSG_BOX_RETURN ret )
    {
        UIUtil.ReLogin();
    }

    public BannerParam GetBannerParam( BANNER_POS sheetName, int subType, int idx )
    {
        // The ID is the sheet's enum value plus subType * 1000 plus idx. With an enum value of 2,
        // subType 1 and idx 3, the ID is 1005. This needs loaded data with a matching sheet, and
        // it returns null when no entry has that ID.
        int pos = ( int )sheetName + subType * 1000 + idx;
        var bannerSheet = m_bannerData.GetSheet( sheetName.ToString() );
        var param = bannerSheet.GetParam( pos );

        return param;
    }

    public List<BannerParam> GetBannerParams( BANNER_POS sheetName, int subType )
    {
        List<BannerParam> list = new List<BannerParam>();

        var bannerSheet = m_bannerData.GetSheet( sheetName.ToString() );
        foreach( var param in bannerSheet.list )
        {
            // Reverses the ID encoding: with an enum value of 2, ID 1005 gives (1005 - 2) / 1000 =
            // 1. An idx of 1000 or more would move an entry into the next subType.
            var tempType = ( param.ID - ( int )sheetName ) / 1000;
            if( tempType == subType )
            {
                list.Add( param );
            }
        }

        return list;
    }

    public IEnumerator LoadBanner( eReq eventReq )
    {
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.SHOW_LOADING, true );

        // When the cached window has ended, the data is cleared and reloaded, and eventReq is
        // stored for _FnEndLoad to send.
        if( m_endTime < SelectorData.MyData.ServerTime )
        {
            _ClearData();

            m_loadEnd = false;
            this.m_eventPacket = eventReq;
            _DownLoadFile( m_datesPath, _FnSetBannerDates );
        }
        else
        {
            // When the cached data is still valid, only the event request is sent, and only
            // outside a tutorial.
            if( !TutorialMng.IsProgressing && eventReq != eReq.None )
            {
                m_loadEnd = false;
                NetManager.Instance.Send( eventReq, _FnFinish );
            }
            else
            {
                m_loadEnd = true;
            }
        }

        // After a download error, m_loadEnd stays false until a retry succeeds, so the coroutine
        // keeps waiting with the loading display shown.
        while( !m_loadEnd )
            yield return null;
            
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.SHOW_LOADING, false );
    }
}
