// Stand-in for NGUI: UIDragScrollView, passes presses on an item to its scroll view; s_dragLock (the project's addition) blocks them.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	/// <summary>The project's own addition: while set, no item passes presses to its scroll view.</summary>
	public static bool s_dragLock = false;

	public UIScrollView scrollView;

	[System.NonSerialized] Transform mTrans;
	[System.NonSerialized] UIScrollView mScroll;
	[System.NonSerialized] bool mAutoFind = false;
	[System.NonSerialized] bool mStarted = false;

	void OnEnable ()
	{
		mTrans = transform;
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(mTrans);
		if (mStarted && (mAutoFind || mScroll == null)) FindScrollView();
	}

	void Start ()
	{
		mStarted = true;
		FindScrollView();
	}

	void FindScrollView ()
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(mTrans);
		if (scrollView == null || (mAutoFind && sv != scrollView))
		{
			scrollView = sv;
			mAutoFind = true;
		}
		else if (scrollView == sv)
		{
			mAutoFind = true;
		}
		mScroll = scrollView;
	}

	public void OnPress (bool pressed)
	{
		if (s_dragLock) return;
		if (mAutoFind && mScroll != scrollView)
		{
			mScroll = scrollView;
			mAutoFind = false;
		}
		if (scrollView != null && enabled && NGUITools.GetActive(gameObject))
		{
			scrollView.Press(pressed);
		}
	}
}
