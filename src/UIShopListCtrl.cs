/*
 * Wraps a scroll view with an optional grid and table. It adds prefabItem copies to either one and
 * lays them out again whenever the list is enabled.
 */
using UnityEngine;

public class UIShopListCtrl : MonoBehaviour {

	public GameObject prefabItem;

	public UIScrollView scrollView;
	public UIGrid grid;
	public UITable table;

	public bool gridFirst = false;

	void OnEnable()
	{
		Reposition();
	}

	public GameObject AddChildGrid()
	{
		GameObject obj = NGUITools.AddChild( grid.gameObject, prefabItem );
		return obj;
	}

	public GameObject AddChildTable()
	{
		GameObject obj = NGUITools.AddChild( table.gameObject, prefabItem );
		return obj;
	}

	public void Reposition()
	{
		if( scrollView != null )
		{
			scrollView.ResetPosition();
		}
		// gridFirst decides which layout is repositioned first; a missing grid or table is
		// skipped.
		if( gridFirst ) {
			if( grid != null )
			{
				grid.Reposition();
			}
			if( table != null )
			{
				table.Reposition();
			}
		}
		else
		{
			if( table != null )
			{
				table.Reposition();
			}
			if( grid != null )
			{
				grid.Reposition();
			}
		}
	}
}
