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

	public delegate void OnDragNotification ();

	public static BetterList<UIScrollView> list = new BetterList<UIScrollView>();

	public Movement movement = Movement.Horizontal;
	public Vector2 customMovement = new Vector2(1f, 0f);

	[System.NonSerialized] public OnDragNotification onDragFinished;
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
		// This restores the position saved by SaveStart; NGUI's ResetPosition instead places the
		// content by its content pivot through the drag amounts.
		mTrans.localPosition = mStartPos;
		if (panel != null) panel.clipOffset = mStartClip;
		UpdateScrollbars(true);
	}

	public void DisableSpring ()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	public void UpdateScrollbars () { UpdateScrollbars(true); }

	/// <summary>
	/// This does nothing in the stub, whatever recalculateBounds is; NGUI recomputes the content
	/// bounds when asked and updates the attached scrollbars.
	/// </summary>
	public virtual void UpdateScrollbars (bool recalculateBounds) { }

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
}
