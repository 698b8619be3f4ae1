/*
 * Shows a short effect at each touch or mouse press, and a drag effect that follows the held
 * pointer, positioned through UIManager's UI event camera. Tap effects come from a pool filled in
 * Awake, and each one returns to the pool after its Duration. The single drag effect is created
 * once and is only played, moved or stopped. Mouse input is read only in the Windows and macOS
 * editors and touches only on iPhone and Android; other platforms show nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UITouchEffect : MonoBehaviour
{
	public GameObject prefabTouch;
	public GameObject prefabDrag;
	public int preLoadCount = 10;
	
	private Camera m_uiCamera;
	private Queue<CommonEffect> m_queueEffects = new Queue<CommonEffect>();
	private CommonEffect m_dragEffect;
	private int m_curTouch;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		
		// The pool is fixed at preLoadCount; when every effect is playing, further taps show
		// nothing until one returns.
		for( int i = 0; i < preLoadCount; ++i ) {
			m_queueEffects.Enqueue(AddChildPrefab(prefabTouch, 3100));
		}
		m_dragEffect = AddChildPrefab(prefabDrag, 3100);
		// The drag effect is left active but stopped, so later calls only need to play it again.
		NGUITools.SetActive( m_dragEffect.gameObject, true );
		m_dragEffect.Stop( true );
				
		m_uiCamera = UIManager.Instance.GetUIEventCamera();
	}
	
	CommonEffect AddChildPrefab(GameObject prefab, int rq)
	{
		GameObject go = Instantiate(prefab) as GameObject;
		CommonEffect ce = go.GetComponent<CommonEffect>();
		ce.SetRenderQueue(rq);
		go.transform.parent = gameObject.transform;
		NGUITools.SetLayer(go, LayerMask.NameToLayer("GUI"));
		NGUITools.SetActive(go, false);
		
		return ce;
	}
	
	void Update()
	{
		if ( Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			ProcessMouse();
		}
		else if ( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android )
		{	// mobile device
			ProcessTouches();
		}
	}

	void ProcessTouches()
	{
		for(int i = 0; i < Input.touchCount; i ++ )
		{
			Touch touch = Input.GetTouch(i);
			
			if( touch.phase == TouchPhase.Began )
			{
				// Only the finger that began most recently drives the drag effect; other fingers
				// only fire tap effects.
				m_curTouch = touch.fingerId;
				FireTouchEffect( touch.position );
				ShowDragEffect( true, touch.position );
			}
			
			if( m_curTouch == touch.fingerId )
			{
				// Any phase except Ended, including Canceled, moves the drag effect.
				if( touch.phase == TouchPhase.Ended )
				{
					m_curTouch = -1;
					ShowDragEffect( false, Vector2.zero );
				}
				else
				{
					MoveDragEffect( touch.position );
				}
			}
		}
	}
	
	void ProcessMouse()
	{
		if( Input.GetMouseButtonDown(0) )
		{
			FireTouchEffect( Input.mousePosition );
			ShowDragEffect(true, Input.mousePosition );
			// 0 marks the mouse as held and -1 as released.
			m_curTouch = 0;
		}
		
		if( m_curTouch == -1 ) {
			return;
		}
		
		if( Input.GetMouseButton(0) ) {
			MoveDragEffect( Input.mousePosition );
		}
		else {
			m_curTouch = -1;
			ShowDragEffect(false, Input.mousePosition );
		}
	}
	
	CommonEffect GetTouchesEffect()
	{
		if( m_queueEffects.Count > 0) {
			return m_queueEffects.Dequeue();
		}
		return null;
	}
	
	void RestoreTouchesEffect(CommonEffect eff)
	{
		m_queueEffects.Enqueue(eff);
	}
	
	void FireTouchEffect( Vector2 position )
	{
		Vector3 wPoint = m_uiCamera.ScreenToWorldPoint(position);
		CommonEffect go = GetTouchesEffect();
		if( go == null ) {
			return;
		}
		
		go.transform.position = wPoint;
		
		NGUITools.SetActive(go.gameObject, true);
		
		go.Play(true);
		
		StartCoroutine( EffectDie(go) );
	}
	
	IEnumerator EffectDie( CommonEffect effect )
	{
		// Waits for the effect's Duration, then deactivates it and returns it to the pool.
		yield return new WaitForSeconds(effect.Duration);
		NGUITools.SetActive( effect.gameObject, false);
		
		RestoreTouchesEffect(effect);
	}
	
	void ShowDragEffect(bool show, Vector2 position )
	{
		if( show ) {
			MoveDragEffect( position );
			m_dragEffect.Play(true);
		}
		else {
			m_dragEffect.Stop(false);
		}
	}
	
	void MoveDragEffect( Vector2 position )
	{
		Vector3 wPoint = m_uiCamera.ScreenToWorldPoint(position);
		m_dragEffect.transform.position = wPoint;
	}
};
