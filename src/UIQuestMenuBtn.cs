/*
 * A quest menu button that sets its enabled state, "new" marker, title and date labels, and icon
 * through NGUI components assigned in the inspector.
 */
using UnityEngine;

public class UIQuestMenuBtn : MonoBehaviour
{
    public UIExtLabel   labelTitle;
    public UILabel      labelDates;
    public UISprite     sprIcon;

    public GameObject   goNew;

    UIButton            m_btn;

    void Awake()
    {
        // Cached in Awake, so SetEnable needs Awake to have run and a UIButton on this GameObject.
        m_btn = gameObject.GetComponent< UIButton >();
    }

    public void SetEnable( bool enable )
    {
        m_btn.isEnabled = enable;
    }

    public void ShowNewObj( bool show )
    {
        NGUITools.SetActive( goNew, show );
    }

    public void SetLabel( string title, string dates )
    {
        // Either label may be left unassigned; the other is still updated.
        if( labelTitle != null ) labelTitle.text = title;
        if( labelDates != null ) labelDates.text = dates;
    }

    public void SetIcon( string spriteName, bool makePixelPerfect )
    {
        sprIcon.spriteName = spriteName;

        if( makePixelPerfect )
        {
            sprIcon.MakePixelPerfect();
        }
    }
}
