/*
 * Drives the battle scene's selection flow. A stage, difficulty or final-battle choice stores the
 * stage in SelectorData.InGameData and a difficulty in _diff, then opens the deck-select popup.
 * Picking a deck sends the start request that matches InGameData._BattleType. On success, the
 * server-reply callbacks copy _diff into InGameData and record this scene as the one to return to
 * before changing scene. Final-battle entry may first need a ticket bought through a store
 * request, and ranking requests and the rank popup are handled separately.
 */
using System;
using UnityEngine;

public class UIBattle : UIScene {

	/// <summary>
	/// Deck-select popup last opened by _OpenDeckSelect; _CloseSelectPopUp closes it only if one
	/// has been opened.
	/// </summary>
	private UIPopUpDeckSelect _deckSelect;
    /// <summary>
    /// Created on the first _OnUpdateRank call and reused afterwards.
    /// </summary>
    private UIPopUpMBRank _rankPopup;
	/// <summary>
	/// Difficulty chosen by _OnSelectStage or _OnSelectDifficult. The start-request callbacks copy
	/// it into InGameData._Diff, so it must be set before a deck is picked.
	/// </summary>
	private DIFFICULT _diff;

	/// <summary>
	/// UIBattleMenu sends these values as integer strings (MUGEN_BATTLE as "1", TAC_MENU as "5"),
	/// so inserting or reordering members changes what its button requests.
	/// </summary>
	public enum SUB_SCENE {
		UNKNOWN	= -1,
		MAIN_MENU,
		MUGEN_BATTLE,
		DAILY_BATTLE,
		EVENT_BATTLE,
		LEVEL_SELECT,
		TAC_MENU,
        TAC_REWARD,
	}

