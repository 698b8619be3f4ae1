// Stand-in for the game server: the handler table and the rules the handlers share (stamina, levels, currencies, rewards, the card reply shapes).
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// One request being handled: its body, the caller's account (when the command needs a session)
/// and everything a handler computes with.
/// </summary>
public sealed class Request
{
	public string Cmd;
	public JsonData Body;
	public Account A;
	public State S;
	public GameData D;
	public Settings Config;
	public DateTime Now;

	public int Int(string key, int def = 0) { return Json.Int(Body, key, def); }
	public long Long(string key, long def = 0) { return Json.Long(Body, key, def); }
	public string Str(string key, string def = "") { return Json.Str(Body, key, def) ?? def; }
	public List<JsonData> List(string key) { return Json.List(Body, key); }

	/// <summary>
	/// A success reply: the request's cmd and code 0.
	/// </summary>
	public JsonData Ok()
	{
		JsonData r = Json.Obj();
		r["code"] = 0;
		r["cmd"] = Cmd;
		return r;
	}
}

public delegate JsonData Handler(Request r);

public static partial class Handlers
{
	public sealed class Entry
	{
		public Handler fn;
		/// <summary>
		/// Needs uid + login_key of a logged-in account.
		/// </summary>
		public bool session;
	}

	public static readonly Dictionary<string, Entry> Table = new Dictionary<string, Entry>();

	static Handlers()
	{
		RegisterAccount();
		RegisterCards();
		RegisterDecks();
		RegisterShop();
		RegisterBattle();
		RegisterSocial();
	}

	static void Add(string cmd, bool session, Handler fn)
	{
		Table[cmd] = new Entry { fn = fn, session = session };
	}

	static GameError Fail(int code, string message)
	{
		return new GameError(code, message);
	}

	#region time, stamina, levels
	/// <summary>
	/// Brings time-based state up to now: stamina regained since the last tick and the daily
	/// dungeon flags of a new day.
	/// </summary>
	public static void Tick(Request r)
	{
		Account a = r.A;
		int max = r.D.StaminaMax(a.level);
		double period = Math.Max(1, r.D.L.STAMINA_RECHARGE_TIME);
		if (a.stamina >= max)
		{
			a.staminaTick = r.Now;
		}
		else
		{
			int ticks = (int)((r.Now - a.staminaTick).TotalSeconds / period);
			if (ticks > 0)
			{
				a.stamina = Math.Min(max, a.stamina + ticks);
				a.staminaTick = a.stamina >= max ? r.Now : a.staminaTick.AddSeconds(ticks * period);
			}
		}

		if (a.dailyDate != r.Now.Date)
		{
			a.dailyDate = r.Now.Date;
			for (int i = 0; i < a.dailyCleared.Length; ++i)
				a.dailyCleared[i] = false;
		}
	}

	/// <summary>
	/// Seconds until the next stamina point (a full period when stamina is full).
	/// </summary>
	public static int StaminaRemain(Request r)
	{
		double period = Math.Max(1, r.D.L.STAMINA_RECHARGE_TIME);
		if (r.A.stamina >= r.D.StaminaMax(r.A.level))
			return (int)period;
		return Math.Max(1, (int)Math.Ceiling(period - (r.Now - r.A.staminaTick).TotalSeconds));
	}

	/// <summary>
	/// Adds account exp; each level reached refills stamina to the new maximum (as
	/// MyInstanceData.LevelUp does). Returns the levels gained.
	/// </summary>
	public static int AddUserExp(Request r, long gain)
	{
		Account a = r.A;
		a.exp += Math.Max(0, gain);
		int gained = 0;
		while (a.level < r.D.L.ACCOUNT_MAX_LV && a.exp >= r.D.NeedExp("USER", a.level + 1))
		{
			a.level++;
			gained++;
		}
		if (gained > 0)
		{
			a.stamina = Math.Max(a.stamina, r.D.StaminaMax(a.level));
			a.staminaTick = r.Now;
		}
		return gained;
	}
	#endregion

	#region currencies and rewards
	static int _ShortCode(string bill)
	{
		switch (bill)
		{
		case "SP":		return ErrorCode.NO_SP;
		case "WM":		return ErrorCode.NO_WM;
		case "ENA":		return ErrorCode.NO_ENA;
		case "TICKET":	return ErrorCode.NO_TICKET;
		case "STAMINA":	return ErrorCode.NO_STAMINA;
		}
		return ErrorCode.BAD_REQUEST;
	}

