/*
 * Stamina display that shows current and maximum values and counts down to the next point.
 * UpdateTimer turns the remaining recharge seconds into a deadline on the real-time clock;
 * LateUpdate shows the countdown as minutes and seconds, and when it expires adds one point,
 * starts the next interval and writes both back to the player's data.
 */
using UnityEngine;

public class UIStp : UIExp
{
    public UILabel  labelRemainTime;
    public GameObject goBtnChage;
    public UILabel labelMax;

    float       m_remainTime;
    System.TimeSpan   m_timeSpan;

    int         m_curSTP;
    int         m_maxSTP;

    public void UpdateTimer(int curValue, int maxValue, float remainTime)
    {
        // The bar ratio is current over max, so 30 of 50 fills it to 0.6.
        Set(curValue, maxValue, (float)curValue / (float)maxValue);

        // Stored as an absolute real-time deadline, so the countdown ignores time scale and needs
        // no per-frame subtraction.
        m_remainTime = remainTime + Time.realtimeSinceStartup;
        m_curSTP = curValue;
        m_maxSTP = maxValue;

        // At or above max the countdown label is cleared and the charge button hidden; below max
        // the button shows.
        if (m_curSTP >= m_maxSTP && labelRemainTime != null)
        {
            labelRemainTime.text = string.Empty;
            NGUITools.SetActive(goBtnChage, false);
        }
        else
        {
            NGUITools.SetActive(goBtnChage, true);
        }
    }

    /// <summary>
    /// Unlike the base class, this shows the current value, either split over two labels or as
    /// "30/50".
    /// </summary>
    public override void Set(long curValue, long maxValue, float prog)
    {
        progress.value = prog;
        if (labelMax != null)
        {
            label.text = curValue.ToString();
            labelMax.text = maxValue.ToString();
        }
        else
        {
            label.text = string.Format("{0}/{1}", curValue, maxValue);
        }
     
    }

    void LateUpdate()
    {
        // A full bar stops the countdown; only a new UpdateTimer call restarts it.
        if (m_curSTP >= m_maxSTP)
            return;

        float remain = m_remainTime - Time.realtimeSinceStartup;
        if (remain > 0f)
        {
           
               m_timeSpan = System.TimeSpan.FromSeconds(remain);

            if (labelRemainTime != null)
            {
                labelRemainTime.text = string.Format(UIUtil.GetText(SYSTEM_STRING.RECHARGE_TIME),m_timeSpan.Minutes,m_timeSpan.Seconds);
            }
        }
        else
        {
			// remain is zero or negative here, so the overshoot is carried over: with a recharge
			// time of 300 and remain -0.5, the next interval is 299.5 seconds.
			UpdateTimer(m_curSTP + 1,m_maxSTP,SelectorData.GC.STAMINA_RECHARGE_TIME + remain);


            SelectorData.MyData.StaminaCur = m_curSTP;
            SelectorData.MyData.StpCargeRemainTime = SelectorData.GC.STAMINA_RECHARGE_TIME + remain;
        }
    }
}
