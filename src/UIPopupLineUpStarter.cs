/*
 * Popup showing the cards in one starter pack. Set adds one thumbnail for each unit of amount in
 * every sheet row with the given starter id, so a row with amount 3 shows its card three times.
 * DisableUI releases the textures and destroys those items.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupLineUpStarter : UIPopUp
{
	public UILabel labelTitle;

	public GameObject prefabItem;

	public UIGrid grid;

	List<ImageLoader> m_items = new List<ImageLoader>();

	public override void UpdateUI ()
	{
		base.UpdateUI();
	}

	/// <summary>
	/// Items are only added here, so a second Set without DisableUI in between adds to the existing
	/// list.
	/// </summary>
	public void Set(int starterID)
	{
		Starterpack_Data_Sheet sheet = SelectorDB.Instance.GetSheet<Starterpack_Data_Sheet>(0);
		
		foreach(Starterpack_Data_Param param in sheet.list)
		{
			if(param.starter_id != starterID) continue;

			for(int i = 0; i<param.amount; ++i)
			{
				GameObject go = NGUITools.AddChild(grid.gameObject, prefabItem);
				ImageLoader loader = go.GetComponent<ImageLoader>();
				UIButtonClick btnClick = go.GetComponent<UIButtonClick>();
				btnClick.m_EventParam = param.card_id.ToString();
				
				m_items.Add(loader);

				loader.LoadTexture("texture_cardthumnail", ResPath.GenCardName(param.card_id, CARD_IMAGE_TYPE.THUMNAIL));
				// Same name form as the mail card popup: a two-digit type sort id then a ten-digit
				// card id.
				loader.name = string.Format("{0:D2}{1:D10}", UIUtil.GetTypeToSortID(UIUtil.GetCardType(param.card_id)), param.card_id);
			}
		}

		OpenUI();
	}

	public override void DisableUI()
	{
		foreach(ImageLoader loader in m_items)
		{
			loader.ReleaseTexture();
			Destroy(loader.gameObject);
		}

		m_items.Clear();
	}

	void _OnOpenDetailPopup(object obj)
	{
		int cardId = int.Parse(obj.ToString());
		
		UIPopupCardDetail popup = UIManager.Instance.GetPopupUI<UIPopupCardDetail>();
		popup.OpenUI();
		popup.SetInfo(cardId);
	}
}
