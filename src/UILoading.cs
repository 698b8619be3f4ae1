/*
 * Loading scene that shows rotating tooltips and a progress bar while the next scene loads
 * asynchronously. UpdateUI starts two coroutines. CT_TooltipProc swaps tooltips on a timer, and
 * CT_LoadScene frees memory and, for InGameScene, also starts unit loading. CT_LoadScene then
 * combines scene and unit progress into the bar and lets the scene activate once both have
 * finished.
 */
using UnityEngine;
using System.Collections;

public class UILoading : UIScene {

	public UISlider			progressbar;
	public UILabel			labelProgress;
	public UILabel			labelToolTip;

	int						m_tooltipCount;
	Tooltip_Data_Sheet		m_tooltipSheet;
	/// <summary>
	/// Seconds left before the tooltip changes; CT_TooltipProc counts it down in 0.1 s steps.
	/// </summary>
	float					m_duration;

	UnitLoader 				_UnitLoader;

	AsyncOperation loader;

	float 					m_curDelta;

	/// <summary>
	/// Starts true, so scene activation waits on units only for InGameScene, where it is set to
	/// false.
	/// </summary>
	private bool 			UnitLoaded = true;

	public override void UpdateUI()
	{
		base.UpdateUI();
		UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, new object[] {6});

		m_tooltipSheet =  SelectorDB.Instance.GetSheet<Tooltip_Data_Sheet>(0);
		if(m_tooltipSheet != null) {
			m_tooltipCount = m_tooltipSheet.list.Count;
		}

		_OnChangeTooltip();
		StartCoroutine(CT_TooltipProc());

		_SetProgress(0.0f);

		StartCoroutine(CT_LoadScene(UIManager.Instance.NextScene.ToString()));
	}

	void _SetProgress(float delta)
	{
		if(progressbar != null) {
			progressbar.value = delta;
		}
		if(labelProgress != null) {
			labelProgress.text = ((int)(delta * 100.0f)).ToString();
		}
	}

	public override void DisableUI()
	{

	}

	IEnumerator CT_TooltipProc()
	{
		while(true) {
			yield return new WaitForSeconds(0.1f);

			m_duration -= 0.1f;
			if(m_duration <= 0.0f) {
				_OnChangeTooltip();
			}
		}
	}

	void _OnChangeTooltip()
	{
		if(m_tooltipSheet != null) {
			// Random.Range with ints excludes the upper bound, so the index is from 0 to
			// m_tooltipCount - 1.
			labelToolTip.text = m_tooltipSheet.list[Random.Range(0, m_tooltipCount)].tooltip;
		}
		m_duration = SelectorData.GD.toolTipChangeTime;
	}

	IEnumerator CT_LoadScene(string sceneName)
	{
		yield return new WaitForSeconds(UIManager.FADE_IN_TIME);
		m_curDelta = 0.0f;

		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		ResourceMng.Clear(true);

		if("InGameScene" == sceneName)
		{
			_UnitLoader = UnitLoader.Instance;
			if(_UnitLoader == null)
			{
				_UnitLoader = Instantiate(Resources.Load("Prefabs/00_BundleLoader/UnitLoader", typeof(UnitLoader))) as UnitLoader;
			}

			_UnitLoader.StartUnitLoad();
			UnitLoaded = false;
		}

		loader = Application.LoadLevelAsync(sceneName);
		loader.allowSceneActivation = false; 

		while(loader.isDone == false)
		{
			float fLimit = loader.progress;
			float fGage = 0;

			// Scene progress fills at most half the bar and unit progress the other half. Other
			// scenes count the unit half as full, so for them a scene progress of 0.3 gives a
			// target of 0.8.
			if(0.49f <= loader.progress)
			{
				fLimit = 0.5f;
			}

			if(_UnitLoader != null && "InGameScene" == sceneName)
			{
				fGage = _UnitLoader.getLoaderGage();

				if(0.49f < fGage)
				{
					fGage = 0.5f;
				}
			}
			else
			{
				fGage = 0.5f;
			}

			fLimit = fGage + fLimit;

			// Eases the shown value toward the target, so the bar moves smoothly rather than in
			// jumps.
			m_curDelta = Mathf.Lerp(m_curDelta, fLimit, Time.deltaTime * 2.0f);

			_SetProgress(m_curDelta);

			if(0.99f < m_curDelta)
			{
				m_curDelta = 1.0f;

				_SetProgress(m_curDelta);

				
				if(_UnitLoader != null && UnitLoaded == false && "InGameScene" == sceneName)
				{
					if(_UnitLoader.CheckLoader())
					{
						UnitLoaded = true;
					}
				}

				// Runs at most once, because allowSceneActivation is true afterwards; UIManager's
				// current scene is updated at the same moment.
				if(UnitLoaded && loader.allowSceneActivation == false)
				{
					loader.allowSceneActivation = true;

					UIManager.Instance.CurScene = UIManager.Instance.NextScene;
					UIManager.Instance.NextScene = UNITY_SCENE.Unknown;

					if(UIManager.Instance.CurScene == UNITY_SCENE.InGameScene) {
						UIManager.Instance.ClearScene();
						UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, new object[] {-1});
					}
				}
			}

			yield return null;
		}

		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}
}
