/*
 * Item inventory popup. Each open adds one row per inventory item under the grid and lays the rows
 * out. Closing destroys every row and clears the map, so the next open rebuilds the list from
 * current data.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopUpItemList : UIPopUp {

	public GameObject		prefabItemList;
	public UIGrid			grid;
	public UIScrollView		scrollView;
	/// <summary>
	/// The key is the insertion count, so keys run 0, 1, 2 and so on in creation order.
	/// </summary>
	Dictionary<int, UIItemListItem> m_itemList = new Dictionary<int, UIItemListItem>();

	public override void UpdateUI()
	{
		base.UpdateUI();
		
		List<Repo.ItemInven_SC.ItemData> itemList = SelectorData.MyData.GetItemList();
		// Adds a new child for every item on each open; these children are added to
		// m_itemList.
		foreach (Repo.ItemInven_SC.ItemData item in itemList)
		{
			GameObject go = NGUITools.AddChild(grid.gameObject, prefabItemList);
			UIItemListItem	IL = go.GetComponent<UIItemListItem>();
			IL.SetItem(item);
			m_itemList.Add(m_itemList.Count, IL);
		}
		// The grid is repositioned before the scroll view is reset, so the reset uses the final
		// layout.
		grid.Reposition();
		scrollView.ResetPosition();
	}

	public override void DisableUI()
	{
		// The map is emptied only after every row object is destroyed, leaving no stale
		// references.
		foreach (KeyValuePair<int, UIItemListItem> pair in m_itemList)
		{
			Destroy(pair.Value.gameObject);
		}
		m_itemList.Clear();
	}
}
