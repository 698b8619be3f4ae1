// Stand-in for the game server: account commands (join, uuidlogin/idlogin, start_login, setnick, get_user_info, edit_introduce, change_pwd, attandence, stamina).
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

public static partial class Handlers
{
	static void RegisterAccount()
	{
		Add("join", true, Join);
		Add("uuidlogin", false, UuidLogin);
		Add("idlogin", false, IdLogin);
		Add("start_login", false, StartLogin);
		Add("setnick", true, SetNick);
		Add("get_user_info", true, GetUserInfo);
		Add("edit_introduce", true, EditIntroduce);
		Add("change_pwd", true, ChangePwd);
		Add("attandence", true, Attendance);
		Add("stamina", true, Stamina);
	}

	/// <summary>
	/// Gives the logged-in account an id and password for logging in on another device.
	/// </summary>
	static JsonData Join(Request r)
	{
		string id = r.Str("id").Trim();
		string pw = r.Str("pw");
		Limits L = r.D.L;
		if (id.Length < L.ACCOUNT_ID_MIN || id.Length > L.ACCOUNT_ID_MAX || pw.Length < L.ACCOUNT_PASS_MIN || pw.Length > L.ACCOUNT_PASS_MAX)
			throw Fail(ErrorCode.BAD_ID_FORMAT, "id/pw length");
		Account other = r.S.ById(id);
		if (other != null && other != r.A)
			throw Fail(ErrorCode.ID_TAKEN, "id " + id + " taken");
		r.S.SetId(r.A, id, pw);

		JsonData res = r.Ok();
		res["state"] = r.Str("email");
		return res;
	}

	static JsonData UuidLogin(Request r)
	{
		_CheckVersion(r);
		Account a = r.S.ByUuid(r.Str("uuid"));
		if (a == null)
			throw Fail(ErrorCode.UNKNOWN_UUID, "no account for uuid " + r.Str("uuid"));
		return _Login(r, a);
	}

	static JsonData IdLogin(Request r)
	{
		_CheckVersion(r);
		Account a = r.S.ById(r.Str("id"));
		if (a == null)
			throw Fail(ErrorCode.UNKNOWN_ID, "no account for id " + r.Str("id"));
		if (a.password != r.Str("pw"))
			throw Fail(ErrorCode.BAD_PASSWORD, "wrong password for " + a.id);
		return _Login(r, a);
	}

	static void _CheckVersion(Request r)
	{
		string version = r.Str("version");
		if (version.Length > 0 && VersionNumber(version) < VersionNumber(r.Config.minClientVersion))
			throw Fail(ErrorCode.OLD_VERSION, "client " + version + " < " + r.Config.minClientVersion);
	}

	/// <summary>
	/// "1.2.3" as 10203, the comparison UIUtil.IsEnableVersion makes.
	/// </summary>
	public static int VersionNumber(string version)
	{
		string[] parts = version.Split('.');
		int n = 0;
		for (int i = 0; i < 3; ++i)
		{
			int v = 0;
			if (i < parts.Length)
				int.TryParse(parts[i], out v);
			n = n * 100 + v;
		}
		return n;
	}

