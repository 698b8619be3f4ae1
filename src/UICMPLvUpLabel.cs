/*
 * Shows a stat as one number or as a "current/max" pair, and shows the two increase labels only
 * when the gain is above zero.
 */
using UnityEngine;

public class UICMPLvUpLabel : MonoBehaviour
{
    public UILabel labelValue;
    public UILabel labelIncrease;
    public UILabel labelIncrease2;

    public void Set(int value, int added)
    {
        labelValue.text = value.ToString();
        // A gain of zero or below hides both increase labels, so a stat that fell never shows a
        // minus value.
        if (added > 0)
        {
			NGUITools.SetActive(labelIncrease.gameObject, true);
			NGUITools.SetActive(labelIncrease2.gameObject, true);
            // Only labelIncrease gets text; labelIncrease2 is shown and hidden along with it.
            labelIncrease.text = string.Format("+{0}", added);
        }
        else
        {
			NGUITools.SetActive(labelIncrease.gameObject, false);
			NGUITools.SetActive(labelIncrease2.gameObject, false);
        }
    }

    public void Set(int value1, int value2, int added)
    {
        labelValue.text = string.Format("{0}/{1}", value1, value2);
        if (added > 0)
        {
			NGUITools.SetActive(labelIncrease.gameObject, true);
			NGUITools.SetActive(labelIncrease2.gameObject, true);
            labelIncrease.text = string.Format("+{0}", added);
        }
        else
        {
			NGUITools.SetActive(labelIncrease.gameObject, false);
			NGUITools.SetActive(labelIncrease2.gameObject, false);
        }            
    }
}
