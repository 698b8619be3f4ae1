/*
 * Builds a self-contained story player. Awake loads a GUI root under this object and a UIStory
 * under its 2D camera, then starts resource loading. Play fills UIStory's static queue and opens
 * the UI.
 */
using UnityEngine;

public class StoryInstance : MonoBehaviour
{
    private GameObject	m_uiCameraGO;
    private UIStory		m_uiStory;

    void Awake()
    {
        GameObject tmpGo = Instantiate(Resources.Load("Common/[GUI Root]")) as GameObject;
        m_uiCameraGO = tmpGo.transform.FindChild("Camera_2DUI").gameObject;
        tmpGo.transform.parent = this.transform;
        
        tmpGo = Resources.Load("Scene/UIStory") as GameObject;
        tmpGo = NGUITools.AddChild(m_uiCameraGO, tmpGo);
        m_uiStory = tmpGo.GetComponent<UIStory>();
        StartCoroutine(m_uiStory.CR_LoadRes());
    }

    public void Play(string sheetName)
    {
        // Does nothing outside play mode.
        if (false == Application.isPlaying) {
            return;
        }
        UIStory.s_targetStory.Clear();
        UIStory.s_targetStory.Enqueue(sheetName.ToString());
        // Queues a second sheet with every "a" replaced by "b", so "s1a" also queues "s1b".
        UIStory.s_targetStory.Enqueue(sheetName.ToString().Replace("a", "b"));
        UIStory.s_isRemembrance = true;
        // Falls back to searching children when no UIStory reference is held.
        if( m_uiStory == null )
            m_uiStory = gameObject.GetComponentInChildren<UIStory>();
        m_uiStory.OpenUI();
    }
}