	/// <summary>
	/// Takes price of a currency (bill_type name: SP, WM, ENA, TICKET, STAMINA) or fails with its
	/// shortage code.
	/// </summary>
	public static void Spend(Request r, string bill, long price)
	{
		Account a = r.A;
		if (price <= 0)
			return;
		if (a.GetCurrency(bill) < price)
			throw Fail(_ShortCode(bill), bill + " " + a.GetCurrency(bill) + " < " + price);
		switch (bill)
		{
		case "SP":		a.sp -= price;				break;
		case "WM":		a.wm -= price;				break;
		case "ENA":		a.ena -= price;				break;
		case "TICKET":	a.ticket -= (int)price;		break;
		case "STAMINA":	a.stamina -= (int)price;	break;
		}
	}

	public static void SpendItem(Request r, int item, int count)
	{
		if (item <= 0 || count <= 0)
			return;
		if (r.A.ItemCount(item) < count)
			throw Fail(ErrorCode.NO_ITEM, "item " + item + " " + r.A.ItemCount(item) + " < " + count);
		r.A.AddItem(item, -count);
	}

	/// <summary>
	/// Sends a reward to the mailbox, which is how the client receives every server reward. A
	/// HOPLER reward is the card named by its main param.
	/// </summary>
	public static void Reward(Request r, Account to, string from, int item, int amount, int mainParam)
	{
		if (item <= 0)
			return;
		if (item == ItemId.HOPLER && mainParam > 0)
			item = mainParam;
		if (GameData.IsCardKind(GameData.KindOf(item)))
		{
			for (int i = 0; i < Math.Max(1, amount); ++i)
				r.S.SendMail(to, from, item, 1);
			return;
		}
		r.S.SendMail(to, from, item, Math.Max(1, amount));
	}

	public static void RewardRow(Request r, Account to, string from, RewardRow row)
	{
		foreach (int[] it in row.items)
			Reward(r, to, from, it[0], it[1], it[2]);
	}

	/// <summary>
	/// The effect of taking an item mail, the same one MyInstanceData._TakeMailItem applies on the
	/// client: ticket, slots, a deck, SP, ENA, account exp, WM, else the item itself.
	/// </summary>
	public static void TakeItem(Request r, int item, int count)
	{
		Account a = r.A;
		switch (item)
		{
		case ItemId.TICKET:			a.ticket += count;		break;
		case ItemId.SLOT_EXTEND_1:
		case ItemId.SLOT_EXTEND_2:
			int amount = 5;
			JsonData row = r.D.T.Find("Item", null, "item_id", item);
			if (row != null)
				amount = Json.Int(row, "amount", amount);
			a.slotMax += amount;
			break;
		case ItemId.DECK_EXTEND:	r.S.NewDeck(a).pending = true;	break;
		case ItemId.SP:				a.sp += count;			break;
		case ItemId.ENA:			a.ena += count;			break;
		case ItemId.USER_EXP:		a.exp += count;			break;
		case ItemId.WM:				a.wm += count;			break;
		case ItemId.NOTHING:								break;
		default:					a.AddItem(item, count);	break;
		}
	}

	/// <summary>
	/// Cards for the binder, or for the mailbox once it is full; returns the ones in the binder.
	/// overflow collects the ids mailed.
	/// </summary>
	public static List<Card> GiveCards(Request r, IEnumerable<int> ids, string from, List<int> overflow)
	{
		List<Card> given = new List<Card>();
		foreach (int id in ids)
		{
			if (id <= 0)
				continue;
			if (r.A.cards.Count >= r.A.slotMax)
			{
				r.S.SendMail(r.A, from, id, 1);
				if (overflow != null)
					overflow.Add(id);
				continue;
			}
			given.Add(NewCard(r, id));
		}
		return given;
	}

	/// <summary>
	/// A new level 1 card with the card's own skill.
	/// </summary>
	public static Card NewCard(Request r, int id)
	{
		CardDef d = r.D.Card(id);
		return r.S.NewCard(r.A, id, d.kind == ProtocolValue.KIND_LRIG || d.kind == ProtocolValue.KIND_SIGN ? d.skill : 0, 1, r.Now);
	}
	#endregion

	#region cards
	public static Card OwnedCard(Request r, long uidx, int kind)
	{
		Card c;
		if (!r.A.cards.TryGetValue(uidx, out c))
			throw Fail(ErrorCode.NO_CARD, "no card " + uidx);
		if (kind != 0 && GameData.KindOf(c.idx) != kind)
			throw Fail(ErrorCode.NO_CARD, "card " + uidx + " is not of kind " + kind);
		return c;
	}

