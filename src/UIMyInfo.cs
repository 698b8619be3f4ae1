/*
 * Shows the player's own info screen. While resources load, it takes the lrig of deck 0, maps it
 * to its base card index, and loads that card's illustration into two image loaders placed at the
 * offsets listed for that base index. UpdateUI posts CHANGE_BACKGROUND and SHOW_MAINMENU. The
 * password handler opens the join popup when no account ID is set, and the account popup
 * otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMyInfo : UIScene
{
    #region 변수
    public List<LrigCardPos> lrigPos;

    public ImageLoader frontLrig;
    public ImageLoader backLrig;
    #endregion
    public override IEnumerator CR_LoadRes()
    {
        DeckInfo info = SelectorData.MyData.GetDeckInfo(0);
        CardBase cardBase = SelectorData.MyData.GetCard(info._ruliguIdx);

        int baseIdx = UIUtil.GetBaseLrigIdx(cardBase._idx);
        CardUnit_Data_Param cp = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(baseIdx);

        // Every base lrig that can appear here needs a matching entry in lrigPos for the position
        // assignments below to be meaningful.
        LrigCardPos pos = lrigPos.Find((LrigCardPos rhs) => { return (rhs.idx == baseIdx); });

        frontLrig.LoadTexture("texture_lrigillust", ResPath.GenCardName(CARD_TYPE.RULIGU, cp, CARD_IMAGE_TYPE.ILLUST));
        backLrig.LoadTexture("texture_lrigillust", ResPath.GenCardName(CARD_TYPE.RULIGU, cp, CARD_IMAGE_TYPE.ILLUST));
        frontLrig.transform.localPosition = pos.front;
        backLrig.transform.localPosition = pos.card;

        yield return null;
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, 5);
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_MAINMENU, true);
    }

    void _OnOpenChangePWDPopUp()
    {
        if (string.IsNullOrEmpty(SelectorData.MyData.AccountID))
        {
            UIManager.Instance.OpenPopupUI<UIPopUpJoin>();
        }
        else
        {
            UIManager.Instance.OpenPopupUI<UIPopUpAccount>();
        }
    }

    public override void DisableUI()
    {

    }
}
