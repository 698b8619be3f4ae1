/*
 * Shared timer and callback for background effects. DoUpdate returns true while the accumulated
 * time is under the duration, and DoExit fires the callback once and drops the material.
 */
using UnityEngine;

public abstract class BgEffectBase : MonoBehaviour {

	public Material m_material;
	protected float m_elapsedTime;
	protected float m_duration = 1f;
	protected System.Action m_action;

	public abstract void DoEnter();

	public virtual bool DoUpdate( float elapsedTime )
	{
		m_elapsedTime += elapsedTime;

		return m_elapsedTime < m_duration;
	}

	public virtual void DoExit()
	{
		if(m_action != null)
		{
			m_action();
		}
		m_action = null;
		m_material = null;
	}
}
