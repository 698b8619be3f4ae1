/*
 * Tracks tutorial mode in a singleton that survives scene loads and is reached through static
 * members. StartTutorial sets the progressing flag and then, by type, opens a story scene, stores
 * a first-in name, or starts a battle and saves the step. CreateAccountNGameStart sends the login
 * request. On success it sends a batch of data requests and then the mission request, whose
 * success resets the saved first data, clears tutorial state and loads the lobby.
 */
using UnityEngine;
using LitJson;
using System;

public class TutorialMng : MonoBehaviour
{
    bool m_Progressing = false;
    /// <summary>
    /// Reading this creates the manager through Instance if none exists yet.
    /// </summary>
    public static bool IsProgressing
    {
        get { return Instance.m_Progressing; }
    }

    // 싱글턴 패턴.
    static TutorialMng s_instance = null;
    static TutorialMng Instance
    {
        get
        {
            if( null == s_instance )
            {
                s_instance = FindObjectOfType( typeof( TutorialMng ) ) as TutorialMng;
                if( null == s_instance )
                {
                    GameObject go = new GameObject( "[Tutorial Manager]" );
                    s_instance = go.AddComponent<TutorialMng>();
                }
                s_instance._Init();
            }
            return s_instance;
        }
    }

    void _Init()
    {
        // Keeps the flag and name alive across scene changes. It is called only when the static
        // reference is first set.
        DontDestroyOnLoad( gameObject );
    }

    public static void StartTutorial( TUTORIAL_TYPE eType, string name = "" )
    {
        TutorialMng.Instance.m_Progressing = true;

        switch( eType )
        {
        case TUTORIAL_TYPE.CONVERSATION_SCENE:
            {
                UIStory.s_targetStory.Clear();
                UIStory.s_targetStory.Enqueue( name );

                UIStory.s_isRemembrance = true;
                UIManager.Instance.ChangeScene( SCENE_TYPE.UIStory, 0, false );
            }
            break;

        case TUTORIAL_TYPE.FIRST_IN:
            {
                Instance.m_firstInName = name;
            }
            break;

        case TUTORIAL_TYPE.GAME_PLAY:
            {
                // The upper-cased name must equal a BATTLE_TYPE member name. Otherwise, including
                // the empty default, Enum.Parse throws.
                SelectorData.InGameData._BattleType = (BATTLE_TYPE)Enum.Parse( typeof( BATTLE_TYPE ), name.ToUpper() );
                UINotificationCenter.Instance.PostNotification( NOTIFICATION.LOAD_UNITY_SCENE, UNITY_SCENE.InGameScene );

                // Saves the tutorial type and name with the player's first data.
                SelectorData.MyData.firstData.proTutorialType = eType;
                SelectorData.MyData.firstData.proTutorial = name;
                SelectorData.MyData.SaveFirstData();
            }
            break;
        }
    }

    string m_firstInName = string.Empty;
    public static string FirstInSheet
    {
        get { return Instance.m_firstInName; }
    }

    /// <summary>
    /// Clears only the flag and keeps the first-in name, whereas End clears both.
    /// </summary>
    public static void EndTutorial()
    {
        TutorialMng.Instance.m_Progressing = false;
    }

    public static void End()
    {
        TutorialMng.Instance.m_Progressing = false;
        TutorialMng.Instance.m_firstInName = string.Empty;
    }

    public static void CreateAccountNGameStart()
    {
        NetManager.Instance.Send( eReq.StartLogin, _ResStartLogin );
    }

    public static void _ResStartLogin( int result )
    {
        // Any nonzero result stops the chain, so no data requests are sent.
        if( result != 0 )
            return;

        NetManager.Instance.Send( eReq.Stamina );
        NetManager.Instance.Send( eReq.CardInven );
        NetManager.Instance.Send( eReq.DeckInfo );
        NetManager.Instance.Send( eReq.CardBook );
        NetManager.Instance.Send( eReq.ItemInven );
        NetManager.Instance.Send( eReq.Attendance );
        NetManager.Instance.Send( eReq.Dunjeon );
        NetManager.Instance.Send( eReq.Friend );
        NetManager.Instance.Send( eReq.InfiniteBattleInfo );

        MissionManager.Clear();
        // The mission request goes last, and only its callback finishes the tutorial.
        // MissionManager is cleared before it is sent.
        NetManager.Instance.Send( eReq.Mission, _ResTutorialEnd, -1 );
    }

    static void _ResTutorialEnd( int result )
    {
        if( result != 0 )
            return;

        // Resetting and saving the first data and leaving tutorial mode mark the tutorial as finished
        // before moving to the lobby.
        SelectorData.MyData.firstData = new FirstData();
        SelectorData.MyData.SaveFirstData();
        End();

        UINotificationCenter.Instance.PostNotification( NOTIFICATION.LOAD_UNITY_SCENE, UNITY_SCENE.LobbyScene );
    }
}
