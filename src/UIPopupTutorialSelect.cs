/*
 * Lists each first-in tutorial row as a button that posts TUTORIAL_SELECT with its ID.
 * _SelectTutorial looks the row up, posts the notification named by its eventType text with its
 * param, starts that tutorial and closes the popup. When that event is GO_SCENE aimed at the scene
 * already shown, CT_ImedStart closes the menu popup and, after a short delay, starts the first-in
 * script popup directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPopupTutorialSelect : UIPopUp
{
    #region 변수
    public GameObject prefabs;
    public UIScrollView scrollView;
    public UIGrid grid;
    #endregion
    public override void UpdateUI()
    {
        base.UpdateUI();

        TutorialFirstIn_Data_Sheet sheet 
            = SelectorDB.Instance.GetSheet<TutorialFirstIn_Data_Sheet>(0);

        // Earlier buttons are removed before the list is rebuilt on each UpdateUI.
        for (int i = grid.transform.childCount - 1; i >= 0; --i)
            NGUITools.Destroy(grid.transform.GetChild(i).gameObject);
        foreach(TutorialFirstIn_Data_Param p in sheet.list)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, prefabs);
            UIButtonClick btn = go.GetComponent<UIButtonClick>();
            btn.m_EventName = NOTIFICATION.TUTORIAL_SELECT;
            btn.m_EventParam = p.ID.ToString();

            UILabel[] labels = go.GetComponentsInChildren<UILabel>(true);
            labels[0].text = p.name;

            // The eight-digit zero padding makes name order follow ID order.
            go.name = string.Format("Btn_{0:D8}", p.ID);
        }

        grid.Reposition();
        scrollView.ResetPosition();
    }

    void _SelectTutorial(object obj)
    {
        int idx = int.Parse(obj.ToString());

        TutorialFirstIn_Data_Param param 
            = SelectorDB.Instance.GetParam<TutorialFirstIn_Data_Param>(idx);

        // Enum.Parse throws when eventType is not the name of a NOTIFICATION value.
        NOTIFICATION eventName = (NOTIFICATION)System.Enum.Parse(typeof(NOTIFICATION), param.eventType);
        UINotificationCenter.Instance.PostNotification(eventName, param.param);

        TutorialMng.StartTutorial(TUTORIAL_TYPE.FIRST_IN, param.dialog_sheet);

        CloseUI();

        // The target scene is the param divided by 1000 with integer division; for example, param
        // 3005 gives 3, which is compared with the current scene's number.
        if (eventName == NOTIFICATION.GO_SCENE 
            && (int.Parse(param.param) / 1000) == (int)UIManager.Instance.CurrentScene)
        {
            StartCoroutine(CT_ImedStart(0.2f, param.dialog_sheet));
        }
    }

    IEnumerator CT_ImedStart(float delay, string sheetName)
    {
        UIPopUpMenu popupMenu = UIManager.Instance.GetPopupUI<UIPopUpMenu>();
        popupMenu.CloseUI();
        yield return new WaitForSeconds(delay);

        UIPopUpFirstInScript firstInPopup
       = UIManager.Instance.GetPopupUI<UIPopUpFirstInScript>();

        firstInPopup.StartFirstIn(sheetName, 0);
    }
}
