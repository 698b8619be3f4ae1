// Stand-in for NGUI: UIButton, runs its onClick list when clicked while enabled; every state shows the normal sprite.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	/// <summary>The button whose onClick list is running.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[System.NonSerialized] UISprite mSprite;
	[System.NonSerialized] string mNormalSprite;

	/// <summary>
	/// Enabled when the component is and its collider is (a button without a collider follows the
	/// component alone). Setting it turns the collider on or off, or the component when there is none.
	/// </summary>
	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			if (col != null) return col.enabled;
			Collider2D c2d = GetComponent<Collider2D>();
			if (c2d != null) return c2d.enabled;
			return true;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			if (col != null)
			{
				col.enabled = value;
				if (value && !enabled) enabled = true;
				SetState(value ? State.Normal : State.Disabled, false);
				return;
			}
			Collider2D c2d = GetComponent<Collider2D>();
			if (c2d != null)
			{
				c2d.enabled = value;
				if (value && !enabled) enabled = true;
				SetState(value ? State.Normal : State.Disabled, false);
				return;
			}
			enabled = value;
		}
	}

	protected override void OnInit ()
	{
		base.OnInit();
		mSprite = (mWidget as UISprite);
		if (mSprite != null) mNormalSprite = mSprite.spriteName;
	}

	protected override void OnEnable ()
	{
		if (isEnabled)
		{
			if (mInitDone) SetState(State.Normal, true);
		}
		else SetState(State.Disabled, true);
	}

	/// <summary>Runs the onClick list when the button is enabled (what a tap does).</summary>
	public virtual void OnClick ()
	{
		if (current == null && isEnabled)
		{
			current = this;
			try { EventDelegate.Execute(onClick); }
			finally { current = null; }
		}
	}

	public override void SetState (State state, bool immediate)
	{
		base.SetState(state, immediate);
		SetSprite(mNormalSprite);
	}

	protected void SetSprite (string sp)
	{
		if (mSprite != null && !string.IsNullOrEmpty(sp) && mSprite.spriteName != sp)
		{
			mSprite.spriteName = sp;
		}
	}
}
