/*
 * Fetches a UITweenPlayer from this GameObject during Awake, then plays its tween groups by index.
 */
using UnityEngine;


public class UIItemRuliguSelect : MonoBehaviour
{
    private UITweenPlayer				m_tweenPlayer;
	public int idx = -1;

	void Awake()
	{
		m_tweenPlayer = this.gameObject.GetComponent<UITweenPlayer>();
	}

	public void PlayTween(int grpIdx)
	{
		m_tweenPlayer.Play(grpIdx, true);
	}
	
}
