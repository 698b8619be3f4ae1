// Stand-in for NGUI: UITable, lays its children out in rows and columns sized by their widgets' bounds.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collects the children, skipping inactive ones when hideInactive is set, sorts them and places
/// each in its cell in Reposition. Start runs Reposition once, and LateUpdate runs it again after
/// repositionNow is set true. The pivot field is never read here, whereas NGUI shifts the finished
/// table by it. LateUpdate also leaves the component enabled, where NGUI disables it after each
/// pass.
/// </summary>
public class UITable : UIWidgetContainer
{
	public delegate void OnReposition ();

	public enum Direction
	{
		Down,
		Up,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
		Custom,
	}

	/// <summary>Children per row; 0 puts them all in one column.</summary>
	public int columns = 0;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public UIWidget.Pivot cellAlignment = UIWidget.Pivot.TopLeft;
	public bool hideInactive = true;
	public bool keepWithinPanel = false;
	public Vector2 padding = Vector2.zero;

	[System.NonSerialized] public OnReposition onReposition;
	[System.NonSerialized] public System.Comparison<Transform> onCustomSort;

	[SerializeField] bool sorted = false;

	[System.NonSerialized] protected UIPanel mPanel;
	[System.NonSerialized] protected bool mInitDone = false;
	[System.NonSerialized] protected bool mReposition = false;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	public List<Transform> GetChildList ()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();

		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || (t != null && t.gameObject.activeSelf)) list.Add(t);
		}

		if (sorting != Sorting.None || sorted)
		{
			System.Comparison<Transform> cmp = null;
			if (sorting == Sorting.Alphabetic || (sorting == Sorting.None && sorted)) cmp = UIGrid.SortByName;
			else if (sorting == Sorting.Horizontal) cmp = UIGrid.SortHorizontal;
			else if (sorting == Sorting.Vertical) cmp = UIGrid.SortVertical;
			else if (onCustomSort != null) cmp = onCustomSort;
			if (cmp != null)
			{
				List<KeyValuePair<int, Transform>> tmp = new List<KeyValuePair<int, Transform>>();
				for (int i = 0; i < list.Count; ++i) tmp.Add(new KeyValuePair<int, Transform>(i, list[i]));
				// Ties fall back to child order, so children with equal keys keep their order
				// here; NGUI sorts with List.Sort, which does not promise that.
				tmp.Sort((a, b) => { int r = cmp(a.Value, b.Value); return r != 0 ? r : a.Key.CompareTo(b.Key); });
				for (int i = 0; i < list.Count; ++i) list[i] = tmp[i].Value;
			}
		}
		return list;
	}

	protected virtual void Init ()
	{
		mInitDone = true;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
	}

	protected virtual void Start ()
	{
		Init();
		Reposition();
	}

	protected virtual void LateUpdate ()
	{
		if (mReposition) Reposition();
	}

	struct Box
	{
		public bool set;
		public Vector3 min;
		public Vector3 max;

		public Vector3 size { get { return max - min; } }
		public Vector3 center { get { return (min + max) * 0.5f; } }
		public Vector3 extents { get { return (max - min) * 0.5f; } }

		public void Encapsulate (Box b)
		{
			if (!set) { this = b; set = true; return; }
			min = new Vector3(System.Math.Min(min.x, b.min.x), System.Math.Min(min.y, b.min.y), System.Math.Min(min.z, b.min.z));
			max = new Vector3(System.Math.Max(max.x, b.max.x), System.Math.Max(max.y, b.max.y), System.Math.Max(max.z, b.max.z));
		}
	}

	/// <summary>
	/// Each row is as tall as its tallest child and each column as wide as its widest one; children
	/// are placed from the top-left, one cell after the other, with padding around each.
	/// </summary>
	protected void RepositionVariableSize (List<Transform> children)
	{
		float xOffset = 0;
		float yOffset = 0;

		int cols = columns > 0 ? children.Count / columns + 1 : 1;
		int rows = columns > 0 ? columns : children.Count;

		Box[,] bounds = new Box[cols, rows];
		Box[] boundsRows = new Box[rows];
		Box[] boundsCols = new Box[cols];

		int x = 0;
		int y = 0;

		for (int i = 0, imax = children.Count; i < imax; ++i)
		{
			Transform t = children[i];
			Box b = new Box();
			NGUIMath.CalculateRelativeWidgetMinMax(t, t, !hideInactive, out b.min, out b.max);
			b.set = true;

			Vector3 scale = t.localScale;
			b.min = new Vector3(b.min.x * scale.x, b.min.y * scale.y, b.min.z * scale.z);
			b.max = new Vector3(b.max.x * scale.x, b.max.y * scale.y, b.max.z * scale.z);
			bounds[y, x] = b;

			boundsRows[x].Encapsulate(b);
			boundsCols[y].Encapsulate(b);

			if (++x >= columns && columns > 0)
			{
				x = 0;
				++y;
			}
		}

		x = 0;
		y = 0;

		Vector2 po = NGUIMath.GetPivotOffset(cellAlignment);

		for (int i = 0, imax = children.Count; i < imax; ++i)
		{
			Transform t = children[i];
			Box b = bounds[y, x];
			Box br = boundsRows[x];
			Box bc = boundsCols[y];

			Vector3 pos = t.localPosition;
			pos.x = xOffset + b.extents.x - b.center.x;
			pos.x -= NGUIMath.Lerp(0f, b.max.x - b.min.x - br.max.x + br.min.x, po.x) - padding.x;

			if (direction == Direction.Down)
			{
				pos.y = -yOffset - b.extents.y - b.center.y;
				pos.y += NGUIMath.Lerp(b.max.y - b.min.y - bc.max.y + bc.min.y, 0f, po.y) - padding.y;
			}
			else
			{
				pos.y = yOffset + b.extents.y - b.center.y;
				pos.y -= NGUIMath.Lerp(0f, b.max.y - b.min.y - bc.max.y + bc.min.y, po.y) - padding.y;
			}

			xOffset += br.size.x + padding.x * 2f;

			t.localPosition = pos;

			if (++x >= columns && columns > 0)
			{
				x = 0;
				++y;

				xOffset = 0f;
				yOffset += bc.size.y + padding.y * 2f;
			}
		}
	}

	/// <summary>Lays the children out now.</summary>
	public virtual void Reposition ()
	{
		if (!mInitDone) Init();
		mReposition = false;
		List<Transform> ch = GetChildList();
		if (ch.Count > 0) RepositionVariableSize(ch);
		if (keepWithinPanel && mPanel != null) mPanel.ConstrainTargetToBounds(transform, true);
		if (onReposition != null) onReposition();
	}
}
