/*
 * Login bonus scene that builds one cell for each row of the Daily reward sheet and pages through
 * them. UpdateUI sets each cell's state from the account's attendance count and shows the current
 * page. _OnChangePage moves between pages. _OnGetDailyReward plays today's animation and effect
 * once and then changes to the lobby.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UILoginBonus : UIScene {

	public GameObject 				prefabReward;
	public UIGrid 					grid;
	public int						pagePerItemCount = 8;

	public GameObject[]				pageBtns;

	public UIItemMSReward			rewardIcon;

	public GameObject 				prefabEffect;
	CommonEffect 					m_getEffect;

	List<UIItemLoginBonus>			m_rewardList = new List<UIItemLoginBonus>();

	int								m_currentPage;
	int 							m_maxPage;

	/// <summary>
	/// Set on the first claim so later claim calls are ignored.
	/// </summary>
	bool							m_isTaked;

	public override IEnumerator CR_LoadRes()
	{
		// The effect is created hidden, under this scene and on the GUI layer, and is only shown
		// and moved when a reward is claimed.
		GameObject p = Instantiate(prefabEffect) as GameObject;
		m_getEffect = p.GetComponent<CommonEffect>();
		NGUITools.SetActive(p, false);

		p.transform.parent = transform;
		NGUITools.SetLayer(p, LayerMask.NameToLayer("GUI"));
		m_getEffect.SetRenderQueue(3020);

        yield return null;

	}

	public override void UpdateUI()
	{
		base.UpdateUI();

		MissionManager.UpdateMission(MISSION_TYPE.GET_LOGIN_BONUS, 0, 1);
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, new object[] {7});

		Reward_Data_Sheet rewardSheet = SelectorDB.Instance.GetSheet<Reward_Data_Sheet>("Daily");
		foreach(Reward_Data_Param rewardParam in rewardSheet.list) {
			GameObject child = NGUITools.AddChild(grid.gameObject, prefabReward);
			UIItemLoginBonus item = child.GetComponent<UIItemLoginBonus>();

			UIItemLoginBonus.DAILY_REWARD_STATE state = UIItemLoginBonus.DAILY_REWARD_STATE.NONE;

			// With attendance 5, ID 5 is TODAY, IDs 1 to 4 are TAKED, and later IDs stay NONE.
			if(rewardParam.ID == SelectorData.MyData.AccAttendance) {
				state = UIItemLoginBonus.DAILY_REWARD_STATE.TODAY;
			}
			else if(rewardParam.ID < SelectorData.MyData.AccAttendance) {
				state = UIItemLoginBonus.DAILY_REWARD_STATE.TAKED;
			}

			child.name = string.Format("Item_{0:D3}", rewardParam.ID);
			item.SetItem(rewardParam, state);

			m_rewardList.Add(item);
		}

		// Integer division: 16 items at 8 per page gives last page index 1. 17 items gives 2,
		// and page 2 holds the 17th.
		m_maxPage = (rewardSheet.list.Count - 1) / pagePerItemCount;
		// Opens on the page holding today's cell: attendance 9 at 8 per page gives page (9 - 1) /
		// 8 = 1.
		m_currentPage = (SelectorData.MyData.AccAttendance - 1) / pagePerItemCount;

		// A row whose ID equals the attendance count must exist, since param is read without a
		// null check.
		Reward_Data_Param param = rewardSheet.list.Find((Reward_Data_Param rhs) => { return (rhs.ID == SelectorData.MyData.AccAttendance); });
		if (param.item_0_id == 1500034) {
			rewardIcon.SetItem(param.item_0_main_param);
		} else {
			rewardIcon.SetItem(param.item_0_id);
		}

		_ChangePageInfo();
	}

	void _ChangePageInfo()
	{
		// pageBtns[0] (previous) hides on the first page, and pageBtns[1] (next) hides on the
		// last.
		NGUITools.SetActive(pageBtns[0], (m_currentPage != 0));
		NGUITools.SetActive(pageBtns[1], (m_currentPage != m_maxPage));
	
		for(int i = 0; i < m_rewardList.Count; i++) {
			// Only cells with index from page * count to (page + 1) * count - 1 stay active; page
			// 1 shows indices 8 to 15.
			if(i < (m_currentPage + 1) * pagePerItemCount && i >= m_currentPage * pagePerItemCount) {
				NGUITools.SetActive(m_rewardList[i].gameObject, true);

			}
			else {
				NGUITools.SetActive(m_rewardList[i].gameObject, false);
			}
		}

		grid.Reposition();
	}

	public override void DisableUI()
	{
		
	}

	void _OnGetDailyReward()
	{
		if(m_isTaked)
			return;

		m_isTaked = true;
		StartCoroutine(CT_GetReward());
	}

	IEnumerator CT_GetReward()
	{
		// Relies on m_rewardList following the sheet's order with IDs starting at 1, so that index
		// attendance - 1 is today's cell.
		UIItemLoginBonus item = m_rewardList[SelectorData.MyData.AccAttendance - 1];
		item.GetRewarPlayTween();

		yield return new WaitForSeconds(item.GetAniDuration);

		m_getEffect.transform.position = item.GetIconPos;
		NGUITools.SetActive(m_getEffect.gameObject, true);

		yield return new WaitForSeconds(m_getEffect.Duration + 0.2f);
		UIManager.Instance.ChangeScene(SCENE_TYPE.UILobby);
	}

	void _OnChangePage(object obj)
	{
		// Left Page -1, Right Page +1
		int page = int.Parse(obj.ToString());
		// obj is -1 or +1; the clamp keeps the page within 0 and m_maxPage.
		m_currentPage = Mathf.Clamp(m_currentPage + page, 0, m_maxPage);

		_ChangePageInfo();
	}
}
