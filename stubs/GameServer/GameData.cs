// Stand-in for the game server: the game data it computes with, read from the client's table files when they exist (else a small built-in set), and the growth rules on top of it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;

/// <summary>
/// The client's table files: JSON of an X_Data class, `{"sheets":[{"name":..,"list":[rows]}]}`.
/// Every *.json under the folder (and its subfolders) of that shape is a table, named after the
/// file with a trailing "_Data" dropped ("CardUnit_Data.json" and "CardUnit.json" are both
/// CardUnit). Names are matched ignoring case.
/// </summary>
public sealed class Tables
{
	readonly Dictionary<string, JsonData> m_tables = new Dictionary<string, JsonData>(StringComparer.OrdinalIgnoreCase);

	public string Folder { get; private set; }
	public int Count { get { return m_tables.Count; } }
	public IEnumerable<string> Names { get { return m_tables.Keys; } }

	public static Tables Load(string folder)
	{
		Tables t = new Tables();
		t.Folder = folder;
		if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
			return t;

		foreach (string path in Directory.GetFiles(folder, "*.json", SearchOption.AllDirectories))
		{
			string name = Path.GetFileNameWithoutExtension(path);
			if (name.EndsWith("_Data", StringComparison.OrdinalIgnoreCase))
				name = name.Substring(0, name.Length - "_Data".Length);
			try
			{
				JsonData root = JsonMapper.ToObject(File.ReadAllText(path));
				if (!Json.Has(root, "sheets") || !root["sheets"].IsArray)
					continue;
				t.m_tables[name] = root;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("[data] skipped " + path + ": " + e.Message);
			}
		}
		return t;
	}

	public bool Has(string table)
	{
		return m_tables.ContainsKey(table);
	}

	public List<string> SheetNames(string table)
	{
		List<string> names = new List<string>();
		JsonData root;
		if (!m_tables.TryGetValue(table, out root))
			return names;
		JsonData sheets = root["sheets"];
		for (int i = 0; i < sheets.Count; ++i)
			names.Add(Json.Str(sheets[i], "name", string.Empty));
		return names;
	}

	/// <summary>
	/// Rows of the named sheet, or of the first sheet when sheet is null; empty when absent.
	/// </summary>
	public List<JsonData> Rows(string table, string sheet)
	{
		List<JsonData> rows = new List<JsonData>();
		JsonData root;
		if (!m_tables.TryGetValue(table, out root))
			return rows;
		JsonData sheets = root["sheets"];
		for (int i = 0; i < sheets.Count; ++i)
		{
			if (sheet != null && !string.Equals(Json.Str(sheets[i], "name", string.Empty), sheet, StringComparison.Ordinal))
				continue;
			foreach (JsonData row in Json.List(sheets[i], "list"))
				rows.Add(row);
			break;
		}
		return rows;
	}

	/// <summary>
	/// Rows of every sheet.
	/// </summary>
	public List<JsonData> AllRows(string table)
	{
		List<JsonData> rows = new List<JsonData>();
		foreach (string sheet in SheetNames(table))
			rows.AddRange(Rows(table, sheet));
		return rows;
	}

	public JsonData Find(string table, string sheet, string key, long value)
	{
		foreach (JsonData row in Rows(table, sheet))
		{
			if (Json.Long(row, key, long.MinValue) == value)
				return row;
		}
		return null;
	}
}

/// <summary>
/// What the server needs to know about a card id.
/// </summary>
public sealed class CardDef
{
	public int id;
	public int kind;			// 11 lrig, 12 signi, 13 arts, 14 spell
	public int rarity;			// RARITY 0..4
	public string elemental = "WHITE";
	public int skill;
	public int sell;
	public int expMin;
	public int expMax;
	public string name = string.Empty;
}

public sealed class StoreRow
{
	public int storeId;
	public string name = string.Empty;
	public int itemId;
	public string billType = "WM";
	public int price;
	public int storeType;
	public int goodsId;
	public int count;
	public int limit;
	public int cpGoodsId = -1;
}