	/// <summary>
	/// Creates the account at the end of the tutorial: the nickname, the lrig picked (attribute is
	/// its place in the sorted list of base lrigs), the tutorial's gacha card, a starter deck and a
	/// welcome mail. A uuid that already has an account logs in to it, so a resent request is
	/// harmless.
	/// </summary>
	static JsonData StartLogin(Request r)
	{
		string uuid = r.Str("uuid");
		if (uuid.Length == 0)
			throw Fail(ErrorCode.BAD_REQUEST, "no uuid");
		Account old = r.S.ByUuid(uuid);
		if (old != null)
			return _Login(r, old);

		string nick = r.Str("nickname").Trim();
		_CheckNick(r, nick);

		Account a = r.S.CreateAccount(uuid, r.Now, r.D.Rnd);
		r.A = a;
		a.nick = nick;
		a.device = r.Str("device");
		a.push = r.Str("push");
		a.sp = 1000;
		a.wm = 100;
		a.ticket = 1;
		// Enough ENA for a first lrig's level cap, and one evolution item (Item_Data 1500035,
		// which hard story wins give too).
		a.ena = 1000;
		a.AddItem(1500035, 1);
		a.stamina = r.D.StaminaMax(a.level);
		a.slotMax = Math.Min(80, r.D.L.MAX_CARD_SLOT);

		Deck deck = r.S.NewDeck(a);
		for (int i = 1; i < 3; ++i)
			r.S.NewDeck(a);

		List<int> lrigs = r.D.BaseLrigs;
		int attribute = r.Int("attribute");
		if (lrigs.Count > 0)
		{
			int lrig = lrigs[attribute >= 0 && attribute < lrigs.Count ? attribute : 0];
			deck.cards.Add(NewCard(r, lrig).uidx);
		}

		// Twenty signi (commonest first, at most DECK_MAX_SAME_CARD copies), four spells, two arts.
		List<int> signi = r.D.Signi.OrderBy(id => r.D.Card(id).rarity).ThenBy(id => id).ToList();
		_AddStarter(r, deck, signi, r.D.DECK_SIGNI_COUNT);
		_AddStarter(r, deck, r.D.Spells, r.D.L.DECK_MAX_CARD - r.D.DECK_SIGNI_COUNT);
		_AddStarter(r, deck, r.D.Arts, 2);

		// The tutorial's pack card; without one (the tutorial pull was not made) the commonest
		// signi, so the account holds a card outside its deck to swap, feed or sell.
		int gachaCard = r.Int("gacha_card_idx");
		if (gachaCard <= 0 && signi.Count > 0)
			gachaCard = signi[0];
		if (gachaCard > 0 && GameData.IsCardKind(GameData.KindOf(gachaCard)))
		{
			Card c = NewCard(r, gachaCard);
			int skill = r.Int("gacha_card_skill");
			if (skill > 0)
				c.skill = skill;
		}

		r.S.SendMail(a, "Support", ProtocolValue.KIND_NOTICE, 0);
		Reward(r, a, "Support", ItemId.SP, 5000, 0);

		return _Login(r, a);
	}

	static void _AddStarter(Request r, Deck deck, List<int> pool, int count)
	{
		if (pool.Count == 0 || count <= 0)
			return;
		int same = Math.Max(1, r.D.L.DECK_MAX_SAME_CARD);
		for (int i = 0; i < count; ++i)
		{
			int id = pool[(i / same) % pool.Count];
			deck.cards.Add(NewCard(r, id).uidx);
		}
	}

	/// <summary>
	/// Issues a new login key and sends the whole account.
	/// </summary>
	static JsonData _Login(Request r, Account a)
	{
		r.A = a;
		Tick(r);
		bool first = a.lastLogin.Date != r.Now.Date;
		a.lastLogin = r.Now;
		a.loginKey = Guid.NewGuid().ToString("N");
		a.device = r.Str("device", a.device);

		JsonData res = r.Ok();
		res["login_key"] = a.loginKey;
		res["cs_code"] = a.csCode;
		res["lv"] = a.level;
		res["game_point"] = a.sp;
		res["cash_point"] = (int)a.wm;
		res["friend_point"] = a.friendPoint;
		res["lrig_idx"] = a.LrigIdx;
		res["nick_name"] = a.nick;
		res["intro_text"] = a.intro;
		res["user_exp"] = a.exp;
		res["lrig_exp"] = a.ena;
		res["first_login"] = first ? 1 : 0;
		res["uid"] = a.uid;
		res["final_ticket"] = a.ticket;
		res["stamina_max"] = r.D.StaminaMax(a.level);
		res["twitter_promote"] = Json.Date(a.twitterPromote);
		res["facebook_promote"] = Json.Date(a.facebookPromote);
		res["server_time"] = Json.Date(r.Now);
		res["final_battle_pt"] = a.bestStreak;
		res["now_final_battle_pt"] = a.finalStreak;
		res["pre_battle_pt"] = a.prePoint;
		res["final_rank"] = r.S.RankOf(a);
		res["final_check"] = a.finalEntered ? 1 : 0;
		DateTime from = r.S.battleEnd.AddDays(-7);
		res["infinite_to"] = Json.Date(from);
		res["infinite_from"] = Json.Date(r.S.battleEnd);
		res["tac_to"] = Json.Date(from);
		res["tac_from"] = Json.Date(r.S.battleEnd);
		res["slot_buy"] = a.slotBuy;
		res["deck_buy"] = a.deckBuy;
		res["sns_recommend"] = a.snsRecommend;
		res["wm_free_gacha"] = Json.Date(a.wmFreeGacha);
		res["sp_free_gacha"] = Json.Date(a.spFreeGacha);
		return res;
	}

