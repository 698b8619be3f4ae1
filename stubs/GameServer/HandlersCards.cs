// Stand-in for the game server: card commands (card_inven, card_book, card_lock, sale_card, build_up_lrig, build_up_sign, build_up_arts_spell, evolve_lrig, break_limit_sign, wake_up_sign, set_lrig).
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

public static partial class Handlers
{
	static void RegisterCards()
	{
		Add("card_inven", true, CardInven);
		Add("card_book", true, CardBook);
		Add("card_lock", true, CardLock);
		Add("sale_card", true, SaleCard);
		Add("build_up_lrig", true, BuildUpLrig);
		Add("build_up_sign", true, BuildUpSign);
		Add("build_up_arts_spell", true, BuildUpArtsSpell);
		Add("evolve_lrig", true, EvolveLrig);
		Add("break_limit_sign", true, BreakLimitSign);
		Add("wake_up_sign", true, WakeUpSign);
		Add("set_lrig", true, SetLrig);
	}

	static JsonData CardInven(Request r)
	{
		JsonData list = Json.Arr();
		foreach (Card c in r.A.cards.Values.OrderBy(x => x.uidx))
			list.Add(InvenJson(r, c));

		JsonData res = r.Ok();
		res["card_max_cnt"] = r.A.slotMax;
		res["card_inven"] = list;
		return res;
	}

	static JsonData CardBook(Request r)
	{
		JsonData list = Json.Arr();
		foreach (int idx in r.A.book.OrderBy(x => x))
		{
			JsonData j = Json.Obj();
			j["card_idx"] = idx;
			list.Add(j);
		}

		JsonData res = r.Ok();
		res["card_cnt"] = r.A.book.Count;
		res["book_list"] = list;
		return res;
	}

	static JsonData CardLock(Request r)
	{
		List<Card> locks = r.List("lock_uidx").Select(j => OwnedCard(r, Json.Long(j, "uidx", -1), 0)).ToList();
		List<Card> unlocks = r.List("unlock_uidx").Select(j => OwnedCard(r, Json.Long(j, "uidx", -1), 0)).ToList();
		foreach (Card c in locks)
			c.locked = true;
		foreach (Card c in unlocks)
			c.locked = false;

		JsonData res = r.Ok();
		res["state"] = "ok";
		return res;
	}

	/// <summary>
	/// A card that may be given up (sold or used as material): owned, unlocked and in no deck.
	/// </summary>
	static Card _FreeCard(Request r, long uidx)
	{
		Card c = OwnedCard(r, uidx, 0);
		if (c.locked)
			throw Fail(ErrorCode.CARD_IN_USE, "card " + uidx + " is locked");
		if (r.A.IsInDeck(uidx))
			throw Fail(ErrorCode.CARD_IN_USE, "card " + uidx + " is in a deck");
		return c;
	}

	/// <summary>
	/// Sells cards for their table sell price (100 SP per rarity step when the table has none).
	/// </summary>
	static JsonData SaleCard(Request r)
	{
		List<long> uidxs = r.List("card_list").Select(j => Json.Long(j, "card_uidx", -1)).Distinct().ToList();
		if (uidxs.Count == 0)
			throw Fail(ErrorCode.BAD_REQUEST, "no cards to sell");
		List<Card> cards = uidxs.Select(u => _FreeCard(r, u)).ToList();

		long gain = 0;
		foreach (Card c in cards)
		{
			CardDef d = r.D.Card(c.idx);
			gain += d.sell > 0 ? d.sell : 100 * (d.rarity + 1);
			r.A.cards.Remove(c.uidx);
		}
		r.A.sp += gain;

		JsonData res = r.Ok();
		res["remain_game_point"] = r.A.sp;
		return res;
	}

	/// <summary>
	/// Pours ENA into a lrig as exp. Only what the level cap takes is spent.
	/// </summary>
	static JsonData BuildUpLrig(Request r)
	{
		Card c = OwnedCard(r, r.Long("lrig_uidx"), ProtocolValue.KIND_LRIG);
		int expCnt = r.Int("exp_cnt");
		if (expCnt <= 0)
			throw Fail(ErrorCode.BAD_REQUEST, "exp_cnt " + expCnt);
		if (r.A.ena < expCnt)
			throw Fail(ErrorCode.NO_ENA, "ENA " + r.A.ena + " < " + expCnt);
		int max = MaxLevel(r, c);
		if (c.lv >= max)
			throw Fail(ErrorCode.MAX_LEVEL, "lrig at level cap " + max);

		long before = c.exp;
		AddCardExp(r, c, expCnt);
		r.A.ena -= c.exp - before;

		CardDef d = r.D.Card(c.idx);
		JsonData res = r.Ok();
		res["item_uidx"] = c.uidx;
		res["item_idx"] = c.idx;
		res["item_kind"] = d.kind;
		res["item_max_lv"] = max;
		res["item_lv"] = c.lv;
		res["item_max_exp"] = (int)NextExp(r, c);
		res["item_exp"] = c.exp;
		res["remine_exp"] = (int)r.A.ena;
		res["item_skl_lv"] = c.skillLv;
		res["item_skl_max_lv"] = SKILL_MAX_LV;
		res["item_rarity"] = d.rarity;
		return res;
	}