	public override void UpdateUI() {
		base.UpdateUI();
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, 4);
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.MISSON_CHECK);
	}

	public override void DisableUI() {
	}

	/// <summary>
	/// When the entered flag is already set, _ResFinalEnter(0) is called directly, skipping the
	/// server request and going straight to deck selection. Otherwise a held ticket opens the entry
	/// confirmation, and no ticket offers a purchase priced from the store table.
	/// </summary>
	void _OnFinalBattle() {
		if(!SelectorData.MyData.IsFinalBattleEntered) {
			if(SelectorData.MyData.GetCurrency(CURRENCY.TICKET) > 0) {
				UIPopUpFinalEnter ui = UIManager.Instance.GetPopupUI<UIPopUpFinalEnter>();
				ui.SetReturnDelegate(_FnFinalEnter);
				ui.OpenUI();
			}
			else {
				Store_Data_Param param = SelectorDB.Instance.GetParam<Store_Data_Param>(13, 0);
				string title = UIUtil.GetText(SYSTEM_STRING.NOTICE);
				string message = UIUtil.GetText(SYSTEM_STRING.BUY_FINAL_TICKET, param.price);
				UIManager.Instance.Message(title, message, MSG_BOX_TYPE.OKCANCEL, _FnBuyTicket);
			}
		}
		else {
			_ResFinalEnter(0);
		}
	}

	void _FnFinalEnter(MSG_BOX_RETURN ret) {
		if(ret != MSG_BOX_RETURN.OK)
			return;

		// _ResFinalEnter receives the server result; any nonzero result is ignored there.
		NetManager.Instance.Send(eReq.FinalEnter, _ResFinalEnter);
	}

	void _ResFinalEnter(int result) {
		if(result != 0)
			return;

		// Set only after a successful reply, so a failed request leaves the next _OnFinalBattle
		// call asking again.
		SelectorData.MyData.IsFinalBattleEntered = true;

		_OpenDeckSelect(UIUtil.GetText(SYSTEM_STRING.FINAL_CR));
	}

	void _FnBuyTicket(MSG_BOX_RETURN ret) {
		if(ret != MSG_BOX_RETURN.OK)
			return;

		Store_Data_Param param = SelectorDB.Instance.GetParam<Store_Data_Param>(13, 0);
		// The purchase is requested only when IsEnoughCurrency accepts the WM price. A success
		// reply shows a notice and refreshes the UI but does not itself send the entry request.
		if(SelectorData.MyData.IsEnoughCurrency(CURRENCY.WM, param.price, true)) {
			NetManager.Instance.Send(eReq.ItemStore, _ResBuyTicket, (int)StoreType.FINAL_BATTLE);
		}
	}

	void _ResBuyTicket(int result) {
		if(result != 0)
			return;

		UIManager.Instance.Message(SYSTEM_STRING.NOTICE, SYSTEM_STRING.BUY_FINAL_TICKET_COMPLETE, MSG_BOX_TYPE.OK);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.UPDATE_UI);
	}

	void _OnSelectStage(System.Object obj) {
		// obj must format as an integer, or int.Parse throws. The index is stored before any
		// check, so it stays in InGameData even when a check below returns early.
		SelectorData.InGameData._StageIdx = int.Parse(obj.ToString());

		int cost;
		if(UIUtil.GetStageType(SelectorData.InGameData._StageIdx) == BATTLE_TYPE.TIMEATTACK) {
			TAC_Stages_Data_Param param = SelectorDB.Instance.GetParam<TAC_Stages_Data_Param>(SelectorData.InGameData._StageIdx);
			if(param == null) {
                Debug.LogError(string.Format("Invalid Stage Index({0})!!!", SelectorData.InGameData._StageIdx));
                return;
            }
			
			cost = param.cost;
			// The table's difficulty text is upper-cased before Enum.Parse, so lower-case table
			// values still match upper-case member names; text naming no member makes Enum.Parse
			// throw.
			_diff = (DIFFICULT)System.Enum.Parse(typeof(DIFFICULT), param.difficult.ToUpper());
			// A time-attack stage above the player's current time-attack difficulty is refused,
			// and the notice names the difficulty one step below the stage's.
			if(_diff > SelectorData.MyData.GetCurTACDiff()) {
				string title = UIUtil.GetText(SYSTEM_STRING.NOTICE);
				string message = UIUtil.GetText(SYSTEM_STRING.TAC_STEP_FAIL, UIUtil.GetDiffString(_diff - 1));
				UIManager.Instance.Message(title, message, MSG_BOX_TYPE.OK);
				return;
			}
		}
		else {
			Stages_Data_Param param = SelectorDB.Instance.GetParam<Stages_Data_Param>(SelectorData.InGameData._StageIdx);
			if(param == null) {
                Debug.LogError(string.Format("Invalid Stage Index({0})!!!", SelectorData.InGameData._StageIdx));
                return;
            }

			cost = param.cost;
			_diff = (DIFFICULT)System.Enum.Parse(typeof(DIFFICULT), param.difficult.ToUpper());
		}

		// A cost above the stamina maximum can never be paid, so it gets its own notice instead of
		// going through the currency check.
		if(cost > SelectorData.MyData.StaminaMax) {
			UIManager.Instance.Message(SYSTEM_STRING.NOTICE, SYSTEM_STRING.STAMINA_INSUFFICIENT, MSG_BOX_TYPE.OK);
			return;
		}

		if(!SelectorData.MyData.IsEnoughCurrency(CURRENCY.STAMINA, cost, true))
			return;

		_OpenDeckSelect(UIUtil.GetDiffString(_diff));
	}

	void _FnRechargeStamina(MSG_BOX_RETURN ret) {
		if(ret != MSG_BOX_RETURN.OK)
			return;

		// Nothing is bought when stamina is at or above its maximum; otherwise the stamina store
		// request is sent with no reply callback.
		if(SelectorData.MyData.GetCurrency(CURRENCY.STAMINA) >= SelectorData.MyData.StaminaMax) {
			UIManager.Instance.MessageQue(SYSTEM_STRING.NOTICE, SYSTEM_STRING.STAMINA_IS_FULL, MSG_BOX_TYPE.OK);
			return;
		}

		NetManager.Instance.Send(eReq.ItemStore, null, (int)(StoreType.STAMINA));
	}

	void _OnSelectDifficult(System.Object obj) {
		// obj is a comma-separated pair, difficulty first and stage index second. For example,
		// "2,1001" sets _diff to (DIFFICULT)2, since Enum.Parse also accepts numeric text, and
		// sets the stage to 1001.
		string[] chk = obj.ToString().Split(new char[] { ',' });
		_diff = (DIFFICULT)System.Enum.Parse(typeof(DIFFICULT), chk[0].ToString());
		SelectorData.InGameData._StageIdx = int.Parse(chk[1].ToString());

		_OpenDeckSelect(UIUtil.GetText(SYSTEM_STRING.PRELIMINARY_CR));
	}

	void _OnSelectDeck(System.Object obj) {
		int deckNo = int.Parse(obj.ToString());	

		// Saved before the request; UIBattleStart later displays and cycles this index.
		SelectorData.MyData.CurDeckIndex = deckNo;

		// The first integer after the callback in StartInfiniteBattle differs per battle type (0,
		// 1 or 2); battle types not listed here send nothing.
		switch(SelectorData.InGameData._BattleType) {
			case BATTLE_TYPE.DAILY:
				NetManager.Instance.Send(eReq.StartDunjeon, _FnDungeonStart, (int)(SelectorData.InGameData._StageIdx));
				break;
			case BATTLE_TYPE.PRELIMINARY:
				NetManager.Instance.Send(eReq.StartInfiniteBattle, _FnBattleStart, 0, (int)_diff, SelectorData.InGameData._StageIdx);
				break;
			case BATTLE_TYPE.FINAL:
				NetManager.Instance.Send(eReq.StartInfiniteBattle, _FnBattleStart, 1, 0, 0);
				break;
			case BATTLE_TYPE.TIMEATTACK:
				// Time attack starts from round 1 with the retry flag cleared before the request
				// goes out.
				SelectorData.InGameData._TimeAttackRound = 1;
				SelectorData.InGameData._TimeAttackRetry = false;
				NetManager.Instance.Send(eReq.StartInfiniteBattle, _FnBattleStart, 2, (int)_diff);
				break;
		}
	}

	void _FnDungeonStart(int result) {
		// A no-stamina reply triggers a stamina request and stops there; any other nonzero result
		// is ignored.
		if(result == (int)ResultCode.NO_STAMINA) {
			NetManager.Instance.Send(eReq.Stamina);
			return;
		}

		if(result != 0)
			return;

		SelectorData.InGameData._Diff = _diff;
		// UIBattleStart._OnBack returns to ComeBackScene, so both start callbacks point it back to
		// this scene.
		SelectorData.MyData.ComeBackScene = SCENE_TYPE.UIBattle;

		// Daily battles go straight to the battle scene, while _FnBattleStart first changes to
		// UIBattleStart.
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.GO_BATTLE_SCENE);
	}

	void _FnBattleStart(int result) {
		if(result != 0)
			return;
		
		SelectorData.InGameData._Diff = _diff;
		SelectorData.MyData.ComeBackScene = SCENE_TYPE.UIBattle;

		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SCENE_CHANGE, SCENE_TYPE.UIBattleStart);
	}

	void _OpenDeckSelect(string _title) {
		_deckSelect = UIManager.Instance.GetPopupUI<UIPopUpDeckSelect>();
		_deckSelect.OpenUI();
		_deckSelect.SetTitle(_title);
		_deckSelect.SetMode(UIPopUpDeckSelect.MODE.BATTLE);
	}

	void _CloseSelectPopUp() {
		if(_deckSelect != null)
			_deckSelect.CloseUI();
	}

	void _OnOpenReward(System.Object obj) {
		// Only PRELIMINARY and FINAL open a popup; other reward types, such as RANK, do nothing
		// here.
		BATTLE_REWARD type = (BATTLE_REWARD)System.Enum.Parse(typeof(BATTLE_REWARD), obj.ToString());

		switch(type) {
			case BATTLE_REWARD.PRELIMINARY:
				UIManager.Instance.OpenPopupUI<UIPopUpMBPReward>();
				break;
			case BATTLE_REWARD.FINAL:
				UIManager.Instance.OpenPopupUI<UIPopUpMBFReward>();
				break;
		}
	}

    // ランキング表示
    void _OnShowRankPopUp()
    {
        // The request has no callback; _OnUpdateRank opens or refreshes the popup instead.
        NetManager.Instance.Send(eReq.Ranking, null, (int)RankType.INFINITE_BATTLE);
    }

    void _OnUpdateRank()
    {
        if (_rankPopup == null)
            _rankPopup = UIManager.Instance.GetPopupUI<UIPopUpMBRank>();

        // An inactive popup is opened, and one already showing is refreshed in place.
        if (!_rankPopup.gameObject.activeSelf)
        {
            _rankPopup.OpenUI();
        }
        else
        {
            _rankPopup.UpdateUI();
        }
    }
}
