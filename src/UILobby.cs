using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class LrigCardPos
{
	public int idx;
	public Vector3 card;
	public Vector3 front;
}

public class UILobby : UIScene {
	public UILabel 			labelLevel;
	public UILabel 			labelName;
	public UIExp			progEXP;
	public UIStp			progSTP;
	public UILabel 			labelNews;
	public UILabel 			labelSP;
	public UILabel 			labelWM;
	public UIMailCtrl		mailCtrl;
	public UISlideBanner	bannerSlider;
	public UIBanner			bannerTop;

	public ImageLoader		imageCard;
	public ImageLoader		imageLrig;
	public ImageLoader		imageLrig2;

	public UISpeechBubble	speechBubble;

	public GameObject	    goBeginnerMission;
	public UILabel			labelCurMission;
	public UILabel			labelMaxMission;

	Queue<BannerParam> m_bannerParam = new Queue<BannerParam>();

	public List<LrigCardPos>	lrigPos = new List<LrigCardPos>();

	public override IEnumerator CR_LoadRes()
	{
		DeckInfo deckInfo = SelectorData.MyData.GetDeckInfo(0);
		CardBase lrigCard = SelectorData.MyData.GetCard(deckInfo._ruliguIdx);
		int baseIdx = UIUtil.GetBaseLrigIdx(lrigCard._idx);
		CardUnit_Data_Param cardParam = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(baseIdx);

		// Find returns null when lrigPos has no entry for this base index, and pos.card then
		// throws.
		LrigCardPos pos = lrigPos.Find((LrigCardPos rhs) => { return rhs.idx == baseIdx; });

		imageCard.LoadTexture("texture_cardoriginal", UIUtil.CardFramePath(lrigCard._elemental));
		imageLrig.LoadTexture("texture_lrigillust", ResPath.GenCardName(CARD_TYPE.RULIGU, cardParam, CARD_IMAGE_TYPE.ILLUST, false));
		imageLrig2.LoadTexture("texture_lrigillust", ResPath.GenCardName(CARD_TYPE.RULIGU, cardParam, CARD_IMAGE_TYPE.ILLUST, false));

		imageLrig.transform.localPosition = pos.card;
		imageLrig2.transform.localPosition = pos.front;

		yield return null;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	public override void UpdateUI()
	{
		base.UpdateUI();
		
		// 뉴스 보여주기

		if(SelectorData.MyData.IsShowNotice) {
			SelectorData.MyData.IsShowNotice = false;

			// Banner Manager로부터 풀스크린 배너 파보기
			List<BannerParam> param = BannerManager.Instance.GetBannerParams(BANNER_POS.FullScreen, 1);
			foreach(BannerParam val in param) {
				if(val.use == 1) {
					m_bannerParam.Enqueue(val);
				}
			}

			_ProcessFullBanner();
		}
		
		// Index 1 of the full-screen banners supplies the news ticker text, whether or not it is
		// marked in use.
		BannerParam item = BannerManager.Instance.GetBannerParam(BANNER_POS.FullScreen, 1, 1);
		labelNews.text = item.title;

		UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, new object[] {0});
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_MAINMENU, new object[] {true});

		progEXP.Set(SelectorData.MyData.AccountExpCur, SelectorData.MyData.AccountExpMax, SelectorData.MyData.ExpRatio);
		progSTP.UpdateTimer(SelectorData.MyData.StaminaCur, SelectorData.MyData.StaminaMax, SelectorData.MyData.StpCargeRemainTime);

		labelLevel.text = UIBase.GetImageString(SelectorData.MyData.AccountLevel.ToString(), "L");

		labelName.text = SelectorData.MyData.NickName;
		_OnUpdateProperty();

		mailCtrl.Set(SelectorData.MyData.MailCount);

		item = BannerManager.Instance.GetBannerParam(BANNER_POS.Home, 1, 1);
		bannerTop.Set(item);

		bannerSlider.InitBanner();

		speechBubble.UpdateScrip(0.5f);

		UIManager.Instance.ClearHistory();

		// The button's visibility is set before CheckMission, so it reflects the state before this
		// check.
		_OnMissionBtnShow(!MissionManager.AllCleared());
		MissionManager.CheckMission();
		_OnUpdateMissionInfo();

		// Requests the message box; the mail count is refreshed again only if the reply succeeds.
		NetManager.Instance.Send(eReq.MessageBox, _ResMsgBox, -1);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.LOCK_ESCAPE, new object[] { false });

		// A tutorial replay chosen on another screen plays its script once the lobby is open.
		if(TutorialMng.FirstInSheet != string.Empty) {
			UIManager.Instance.GetPopupUI<UIPopUpFirstInScript>().StartFirstIn(TutorialMng.FirstInSheet);
		}
	}

	void _OnShowNews()
	{
		List<BannerParam> param = BannerManager.Instance.GetBannerParams(BANNER_POS.FullScreen, 1);
		foreach(BannerParam val in param) {
			if(val.use == 1) {
				m_bannerParam.Enqueue(val);
			}
		}

		_ProcessFullBanner();
	}

	void _OnUpdateProperty()
	{
		labelSP.text = string.Format("{0:N0}", SelectorData.MyData.GetCurrency(CURRENCY.SP));
		labelWM.text = string.Format("{0:N0}", SelectorData.MyData.GetCurrency(CURRENCY.WM));
	}

	void _ResMsgBox(int result)
	{
		if(result != 0) {
			return;
		}

		mailCtrl.Set(SelectorData.MyData.MailCount);
	}

	void _OnMissionBtnShow(bool isShow)
	{
		NGUITools.SetActive(goBeginnerMission, isShow);
	}

	/// <summary>
	/// Works as the popup's close callback: each close shows the next queued banner. Once the queue
	/// is empty, the popup closes and, for a newbie, the mission popup opens.
	/// </summary>
	void _ProcessFullBanner()
	{
		UIPopUpNews popup = UIManager.Instance.GetPopupUI<UIPopUpNews>();

		if(m_bannerParam.Count <= 0) {
			if(popup.gameObject.activeSelf) {
				popup.CloseUI();
			}

			if(SelectorData.MyData.IsNewbie) {
				UIManager.Instance.OpenPopupUI<UIPopupMission>();
				SelectorData.MyData.IsNewbie = false;
			}
			return;
		}

		BannerParam param = m_bannerParam.Dequeue();
		popup.SetBanner(param, _ProcessFullBanner);
		popup.OpenUI();
	}

	public override void DisableUI()
	{

	}

	void _ResStaminaCharge(int result)
	{
		if(result != 0) {
			return;
		}

		// A successful charge fills stamina to the maximum and restarts the recharge timer.
		SelectorData.MyData.StaminaCur = SelectorData.MyData.StaminaMax;
		SelectorData.MyData.StpCargeRemainTime = SelectorData.GC.STAMINA_RECHARGE_TIME;
		progSTP.UpdateTimer(SelectorData.MyData.StaminaCur, SelectorData.MyData.StaminaMax, SelectorData.MyData.StpCargeRemainTime);
	}

	void _OnUpdateMissionInfo()
	{
		// Both values are zero-padded to two digits, e.g. 3 shows as "03".
		labelCurMission.text = string.Format("{0:D2}", MissionManager.CurMissionIdx());
		labelMaxMission.text = string.Format("{0:D2}", MissionManager.MissionCount());
	}

	void _OnSpeechBubbleChange(object obj)
	{
		speechBubble.UpdateScrip(0.0f);
	}

	void _OnUpdateMailCnt()
	{
		mailCtrl.Set(SelectorData.MyData.MailCount);
	}
}
