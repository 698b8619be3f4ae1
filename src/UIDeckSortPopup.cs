/*
 * Popup for choosing the card sort keys of a sort mode. SetMode picks a mask for the mode, shows
 * the matching buttons, sizes the layout, selects the mode's current sort types again and picks
 * single or multi select. Each click goes through _OnSelectSortType to that handler and then
 * renumbers the buttons. _OnAccept saves the selection in order, posts CHANGE_SORT and closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDeckSortPopup : UIPopUp
{
    /// <summary>
    /// One character per button in sortBtns order (SORT_NUM of them); '1' shows that button. The
    /// low four bits of the mode pick the row, so only 0 to 5 are valid.
    /// </summary>
    public readonly string[] SORT_MAKS = new string[] { "1110011100000000000",
                                                        "1110011101000000000",
                                                        "1110011100000000000",
                                                        "1110011100111000001",
                                                        "1110011110000000000",
                                                        "1110011100000111100"
                                                    };
    public int baseHeight = 228;
    public UIGrid grid;
    public UIPopUpBG backGround;
    public UISortBtn[] sortBtns;
    public Transform pivot;
    public Transform btnAccept;

    public const int MULTI_SORT_MAX = 3;
    public const int SORT_NUM       = 19;    
    
    private SORT_MODE m_mode;
    private Dictionary<CARD_SORT, UISortBtn> m_sortBtns     = new Dictionary<CARD_SORT, UISortBtn>();
    private List<UISortBtn>                  m_selected     = new List<UISortBtn>();
    private SortSelect                       m_Select;

    public void SetMode(SORT_MODE sortMode)
    {
        CARD_SORT[] sortTypes = UIUtil.GetSortTypes(sortMode);

        m_mode = sortMode;
        // Masks the low four bits of the mode to pick its mask row.
        _SetSortKind(SORT_MAKS[(int)sortMode & 15]);

        // Only types that have a button are selected again, in the order GetSortTypes returns
        // them.
        foreach (var sortType in sortTypes)
        {
            if (m_sortBtns.ContainsKey(sortType))
            {
                m_selected.Add(m_sortBtns[sortType]);
            }
        }

        // A mode whose 0xF00 bits equal 0x100 allows several keys; any other uses single select.
        if (((int)sortMode & 0xF00) == 0x100)
        {
            m_Select = _OnMultiSelect;
        }
        else
        {
            m_Select = _OnSingleSelect;
        }
        _UpdateBtnState();        
    }    

    private void _SetSortKind(string binary)
    {
        m_sortBtns.Clear();
        m_selected.Clear();
        int count = 0;
        for(int i = 0; i < SORT_NUM; ++i)
        {
            if (binary[i] == '1')
            {
                sortBtns[i].gameObject.SetActive(true);
                sortBtns[i].SetNum(0, false);
                ++count;
            }
            else
            {
                sortBtns[i].gameObject.SetActive(false);
            }
            // Hidden buttons are registered too, so each button's Sort must be unique or
            // Dictionary.Add throws.
            m_sortBtns.Add(sortBtns[i].Sort, sortBtns[i]);
        }
        // Height of the visible rows, with a ceiling row count. Example: mask row 0 has 6 ones;
        // with maxPerLine 3 that is (6+2)/3 = 2 rows, so a cellHeight of 50 gives 100.
        int gap = (int)((count + grid.maxPerLine - 1)/grid.maxPerLine*grid.cellHeight);

        backGround.SetSize(baseHeight + gap);
        // Half the gap minus one cell, clamped to 0 to three cells; with gap 100 and cellHeight 50
        // that is 0.
        pivot.transform.localPosition = Y(Mathf.Clamp(gap * 0.5f - grid.cellHeight, 0, grid.cellHeight * 3));
        grid.Reposition();
        // The accept button goes gap below the grid's own y, under the last row.
        btnAccept.transform.localPosition = Y(grid.transform.localPosition.y - gap);
    }

    static Vector3 Y(float y)
    {
        return new Vector3(0f, y, 0f);
    }

    public override void UpdateUI()
    {        
        base.UpdateUI();
        grid.Reposition();
    }

    public override void DisableUI()
    {
        
    }

    /// <summary>
    /// Clicking a selected key drops it and clears its number. A new key is added only while fewer
    /// than MULTI_SORT_MAX are chosen; extra clicks are ignored.
    /// </summary>
    void _OnMultiSelect(CARD_SORT sort)
    {
        UISortBtn btn = m_selected.Find(rhs => { return rhs.Sort == sort; });
        if (btn != null)   //remove
        {            
            btn.SetNum(0, false);            
            m_selected.Remove(btn);
        }
        else  //add
        {
            if (m_selected.Count < MULTI_SORT_MAX)
            {
                m_selected.Add(m_sortBtns[sort]);
            }
        }
    }

    /// <summary>
    /// Clicking the key already selected keeps it, since it is cleared and added again.
    /// </summary>
    void _OnSingleSelect(CARD_SORT sort)
    {
        foreach (var sortBtn in m_selected)
        {
            sortBtn.SetNum(0, false);
        }
        m_selected.Clear();
        m_selected.Add(m_sortBtns[sort]);
    }

    void _OnSelectSortType(object obj)
    {
        // The button's payload is read by its string form as a CARD_SORT name; Enum.Parse throws
        // on an unknown name.
        CARD_SORT sort = (CARD_SORT)System.Enum.Parse(typeof(CARD_SORT), obj.ToString());
        m_Select((sort));
        _UpdateBtnState();
    }

    void _UpdateBtnState()
    {
        // In multi mode buttons are numbered from 1 in selection order; single mode passes 0 but
        // still marks them selected.
        int i = 1;
        foreach (var sortBtn in m_selected)
        {
            sortBtn.SetNum(((int)m_mode & 0xF00) == 0x100 ? i : 0, true);
            ++i;
        }
    }

    public void _OnAccept()
    {        
        // The list keeps the selection order, which becomes the sort priority saved and sent with
        // the notification.
        List<CARD_SORT> temp = new List<CARD_SORT>();
        for (int i = 0; i < m_selected.Count; ++i)
        {
            temp.Add(m_selected[i].Sort);
        }   
        
        UIUtil.SetSortTypes(m_mode, temp.ToArray());
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_SORT, temp.ToArray(), true);
        CloseUI();
    }
}
