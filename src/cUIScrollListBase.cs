/*
 * Nodes for a scroll list: a doubly linked base with Prev and Next, plus an item carrying an index
 * and a target GameObject whose cUIScrollListBase component is pointed back at the item.
 */
using UnityEngine;

public class ListItemBase
{
    public ListItemBase Prev;
    public ListItemBase Next;

    public ListItemBase()
    {
        Prev = Next = null;
    }
}

public class UIListItem : ListItemBase
{
    public int Index;
    public GameObject Target;

    public UIListItem()
    {
        Index = -1;
        Target = null;
    }

    /// <summary>
    /// Only acts when the index changes. With a Target, its cUIScrollListBase component is made to
    /// reference this item.
    /// </summary>
    public void SetIndex(int index)
    {
        if (Index != index)
        {
            Index = index;

            if (Target != null)//update check
            {
                cUIScrollListBase uiListItem = Target.GetComponent<cUIScrollListBase>();
                uiListItem.ListItem = this;
            }
        }
    }
};

public class cUIScrollListBase : MonoBehaviour
{
    public UIListItem ListItem;//target item
}
