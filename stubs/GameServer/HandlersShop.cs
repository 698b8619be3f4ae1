// Stand-in for the game server: shop commands (item_store, card_store, start_gacha, store_chk, store, gacha_free_info, item_inven).
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

public static partial class Handlers
{
	static void RegisterShop()
	{
		Add("item_store", true, ItemStore);
		Add("card_store", true, CardStore);
		Add("start_gacha", false, StartGacha);
		Add("store_chk", true, StoreChk);
		Add("store", true, Store);
		Add("gacha_free_info", true, GachaFreeInfo);
		Add("item_inven", true, ItemInven);
	}

	static bool _IsCardShop(int storeType)
	{
		return storeType == ProtocolValue.SHOP_BOOSTER || storeType == ProtocolValue.SHOP_STARTER || storeType == ProtocolValue.SHOP_FREE_BOOSTER;
	}

	/// <summary>
	/// Buys by goods id (ReqItemStore idx): 0 card slots, 1 a deck slot, 2 a stamina refill, 3 a
	/// final ticket; price, currency, amount and purchase limit from the Store_Data row with that
	/// goods_id. result is the new slot count / deck count / stamina / ticket count.
	/// </summary>
	static JsonData ItemStore(Request r)
	{
		int idx = r.Int("idx", -1);
		StoreRow row = r.D.StoreRows().Find(x => x.goodsId == idx && !_IsCardShop(x.storeType));
		if (row == null)
			throw Fail(ErrorCode.NO_GOODS, "no item goods " + idx);

		Account a = r.A;
		Tick(r);
		int count = Math.Max(1, row.count);
		int result;
		switch (idx)
		{
		case ProtocolValue.STORE_SLOT:
			// The limit is exchange_limit_num purchases, or the MAX_CARD_SLOT cap for a row without one.
			if (row.limit > 0 ? a.slotBuy >= row.limit : a.slotMax + count > r.D.L.MAX_CARD_SLOT)
				throw Fail(ErrorCode.BUY_LIMIT, "slot purchases " + a.slotBuy);
			Spend(r, row.billType, row.price);
			a.slotMax += count;
			a.slotBuy++;
			result = a.slotMax;
			break;
		case ProtocolValue.STORE_DECK:
			if ((row.limit > 0 && a.deckBuy >= row.limit) || a.decks.Count + count > r.D.L.MAX_DECK_COUNT)
				throw Fail(ErrorCode.BUY_LIMIT, "deck purchases " + a.deckBuy);
			Spend(r, row.billType, row.price);
			for (int i = 0; i < count; ++i)
				r.S.NewDeck(a).pending = true;
			a.deckBuy++;
			result = a.decks.Count;
			break;
		case ProtocolValue.STORE_STAMINA:
			Spend(r, row.billType, row.price);
			a.stamina += r.D.StaminaMax(a.level);
			a.staminaTick = r.Now;
			result = a.stamina;
			break;
		case ProtocolValue.STORE_TICKET:
			Spend(r, row.billType, row.price);
			a.ticket += count;
			result = a.ticket;
			break;
		default:
			throw Fail(ErrorCode.NO_GOODS, "goods " + idx + " is no item");
		}

		JsonData res = r.Ok();
		res["result"] = result;
		res["cash_point"] = (int)a.wm;
		return res;
	}

	static bool _FreePullOpen(Request r, string bill)
	{
		DateTime last = bill == "SP" ? r.A.spFreeGacha : r.A.wmFreeGacha;
		return last.Date != r.Now.Date;
	}

	/// <summary>
	/// Buys cards by goods id (ReqCardStore idx): a booster draws `count` cards (Gacha_Data /
	/// GachaLineUp_Data), a starter pack gives its Starterpack_Data cards (starter_id = the row's
	/// itemID). When a free booster row shares the goods id it is used while today's free pull is
	/// open. A lrig already owned is not added again: it comes back as the owned card and its sell
	/// price (at least 500) is paid in ENA, and `ena` carries the new ENA total.
	/// </summary>
	static JsonData CardStore(Request r)
	{
		int idx = r.Int("idx", -1);
		List<StoreRow> rows = r.D.StoreRows().FindAll(x => x.goodsId == idx && _IsCardShop(x.storeType));
		if (rows.Count == 0)
			throw Fail(ErrorCode.NO_GOODS, "no card goods " + idx);
		StoreRow free = rows.Find(x => x.storeType == ProtocolValue.SHOP_FREE_BOOSTER);
		StoreRow paid = rows.Find(x => x.storeType != ProtocolValue.SHOP_FREE_BOOSTER);
		StoreRow row = free != null && (paid == null || _FreePullOpen(r, free.billType)) ? free : paid;
		if (row == free && !_FreePullOpen(r, row.billType))
			throw Fail(ErrorCode.NO_FREE_PULL, "free pull already taken today");

		List<int> ids = new List<int>();
		if (row.storeType == ProtocolValue.SHOP_STARTER)
			ids = r.D.StarterPack(row.itemId > 0 ? row.itemId : row.goodsId);
		else
			for (int i = 0; i < Math.Max(1, row.count); ++i)
				ids.Add(r.D.DrawBooster(row.billType));
		ids.RemoveAll(id => !GameData.IsCardKind(GameData.KindOf(id)));

		Account a = r.A;
		HashSet<int> owned = new HashSet<int>(a.cards.Values.Select(c => c.idx));
		int fresh = ids.Count(id => GameData.KindOf(id) != ProtocolValue.KIND_LRIG || !owned.Contains(id));
		if (a.cards.Count + fresh > a.slotMax)
			throw Fail(ErrorCode.SLOT_FULL, "binder " + a.cards.Count + " + " + fresh + " > " + a.slotMax);
		Spend(r, row.billType, row.price);
		if (row.storeType == ProtocolValue.SHOP_FREE_BOOSTER)
		{
			if (row.billType == "SP")
				a.spFreeGacha = r.Now;
			else
				a.wmFreeGacha = r.Now;
		}

		JsonData list = Json.Arr();
		bool dup = false;
		foreach (int id in ids)
		{
			Card c;
			if (GameData.KindOf(id) == ProtocolValue.KIND_LRIG && owned.Contains(id))
			{
				c = a.cards.Values.First(x => x.idx == id);
				a.ena += Math.Max(500, r.D.Card(id).sell);
				dup = true;
			}
			else
			{
				c = NewCard(r, id);
				owned.Add(id);
			}
			list.Add(StoreJson(r, c));
		}

		JsonData res = r.Ok();
		res["remain_cash"] = (int)a.GetCurrency(row.billType);
		res["card"] = list;
		res["ena"] = dup ? (int)a.ena : 0;
		return res;
	}

