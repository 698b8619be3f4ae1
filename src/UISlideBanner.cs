/*
 * Home screen banner carousel with one toggle per banner. InitBanner adds a banner and a toggle
 * for each used banner entry and starts an auto-scroll loop that centers the next banner every
 * three seconds. Selecting a toggle or centering a banner resets that countdown. m_list and
 * m_toggleList share the same contiguous indices.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISlideBanner : MonoBehaviour {

	public GameObject	prefabBanner;
	public UIScrollView	scrollView;
	public UIGrid		gridBanner;

	public GameObject	prefabToggle;
	public UIGrid		gridToggle;

	public UITexture	subBanner;

	UICenterOnChild m_centerOnChild;

	int m_curBannerIdx = 0;
	const float SCROLL_TIME = 3f;//secs

	Dictionary<int, UIBanner> m_list = new Dictionary<int, UIBanner>();
	Dictionary<int, UIToggle> m_toggleList = new Dictionary<int, UIToggle>();

	float remainedTime = SCROLL_TIME;

	void Awake()
	{
		m_centerOnChild = gridBanner.gameObject.GetComponent<UICenterOnChild>();
		// Every centering reports to _OnCenterObj, which syncs the toggle and the index.
		m_centerOnChild.onCenter += _OnCenterObj;
	}

	public void InitBanner()
	{
		List<BannerParam> child = BannerManager.Instance.GetBannerParams( BANNER_POS.Home, 2 );

		int i = 0;
		foreach( BannerParam bannerInfo in child )
		{
			if( bannerInfo.use == 0 )
			{
				continue;
			}
			// The index counts only used entries. An index already present is kept, so calling
			// again adds only new banners.
			if( !m_list.ContainsKey( i ) )
			{
				GameObject obj = NGUITools.AddChild( gridBanner.gameObject, prefabBanner );
				UIBanner banner = obj.GetComponent<UIBanner>();

				banner.Idx = i;
				banner.Set( bannerInfo );

				m_list.Add( i, banner );

				GameObject toggle = NGUITools.AddChild( gridToggle.gameObject, prefabToggle );
				UIButtonClick	button = toggle.GetComponent<UIButtonClick>();
				button.m_EventName = NOTIFICATION.ON_TOGGLE;
				// The toggle's click carries its banner index as text.
				button.m_EventParam = i.ToString();

				UIToggle toggelObj = toggle.GetComponent<UIToggle>();
				toggelObj.startsActive = (i == 0 );
				toggelObj.name = "Toggle_" + i;
				m_toggleList.Add( i, toggelObj );
			}
			i++;
		}

		StopAllCoroutines();
		StartCoroutine( CR_BannerAutoScroll() );
	}

	public void DisableUI()
	{
		
	}

	void _OnSelect( object obj )
	{
		int idx = int.Parse( obj.ToString());
		UIBanner banner = null;

		if( false == m_list.TryGetValue( idx, out banner ) )
		{
			Debug.LogError( "Invalid banner idx!!!");
			return;
		}
		m_curBannerIdx = banner.Idx;

		remainedTime = SCROLL_TIME;
		m_centerOnChild.CenterOn( banner.transform );
	}

	void _OnCenterObj( GameObject centerObj )
	{
		UIBanner banner = centerObj.GetComponent<UIBanner>();
		m_toggleList[banner.Idx].value = true;
		m_curBannerIdx = banner.Idx;

		remainedTime = SCROLL_TIME;
	}

	IEnumerator CR_BannerAutoScroll()
	{
		while( true )
		{
			if( remainedTime <= 0 )
			{
				m_curBannerIdx++;

				// The index wraps to 0 after the last banner, e.g. with 3 banners, index 2
				// advances to 0.
				if( m_curBannerIdx >= m_toggleList.Count )
				{
					m_curBannerIdx = 0;
				}
				m_toggleList[m_curBannerIdx].value = true;
				m_centerOnChild.CenterOn( m_list[m_curBannerIdx].transform );
				remainedTime = SCROLL_TIME;
			}
			yield return new WaitForSeconds(0.1f);
			// The countdown drops 0.1 per 0.1 s wait, so about 30 ticks pass between automatic
			// moves.
			remainedTime -= 0.1f;
		}
	}
}
