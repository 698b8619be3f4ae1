// Stand-in for NGUI: UIRect, the base of widgets and panels (alpha, cached transform and object).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[System.NonSerialized] protected GameObject mGo;
	[System.NonSerialized] protected Transform mTrans;
	[System.NonSerialized] protected bool mStarted = false;

	public GameObject cachedGameObject { get { if (mGo == null) mGo = gameObject; return mGo; } }

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	/// <summary>The rectangle's own alpha.</summary>
	public abstract float alpha { get; set; }

	public UIRoot root { get { return NGUITools.FindInParents<UIRoot>(cachedGameObject); } }

	public abstract Vector3[] localCorners { get; }

	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; ++i) c[i] = NGUIMath.ToAncestorSpace(cachedTransform, c[i], null);
			return c;
		}
	}

	protected virtual void Start ()
	{
		mStarted = true;
	}
}
