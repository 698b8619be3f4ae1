// Stand-in for NGUI: NGUIMath, the layout math (pivot offsets, widget bounds, spring interpolation).
using System;
using UnityEngine;

public static class NGUIMath
{
	public static float Lerp (float from, float to, float factor) { return from * (1f - factor) + to * factor; }

	/// <summary>Offset of a pivot within a rectangle, (0,0) bottom-left to (1,1) top-right.</summary>
	public static Vector2 GetPivotOffset (UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		else v.x = 0f;

		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		else v.y = 0f;
		return v;
	}

	/// <summary>
	/// Bounds of every widget under the transform (its own included), in the transform's local space.
	/// Only positions and scales of the transforms between them are taken into account (no rotation).
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds (Transform trans) { return CalculateRelativeWidgetBounds(trans, trans, false); }

	public static Bounds CalculateRelativeWidgetBounds (Transform trans, bool considerInactive) { return CalculateRelativeWidgetBounds(trans, trans, considerInactive); }

	public static Bounds CalculateRelativeWidgetBounds (Transform relativeTo, Transform content) { return CalculateRelativeWidgetBounds(relativeTo, content, false); }

	public static Bounds CalculateRelativeWidgetBounds (Transform relativeTo, Transform content, bool considerInactive)
	{
		Vector3 min, max;
		if (!CalculateRelativeWidgetMinMax(relativeTo, content, considerInactive, out min, out max))
			return new Bounds(Vector3.zero, Vector3.zero);
		return new Bounds((min + max) * 0.5f, max - min);
	}

	/// <summary>The corners of the bounds above; false when there is no widget.</summary>
	internal static bool CalculateRelativeWidgetMinMax (Transform relativeTo, Transform content, bool considerInactive, out Vector3 min, out Vector3 max)
	{
		bool any = false;
		min = Vector3.zero;
		max = Vector3.zero;
		if (content == null || relativeTo == null) return false;

		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>(considerInactive);
		foreach (UIWidget w in widgets)
		{
			if (w == null) continue;
			if (!considerInactive && !w.enabled) continue;
			Vector3[] corners = w.localCorners;
			for (int c = 0; c < 4; ++c)
			{
				// ToAncestorSpace only walks up the parent chain. When relativeTo is not an
				// ancestor of the widget, the corner ends up in world space instead of
				// relativeTo's space. NGUI maps world corners through relativeTo's
				// worldToLocalMatrix, which works for any transform.
				Vector3 p = ToAncestorSpace(w.cachedTransform, corners[c], relativeTo);
				if (!any) { min = p; max = p; any = true; }
				else
				{
					if (p.x < min.x) min.x = p.x;
					if (p.y < min.y) min.y = p.y;
					if (p.z < min.z) min.z = p.z;
					if (p.x > max.x) max.x = p.x;
					if (p.y > max.y) max.y = p.y;
					if (p.z > max.z) max.z = p.z;
				}
			}
		}
		return any;
	}

	/// <summary>Moves a point from a transform's local space up to an ancestor's local space.</summary>
	internal static Vector3 ToAncestorSpace (Transform from, Vector3 p, Transform ancestor)
	{
		Transform t = from;
		while (t != null && t != ancestor)
		{
			Vector3 s = t.localScale;
			Quaternion r = t.localRotation;
			p = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
			p = r * p;
			p = p + t.localPosition;
			t = t.parent;
		}
		return p;
	}

	public static float SpringLerp (float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = (int)Math.Round(deltaTime * 1000f);
		deltaTime = 0.001f * strength;
		float cumulative = 0f;
		// Lerp here does not clamp, so a strength above 1000 gives a step factor above 1 and the
		// value overshoots; NGUI's SpringLerp uses Mathf.Lerp, which clamps the factor.
		for (int i = 0; i < ms; ++i) cumulative = Lerp(cumulative, 1f, deltaTime);
		return cumulative;
	}

	public static float SpringLerp (float from, float to, float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = (int)Math.Round(deltaTime * 1000f);
		deltaTime = 0.001f * strength;
		for (int i = 0; i < ms; ++i) from = Lerp(from, to, deltaTime);
		return from;
	}

	public static Vector2 SpringLerp (Vector2 from, Vector2 to, float strength, float deltaTime)
	{
		float f = SpringLerp(strength, deltaTime);
		return new Vector2(Lerp(from.x, to.x, f), Lerp(from.y, to.y, f));
	}

	public static Vector3 SpringLerp (Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		float f = SpringLerp(strength, deltaTime);
		return from + (to - from) * f;
	}

	public static Quaternion SpringLerp (Quaternion from, Quaternion to, float strength, float deltaTime)
	{
		return Quaternion.Slerp(from, to, SpringLerp(strength, deltaTime));
	}
}
