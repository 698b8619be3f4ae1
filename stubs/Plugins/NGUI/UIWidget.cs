// Stand-in for NGUI: UIWidget, a rectangle with colour, alpha, pivot, size and depth; nothing draws.
using System;
using UnityEngine;

/// <summary>
/// Keeps colour, pivot, size and depth as plain fields and computes the corners from them; the
/// setters only store values, where NGUI's also invalidate the widget so it redraws.
/// </summary>
public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	[NonSerialized] public UIPanel panel;

	public virtual Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set
		{
			Color c = mColor;
			c.a = value;
			mColor = c;
		}
	}

	public virtual Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(pivot); } }

	public virtual int width
	{
		get { return mWidth; }
		set
		{
			int min = minWidth;
			if (value < min) value = min;
			if (mWidth != value)
			{
				mWidth = value;
			}
		}
	}

	public virtual int height
	{
		get { return mHeight; }
		set
		{
			int min = minHeight;
			if (value < min) value = min;
			if (mHeight != value)
			{
				mHeight = value;
			}
		}
	}

	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>
	/// Setting this is ignored here; NGUI's base UIWidget throws NotImplementedException.
	/// </summary>
	public virtual Texture mainTexture { get { return null; } set { } }

	/// <summary>The four corners in local space: bottom-left, top-left, top-right, bottom-right.</summary>
	public override Vector3[] localCorners
	{
		get
		{
			Vector2 offset = pivotOffset;
			float x0 = -offset.x * mWidth;
			float y0 = -offset.y * mHeight;
			float x1 = x0 + mWidth;
			float y1 = y0 + mHeight;
			return new Vector3[]
			{
				new Vector3(x0, y0, 0f),
				new Vector3(x0, y1, 0f),
				new Vector3(x1, y1, 0f),
				new Vector3(x1, y0, 0f),
			};
		}
	}

	public void SetDimensions (int w, int h)
	{
		mWidth = w;
		mHeight = h;
	}

	/// <summary>Nothing is drawn, so there is no pixel size to adopt: a no-op.</summary>
	public virtual void MakePixelPerfect () { }

	protected virtual void Awake ()
	{
		mGo = gameObject;
	}

	protected virtual void OnEnable ()
	{
		if (panel == null) panel = NGUITools.FindInParents<UIPanel>(cachedGameObject);
	}

	protected virtual void OnDisable () { }

	protected override void Start ()
	{
		base.Start();
		OnStart();
	}

	protected virtual void OnStart () { }
}
