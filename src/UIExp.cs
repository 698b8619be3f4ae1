/*
 * Sets a progress bar and labels the remaining amount, max minus current, so 120 of 200 shows
 * "80".
 */
using UnityEngine;

public class UIExp : MonoBehaviour
{
    public UIProgressBar    progress;
    public UILabel          label;

    public virtual void Set(long curValue, long maxValue, float prog)
    {
        progress.value  = prog;
        if (label != null)
            label.text      = (maxValue - curValue).ToString();
    }
}