public sealed class StageDef
{
	public int id;
	public int cost;
	public int diff;
	public int ai;
	public int rewardExp;
	public int rewardEna;
	public int rewardGold;
	public string name = string.Empty;
	public List<KeyValuePair<int, double>> cards = new List<KeyValuePair<int, double>>();
	public List<int[]> items = new List<int[]>();		// { item id, amount }, rate in itemRates
	public List<double> itemRates = new List<double>();
}

public sealed class RewardRow
{
	public int pt;
	public List<int[]> items = new List<int[]>();		// { item id, amount, main param }
}

public sealed class StrengthenRow
{
	public int reqItem;
	public int amount;
	public int rate = 100;
	public int costSp;
}

/// <summary>
/// Game data with the built-in fallbacks. The built-in set, used for a table that has no file:
/// lrigs 1100001-1100005 (evolving by +10000 up to 1130001-1130005, rarity 0..3), signi
/// 1200001-1200020 (four of each rarity 0..4), arts 1300001-1300005, spells 1400001-1400005, lrig
/// skills 1700001+, signi skill 1600001; boosters draw rarity 0..4 with weights 60/25/10/4/1.
/// </summary>
public sealed class GameData
{
	public readonly Tables T;
	public readonly Limits L;
	public readonly Random Rnd;

	readonly Dictionary<int, CardDef> m_cards = new Dictionary<int, CardDef>();
	public readonly List<int> BaseLrigs = new List<int>();
	public readonly List<int> Signi = new List<int>();
	public readonly List<int> Arts = new List<int>();
	public readonly List<int> Spells = new List<int>();

	static readonly string[] s_rarityNames = { "NORMAL", "MAGIC", "RARE", "UNIQUE", "LEGEND" };
	static readonly string[] s_elementals = { "WHITE", "RED", "BLUE", "GREEN", "BLACK" };

	/// <summary>
	/// Signi in a starter deck; the rest of DECK_MAX_CARD are spells.
	/// </summary>
	public int DECK_SIGNI_COUNT { get { return Math.Max(0, L.DECK_MAX_CARD - 4); } }

	public GameData(Tables tables, Limits limits, Random rnd)
	{
		T = tables;
		L = limits;
		Rnd = rnd;
		_LoadCards();
	}

	public static int KindOf(int cardId)
	{
		if (cardId == ProtocolValue.KIND_NOTICE)
			return ProtocolValue.KIND_NOTICE;
		return cardId / 100000;
	}

	public static bool IsCardKind(int kind)
	{
		return kind >= ProtocolValue.KIND_LRIG && kind <= ProtocolValue.KIND_SPELL;
	}

	public static int StageType(int stageId)
	{
		return stageId / 100000;
	}

	/// <summary>
	/// The thousands digit of a stage id (UIUtil.GetStaDiff).
	/// </summary>
	public static int StageDiff(int stageId)
	{
		return (stageId % 10000) / 1000;
	}

