// Stand-in for NGUI: UIWrapContent, places the children of an endless scroll view one item size apart.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gathers the children, sorts them stably by name or by position along the scroll axis, sets them
/// itemSize apart from zero and calls onInitializeItem with each one's list index and position
/// index. Unlike NGUI, Start hooks no panel clip movement, so items are never recycled while
/// scrolling.
/// </summary>
public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem (GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;

	[System.NonSerialized] public OnInitializeItem onInitializeItem;

	[System.NonSerialized] protected Transform mTrans;
	[System.NonSerialized] protected UIPanel mPanel;
	[System.NonSerialized] protected UIScrollView mScroll;
	[System.NonSerialized] protected bool mHorizontal = false;
	[System.NonSerialized] protected bool mFirstTime = true;
	[System.NonSerialized] protected List<Transform> mChildren = new List<Transform>();

	protected virtual void Start ()
	{
		SortBasedOnScrollMovement();
		WrapContent();
		mFirstTime = false;
	}

	/// <summary>Sorts the children by name and lays them out one item size apart.</summary>
	public void SortAlphabetically ()
	{
		if (!CacheScrollView()) return;

		mChildren.Clear();
		for (int i = 0; i < mTrans.childCount; ++i) mChildren.Add(mTrans.GetChild(i));
		StableSort(UIGrid.SortByName);
		ResetChildPositions();
	}

	/// <summary>Sorts the children by their position along the scroll direction and lays them out.</summary>
	public void SortBasedOnScrollMovement ()
	{
		if (!CacheScrollView()) return;

		mChildren.Clear();
		for (int i = 0; i < mTrans.childCount; ++i) mChildren.Add(mTrans.GetChild(i));
		if (mHorizontal) StableSort(UIGrid.SortHorizontal);
		else StableSort(UIGrid.SortVertical);
		ResetChildPositions();
	}

	void StableSort (System.Comparison<Transform> cmp)
	{
		List<KeyValuePair<int, Transform>> tmp = new List<KeyValuePair<int, Transform>>();
		for (int i = 0; i < mChildren.Count; ++i) tmp.Add(new KeyValuePair<int, Transform>(i, mChildren[i]));
		tmp.Sort((a, b) => { int r = cmp(a.Value, b.Value); return r != 0 ? r : a.Key.CompareTo(b.Key); });
		for (int i = 0; i < mChildren.Count; ++i) mChildren[i] = tmp[i].Value;
	}

	protected bool CacheScrollView ()
	{
		mTrans = transform;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
		if (mScroll == null) mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (mScroll == null) return false;
		if (mScroll.movement == UIScrollView.Movement.Horizontal) mHorizontal = true;
		else if (mScroll.movement == UIScrollView.Movement.Vertical) mHorizontal = false;
		else return false;
		return true;
	}

	protected virtual void ResetChildPositions ()
	{
		for (int i = 0, imax = mChildren.Count; i < imax; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(t, i);
		}
	}

	/// <summary>Nothing scrolls here, so nothing wraps round.</summary>
	public void WrapContent () { }

	protected virtual void UpdateItem (Transform item, int index)
	{
		if (onInitializeItem != null)
		{
			int realIndex = (mScroll != null && mScroll.movement == UIScrollView.Movement.Vertical) ?
				(int)System.Math.Round(item.localPosition.y / itemSize) :
				(int)System.Math.Round(item.localPosition.x / itemSize);
			onInitializeItem(item.gameObject, index, realIndex);
		}
	}
}
