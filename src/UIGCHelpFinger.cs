/*
 * Sums horizontal drag movement and posts GATCHA_OPEN when a drag ends at least threshold units to
 * the right; leftward or short drags do nothing.
 */
using UnityEngine;

public class UIGCHelpFinger : MonoBehaviour {
	public float threshold = 30.0f;
	
	float m_dragDelta = 0.0f;
	
	void OnDragStart () {
		m_dragDelta = 0.0f;
	}

	void OnDrag (Vector2 delta) {
		m_dragDelta += delta.x;
	}

	void OnDragEnd () {
		if(m_dragDelta >= threshold) {
			m_dragDelta = 0.0f;
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.GATCHA_OPEN);
		}
	}
}
