/*
 * Plays the UITweener components that belong to one tween group, on this object or also on its
 * children, optionally on enable and optionally on repeat. GetDuration and the repeat loop both
 * use the longest delay plus duration in the group as its length.
 */
using UnityEngine;
using System.Collections;

public class UITweenPlayer : MonoBehaviour 
{
	public bool m_isAutoPlay;
	public bool m_includeChildren;
	public bool m_isRepeat;
	public int m_targetGrp;

	private UITweener[] m_tweens;
	
	private float m_duration;

	void Awake()
	{
		if (m_includeChildren)
		{
			// Inactive children are included, and the list is fixed at Awake.
			m_tweens = gameObject.GetComponentsInChildren<UITweener>(true);
		}
		else
		{
			m_tweens = gameObject.GetComponents<UITweener>();
		}
	}

	void OnEnable()
	{
		if (m_isAutoPlay)
		{
			if (m_isRepeat)
			{
				StartCoroutine(CT_Repeat());
			}
			else
			{			
				Play(m_targetGrp, true);
			}
		}
	}
	
	public void Play (int targetGrp = 0, bool forward = true)
	{
		if (m_tweens == null)
		{
			return;
		}
		
		foreach (UITweener tween in m_tweens)
		{
			if (targetGrp != tween.tweenGroup)
			{
				continue;
			}
			// Each tween is reset before playing, so every call starts from the beginning.
			tween.ResetToBeginning();
			tween.Play(forward);
		}
	}
	
	public float GetDuration(int targetGrp = 0)
	{
		if (m_tweens == null)
		{
			return 0;
		}
		
		m_duration = 0.0f;
		
		foreach (UITweener tween in m_tweens)
		{
			if (targetGrp != tween.tweenGroup)
			{
				continue;
			}
			
			// For example, tweens with delay 0.2 and duration 1 and with delay 0 and duration 0.5
			// give 1.2.
			if (tween.delay + tween.duration > m_duration)
			{
				m_duration = tween.delay + tween.duration;
			}
		}
		
		return m_duration;
	}
	
	private IEnumerator CT_Repeat()
	{
		m_duration = 0.0f;
		
		foreach (UITweener tween in m_tweens)
		{
			if (m_targetGrp != tween.tweenGroup)
				continue;
			
			if (tween.delay + tween.duration > m_duration)
			{
				m_duration = tween.delay + tween.duration;
			}
		}
		
		// Restarts the group every m_duration seconds for as long as the coroutine runs.
		while (true)
		{
			Play(m_targetGrp, true);
			yield return new WaitForSeconds(m_duration);
		}
	}
}
