/*
 * Deck selection carousel. UpdateUI creates one name item per valid deck, keyed by deck index,
 * closes them all, and after a short delay centres the current deck. Each centring, whether by
 * drag or by _OnDeckMove, calls _OnCenterObj, which swaps the open and closed tweens and writes
 * the centred deck back as the current deck. DisableUI unsubscribes and destroys the items, and it
 * must run before UpdateUI runs again, since Dictionary.Add throws on a key already present.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDeckSubMenu : UIBase
{
    public const int DECK_MAX_ARTS = 5;
    public const int DECK_MAX_SIGUNINSPELL = 24;

    public UILabel labelArtsCount;
    public UILabel labelRuriguNSpellCount;
    public GameObject deckNamePrefab;
    public UIScrollView scrollView;
    public UIWrapContent wrapContent;

    private UICenterOnChild m_centerOnChild;
    /// <summary>
    /// Keys are deck indices; decks that are not valid are skipped, so the keys can have gaps.
    /// </summary>
    private Dictionary<int, UIItemDeckName> m_listDeckNames = new Dictionary<int, UIItemDeckName>();
    /// <summary>
    /// Stays -1 until the first centring.
    /// </summary>
    private int m_selectedDeckNum = -1;

    protected override void Awake()
    {
        base.Awake();

        m_centerOnChild = wrapContent.gameObject.GetComponent<UICenterOnChild>();
    }

    public override void UpdateUI()
    {
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.MISSON_CHECK);
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_MAINMENU, true);
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.DECK, true);

        for (int idx = 0; idx < SelectorData.MyData.DeckCount; ++idx)
        {
            var deckInfo = SelectorData.MyData.GetDeckInfo(idx);

            if (deckInfo.IsValid == true)
            {
                GameObject deckName = NGUITools.AddChild(wrapContent.gameObject, deckNamePrefab);
                UIItemDeckName deckNameComp = deckName.GetComponent<UIItemDeckName>();
                deckNameComp.SetLabel(idx);
                // The object name is the deck index as text, which is what SortAlphabetically
                // orders by.
                deckNameComp.name = idx.ToString();
                m_listDeckNames.Add(idx, deckNameComp);
            }
        }

        foreach (KeyValuePair<int, UIItemDeckName> target in m_listDeckNames)
        {
            target.Value.PlayTween(CLOSE_ANIGRP_IDX);
        }

        m_centerOnChild.onCenter += _OnCenterObj;
        wrapContent.SortAlphabetically();

        scrollView.ResetPosition();

        // 중앙으로 오게 하기 위해
        Invoke("FirstMove", 0.1f);

        if (TutorialMng.IsProgressing)
        {
            UIPopUpFirstInScript popup = UIManager.Instance.GetPopupUI<UIPopUpFirstInScript>();
            if (!popup.IsProcessing)
                popup.StartFirstIn("Deck", 0);
        }
        
    }

    void FirstMove()
    {
        // The current deck index must be one of the valid decks added in UpdateUI, or the lookup
        // throws.
        m_centerOnChild.CenterOn(m_listDeckNames[SelectorData.MyData.CurDeckIndex].transform);
    }

    private void UpdateDeckInfo()
    {
    }

    public override void DisableUI()
    {
        m_centerOnChild.onCenter -= _OnCenterObj;

        scrollView.ResetPosition();

        foreach (KeyValuePair<int, UIItemDeckName> target in m_listDeckNames)
        {
            Destroy(target.Value.gameObject);
        }

        m_listDeckNames.Clear();
    }

    private void _OnDeckMove(object obj)
    {
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, UIPopUpFirstInScript.WAIT_EVENT.DECK_CHANGE);
        int movement = int.Parse(obj.ToString());
        // Wraps at both ends. Moves by position among the sorted keys, since skipped decks leave
        // gaps in the keys.
        List<int> deckKeys = new List<int>(m_listDeckNames.Keys);
        deckKeys.Sort();
        // Example: with keys {0, 2, 3}, deck 3 selected and a movement of 1, the position becomes
        // 3, which equals the count and wraps to 0, so deck 0 is centred. Before any centring
        // IndexOf returns -1, so 1 lands on the first deck and -1 wraps to the last. Wrapping only
        // corrects a single step past either end.
        int nextDeck = deckKeys.IndexOf(m_selectedDeckNum) + movement;

        if (nextDeck < 0)
        {
            nextDeck = m_listDeckNames.Count - 1;
        }
        else if (nextDeck == m_listDeckNames.Count)
        {
            nextDeck = 0;
        }

        m_centerOnChild.CenterOn(m_listDeckNames[deckKeys[nextDeck]].transform);
    }

    private void _OnCenterObj(GameObject centerObj)
    {
        UIItemDeckName deckName = centerObj.GetComponent<UIItemDeckName>();

        // The previously open item closes before the new one opens.
        if (m_selectedDeckNum != -1)
        {
            m_listDeckNames[m_selectedDeckNum].PlayTween(CLOSE_ANIGRP_IDX);
        }

        m_listDeckNames[deckName.Idx].PlayTween(OPEN_ANIGRP_IDX);

        m_selectedDeckNum = deckName.Idx;

        // Centring on its own is enough to change the stored current deck.
        SelectorData.MyData.CurDeckIndex = m_selectedDeckNum;

        UpdateDeckInfo();
    }
}
