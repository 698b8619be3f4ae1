using UnityEngine;

public class UIPopUpNews : UIPopUp {

	public UIBanner	banner;

	System.Action m_action;

	public override void UpdateUI()
	{
		base.UpdateUI();
	}

	public void	SetBanner(BannerParam param, System.Action action)
	{
		banner.Set(param);
		m_action = action;
	}

	/// <summary>
	/// The action runs at most once; it is cleared before the call, which may set the next one.
	/// </summary>
	public void	Next()
	{
		if (m_action != null)
		{
			System.Action action = m_action;
			m_action = null;
			action();
		}
	}
}