	static void _CheckNick(Request r, string nick)
	{
		if (nick.Length < r.D.L.NICKNAME_MIN_LENGTH || nick.Length > r.D.L.NICKNAME_MAX_LENGTH)
			throw Fail(ErrorCode.BAD_NICKNAME, "nickname length " + nick.Length);
		if (r.D.IsBanned(nick))
			throw Fail(ErrorCode.BANNED_NICKNAME, "banned nickname " + nick);
	}

	static JsonData SetNick(Request r)
	{
		string nick = r.Str("nickname").Trim();
		if (nick == r.A.nick)
			throw Fail(ErrorCode.SAME_NICKNAME, "same nickname");
		_CheckNick(r, nick);
		r.A.nick = nick;

		JsonData res = r.Ok();
		res["nick"] = nick;
		return res;
	}

	/// <summary>
	/// An account's profile: one's own for an empty id, else the account with that id or player code.
	/// </summary>
	static JsonData GetUserInfo(Request r)
	{
		string id = r.Str("id");
		Account a = id.Length == 0 ? r.A : (r.S.ById(id) ?? r.S.ByCsCode(id));
		if (a == null)
			throw Fail(ErrorCode.UNKNOWN_ID, "no account " + id);

		JsonData res = r.Ok();
		res["nick"] = a.nick;
		res["login_key"] = a == r.A ? a.loginKey : string.Empty;
		res["cs_code"] = a.csCode;
		res["lv"] = a.level;
		res["game_point"] = a.sp;
		res["cash_point"] = (int)a.wm;
		res["friend_point"] = a.friendPoint;
		res["lrig_uidx"] = a.LrigUidx;
		res["nick_name"] = a.nick;
		res["intro_text"] = a.intro;
		res["user_exp"] = a.exp.ToString();
		res["lrig_exp"] = a.ena;
		return res;
	}

	static JsonData EditIntroduce(Request r)
	{
		string text = r.Str("edit_text");
		if (text.Length > 200)
			throw Fail(ErrorCode.BAD_REQUEST, "introduction longer than 200");
		r.A.intro = text;

		JsonData res = r.Ok();
		res["state"] = "ok";
		return res;
	}

	static JsonData ChangePwd(Request r)
	{
		if (r.A.id.Length == 0)
			throw Fail(ErrorCode.UNKNOWN_ID, "account has no id");
		if (r.Str("pw") != r.A.password)
			throw Fail(ErrorCode.BAD_PASSWORD, "wrong password");
		string pw = r.Str("ch_pw");
		if (pw.Length < r.D.L.ACCOUNT_PASS_MIN || pw.Length > r.D.L.ACCOUNT_PASS_MAX)
			throw Fail(ErrorCode.BAD_ID_FORMAT, "password length");
		r.A.password = pw;

		JsonData res = r.Ok();
		res["state"] = "ok";
		return res;
	}

	/// <summary>
	/// The first check of a day counts one more day (back to day 1 after the last Daily reward row)
	/// and mails that day's Reward_Data "Daily" reward.
	/// </summary>
	static JsonData Attendance(Request r)
	{
		Account a = r.A;
		bool today = a.lastAttendance.Date == r.Now.Date;
		if (!today)
		{
			List<RewardRow> daily = r.D.Rewards("Daily");
			a.accAttendance++;
			if (daily.Count > 0 && a.accAttendance > daily.Count)
				a.accAttendance = 1;
			a.lastAttendance = r.Now;
			RewardRow row = daily.Find(x => x.pt == a.accAttendance);
			if (row != null)
				RewardRow(r, a, "Login bonus", row);
		}

		JsonData res = r.Ok();
		res["attendance_chk"] = today ? 0 : 1;
		res["preliminary_ticket"] = a.ticket;
		res["acc_attendance"] = a.accAttendance;
		return res;
	}

	static JsonData Stamina(Request r)
	{
		Tick(r);
		JsonData res = r.Ok();
		res["stamina"] = r.A.stamina;
		res["stamina_max"] = r.D.StaminaMax(r.A.level);
		res["stamina_time"] = StaminaRemain(r);
		return res;
	}
}
