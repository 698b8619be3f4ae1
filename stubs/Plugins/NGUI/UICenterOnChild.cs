// Stand-in for NGUI: UICenterOnChild, centres the scroll view on a child and reports it through onCenter.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback (GameObject centeredObject);

	public float springStrength = 8f;

	[System.NonSerialized] public SpringPanel.OnFinished onFinished;

	/// <summary>Called with the newly centred object each time CenterOn or Recenter centres one.</summary>
	[System.NonSerialized] public OnCenterCallback onCenter;

	[System.NonSerialized] UIScrollView mScrollView;
	[System.NonSerialized] GameObject mCenteredObject;

	void Start () { Recenter(); }

	void OnEnable ()
	{
		if (mScrollView != null)
		{
			mScrollView.centerOnChild = this;
			Recenter();
		}
	}

	void OnDisable ()
	{
		if (mScrollView != null) mScrollView.onDragFinished -= OnDragFinished;
	}

	void OnDragFinished ()
	{
		if (enabled) Recenter();
	}

	bool FindScrollView ()
	{
		if (mScrollView == null)
		{
			mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (mScrollView == null)
			{
				Debug.LogWarning(GetType() + " requires " + typeof(UIScrollView) + " on a parent object in order to work");
				enabled = false;
				return false;
			}
			mScrollView.centerOnChild = this;
			mScrollView.onDragFinished += OnDragFinished;
		}
		return mScrollView.panel != null;
	}

	/// <summary>The position of the panel's visible centre, in the panel's local space.</summary>
	Vector3 PanelCenter ()
	{
		Vector3[] corners = mScrollView.panel.localCorners;
		return (corners[2] + corners[0]) * 0.5f;
	}

	Vector3 InPanelSpace (Transform t)
	{
		return NGUIMath.ToAncestorSpace(t, Vector3.zero, mScrollView.panel.cachedTransform);
	}

	/// <summary>Centres on the active child nearest to the panel's centre (nothing happens when there is none).</summary>
	public void Recenter ()
	{
		if (!FindScrollView()) return;

		Transform trans = transform;
		if (trans.childCount == 0) return;

		Vector3 center = PanelCenter();
		float min = float.MaxValue;
		Transform closest = null;

		for (int i = 0, imax = trans.childCount; i < imax; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			Vector3 d = InPanelSpace(t) - center;
			if (!mScrollView.canMoveHorizontally) d.x = 0f;
			if (!mScrollView.canMoveVertically) d.y = 0f;
			d.z = 0f;
			float sqrDist = d.sqrMagnitude;
			if (sqrDist < min)
			{
				min = sqrDist;
				closest = t;
			}
		}

		if (closest != null) CenterOn(closest, center);
	}

	void CenterOn (Transform target, Vector3 panelCenter)
	{
		if (target != null && mScrollView != null && mScrollView.panel != null)
		{
			Transform panelTrans = mScrollView.panel.cachedTransform;
			mCenteredObject = target.gameObject;

			Vector3 localOffset = InPanelSpace(target) - panelCenter;

			if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
			if (!mScrollView.canMoveVertically) localOffset.y = 0f;
			localOffset.z = 0f;

			SpringPanel.Begin(mScrollView.panel.cachedGameObject, panelTrans.localPosition - localOffset, springStrength).onFinished = onFinished;
		}
		else mCenteredObject = null;

		if (onCenter != null) onCenter(mCenteredObject);
	}

	/// <summary>Centres the view on the child: it becomes centeredObject and onCenter is called with it.</summary>
	public void CenterOn (Transform target)
	{
		if (FindScrollView())
		{
			CenterOn(target, PanelCenter());
		}
		else if (target != null)
		{
			mCenteredObject = target.gameObject;
			if (onCenter != null) onCenter(mCenteredObject);
		}
	}
}
