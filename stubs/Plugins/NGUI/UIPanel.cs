// Stand-in for NGUI: UIPanel, the widget container (alpha, depth, clipping region); nothing draws.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	public enum Clipping
	{
		None,
		TextureMask,
		AlphaClip,
		SoftClip,
		ConstrainButDontClip,
	}

	public delegate void OnClippingMoved (UIPanel panel);

	public static List<UIPanel> list = new List<UIPanel>();

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] Clipping mClipping = Clipping.None;
	[SerializeField] Vector2 mClipOffset = Vector2.zero;
	[SerializeField] Vector2 mClipCenter = Vector2.zero;
	[SerializeField] Vector2 mClipSize = new Vector2(300f, 200f);

	[System.NonSerialized] public OnClippingMoved onClipMove;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}

	public int depth
	{
		get { return mDepth; }
		set
		{
			if (mDepth != value)
			{
				mDepth = value;
				list.Sort(CompareFunc);
			}
		}
	}

	public Clipping clipping
	{
		get { return mClipping; }
		set { mClipping = value; }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	/// <summary>Size of the clipping region (the z, w of NGUI's baseClipRegion).</summary>
	public Vector2 clipSize
	{
		get { return mClipSize; }
		set { mClipSize = value; }
	}

	/// <summary>Size of the visible area: the clip size when clipping, else the screen.</summary>
	public Vector2 GetViewSize ()
	{
		if (mClipping != Clipping.None) return mClipSize;
		UIRoot rt = root;
		if (rt != null)
		{
			int h = rt.activeHeight;
			float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
			return new Vector2(h * aspect, h);
		}
		return new Vector2(Screen.width, Screen.height);
	}

	/// <summary>The visible area's corners in local space: bottom-left, top-left, top-right, bottom-right.</summary>
	public override Vector3[] localCorners
	{
		get
		{
			Vector2 size = GetViewSize();
			float cx = mClipOffset.x + (mClipping != Clipping.None ? mClipCenter.x : 0f);
			float cy = mClipOffset.y + (mClipping != Clipping.None ? mClipCenter.y : 0f);
			float x0 = cx - 0.5f * size.x;
			float y0 = cy - 0.5f * size.y;
			float x1 = x0 + size.x;
			float y1 = y0 + size.y;
			return new Vector3[]
			{
				new Vector3(x0, y0, 0f),
				new Vector3(x0, y1, 0f),
				new Vector3(x1, y1, 0f),
				new Vector3(x1, y0, 0f),
			};
		}
	}

	/// <summary>Offset that would bring the bounds inside the clipping region (zero when it fits).</summary>
	public Vector3 CalculateConstrainOffset (Vector2 min, Vector2 max)
	{
		Vector3[] c = localCorners;
		Vector2 cmin = new Vector2(c[0].x, c[0].y);
		Vector2 cmax = new Vector2(c[2].x, c[2].y);
		Vector3 offset = Vector3.zero;
		offset.x = ConstrainAxis(min.x, max.x, cmin.x, cmax.x);
		offset.y = ConstrainAxis(min.y, max.y, cmin.y, cmax.y);
		return offset;
	}

	static float ConstrainAxis (float min, float max, float areaMin, float areaMax)
	{
		float contentSize = max - min;
		float areaSize = areaMax - areaMin;
		if (contentSize > areaSize)
		{
			if (min > areaMin) return areaMin - min;
			if (max < areaMax) return areaMax - max;
			return 0f;
		}
		if (min < areaMin) return areaMin - min;
		if (max > areaMax) return areaMax - max;
		return 0f;
	}

	public bool ConstrainTargetToBounds (Transform target, bool immediate)
	{
		Vector3 min, max;
		if (!NGUIMath.CalculateRelativeWidgetMinMax(cachedTransform, target, false, out min, out max)) return false;
		Vector3 offset = CalculateConstrainOffset(new Vector2(min.x, min.y), new Vector2(max.x, max.y));
		// immediate is ignored and the target always jumps by the offset; NGUI moves it at once
		// only when immediate is true and otherwise starts a SpringPanel towards the new position.
		if (offset.sqrMagnitude > 0f)
		{
			target.localPosition = target.localPosition + offset;
			return true;
		}
		return false;
	}

	public static int CompareFunc (UIPanel a, UIPanel b)
	{
		if (a != b && a != null && b != null)
		{
			if (a.mDepth < b.mDepth) return -1;
			if (a.mDepth > b.mDepth) return 1;
			// Panels of equal depth compare as 0 here, so List.Sort may leave them in any order;
			// NGUI breaks the tie by instance ID.
			return 0;
		}
		return 0;
	}

	protected virtual void Awake ()
	{
		mGo = gameObject;
		mTrans = transform;
	}

	protected virtual void OnEnable ()
	{
		if (!list.Contains(this))
		{
			list.Add(this);
			list.Sort(CompareFunc);
		}
	}

	protected virtual void OnDisable ()
	{
		list.Remove(this);
	}
}
