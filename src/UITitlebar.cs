/*
 * Title bar that sets its title text and shows or hides the back button.
 */
using UnityEngine;

public class UITitlebar : UIBase
{
    public UILabel labelTitle;
    public GameObject goBackBtn;

    public override void UpdateUI()
    {
    }

    public void SetTitle(string title, bool showBackBtn)
    {
        labelTitle.text = title;
        NGUITools.SetActive(goBackBtn, showBackBtn);
    }
}
