/*
 * Routes the main camera into an off-screen render texture while a ripple, saturation or noise
 * effect runs, and shows that texture through a UITexture sized to the screen. Each start call
 * creates the texture if needed and redirects the camera. Each stop call, or the saturation end
 * callback, sends the camera back to the screen and hides the UITexture.
 */
using UnityEngine;

/// <summary>
/// PostEffect들을 초기화 관리하여 원하는 씬에만 적용 가능하도록 한다.
/// </summary>
public class PostProcessMng : MonoBehaviour
{
	public RippleEffect efRipple;
	public Saturation efSaturation;
	public NoiseEffect efNoise;
	public Camera mainCamera;
	public Camera postCamera;
	public UITexture finalTexture;

	private RenderTexture m_rt;

	public static PostProcessMng m_istance = null;
	public static PostProcessMng Instance{ get{ return m_istance; } }

	static public Vector2 defaultResolution = new Vector2(1706.0f, 960.0f);
	private Vector2 m_oldScreenSize = Vector2.zero;

	void Awake()
	{
		// The last instance to wake becomes the shared one.
		m_istance = this;
	}

	void CreateRenderTexture()
	{
		// null이면 생성
		if (m_rt == null)
		{
			// A 1280×720 target with a 24-bit depth buffer, made only when none exists, for
			// example after OnDisable released it.
			m_rt = new RenderTexture(1280, 720, 24);
			finalTexture.mainTexture = m_rt;
			_CalcResultTexSize();
		}
	}

	void OnDisable()
	{
		ReleaseRenderTexture();
	}

	public void RippleStart()
	{
		CreateRenderTexture();

		efRipple.enabled = true;
		OnStartPostEffect();
	}

	public void RippleStop()
	{
		// Stopping any one effect returns the camera to the screen even if another effect is still
		// enabled.
		efRipple.enabled = false;
		OnEndPostEffect();
	}

	public void Saturation(float to, float duration)
	{
		CreateRenderTexture();

		OnStartPostEffect();
		efSaturation.StartEffect(to, duration, OnEndPostEffect);
	}

	void OnStartPostEffect()
	{
		mainCamera.targetTexture = m_rt;
		mainCamera.ResetProjectionMatrix();

		NGUITools.SetActive(finalTexture.gameObject, true);
	}

	void OnEndPostEffect()
	{
		mainCamera.targetTexture = null;
		NGUITools.SetActive(finalTexture.gameObject, false);
	}

	public void NoiseStart()
	{
		CreateRenderTexture();

		efNoise.enabled = true;
		OnStartPostEffect();
	}

	public void NoiseStop()
	{
		efNoise.enabled = false;
		OnEndPostEffect();
	}

	void Update()
	{
		// m_oldScreenSize starts at zero, so the first Update sizes the texture.
		if (!Mathf.Approximately(m_oldScreenSize.x, Screen.width) ||
			!Mathf.Approximately(m_oldScreenSize.y, Screen.height))
			_CalcResultTexSize();
	}

	/// <summary>
	/// 화면에 표시되는 텍스쳐의 크기를 계산한다.
	/// </summary>
	void _CalcResultTexSize()
	{
		float currRatio = defaultResolution.x / defaultResolution.y;
		float actualRatio = (float)Screen.width / (float)Screen.height;

		// The default resolution gives a ratio of 1706/960 ≈ 1.777. A wider screen yields height
		// 960 and width about 1706. A 1024×768 screen takes the else branch: height
		// 768*1706/1024+0.5 = 1280 and width (int)(1280*1.777) = 2274.
		if (currRatio < actualRatio)
		{
			finalTexture.height = (int)(Screen.height * defaultResolution.x /
				(Screen.height * currRatio) + 0.5f);
			finalTexture.width = (int)(finalTexture.height * currRatio);
		}
		else
		{
			finalTexture.height = (int)(Screen.height * defaultResolution.x /
				Screen.width + 0.5f);
			finalTexture.width = (int)(finalTexture.height * currRatio);
		}

		m_oldScreenSize = new Vector2(Screen.width, Screen.height);
	}

	void ReleaseRenderTexture()
	{
		if (m_rt != null)
			m_rt.Release();

		m_rt = null;

		if (finalTexture.mainTexture != null)
			finalTexture.mainTexture = null;
	}

	void OnDestroy()
	{
		ReleaseRenderTexture();
	}
}
