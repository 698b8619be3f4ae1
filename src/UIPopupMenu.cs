/*
 * A menu popup whose only own behaviour is the password-change handler: with no account ID it
 * opens the join popup, and otherwise it opens the account popup.
 */
using UnityEngine;

public class UIPopUpMenu : UIPopUp
{
    #region 변수
    public UIGrid grid;
    public GameObject[] buttons;
    #endregion
    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    void _OnOpenChangePWDPopUp()
    {
        if(string.IsNullOrEmpty(SelectorData.MyData.AccountID))
        {
            UIManager.Instance.OpenPopupUI<UIPopUpJoin>();
        }
        else
        {
            UIManager.Instance.OpenPopupUI<UIPopUpAccount>();
        }
    }
}
