/*
 * Shows one page of endless battle rankings. On the first UpdateUI it creates 30 pooled row items,
 * fills them from MBRankDatas and hides the unused ones. Paging and the jump to the player's own
 * rank go through CT_GetRankingPage. That coroutine requests a page only if it differs from the
 * current one, and keeps requests at least RANK_SEND_INTERVAL seconds apart using m_lastSendTime.
 * _GoMyRank then scrolls the panel so the player's row is centred.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Repo;

public class UIPopUpMBRank : UIPopUp
{
	public UILabel labelRank;
	public GameObject prefabRank;
	public UIScrollView scrollView;
	public UIGrid grid;
	public UILabel labelMyRank;
	public UILabel labelMyBestScore;
	
	private readonly int MAX_VIEW_COUNT = 30;
	private readonly float RANK_SEND_INTERVAL = 3.0f;
	
	List<UIItemMBRank> m_rankItems = new List<UIItemMBRank>();
	
	float	m_lastSendTime = 0;
	bool	m_isInited = false;
	
	public override void UpdateUI()
	{
		if(!m_isInited)
		{
			InitData();
		}
		
		labelMyRank.text = UIUtil.GetText(SYSTEM_STRING.RANK_FORMAT, SelectorData.MyData.InfiniteBattleRank);
		labelMyBestScore.text = UIUtil.GetText(SYSTEM_STRING.MB_FINAL_POINT_FORMAT, SelectorData.MyData.InfiniteBattleWinningStreak);
		
		int i = 0;
		// MBRankDatas may hold at most MAX_VIEW_COUNT entries, since each entry takes the pooled
		// item at the same index.
		foreach(Ranking_SC.Rank_listData data in SelectorData.MyData.MBRankDatas)
		{
			m_rankItems[i].Set(data.user_ranking, data.user_nick_str,data.user_consecutive,false);
			NGUITools.SetActive(m_rankItems[i].gameObject, true);
			
			++i;
		}
		for(int j = i; j < MAX_VIEW_COUNT; ++j)
		{
			NGUITools.SetActive(m_rankItems[j].gameObject, false);
		}

		grid.Reposition();
		scrollView.ResetPosition();
		
		
		// Page 0 shows ranks 1 to 30, and page 2 shows 61 to 90.
		int from = SelectorData.MyData.MBCurRankPage * MAX_VIEW_COUNT + 1;
		int to = (SelectorData.MyData.MBCurRankPage+1) * MAX_VIEW_COUNT;
		labelRank.text = UIUtil.GetText(SYSTEM_STRING.RANK_FORMAT2,from, to);
		
		// Counts as a send time, so a page request soon after a refresh still waits out the
		// interval.
		m_lastSendTime = Time.realtimeSinceStartup;
	}
	
	void InitData()
	{
		for(int i = 0; i < MAX_VIEW_COUNT; ++i)
		{
			GameObject go = NGUITools.AddChild(grid.gameObject, prefabRank);
			UIItemMBRank item = go.GetComponent<UIItemMBRank>();
			m_rankItems.Add(item);
		}
		m_isInited = true;
	}
	
	void _OnShowMyRank()
	{
		// A rank of 0 means there is no rank to jump to.
		if(SelectorData.MyData.InfiniteBattleRank == 0)
			return;
			
		// Rank 61 gives page (61 - 1) / 30 = 2.
		int curPage = (SelectorData.MyData.InfiniteBattleRank - 1) / MAX_VIEW_COUNT;
		StartCoroutine(CT_GetRankingPage(curPage, _GoMyRank));
	}
	
	void _ShowRankList(object obj)
	{
		// The parameter is a page offset added to the current page, and the new page is requested
		// only if IsValidRankPage accepts it.
		int pageOffset = int.Parse(obj.ToString());
		
		int curPage = SelectorData.MyData.MBCurRankPage + pageOffset;
		if(SelectorData.MyData.IsValidRankPage(curPage))
		{
			StartCoroutine(CT_GetRankingPage(curPage));
		}
	}
	
	IEnumerator CT_GetRankingPage(int curPage, Action<int> _cb = null)
	{
		
		if(SelectorData.MyData.MBCurRankPage != curPage)
		{
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_LOADING, true);
			
			// If the last send was 1.2 seconds ago, the coroutine waits 1.8 seconds; once 3
			// seconds or more have passed, it waits 0.
			float remainedTime = Mathf.Max(RANK_SEND_INTERVAL - (Time.realtimeSinceStartup - m_lastSendTime),0);
			
			yield return new WaitForSeconds(remainedTime);
			
			m_lastSendTime = Time.realtimeSinceStartup;
			
			NetManager.Instance.Send(eReq.Ranking, _cb, curPage);
		}
		else
		{
			// If the page is already loaded, the callback runs at once with 0, the value _GoMyRank
			// treats as success.
			if(_cb != null)
				_cb(0);
		}
	}
	
	void _GoMyRank(int result)
	{
		if(result != 0)
			return;
		
		// Relies on the pooled items following MBRankDatas order, as UpdateUI fills them.
		int idx = SelectorData.MyData.MBRankDatas.FindIndex(rhs => (SelectorData.MyData.InfiniteBattleRank == rhs.user_ranking));
		if(idx == -1)
			return;
		
		Transform targetTs = m_rankItems[idx].transform;
		
		Vector3[] corners = scrollView.panel.worldCorners;
		// The centre of the panel is the midpoint of its bottom-left and top-right world corners.
		Vector3 viewPoint = (corners[2] + corners[0]) * 0.5f;
		
		Transform panelTrans = scrollView.panel.cachedTransform;
		Vector3 state1 = panelTrans.InverseTransformPoint(targetTs.position);
		Vector3 state2 = panelTrans.InverseTransformPoint(viewPoint);
		// The offset from the panel centre to the row, in panel space. Axes the scroll view cannot
		// move along are zeroed, so the spring moves the panel only where it can scroll.
		Vector3 state3 = state1 - state2;
		
		if (!scrollView.canMoveHorizontally) state3.x = 0f;
		if (!scrollView.canMoveVertically) state3.y = 0f;
		state3.z = 0f;
		
		SpringPanel.Begin(scrollView.panel.cachedGameObject, panelTrans.localPosition - state3, 8f);
	}
	
	public override void DisableUI()
	{
	}
}
