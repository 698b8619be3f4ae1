// Stand-in for NGUI: UIWidget, a rectangle with colour, alpha, pivot, size and depth; nothing draws.
using System;
using UnityEngine;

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

	public enum AspectRatioSource
	{
		Free,
		BasedOnWidth,
		BasedOnHeight,
	}

	public delegate void OnDimensionsChanged ();

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public bool autoResizeBoxCollider = false;
	public bool hideIfOffScreen = false;
	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;

	[NonSerialized] public OnDimensionsChanged onChange;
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
				if (keepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = (int)Math.Round(mWidth / aspectRatio);
				DimensionsChanged();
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
				if (keepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = (int)Math.Round(mHeight * aspectRatio);
				DimensionsChanged();
			}
		}
	}

	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int raycastDepth { get { return mDepth; } }

	public bool isVisible { get { return enabled && cachedGameObject.activeInHierarchy && finalAlpha > 0.001f; } }

	public virtual Texture mainTexture { get { return null; } set { } }

	public virtual Material material { get { return null; } set { } }

	public virtual Shader shader { get { return null; } set { } }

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
		if (mWidth != w || mHeight != h)
		{
			mWidth = w;
			mHeight = h;
			DimensionsChanged();
		}
	}

	protected void DimensionsChanged ()
	{
		if (autoResizeBoxCollider) ResizeCollider();
		if (onChange != null) onChange();
	}

	public void ResizeCollider ()
	{
		if (NGUITools.GetActive(this)) NGUITools.UpdateWidgetCollider(cachedGameObject);
	}

	public void SetRect (float x, float y, float width, float height)
	{
		Vector2 po = pivotOffset;
		float fx = x + po.x * width;
		float fy = y + po.y * height;
		int finalWidth = (int)Math.Round(width);
		int finalHeight = (int)Math.Round(height);
		cachedTransform.localPosition = new Vector3((float)Math.Round(fx), (float)Math.Round(fy), cachedTransform.localPosition.z);
		SetDimensions(finalWidth, finalHeight);
	}

	/// <summary>Nothing is drawn, so there is no pixel size to adopt: a no-op.</summary>
	public virtual void MakePixelPerfect () { }

	public virtual void MarkAsChanged () { }

	public void CheckLayer () { }

	public void SetDirty () { }

	public static int FullCompareFunc (UIWidget left, UIWidget right)
	{
		return PanelCompareFunc(left, right);
	}

	public static int PanelCompareFunc (UIWidget left, UIWidget right)
	{
		if (left.mDepth < right.mDepth) return -1;
		if (left.mDepth > right.mDepth) return 1;
		return 0;
	}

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