	#region cards
	void _LoadCards()
	{
		if (T.Has("CardUnit") || T.Has("CardSpell"))
		{
			foreach (JsonData row in T.AllRows("CardUnit"))
				_AddCardRow(row);
			foreach (JsonData row in T.AllRows("CardSpell"))
				_AddCardRow(row);
		}
		else
		{
			for (int evo = 0; evo < 4; ++evo)
			{
				for (int i = 1; i <= 5; ++i)
				{
					int id = 1100000 + evo * 10000 + i;
					_AddCard(new CardDef { id = id, kind = 11, rarity = evo, elemental = s_elementals[(i - 1) % 5], skill = 1700000 + evo * 10 + i, sell = 100 * (evo + 1), name = "Lrig" + id });
				}
			}
			for (int i = 1; i <= 20; ++i)
			{
				int id = 1200000 + i;
				int rarity = (i - 1) / 4;
				_AddCard(new CardDef { id = id, kind = 12, rarity = rarity, elemental = s_elementals[(i - 1) % 5], skill = 1600001, sell = 50 * (rarity + 1), expMin = 100 * (rarity + 1), expMax = 500 * (rarity + 1), name = "Signi" + id });
			}
			for (int i = 1; i <= 5; ++i)
			{
				_AddCard(new CardDef { id = 1300000 + i, kind = 13, rarity = i - 1, elemental = s_elementals[(i - 1) % 5], sell = 50 * i, name = "Arts" + (1300000 + i) });
				_AddCard(new CardDef { id = 1400000 + i, kind = 14, rarity = i - 1, elemental = s_elementals[(i - 1) % 5], sell = 50 * i, name = "Spell" + (1400000 + i) });
			}
		}

		foreach (CardDef d in m_cards.Values.OrderBy(c => c.id))
		{
			switch (d.kind)
			{
			case ProtocolValue.KIND_LRIG:
				// A base lrig is one with no form 10000 below it.
				if (!m_cards.ContainsKey(d.id - 10000))
					BaseLrigs.Add(d.id);
				break;
			case ProtocolValue.KIND_SIGN:	Signi.Add(d.id);	break;
			case ProtocolValue.KIND_ARTS:	Arts.Add(d.id);		break;
			case ProtocolValue.KIND_SPELL:	Spells.Add(d.id);	break;
			}
		}
	}

	void _AddCardRow(JsonData row)
	{
		int id = Json.Int(row, "card_id", 0);
		if (id <= 0 || Json.Int(row, "cost", 0) == 999)
			return;
		int kind = KindOf(id);
		if (!IsCardKind(kind))
			return;
		_AddCard(new CardDef {
			id = id,
			kind = kind,
			rarity = Math.Max(0, Math.Min(4, Json.Int(row, "rarity", 0))),
			elemental = Json.Str(row, "elemetal", "WHITE").ToUpperInvariant(),
			skill = Json.Int(row, "skill_id", 0),
			sell = Json.Int(row, "sell", 0),
			expMin = Json.Int(row, "exp_min", 0),
			expMax = Json.Int(row, "exp_max", 0),
			name = Json.Str(row, "name", Json.Str(row, "name_jp", string.Empty)),
		});
	}

	void _AddCard(CardDef d)
	{
		m_cards[d.id] = d;
	}

	public bool IsKnownCard(int id)
	{
		return m_cards.ContainsKey(id);
	}

	/// <summary>
	/// An id missing from the data still gets a definition (rarity 0) so that what the client sends
	/// is never lost.
	/// </summary>
	public CardDef Card(int id)
	{
		CardDef d;
		if (m_cards.TryGetValue(id, out d))
			return d;
		return new CardDef { id = id, kind = KindOf(id), name = id.ToString() };
	}

	/// <summary>
	/// Lrig evolutions done so far: the ten-thousands digit (1120001 gives 2).
	/// </summary>
	public static int EvolveCount(int id)
	{
		return KindOf(id) == ProtocolValue.KIND_LRIG ? (id / 10000) % 10 : 0;
	}

	public string RarityName(int rarity)
	{
		return s_rarityNames[Math.Max(0, Math.Min(4, rarity))];
	}
	#endregion

	#region levels
	/// <summary>
	/// The level cap: MaxLevel_Data LrigMaxLv / SignMaxLv_{rebirth} / ArtSpellMaxLv by rarity.
	/// </summary>
	public int MaxLevel(int cardId, int rebirth)
	{
		CardDef d = Card(cardId);
		string sheet;
		int fallback;
		int[] lrig = { 20, 30, 40, 50, 60 };
		int[] spell = { 5, 5, 10, 10, 15 };
		switch (d.kind)
		{
		case ProtocolValue.KIND_LRIG:
			sheet = "LrigMaxLv";
			fallback = lrig[d.rarity];
			break;
		case ProtocolValue.KIND_SIGN:
			int limit = Math.Min(rebirth, L.MAX_REBIRTH);
			sheet = "SignMaxLv_" + limit;
			fallback = lrig[d.rarity] + 5 * limit;
			break;
		default:
			sheet = "ArtSpellMaxLv";
			fallback = spell[d.rarity];
			break;
		}
		JsonData row = T.Find("MaxLevel", sheet, "rarity", d.rarity);
		return row != null ? Math.Max(1, Json.Int(row, "maxLv", fallback)) : fallback;
	}

