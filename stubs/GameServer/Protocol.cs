// Stand-in for the game server: the protocol constants (error codes, item ids, the numbers the client's enums must match) and the JSON helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;

/// <summary>
/// Error codes sent as `{"cmd":"error","code":N}`. The client shows ErrorCode_Data row |N| and
/// passes N to the request's callback. -21, -22 and -25 are the ones Title.cs handles by number;
/// NO_STAMINA is what UIBattle compares with ResultCode.NO_STAMINA.
/// </summary>
public static class ErrorCode
{
	public const int OK = 0;

	public const int UNKNOWN_COMMAND = -1;		// cmd not known to the server
	public const int OLD_VERSION = -2;			// login version below Info.json minClientVersionAnd (state "update")
	public const int BAD_REQUEST = -3;			// unreadable text, a missing field or a value out of range
	public const int BAD_SESSION = -10;			// uid unknown or login_key not the one issued (state "restart")

	public const int UNKNOWN_ID = -21;			// idlogin: no account with that id
	public const int BAD_PASSWORD = -22;		// idlogin/change_pwd: wrong password
	public const int ID_TAKEN = -23;			// join: id used by another account
	public const int BAD_ID_FORMAT = -24;		// join/change_pwd: id or password length outside GlobalConstant
	public const int UNKNOWN_UUID = -25;		// uuidlogin: no account with that uuid
	public const int BAD_NICKNAME = -26;		// setnick/start_login: empty or length outside GlobalConstant
	public const int SAME_NICKNAME = -27;		// setnick: the name it already has
	public const int BANNED_NICKNAME = -28;		// setnick/start_login: holds a Bannedword_Data word

	public const int NO_SP = -30;
	public const int NO_WM = -31;
	public const int NO_ENA = -32;
	public const int NO_TICKET = -33;
	public const int NO_STAMINA = -34;			// = ResultCode.NO_STAMINA
	public const int NO_ITEM = -35;

	public const int NO_CARD = -40;				// card uidx not owned, or of the wrong kind
	public const int SLOT_FULL = -41;			// the binder has no room for the new cards
	public const int MAX_LEVEL = -42;			// the card is already at its level cap
	public const int CANT_UPGRADE = -43;		// no evolved form / next rebirth stage, or level not at the cap yet
	public const int CARD_IN_USE = -44;			// sale/material card is locked, in a deck, or the target itself

	public const int NO_DECK = -50;				// deck uidx not owned and no free slot for a new deck
	public const int BAD_DECK = -51;			// card counts or copies over the GlobalConstant limits, or not one lrig

	public const int NO_GOODS = -60;			// no store row for that goods id
	public const int BUY_LIMIT = -61;			// exchange_limit_num reached, or the monthly medal limit
	public const int NO_FREE_PULL = -62;		// free booster already pulled today

	public const int NO_STAGE = -70;			// stage id of no known battle type
	public const int NO_BATTLE = -71;			// a result for a battle that was not started
	public const int NOT_ENTERED = -72;			// final battle without final_enter
	public const int WRONG_PERIOD = -73;		// infinite battle kind not running now

	public const int NO_MAIL = -80;				// mail idx not in the box
	public const int NO_MISSION = -81;			// mission idx unknown or already cleared
	public const int BAD_INVITE_CODE = -82;		// sns_friend: no other account has that code, or one was already entered
}

/// <summary>
/// Numbers the client compares with its own enums; the enums must hold these values.
/// </summary>
public static class ProtocolValue
{
	// ItemStore idx (ReqItemStore's switch; StoreType and CLASS_TYPE name the same numbers).
	public const int STORE_SLOT = 0;			// CLASS_TYPE.BINDER_CLASS
	public const int STORE_DECK = 1;			// CLASS_TYPE.DECK_SLOT_EXTEND
	public const int STORE_STAMINA = 2;			// StoreType.STAMINA
	public const int STORE_TICKET = 3;			// StoreType.FINAL_BATTLE

	// Store_Data store_type (SHOP_TYPE).
	public const int SHOP_BOOSTER = 1;
	public const int SHOP_STARTER = 2;
	public const int SHOP_SLOT = 3;
	public const int SHOP_ETC = 4;
	public const int SHOP_FREE_BOOSTER = 6;

	// UPGRADE_RESULT.
	public const int UPGRADE_FAILED = 0;
	public const int UPGRADE_SUCESSED = 1;

	// BATTLE_DROP_KIND (battle_drop battle_kind) and DUNJEON_DROP.
	public const int DROP_KIND_DUNJEON = 0;
	public const int DROP_KIND_INFINITE = 1;
	public const int DROP_KIND_TAC = 2;
	public const int DUNJEON_DROPPED = 1;

	// EVENT_CODE (gacha_free_info gacha_kind).
	public const int EVENT_GACHA_FREE_WM = 1;
	public const int EVENT_GACHA_FREE_SP = 2;

