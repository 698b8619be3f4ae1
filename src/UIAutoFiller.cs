/*
 * Animates the sibling UISprite's fill from empty to full each time the object is enabled: it
 * stays at zero for delay seconds, then fills linearly over time seconds.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UISprite))]
public class UIAutoFiller : MonoBehaviour
{
	public float		delay;
	public float		time;

	private UISprite	m_sprite;

	private void Awake()
	{
		m_sprite = gameObject.GetComponent<UISprite>();
	}

	private void OnEnable()
	{
		StartCoroutine(CT_Animation());
	}

	private IEnumerator CT_Animation()
	{
		m_sprite.fillAmount = 0.0f;

		yield return new WaitForSeconds(delay);

		float duration = 0.0f;
		while(duration <= time)
		{
			m_sprite.fillAmount = duration / time;

			yield return null;
			duration += Time.deltaTime;
		}

		// The last loop frame stops at a value at or below 1, so the fill is set to exactly full
		// here.
		m_sprite.fillAmount = 1.0f;
	}
}
