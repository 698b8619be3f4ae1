/*
 * Deck list popup. It shows one row per deck slot and labels each row's button according to the
 * mode and to whether the deck is valid. Rows are created once per slot index and reused, so
 * UpdateUI only adds rows for new slots. SetMode relabels the existing rows without rebuilding
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopUpDeckSelect : UIPopUp 
{
	// Define
	public enum MODE
	{
		EDIT, BATTLE
	}


	public UILabel 				labelTitle;
	public GameObject 			listItemPrefab;
	public UIScrollView			scrollView;
	public UIGrid				grid;

	MODE 						m_mode;

	/// <summary>
	/// Keyed by deck slot index. Entries are never removed, because DisableUI does nothing.
	/// </summary>
	Dictionary<int, UIDeckItem> m_listItems = new Dictionary<int, UIDeckItem>();

	public override void UpdateUI()
	{
		base.UpdateUI();

		// In edit mode, only the first empty slot gets true as the second SetBtnName argument, and
		// later empty slots get false. Example: valid, empty, empty gives select, new(true),
		// new(false).
		bool isFirst = false;

		for (int i = 0; i < SelectorData.MyData.DeckCount; i++)
		{
			DeckInfo deckInfo = SelectorData.MyData.GetDeckInfo(i);
			UIDeckItem item = null;
			if (m_listItems.TryGetValue(i, out item) == false)
			{
				GameObject go = NGUITools.AddChild(grid.gameObject, listItemPrefab);
				item = go.GetComponent<UIDeckItem>();
				m_listItems.Add(i, item);
			}

			item.SetInfo(i, deckInfo);

			if (m_mode == MODE.EDIT)
			{
				if (deckInfo.IsValid)
					item.SetBtnName(UIUtil.GetText(SYSTEM_STRING.DECK_SELECT));
				else
				{
					item.SetBtnName(UIUtil.GetText(SYSTEM_STRING.DECK_NEW), !isFirst);
					isFirst = true;
				}
			}
			else
			{
				if (deckInfo.IsValid)
					item.SetBtnName(UIUtil.GetText(SYSTEM_STRING.START2));
				else
					item.SetBtnName(UIUtil.GetText(SYSTEM_STRING.DECK_EMPTY), false);
			}
		}

		// The scroll position is reset and the grid repositioned after all rows are filled, so
		// newly added rows are laid out together.
		scrollView.ResetPosition();
		grid.Reposition();
	}

	public void SetTitle(string title)
	{
		labelTitle.text = title;
	}

	/// <summary>
	/// Relabels the rows already in m_listItems. The counter i ties each entry, in enumeration
	/// order, to the deck index passed to GetDeckInfo.
	/// </summary>
	public void			SetMode(MODE mode)
	{
		int i = 0;
		m_mode = mode;
		if (m_mode == MODE.EDIT)
		{
			bool isFirst = false;
			foreach (KeyValuePair<int, UIDeckItem> pair in m_listItems)
			{
				DeckInfo deckInfo = SelectorData.MyData.GetDeckInfo(i);
				if (deckInfo.IsValid)
					pair.Value.SetBtnName(UIUtil.GetText(SYSTEM_STRING.DECK_SELECT));
				else
				{
					pair.Value.SetBtnName(UIUtil.GetText(SYSTEM_STRING.DECK_NEW), !isFirst);
					isFirst = true;
				}

				++i;
			}
		}
		else
		{
			foreach (KeyValuePair<int, UIDeckItem> pair in m_listItems)
			{
				DeckInfo deckInfo = SelectorData.MyData.GetDeckInfo(i);
				if (deckInfo.IsValid)
					pair.Value.SetBtnName(UIUtil.GetText(SYSTEM_STRING.START2));
				else
					pair.Value.SetBtnName(UIUtil.GetText(SYSTEM_STRING.DECK_EMPTY), false);

				++i;
			}
		}
	}

	/// <summary>
	/// Left empty, so closing keeps the created rows for the next open.
	/// </summary>
	public override void DisableUI()
	{
	}

}
