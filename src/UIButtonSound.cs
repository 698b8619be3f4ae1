/*
 * Plays sfxName through AudioController when the NGUI input event picked by trigger reaches this
 * object. Nothing plays if this component is disabled or a UIButton on the same object is
 * disabled.
 */
using UnityEngine;


public class UIButtonSound : MonoBehaviour {

	public enum Trigger
	{
		OnClick, 
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		Custom,
	}

	public string sfxName;
	
	public Trigger trigger = Trigger.OnClick;
	private bool mIsOver = false;
	

	bool canPlay
	{
		get
		{
			if (!enabled) return false;
			UIButton btn = GetComponent<UIButton>();
			return (btn == null || btn.isEnabled);
		}
	}
	
	void OnHover (bool isOver)
	{
		if (trigger == Trigger.OnMouseOver)
		{
			// mIsOver drops repeated hover events that carry the same state, so one hover plays
			// the sound once.
			if (mIsOver == isOver) return;
			mIsOver = isOver;
		}

		if (canPlay && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)))
		{
			AudioController.Play(sfxName);
		}
	}


	void OnPress (bool isPressed)
	{
		if (trigger == Trigger.OnPress)
		{
			// With the OnPress trigger, mIsOver holds the pressed state instead, so repeated
			// presses with the same state are dropped.
			if (mIsOver == isPressed) return;
			mIsOver = isPressed;
		}

		if (canPlay && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)))
		{
			AudioController.Play(sfxName);
		}
	}

	void OnClick() { if (canPlay && trigger == Trigger.OnClick) AudioController.Play(sfxName); }
	/// <summary>
	/// Selection counts as hover-in only under the controller scheme; a deselect is always passed
	/// on as hover-out.
	/// </summary>
	void OnSelect (bool isSelected) { if (canPlay && (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller)) OnHover(isSelected); }

	/// <summary>
	/// Plays unconditionally, ignoring trigger and the enabled checks; meant for the Custom
	/// trigger.
	/// </summary>
	public void Play()
	{
		AudioController.Play(sfxName);
	}
}