	/// <summary>
	/// Cumulative exp at which level is reached (Exp_Data needexp of that level; level 1 is 0).
	/// sheet: "USER", "LRIG" or "SIGN_<rarity name>".
	/// </summary>
	public long NeedExp(string sheet, int level)
	{
		if (level <= 1)
			return 0;
		JsonData row = T.Find("Exp", sheet, "Level", level);
		if (row != null)
			return Json.Long(row, "needexp", 0);
		long n = level - 1;
		switch (sheet)
		{
		case "USER":	return 20 * n * (n + 1) / 2;
		case "LRIG":	return 100 * n * (n + 1) / 2;
		default:		return 50 * n * (n + 1) / 2;
		}
	}

	public string ExpSheet(int cardId)
	{
		CardDef d = Card(cardId);
		return d.kind == ProtocolValue.KIND_LRIG ? "LRIG" : "SIGN_" + RarityName(d.rarity);
	}

	public int StaminaMax(int userLevel)
	{
		int max = 30 + (userLevel - 1);
		JsonData row = T.Find("Exp", "USER", "Level", userLevel);
		if (row != null && Json.Int(row, "inc_stamina_max", 0) > 0)
		{
			max = 30;
			for (int lv = 2; lv <= userLevel; ++lv)
			{
				JsonData r = T.Find("Exp", "USER", "Level", lv);
				max += r != null ? Json.Int(r, "inc_stamina_max", 0) : 0;
			}
		}
		return Math.Min(max, 999);
	}

	/// <summary>
	/// Exp a signi material gives (UIUtil.CalcSigniExp): exp_min at level 1 to exp_max at the
	/// SignMaxLv_4 cap, times 1.2 when its element is the main card's.
	/// </summary>
	public int SigniExp(string mainElemental, int materialId, int materialLevel)
	{
		CardDef d = Card(materialId);
		int min = d.expMin > 0 ? d.expMin : 100;
		int max = d.expMax > 0 ? d.expMax : 300;
		JsonData row = T.Find("MaxLevel", "SignMaxLv_4", "rarity", d.rarity);
		int cap = row != null ? Json.Int(row, "maxLv", 60) : 60;
		float t = cap > 1 ? Math.Max(0f, Math.Min(1f, (float)(materialLevel - 1) / (cap - 1))) : 0f;
		float exp = min + (max - min) * t;
		if (string.Equals(d.elemental, mainElemental, StringComparison.OrdinalIgnoreCase))
			exp *= 1.2f;
		return (int)exp;
	}

	/// <summary>
	/// SP per material for a signi upgrade (UIUtil.CalcSigniUpPrice: CostSign_Data by level).
	/// </summary>
	public int SigniUpPrice(int rarity, int level)
	{
		JsonData row = T.Find("CostSign", null, "Level", level);
		if (row == null)
			return 100 * (rarity + 1) + 10 * level;
		string[] cols = { "cost_N", "cost_M", "cost_R", "cost_U", "cost_L" };
		return Json.Int(row, cols[Math.Max(0, Math.Min(4, rarity))], 0);
	}

