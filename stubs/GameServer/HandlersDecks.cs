// Stand-in for the game server: deck commands (deck_info, form_deck).
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

public static partial class Handlers
{
	static void RegisterDecks()
	{
		Add("deck_info", true, DeckInfo);
		Add("form_deck", true, FormDeck);
	}

	/// <summary>
	/// The decks that hold cards, with their server uidx. Empty slots are left out: the client
	/// adds each slot not listed as uidx -1 (MyInstanceData.SetDeckInfo), which form_deck fills.
	/// </summary>
	static JsonData DeckInfo(Request r)
	{
		JsonData list = Json.Arr();
		foreach (Deck d in r.A.decks)
		{
			d.pending = false;
			if (d.cards.Count == 0)
				continue;
			JsonData j = Json.Obj();
			j["deck_uidx"] = d.uidx;
			j["deck_set"] = _DeckCards(r, d);
			list.Add(j);
		}

		JsonData res = r.Ok();
		res["deck_cnt"] = r.A.decks.Count(d => d.cards.Count > 0);
		res["deck_max_cnt"] = r.A.decks.Count;
		res["deck_list"] = list;
		return res;
	}

	static JsonData _DeckCards(Request r, Deck d)
	{
		JsonData set = Json.Arr();
		foreach (long u in d.cards)
		{
			Card c;
			if (!r.A.cards.TryGetValue(u, out c))
				continue;
			JsonData j = Json.Obj();
			j["card_uidx"] = c.uidx;
			j["card_idx"] = c.idx;
			set.Add(j);
		}
		return set;
	}

	/// <summary>
	/// Stores a deck. deck_uidx above 0 names a deck; 0 or below asks for a deck the client has no
	/// uidx for: the first one bought since the last deck_info, else the first empty one. For -1 the
	/// reply echoes -1, because the client looks its deck up by the uidx in the reply.
	/// Checks: owned cards, one lrig, at most DECK_MAX_CARD signi and spells, DECK_MAX_ARTS arts and
	/// DECK_MAX_SAME_CARD copies of one card.
	/// </summary>
	static JsonData FormDeck(Request r)
	{
		long uidx = r.Long("deck_uidx");
		Deck deck;
		if (uidx > 0)
			deck = r.A.decks.Find(d => d.uidx == uidx);
		else
			deck = r.A.decks.Find(d => d.pending) ?? r.A.decks.Find(d => d.cards.Count == 0);
		if (deck == null)
			throw Fail(ErrorCode.NO_DECK, "no deck " + uidx);

		List<long> uidxs = r.List("card_list").Select(j => Json.Long(j, "card_uidx", -1)).ToList();
		if (uidxs.Distinct().Count() != uidxs.Count)
			throw Fail(ErrorCode.BAD_DECK, "a card listed twice");
		List<Card> cards = uidxs.Select(u => OwnedCard(r, u, 0)).ToList();

		Limits L = r.D.L;
		int lrigs = cards.Count(c => GameData.KindOf(c.idx) == ProtocolValue.KIND_LRIG);
		int arts = cards.Count(c => GameData.KindOf(c.idx) == ProtocolValue.KIND_ARTS);
		int main = cards.Count - lrigs - arts;
		bool empty = cards.Count == 0 && deck != r.A.decks[0];
		if (!empty && lrigs != 1)
			throw Fail(ErrorCode.BAD_DECK, "lrigs " + lrigs);
		if (main > L.DECK_MAX_CARD || arts > L.DECK_MAX_ARTS)
			throw Fail(ErrorCode.BAD_DECK, "signi+spells " + main + ", arts " + arts);
		var copies = cards.Where(c => GameData.KindOf(c.idx) != ProtocolValue.KIND_LRIG).GroupBy(c => c.idx).FirstOrDefault(g => g.Count() > L.DECK_MAX_SAME_CARD);
		if (copies != null)
			throw Fail(ErrorCode.BAD_DECK, copies.Count() + " copies of " + copies.Key);

		deck.cards.Clear();
		deck.cards.AddRange(cards.Where(c => GameData.KindOf(c.idx) == ProtocolValue.KIND_LRIG).Select(c => c.uidx));
		deck.cards.AddRange(cards.Where(c => GameData.KindOf(c.idx) != ProtocolValue.KIND_LRIG).Select(c => c.uidx));

		JsonData res = r.Ok();
		res["deck_uidx"] = uidx < 0 ? uidx : deck.uidx;
		res["card_list"] = _DeckCards(r, deck);
		return res;
	}
}
