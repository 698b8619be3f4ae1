using UnityEngine;

/// <summary>
/// Card cell of the card lists (deck editor, card management, album), filled by the list's
/// UICustomScrollView callback. Its button posts the card's DB index, the event set in the view
/// (SELECT_CARD).
/// </summary>
public class UIItemDeckThumnail : MonoBehaviour
{
	public enum STATE
	{
		NORMAL,
		DISABLE,
	}

	public ImageLoader texThumnail;
	public UILabel labelValue;
	public UIButtonClick btnSelect;
	public GameObject goInDeck;
	public GameObject goNew;
	public GameObject goLock;
	/// <summary>
	/// Dimming cover of the DISABLE state.
	/// </summary>
	public GameObject goDisable;
	/// <summary>
	/// Mark of the main pick, SetSelect(0).
	/// </summary>
	public GameObject goSelect;
	/// <summary>
	/// Order of a sub pick, SetSelect(1..).
	/// </summary>
	public UILabel labelSelectOrder;
	public string levelFormat = "Lv.{0}";

	/// <summary>
	/// DISABLE only dims: the button still posts, so the deck editor can take an in-deck card out
	/// again with a tap.
	/// </summary>
	public STATE State
	{
		set { NGUITools.SetActive(goDisable, value == STATE.DISABLE); }
	}

	public void SetInfo(CardBase card, CARD_LABEL_TYPE labelType, bool isInDeck)
	{
		// Cells are reused while the list scrolls, so the old card's texture goes first; a card
		// without an image would otherwise keep it.
		texThumnail.CheckAndResetImage();
		texThumnail.LoadTexture(ResPath.CARD_THUMNAIL_PATH, ResPath.GenCardName(card, CARD_IMAGE_TYPE.THUMNAIL));

		btnSelect.m_EventParam = card._dbIdx.ToString();

		switch (labelType)
		{
			case CARD_LABEL_TYPE.LEVEL:
				labelValue.text = string.Format(levelFormat, card._level);
				break;
		}

		NGUITools.SetActive(goInDeck, isInDeck);
		NGUITools.SetActive(goNew, card._IsNew);
		NGUITools.SetActive(goLock, card._Lock);
	}

	/// <summary>
	/// -1 is unpicked, 0 the main pick and 1 or more the order of a sub pick.
	/// </summary>
	public void SetSelect(int order)
	{
		NGUITools.SetActive(goSelect, order == 0);
		NGUITools.SetActive(labelSelectOrder.gameObject, order > 0);
		labelSelectOrder.text = order > 0 ? order.ToString() : string.Empty;
	}
}