	/// <summary>
	/// Strengthen_Data row (sheets E_Lrig, E_Sign, S_Arts, S_Spell); null when the table has no such
	/// row, a free certain upgrade when the table is absent.
	/// </summary>
	public StrengthenRow Strengthen(string sheet, int id, int fallbackCost)
	{
		if (!T.Has("Strengthen"))
			return new StrengthenRow { costSp = fallbackCost };
		JsonData row = T.Find("Strengthen", sheet, "id", id);
		if (row == null)
			return null;
		return new StrengthenRow {
			reqItem = Json.Int(row, "req_item", 0),
			amount = Json.Int(row, "amount", 0),
			rate = Json.Int(row, "rate", 100),
			costSp = Json.Int(row, "cost_sp", 0),
		};
	}

	/// <summary>
	/// Whether skill is one the lrig may take when evolving from current (Skill_Data prelearn).
	/// </summary>
	public bool IsNextSkill(int current, int skill)
	{
		List<JsonData> rows = T.Rows("Skill", null);
		if (rows.Count == 0)
			return skill > 0;
		foreach (JsonData row in rows)
		{
			if (Json.Int(row, "skill_id", 0) == skill && Json.Int(row, "prelearn", 0) == current)
				return true;
		}
		return false;
	}
	#endregion

	#region shop
	public List<StoreRow> StoreRows()
	{
		List<StoreRow> rows = new List<StoreRow>();
		if (!T.Has("Store"))
		{
			rows.Add(new StoreRow { storeId = 1, name = "WM booster", billType = "WM", price = 50, storeType = 1, goodsId = 101, count = 5, cpGoodsId = 3 });
			rows.Add(new StoreRow { storeId = 2, name = "SP booster", billType = "SP", price = 1000, storeType = 1, goodsId = 102, count = 5, cpGoodsId = 4 });
			rows.Add(new StoreRow { storeId = 3, name = "Free WM booster", billType = "WM", price = 0, storeType = 6, goodsId = 103, count = 1 });
			rows.Add(new StoreRow { storeId = 4, name = "Free SP booster", billType = "SP", price = 0, storeType = 6, goodsId = 104, count = 1 });
			rows.Add(new StoreRow { storeId = 5, name = "Starter pack", billType = "WM", price = 100, storeType = 2, goodsId = 105, count = 10, itemId = 1 });
			rows.Add(new StoreRow { storeId = 10, name = "Stamina", billType = "WM", price = 5, storeType = 4, goodsId = ProtocolValue.STORE_STAMINA, count = 1 });
			rows.Add(new StoreRow { storeId = 11, name = "Card slot", billType = "WM", price = 10, storeType = 3, goodsId = ProtocolValue.STORE_SLOT, count = 5, limit = 10 });
			rows.Add(new StoreRow { storeId = 12, name = "Deck slot", billType = "WM", price = 10, storeType = 3, goodsId = ProtocolValue.STORE_DECK, count = 1, limit = 5 });
			rows.Add(new StoreRow { storeId = 13, name = "Final ticket", billType = "WM", price = 10, storeType = 4, goodsId = ProtocolValue.STORE_TICKET, count = 1 });
			return rows;
		}
		foreach (JsonData row in T.Rows("Store", null))
		{
			rows.Add(new StoreRow {
				storeId = Json.Int(row, "store_id", 0),
				name = Json.Str(row, "name", string.Empty),
				itemId = Json.Int(row, "itemID", 0),
				billType = Json.Str(row, "bill_type", "WM"),
				price = Json.Int(row, "price", 0),
				storeType = Json.Int(row, "store_type", 0),
				goodsId = Json.Int(row, "goods_id", 0),
				count = Json.Int(row, "count", 1),
				limit = Json.Int(row, "exchange_limit_num", 0),
				cpGoodsId = Json.Int(row, "cp_goods_id", -1),
			});
		}
		return rows;
	}

