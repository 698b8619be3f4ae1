/*
 * Scrolls this widget horizontally like a ticker. Reset measures the widget's bounds and sets a
 * path from the right edge of a fullWidth-wide view to just past its left edge. LateUpdate moves
 * along that path and jumps back to the start when it reaches the end.
 */
using UnityEngine;

public class UIAutoScroll : MonoBehaviour {

	public float fullWidth = 1706.0f;

	private float m_elapsedTime;
	private float m_duration;
	private Vector3 m_startPos;
	private Vector3 m_endPos;
	public float scrollSpeed = 100f;
	void OnEnable()
	{
		Reset();
	}
	
	void LateUpdate()
	{
		m_elapsedTime += Time.deltaTime;
		if(m_elapsedTime >= m_duration)
		{
			ReStart();
			return;
		}

		transform.localPosition = Vector3.Lerp(m_startPos, m_endPos, m_elapsedTime/m_duration);
	}

	protected void ReStart()
	{
		m_elapsedTime = 0;
		transform.localPosition = m_startPos;
	}

	public void Reset()
	{
		Bounds contents = NGUIMath.CalculateRelativeWidgetBounds(transform, true);

		m_endPos = m_startPos = transform.localPosition;
		m_startPos.x = fullWidth * 0.5f;
		m_endPos.x = -contents.size.x - (fullWidth * 0.5f);

		// The travel distance is the content width plus fullWidth: 300 wide content with fullWidth
		// 1706 moves from 853 to -1153, which is 2006 units, taking 20.06 s at speed 100.
		m_duration = (contents.size.x + fullWidth) / scrollSpeed;

		ReStart();
	}
}
