/*
 * Builds a ranking list once from generated data. It adds the player plus 20 other entries with
 * random points, sorts them by points from high to low, and adds one list item per entry with its
 * rank. The player's row is flagged by comparing the name with myName.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRanking : UIBase
{
	public UIShopListCtrl listCtrl;
	public UITexture texReward;
	
	
	List<RankData> m_rankDatas = new List<RankData>();
	string myName = "プレイヤー名";
	bool m_inited = false;
	
	public override void UpdateUI()
	{
		if(!m_inited)
		{
			InitData();
		}
		listCtrl.Reposition();
	}
	
	public override void DisableUI()
	{
	}
	
	void InitData()
	{
		// Random.Range with integer bounds returns values from 123 to 4455.
		m_rankDatas.Add(new RankData(myName, UnityEngine.Random.Range(123,4456)));
		
		for(int i = 0; i < 20; ++i)
		{
			m_rankDatas.Add(new RankData("キャラクター名 " ,UnityEngine.Random.Range(123,4456)));
		}
		
		
		m_rankDatas.Sort((RankData r, RankData l) => {
			// Comparing l to r sorts in descending order of winPoint. Tied entries still get
			// consecutive, distinct ranks.
			return l.winPoint.CompareTo(r.winPoint);
		} );
		
		
		int rank = 1;
		foreach(RankData data in m_rankDatas)
		{
			GameObject go = listCtrl.AddChildGrid();
			UIItemRanking item = go.GetComponent<UIItemRanking>();
			item.Set(rank, data.userName, data.winPoint, data.userName.Equals(myName));
			rank++;
		}
		
		m_inited = true;
	}
	
	
	public class RankData
	{
		public string userName;
		public int winPoint;
		
		public RankData()
		{
		}
		
		public RankData(string _userName, int _winPoint)
		{
			userName = _userName;
			winPoint = _winPoint;
		}
	}
}
