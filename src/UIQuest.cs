/*
 * Drives the story quest scene. On each UI update it shows any pending clear rewards once, then
 * triggers the mission check. Choosing a stage sets up the shared in-game battle data, checks
 * stamina outside the tutorial and opens a deck selection popup. The popup is cached in
 * m_deckSelect, and _OnSelectDeck and _CloseSelectPopUp act on it later. Choosing a deck either
 * moves to the story scene or asks the server to start a dungeon, continuing in _FnDungeonStart.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIQuest : UIScene {
    /// <summary>
    /// The numeric values matter: STORY_DIFFICULT is 1, the same number UIStorySelect posts with
    /// CHANGE_SUBSCENE.
    /// </summary>
    public enum SUB_SCENE
    {
        UNKNOWN = -1,
        STORY_SELECT,		//	스토리 선택
        STORY_DIFFICULT,	//	난이도 선택
    }

    /// <summary>
    /// Set only by _OpenSelectPopUp and stays null until then. _CloseSelectPopUp checks for null,
    /// but _OnSelectDeck does not.
    /// </summary>
    UIPopUpDeckSelect	m_deckSelect;

    public override void UpdateUI()
    {
        base.UpdateUI();

        // change background
        UINotificationCenter.Instance.PostNotification( NOTIFICATION.CHANGE_BACKGROUND, new object[] { 4 } );

        // Each pending index maps to a "Clear" reward row, and only item ids above zero are shown.
        // With pending rewards, the mission check is passed to the popup as its callback instead
        // of being posted at once.
        if (SelectorData.MyData.ClrearReward.Count > 0)
        {
            UIPopupMSReward rewardPopup = UIManager.Instance.GetPopupUI<UIPopupMSReward>();
            List<int> rewardItems = new List<int>();

            foreach (int idx in SelectorData.MyData.ClrearReward)
            {
                Reward_Data_Param rParam = SelectorDB.Instance.GetParam<Reward_Data_Param>(idx, "Clear");
                if (rParam.item_0_id > 0)
                    rewardItems.Add(rParam.item_0_id);

                if (rParam.item_1_id > 0)
                    rewardItems.Add(rParam.item_1_id);
            }

            // Cleared before the popup opens, so the same rewards are not collected again on the
            // next UpdateUI.
            SelectorData.MyData.ClrearReward.Clear();

            rewardPopup.SetItems(UIUtil.GetText( SYSTEM_STRING.STORY_CLEAR ), UIUtil.GetText( SYSTEM_STRING.CLEAR_REWARD_DESC ), rewardItems.ToArray(), _FnClearReward);
        }
        else
        {
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.MISSON_CHECK);
        }
    }

    void _FnClearReward()
    {
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.MISSON_CHECK);
    }

    public override void DisableUI()
    {


    }

    /// <summary>
    /// obj is read through ToString and parsed as an int stage index, so a non-numeric value throws
    /// FormatException. Battle type and stage index are written before the stage lookup, so they
    /// stay set even when the lookup fails.
    /// </summary>
    void _OpenSelectPopUp( object obj )
    {
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, UIPopUpFirstInScript.WAIT_EVENT.SELECT_DIFF);

        SelectorData.InGameData._BattleType = BATTLE_TYPE.STORY;
        SelectorData.InGameData._StageIdx = int.Parse( obj.ToString() );

        Stages_Data_Param pParam = SelectorDB.Instance.GetParam<Stages_Data_Param>(SelectorData.InGameData._StageIdx, 0);
        if (pParam == null)
        {
            Debug.LogError(string.Format("Invalid Stage Index({0})!!!", SelectorData.InGameData._StageIdx));
            return;
        }

        // Stamina checks are skipped entirely while the tutorial is running. A cost above the
        // stamina cap gets an explicit message first. Otherwise IsEnoughCurrency decides, and the
        // call simply returns when it fails.
        if (TutorialMng.IsProgressing == false)
        {
            if (pParam.cost > SelectorData.MyData.StaminaMax)
            {
                UIManager.Instance.Message(SYSTEM_STRING.NOTICE, SYSTEM_STRING.STAMINA_INSUFFICIENT, MSG_BOX_TYPE.OK, null);
                return;
            }

            if (false == SelectorData.MyData.IsEnoughCurrency(CURRENCY.STAMINA, pParam.cost, true))
            {
                return;
            }
        }

        // The stage's difficulty text is upper-cased and must match a DIFFICULT member name, or
        // Enum.Parse throws.
        SelectorData.InGameData._Diff = (DIFFICULT)System.Enum.Parse(typeof(DIFFICULT), pParam.difficult.ToUpper());
        
        m_deckSelect = UIManager.Instance.GetPopupUI<UIPopUpDeckSelect>();
        m_deckSelect.OpenUI();
        m_deckSelect.SetTitle(UIUtil.GetDiffString(SelectorData.InGameData._Diff));
        m_deckSelect.SetMode(UIPopUpDeckSelect.MODE.BATTLE);
    }

    void _OnSelectDeck( object obj )
    {
        // During the tutorial the chosen deck is ignored: the popup just closes and the tutorial
        // is told a deck was picked.
        if (TutorialMng.IsProgressing)
        {
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, UIPopUpFirstInScript.WAIT_EVENT.SELECT_DECK);
            m_deckSelect.CloseUI();

            return;
        }
            

        int idx = int.Parse( obj.ToString() );
        SelectorData.MyData.CurDeckIndex = idx;

        // Story battles change scene directly; any other battle type first needs the server's
        // StartDunjeon reply.
        if (SelectorData.InGameData._BattleType == BATTLE_TYPE.STORY)
        {
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.SCENE_CHANGE, SCENE_TYPE.UIStory);
        }
        else
        {
            NetManager.Instance.Send(eReq.StartDunjeon, this._FnDungeonStart, SelectorData.InGameData._StageIdx);
        }
    }

    void _FnDungeonStart(int result)
    {
        // Only result 0 proceeds to refresh properties and enter battle; any other result does
        // nothing here.
        if (result == 0)
        {
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.UPDATE_PROPERTY);
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.GO_BATTLE_SCENE);
        }
    }

    void _CloseSelectPopUp()
    {
        if (m_deckSelect != null)
            m_deckSelect.CloseUI();
    }
}