	/// <summary>
	/// The tutorial's one-card WM booster draw; it has no account yet, so nothing is stored (the
	/// card comes back in start_login's gacha_card_idx).
	/// </summary>
	static JsonData StartGacha(Request r)
	{
		int id = r.D.DrawBooster("WM");
		CardDef d = r.D.Card(id);

		JsonData res = r.Ok();
		res["card_idx"] = id;
		res["card_skill"] = d.kind == ProtocolValue.KIND_LRIG || d.kind == ProtocolValue.KIND_SIGN ? d.skill : 0;
		return res;
	}

	/// <summary>
	/// Medal purchase check by age (PlayerPrefs User_Age): 20 and over (or AGE.ADULT, 1) without a
	/// limit, 16 to 19 up to 10000 a month, younger or unknown up to 5000. state 1 allows it.
	/// </summary>
	static JsonData StoreChk(Request r)
	{
		long price = r.Long("price");
		int age = r.Int("age");
		Account a = r.A;
		int month = r.Now.Year * 12 + r.Now.Month;
		if (a.monthSpentMonth != month)
		{
			a.monthSpentMonth = month;
			a.monthSpent = 0;
		}
		long limit = age >= 20 || age == 1 ? long.MaxValue : (age >= 16 ? 10000 : 5000);
		bool ok = price > 0 && a.monthSpent + price <= limit;
		if (ok)
			a.lastCheckedPrice = price;

		JsonData res = r.Ok();
		res["state"] = ok ? 1 : 0;
		res["price"] = price;
		return res;
	}

	/// <summary>
	/// Credits a medal purchase after billing: Medal_Data wm_amount + bonus of the receipt's
	/// productId, else of the price last allowed by store_chk.
	/// </summary>
	static JsonData Store(Request r)
	{
		string productId = null;
		try
		{
			JsonData receipt = JsonMapper.ToObject(r.Str("receipt_data"));
			productId = Json.Str(receipt, "productId", null);
		}
		catch (Exception)
		{
		}
		Account a = r.A;
		if (a.lastCheckedPrice <= 0 && string.IsNullOrEmpty(productId))
			throw Fail(ErrorCode.BAD_REQUEST, "no store_chk before store");
		int done = r.D.MedalAmount(a.lastCheckedPrice, productId);
		a.wm += done;
		a.monthSpent += a.lastCheckedPrice;
		a.lastCheckedPrice = 0;

		JsonData res = r.Ok();
		res["done"] = done;
		return res;
	}

	/// <summary>
	/// The free daily pulls, WM (gacha_kind 1) and SP (2), open today.
	/// </summary>
	static JsonData GachaFreeInfo(Request r)
	{
		JsonData list = Json.Arr();
		int[] kinds = { ProtocolValue.EVENT_GACHA_FREE_WM, ProtocolValue.EVENT_GACHA_FREE_SP };
		foreach (int kind in kinds)
		{
			JsonData j = Json.Obj();
			j["gacha_kind"] = kind;
			j["gacha_start"] = Json.Date(r.Now.Date);
			j["gacha_end"] = Json.Date(r.Now.Date.AddDays(1).AddSeconds(-1));
			j["price_kind"] = kind == ProtocolValue.EVENT_GACHA_FREE_WM ? 1 : 0;
			j["price"] = 0;
			j["daily_limit"] = 1;
			list.Add(j);
		}

		JsonData res = r.Ok();
		res["gacha_event"] = list;
		return res;
	}

	static JsonData ItemInven(Request r)
	{
		JsonData list = Json.Arr();
		Dictionary<int, int> items = new Dictionary<int, int>(r.A.items);
		if (r.A.ticket > 0)
			items[ItemId.TICKET] = r.A.ticket;
		foreach (var it in items.OrderBy(x => x.Key))
		{
			JsonData j = Json.Obj();
			j["item_idx"] = it.Key;
			j["item_cnt"] = it.Value;
			list.Add(j);
		}

		JsonData res = r.Ok();
		res["item"] = list;
		return res;
	}
}
