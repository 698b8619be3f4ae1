/*
 * Options popup. It reads the audio category volumes and the vibration and push flags from
 * PlayerPrefs into sliders and on/off labels. The volume handlers apply and save values at once.
 * The vibration and push sliders work as toggles: a finished drag snaps to the nearer end, and the
 * toggle methods flip them. Either way the flag is saved first and a short coroutine animates the
 * slider before the label updates.
 */
using UnityEngine;
using System.Collections;

public class UIPopUpOption : UIPopUp {

	public UILabel labelBGM;
	public UILabel labelSFX;
	public UISlider sliderBGMVolume;
	public UISlider sliderSFXVolume;
	public UILabel labelVibration;
	public UILabel labelPush;
	public UISlider sliderVibration;
	public UISlider sliderPush;

	public Color onColor;
	public Color offColor;
	public Vector2 onShodow;
	public Vector2 offShodow;

	public override void UpdateUI()
	{
		base.UpdateUI();

		// The sliders show the audio controller's current volumes, not the values saved in
		// PlayerPrefs.
		sliderBGMVolume.value = AudioController.GetCategoryVolume("BGM");
		sliderSFXVolume.value = AudioController.GetCategoryVolume("SFX");

		// Drag-finished handlers are set on each open, so releasing a toggle slider snaps it and
		// saves the flag.
		sliderVibration.onDragFinished = OnVibrationChange;
		sliderPush.onDragFinished = OnPushChange;

		// A missing key defaults to 1, so both toggles start on.
		if (PlayerPrefs.GetInt("Vibration", 1) == 1)
		{
			_SetLabel(ref labelVibration, true);
			sliderVibration.value = 1.0f;
		}
		else
		{
			_SetLabel(ref labelVibration, false);
			sliderVibration.value = 0.0f;
		}

		if (PlayerPrefs.GetInt("Push", 1) == 1)
		{
			_SetLabel(ref labelPush, true);
			labelPush.text = "ON";
			sliderPush.value = 1.0f;
		}
		else
		{
			_SetLabel(ref labelPush, false);
			sliderPush.value = 0.0f;
		}
	}

	public void		OnBGMChange()
	{
		// Example: 0.756 becomes 75 after the int cast, shown as 75%.
		labelBGM.text = string.Format("{0:D}%", (int)(sliderBGMVolume.value * 100.0f));
		AudioController.SetCategoryVolume("BGM", sliderBGMVolume.value);
		PlayerPrefs.SetFloat("BGMVolume", sliderBGMVolume.value);
	}

	public void		OnSFXChange()
	{
		labelSFX.text = string.Format("{0:D}%", (int)(sliderSFXVolume.value * 100.0f));
		AudioController.SetCategoryVolume("SFX", sliderSFXVolume.value);
		PlayerPrefs.SetFloat("SFXVolume", sliderSFXVolume.value);

		// The SFX volume is also applied to NGUI's own UI sounds.
		NGUITools.soundVolume = sliderSFXVolume.value;
	}

	public void		OnVibrationChange()
	{		
		// 0.5 is the snap threshold; exactly 0.5 counts as on.
		if (sliderVibration.value >= 0.5f)
		{
			PlayerPrefs.SetInt("Vibration", 1);
			StartCoroutine(CT_SmoothMove(sliderVibration, labelVibration, sliderVibration.value, 1.0f, 0.1f));
		}
		else
		{
			PlayerPrefs.SetInt("Vibration", 0);
			StartCoroutine(CT_SmoothMove(sliderVibration, labelVibration, sliderVibration.value, 0.0f, 0.1f));
		}
	}

	public void SmoothMovePush()
	{
		float from = sliderPush.value;
		// Flips to the opposite end, for example 1 to 0. Only a target of exactly 1 saves the flag
		// as on.
		float to = 1.0f - sliderPush.value;
		PlayerPrefs.SetInt("Push", to == 1.0f ? 1 : 0);
		StartCoroutine(CT_SmoothMove(sliderPush, labelPush, from, to, 0.1f));
	}

	public void SmoothMoveVibration()
	{
		float from = sliderVibration.value;
		float to = 1.0f - sliderVibration.value;
		PlayerPrefs.SetInt("Vibration", to == 1.0f ? 1 : 0);
		StartCoroutine(CT_SmoothMove(sliderVibration, labelVibration, from, to, 0.1f));
	}

	/// <summary>
	/// Moves the slider linearly from 'from' to 'to' over 'time' seconds, one step per frame, then
	/// sets it exactly to 'to', because the loop can end short of it. The label changes only after
	/// the move ends.
	/// </summary>
	IEnumerator CT_SmoothMove(UISlider slider, UILabel label, float from, float to, float time)
	{
		float elapsedTime = 0.0f;
		// With time 0.1 at about 60 frames per second, this takes roughly six frames.
		while (elapsedTime < time)
		{
			slider.value = Mathf.Lerp(from, to, elapsedTime / time);
			yield return null;
			elapsedTime += Time.deltaTime;
		}
		slider.value = to;

		_SetLabel(ref label, to == 1.0f );
	}

	/// <summary>
	/// The two states swap the colors: on uses onColor text with an offColor effect, and off uses
	/// the reverse, each with its own shadow offset.
	/// </summary>
	void _SetLabel(ref UILabel label, bool isOn)
	{
		if (isOn)
		{
			label.text = "ON";
			label.color = onColor;
			label.effectColor = offColor;
			label.effectDistance = onShodow;
		}
		else
		{
			label.text = "OFF";
			label.color = offColor;
			label.effectColor = onColor;
			label.effectDistance = offShodow;
		}

	}

	public void OnPushChange()
	{		
		// Same snap rule as vibration: at or above 0.5 saves 1 and animates to 1.
		if (sliderPush.value >= 0.5f)
		{
			PlayerPrefs.SetInt("Push", 1);
			StartCoroutine(CT_SmoothMove(sliderPush, labelPush, sliderPush.value, 1.0f, 0.1f));
		}
		else
		{
			PlayerPrefs.SetInt("Push", 0);
			StartCoroutine(CT_SmoothMove(sliderPush, labelPush, sliderPush.value, 0.0f, 0.1f));
		}
	}
}
