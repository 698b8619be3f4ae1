/*
 * Card-management scene whose subscenes are listed in SUB_SCENE. On show it runs the base update
 * and posts MISSON_CHECK. _OpenDetialPopup takes a card dbIdx as text, as posted by UICMSelect,
 * and opens the detail popup for that card.
 */
using UnityEngine;
using System;

public class UICardManage : UIScene
{
    public enum SUB_SCENE
    {
        UNKNOWN = -1,
        MAIN_PAGE,
        RULIGU_UPGRADE,
        RULIGU_EVOLUTION,
        RULIGU_SKILLSELECT,
        SHIGUNI_REBIRTH,
    }

    #region UIBase override
    public override void UpdateUI()
    {
        base.UpdateUI();

        UINotificationCenter.Instance.PostNotification(NOTIFICATION.MISSON_CHECK);
    }

    public override void DisableUI()
    {
        
    }
    #endregion UIBase override

    #region call from outside
    private void _OpenDetialPopup(System.Object obj)
    {
        long dbIdx = long.Parse(obj.ToString());
        CardBase cardBase = SelectorData.MyData.GetCard(dbIdx);
        // The card is marked as seen before UPDATE_CARD_LIST is posted, so lists redrawn after it
        // show the change.
        cardBase._IsNew = false;

        UIPopupCardDetail popup = UIManager.Instance.GetPopupUI<UIPopupCardDetail>();
        popup.OpenUI();
        popup.SetInfo(cardBase);
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.UPDATE_CARD_LIST);
    }
    #endregion call from outside
}