	// MISSION_STATE.
	public const int MISSION_NONE = 0;
	public const int MISSION_CLEARED = 1;

	// Infinite battle kind (InfiniteBattleInfo battle_kind, StartInfiniteBattle battle_kind).
	public const int BATTLE_PRELIMINARY = 0;
	public const int BATTLE_FINAL = 1;
	public const int BATTLE_TIMEATTACK = 2;
	public const int BATTLE_NONE = 3;

	// SNS kinds (UISNS SNS enum).
	public const int SNS_FACEBOOK = 12;
	public const int SNS_TWITTER = 13;

	// Card kinds (c_kind/card_kind; the card id divided by 100000).
	public const int KIND_LRIG = 11;
	public const int KIND_SIGN = 12;
	public const int KIND_ARTS = 13;
	public const int KIND_SPELL = 14;
	public const int KIND_ITEM = 15;
	public const int KIND_NOTICE = 9999;		// a mail that only carries text

	// Stage types (stage id divided by 100000, UIUtil.GetStageType).
	public const int STAGE_DAILY = 110;
	public const int STAGE_STORY = 120;
	public const int STAGE_PRELIMINARY = 130;
	public const int STAGE_FINAL = 131;
	public const int STAGE_TIMEATTACK = 140;
	public const int STAGE_EVENT = 150;
}

/// <summary>
/// Item ids with a meaning of their own (MyInstanceData.AddItem and _TakeMailItem).
/// </summary>
public static class ItemId
{
	public const int TICKET = 1500019;
	public const int SLOT_EXTEND_1 = 1500021;
	public const int SLOT_EXTEND_2 = 1500022;
	public const int DECK_EXTEND = 1500023;
	public const int SP = 1500029;
	public const int NOTHING = 1500030;
	public const int ENA = 1500031;
	public const int USER_EXP = 1500032;
	public const int WM = 1500033;
	public const int HOPLER = 1500034;			// its card id is the reward's main param
}

/// <summary>
/// A request the server refuses; the dispatcher turns it into the error reply.
/// </summary>
public sealed class GameError : Exception
{
	public readonly int Code;

	public GameError(int code, string message) : base(message)
	{
		Code = code;
	}
}

/// <summary>
/// Reading request JSON leniently and building reply JSON.
/// </summary>
public static class Json
{
	/// <summary>
	/// The text form the client's LitJson reads back into a DateTime (Convert.ToDateTime with the
	/// invariant culture); local time, as the client compares it with DateTime.Now.
	/// </summary>
	public static string Date(DateTime time)
	{
		return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
	}

	public static JsonData Obj()
	{
		JsonData o = new JsonData();
		o.SetJsonType(JsonType.Object);
		return o;
	}

	public static JsonData Arr()
	{
		JsonData a = new JsonData();
		a.SetJsonType(JsonType.Array);
		return a;
	}

	public static bool Has(JsonData o, string key)
	{
		return o != null && o.IsObject && o.ContainsKey(key) && o[key] != null;
	}

	public static long Long(JsonData o, string key, long def)
	{
		if (!Has(o, key))
			return def;
		return ToLong(o[key], def);
	}

	public static long ToLong(JsonData v, long def)
	{
		if (v == null)
			return def;
		if (v.IsInt) return (int)v;
		if (v.IsLong) return (long)v;
		if (v.IsDouble) return (long)(double)v;
		if (v.IsBoolean) return (bool)v ? 1 : 0;
		long r;
		if (v.IsString && long.TryParse((string)v, NumberStyles.Integer, CultureInfo.InvariantCulture, out r))
			return r;
		double d;
		if (v.IsString && double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			return (long)d;
		return def;
	}

	public static int Int(JsonData o, string key, int def)
	{
		return (int)Long(o, key, def);
	}

	public static double Double(JsonData o, string key, double def)
	{
		if (!Has(o, key))
			return def;
		JsonData v = o[key];
		if (v.IsDouble) return (double)v;
		if (v.IsInt) return (int)v;
		if (v.IsLong) return (long)v;
		double r;
		if (v.IsString && double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out r))
			return r;
		return def;
	}

	public static string Str(JsonData o, string key, string def)
	{
		if (!Has(o, key))
			return def;
		JsonData v = o[key];
		return v.IsString ? (string)v : v.ToJson();
	}

	/// <summary>
	/// The array under key, skipping null entries (UIUtil.GenerateDeckDatas can leave one at the
	/// end); empty when absent.
	/// </summary>
	public static List<JsonData> List(JsonData o, string key)
	{
		List<JsonData> list = new List<JsonData>();
		if (!Has(o, key) || !o[key].IsArray)
			return list;
		JsonData a = o[key];
		for (int i = 0; i < a.Count; ++i)
		{
			if (a[i] != null)
				list.Add(a[i]);
		}
		return list;
	}
}
