/*
 * Keeps several labels showing the same text; setting writes every label, getting reads the first.
 */
using UnityEngine;

public class UIExtLabel : MonoBehaviour
{//- 확장라벨입니다.
    public UILabel[] extlabels;
    public string text
    {
        get { return extlabels[0].text; }
        set
        {
            foreach (UILabel label in extlabels)
            {
                label.text = value;
            }
        }
    }
}
