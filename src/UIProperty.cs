/*
 * Shows a status bar of account values, with a different set and layout of items for each screen
 * mode. modeDatas maps a mode to the items to show and where to place them; Show hides everything,
 * positions and shows the listed pivots, then UpdateProperty refreshes their values from the
 * player's data.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UIProperty : UIBase
{
    public enum MODE
    {
        OFF = -1,
        STORY,
        MUGEN_BATTLE,
        TIME_RECORD,
        SHOP,
    }

    public enum ITEM
    {
        EXP,
        STP,
        TICKET,
        WM,
        SP,
        WM_SHOP,
    }
    
    [System.Serializable]
    public class ItemPivot
    {
        public ITEM     item;
        public Transform    pivot;
    }

    [System.Serializable]
    public class ModeData
    {
        public MODE mode;
        public ItemPivot[] items;
    }

    public List<ModeData>   modeDatas;

    public GameObject[] propertyPivots;
    public UIExp expCtrl;
    public UIStp stpCtrl;
    public UICurrency goldTicket;
    public UICurrency selectorPoint;
    public UICurrency wixossMedal;

    public override void UpdateUI()
    {
    }

    public void Show(object obj)
    {
        // The argument is parsed from its string form, so either a mode name or its number works;
        // any other text makes Enum.Parse throw.
        MODE m = (MODE)Enum.Parse(typeof(MODE), obj.ToString());

        for(int i = 0; i < propertyPivots.Length; ++i) 
            NGUITools.SetActive(propertyPivots[i], false);

        // OFF, or a mode with no entry in modeDatas, leaves every pivot hidden and skips the value
        // refresh.
        if (m == MODE.OFF)
            return;

        ModeData data = modeDatas.Find((ModeData rhs) => rhs.mode == m);

        if (data == null)
            return;

        foreach (ItemPivot item in data.items)
        {
            // Each pivot takes the local position of the layout transform, so one set of widgets
            // serves every mode's layout.
            propertyPivots[(int)item.item].transform.localPosition = item.pivot.localPosition;
            NGUITools.SetActive(propertyPivots[(int)item.item], true);
        }
        UpdateProperty();
    }

    public void UpdateProperty()
    {
        // Experience is shown as the amount still needed, through UIExp.Set, while stamina goes
        // through UIStp, which also starts its recharge countdown.
        expCtrl.Set(SelectorData.MyData.AccountExpCur, SelectorData.MyData.AccountExpMax, SelectorData.MyData.ExpRatio);
        stpCtrl.UpdateTimer(SelectorData.MyData.StaminaCur, SelectorData.MyData.StaminaMax, SelectorData.MyData.StpCargeRemainTime);
        goldTicket.Set(CURRENCY.TICKET, SelectorData.MyData.GetCurrency(CURRENCY.TICKET), ICON_SIZE.S);
        selectorPoint.Set(CURRENCY.SP, SelectorData.MyData.GetCurrency(CURRENCY.SP), ICON_SIZE.S);
        wixossMedal.Set(CURRENCY.WM, SelectorData.MyData.GetCurrency(CURRENCY.WM), ICON_SIZE.S);
    }
}
