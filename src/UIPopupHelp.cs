/*
 * Builds a two-level help browser from the help data sheet. UpdateUI splits the sheet rows by
 * type: SUB rows become one main-menu button per group, and all other rows are collected per group
 * as submenu entries. The buttons post HELP_SELECT_MAIN with the group or HELP_SELECT_SUB with the
 * row ID. _ShowSubMenu and _SelectSub receive these as text, open the first or second child popup,
 * and fill its list or its description. Spawned buttons are tracked in lists, so each rebuild
 * destroys the previous set.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupHelp : UIPopUp
{
    #region 구현부

    /// <summary>
    /// Only SUB is compared against the rows' type column, so any other value, DETAIL included, is
    /// treated as a submenu entry.
    /// </summary>
    public enum TYPE
    {
        UNKNOWN = -1,
        SUB     = 0,
        DETAIL  = 1,
    }

    public UILabel labelTitle;

    public GameObject prefabs;
    public UIScrollView scrollView;
    public UIGrid grid;

    public GameObject prefabsSub;
    public UIScrollView scrollViewSub;
    public UIGrid gridSub;

    public UILabel labelDescription;
    public UIScrollView scrollViewDesc;

    private Help_Data_Sheet m_sheet;
    private Dictionary<int, Help_Data_Param> m_mainMenu = new Dictionary<int, Help_Data_Param>();
    private Dictionary<int, List<Help_Data_Param>> m_subMenu = new Dictionary<int, List<Help_Data_Param>>();

    private List<GameObject> m_mainMenuItems = new List<GameObject>();
    private List<GameObject> m_subMenuItems = new List<GameObject>();

    public UILabel[] subTitles;
    public UIPopUp[] uiPopups;

    public override void UpdateUI()
    {
        m_sheet = SelectorDB.Instance.GetSheet<Help_Data_Sheet>(0);

        m_mainMenu.Clear();
        m_subMenu.Clear();

        foreach(Help_Data_Param p in m_sheet.list)
        {
            if (p.type == (int)TYPE.SUB)
            {
                // Dictionary.Add throws on a repeated key, so each group may have at most one SUB
                // row.
                m_mainMenu.Add(p.group, p);
            }
            else
            {
                List<Help_Data_Param> list = null;
                if (!m_subMenu.TryGetValue(p.group, out list))
                {
                    list = new List<Help_Data_Param>();
                    m_subMenu.Add(p.group, list);
                }

                list.Add(p);
            }
        }

        foreach (GameObject g in m_mainMenuItems)
        {
            Destroy(g);
        }
        m_mainMenuItems.Clear();

        // Destroy only takes effect at the end of the frame, so the old buttons are detached
        // first; otherwise grid.Reposition below would lay them out alongside the new ones.
        grid.transform.DetachChildren();

        foreach (KeyValuePair<int, Help_Data_Param> pair in m_mainMenu)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, prefabs);
            UIButtonClick btn = go.GetComponent<UIButtonClick>();
            btn.m_EventName = NOTIFICATION.HELP_SELECT_MAIN;
            btn.m_EventParam = pair.Value.group.ToString();

            UILabel[] labels = go.GetComponentsInChildren<UILabel>(true);
            labels[0].text = pair.Value.title;

            // The eight-digit zero padding keeps name order equal to numeric order; for example,
            // group 12 becomes Btn_00000012 and sorts before group 100.
            go.name = string.Format("Btn_{0:D8}", pair.Value.group);

            m_mainMenuItems.Add(go);
        }
        grid.Reposition();
        scrollView.ResetPosition();
    }

    void _ShowSubMenu(object obj)
    {
        uiPopups[0].OpenUI();

        // The parameter arrives as the m_EventParam string, and int.Parse throws if that string is
        // not a number.
        int groupIdx = int.Parse(obj.ToString());

        List<Help_Data_Param> list = null;
        // A group that has a SUB row but no other rows has no list here, and the first popup has
        // already been opened when this returns.
        if (!m_subMenu.TryGetValue(groupIdx, out list))
        {
            Debug.LogError("Invalid Group Idx : " + groupIdx);
            return;
        }

        // The indexer throws if the group has no main-menu row.
        subTitles[0].text = m_mainMenu[groupIdx].title;

        foreach(GameObject g in m_subMenuItems)
        {
            Destroy(g);
        }
        m_subMenuItems.Clear();

        gridSub.transform.DetachChildren();

        foreach(Help_Data_Param p in list)
        {
            GameObject go = NGUITools.AddChild(gridSub.gameObject, prefabsSub);
            UIButtonClick btn = go.GetComponent<UIButtonClick>();
            btn.m_EventName = NOTIFICATION.HELP_SELECT_SUB;
            btn.m_EventParam = p.ID.ToString();

            UILabel[] labels = go.GetComponentsInChildren<UILabel>(true);
            labels[0].text = p.title;

            go.name = string.Format("Btn_{0}", p.title);

            m_subMenuItems.Add(go);
        }

        gridSub.Reposition();
        scrollViewSub.ResetPosition();
    }

    void _SelectSub(object obj)
    {
        int idx = int.Parse(obj.ToString());

        uiPopups[1].OpenUI();
        Help_Data_Param param = SelectorDB.Instance.GetParam<Help_Data_Param>(idx);

        subTitles[1].text = param.title;
        labelDescription.text = param.description;

        scrollViewDesc.ResetPosition();
    }

    #endregion

}