	/// <summary>
	/// One booster card: rarity by Gacha_Data probability among the rows of that currency, then a
	/// card of that row's GachaLineUp_Data sheet by its probability.
	/// </summary>
	public int DrawBooster(string currency)
	{
		List<JsonData> gacha = T.Rows("Gacha", null).FindAll(r => string.Equals(Json.Str(r, "currency", string.Empty), currency, StringComparison.OrdinalIgnoreCase) && Json.Double(r, "probability", 0) > 0);
		if (gacha.Count > 0)
		{
			JsonData pick = _Weighted(gacha, r => Json.Double(r, "probability", 0));
			List<JsonData> lineup = T.Rows("GachaLineUp", Json.Str(pick, "lineup", string.Empty));
			lineup = lineup.FindAll(r => Json.Double(r, "probability", 0) > 0 || !Json.Has(r, "probability"));
			if (lineup.Count > 0)
			{
				JsonData card = _Weighted(lineup, r => Json.Has(r, "probability") ? Json.Double(r, "probability", 0) : 1);
				return Json.Int(card, "id", 0);
			}
		}

		List<int> pool = new List<int>();
		pool.AddRange(Signi);
		pool.AddRange(Arts);
		pool.AddRange(Spells);
		if (pool.Count == 0)
			pool.AddRange(BaseLrigs);
		double[] weights = { 60, 25, 10, 4, 1 };
		return _Weighted(pool, id => weights[Card(id).rarity]);
	}

	/// <summary>
	/// Cards of a starter pack (Starterpack_Data rows of that starter_id, amount copies each).
	/// </summary>
	public List<int> StarterPack(int starterId)
	{
		List<int> cards = new List<int>();
		foreach (JsonData row in T.Rows("Starterpack", null))
		{
			if (Json.Int(row, "starter_id", 0) != starterId)
				continue;
			int amount = Math.Max(1, Json.Int(row, "amount", 1));
			for (int i = 0; i < amount; ++i)
				cards.Add(Json.Int(row, "card_id", 0));
		}
		if (cards.Count == 0 && !T.Has("Starterpack"))
		{
			for (int i = 0; i < 8 && i < Signi.Count; ++i)
				cards.Add(Signi[i]);
			if (Spells.Count > 0) cards.Add(Spells[0]);
			if (Arts.Count > 0) cards.Add(Arts[0]);
		}
		return cards;
	}

	/// <summary>
	/// WM bought for a price (Medal_Data wm_amount + bonus of the row with that price; else price/10).
	/// </summary>
	public int MedalAmount(long price, string productId)
	{
		foreach (JsonData row in T.Rows("Medal", null))
		{
			bool match = !string.IsNullOrEmpty(productId) ? Json.Str(row, "product_Id", null) == productId : Json.Long(row, "price", -1) == price;
			if (match)
				return Json.Int(row, "wm_amount", 0) + Json.Int(row, "bonus", 0);
		}
		return (int)Math.Max(1, price / 10);
	}
	#endregion

	#region battles
	public StageDef Stage(int stageId)
	{
		int type = StageType(stageId);
		int diff = StageDiff(stageId);
		JsonData row = T.Find(type == ProtocolValue.STAGE_TIMEATTACK ? "TAC_Stages" : "Stages", null, "stage_id", stageId);
		if (row == null && type == ProtocolValue.STAGE_TIMEATTACK)
			row = T.Find("Stages", null, "stage_id", stageId);
		StageDef s = new StageDef { id = stageId, diff = diff };
		if (row == null)
		{
			s.cost = type == ProtocolValue.STAGE_DAILY ? 10 : 5 + 5 * diff;
			s.rewardExp = 20 * (diff + 1);
			s.rewardEna = 50 * (diff + 1);
			s.rewardGold = 100 * (diff + 1);
			return s;
		}
		s.cost = Json.Int(row, "cost", 0);
		s.ai = Json.Int(row, "AI", 0);
		s.rewardExp = Json.Int(row, "reward_exp", 0);
		s.rewardEna = Json.Int(row, "reward_ena", 0);
		s.rewardGold = Json.Int(row, "reward_gold", 0);
		s.name = Json.Str(row, "name", string.Empty);
		for (int i = 1; i <= 8; ++i)
		{
			int card = Json.Int(row, "reward_card" + i, 0);
			if (card > 0)
				s.cards.Add(new KeyValuePair<int, double>(card, _Rate(Json.Double(row, "reward_rate_card" + i, 0))));
			int item = Json.Int(row, "reward_item" + i, 0);
			if (item > 0)
			{
				s.items.Add(new int[] { item, Math.Max(1, Json.Int(row, "reward_item_amount" + i, 1)) });
				s.itemRates.Add(_Rate(Json.Double(row, "reward_item_rate" + i, 0)));
			}
		}
		return s;
	}

