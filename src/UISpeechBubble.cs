/*
 * Speech bubble that shows a random line for the deck leader's card with a typewriter effect.
 * Awake collects the lines for that card. UpdateScrip waits for the delay, closes any open bubble,
 * then opens it with a new line, and CT_Close plays the close tween before hiding it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISpeechBubble : MonoBehaviour {
	public UILabel				labelScript;
	bool						m_isOpened;
	TypewriterEffect			m_typeWriter;
	UITweenPlayer				m_tweenPlayer;
	List<string>				m_scripts = new List<string>();

	public GameObject			sciptGo;

	// Use this for initialization
	void Awake () {

		m_tweenPlayer = gameObject.GetComponent<UITweenPlayer>();

		LrigScript_Data_Sheet lrigScripts = SelectorDB.Instance.GetSheet<LrigScript_Data_Sheet>(0);
		CardBase card = SelectorData.MyData.GetCard(SelectorData.MyData.GetDeckInfo(0)._ruliguIdx);
		foreach(LrigScript_Data_Param param in lrigScripts.list) {
			if(param.lrig_id == card._idx) {
				// Lines are matched on the card's own _idx, so m_scripts can stay empty if the
				// sheet has no rows for it.
				m_scripts.Add(param.script);
			}
		}
	}

	void OnDestroy()
	{
		
	}

	public void UpdateScrip(float delay)
	{
		StartCoroutine(CT_ShowScipt(delay));
	}

	public void CloseBubble()
	{
		StartCoroutine(CT_Close());
	}

	IEnumerator CT_Close()
	{
		m_tweenPlayer.Play(10102, true);

		yield return new WaitForSeconds(m_tweenPlayer.GetDuration(10102));

		m_isOpened = false;
		NGUITools.SetActive(sciptGo, false);
	}

	IEnumerator CT_ShowScipt(float delay)
	{
		yield return new WaitForSeconds(delay);

		if(m_isOpened) {
			// Waits for the close tween to finish, so the old bubble is hidden before the new line
			// appears.
			yield return StartCoroutine(CT_Close());
		}

		m_isOpened = true;
		NGUITools.SetActive(sciptGo, true);

		// Needs at least one collected line, since an empty list has no valid index.
		labelScript.text = m_scripts[Random.Range(0, m_scripts.Count)];

		// The typewriter component is added only once and reset on each show, so the text types
		// out again.
		if(m_typeWriter == null) {
			m_typeWriter = labelScript.gameObject.AddComponent<TypewriterEffect>();
		}
		
		m_typeWriter.ResetToBeginning();
		m_tweenPlayer.Play(10101, true);
	}
}
