/*
 * Shows each logo in tweenPlayerLogos in turn, then loads the Title scene and plays the opening
 * movie. Start hides every logo and calls ShowNextLogo, which runs CT_ShowLogo for the current
 * index. That coroutine moves m_curLogoIdx forward and calls ShowNextLogo again, so the two form
 * the loop.
 */
using UnityEngine;
using System.Collections;

public class Logo : MonoBehaviour {

	public float			skipAbleTime = 1.5f;
	public float			showTime = 1.0f;

	public UITweenPlayer[]	tweenPlayerLogos;

	int						m_curLogoIdx;

	bool					m_skipEnable = false;
	float					m_elapsedTime = 0.0f;

	// Use this for initialization
	void Start () {
		foreach(UITweenPlayer player in tweenPlayerLogos) {
			NGUITools.SetActive(player.gameObject, false);
		}

		m_curLogoIdx = 0;
		ShowNextLogo();
	}

	public void ShowNextLogo()
	{
		if(tweenPlayerLogos.Length <= m_curLogoIdx) {
			Application.LoadLevel("Title");
			Handheld.PlayFullScreenMovie("Android_OP.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);

			return;
		}

		StartCoroutine(CT_ShowLogo());
	}

	IEnumerator CT_ShowLogo()
	{
		NGUITools.SetActive(tweenPlayerLogos[m_curLogoIdx].gameObject, true); 
		tweenPlayerLogos[m_curLogoIdx].Play(10001, true);

		yield return new WaitForSeconds(skipAbleTime);
		m_skipEnable = true;
		// Elapsed time is reset after the wait, so an OnSkip during a later logo's unskippable
		// wait has no effect, because m_skipEnable stays true once set.
		m_elapsedTime = 0.0f;

		while(m_elapsedTime < showTime) {
			yield return null;
			m_elapsedTime += Time.deltaTime;
		}

		tweenPlayerLogos[m_curLogoIdx].Play(10002, true);
		yield return new WaitForSeconds(tweenPlayerLogos[m_curLogoIdx].GetDuration(10002));

		m_curLogoIdx++;
		ShowNextLogo();
	}

	void OnSkip()
	{
		if(!m_skipEnable) {
			return;
		}

		// With the default showTime of 1.0, this ends the wait loop on the next frame.
		m_elapsedTime = 1.0f;
	}
}
