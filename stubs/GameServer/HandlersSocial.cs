// Stand-in for the game server: mail, mission and social commands (message_box, mission, friend, send_friend_point, sns_friend, sns_promote, event_serial).
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

public static partial class Handlers
{
	const int FRIEND_POINT = 10;
	const int SNS_REWARD_WM = 5;

	/// <summary>
	/// Serial codes the server accepts (any serial_title), each once an account: code → { item, count }.
	/// </summary>
	public static readonly Dictionary<string, int[]> Serials = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase) {
		{ "GIFT-WM-100", new int[] { ItemId.WM, 100 } },
		{ "GIFT-SP-5000", new int[] { ItemId.SP, 5000 } },
		{ "GIFT-TICKET", new int[] { ItemId.TICKET, 1 } },
		{ "SERIAL-CARD", new int[] { 1200002, 1 } },
	};

	static void RegisterSocial()
	{
		Add("message_box", true, MessageBox);
		Add("mission", true, Mission);
		Add("friend", true, Friend);
		Add("send_friend_point", true, SendFriendPoint);
		Add("sns_friend", true, SnsFriend);
		Add("sns_promote", true, SnsPromote);
		Add("event_serial", true, EventSerial);
	}

	/// <summary>
	/// idx -1 lists the mail; any other idx takes that mail: a card mail adds the card (sent back in
	/// card_list), an item mail applies the item the way the client's TakeMessage does, a notice
	/// (kind 9999) is only removed.
	/// </summary>
	static JsonData MessageBox(Request r)
	{
		Account a = r.A;
		long idx = r.Long("idx", -1);
		JsonData cards = Json.Arr();
		bool taken = false;
		if (idx != -1)
		{
			Mail m = a.mails.Find(x => x.idx == idx);
			if (m == null)
				throw Fail(ErrorCode.NO_MAIL, "no mail " + idx);
			int kind = GameData.KindOf(m.kind);
			if (GameData.IsCardKind(kind))
			{
				if (a.cards.Count >= a.slotMax)
					throw Fail(ErrorCode.SLOT_FULL, "binder full");
				cards.Add(ListJson(r, NewCard(r, m.kind)));
			}
			else if (m.kind != ProtocolValue.KIND_NOTICE)
			{
				TakeItem(r, m.kind, m.point);
			}
			a.mails.Remove(m);
			taken = true;
		}

		JsonData list = Json.Arr();
		foreach (Mail m in a.mails)
		{
			JsonData j = Json.Obj();
			j["idx"] = m.idx;
			j["y_nick"] = m.from;
			j["kind"] = m.kind;
			j["point"] = m.point;
			j["str"] = m.str;
			j["card_idx"] = m.cardIdx;
			list.Add(j);
		}

		JsonData res = r.Ok();
		res["message_done"] = taken ? 1 : 0;
		res["message_count"] = a.mails.Count;
		res["card_list"] = cards;
		res["message_list"] = list;
		return res;
	}

	/// <summary>
	/// idx -1 lists the Mission_Data missions with their state; another idx clears that mission
	/// (the client tracks progress) and mails its rewards. now_mission is the first not cleared.
	/// </summary>
	static JsonData Mission(Request r)
	{
		Account a = r.A;
		List<int[]> missions = r.D.Missions();
		int idx = r.Int("idx", -1);
		if (idx != -1)
		{
			int[] m = missions.Find(x => x[0] == idx);
			if (m == null || a.clearedMissions.Contains(idx))
				throw Fail(ErrorCode.NO_MISSION, "mission " + idx + (m == null ? " unknown" : " already cleared"));
			a.clearedMissions.Add(idx);
			for (int i = 1; i + 1 < m.Length; i += 2)
				Reward(r, a, "Mission", m[i], m[i + 1], m[i + 1]);
		}

		JsonData list = Json.Arr();
		int now = 0;
		foreach (int[] m in missions)
		{
			bool cleared = a.clearedMissions.Contains(m[0]);
			if (!cleared && now == 0)
				now = m[0];
			JsonData j = Json.Obj();
			j["idx"] = m[0];
			j["state"] = cleared ? ProtocolValue.MISSION_CLEARED : ProtocolValue.MISSION_NONE;
			list.Add(j);
		}
		if (now == 0 && missions.Count > 0)
			now = missions[missions.Count - 1][0] + 1;

		JsonData res = r.Ok();
		res["now_mission"] = now;
		res["mission_list"] = list;
		return res;
	}

	static Account _Other(Request r, string code)
	{
		Account other = r.S.ByCsCode(code) ?? r.S.ById(code);
		if (other == null || other == r.A)
			throw Fail(ErrorCode.UNKNOWN_ID, "no other account " + code);
		return other;
	}

	/// <summary>
	/// The friend list (by player code); f_id adds the account with that code or id, idx removes
	/// the friend with that uid.
	/// </summary>
	static JsonData Friend(Request r)
	{
		Account a = r.A;
		string fid = r.Str("f_id");
		if (fid.Length > 0)
		{
			Account other = _Other(r, fid);
			if (!a.friends.Contains(other.uid))
				a.friends.Add(other.uid);
		}
		long remove = r.Long("idx");
		if (remove > 0)
			a.friends.Remove(remove);

		JsonData list = Json.Arr();
		foreach (long uid in a.friends)
		{
			Account f = r.S.ByUid(uid);
			if (f == null)
				continue;
			JsonData j = Json.Obj();
			j["f_id"] = f.csCode;
			list.Add(j);
		}

		JsonData res = r.Ok();
		res["f_cnt"] = list.Count;
		res["f_list"] = list;
		res["state"] = "ok";
		return res;
	}

	/// <summary>
	/// Gives FRIEND_POINT friend points to the friend with that code, or to every friend for "".
	/// </summary>
	static JsonData SendFriendPoint(Request r)
	{
		string fid = r.Str("f_game_id");
		List<Account> to = new List<Account>();
		if (fid.Length > 0)
			to.Add(_Other(r, fid));
		else
			to.AddRange(r.A.friends.Select(u => r.S.ByUid(u)).Where(f => f != null));
		foreach (Account f in to)
			f.friendPoint += FRIEND_POINT;

		JsonData res = r.Ok();
		res["state"] = "ok";
		return res;
	}

	/// <summary>
	/// An invitation code (another player's code), once an account: both get the Reward_Data
	/// "Invitation" rewards by mail. A code that is not valid is refused with BAD_INVITE_CODE.
	/// </summary>
	static JsonData SnsFriend(Request r)
	{
		Account a = r.A;
		string code = r.Str("cs_code").Trim();
		Account other = r.S.ByCsCode(code);
		if (other == null || other == a || a.snsRecommend != 0)
			throw Fail(ErrorCode.BAD_INVITE_CODE, "invitation code " + code + " not accepted");
		a.snsRecommend = 1;
		foreach (RewardRow row in r.D.Rewards("Invitation"))
		{
			RewardRow(r, a, other.nick, row);
			RewardRow(r, other, a.nick, row);
		}

		JsonData res = r.Ok();
		res["done"] = 1;
		return res;
	}

	/// <summary>
	/// Once a day per network (12 Facebook, 13 Twitter): SNS_REWARD_WM medals by mail.
	/// </summary>
	static JsonData SnsPromote(Request r)
	{
		Account a = r.A;
		int kind = r.Int("sns_kind");
		if (kind != ProtocolValue.SNS_FACEBOOK && kind != ProtocolValue.SNS_TWITTER)
			throw Fail(ErrorCode.BAD_REQUEST, "sns_kind " + kind);
		DateTime last = kind == ProtocolValue.SNS_FACEBOOK ? a.facebookPromote : a.twitterPromote;
		if (last.Date == r.Now.Date)
			throw Fail(ErrorCode.BUY_LIMIT, "SNS reward already taken today");
		if (kind == ProtocolValue.SNS_FACEBOOK)
			a.facebookPromote = r.Now;
		else
			a.twitterPromote = r.Now;
		Reward(r, a, "SNS", ItemId.WM, SNS_REWARD_WM, SNS_REWARD_WM);

		JsonData res = r.Ok();
		res["reward_item"] = ItemId.WM;
		res["reward_cnt"] = SNS_REWARD_WM;
		return res;
	}

	/// <summary>
	/// A serial code of Serials, once an account; the reward comes by mail. result 0 for an
	/// unknown or used code.
	/// </summary>
	static JsonData EventSerial(Request r)
	{
		string code = r.Str("serial_code").Trim();
		int[] reward;
		bool ok = Serials.TryGetValue(code, out reward) && !r.A.usedSerials.Contains(code.ToUpperInvariant());
		if (ok)
		{
			r.A.usedSerials.Add(code.ToUpperInvariant());
			Reward(r, r.A, "Serial", reward[0], reward[1], reward[1]);
		}

		JsonData res = r.Ok();
		res["result"] = ok ? 1 : 0;
		res["item_idx"] = ok ? reward[0] : 0;
		res["item_cnt"] = ok ? reward[1] : 0;
		return res;
	}
}
