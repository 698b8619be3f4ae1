/*
 * Registers a target behaviour with UINotificationCenter for an inspector-configured list of event
 * and method-name pairs on Awake, and removes it for each of those events on OnDestroy.
 */
using UnityEngine;

#region 구현부

[System.Serializable]
public class NotificationInfos
{
    public NOTIFICATION eventName;
    public string functionName;
}

public class UINotificationContainer : MonoBehaviour {
    #region 변수
    public MonoBehaviour m_targetBehaviour;
    public NotificationInfos[] m_notifications = new NotificationInfos[0];
    #endregion
    void Awake()
    {
        // With no target nothing is registered, but OnDestroy still calls RemoveObserver for each
        // entry, passing the null target.
        if (m_targetBehaviour == null)
            return;

        foreach (NotificationInfos c in m_notifications)
        {
            UINotificationCenter.Instance.AddObserver(m_targetBehaviour, c.functionName, c.eventName);
        }
    }

    void OnDestroy()
    {
        foreach (NotificationInfos c in m_notifications)
        {
            UINotificationCenter.Instance.RemoveObserver(m_targetBehaviour, c.eventName);
        }
    }
}
#endregion
