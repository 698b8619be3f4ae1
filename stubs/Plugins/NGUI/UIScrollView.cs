// Stand-in for NGUI: UIScrollView, a draggable panel; keeps its movement settings and the panel offset.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public enum DragEffect
	{
		None,
		Momentum,
		MomentumAndSpring,
	}

	public enum ShowCondition
	{
		Always,
		OnlyIfNeeded,
		WhenDragging,
	}

	public delegate void OnDragNotification ();

	public static BetterList<UIScrollView> list = new BetterList<UIScrollView>();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public bool disableDragIfFits = false;
	public bool smoothDragStart = true;
	public bool iOSDragEmulation = true;
	public float scrollWheelFactor = 0.25f;
	public float momentumAmount = 35f;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	[System.NonSerialized] public OnDragNotification onDragStarted;
	[System.NonSerialized] public OnDragNotification onDragFinished;
	[System.NonSerialized] public OnDragNotification onMomentumMove;
	[System.NonSerialized] public OnDragNotification onStoppedMoving;
	[System.NonSerialized] public UICenterOnChild centerOnChild = null;

	[System.NonSerialized] protected Transform mTrans;
	[System.NonSerialized] protected UIPanel mPanel;
	[System.NonSerialized] protected bool mPressed = false;
	[System.NonSerialized] protected Vector3 mMomentum = Vector3.zero;
	[System.NonSerialized] protected bool mStartSaved = false;
	[System.NonSerialized] protected Vector3 mStartPos;
	[System.NonSerialized] protected Vector2 mStartClip;
	[System.NonSerialized] protected bool mDragStarted = false;

	/// <summary>The panel on the same object.</summary>
	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	public bool isDragging { get { return mPressed && mDragStarted; } }

	/// <summary>Bounds of the content in the scroll view's own space.</summary>
	public virtual Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	public bool canMoveHorizontally
	{
		get
		{
			return movement == Movement.Horizontal ||
				movement == Movement.Unrestricted ||
				(movement == Movement.Custom && customMovement.x != 0f);
		}
	}

	public bool canMoveVertically
	{
		get
		{
			return movement == Movement.Vertical ||
				movement == Movement.Unrestricted ||
				(movement == Movement.Custom && customMovement.y != 0f);
		}
	}

	public virtual bool shouldMoveHorizontally
	{
		get
		{
			Vector3 min, max;
			if (panel == null || !NGUIMath.CalculateRelativeWidgetMinMax(transform, transform, false, out min, out max)) return false;
			return (max.x - min.x) - panel.width > 0.5f;
		}
	}

	public virtual bool shouldMoveVertically
	{
		get
		{
			Vector3 min, max;
			if (panel == null || !NGUIMath.CalculateRelativeWidgetMinMax(transform, transform, false, out min, out max)) return false;
			return (max.y - min.y) - panel.height > 0.5f;
		}
	}

	public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }

	void SaveStart ()
	{
		if (mStartSaved) return;
		mStartSaved = true;
		mTrans = transform;
		mStartPos = mTrans.localPosition;
		mStartClip = panel != null ? panel.clipOffset : Vector2.zero;
	}

	protected virtual void Awake ()
	{
		mTrans = transform;
		SaveStart();
	}

	protected virtual void OnEnable () { list.Add(this); }

	protected virtual void OnDisable () { list.Remove(this); }

	protected virtual void Start () { SaveStart(); }

	/// <summary>Puts the content back where it was at the start (no scrolling).</summary>
	public void ResetPosition ()
	{
		SaveStart();
		DisableSpring();
		mMomentum = Vector3.zero;
		mTrans.localPosition = mStartPos;
		if (panel != null) panel.clipOffset = mStartClip;
		UpdateScrollbars(true);
	}

	public void InvalidateBounds () { }

	public bool RestrictWithinBounds (bool instant) { return RestrictWithinBounds(instant, true, true); }

	public bool RestrictWithinBounds (bool instant, bool horizontal, bool vertical) { return false; }

	public void DisableSpring ()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	public void UpdateScrollbars () { UpdateScrollbars(true); }

	public virtual void UpdateScrollbars (bool recalculateBounds) { }

	public virtual void SetDragAmount (float x, float y, bool updateScrollbars) { }

	public void UpdatePosition () { }

	/// <summary>Moves the content by the offset (the panel's clip region moves the other way).</summary>
	public virtual void MoveRelative (Vector3 relative)
	{
		SaveStart();
		mTrans.localPosition = mTrans.localPosition + relative;
		if (panel != null)
		{
			Vector2 co = panel.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			panel.clipOffset = co;
		}
		UpdateScrollbars(false);
	}

	public void MoveAbsolute (Vector3 absolute)
	{
		SaveStart();
		Vector3 a = mTrans.InverseTransformPoint(absolute);
		Vector3 b = mTrans.InverseTransformPoint(Vector3.zero);
		MoveRelative(a - b);
	}

	public void Press (bool pressed)
	{
		if (UICamera.currentScheme == UICamera.ControlScheme.Controller) return;
		if (enabled && NGUITools.GetActive(gameObject))
		{
			mPressed = pressed;
			if (pressed)
			{
				mMomentum = Vector3.zero;
				mDragStarted = false;
				DisableSpring();
			}
			else
			{
				if (mDragStarted && onDragFinished != null) onDragFinished();
				mDragStarted = false;
			}
		}
	}

	public void Drag ()
	{
		if (enabled && NGUITools.GetActive(gameObject) && mPressed)
		{
			if (!mDragStarted)
			{
				mDragStarted = true;
				if (onDragStarted != null) onDragStarted();
			}
		}
	}

	public void Scroll (float delta) { }
}
