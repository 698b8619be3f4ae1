/*
 * One row of the serial code screen: it shows a title, dates and a banner and takes a code from
 * the input field. Sending posts the row index and the typed code as a notification for another
 * part of the game to authenticate; Take and the isTaked flag lock the input and the accept button
 * once a code has been redeemed.
 */
using UnityEngine;

public class UIItemSerial : MonoBehaviour
{
	public UILabel	labelTitle;
	public UILabel	labelDates;
	public ImageLoader	serialBanner;
	public UIButton btnAccept;

    public UIInput input;

    public UIButtonClick[] btnClicks;
    int m_idx;

    void Awake()
    {
        // Passing true also collects buttons on inactive children, and the result replaces
        // whatever array the inspector set.
        btnClicks = gameObject.GetComponentsInChildren<UIButtonClick>(true);
    }

    public void SetItem(int idx, string _title, string _dates, string path, bool isTaked = false)
	{
        m_idx = idx;
        labelTitle.text = _title;
		labelDates.text = _dates;
        serialBanner.LoadTexture("texture_banner", path);
        input.enabled = !isTaked;
        btnAccept.isEnabled = !isTaked;
    }

    public void Take()
    {
        input.enabled = false;
        btnAccept.isEnabled = false;
    }

    public void OnSend()
    {
        // Blank input shows an error box and no request is posted.
        if (string.IsNullOrEmpty(input.value))
        {
            UIManager.Instance.Message(SYSTEM_STRING.ERROR, SYSTEM_STRING.INVALID_SERIAL, MSG_BOX_TYPE.OK, null);
            return;
        }
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SERIAL_CODE_AUTH, new object[] {m_idx, input.value });
    }
}