	/// <summary>
	/// A rate above 1 is a percentage.
	/// </summary>
	static double _Rate(double rate)
	{
		return rate > 1 ? rate / 100.0 : rate;
	}

	/// <summary>
	/// The AI deck of a stage: AIDecks_Data sheet named after the stage's AI column or the stage id
	/// (rows: order, type, card_id, level); else a lrig and ten signi of the pools.
	/// </summary>
	public List<int[]> AIDeck(StageDef stage)
	{
		List<int[]> deck = new List<int[]>();
		List<JsonData> rows = stage.ai > 0 ? T.Rows("AIDecks", stage.ai.ToString()) : new List<JsonData>();
		if (rows.Count == 0)
			rows = T.Rows("AIDecks", stage.id.ToString());
		int level = 1 + 5 * stage.diff;
		if (rows.Count > 0)
		{
			rows.Sort((a, b) => Json.Int(a, "order", 0).CompareTo(Json.Int(b, "order", 0)));
			foreach (JsonData row in rows)
			{
				int id = Json.Int(row, "card_id", 0);
				if (id > 0)
					deck.Add(new int[] { id, Math.Max(1, Json.Int(row, "level", level)) });
			}
			return deck;
		}
		if (BaseLrigs.Count > 0)
			deck.Add(new int[] { BaseLrigs[Math.Abs(stage.id) % BaseLrigs.Count], level });
		for (int i = 0; i < 10 && Signi.Count > 0; ++i)
			deck.Add(new int[] { Signi[(Math.Abs(stage.id) + i) % Signi.Count], level });
		if (Spells.Count > 0)
			deck.Add(new int[] { Spells[Math.Abs(stage.id) % Spells.Count], level });
		return deck;
	}

	/// <summary>
	/// Stage ids of one type (Stages_Data / TAC_Stages_Data), sorted.
	/// </summary>
	public List<int> StagesOfType(int type, int diff)
	{
		List<int> ids = new List<int>();
		foreach (JsonData row in T.Rows(type == ProtocolValue.STAGE_TIMEATTACK ? "TAC_Stages" : "Stages", null))
		{
			int id = Json.Int(row, "stage_id", 0);
			if (StageType(id) == type && (diff < 0 || StageDiff(id) == diff))
				ids.Add(id);
		}
		ids.Sort();
		return ids;
	}

	/// <summary>
	/// Reward_Data sheet (Daily, Final, Preliminary, Rank, Invitation, Clear). Built in: Daily gives
	/// 100 SP a day, Preliminary 100/300/600 pt tiers, Final a tier per win, Invitation 50 WM.
	/// </summary>
	public List<RewardRow> Rewards(string sheet)
	{
		List<RewardRow> list = new List<RewardRow>();
		if (!T.Has("Reward"))
		{
			switch (sheet)
			{
			case "Daily":
				for (int day = 1; day <= 7; ++day)
					list.Add(_Reward(day, ItemId.SP, 100 * day));
				break;
			case "Preliminary":
				list.Add(_Reward(100, ItemId.SP, 500));
				list.Add(_Reward(300, ItemId.TICKET, 1));
				list.Add(_Reward(600, ItemId.WM, 10));
				break;
			case "Final":
				for (int win = 1; win <= 7; ++win)
					list.Add(_Reward(win, ItemId.SP, 200 * win));
				break;
			case "Invitation":
				list.Add(_Reward(1, ItemId.WM, 50));
				break;
			}
			return list;
		}
		foreach (JsonData row in T.Rows("Reward", sheet))
		{
			RewardRow r = new RewardRow { pt = Json.Int(row, "PT", 0) };
			for (int i = 0; i < 5; ++i)
			{
				int id = Json.Int(row, "item_" + i + "_id", 0);
				if (id <= 0)
					continue;
				int main = Json.Int(row, "item_" + i + "_main_param", 0);
				int amount = Json.Int(row, "item_" + i + "_amount", 0);
				r.items.Add(new int[] { id, amount > 0 ? amount : (main > 0 ? main : 1), main });
			}
			list.Add(r);
		}
		list.Sort((a, b) => a.pt.CompareTo(b.pt));
		return list;
	}

