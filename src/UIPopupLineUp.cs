/*
 * Popup listing the gacha rarity tiers for one shop tab. For each tier it shows the chance and the
 * card lineup. Set reads the gacha rows whose currency equals the tab's name and shows each tier
 * with a positive probability. It then sizes the borders to the number of tiers shown, stacks the
 * visible lineups and opens.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupLineUp : UIPopUp
{
	public UILabel labelTitle;

	public UIItemChance[] chances;
	public UIItemLineUp[] lineUps;

	public UISprite[] borders;
	public Transform bottomBorder;

	public float startY = -96.5f;

	public override void UpdateUI ()
	{
		base.UpdateUI();
	}

	public void Set(UIShopBoosterPack.TAB tab)
	{
		Gacha_Data_Sheet sheet = SelectorDB.Instance.GetSheet<Gacha_Data_Sheet>(0);
		List<Gacha_Data_Param> listParam = sheet.list.FindAll(rhs => rhs.currency == tab.ToString());

		int lineCount = 0;
		for(int i = 0; i < lineUps.Length; ++i)
		{
			// Rarity is matched to array index i, so chances and lineUps must line up with
			// rarities and chances needs at least lineUps.Length entries.
			Gacha_Data_Param param = listParam.Find(rhs => rhs.rarity == i);

			if(param == null)
			{
				chances[i].Set(i, 0.0f);
				NGUITools.SetActive(chances[i].gameObject, false);
				NGUITools.SetActive(lineUps[i].gameObject, false);
				continue;
			}


			if(param.probability > 0.0f) 
			{
				chances[i].Set(i, param.probability);
				++lineCount;
			}
			else
			{
				NGUITools.SetActive(chances[i].gameObject, false);
				NGUITools.SetActive(lineUps[i].gameObject, false);
				continue;
			}

			NGUITools.SetActive(lineUps[i].gameObject, true);
			GachaLineUp_Data_Sheet sheetLineUp = SelectorDB.Instance.GetSheet<GachaLineUp_Data_Sheet>(param.lineup);
			List<int> listCardId = new List<int>();
			foreach(GachaLineUp_Data_Param gacparam in sheetLineUp.list)
			{
				listCardId.Add(gacparam.ID);
			}

			lineUps[i].SetCardList(i, listCardId.ToArray());
		}

		// resposition borders
		int height = 48 * (lineCount - 1) + 16;
		// Height is 48 per shown tier beyond the first plus 16: three tiers give 48*2+16 = 112.
		foreach(UISprite border in borders)
		{
			border.height = height;
		}

		// For 112 the bottom border sits at y = -102.
		bottomBorder.localPosition = new Vector3(0f, -(height-10.0f), 0.0f);

		// Lineups start below the chance rows: with three tiers, -96.5 - 144 - 30 = -270.5.
		Vector3 pos = new Vector3(0.0f, startY - 48 * lineCount - 30.0f, 0.0f);
		// Goes from the highest index down, so the last tier is placed first and each next lineup
		// goes below by the previous one's Height().
		for(int i = lineUps.Length-1; i >= 0; --i)
		{
			if(!lineUps[i].gameObject.activeSelf) continue;

			lineUps[i].transform.localPosition = pos;

			pos.y -= lineUps[i].Height();
		}

		OpenUI();
	}

	public override void DisableUI()
	{
		foreach(UIItemLineUp item in lineUps)
		{
			item.Clear();
		}
	}

	void _OnOpenDetailPopup(object obj)
	{
		// The text is the card id from the clicked item.
		int cardId = int.Parse(obj.ToString());

		UIPopupCardDetail popup = UIManager.Instance.GetPopupUI<UIPopupCardDetail>();
		popup.OpenUI();
		popup.SetInfo(cardId);
	}
}