	public static int MaxLevel(Request r, Card c)
	{
		return r.D.MaxLevel(c.idx, c.rebirth);
	}

	/// <summary>
	/// Exp at which the card reaches its next level (0 for arts and spells, which level by upgrade).
	/// </summary>
	public static long NextExp(Request r, Card c)
	{
		int kind = GameData.KindOf(c.idx);
		if (kind != ProtocolValue.KIND_LRIG && kind != ProtocolValue.KIND_SIGN)
			return 0;
		return r.D.NeedExp(r.D.ExpSheet(c.idx), Math.Min(c.lv + 1, MaxLevel(r, c)));
	}

	/// <summary>
	/// Adds exp to a lrig or signi and raises its level up to the cap; exp past the cap is dropped.
	/// </summary>
	public static void AddCardExp(Request r, Card c, long gain)
	{
		int max = MaxLevel(r, c);
		string sheet = r.D.ExpSheet(c.idx);
		long capExp = r.D.NeedExp(sheet, max);
		c.exp = (int)Math.Min(capExp, c.exp + Math.Max(0, gain));
		while (c.lv < max && c.exp >= r.D.NeedExp(sheet, c.lv + 1))
			c.lv++;
	}

	public const int SKILL_MAX_LV = 10;

	public static JsonData InvenJson(Request r, Card c)
	{
		CardDef d = r.D.Card(c.idx);
		JsonData j = Json.Obj();
		j["c_uidx"] = c.uidx;
		j["c_idx"] = c.idx;
		j["c_kind"] = d.kind;
		j["c_max_lv"] = MaxLevel(r, c);
		j["c_lv"] = c.lv;
		j["c_exp"] = c.exp;
		j["c_max_exp"] = (int)NextExp(r, c);
		j["c_skl_lv"] = c.skillLv;
		j["c_skl_kind"] = c.skill;
		j["c_skl_max_lv"] = SKILL_MAX_LV;
		j["c_limit_cnt"] = c.rebirth;
		j["c_evolve_cnt"] = GameData.EvolveCount(c.idx);
		j["c_rarity"] = d.rarity;
		j["c_lock"] = c.locked ? 1 : 0;
		return j;
	}

	public static JsonData StoreJson(Request r, Card c)
	{
		CardDef d = r.D.Card(c.idx);
		JsonData j = Json.Obj();
		j["c_uidx"] = c.uidx;
		j["c_idx"] = c.idx;
		j["c_kind"] = d.kind;
		j["c_max_lv"] = MaxLevel(r, c);
		j["c_lv"] = c.lv;
		j["c_exp"] = c.exp;
		j["limit_cnt"] = c.rebirth;
		j["evolve_cnt"] = GameData.EvolveCount(c.idx);
		j["c_skl_lv"] = c.skillLv;
		j["c_skl_max_lv"] = SKILL_MAX_LV;
		j["c_exp_max"] = (int)NextExp(r, c);
		j["c_rarity"] = d.rarity;
		j["c_skl_kind"] = c.skill;
		return j;
	}

	/// <summary>
	/// The get_card shape of end_dunjeon and tac_result.
	/// </summary>
	public static JsonData GetJson(Request r, Card c)
	{
		CardDef d = r.D.Card(c.idx);
		JsonData j = Json.Obj();
		j["card_idx"] = c.idx;
		j["card_max_lv"] = MaxLevel(r, c);
		j["card_lv"] = c.lv;
		j["card_exp"] = c.exp;
		j["limit_cnt"] = c.rebirth;
		j["evolve_cnt"] = GameData.EvolveCount(c.idx);
		j["card_skl_lv"] = c.skillLv;
		j["card_skl_max_lv"] = SKILL_MAX_LV;
		j["card_rarity"] = d.rarity;
		j["card_uidx"] = c.uidx;
		j["card_skl_kind"] = c.skill;
		j["card_exp_max"] = (int)NextExp(r, c);
		return j;
	}

	/// <summary>
	/// The card_list shape of message_box and set_lrig.
	/// </summary>
	public static JsonData ListJson(Request r, Card c)
	{
		JsonData j = Json.Obj();
		j["card_uidx"] = c.uidx;
		j["card_idx"] = c.idx;
		j["card_max_lv"] = MaxLevel(r, c);
		j["card_max_exp"] = (int)NextExp(r, c);
		j["card_kind"] = GameData.KindOf(c.idx);
		j["card_lv"] = c.lv;
		j["card_skl_kind"] = c.skill;
		j["card_skl_lv"] = c.skillLv;
		j["card_exp"] = c.exp;
		return j;
	}
	#endregion
}
