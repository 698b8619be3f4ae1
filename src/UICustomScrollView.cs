using UnityEngine;
using System;

/// <summary>
/// Recycling list inside an NGUI scroll view. Only the cells that fill the view plus one line
/// exist: copies of itemTemplate held in a ring of UIListItem. As the view scrolls, the cells that
/// leave one end move to the other and are filled again through the callback given to Init.
/// Cell 0 sits at this object's origin, so this object must sit at the top (left for a horizontal
/// view) of the unscrolled view.
/// </summary>
public class UICustomScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
	/// <summary>
	/// The cell view (a prefab, or an inactive object of the view). Copies get a cUIScrollListBase
	/// when it has none, because UIListItem.SetIndex links through it.
	/// </summary>
	public GameObject itemTemplate;
	/// <summary>
	/// Cells per line across the scroll direction.
	/// </summary>
	public int lineItemCount = 1;
	public float cellWidth = 100f;
	public float cellHeight = 100f;
	/// <summary>
	/// Optional. Sized to the whole list, so the scroll view's bounds cover the lines that have no
	/// cell at the moment.
	/// </summary>
	public UIWidget widgetBounds;

	private UIPanel m_panel;
	private Vector2 m_startClip;
	/// <summary>
	/// Cell that holds m_firstIndex; Next runs toward higher indices and the last links back here.
	/// </summary>
	private UIListItem m_head;
	private int m_cellCount;
	private int m_firstIndex;
	private int m_count;
	private Action<UIListItem, int> m_onChangeItem;

	private bool IsHorizontal { get { return scrollView.movement == UIScrollView.Movement.Horizontal; } }
	private int PerLine { get { return Mathf.Max(1, lineItemCount); } }
	private int LineCount { get { return (m_count + PerLine - 1) / PerLine; } }
	private float CellSize { get { return Mathf.Max(1f, IsHorizontal ? cellWidth : cellHeight); } }

	/// <summary>
	/// Takes a new list of count entries. Every cell is filled again at the next ResetPosition or
	/// UpdateCurrentPosition, which the callers run right after.
	/// </summary>
	public void Init(int count, Action<UIListItem, int> onChangeItem)
	{
		if (m_head == null)
			_CreateCells();

		m_count = count;
		m_onChangeItem = onChangeItem;

		UIListItem item = m_head;
		for (int i = 0; i < m_cellCount; ++i)
		{
			item.SetIndex(-1);
			item = (UIListItem)item.Next;
		}

		_ResizeBounds();
	}

	/// <summary>
	/// Fills the cells in view again; the entries changed but not their count.
	/// </summary>
	public void Refresh()
	{
		_Place(true);
	}

	/// <summary>
	/// Scrolls back to the first line.
	/// </summary>
	public void ResetPosition()
	{
		scrollView.ResetPosition();
		_Place(false);
	}

	/// <summary>
	/// Keeps the scroll where it is, pulled back when the list is now shorter than that.
	/// </summary>
	public void UpdateCurrentPosition()
	{
		float viewLength = IsHorizontal ? m_panel.GetViewSize().x : m_panel.GetViewSize().y;
		float over = _Scrolled() - Mathf.Max(0f, LineCount * CellSize - viewLength);

		if (over > 0f)
		{
			scrollView.MoveRelative(IsHorizontal ? new Vector3(over, 0f, 0f) : new Vector3(0f, -over, 0f));
		}

		_Place(false);
	}

	private void _CreateCells()
	{
		m_panel = scrollView.panel;
		// Scroll distances are measured from the clip offset the view starts with.
		m_startClip = m_panel.clipOffset;
		m_panel.onClipMove += _OnClipMove;

		Vector2 viewSize = m_panel.GetViewSize();
		int lines = Mathf.CeilToInt((IsHorizontal ? viewSize.x : viewSize.y) / CellSize) + 1;
		m_cellCount = lines * PerLine;

		UIListItem prev = null;
		for (int i = 0; i < m_cellCount; ++i)
		{
			GameObject go = NGUITools.AddChild(gameObject, itemTemplate);
			if (go.GetComponent<cUIScrollListBase>() == null)
				go.AddComponent<cUIScrollListBase>();
			NGUITools.SetActive(go, false);

			UIListItem item = new UIListItem();
			item.Target = go;

			if (prev == null)
			{
				m_head = item;
			}
			else
			{
				prev.Next = item;
				item.Prev = prev;
			}
			prev = item;
		}

		prev.Next = m_head;
		m_head.Prev = prev;
	}

	private void _ResizeBounds()
	{
		if (widgetBounds == null)
			return;

		int lines = Mathf.Max(1, LineCount);
		// Cells are centred on their positions, so the list starts half a cell up and left.
		widgetBounds.pivot = UIWidget.Pivot.TopLeft;
		widgetBounds.transform.localPosition = new Vector3(-cellWidth * 0.5f, cellHeight * 0.5f, 0f);

		if (IsHorizontal)
			widgetBounds.SetDimensions((int)(lines * cellWidth), (int)(PerLine * cellHeight));
		else
			widgetBounds.SetDimensions((int)(PerLine * cellWidth), (int)(lines * cellHeight));
	}

	private float _Scrolled()
	{
		// Scrolling down lowers the clip offset's y; scrolling right raises its x.
		if (IsHorizontal)
			return m_panel.clipOffset.x - m_startClip.x;

		return m_startClip.y - m_panel.clipOffset.y;
	}

	private void _OnClipMove(UIPanel panel)
	{
		_Place(false);
	}

	/// <summary>
	/// Turns the ring so that cells still in view keep their entry, then gives every cell its index
	/// from the first visible line on. refill fills cells whose index did not change as well.
	/// </summary>
	private void _Place(bool refill)
	{
		if (m_head == null)
			return;

		int maxFirstLine = Mathf.Max(0, LineCount - m_cellCount / PerLine);
		int firstLine = Mathf.Clamp(Mathf.FloorToInt(_Scrolled() / CellSize), 0, maxFirstLine);
		int first = firstLine * PerLine;

		// Moving back by d is the same as moving on by m_cellCount - d in the ring.
		int steps = ((first - m_firstIndex) % m_cellCount + m_cellCount) % m_cellCount;
		for (int i = 0; i < steps; ++i)
		{
			m_head = (UIListItem)m_head.Next;
		}
		m_firstIndex = first;

		UIListItem item = m_head;
		for (int i = 0; i < m_cellCount; ++i)
		{
			_SetCell(item, first + i, refill);
			item = (UIListItem)item.Next;
		}
	}

	private void _SetCell(UIListItem item, int index, bool refill)
	{
		// Cells past the end of the list are hidden and left without an entry.
		if (index >= m_count)
		{
			item.SetIndex(-1);
			NGUITools.SetActive(item.Target, false);
			return;
		}

		if (item.Index == index && !refill)
			return;

		item.SetIndex(index);
		// Active before the callback, so the cell's components have woken when it is filled.
		NGUITools.SetActive(item.Target, true);
		item.Target.name = string.Format("{0:D3}", index);
		item.Target.transform.localPosition = _CellPosition(index);

		if (m_onChangeItem != null)
			m_onChangeItem(item, index);
	}

	private Vector3 _CellPosition(int index)
	{
		int line = index / PerLine;
		int pos = index % PerLine;

		if (IsHorizontal)
			return new Vector3(line * cellWidth, -pos * cellHeight, 0f);

		return new Vector3(pos * cellWidth, -line * cellHeight, 0f);
	}

	void OnDestroy()
	{
		if (m_panel != null)
			m_panel.onClipMove -= _OnClipMove;
	}
}
