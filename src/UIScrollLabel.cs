/*
 * Stacks child items vertically inside a scroll view and sizes the colliders used for dragging.
 * Awake records the first child's height as the top and finds this object's BoxCollider;
 * ResetPosition, called from Start and by other code after content changes, lays the children out
 * one below another and then grows the collider.
 */
using UnityEngine;

public class UIScrollLabel : MonoBehaviour
{
    public GameObject dragScrollViewObject;
    public UILabel[] labels;
    public Transform[] transChildItems;
	public bool usingFixedBoxSize;
    public float borderSize;
    public float extCollider;

    BoxCollider m_collider;
    private float m_topPos;
    void Awake()
    {
        if (transChildItems.Length > 0 && transChildItems[0] != null)
        {
            m_topPos = transChildItems[0].localPosition.y;
        }
        m_collider = gameObject.GetComponent<BoxCollider>();
    }

    void Start()
    {
        ResetPosition();
    }

    public void SetLabel(int idx, string msg)
    {
        // Changing a label's text can change its height, so ResetPosition has to run afterwards
        // for the layout to follow.
        labels[idx].text = msg;
    }

	
	public void ResetPosition()
    {
        // With fewer than two children nothing is moved, and only the drag collider is refitted,
        // and only when the size isn't fixed.
        if (transChildItems.Length < 2)
        {
            if (usingFixedBoxSize == true)
                return;
            NGUITools.UpdateWidgetCollider(dragScrollViewObject, true);
            return;
        }

        float pos = m_topPos;
        for (int i = 0; i < transChildItems.Length; ++i)
        {
            Vector3 temppos = transChildItems[i].localPosition;
            temppos.y = pos;
            transChildItems[i].localPosition = temppos;
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transChildItems[i], true);
            // Each item is placed under the previous one with borderSize between; with top 0,
            // heights 40 and 60 and border 10, items sit at 0 and -50.
            pos -= (b.size.y + borderSize);
        }

        if (usingFixedBoxSize == false)
        {
            NGUITools.UpdateWidgetCollider(dragScrollViewObject, true);
        }
        // 스크롤 러트로 행이 넘어가면 스크롤바가 넘게 되므로, 확장 수치 만큼 늘림.
        if (m_collider != null)
        {
            // The extension is added to whatever size the collider has at this point.
            m_collider.size = new Vector3(m_collider.size.x, m_collider.size.y + extCollider, m_collider.size.z);
            // center를 기준으로 수직 확장됨. 그래서 절반으로 움직여 줌.
            m_collider.center = new Vector3(m_collider.center.x, m_collider.center.y - (extCollider * 0.5f), m_collider.center.z);
        }
    }
}