	static RewardRow _Reward(int pt, int item, int amount)
	{
		RewardRow r = new RewardRow { pt = pt };
		r.items.Add(new int[] { item, amount, amount });
		return r;
	}

	/// <summary>
	/// Mission_Data rows as { mission_idx, reward_1, count_1, reward_2, count_2, reward_3, count_3 }.
	/// </summary>
	public List<int[]> Missions()
	{
		List<int[]> list = new List<int[]>();
		foreach (JsonData row in T.Rows("Mission", null))
		{
			list.Add(new int[] {
				Json.Int(row, "mission_idx", 0),
				Json.Int(row, "reward_1", 0), Json.Int(row, "count_1", 0),
				Json.Int(row, "reward_2", 0), Json.Int(row, "count_2", 0),
				Json.Int(row, "reward_3", 0), Json.Int(row, "count_3", 0),
			});
		}
		list.Sort((a, b) => a[0].CompareTo(b[0]));
		return list;
	}

	/// <summary>
	/// Whether the nickname holds a Bannedword_Data word (sheet Exactly: whole name, Partial: part).
	/// </summary>
	public bool IsBanned(string nick)
	{
		foreach (JsonData row in T.Rows("Bannedword", "Exactly"))
		{
			if (string.Equals(Json.Str(row, "word", null), nick, StringComparison.OrdinalIgnoreCase))
				return true;
		}
		foreach (JsonData row in T.Rows("Bannedword", "Partial"))
		{
			string word = Json.Str(row, "word", null);
			if (!string.IsNullOrEmpty(word) && nick.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
				return true;
		}
		return false;
	}
	#endregion

	#region random
	T2 _Weighted<T2>(List<T2> items, Func<T2, double> weight)
	{
		double total = 0;
		foreach (T2 it in items)
			total += Math.Max(0, weight(it));
		if (total <= 0)
			return items[Rnd.Next(items.Count)];
		double roll = Rnd.NextDouble() * total;
		foreach (T2 it in items)
		{
			roll -= Math.Max(0, weight(it));
			if (roll < 0)
				return it;
		}
		return items[items.Count - 1];
	}

	public bool Chance(double probability)
	{
		return Rnd.NextDouble() < probability;
	}
	#endregion
}

/// <summary>
/// The GlobalConstant values the server enforces (read from GlobalConstant.xml; these are the
/// class defaults).
/// </summary>
public sealed class Limits
{
	public int MAX_CARD_SLOT = 100;
	public int MAX_DECK_COUNT = 20;
	public float STAMINA_RECHARGE_TIME = 600;
	public int DECK_MAX_CARD = 24;
	public int DECK_MAX_SAME_CARD = 4;
	public int DECK_MAX_ARTS = 5;
	public int NICKNAME_MIN_LENGTH = 2;
	public int NICKNAME_MAX_LENGTH = 8;
	public int ACCOUNT_ID_MIN = 4;
	public int ACCOUNT_ID_MAX = 20;
	public int ACCOUNT_PASS_MIN = 6;
	public int ACCOUNT_PASS_MAX = 12;
	public int ACCOUNT_MAX_LV = 99;
	public int MAX_REBIRTH = 4;
}
