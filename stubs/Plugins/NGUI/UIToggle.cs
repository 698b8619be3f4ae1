// Stand-in for NGUI: UIToggle, a check box or radio button; one toggle of a group is on at a time.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	public delegate bool Validate (bool choice);

	/// <summary>Every enabled toggle.</summary>
	public static BetterList<UIToggle> list = new BetterList<UIToggle>();

	/// <summary>The toggle whose onChange list is running.</summary>
	public static UIToggle current;

	/// <summary>Toggles of the same non-zero group are exclusive: turning one on turns the others off.</summary>
	public int group = 0;
	public UIWidget activeSprite;
	public bool startsActive = false;
	public bool instantTween = false;
	public bool optionCanBeNone = false;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[System.NonSerialized] public Validate validator;

	[System.NonSerialized] bool mIsActive = true;
	[System.NonSerialized] bool mStarted = false;

	/// <summary>Before Start this reads and writes startsActive; after, it sets the state (see Set).</summary>
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone || !mStarted) Set(value);
		}
	}

	public bool isColliderEnabled
	{
		get
		{
			Collider c = GetComponent<Collider>();
			if (c != null) return c.enabled;
			Collider2D b = GetComponent<Collider2D>();
			return (b == null || b.enabled);
		}
	}

	protected virtual void OnEnable () { list.Add(this); }

	protected virtual void OnDisable () { list.Remove(this); }

	protected virtual void Start ()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		bool instant = instantTween;
		instantTween = true;
		Set(startsActive);
		instantTween = instant;
	}

	/// <summary>A click flips the value (a radio button of a group stays on).</summary>
	public virtual void OnClick ()
	{
		if (enabled && isColliderEnabled) value = !value;
	}

	/// <summary>
	/// Sets the state. Turning on a toggle of a group turns off the other enabled toggles of that
	/// group; onChange runs when the state changes.
	/// </summary>
	public void Set (bool state)
	{
		if (validator != null && !validator(state)) return;

		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		}
		else if (mIsActive != state)
		{
			if (group != 0 && state)
			{
				for (int i = 0, imax = list.size; i < imax; )
				{
					UIToggle cb = list[i];
					if (cb != this && cb.group == group) cb.Set(false);

					if (list.size != imax)
					{
						imax = list.size;
						i = 0;
					}
					else ++i;
				}
			}

			mIsActive = state;

			if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;

			if (current == null)
			{
				UIToggle tog = current;
				current = this;
				try { EventDelegate.Execute(onChange); }
				finally { current = tog; }
			}
		}
	}
}
