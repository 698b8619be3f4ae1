/*
 * Deck editing screen for one deck. It copies the current deck into a working copy, shows owned
 * cards in a scroll view filtered by tab, and toggles cards in and out of that copy when they are
 * tapped. Every edit, the release-all action and the automatic build act only on the working copy.
 * Saving compares the copy with the loaded deck and sends it to the server only when they differ.
 * The selected tab decides which of three lists the shared current-list reference points at, and
 * the scroll view calls back for each visible item to draw it against the working copy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIDeckShiguni : UIBase
{
    public enum CARD_TAP
    {
        ALL,
        SHIGUNI,
        SPELL,
    }

    /// <summary>
    /// Indexed by the CARD_TAP value, so the array order must match ALL, SHIGUNI, SPELL;
    /// labelTapNames follows the same rule.
    /// </summary>
    public UIToggle[] tabBtns;
    public UIButtonClick sortBtn;
    public UILabel labelShiguniCount;
    public UILabel labelSpellCount;
    public UILabel labelTotal;
    public UILabel labelTotalMax;
    public UICustomScrollView scrollView;

    public UILabel[] labelTapNames;
    /// <summary>
    /// Index 0 holds the font size and position for the selected tab label, and index 1 holds those
    /// for the other labels.
    /// </summary>
    public int[] sizes;
    public Vector3[] positions;

    private List<CardBase> m_cardListAll = new List<CardBase>();
    private List<CardBase> m_cardListShiguni = new List<CardBase>();
    private List<CardBase> m_cardListSpell = new List<CardBase>();
    private CARD_LABEL_TYPE m_cardLabelType = CARD_LABEL_TYPE.LEVEL;

    /// <summary>
    /// Points at whichever of the three lists belongs to the current tab; the scroll view indices
    /// and the sort both work on this list.
    /// </summary>
    private List<CardBase> m_curList;
    private CARD_TAP m_curTap = CARD_TAP.ALL;

    // comp data
    private DeckInfo m_deckInfo;
    /// <summary>
    /// Working copy that receives every edit; m_deckInfo keeps the loaded deck so the two can be
    /// compared on save and on back.
    /// </summary>
    private DeckInfo m_tempDeckInfo = new DeckInfo();
    /// <summary>
    /// Scratch lists for the automatic build, so its sorting leaves the display lists in their
    /// order.
    /// </summary>
    private List<CardBase> m_tempShiguni = new List<CardBase>();
    private List<CardBase> m_tempSpell = new List<CardBase>();

    public override void UpdateUI()
    {
        m_cardListAll.Clear();

        m_deckInfo = SelectorData.MyData.GetCurDeck();
        m_tempDeckInfo.CopyFrom(m_deckInfo);

        if (TutorialMng.IsProgressing)
        {
            // The tutorial starts from an empty deck, whatever the saved deck held.
            m_tempDeckInfo.Clear(CARD_TYPE.SHIGUNI);
            m_tempDeckInfo.Clear(CARD_TYPE.SPELL);

            m_cardListShiguni = UIUtil.AddFirstInCard2(CARD_TYPE.SHIGUNI);
            m_cardListSpell = UIUtil.AddFirstInCard2(CARD_TYPE.SPELL);
        }
        else
        {
            m_cardListShiguni = SelectorData.MyData.GetCardLists(CARD_TYPE.SHIGUNI);
            m_cardListSpell = SelectorData.MyData.GetCardLists(CARD_TYPE.SPELL);
        }

        // Only SHIGUNI cards with a deck limit of zero or less are dropped; spell cards are kept
        // as they are.
        m_cardListShiguni.RemoveAll(rhs => rhs.DeckCardLimit <= 0);

        // The ALL list is rebuilt from the other two, SHIGUNI first, so UpdateUI must run again
        // after those lists change.
        m_cardListAll.AddRange(m_cardListShiguni.ToArray());
        m_cardListAll.AddRange(m_cardListSpell.ToArray());

        labelShiguniCount.text = m_tempDeckInfo.GetCount(CARD_TYPE.SHIGUNI).ToString();
        labelSpellCount.text = m_tempDeckInfo.GetCount(CARD_TYPE.SPELL).ToString();
        labelTotal.text = (m_tempDeckInfo.GetCount(CARD_TYPE.SHIGUNI) + m_tempDeckInfo.GetCount(CARD_TYPE.SPELL)).ToString();
        labelTotalMax.text = "/" + SelectorData.GC.DECK_MAX_CARD;

        // force is needed because m_curTap may already be ALL from an earlier visit, which would
        // make the call return early and leave the scroll view uninitialised.
        _SelectTap(CARD_TAP.ALL, true);

        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_TITLE, true, SYSTEM_STRING.DECK_NEW, true);
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, 3);
    }

    public override void DisableUI()
    {

    }


    private void _SelectTap(CARD_TAP tap, bool force = false)
    {
        // Reselecting the current tab does nothing unless forced.
        if (m_curTap == tap && force == false) return;

        // The previous tab is restyled before m_curTap changes; when both are the same tab, the
        // selected style is applied last and wins.
        tabBtns[(int)m_curTap].value = false;
        tabBtns[(int)tap].value = true;

        labelTapNames[(int)m_curTap].fontSize = sizes[1];
        labelTapNames[(int)m_curTap].transform.localPosition = positions[1];

        labelTapNames[(int)tap].fontSize = sizes[0];
        labelTapNames[(int)tap].transform.localPosition = positions[0];

        m_curTap = tap;

        switch (m_curTap)
        {
            case CARD_TAP.ALL:
                {
                    sortBtn.m_EventParam = SORT_MODE.SIGN_N_SPELL.ToString();
                    m_curList = m_cardListAll;
                    // refresh is false because scrollView.Init below rebuilds the items after the
                    // sort.
                    _OnSort(UIUtil.GetSortTypes(SORT_MODE.SIGN_N_SPELL), false);
                }
                break;
            case CARD_TAP.SHIGUNI:
                {
                    sortBtn.m_EventParam = SORT_MODE.SIGN.ToString();
                    m_curList = m_cardListShiguni;
                    _OnSort(UIUtil.GetSortTypes(SORT_MODE.SIGN), false);
                }
                break;
            case CARD_TAP.SPELL:
                {
                    sortBtn.m_EventParam = SORT_MODE.SPELL.ToString();
                    m_curList = m_cardListSpell;
                    _OnSort(UIUtil.GetSortTypes(SORT_MODE.SPELL), false);
                }
                break;
            default:
                break;
        }

        // Init sizes the list to the current tab's card count and registers _OnChangeItem to fill
        // each item by index.
        scrollView.Init(m_curList.Count, _OnChangeItem);
        scrollView.ResetPosition();

        UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, UIPopUpFirstInScript.WAIT_EVENT.SELECT_TAB);
    }

    private void _OnSelectTap(object obj)
    {
        // The event parameter is an enum member name such as "SPELL"; Enum.Parse throws on text
        // that matches no member.
        CARD_TAP tap = (CARD_TAP)System.Enum.Parse(typeof(CARD_TAP), obj.ToString());
        _SelectTap(tap);
    }

    private void _OnChangeItem(UIListItem obj, int idx)
    {
        UIItemDeckThumnail uiDeckCard = obj.Target.gameObject.GetComponent<UIItemDeckThumnail>();

        // Cards already in the working deck get the DISABLE state and all others NORMAL, matched
        // by database index.
        uiDeckCard.SetInfo(m_curList[idx], m_cardLabelType, m_tempDeckInfo.IsCardInDeck(m_curList[idx]._dbIdx));

        if (m_tempDeckInfo.IsCardInDeck(m_curList[idx]._dbIdx))
        {
            uiDeckCard.State = UIItemDeckThumnail.STATE.DISABLE;
        }
        else
        {
            uiDeckCard.State = UIItemDeckThumnail.STATE.NORMAL;
        }
    }

    void _OnSelectCard(object obj)
    {
        if (!this.gameObject.activeSelf) return;

        // The parameter is the card's database index as text; long.Parse throws on anything else.
        long dbIdx = long.Parse(obj.ToString());

        CardBase cardBase = SelectorData.MyData.GetCard(dbIdx);

        if (TutorialMng.IsProgressing)
        {
            // In the tutorial the card is appended straight to its type's list, without
            // TryInsertCard or an in-deck check, and the tutorial is told a card was picked.
            m_tempDeckInfo.GetCardList(cardBase._cardType).Add(new DeckInfo.DeckCard(cardBase._dbIdx, cardBase._idx));
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, UIPopUpFirstInScript.WAIT_EVENT.SELECT_CARD);
        }
        else
        {
            // Outside the tutorial a tap toggles: a card in the deck is removed, and any other
            // card is offered to TryInsertCard, which may refuse it.
            if (m_tempDeckInfo.IsCardInDeck(cardBase._dbIdx))
            {
                m_tempDeckInfo.RemoveCard(cardBase._cardType, dbIdx);
            }
            else
            {
                m_tempDeckInfo.TryInsertCard(cardBase._cardType, cardBase._dbIdx, cardBase._idx, true);
            }
        }
        

        _Refresh();
    }

    private void _Refresh()
    {
        if (!this.gameObject.activeSelf) return;

        // Redraws the visible items so their state follows the working deck, then recomputes the
        // counts; the maximum label keeps the value set in UpdateUI.
        scrollView.Refresh();

        labelShiguniCount.text = m_tempDeckInfo.GetCount(CARD_TYPE.SHIGUNI).ToString();
        labelSpellCount.text = m_tempDeckInfo.GetCount(CARD_TYPE.SPELL).ToString();
        labelTotal.text = (m_tempDeckInfo.GetCount(CARD_TYPE.SHIGUNI) + m_tempDeckInfo.GetCount(CARD_TYPE.SPELL)).ToString();
    }

    private void _OnSort(CARD_SORT[] sortTypes, bool refresh)
    {
        if (this.gameObject.activeSelf == false) return;

        // Sorting happens before the scroll view reads the list, so item indices follow the sorted
        // order.
        UIUtil.SortCardList(sortTypes, ref m_curList, false);

        if (refresh)
        {
            scrollView.Refresh();
        }
    }

    private void _OnReleaseAll()
    {
        if (!this.gameObject.activeSelf)
            return;

        // Only the working copy is emptied; the saved deck stays as it is until _OnSaveDeck sends
        // a change.
        m_tempDeckInfo.Clear(CARD_TYPE.SHIGUNI);
        m_tempDeckInfo.Clear(CARD_TYPE.SPELL);

        _Refresh();
    }

    private void _OnSaveDeck()
    {
        if (!this.gameObject.activeSelf)
            return;

        // In the tutorial nothing is sent to the server: the tutorial is advanced, the screen is
        // left, and the tutorial cards are removed.
        if (TutorialMng.IsProgressing)
        {
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, UIPopUpFirstInScript.WAIT_EVENT.MSG_OK);
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.BACK);

            UIUtil.RemoveFirstInCard2("Sign");
            UIUtil.RemoveFirstInCard2("Spell");
        }
        else
        {
            // An invalid card list blocks saving with a notice, and the screen stays open.
            if (!m_tempDeckInfo.IsValidCardList)
            {
                UIManager.Instance.Message(SYSTEM_STRING.NOTICE, SYSTEM_STRING.SAVE_DECK_ERROR_CARD_0,
                    MSG_BOX_TYPE.OK);
            }
            else if (m_deckInfo.CompareDeck(m_tempDeckInfo) == false)
            {
                Repo.FormDeck_CS.Card_listData[] deckCards = UIUtil.GenerateDeckDatas(ref m_tempDeckInfo);

                // The server reply goes to _ResEditDeck, which leaves the screen only on a zero
                // result.
                NetManager.Instance.Send(eReq.FormDeck, _ResEditDeck, m_tempDeckInfo._deckUIdx, deckCards);
            }
            else
            {
                // An unchanged deck skips the request and leaves the screen the same way a
                // successful reply would.
                _ResEditDeck(0);
            }
        }
    }

    private void _ResEditDeck(int result)
    {
        // Any nonzero result keeps the screen open with the edits still in the working copy.
        if (result != 0)
        {
            return;
        }
        else
        {
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.BACK);
        }
    }

    private void _OnBack()
    {
        if (!this.gameObject.activeSelf)
            return;

        // Leaving with unsaved changes asks first, and _FnSaveDeck handles the answer.
        if (m_deckInfo.CompareDeck(m_tempDeckInfo) == false)
        {
            UIManager.Instance.Message(SYSTEM_STRING.NOTICE, SYSTEM_STRING.SAVE_DECK_QUESTION,
                MSG_BOX_TYPE.OKCANCEL, _FnSaveDeck);
        }
        else
        {
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.BACK);
        }
    }

    private void _FnSaveDeck(MSG_BOX_RETURN ret)
    {
        // OK saves, which can still stop on an invalid deck; any other answer leaves and drops the
        // edits.
        switch (ret)
        {
            case MSG_BOX_RETURN.MBR_OK:
                _OnSaveDeck();
                break;
            default:
                UINotificationCenter.Instance.PostNotification(NOTIFICATION.BACK);
                break;
        }
    }

    private void _OnFeaturedOrganization()
    {
        if (!this.gameObject.activeSelf) return;

        m_tempShiguni.Clear();
        m_tempShiguni.AddRange(m_cardListShiguni.ToArray());

        m_tempSpell.Clear();
        m_tempSpell.AddRange(m_cardListSpell.ToArray());

        // CalculateSortOrder runs on each SHIGUNI card before the sort, since SortByShiguni
        // compares SortValue.
        foreach (CardBase tShigun in m_tempShiguni)
        {
            tShigun.CalculateSortOrder();
        }


        m_tempShiguni.Sort(SortByShiguni);
        m_tempSpell.Sort(SortByLevel);

        m_tempDeckInfo.Clear(CARD_TYPE.SHIGUNI);
        m_tempDeckInfo.Clear(CARD_TYPE.SPELL);

        // count grows only when TryInsertCard accepts a card, so refused cards leave room for
        // later ones.
        int count = 0;

        foreach (CardBase tShigun in m_tempShiguni)
        {
            // First pass: SHIGUNI cards are added until 18 have been accepted.
            if (count >= 18) break;
            if (m_tempDeckInfo.TryInsertCard(CARD_TYPE.SHIGUNI, tShigun._dbIdx, tShigun._idx, false))
                ++count;
        }

        foreach (CardBase tSpell in m_tempSpell)
        {
            // Spells then fill up to 24 cards in total. With 20 SHIGUNI and 3 spells, all
            // accepted, the first pass stops at 18 and the spells bring the count to 21. The pass
            // below then walks the SHIGUNI list again for up to 3 more.
            if (count >= 24) break;
            if (m_tempDeckInfo.TryInsertCard(CARD_TYPE.SPELL, tSpell._dbIdx, tSpell._idx, false))
                ++count;
        }

        // When spells could not reach 24, SHIGUNI cards are offered again from the top;
        // TryInsertCard decides whether cards from the first pass are accepted a second time.
        if (count < 24)
        {
            foreach (CardBase tShigun in m_tempShiguni)
            {
                if (count >= 24) break;
                if (m_tempDeckInfo.TryInsertCard(CARD_TYPE.SHIGUNI, tShigun._dbIdx, tShigun._idx, false))
                    ++count;
            }
        }

        _Refresh();
    }

    /// <summary>
    /// Orders higher SortValue first; ties fall back to rarity, highest first.
    /// </summary>
    public static int SortByShiguni(CardBase a, CardBase b)
    {
        if (a.SortValue < b.SortValue) return 1;
        if (a.SortValue > b.SortValue) return -1;

        return SortByRarity(a, b);
    }

    public static int SortByLevel(CardBase a, CardBase b)
    {
        // Higher level first, then higher rarity.
        if (a._level < b._level) return 1;
        if (a._level > b._level) return -1;

        return SortByRarity(a, b);
    }

    public static int SortByRarity(CardBase a, CardBase b)
    {
        // Returns 0 on equal rarity, so full ties can land in any order because List.Sort is not
        // stable.
        if (a.Rarity < b.Rarity) return 1;
        if (a.Rarity > b.Rarity) return -1;

        return 0;
    }


    private void _OnLabelChange()
    {
        if (gameObject.activeSelf == false)
            return;

        var vals = Enum.GetValues(typeof(CARD_LABEL_TYPE));
        int count = vals.Length;

        // Moves the label type one member forward. The wrap compares the numeric value with the
        // member count, so it visits every member only when they are numbered from zero without
        // gaps.
        m_cardLabelType += 1;

        if ((int)m_cardLabelType >= count)
            m_cardLabelType = CARD_LABEL_TYPE.LEVEL;

        // Redraws the visible items with the new label type.
        scrollView.Refresh();
    }
}
