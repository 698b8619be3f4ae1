/*
 * Shows the player's cards of the type in the static s_cardType as a scrolling list, and turns
 * taps on them into upgrade, evolution, rebirth, sell or lock actions. UpdateUI rebuilds
 * m_cardList and the m_idxNCardBase lookup from SelectorData, lays out the side menus and sorts
 * the list. The scroll view then asks _ChangeCard to draw each row. A side-menu handler sets
 * m_mode, m_curMenu and m_selectAction. _OnSelectCard then records taps in m_mainSelectedCard or
 * m_subSelectedCards and passes each change to m_selectAction. Lock toggles are collected in
 * m_lockChangedList and sent to the server in one request by _CardLockUnLock.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UICMSelect : UIBase
{
    public enum CARD_SELECT_MODE
    {
        NONE = -1,
        MAIN,           // 主材料 (only one)
        SUB,            // 副材料 (1 or more)
    }

    /// <summary>
    /// Values are also used as indexes into toggleMenus, so the order here must match the order of
    /// the toggles in that array.
    /// </summary>
    public enum SIDE_MENU
    {
        UNKNOWN = -1,
        SORT,
        UPGRADE,
        EVOLUTION,
        REBIRTH,
        SELL,
        LOCK,
    }



    /// <summary>
    /// Cap on m_subSelectedCards; once ten cards are picked in SUB mode, further taps on unpicked
    /// cards are ignored.
    /// </summary>
    public const int MAX_SUB_ITEM_COUNT = 10;

    /// <summary>
    /// Static, so the value set before this screen opens decides the filter, the title, the
    /// side-menu mask and the sort mode in UpdateUI.
    /// </summary>
    public static CARD_TYPE s_cardType = CARD_TYPE.ALL;

    /// <summary>
    /// Stagger step between side-menu tweens; with 0.05 the first shown menu starts at 0, the
    /// second at 0.05, the third at 0.10.
    /// </summary>
    public float delay = 0.05f;

    // 우측 상단 메뉴
    public UICMPShiguniUpgrade shiguniPopup;

    public UICustomScrollView scrollView;           // 카드 리스트 스크롤 뷰

    public GameObject[] sideMenus;                  // 카드 선택시 보이는 측면 메뉴
    public UIToggle[] toggleMenus;                  // 메뉴 별 토글
    /// <summary>
    /// Vertical gap between shown side menus; each shown menu sits cellHeight lower than the one
    /// before it.
    /// </summary>
    public float cellHeight;

    private SIDE_MENU m_curMenu = SIDE_MENU.UNKNOWN;    // 현재 메뉴
    private CARD_SELECT_MODE m_mode = CARD_SELECT_MODE.NONE;    // 카드 선택 모드
    private CARD_LABEL_TYPE m_cardLabelType;
    /// <summary>
    /// -1 means no main card is picked; every reset in this class writes -1 back here.
    /// </summary>
    private long m_mainSelectedCard = -1;               // 메인 카드 DBIdx
    /// <summary>
    /// Order is kept: a card's position here plus one is the number drawn on its thumbnail.
    /// </summary>
    private List<long> m_subSelectedCards = new List<long>();   // 서브 카드 DBIdx list
    /// <summary>
    /// Called as (dbIdx, added) after every pick or unpick; null means taps only change the
    /// highlight.
    /// </summary>
    private CardSelect m_selectAction;                  // 카드 선택시 액션
    private SYSTEM_STRING[] m_titles;

    private List<CardBase> m_cardList = new List<CardBase>();               // 카드 리스트
    private Dictionary<long, CardBase> m_idxNCardBase = new Dictionary<long, CardBase>();   // 카드 정보 <DBIdx, CardBase>
    
    /// <summary>
    /// Indexed by the numeric value of s_cardType, and character i decides whether sideMenus[i] is
    /// shown; for example "110011" shows menus 0, 1, 4 and 5 and hides 2 and 3.
    /// </summary>
    private string[] menuMask = new string[]{ "111011", "110111", "110011", "110011", "100011" };

    /// <summary>
    /// Cards whose lock flag changed since the last successful send; a card toggled twice is
    /// dropped again, so only net changes are sent.
    /// </summary>
    private Dictionary<long, CardBase> m_lockChangedList = new Dictionary<long, CardBase>();

    public UIButtonClick m_btnSortEvent;

    protected override void Awake()
    {
        base.Awake();

        // m_titles must exist before UpdateUI indexes it with s_cardType.
        _InitStrings();
    }

    private void _InitStrings()
    {
        // Order matters: UpdateUI picks the title with m_titles[(int)s_cardType], so the entries
        // follow the numeric order of CARD_TYPE.
        m_titles = new SYSTEM_STRING[]
        {
            SYSTEM_STRING.LRIG_MANAGE,
            SYSTEM_STRING.SIGN_MANAGE,
            SYSTEM_STRING.ARTS_MANAGE,
            SYSTEM_STRING.SPELL_MANAGE,
            SYSTEM_STRING.CARD_LIST
        };
    }

    #region override
    /// <summary>
    /// Runs each time the screen is shown: it clears all selection, rebuilds the filtered list,
    /// positions the side menus, sorts, applies tutorial ordering and only then sizes the scroll
    /// view to the final list count.
    /// </summary>
    public override void UpdateUI()
    {
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_TITLE, new System.Object[] { true, m_titles[(int)s_cardType], true });
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_BACKGROUND, new System.Object[] { BACKGROUND.DECK });

        // Selection from an earlier visit is dropped so no stale dbIdx stays highlighted.
        m_mainSelectedCard = -1;
        m_subSelectedCards.Clear();
        m_cardList.Clear();
        m_idxNCardBase.Clear();

        Dictionary<long, CardBase>.Enumerator iter = SelectorData.MyData.GetCardEnumerator();
        while (iter.MoveNext())
        {
            KeyValuePair<long, CardBase> pair = iter.Current;

            CardBase cardBase = pair.Value;

            // ALL keeps every card; any other type keeps only cards whose _cardType matches.
            if (s_cardType != CARD_TYPE.ALL && s_cardType != cardBase._cardType)
                continue;

            _AddCard(cardBase);
        }

        // The local delay hides the field, so the field is read as this.delay while the local
        // value grows by it.
        float delay = 0.0f;
        Vector3 pos = Vector3.zero;

        for (int i = 0; i < sideMenus.Length; i++)
        {
            // Hidden menus take no slot, so shown menus stack with no gaps.
            bool IsShowMenu = (menuMask[(int)s_cardType].Substring(i, 1) == "1") ? true : false;

            NGUITools.SetActive(sideMenus[i], IsShowMenu);

            if (IsShowMenu == false)
                continue;

            TweenPosition tp = sideMenus[i].gameObject.GetComponent<TweenPosition>();

            // Sets the tween end and the current position to pos and copies only its y into from,
            // so the tween moves each menu along x into its stacked row.
            tp.from.y = (tp.to = sideMenus[i].transform.localPosition = pos).y;

            tp.delay = delay;
            pos.y -= cellHeight;
            delay += this.delay;
        }

        // Each card type gets its own sort mode; the same mode name is stored on the sort button
        // so later presses use matching sort types.
        switch (s_cardType)
        {
            case CARD_TYPE.SHIGUNI:
                m_btnSortEvent.m_EventParam = SORT_MODE.SIGN.ToString();
                _OnSort(UIUtil.GetSortTypes(SORT_MODE.SIGN));
                break;

            case CARD_TYPE.RULIGU:
                m_btnSortEvent.m_EventParam = SORT_MODE.MULTI.ToString();
                _OnSort(UIUtil.GetSortTypes(SORT_MODE.MULTI));
                break;

            case CARD_TYPE.ARTS:
                m_btnSortEvent.m_EventParam = SORT_MODE.ARTS.ToString();
                _OnSort(UIUtil.GetSortTypes(SORT_MODE.ARTS));
                break;

            case CARD_TYPE.SPELL:
                m_btnSortEvent.m_EventParam = SORT_MODE.SPELL.ToString();
                _OnSort(UIUtil.GetSortTypes(SORT_MODE.SPELL));
                break;

            default:
                m_btnSortEvent.m_EventParam = SORT_MODE.MANAGE.ToString();
                _OnSort(UIUtil.GetSortTypes(SORT_MODE.MANAGE));
                break;
        }

        // During the tutorial, if the first-in script is not yet running, it is started at step 0
        // and the tutorial cards are put at the top. If it is already running, the tutorial card
        // whose _dbIdx is long.MinValue is moved to the first row instead.
        if (TutorialMng.IsProgressing)
        {
            UIPopUpFirstInScript firstInPopup = UIManager.Instance.GetPopupUI<UIPopUpFirstInScript>();
            if (!firstInPopup.IsProcessing)
            {
                List<CardBase> firstInCards = new List<CardBase>();

                switch (s_cardType)
                {
                    case CARD_TYPE.SHIGUNI:
                        firstInPopup.StartFirstIn("Sign", 0);
                        firstInCards = UIUtil.AddFirstInCard(CARD_TYPE.SHIGUNI);
                        break;
                    case CARD_TYPE.RULIGU:
                        firstInPopup.StartFirstIn("Lrig", 0);
                        firstInCards = UIUtil.AddFirstInCard(CARD_TYPE.RULIGU);
                        break;
                    case CARD_TYPE.ARTS:
                        firstInPopup.StartFirstIn("Arts", 0);
                        firstInCards = UIUtil.AddFirstInCard(CARD_TYPE.ARTS);
                        break;
                    case CARD_TYPE.SPELL:
                        firstInPopup.StartFirstIn("Spell", 0);
                        firstInCards = UIUtil.AddFirstInCard(CARD_TYPE.SPELL);
                        break;
                }

                // Inserted after sorting so the tutorial cards stay at the top whatever the sort
                // order.
                m_cardList.InsertRange(0, firstInCards.ToArray());
            }
            else
            {
                if (s_cardType == CARD_TYPE.SHIGUNI)
                {
                    // long.MinValue marks the tutorial card; moving it to index 0 keeps it in the
                    // first visible row.
                    int index = m_cardList.FindIndex(rhs => { return rhs._dbIdx == long.MinValue; });
                    CardBase cardBase = m_cardList[index];
                    m_cardList.RemoveAt(index);
                    m_cardList.Insert(0, cardBase);

                    firstInPopup.StartFirstIn("Sign", 66);
                }
                else if(s_cardType == CARD_TYPE.RULIGU)
                {
                    int index = m_cardList.FindIndex(rhs => { return rhs._dbIdx == long.MinValue; });
                    CardBase cardBase = m_cardList[index];
                    m_cardList.RemoveAt(index);
                    m_cardList.Insert(0, cardBase);
                }
            }
        }

        // Initialised after every reorder so the row count matches the final m_cardList.
        scrollView.Init(m_cardList.Count, _ChangeCard);
        scrollView.ResetPosition();
        MissionManager.CheckMission();
    }

    /// <summary>
    /// Scroll-view callback that draws row index. The highlight is 0 for the main card, 1..n for
    /// sub cards in pick order, and -1 otherwise. For example, with sub list [55, 12], card 12
    /// draws as 2.
    /// </summary>
    private void _ChangeCard(UIListItem obj, int index)
    {
        UIItemDeckThumnail thumnail = obj.Target.gameObject.GetComponent<UIItemDeckThumnail>();

        thumnail.SetInfo(m_cardList[index], m_cardLabelType, SelectorData.MyData.IsCardInDeck(m_cardList[index]._dbIdx));

        if (m_mainSelectedCard == m_cardList[index]._dbIdx)
        {
            thumnail.SetSelect(0);
        }
        else if (m_subSelectedCards.Contains(m_cardList[index]._dbIdx))
        {
            int order = m_subSelectedCards.FindIndex(rhs => { return rhs == m_cardList[index]._dbIdx; }) + 1;

            thumnail.SetSelect(order);
        }
        else
        {
            thumnail.SetSelect(-1);
        }

        // Deck cards and locked cards are always greyed out; in the rebirth menu, material signs
        // are greyed out too.
        if (SelectorData.MyData.IsCardInDeck(m_cardList[index]._dbIdx) ||
            m_cardList[index]._Lock == true ||
            (m_curMenu == SIDE_MENU.REBIRTH && m_cardList[index].IsMaterialSign))
        {
            thumnail.State = UIItemDeckThumnail.STATE.DISABLE;
        }
        else
        {
            thumnail.State = UIItemDeckThumnail.STATE.NORMAL;
        }
    }

    /// <summary>
    /// Drops the card references while hidden; UpdateUI builds them again on the next show.
    /// </summary>
    public override void DisableUI()
    {
        m_cardList.Clear();
        m_idxNCardBase.Clear();
    }
    #endregion override

    #region call from button
    /// <summary>
    /// Sorts m_cardList in place and redraws the visible rows without resizing the scroll view.
    /// </summary>
    private void _OnSort(CARD_SORT[] sortTypes, bool refresh = false)
    {
        UIUtil.SortCardList(sortTypes, ref m_cardList , false);
        scrollView.Refresh();
    }

    /// <summary>
    /// When the upgrade toggle reads true, selection is turned off and cleared. Otherwise MAIN mode
    /// starts with _UpgradeAction as the tap handler, and the tutorial is told that strengthen was
    /// chosen.
    /// </summary>
    private void _OnUpgrade()
    {
        if (toggleMenus[(int)SIDE_MENU.UPGRADE].value == true)
        {
            ChangeSelectMode(CARD_SELECT_MODE.NONE, clearSelectedCards: true);
            m_curMenu = SIDE_MENU.UNKNOWN;
            m_selectAction = null;
        }
        else
        {
            ChangeSelectMode(CARD_SELECT_MODE.MAIN, clearSelectedCards: true);
            m_curMenu = SIDE_MENU.UPGRADE;
            m_selectAction = _UpgradeAction;
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, new System.Object[] { UIPopUpFirstInScript.WAIT_EVENT.SELECT_STRENGTHEN });
        }
        
        _Refresh();
    }

    /// <summary>
    /// Passes each sub pick or unpick to listeners as ADD_MATERIAL with the dbIdx and whether it
    /// was added.
    /// </summary>
    private void _AddSubItem(long idx, bool isAdded)
    {
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.ADD_MATERIAL, new System.Object[] { idx, isAdded });
    }

    /// <summary>
    /// Runs once the main card is picked. The card is stored as
    /// SelectorData.MyData.SelectedCardDBIdx, and the next step depends on s_cardType.
    /// </summary>
    private void _UpgradeAction(long idx, bool isAdded)
    {
        SelectorData.MyData.SelectedCardDBIdx = idx;
        CardBase selectedCard = SelectorData.MyData.GetCard(idx);
        switch (s_cardType)
        {
            case CARD_TYPE.SHIGUNI:
                shiguniPopup.OpenUI();
                shiguniPopup.SetMainCard(idx);
                // For signs the main card stays picked and later taps become material picks.
                // ChangeSelectMode is called without clearing, so m_mainSelectedCard stays set and
                // SUB mode refuses it as a material. OnCloseSignUpgrade later puts _UpgradeAction
                // back.
                m_selectAction = _AddSubItem;

                ChangeSelectMode(CARD_SELECT_MODE.SUB);
                break;
            case CARD_TYPE.RULIGU:
                UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_SUBSCENE, new System.Object[] { (int)UICardManage.SUB_SCENE.RULIGU_UPGRADE });
                break;
            case CARD_TYPE.ARTS:
            case CARD_TYPE.SPELL:
                if (selectedCard.IsMaxLevel == false)
                {
                    UIManager.Instance.OpenPopupUI<UICMPSpellUpgrade>();
                }
                else
                {
                    UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.STRENGTH), UIUtil.GetText(SYSTEM_STRING.CANT_UPGRADE), MSG_BOX_TYPE.OK);
                }
                // Clearing the main pick lets the same card be tapped again after the popup or
                // message closes.
                m_mainSelectedCard = -1L;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Same on/off pattern as _OnUpgrade, with _EvolutionAction as the tap handler.
    /// </summary>
    private void _OnEvolution()
    {
        if (toggleMenus[(int)SIDE_MENU.EVOLUTION].value == true)
        {
            ChangeSelectMode(CARD_SELECT_MODE.NONE, clearSelectedCards: true);
            m_curMenu = SIDE_MENU.UNKNOWN;
            m_selectAction = null;
        }
        else
        {
            ChangeSelectMode(CARD_SELECT_MODE.MAIN, clearSelectedCards: true);
            m_curMenu = SIDE_MENU.EVOLUTION;
            m_selectAction = _EvolutionAction;
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, new System.Object[] { UIPopUpFirstInScript.WAIT_EVENT.SELECT_EVOLUTION });
        }

        _Refresh();
    }

    private void _EvolutionAction(long idx, bool isAdded)
    {
        CardBase selectedCard = SelectorData.MyData.GetCard(idx);
        // Legend cards cannot evolve, so the pick is undone and a notice is shown instead of
        // changing subscene.
        if (selectedCard.Rarity == RARITY.LEGEND)
        {
            m_mainSelectedCard = -1L;
            m_subSelectedCards.Clear();

            UIManager.Instance.Message(SYSTEM_STRING.NOTICE, SYSTEM_STRING.EVOLUTION_MAX, MSG_BOX_TYPE.OK);
            return;
        }

        SelectorData.MyData.SelectedCardDBIdx = idx;
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_SUBSCENE, new System.Object[] { (int)UICardManage.SUB_SCENE.RULIGU_EVOLUTION });
    }

    /// <summary>
    /// Same on/off pattern as _OnUpgrade, with _RebirthAction as the tap handler.
    /// </summary>
    private void _OnRebirth()
    {
        if (toggleMenus[(int)SIDE_MENU.REBIRTH].value == true)
        {
            ChangeSelectMode(CARD_SELECT_MODE.NONE, clearSelectedCards: true);
            m_curMenu = SIDE_MENU.UNKNOWN;
            m_selectAction = null;
        }
        else
        {
            ChangeSelectMode(CARD_SELECT_MODE.MAIN, clearSelectedCards: true);
            m_curMenu = SIDE_MENU.REBIRTH;
            m_selectAction = _RebirthAction;
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, new System.Object[] { UIPopUpFirstInScript.WAIT_EVENT.SELECT_REBIRTH });
        }

        _Refresh();
    }

    private void _RebirthAction(long idx, bool isAdded)
    {
        CardBase card = SelectorData.MyData.GetCard(idx);

        // Material signs are already drawn as disabled in this menu; a tap on one is undone with
        // no message.
        if (card.IsMaterialSign)
        {
            m_mainSelectedCard = -1L;
            m_subSelectedCards.Clear();

            _Refresh();
            return;
        }

        if (card.IsWakeUped == true)
        {
            m_mainSelectedCard = -1L;
            m_subSelectedCards.Clear();

            UIManager.Instance.Message(SYSTEM_STRING.NOTICE, SYSTEM_STRING.AREADY_WAKEUPED, MSG_BOX_TYPE.OK);
            return;
        }

        SelectorData.MyData.SelectedCardDBIdx = idx;

        UINotificationCenter.Instance.PostNotification(NOTIFICATION.CHANGE_SUBSCENE, new System.Object[] { (int)UICardManage.SUB_SCENE.SHIGUNI_REBIRTH });
    }

    /// <summary>
    /// When the sell toggle reads true with nothing picked, sell mode ends. With picks, the sell
    /// popup opens with them and _FnRemoveSubCards as its callback. When the toggle reads false,
    /// SUB mode starts with an empty selection.
    /// </summary>
    private void _OnSell()
    {
       if (toggleMenus[(int)SIDE_MENU.SELL].value == true)
        {
            if (m_subSelectedCards.Count <= 0)
            {
                ChangeSelectMode(CARD_SELECT_MODE.NONE, clearSelectedCards: true);
                m_curMenu = SIDE_MENU.UNKNOWN;
                m_selectAction = null;
            }
            else
            {
                // Copying into a new array gives the popup its own array, separate from the live
                // selection list.
                long[] cardIndices = new long[m_subSelectedCards.Count];
                m_subSelectedCards.CopyTo(cardIndices);

                UICMPSell popup = UIManager.Instance.GetPopupUI<UICMPSell>();
                popup.OpenUI();
                popup.SetSellList(cardIndices, _FnRemoveSubCards);
            }
        }
        else
        {
            ChangeSelectMode(CARD_SELECT_MODE.SUB, clearSelectedCards: true);
        }
        
        m_curMenu = SIDE_MENU.SELL;
        m_selectAction = null;

        _Refresh();
    }

    /// <summary>
    /// Same on/off pattern as _OnUpgrade, with _LockAction as the tap handler.
    /// </summary>
    private void _OnLock()
    {
        if (toggleMenus[(int)SIDE_MENU.LOCK].value == true)
        {
            ChangeSelectMode(CARD_SELECT_MODE.NONE, clearSelectedCards: true);
            m_curMenu = SIDE_MENU.UNKNOWN;
            m_selectAction = null;
        }
        else
        {
            ChangeSelectMode(CARD_SELECT_MODE.MAIN, clearSelectedCards: true);
            m_curMenu = SIDE_MENU.LOCK;
            m_selectAction = _LockAction;
        }
        
		_Refresh();
    }

    /// <summary>
    /// Flips the lock locally at once and clears the main pick, so in lock mode every tap toggles a
    /// card. The server is told later in one batch.
    /// </summary>
    private void _LockAction(long idx, bool isAdded)
    {
        CardBase lockChangedCard = SelectorData.MyData.CardLockToggle(idx);

        m_mainSelectedCard = -1L;
        scrollView.Refresh();

        // An entry is added on the first toggle and removed on the second, so a lock then unlock
        // of the same card leaves nothing to send.
        if (m_lockChangedList.ContainsKey(idx))
            m_lockChangedList.Remove(idx);
        else
            m_lockChangedList.Add(idx, lockChangedCard);
    }

    /// <summary>
    /// obj is the card's dbIdx as text. In NONE mode it is passed on unchanged for the detail
    /// popup; otherwise it is parsed to a long.
    /// </summary>
    private void _OnSelectCard(System.Object obj)
    {
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.FIRSTIN_EVENT, new System.Object[] { UIPopUpFirstInScript.WAIT_EVENT.SELECT_CARD });
        // The tutorial hears about every tap before any mode check.
        if (m_mode == CARD_SELECT_MODE.NONE)
        {
            UINotificationCenter.Instance.PostNotification(NOTIFICATION.OPEN_DETAIL_POPUP, new System.Object[] { obj.ToString() });
            return;
        }

        long value = long.Parse(obj.ToString());

        CardBase card = SelectorData.MyData.GetCard(value);

        if (m_mode == CARD_SELECT_MODE.MAIN)
        {
            // In MAIN mode, tapping the picked card unpicks it and tapping with no pick picks it.
            // While another card is picked, the tap is ignored.
            if (m_mainSelectedCard == value)
            {
                m_mainSelectedCard = -1;
                scrollView.Refresh();

                if (m_selectAction != null)
                {
                    m_selectAction.Invoke(value, false);
                }
            }
            else if (m_mainSelectedCard == -1)
            {
                m_mainSelectedCard = value;
                scrollView.Refresh();

                if (m_selectAction != null)
                {
                    m_selectAction.Invoke(value, true);
                }
            }
        }
        else    // SUB
        {
            // A sub pick is refused for deck cards, locked cards and the current main card,
            // without any message.
            if (SelectorData.MyData.IsCardInDeck(value))
            {
                return;
            }

            // 잠겨 있는 카드는 선택 할 수 없다
            if (card._Lock)
            {
                return;
            }

            if (m_mainSelectedCard == value)
            {
                return;
            }

            // Tapping a picked sub card removes it, so the order numbers of the cards after it
            // drop by one.
            if (m_subSelectedCards.Contains(value))
            {
                m_subSelectedCards.Remove(value);
                scrollView.Refresh();

                if (m_selectAction != null)
                {
                    m_selectAction.Invoke(value, false);
                }
            }
            else
            {
                // At MAX_SUB_ITEM_COUNT picks, a new tap adds nothing and the action is not
                // called.
                if (m_subSelectedCards.Count < MAX_SUB_ITEM_COUNT)
                {
                    m_subSelectedCards.Add(value);
                    scrollView.Refresh();

                    if (m_selectAction != null)
                    {
                        m_selectAction.Invoke(value, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sell popup callback: on OK the picked cards leave the local list; in any case the sell
    /// toggle is set back to true.
    /// </summary>
    private void _FnRemoveSubCards(MSG_BOX_RETURN ret)
    {
        if (ret == MSG_BOX_RETURN.OK)
        {
            long[] cardIndices = new long[m_subSelectedCards.Count];
            m_subSelectedCards.CopyTo(cardIndices);

            _RemoveCards(cardIndices);
        }
        toggleMenus[(int)SIDE_MENU.SELL].value = true;

    }
    #endregion call from button

    #region method
    /// <summary>
    /// Keeps m_cardList and m_idxNCardBase in step; a repeated _dbIdx makes Dictionary.Add throw.
    /// </summary>
    private void _AddCard(CardBase _card)
    {
        m_cardList.Add(_card);
        m_idxNCardBase.Add(_card._dbIdx, _card);
    }

    /// <summary>
    /// Removes the given cards from both local collections, then rebuilds the scroll view for the
    /// smaller count.
    /// </summary>
    private void _RemoveCards(long[] _dbIndices)
    {
        CardBase _card = null;
        for (int i = 0; i < _dbIndices.Length; ++i)
        {
            // Unknown ids are logged and skipped, so the rest of the batch is still removed.
            if (m_idxNCardBase.TryGetValue(_dbIndices[i], out _card) == false)
            {
                Debug.LogError("Invalid Card DBIdx : " + _dbIndices[i]);
                continue;
            }

            m_cardList.Remove(_card);
            m_idxNCardBase.Remove(_dbIndices[i]);
        }

        // Clears only the sub picks and keeps the scroll position, so the list does not jump back
        // to the top after selling.
        _Reset(false, true);
        _Refresh();
    }

    /// <summary>
    /// clearMain clears both main and sub picks; clearSub clears only the sub picks. Either way the
    /// scroll view is re-initialised with the current count.
    /// </summary>
    private void _Reset(bool clearMain, bool clearSub)
    {
        if (clearMain == true)
        {
            m_mainSelectedCard = -1;
            m_subSelectedCards.Clear();
        }

        if (clearSub == true)
        {
            m_subSelectedCards.Clear();
        }

        scrollView.Init(m_cardList.Count, _ChangeCard);
        scrollView.UpdateCurrentPosition();
    }

    /// <summary>
    /// Redraws only while the object is active.
    /// </summary>
    private void _Refresh()
    {
        if (gameObject.activeSelf == false)
            return;

        scrollView.Refresh();
    }

    /// <summary>
    /// Sets the tap mode; with clearSelectedCards, main and sub picks are both emptied before the
    /// redraw.
    /// </summary>
    public void ChangeSelectMode(CARD_SELECT_MODE mode, bool clearSelectedCards = false)
    {
        m_mode = mode;
        if (clearSelectedCards == true)
        {
            m_mainSelectedCard = -1L;
            m_subSelectedCards.Clear();
        }

        _Refresh();
    }

    /// <summary>
    /// Back navigation flushes pending lock changes while this screen is still active.
    /// </summary>
    private void _OnBack()
    {
        if (gameObject.activeSelf == false)
            return;

        _CardLockUnLock();
    }

    /// <summary>
    /// Splits the pending cards by their current _Lock flag into lock and unlock lists, and sends
    /// both in a single CardLock request.
    /// </summary>
    private void _CardLockUnLock()
    {
        if (gameObject.activeSelf == false)
            return;

        // 카드 잠굼, 잠금 해제를 한번만 서버에 해주게감소 회수를 줄이기 위해 현재 화면을 빠져 나갈 때 서버에 보내도록 한다
        if (m_lockChangedList.Count <= 0)
            return;

        List<Repo.CardLock_CS.Lock_uidxData> lockRequest = new List<Repo.CardLock_CS.Lock_uidxData>();
        List<Repo.CardLock_CS.Unlock_uidxData> unlockRequest = new List<Repo.CardLock_CS.Unlock_uidxData>();

        foreach (KeyValuePair<long, CardBase> pair in m_lockChangedList)
        {
            if (pair.Value._Lock == true)
            {
                Repo.CardLock_CS.Lock_uidxData lockData = new Repo.CardLock_CS.Lock_uidxData();
                lockData.uidx = pair.Value._dbIdx;

                lockRequest.Add(lockData);
            }
            else
            {   // _Lock == false
                Repo.CardLock_CS.Unlock_uidxData unlockData = new Repo.CardLock_CS.Unlock_uidxData();
                unlockData.uidx = pair.Value._dbIdx;

                unlockRequest.Add(unlockData);
            }
        }

        NetManager.Instance.Send(eReq.CardLock, _ResCardLock, lockRequest.ToArray(), unlockRequest.ToArray());
    }

    /// <summary>
    /// Pending changes are cleared only when the result is 0; on failure they stay and are sent
    /// again on the next flush.
    /// </summary>
    private void _ResCardLock(int result)
    {
        if (result != 0)
            return;

        m_lockChangedList.Clear();
    }

    /// <summary>
    /// Ends the sign upgrade popup and returns to picking a main card for upgrade, with the
    /// selection cleared.
    /// </summary>
    public void OnCloseSignUpgrade()
    {
        shiguniPopup.CloseUI();
        m_selectAction = _UpgradeAction;
        ChangeSelectMode(CARD_SELECT_MODE.MAIN,true);
    }
    #endregion method
}
