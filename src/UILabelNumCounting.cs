/*
 * Counts a label up from a start value to a target at a fixed rate per second, formatting each
 * frame with strFormat. StartCounting restarts the counting coroutine, and both normal completion
 * and Stop leave the label on the exact target and run the stored finish action.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UILabelNumCounting : MonoBehaviour
{
    UILabel     m_labelNum;
    float       m_starValue;    // 시작 가치.
    float       m_targetValue;  // 최고 가치.

    System.Action m_action;

    public string   strFormat;
    public float    velocity    = 10f;

    void Awake()
    {
        m_labelNum = gameObject.GetComponent<UILabel>();
    }

    public void StartCounting(float _starValue, float _targetValue, System.Action _action, float _delay)
    {
        m_starValue   = _starValue;
        m_targetValue = _targetValue;

        // Stopping first keeps only one counting loop writing to the label.
        StopAllCoroutines();
        StartCoroutine(CT_Counting(_delay));

        // Set after the coroutine starts; this is still early enough, because the coroutine always
        // yields on its delay before it reads the action.
        m_action = _action;
    }

    public void Stop()
    {
        StopAllCoroutines();
        m_labelNum.text = string.Format(strFormat, m_targetValue);

        if (m_action != null)
        {
            m_action();
        }
    }

    IEnumerator CT_Counting(float _delay)
    {
        float value = m_starValue;

        float duration = (m_targetValue - m_starValue) / velocity;

        yield return new WaitForSeconds(_delay);

        while (true)
        {
            // The value only grows, so a target below the start is shown at once on the first
            // frame after the delay.
            value += Time.deltaTime * velocity;

            // 최대 값
            if (value > m_targetValue)
            {
                m_labelNum.text = string.Format(strFormat, m_targetValue);
                break;
            }
            else
            {
                m_labelNum.text = string.Format(strFormat, value);
            }

            yield return null;
        }

        if (m_action != null)
        {
            m_action();
        }
    }
}