	/// <summary>
	/// Feeds material cards to a signi: exp as UIUtil.CalcSigniExp, SP as CalcSigniUpPrice per
	/// material; each material of the same card id raises the skill level by one. The materials are
	/// used up.
	/// </summary>
	static JsonData BuildUpSign(Request r)
	{
		Card main = OwnedCard(r, r.Long("build_up_card_uidx"), ProtocolValue.KIND_SIGN);
		List<long> uidxs = r.List("build_list").Select(j => Json.Long(j, "card_uidx", -1)).Distinct().ToList();
		if (uidxs.Count == 0 || uidxs.Count > 10)
			throw Fail(ErrorCode.BAD_REQUEST, "materials " + uidxs.Count);
		if (uidxs.Contains(main.uidx))
			throw Fail(ErrorCode.CARD_IN_USE, "the card is its own material");
		List<Card> materials = uidxs.Select(u => _FreeCard(r, u)).ToList();

		CardDef d = r.D.Card(main.idx);
		Spend(r, "SP", (long)r.D.SigniUpPrice(d.rarity, main.lv) * materials.Count);

		long gain = 0;
		foreach (Card m in materials)
		{
			gain += r.D.SigniExp(d.elemental, m.idx, m.lv);
			if (m.idx == main.idx && main.skillLv < SKILL_MAX_LV)
				main.skillLv++;
			r.A.cards.Remove(m.uidx);
		}
		AddCardExp(r, main, gain);

		JsonData res = r.Ok();
		res["build_up_result"] = ProtocolValue.UPGRADE_SUCESSED;
		res["remain_game_point"] = r.A.sp;
		res["card_uidx"] = main.uidx;
		res["card_idx"] = main.idx;
		res["card_max_lv"] = MaxLevel(r, main);
		res["card_kind"] = d.kind;
		res["card_lv"] = main.lv;
		res["card_skl_lv"] = main.skillLv;
		res["card_skl_max_lv"] = SKILL_MAX_LV;
		res["card_exp"] = main.exp;
		res["card_exp_max"] = (int)NextExp(r, main);
		res["build_up_pro"] = 0;
		return res;
	}

	/// <summary>
	/// Raises an arts or spell card one level at the Strengthen_Data S_Arts/S_Spell cost and rate
	/// (row rarity*100+level); the cost is paid whether it succeeds or not.
	/// </summary>
	static JsonData BuildUpArtsSpell(Request r)
	{
		Card c = OwnedCard(r, r.Long("card_uidx"), 0);
		int kind = GameData.KindOf(c.idx);
		if (kind != ProtocolValue.KIND_ARTS && kind != ProtocolValue.KIND_SPELL)
			throw Fail(ErrorCode.NO_CARD, "card " + c.uidx + " is not arts or spell");
		int max = MaxLevel(r, c);
		if (c.lv >= max)
			throw Fail(ErrorCode.MAX_LEVEL, "card at level cap " + max);

		CardDef d = r.D.Card(c.idx);
		StrengthenRow row = r.D.Strengthen(kind == ProtocolValue.KIND_ARTS ? "S_Arts" : "S_Spell", d.rarity * 100 + c.lv, 100 * c.lv * (d.rarity + 1));
		if (row == null)
			throw Fail(ErrorCode.CANT_UPGRADE, "no strengthen row " + (d.rarity * 100 + c.lv));
		if (r.A.sp < row.costSp)
			throw Fail(ErrorCode.NO_SP, "SP " + r.A.sp + " < " + row.costSp);
		SpendItem(r, row.reqItem, row.amount);
		Spend(r, "SP", row.costSp);

		bool ok = r.D.Chance(row.rate / 100.0);
		if (ok)
			c.lv++;

		JsonData res = r.Ok();
		res["build_up_result"] = ok ? ProtocolValue.UPGRADE_SUCESSED : ProtocolValue.UPGRADE_FAILED;
		res["card_uidx"] = c.uidx;
		res["card_idx"] = c.idx;
		res["card_max_lv"] = max;
		res["card_kind"] = kind;
		res["card_lv"] = c.lv;
		return res;
	}

