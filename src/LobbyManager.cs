/*
 * On start, unlocks escape handling and routes the player. On a first login, while attendance is
 * below the daily reward count, it goes to the login-bonus scene. Otherwise it goes to the lobby
 * or back to a recorded return scene. It then queues the lobby music through a load callback and
 * sends a stamina request.
 */
using UnityEngine;

public class LobbyManager : Master 
{
	// Use this for initialization
	void Start () 
	{
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.LOCK_ESCAPE, new object[]{false});

		Reward_Data_Sheet dailySheet = SelectorDB.Instance.GetSheet<Reward_Data_Sheet>("Daily");

		if(SelectorData.MyData.IsFirstLogin && SelectorData.MyData.AccAttendance < dailySheet.list.Count)
		{
			UIManager.Instance.ChangeScene(SCENE_TYPE.UILoginBonus, 0, false);
			SelectorData.MyData.IsFirstLogin = false;
		}
		else
		{
			SelectorData.MyData.IsFirstLogin = false;

			if(SelectorData.MyData.ComeBackScene == SCENE_TYPE.UNKNOWN)
			{
				UIManager.Instance.ChangeScene(SCENE_TYPE.UILobby, 0, false);
			}
			else
			{
				UINotificationCenter.Instance.PostNotification(NOTIFICATION.BACK);
				// Reset so the next visit without a return scene falls through to the lobby.
				SelectorData.MyData.ComeBackScene = SCENE_TYPE.UNKNOWN;
			}
		}

		ABLoadAudio loadLobbyAUDIO = base.GetComponent<ABLoadAudio>();
		if(loadLobbyAUDIO != null)
		{
			loadLobbyAUDIO.AddBGM("bgm_002", AudioItem.LoopMode.LoopSubitem, _LoadAndPlay);
		}

		NetManager.Instance.Send(eReq.Stamina);
	}

	void _LoadAndPlay(string bgmName)
	{
		AudioController.PlayMusic(bgmName);
	}
}
