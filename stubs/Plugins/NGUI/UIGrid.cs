// Stand-in for NGUI: UIGrid, lays its children out in cells (cellWidth by cellHeight, maxPerLine per line).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public delegate void OnReposition ();

	public enum Arrangement
	{
		Horizontal,
		Vertical,
		CellSnap,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
		Custom,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;

	/// <summary>Cells per line before a new line starts; 0 puts all in one line.</summary>
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool animateSmoothly = false;

	/// <summary>Inactive children take no cell.</summary>
	public bool hideInactive = true;
	public bool keepWithinPanel = false;

	[System.NonSerialized] public OnReposition onReposition;
	[System.NonSerialized] public System.Comparison<Transform> onCustomSort;

	[SerializeField] bool sorted = false;

	[System.NonSerialized] protected bool mReposition = false;
	[System.NonSerialized] protected UIPanel mPanel;
	[System.NonSerialized] protected bool mInitDone = false;

	/// <summary>Setting this lays the grid out again in the next Update.</summary>
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	/// <summary>The children in layout order (active ones only when hideInactive), sorted by the sorting setting.</summary>
	public List<Transform> GetChildList ()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();

		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || (t != null && t.gameObject.activeSelf)) list.Add(t);
		}

		if (sorting != Sorting.None && arrangement != Arrangement.CellSnap)
		{
			if (sorting == Sorting.Alphabetic) StableSort(list, SortByName);
			else if (sorting == Sorting.Horizontal) StableSort(list, SortHorizontal);
			else if (sorting == Sorting.Vertical) StableSort(list, SortVertical);
			else if (onCustomSort != null) StableSort(list, onCustomSort);
			else Sort(list);
		}
		else if (sorted)
		{
			StableSort(list, SortByName);
		}
		return list;
	}

	static void StableSort (List<Transform> list, System.Comparison<Transform> cmp)
	{
		// List.Sort is not stable; keep the sibling order for equal keys.
		List<KeyValuePair<int, Transform>> tmp = new List<KeyValuePair<int, Transform>>();
		for (int i = 0; i < list.Count; ++i) tmp.Add(new KeyValuePair<int, Transform>(i, list[i]));
		tmp.Sort((a, b) =>
		{
			int r = cmp(a.Value, b.Value);
			return r != 0 ? r : a.Key.CompareTo(b.Key);
		});
		for (int i = 0; i < list.Count; ++i) list[i] = tmp[i].Value;
	}

	/// <summary>Takes the child out of the layout and lays out the rest (the child stays where it is).</summary>
	public bool RemoveChild (Transform t)
	{
		List<Transform> list = GetChildList();
		if (list.Remove(t))
		{
			ResetPosition(list);
			return true;
		}
		return false;
	}

	protected virtual void Init ()
	{
		mInitDone = true;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
	}

	protected virtual void Start ()
	{
		if (!mInitDone) Init();
		bool smooth = animateSmoothly;
		animateSmoothly = false;
		Reposition();
		animateSmoothly = smooth;
	}

	protected virtual void Update ()
	{
		if (mReposition) Reposition();
	}

	public static int SortByName (Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); }
	public static int SortHorizontal (Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
	public static int SortVertical (Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

	protected virtual void Sort (List<Transform> list) { }

	/// <summary>Lays the children out now.</summary>
	public virtual void Reposition ()
	{
		if (!mInitDone) Init();
		mReposition = false;

		List<Transform> list = GetChildList();
		ResetPosition(list);

		if (keepWithinPanel) ConstrainWithinPanel();
		if (onReposition != null) onReposition();
	}

	public void ConstrainWithinPanel ()
	{
		if (mPanel != null) mPanel.ConstrainTargetToBounds(transform, true);
	}

	/// <summary>
	/// Cell (x, y) goes to (cellWidth * x, -cellHeight * y) for a horizontal grid and to
	/// (cellWidth * y, -cellHeight * x) for a vertical one, then the whole block is shifted by the pivot.
	/// </summary>
	protected void ResetPosition (List<Transform> list)
	{
		mReposition = false;

		int x = 0;
		int y = 0;
		int maxX = 0;
		int maxY = 0;

		for (int i = 0, imax = list.Count; i < imax; ++i)
		{
			Transform t = list[i];
			Vector3 pos = t.localPosition;
			float depth = pos.z;

			if (arrangement == Arrangement.CellSnap)
			{
				if (cellWidth > 0) pos.x = (float)System.Math.Round(pos.x / cellWidth) * cellWidth;
				if (cellHeight > 0) pos.y = (float)System.Math.Round(pos.y / cellHeight) * cellHeight;
			}
			else pos = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);

			t.localPosition = pos;

			if (x > maxX) maxX = x;
			if (y > maxY) maxY = y;

			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}

		if (pivot != UIWidget.Pivot.TopLeft)
		{
			Vector2 po = NGUIMath.GetPivotOffset(pivot);

			float fx, fy;

			if (arrangement == Arrangement.Horizontal)
			{
				fx = NGUIMath.Lerp(0f, maxX * cellWidth, po.x);
				fy = NGUIMath.Lerp(-maxY * cellHeight, 0f, po.y);
			}
			else
			{
				fx = NGUIMath.Lerp(0f, maxY * cellWidth, po.x);
				fy = NGUIMath.Lerp(-maxX * cellHeight, 0f, po.y);
			}

			for (int i = 0; i < list.Count; ++i)
			{
				Transform t = list[i];
				Vector3 pos = t.localPosition;
				pos.x -= fx;
				pos.y -= fy;
				t.localPosition = pos;
			}
		}
	}
}
