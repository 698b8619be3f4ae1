/*
 * Popup for strengthening a shiguni card with up to ten material cards. SetMainCard loads the main
 * card and its progress within the current level; AddMaterialCard and RemoveMaterialCard move
 * pooled thumbnail slots between m_itemQueue and m_materialList, and each change reruns
 * _UpdateInfo to preview the resulting level, EXP bar and SP cost. OnOk checks the selection, then
 * one or two confirmations lead to the BuildUpSign request, or to a scripted result during the
 * tutorial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static Repo.BuildUpSign_CS;
using System;

public class UICMPShiguniUpgrade : UIPopUp
{
	private const int MAX_MATERIAL_COUNT = 10;
	public UIProgressBar progressEXP;
	public UIProgressBar progressEXPExt;
	public UILabel labelCurLevel;
	public UILabel labelNextLevel;
	public UILabel labelPossessionSP;
	public UILabel labelRequireSP;

	public UITexture texMainCard;
	public ImageLoader imageLoader;
	public GameObject prefabMaterialCard;
	public UIGrid grid;

	/// <summary>
	/// Counter used in material slot names; _ClearInfo resets it to 0.
	/// </summary>
	private int m_tempIndex = 0;
	private int m_price = 0;
	private CardBase m_mainCard = null;	
	private Queue<ImageLoader> m_itemQueue = new Queue<ImageLoader>();
	// Key = 재료 카드의 index 번호, Value = ImageLoader
	private Dictionary<long, ImageLoader> m_materialList = new Dictionary<long, ImageLoader>();

	private bool m_isInited = false;

	/// <summary>
	/// m_curExp and m_maxExp hold EXP within the current level only, not the card's total.
	/// </summary>
	private int m_curExp = 0;
	private int m_maxExp = 0;

	public override void UpdateUI ()
	{
		if(!m_isInited)
		{
			_Init ();
		}
		_ClearInfo();
	}

	public override void DisableUI ()
	{
		_ClearInfo ();
	}

	public void SetMainCard (long dbIdx)
	{
		_ClearInfo ();

		m_mainCard = SelectorData.MyData.GetCard (dbIdx);
		if(m_mainCard == null)
		{
			return;
		}

		m_curExp = m_mainCard.Exp;
		// GetNextLvExp is used as a running total: subtracting the value for the level below puts
		// both numbers inside the current level. Example: exp 200, 300 at this level and 150 below
		// give 50/150, a bar at 0.33.
		m_maxExp = UIUtil.GetNextLvExp (CARD_TYPE.SHIGUNI, m_mainCard._level, m_mainCard.Rarity);
		if (m_mainCard._level > 1)
		{
			m_curExp -= UIUtil.GetNextLvExp (CARD_TYPE.SHIGUNI, m_mainCard._level - 1, m_mainCard.Rarity);
			m_maxExp -= UIUtil.GetNextLvExp (CARD_TYPE.SHIGUNI, m_mainCard._level - 1, m_mainCard.Rarity);
		}

		progressEXPExt.value = progressEXP.value = (float)m_curExp / (float)m_maxExp;

		// 라벨 업데이트
		labelCurLevel.text = m_mainCard._level.ToString ();
		labelNextLevel.text = m_mainCard._level.ToString ();
		labelPossessionSP.text = SelectorData.MyData.GetCurrency (CURRENCY.SP).ToString ();
		labelRequireSP.text = "0";

		// 이미지 업데이트
		imageLoader.LoadTexture("texture_cardthumnail", ResPath.GenCardName(m_mainCard, CARD_IMAGE_TYPE.THUMNAIL));		
	}

	/// <summary>
	/// 모든 재료 카드를 제거 한다.
	/// 라벨, 이미지 등등 정보를 제거 한다.
	/// </summary>
	private void _ClearInfo ()
	{
		// The main card is cleared too, so SetMainCard must run again before materials are added.
		m_mainCard = null;

		// 리소스 비우고..
		foreach(var itemEntry in m_materialList)
		{
			_Restore (itemEntry.Value);
		}

		m_materialList.Clear ();	

		// 라벨과 이미지 비우고..
		progressEXPExt.value = progressEXP.value = 0;
		labelCurLevel.text = "0";
		labelNextLevel.text = "0";
		labelPossessionSP.text = SelectorData.MyData.GetCurrency(CURRENCY.SP).ToString();
		labelRequireSP.text = "0";
		texMainCard.mainTexture = null;

		m_tempIndex = 0;
	}

	/// <summary>
	/// 궁신 재료가 추가 되거나 제거되면 라벨과 이미지 등 UI정보를 업데이트 한다.
	/// </summary>
	private void _UpdateInfo ()
	{
		// Depth follows the grid's child order starting at 1, then the grid is repositioned.
		int depth = 0;
		List<Transform> list = grid.GetChildList ();
		foreach (var child in list)
		{
			child.GetComponent<UITexture> ().depth = ++depth;
		}
		grid.Reposition ();

		int plusExp = 0;
		foreach(KeyValuePair<long, ImageLoader> item in m_materialList)
		{			
			CardBase card = SelectorData.MyData.GetCard (item.Key);
			plusExp += UIUtil.CalcSigniExp(m_mainCard._elemental, card._idx, card._level);
		}
		// 강화 비용 SP
		m_price = UIUtil.CalcSigniUpPrice (m_mainCard.Rarity,  m_mainCard._level) * m_materialList.Count;

		if( m_mainCard.IsMaxLevel )
		{
			progressEXPExt.value = 1;
			labelNextLevel.text = m_mainCard._level.ToString ();
		}	
		else 
		{		
			int tempExp = m_curExp + plusExp;
			int thisMaxExp = m_maxExp;
			int thisLevelUp = 0;
			int curLevel = m_mainCard._level;

			progressEXP.value = (float)m_curExp / (float)m_maxExp;
			// Walks level by level: while the pooled EXP covers the current segment, it is
			// subtracted and the next segment's size is the difference of two running totals.
			// Example: 100 of 150 plus 300 from materials gives 400, then 250 against a 200
			// segment, then 50 against 250, so two levels up and the bar at 0.2. Reaching MaxLevel
			// stops the walk before subtracting.
			while (tempExp >= thisMaxExp)
			{	
				thisLevelUp++;
				//궁신 최대 레벨보다 높아졌다면
				if(m_mainCard._level + thisLevelUp >= m_mainCard.MaxLevel)
				{
					break;
				}
				tempExp -= thisMaxExp;			
				thisMaxExp = UIUtil.GetNextLvExp(CARD_TYPE.SHIGUNI, (m_mainCard._level + thisLevelUp), m_mainCard.Rarity) - UIUtil.GetNextLvExp(CARD_TYPE.SHIGUNI, (m_mainCard._level + thisLevelUp) - 1, m_mainCard.Rarity);
				// Once any level is crossed the current bar is emptied, leaving only the preview
				// bar with progress.
				progressEXP.value = 0;
			}

			float curPercent = (float)tempExp / (float)thisMaxExp;
			curLevel += thisLevelUp;

			if (curLevel > m_mainCard.MaxLevel)
			{
				curLevel = m_mainCard.MaxLevel;
				curPercent = 0;
			}

			progressEXPExt.value = curPercent;
			labelNextLevel.text = curLevel.ToString ();
		}

		labelRequireSP.text = m_price.ToString ();
	}

	private void _SetMaterial (long dbIdx, bool isAdded)
	{
		if (isAdded)
		{
			AddMaterialCard (dbIdx);
		}
		else
		{
			RemoveMaterialCard (dbIdx);
		}
	}

	public void AddMaterialCard (long dbIdx)
	{
		if(m_materialList.ContainsKey (dbIdx))
		{
			Debug.LogError("Already Added Card - " + dbIdx);
			return;
		}

		CardBase card = SelectorData.MyData.GetCard (dbIdx);
		if(card == null)
		{
			return;
		}

		ImageLoader item = _GetItem ();
		item.LoadTexture("texture_cardthumnail", ResPath.GenCardName(card, CARD_IMAGE_TYPE.THUMNAIL));
		// Names read "Material_" plus an eight-digit zero-padded counter, e.g. Material_00000003
		// for the third card added since the last clear.
		item.name = string.Format("Material_{0:D8}", ++m_tempIndex);
		m_materialList.Add (dbIdx, item);

		_UpdateInfo ();
	}

	public void RemoveMaterialCard (long dbIdx)
	{
		ImageLoader item = null;

		// Removing a card that is not selected only logs an error.
		if(!m_materialList.TryGetValue(dbIdx, out item))
		{
			Debug.LogError("No Card - " + dbIdx);
			return;
		}
		// 리소스 비우고..
        item.ReleaseTexture();

		m_materialList.Remove (dbIdx);
		_Restore (item);

		_UpdateInfo ();
	}

	private ImageLoader _GetItem ()
	{
		// An empty pool returns null; _Init fills it with MAX_MATERIAL_COUNT slots.
		if(m_itemQueue.Count <= 0)
		{
			return null;
		}

		ImageLoader item = m_itemQueue.Dequeue ();
		NGUITools.SetActive (item.gameObject, true);
		return item;
	}

	private void _Restore (ImageLoader item)
	{
		NGUITools.SetActive (item.gameObject, false);
		m_itemQueue.Enqueue (item);
	}

	private void _Init ()
	{
		for(int i = 0; i < MAX_MATERIAL_COUNT; ++i)
		{
			GameObject obj = NGUITools.AddChild(grid.gameObject, prefabMaterialCard);
			ImageLoader loader = obj.GetComponent<ImageLoader>();
			NGUITools.SetActive(obj, false);

			m_itemQueue.Enqueue(loader);
		}

		m_isInited = true;
	}

	public void OnOk ()
	{
		// In the tutorial the checks below are skipped: the tutorial event is posted and the
		// confirmation still opens.
		if(TutorialMng.IsProgressing)
		{
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, UIPopUpFirstInScript.WAIT_EVENT.STRENGTHEN);
		}
		else if(m_materialList.Count <= 0)
		{
			return;
		}
		else if(m_materialList.ContainsKey(m_mainCard._dbIdx))
		{
			return;
		}
		else if(!SelectorData.MyData.IsEnoughCurrency (CURRENCY.SP, m_price))
		{
			return;
		}

		UIManager.Instance.Message(SYSTEM_STRING.NOTICE, SYSTEM_STRING.UPGRADE_CONFIRM, MSG_BOX_TYPE.OKCANCEL, _FnUpgrade);
	}

	private bool _IsIncludeRareCard()
	{
		foreach(var itemEntry in m_materialList)
		{			
			CardBase card = SelectorData.MyData.GetCard (itemEntry.Key);
			if(card.Rarity >= RARITY.RARE)
			{
				return true;
			}			
		}
		return false;
	}

	private void _FnUpgrade (MSG_BOX_RETURN ret)
	{
		if(ret != MSG_BOX_RETURN.OK)
			return;

		// Materials of rarity RARE or higher need a second confirmation, queued with MessageQue;
		// the tutorial never asks it.
		if(_IsIncludeRareCard () == false || TutorialMng.IsProgressing )
		{
			_FnSendPacket(MSG_BOX_RETURN.OK);
		}
		else
		{
			UIManager.Instance.MessageQue(SYSTEM_STRING.NOTICE, SYSTEM_STRING.RARITY_RARE_CONFIRM, MSG_BOX_TYPE.OKCANCEL, _FnSendPacket);
		}
	}

	private void _FnSendPacket(MSG_BOX_RETURN ret)
	{
		if(ret != MSG_BOX_RETURN.OK)
		{
			return;
		}		

		List<Build_listData> materialList = new List<Build_listData>();
		// MaterialCards is rebuilt to hold exactly the current selection's indices.
		SelectorData.MyData.MaterialCards.Clear();

		foreach (var materialCardEntry in m_materialList)
		{
			CardBase materialCard = SelectorData.MyData.GetCard (materialCardEntry.Key);			

			Build_listData data = new Build_listData();
			data.card_uidx = materialCard._dbIdx;
			data.card_idx = materialCard._idx;

			materialList.Add (data);

			SelectorData.MyData.MaterialCards.Add(materialCardEntry.Key);
		}

		// Send Packet
		if(TutorialMng.IsProgressing )
		{
			// The tutorial sets the result locally on the card stored at long.MinValue and changes
			// scene without any request.
			ShiguniCard card = SelectorData.MyData.GetCard(long.MinValue) as ShiguniCard;

			SelectorData.MyData.UpgradeResult = 0;
			SelectorData.MyData.IncreasedLevel = 1;
			SelectorData.MyData.IncreasedSkillLevel = 1;
			card._skillLevel = 2;
			card._level = 40;
			card._exp = 16387;
			
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.SCENE_CHANGE, SCENE_TYPE.UIEFSigniUpgrade);
			return;
		}

		UINotificationCenter.Instance.PostNotification( NOTIFICATION.CARD_LOCK_UNLOCK );
		NetManager.Instance.Send(eReq.BuildUpSign, _ResUpgrade, m_mainCard._dbIdx, materialList.ToArray());
	}

	private void _ResUpgrade (int result)
	{		
		// On failure no mission progress is recorded and no scene change is posted.
		if(result != ErrCode.OK)
			return;

		// 이벤트 체크
		MissionManager.UpdateMission(MISSION_TYPE.SIGN_UPGRADE, 0, 1);

		UINotificationCenter.Instance.PostNotification(NOTIFICATION.SCENE_CHANGE, SCENE_TYPE.UIEFSigniUpgrade);
	}

	private IEnumerator CT_UpgradeEffect ()
	{
		yield return null;
	}
}
