/*
 * Makes a full-screen saturation effect. Update moves the current value linearly from where it was
 * to a target over a duration, and OnRenderImage passes it to the shader as _Saturation while
 * blitting.
 */
using UnityEngine;

/// <summary>
/// 카메라에 달려 있으면서 전체 화면의 채도(Saturation)을 조절하는 효과를 낸다.
/// </summary>
public class Saturation : MonoBehaviour
{
	public Shader shader;

	float m_start;
	float m_target;
	float m_current;
	Material m_material;

	float m_duration;
	float m_elapsedTime;
	System.Action m_endCallBack;

	void Awake()
	{
		m_material = new Material(shader);
		m_material.hideFlags = HideFlags.DontSave;
	}

	void Update()
	{
		if (m_target == m_current)
			return;

		m_elapsedTime += Time.deltaTime;
		if (m_elapsedTime >= m_duration)
		{
			Stop();
			return;
		}

		m_current = Mathf.Lerp(m_start, m_target, m_elapsedTime / m_duration);
	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		m_material.SetFloat("_Saturation", m_current);
		Graphics.Blit(source, destination, m_material);
	}

	public void StartEffect(float to, float duration, System.Action _EndCallBack)
	{
		enabled = true;

		m_start = m_current;
		m_target = to;

		m_duration = duration;
		m_elapsedTime = 0.0f;

		m_endCallBack = _EndCallBack;
	}

	public void Stop()
	{
		m_elapsedTime = m_duration = 1.0f;
		m_current = m_target;

		// Only a target of exactly 1.0 disables the component and runs the end callback. For
		// example, StartEffect(0, 2, cb) leaves the effect on at zero saturation until a later
		// StartEffect(1, …) finishes.
		if (m_current == 1.0f)
		{
			enabled = false;
			m_endCallBack();
		}
	}
}