	/// <summary>
	/// Turns a lrig at its level cap into its next form (card id + 10000) with the chosen skill, at
	/// the Strengthen_Data E_Lrig cost of row rarity+1.
	/// </summary>
	static JsonData EvolveLrig(Request r)
	{
		Card c = OwnedCard(r, r.Long("evolve_card_uidx"), ProtocolValue.KIND_LRIG);
		int next = c.idx + 10000;
		if (!r.D.IsKnownCard(next))
			throw Fail(ErrorCode.CANT_UPGRADE, "no evolved form " + next);
		if (c.lv < MaxLevel(r, c))
			throw Fail(ErrorCode.CANT_UPGRADE, "lrig below its level cap");
		int skill = r.Int("card_skl");
		if (!r.D.IsNextSkill(c.skill, skill))
			throw Fail(ErrorCode.BAD_REQUEST, "skill " + skill + " does not follow " + c.skill);

		CardDef d = r.D.Card(c.idx);
		StrengthenRow row = r.D.Strengthen("E_Lrig", d.rarity + 1, 1000 * (d.rarity + 1));
		if (row == null)
			throw Fail(ErrorCode.CANT_UPGRADE, "no strengthen row " + (d.rarity + 1));
		if (r.A.sp < row.costSp)
			throw Fail(ErrorCode.NO_SP, "SP " + r.A.sp + " < " + row.costSp);
		SpendItem(r, row.reqItem, row.amount);
		Spend(r, "SP", row.costSp);

		c.idx = next;
		c.skill = skill;
		r.A.book.Add(next);

		JsonData res = r.Ok();
		res["card_uidx"] = c.uidx;
		res["card_idx"] = c.idx;
		res["card_max_lv"] = MaxLevel(r, c);
		res["card_kind"] = ProtocolValue.KIND_LRIG;
		res["card_lv"] = c.lv;
		res["card_skl_lv"] = c.skillLv;
		res["card_skl_max_lv"] = SKILL_MAX_LV;
		res["card_skl_kind"] = c.skill;
		return res;
	}

	static JsonData BreakLimitSign(Request r)
	{
		return _Rebirth(r, r.Long("limit_card_uidx"), false);
	}

	static JsonData WakeUpSign(Request r)
	{
		return _Rebirth(r, r.Long("wake_card_uidx"), true);
	}

	/// <summary>
	/// One more rebirth for a signi at its level cap: limit break below MAX_REBIRTH, wake-up at it;
	/// Strengthen_Data E_Sign row rarity*100+rebirth+1 gives the cost.
	/// </summary>
	static JsonData _Rebirth(Request r, long uidx, bool wake)
	{
		Card c = OwnedCard(r, uidx, ProtocolValue.KIND_SIGN);
		int maxRebirth = r.D.L.MAX_REBIRTH;
		if (wake ? c.rebirth != maxRebirth : c.rebirth >= maxRebirth)
			throw Fail(ErrorCode.CANT_UPGRADE, "rebirth " + c.rebirth + (wake ? " is not " : " reached ") + maxRebirth);
		if (c.lv < MaxLevel(r, c))
			throw Fail(ErrorCode.CANT_UPGRADE, "signi below its level cap");

		CardDef d = r.D.Card(c.idx);
		int id = d.rarity * 100 + c.rebirth + 1;
		StrengthenRow row = r.D.Strengthen("E_Sign", id, 500 * (c.rebirth + 1));
		if (row == null)
			throw Fail(ErrorCode.CANT_UPGRADE, "no strengthen row " + id);
		if (r.A.sp < row.costSp)
			throw Fail(ErrorCode.NO_SP, "SP " + r.A.sp + " < " + row.costSp);
		SpendItem(r, row.reqItem, row.amount);
		Spend(r, "SP", row.costSp);

		c.rebirth++;

		JsonData res = r.Ok();
		res["card_uidx"] = c.uidx;
		res["card_idx"] = c.idx;
		res["card_max_lv"] = MaxLevel(r, c);
		res["remain_game_point"] = (int)r.A.sp;
		res["limit_cnt"] = c.rebirth;
		return res;
	}

	/// <summary>
	/// Makes an owned lrig the lrig of the first deck.
	/// </summary>
	static JsonData SetLrig(Request r)
	{
		Card c = OwnedCard(r, r.Long("item_uidx"), ProtocolValue.KIND_LRIG);
		if (r.A.decks.Count == 0)
			r.S.NewDeck(r.A);
		Deck deck = r.A.decks[0];
		deck.cards.RemoveAll(u => r.A.cards.ContainsKey(u) && GameData.KindOf(r.A.cards[u].idx) == ProtocolValue.KIND_LRIG);
		deck.cards.Insert(0, c.uidx);

		JsonData list = Json.Arr();
		foreach (long u in deck.cards)
			list.Add(ListJson(r, r.A.cards[u]));

		JsonData res = r.Ok();
		res["set_lrig_idx"] = c.idx;
		res["card_list"] = list;
		res["deck_uidx"] = deck.uidx;
		return res;
	}
}
