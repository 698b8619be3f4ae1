/*
 * Starts the app's first scene and drives login. Start routes to the story, title or terms UI and
 * picks the music, _TermsAgree stores consent, and _OnLogin either begins first-run setup or sends
 * a Login request. A successful login leads to _GetInfos, which sends a batch of account requests.
 * Only the Friend request gets a completion handler, and its result alone decides between
 * END_PATCH and loading the lobby scene.
 */
using System.Collections;
using System.Collections.Generic;
using Repo;
using LitJson;
using UnityEngine;


public class Title : Master
{
	public AudioSource audioSource;

	#region private func

	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Start()
	{
		JsonExtend.AddExtentds();

		//시작해서 Term 있으면 넘어감 비동기로 다운로드 받을 수 있으니까 받은거 보고 넘어감
		//temr 없으면 Term 출력 term필요해
		if(TutorialMng.IsProgressing)
		{
			UIManager.Instance.ChangeScene(SCENE_TYPE.UIStory);
		}
		else if(PlayerPrefs.GetInt("TermsAgree", 0) == 1)
		{
			// The stored flag reads as 0 when missing, so a first launch goes to the terms screen
			// instead of here.
			UIManager.Instance.ChangeScene(SCENE_TYPE.UITitle);
		}
		else
		{
			UIManager.Instance.ChangeScene(SCENE_TYPE.UITerms);
		}

		UINotificationCenter.Instance.PostNotification(NOTIFICATION.LOCK_ESCAPE, new object [] { false } );

		if(TutorialMng.IsProgressing)
		{
			AudioController.PlayMusic("bgm_005");
		}
		else if(AudioControllerLoader.IsLoaded)
		{
			AudioController.PlayMusic("bgm_001");
		}
		else
		{
			// Without loaded AudioController data, the scene's own AudioSource plays instead, at
			// the saved BGM volume or full volume by default.
			audioSource.volume = PlayerPrefs.GetFloat("BGMVolume", 1f);
			audioSource.Play();
		}
	}


	void _TermsAgree(object obj)
	{
		// bool.Parse accepts only true or false text, ignoring case; a false answer changes
		// nothing.
		bool isAgree = bool.Parse(obj.ToString());

		if(isAgree)
		{
			PlayerPrefs.SetInt("TermsAgree", 1);
			UIManager.Instance.ChangeScene(SCENE_TYPE.UITitle);
		}
	}

	void _OnLogin()
	{
		// An account with neither a UUID nor an ID and password goes through first-run setup and
		// returns before any Login request is sent.
		if(!SelectorData.MyData.HasUUID && !SelectorData.MyData.HasIDPass)
		{
			SelectorData.MyData.LoadFirstData();
			if(string.IsNullOrEmpty(SelectorData.MyData.NickName))
			{
				UIManager.Instance.OpenPopupUI<UIPopUpSetNick>();
			}
			else
			{
				//tutorial starting point
				TutorialMng.StartTutorial(SelectorData.MyData.firstData.proTutorialType, SelectorData.MyData.firstData.proTutorial);

				ABLoadAudio abAudio = GetComponent<ABLoadAudio>();
				if(abAudio != null)
				{
					abAudio.AddBGM("bgm_005", AudioItem.LoopMode.LoopSubitem, PrepareTutorialSound);
				}
			}
			return;
		}

		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_START_BTN, new object[] { false } );

		NetManager.Instance.Send(eReq.Login, _ResLogin);

		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SET_LOGIN_MESSAGE, new object[] { UIUtil.GetText(SYSTEM_STRING.CONNECTING_SERVER), true } );
	}

	void PrepareTutorialSound(string bgmName)
	{
		StartCoroutine(PlayTutorialSound(1f));
	}

	IEnumerator PlayTutorialSound(float fadeTime)
	{
		// Crossfade: the new track fades in while the scene AudioSource fades to zero; with
		// fadeTime 1 and volume 0.8, t = 0.5 gives 0.4. t grows after the yield, so the first
		// frame keeps full volume, and the source is stopped once the loop ends.
		AudioObject	audio = AudioController.PlayMusic("bgm_005");
		audio.FadeIn(fadeTime);

		float t = 0f;
		float volume = audioSource.volume;

		while(t < fadeTime)
		{
			audioSource.volume = Mathf.Lerp(volume, 0f, t/fadeTime);
			yield return null;
			t += Time.deltaTime;
		}

		audioSource.Stop();
	}

	void _ResLogin(int result)
	{
		if(result == 0)
		{
			Debug.Log("Login Success!!");

			_GetInfos();
		}
		else
		{
			// -21 and -22 clear the stored ID and password and reopen the login popup, while -25
			// clears the UUID; every failure shows the start button again.
			if(result == -21 || result == -22)
			{
				SelectorData.MyData.AccountID = string.Empty;
				SelectorData.MyData.AccountPass = string.Empty;

				UIPopUpLogin loginPopup = UIManager.Instance.GetPopupUI<UIPopUpLogin>();
				loginPopup.OpenUI();
			}
			else if(result == -25)
			{
				SelectorData.MyData.UUID = string.Empty;
			}

			UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_START_BTN, new object [] { true } );
		}
	}

	void _GetInfos()
	{
		if(!gameObject.activeSelf) return;

		// Progress display is turned off for this batch and turned back on only when the Friend
		// response succeeds.
		NetManager.s_showLoadingProgress = false;
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SET_LOGIN_MESSAGE, new object[] { UIUtil.GetText(SYSTEM_STRING.GET_ACCOUNT_INFOS), true } );

		NetManager.Instance.Send(eReq.Stamina);
		NetManager.Instance.Send(eReq.CardInven);
		NetManager.Instance.Send(eReq.DeckInfo);
		NetManager.Instance.Send(eReq.CardBook);
		NetManager.Instance.Send(eReq.ItemInven);

		MissionManager.Clear();
		NetManager.Instance.Send(eReq.Mission, null, -1);
		NetManager.Instance.Send(eReq.Attendance);
		NetManager.Instance.Send(eReq.Dunjeon);
		NetManager.Instance.Send(eReq.InfiniteBattleInfo);

		NetManager.Instance.Send(eReq.Friend, _ResAllPacketRecved);
	}

	void _ResAllPacketRecved(int result)
	{
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SET_LOGIN_MESSAGE, new object[] { string.Empty, false } );

		if(result != 0)
		{
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.END_PATCH);
			return;
		}

		NetManager.s_showLoadingProgress = true;
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.LOAD_UNITY_SCENE, new object[]{ UNITY_SCENE.LobbyScene });
	}
	#endregion
}
