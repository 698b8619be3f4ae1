/*
 * Deck name item in the carousel: SetLabel stores the deck index and shows it one-based through
 * the deck name format, so index 0 reads as deck 1.
 */
using UnityEngine;

public class UIItemDeckName : UIBase {

    public UILabel labelName;

    private bool m_selected = false;

    public bool IsSelected
    {
        get { return m_selected; }
        set { m_selected = value; }
    }

    private int m_idx = 0;
    public int Idx
    {
        get { return m_idx; }
    }

    public void SetLabel( int idx )
    {
        m_idx = idx;

        labelName.text = string.Format( UIUtil.GetText( SYSTEM_STRING.DECK_NAME ), idx + 1 );
    }

    public override void UpdateUI()
    {
    }

    void OnDrag(Vector2 delta)
    {
    }
}
