using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One rarity row of the booster line-up popup: the rarity and a grid of card thumbnails. Each
/// thumbnail's button posts its card id (OPEN_DETAIL_POPUP in the view, to the popup's
/// _OnOpenDetailPopup).
/// </summary>
public class UIItemLineUp : MonoBehaviour
{
	public GradeCtrl grade;
	public GameObject prefabItem;
	public UIGrid grid;
	/// <summary>
	/// Height of the row above the grid (the rarity title).
	/// </summary>
	public float headerHeight = 40f;

	List<ImageLoader> m_items = new List<ImageLoader>();

	public void SetCardList(int rarity, int[] cardIds)
	{
		grade.Set(rarity + 1);

		foreach (int cardId in cardIds)
		{
			GameObject go = NGUITools.AddChild(grid.gameObject, prefabItem);
			ImageLoader loader = go.GetComponent<ImageLoader>();
			UIButtonClick btnClick = go.GetComponent<UIButtonClick>();
			btnClick.m_EventParam = cardId.ToString();

			m_items.Add(loader);

			loader.LoadTexture(ResPath.CARD_THUMNAIL_PATH, ResPath.GenCardName(cardId, CARD_IMAGE_TYPE.THUMNAIL));
			loader.name = string.Format("{0:D10}", cardId);
		}

		grid.Reposition();
	}

	/// <summary>
	/// The header plus one grid line per maxPerLine cards (one line when maxPerLine is 0), so the
	/// popup can stack the rows.
	/// </summary>
	public float Height()
	{
		int lines = 1;
		if (grid.maxPerLine > 0)
		{
			lines = Mathf.Max(1, (m_items.Count + grid.maxPerLine - 1) / grid.maxPerLine);
		}

		return headerHeight + lines * grid.cellHeight;
	}

	public void Clear()
	{
		foreach (ImageLoader loader in m_items)
		{
			// The texture is released before its object is destroyed.
			loader.ReleaseTexture();
			Destroy(loader.gameObject);
		}

		m_items.Clear();
	}
}
