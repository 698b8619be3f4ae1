using UnityEngine;

public class ParticlePlayer : MonoBehaviour
{
	/// <summary>
	/// 오브젝트가 활성화될 때 바로 재생할 것인지?
	/// </summary>
	public bool m_isAutoPlay;

	/// <summary>
	/// 자식 파티클을 재생할 것인지?
	/// </summary>
	public bool m_includeChildren;

	ParticleSystem[] m_pss;

	void Awake()
	{
		// Read once in Awake, so changing m_includeChildren later has no effect. The true argument
		// also collects inactive children.
		if (m_includeChildren)
			m_pss = gameObject.GetComponentsInChildren<ParticleSystem>(true);
		else
			m_pss = gameObject.GetComponents<ParticleSystem>();
	}

	void OnEnable()
	{
		if (m_isAutoPlay)
			Play();
	}

	/// <summary>
	/// Plays this instance.
	/// </summary>
	public void Play()
	{
		foreach (ParticleSystem ps in m_pss)
		{
			// Clearing first makes Play restart from empty rather than add to particles still
			// alive.
			ps.Clear();
			ps.Play();
		}
	}
}
