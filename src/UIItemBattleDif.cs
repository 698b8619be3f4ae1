/*
 * Shows one opponent entry by filling its labels, giving every child button the same event
 * parameter, and loading a small portrait.
 */
using UnityEngine;

public class UIItemBattleDif : MonoBehaviour {
	public UILabel labelNpcName;
	public UILabel labelRuliguName;
	public UILabel labelPoint;

	public ImageLoader npcIcon;

	UIButtonClick[] notices;
	void Awake() {
		// Caches the buttons once; SetItem relies on this having run.
		notices = gameObject.GetComponentsInChildren<UIButtonClick>();
	}

	public void SetItem(string _npcName, string _lrigColor, int _rewardPoint, string imgName, string eventParam) {
		labelNpcName.text = _npcName;
		labelRuliguName.text = _lrigColor;
		labelPoint.text = _rewardPoint.ToString();

		foreach(UIButtonClick item in notices) {
			item.m_EventParam = eventParam;
		}
		// The small texture name appends "_s", so "abc" loads "abc_s".
		npcIcon.LoadTexture("texture_enemychr", imgName + "_s");
	}
}
