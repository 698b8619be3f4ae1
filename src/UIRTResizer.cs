/*
 * Crops a UITexture sideways to fill its widget without stretching, using a centred uvX of widget
 * width / (widget height × texture aspect). For example, a 1024×512 texture on a 400×400 widget
 * gives uvX 0.5 at x 0.25.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class UIRTResizer : MonoBehaviour
{
	private UITexture m_uiTexture;
		
	void OnEnable()
	{
		m_uiTexture = gameObject.GetComponent<UITexture>();
		float ratio = (float)m_uiTexture.mainTexture.width/m_uiTexture.mainTexture.height;
		float uvX = m_uiTexture.width / (m_uiTexture.height * ratio);
		m_uiTexture.uvRect = new Rect((1.0f-uvX)*0.5f,0,uvX,1);
	}
}
