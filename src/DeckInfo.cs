/*
 * Holds one deck as a card index in _ruliguIdx plus lists of cards per card type, and applies the
 * deck-building rules. The constructor creates empty lists for ARTS, SHIGUNI and SPELL, and most
 * members index the dictionary directly, so they rely on those keys being present. TryInsertCard
 * checks cost, count and element limits before adding a card. It reads card data from
 * SelectorData.MyData and limits from SelectorData.GC, whereas AddCard adds without any checks.
 * CopyFrom and CompareDeck copy or compare against a second DeckInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DeckInfo
{
	public long _deckUIdx;
	/// <summary>
	/// -1 marks that no card is set; IsValidCardList needs a value above zero, and MaxArtCost and
	/// TryInsertCard look this index up as a card.
	/// </summary>
	public long _ruliguIdx = -1;
	/// <summary>
	/// Keyed by card type; Clear empties the lists but keeps the keys, whereas CopyFrom replaces
	/// the key set with the source deck's.
	/// </summary>
	public Dictionary<CARD_TYPE, List<DeckCard>> _cardList = new Dictionary<CARD_TYPE, List<DeckCard>> ();

	public DeckInfo ()
	{
		_cardList.Add (CARD_TYPE.ARTS, new List<DeckCard> ());
		_cardList.Add (CARD_TYPE.SHIGUNI, new List<DeckCard> ());
		_cardList.Add (CARD_TYPE.SPELL, new List<DeckCard> ());
	}

	public int CardCount {
		get {
			int count = 1;
			foreach (var item in _cardList) {
				count += item.Value.Count;
			}

			return count;
		}
	}

	public int GetCount (CARD_TYPE cardType)
	{
		List<DeckCard> outList = null;
		if (_cardList.TryGetValue (cardType, out outList)) {
			return outList.Count;
		}

		return 0;
	}

	public List<DeckCard> GetCardList (CARD_TYPE cardType)
	{
		List<DeckCard> outList = null;
		if (_cardList.TryGetValue (cardType, out outList)) {
			return outList;
		}

		// Reached only when the type has no list, so outList is still null here and the caller
		// gets null.
		return outList;		
	}

	public void Clear ()
	{
		foreach (var item in _cardList) {
			item.Value.Clear ();
		}
	}

	public void Clear (CARD_TYPE cardType)
	{
		// Throws KeyNotFoundException for a type without a list, unlike GetCount, which returns 0.
		_cardList [cardType].Clear ();
	}

	public bool IsCardInDeck (long dbIdx)
	{
		// The _ruliguIdx card counts as in the deck even though it is kept outside _cardList.
		if (dbIdx == _ruliguIdx)
			return true;

		foreach (var item in _cardList) {
			foreach (var r in item.Value) {
				if (r._dbIdx == dbIdx) {
					return true;
				}
			}
		}

		return false;
	}

	public void AddCard (CARD_TYPE cardType, long dbIdx, int idx)
	{
		_cardList [cardType].Add (new DeckCard (dbIdx, idx));
	}

	public void RemoveCard (CARD_TYPE cardType, long dbIdx)
	{
		// Removes every entry with this _dbIdx, so duplicates all go at once; no match is not an
		// error.
		_cardList [cardType].RemoveAll (rhs => rhs._dbIdx == dbIdx);
	}

	public void CopyFrom (DeckInfo deck)
	{
		_deckUIdx = deck._deckUIdx;
		_ruliguIdx = deck._ruliguIdx;

		// Clearing first makes the key set equal to the source's and keeps Add from failing on
		// keys that are already present.
		_cardList.Clear ();

		foreach (var item in deck._cardList) {
			// Each list is rebuilt, so later edits to either deck's lists do not touch the other;
			// DeckCard is a struct, so entries are copied by value.
			var srcValues = item.Value.ToArray ();
			var newList = new List<DeckCard> ();
			foreach (var src in srcValues) {
				newList.Add (src);
			}
			_cardList.Add (item.Key, newList);
		}
	}

	public bool CompareDeck (DeckInfo deck)
	{
		if (_ruliguIdx != deck._ruliguIdx)
			return false;

		foreach (var item in _cardList) {
			var myCards = item.Value;
			// Throws if the other deck lacks a key that this deck has.
			var cmpCards = deck._cardList [item.Key];

			if (myCards.Count != cmpCards.Count)
				return false;

			// Order is ignored: with equal counts, each of the other deck's cards only needs a
			// matching _dbIdx somewhere in this list.
			for (int i = 0; i < myCards.Count; ++i) {
				int idx = myCards.FindIndex (r => r._dbIdx == cmpCards [i]._dbIdx);
				if (idx == -1)
					return false;
			}
		}

		return true;
	}

	public struct DeckCard
	{
		public long _dbIdx;
		public int _idx;

		public DeckCard (long dbIdx, int idx)
		{
			_dbIdx = dbIdx;
			_idx = idx;
		}
	}

	public bool IsValid {
		get {
			// Zero or negative means no unique index has been assigned.
			return _deckUIdx > 0;
		}
	}

	#region Insert Card

	public bool TryInsertCard (CARD_TYPE cardType, long dbIdx, int cardIdx, bool showPopup = true)
	{
		string resultStr = string.Empty;
		// Both cards are looked up first, so _ruliguIdx is fetched even for non-ARTS inserts.
		var card = SelectorData.MyData.GetCard (dbIdx);
		var ruligu = SelectorData.MyData.GetCard (_ruliguIdx);

		// Each failing check overwrites resultStr, so when several fail, the message from the last
		// one is shown.
		switch (cardType) {
		case CARD_TYPE.ARTS:
			// Example: a current total of 7 plus a card costing 3 against a MaxArtCost of 9 gives
			// 10 > 9, so the insert is rejected.
			if (TotalArtCost + card.Cost > MaxArtCost)
				resultStr = UIUtil.GetText (SYSTEM_STRING.SAVE_DECK_ERROR_ARTS_0);
			// Uses >= on the current count, so no card past DECK_MAX_ARTS can be added.
			if (_cardList [CARD_TYPE.ARTS].Count >= MaxArtCount)
				resultStr = UIUtil.GetText (SYSTEM_STRING.SAVE_DECK_ERROR_ARTS_0);
			// ELEMENTAL.NONE means no restriction; otherwise the card's element must match that of
			// the _ruliguIdx card.
			if (card.LimitElement != ELEMENTAL.NONE && card.LimitElement != ruligu._elemental)
				resultStr = UIUtil.GetText (SYSTEM_STRING.SAVE_DECK_ERROR_ARTS_1);
			break;
		case CARD_TYPE.SHIGUNI:
		case CARD_TYPE.SPELL:
			// SHIGUNI and SPELL share one DECK_MAX_CARD pool; with 24 as the limit, a total of 23
			// still allows one more card.
			if (_cardList [CARD_TYPE.SHIGUNI].Count + _cardList [CARD_TYPE.SPELL].Count >= SelectorData.GC.DECK_MAX_CARD)
				resultStr = UIUtil.GetText (SYSTEM_STRING.SAVE_DECK_ERROR_CARD_0);

			// Copies of the same card are matched by _idx, not _dbIdx, and only within this type's
			// list.
			var list = _cardList [cardType].FindAll (rhs => rhs._idx == cardIdx);
			if (list.Count >= UIUtil.GetCardLimit (cardType, cardIdx))
				resultStr = UIUtil.GetText (SYSTEM_STRING.SAVE_DECK_ERROR_CARD_1, UIUtil.GetCardLimit (cardType, cardIdx));
			break;
		default:
			break;
		}

		if (string.IsNullOrEmpty (resultStr)) {
			_cardList [cardType].Add (new DeckCard (dbIdx, cardIdx));
			return true;
		}

		// With showPopup false, the caller gets only the false result and no message.
		if(showPopup)
			UIManager.Instance.Message (UIUtil.GetText (SYSTEM_STRING.ERROR), resultStr, MSG_BOX_TYPE.OK, null);

		return false;
	}

	public bool IsValidCardList {
		get {
			// Needs exactly DECK_MAX_CARD SHIGUNI plus SPELL cards; ARTS are not counted.
			return _cardList [CARD_TYPE.SHIGUNI].Count + _cardList [CARD_TYPE.SPELL].Count == SelectorData.GC.DECK_MAX_CARD
			       && _ruliguIdx > 0;
		}
	}

	public int TotalArtCost {
		get {
			int artCost = 0;
			// Looks up each ARTS entry's Cost by _dbIdx in SelectorData.MyData.
			foreach (var item in _cardList[CARD_TYPE.ARTS]) {				
				var artCard = SelectorData.MyData.GetCard (item._dbIdx);
				artCost += artCard.Cost;
			}

			return artCost;
		}
	}

	public int MaxArtCost {
		get {
			var ruliguCard = SelectorData.MyData.GetCard(_ruliguIdx);

			// The art cost cap comes from the MaxArts of the _ruliguIdx card.
			return ruliguCard.MaxArts;
		}
	}

	public int MaxArtCount {
		get {			
			return SelectorData.GC.DECK_MAX_ARTS;
		}
	}

	#endregion
}
