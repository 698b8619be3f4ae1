// Stand-in for the game server: battle commands (dunjeon, start/end/keep_dunjeon, cash_to_revival, battle_drop, infinite_battle_info, start_infinite_battle, preliminary_*, final_*, keep_tournament, tac_result, ranking).
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

public static partial class Handlers
{
	const int KEEP_DUNJEON_WM = 1;
	const int CASH_TO_REVIVAL_WM = 1;
	const int KEEP_TOURNAMENT_WM = 10;
	const int RANK_PAGE_SIZE = 30;

	static void RegisterBattle()
	{
		Add("dunjeon", true, Dunjeon);
		Add("start_dunjeon", true, StartDunjeon);
		Add("end_dunjeon", true, EndDunjeon);
		Add("keep_dunjeon", true, KeepDunjeon);
		Add("cash_to_revival", true, CashToRevival);
		Add("battle_drop", true, BattleDrop);
		Add("infinite_battle_info", true, InfiniteBattleInfo);
		Add("start_infinite_battle", true, StartInfiniteBattle);
		Add("preliminary_enter", true, PreliminaryEnter);
		Add("preliminary_drop_out", true, PreliminaryDropOut);
		Add("preliminary_result", true, PreliminaryResult);
		Add("final_enter", true, FinalEnter);
		Add("final_drop_out", true, FinalDropOut);
		Add("final_result", true, FinalResult);
		Add("keep_tournament", true, KeepTournament);
		Add("tac_result", true, TacResult);
		Add("ranking", true, Ranking);
	}

	/// <summary>
	/// Cleared stages and today's daily clears ("easy/normal/hard" as 1 or 0).
	/// </summary>
	static JsonData Dunjeon(Request r)
	{
		Tick(r);
		JsonData list = Json.Arr();
		foreach (int id in r.A.clearedStages.OrderBy(x => x))
		{
			JsonData j = Json.Obj();
			j["d_kind"] = GameData.StageType(id);
			j["d_idx"] = id;
			j["diff"] = GameData.StageDiff(id);
			j["d_clear"] = 1;
			list.Add(j);
		}

		JsonData res = r.Ok();
		res["dunjeon_defalut"] = list;
		res["dunjeon_day"] = string.Join("/", r.A.dailyCleared.Select(b => b ? "1" : "0"));
		res["day_of_week"] = (int)r.Now.DayOfWeek;
		return res;
	}

	static string _AIType(int cardId)
	{
		switch (GameData.KindOf(cardId))
		{
		case ProtocolValue.KIND_LRIG:	return "LRIG";
		case ProtocolValue.KIND_SIGN:	return "SIGN";
		case ProtocolValue.KIND_ARTS:	return "ARTS";
		default:						return "SPELL";
		}
	}

	static JsonData _AIDeckJson(Request r, StageDef stage, out int lrig)
	{
		lrig = 0;
		JsonData list = Json.Arr();
		foreach (int[] e in r.D.AIDeck(stage))
		{
			CardDef d = r.D.Card(e[0]);
			if (!GameData.IsCardKind(d.kind))
				continue;
			if (d.kind == ProtocolValue.KIND_LRIG)
				lrig = d.id;
			JsonData j = Json.Obj();
			j["ai_idx"] = d.id;
			j["ai_type"] = _AIType(d.id);
			j["ai_level"] = e[1];
			j["ai_skill_idx"] = d.kind == ProtocolValue.KIND_LRIG || d.kind == ProtocolValue.KIND_SIGN ? d.skill : 0;
			j["ai_skill_lv"] = 1;
			list.Add(j);
		}
		return list;
	}

	static void _SpendStamina(Request r, int cost)
	{
		Tick(r);
		if (r.A.stamina < cost)
			throw Fail(ErrorCode.NO_STAMINA, "stamina " + r.A.stamina + " < " + cost);
		r.A.stamina -= cost;
	}

	/// <summary>
	/// Starts a daily, story or event stage: takes the stage's stamina cost and sends its AI deck.
	/// </summary>
	static JsonData StartDunjeon(Request r)
	{
		int stageId = r.Int("dunjeon_idx");
		int type = GameData.StageType(stageId);
		if (type != ProtocolValue.STAGE_DAILY && type != ProtocolValue.STAGE_STORY && type != ProtocolValue.STAGE_EVENT)
			throw Fail(ErrorCode.NO_STAGE, "no dungeon stage " + stageId);
		StageDef stage = r.D.Stage(stageId);
		_SpendStamina(r, stage.cost);
		r.A.battle = new Battle { kind = "dunjeon", stage = stageId, diff = stage.diff, started = r.Now };

		int lrig;
		JsonData res = r.Ok();
		res["ai_deck"] = _AIDeckJson(r, stage, out lrig);
		res["remain_stamina"] = r.A.stamina;
		res["remain_time"] = StaminaRemain(r);
		return res;
	}

	/// <summary>
	/// Card drops of a won battle: each Stages_Data reward_card by its rate; for a stage without
	/// any, the killed enemy card of the highest level (the first of them).
	/// </summary>
	static List<int> _Drops(Request r, StageDef stage, bool win)
	{
		List<int> drops = new List<int>();
		if (!win)
			return drops;
		if (stage.cards.Count > 0)
		{
			foreach (var c in stage.cards)
				if (r.D.Chance(c.Value))
					drops.Add(c.Key);
			return drops;
		}
		JsonData best = null;
		foreach (JsonData j in r.List("drop_card"))
		{
			int id = (int)Json.Long(j, "card_idx", 0);
			if (!GameData.IsCardKind(GameData.KindOf(id)) || GameData.KindOf(id) == ProtocolValue.KIND_LRIG)
				continue;
			if (best == null || Json.Long(j, "card_lv", 0) > Json.Long(best, "card_lv", 0))
				best = j;
		}
		if (best != null)
			drops.Add((int)Json.Long(best, "card_idx", 0));
		return drops;
	}

	/// <summary>
	/// An item gain as MyInstanceData.AddItem applies it on the client (SP, ENA and WM ids go to
	/// the currency; 1500030 and 1500032 do nothing).
	/// </summary>
	static void _AddItemAsClient(Account a, int item, int count)
	{
		switch (item)
		{
		case ItemId.SP:			a.sp += count;		return;
		case ItemId.ENA:		a.ena += count;		return;
		case ItemId.WM:			a.wm += count;		return;
		case ItemId.NOTHING:
		case ItemId.USER_EXP:						return;
		case ItemId.TICKET:		a.ticket += count;	return;
		}
		a.AddItem(item, count);
	}

	/// <summary>
	/// The result of a dungeon started with start_dunjeon. A win gives the stage's exp, SP
	/// (coin_point), ENA, card drops and item drops and records the clear; a loss gives a fifth of
	/// the exp. Gains are sent as amounts gained; cards that do not fit the binder go to the
	/// mailbox and are listed in msg_card.
	/// </summary>
	static JsonData EndDunjeon(Request r)
	{
		Account a = r.A;
		if (a.battle == null || a.battle.kind != "dunjeon")
			throw Fail(ErrorCode.NO_BATTLE, "no dungeon started");
		bool win = r.Int("game_result") == 1;
		StageDef stage = r.D.Stage(a.battle.stage);

		int exp = win ? stage.rewardExp : stage.rewardExp / 5;
		int coin = win ? stage.rewardGold : 0;
		int ena = win ? stage.rewardEna : 0;
		List<int[]> items = new List<int[]>();
		if (win)
		{
			for (int i = 0; i < stage.items.Count; ++i)
				if (r.D.Chance(stage.itemRates[i]))
					items.Add(stage.items[i]);
			if (GameData.StageType(stage.id) == ProtocolValue.STAGE_DAILY)
			{
				if (stage.diff < a.dailyCleared.Length)
					a.dailyCleared[stage.diff] = true;
			}
			else
			{
				a.clearedStages.Add(stage.id);
			}
		}

		Tick(r);
		AddUserExp(r, exp);
		a.sp += coin;
		a.ena += ena;
		foreach (int[] it in items)
			_AddItemAsClient(a, it[0], it[1]);
		List<int> mailed = new List<int>();
		List<Card> cards = GiveCards(r, _Drops(r, stage, win), "Battle", mailed);
		a.battle = null;

		JsonData res = r.Ok();
		res["user_exp"] = exp;
		res["slot_max"] = a.slotMax;
		res["stamina_max"] = r.D.StaminaMax(a.level);
		res["user_lv"] = a.level;
		res["lrig_exp"] = ena;
		res["coin_point"] = coin;
		res["get_card"] = _GetCards(r, cards);
		res["msg_card"] = _MsgCards(mailed);
		JsonData list = Json.Arr();
		foreach (int[] it in items)
		{
			JsonData j = Json.Obj();
			j["item_idx"] = it[0];
			j["item_cnt"] = it[1];
			list.Add(j);
		}
		res["get_item"] = list;
		return res;
	}

	static JsonData _GetCards(Request r, List<Card> cards)
	{
		JsonData list = Json.Arr();
		foreach (Card c in cards)
			list.Add(GetJson(r, c));
		return list;
	}

	static JsonData _MsgCards(List<int> ids)
	{
		JsonData list = Json.Arr();
		foreach (int id in ids)
		{
			JsonData j = Json.Obj();
			j["card_idx"] = id;
			list.Add(j);
		}
		return list;
	}

	/// <summary>
	/// Continues a lost dungeon battle for KEEP_DUNJEON_WM medals.
	/// </summary>
	static JsonData KeepDunjeon(Request r)
	{
		if (r.A.battle == null)
			throw Fail(ErrorCode.NO_BATTLE, "no battle to continue");
		Spend(r, "WM", KEEP_DUNJEON_WM);

		JsonData res = r.Ok();
		res["remain_cash"] = r.A.wm;
		return res;
	}

	static JsonData CashToRevival(Request r)
	{
		Spend(r, "WM", CASH_TO_REVIVAL_WM);

		JsonData res = r.Ok();
		res["state"] = "ok";
		res["cash"] = (int)r.A.wm;
		return res;
	}

	/// <summary>
	/// Gives up a battle: kind 0 the dungeon, 1 the final run (streak and entry end), 2 the time
	/// attack run.
	/// </summary>
	static JsonData BattleDrop(Request r)
	{
		Account a = r.A;
		switch (r.Int("battle_kind"))
		{
		case ProtocolValue.DROP_KIND_INFINITE:
			a.finalStreak = 0;
			a.finalEntered = false;
			break;
		case ProtocolValue.DROP_KIND_TAC:
			a.tacRound = 0;
			a.tacRecords.Clear();
			break;
		}
		a.battle = null;

		JsonData res = r.Ok();
		res["state"] = ProtocolValue.DUNJEON_DROPPED;
		res["final_rank"] = r.S.RankOf(a);
		return res;
	}

	static JsonData InfiniteBattleInfo(Request r)
	{
		JsonData res = r.Ok();
		res["battle_kind"] = r.S.battleKind;
		res["battle_end"] = Json.Date(r.S.battleEnd);
		return res;
	}

	/// <summary>
	/// Starts an infinite battle of the kind now running: 0 preliminary (the stage the client
	/// picked), 1 final (needs final_enter; the stage follows the streak), 2 time attack (round
	/// tac_round of the difficulty; round 1 starts a run and takes the stage's stamina cost).
	/// </summary>
	static JsonData StartInfiniteBattle(Request r)
	{
		Account a = r.A;
		int kind = r.Int("battle_kind");
		int diff = Math.Max(0, r.Int("battle_diff"));
		if (kind != r.S.battleKind)
			throw Fail(ErrorCode.WRONG_PERIOD, "battle kind " + kind + " is not running (" + r.S.battleKind + ")");
		Tick(r);

		int stageId;
		int round = 0;
		switch (kind)
		{
		case ProtocolValue.BATTLE_PRELIMINARY:
			stageId = r.Int("stage_idx");
			if (stageId <= 0)
			{
				List<int> ids = r.D.StagesOfType(ProtocolValue.STAGE_PRELIMINARY, diff);
				stageId = ids.Count > 0 ? ids[0] : 13000000 + diff * 1000 + 1;
			}
			break;
		case ProtocolValue.BATTLE_FINAL:
			if (!a.finalEntered)
				throw Fail(ErrorCode.NOT_ENTERED, "final not entered");
			List<int> finals = r.D.StagesOfType(ProtocolValue.STAGE_FINAL, -1);
			stageId = finals.Count > 0 ? finals[a.finalStreak % finals.Count] : 13100000 + a.finalStreak + 1;
			break;
		case ProtocolValue.BATTLE_TIMEATTACK:
			round = Math.Max(1, Math.Min(3, r.Int("tac_round", 1)));
			List<int> tacs = r.D.StagesOfType(ProtocolValue.STAGE_TIMEATTACK, diff);
			stageId = tacs.Count > 0 ? tacs[Math.Min(round, tacs.Count) - 1] : 14000000 + diff * 1000 + round;
			if (round == 1)
			{
				_SpendStamina(r, r.D.Stage(stageId).cost);
				a.tacDiff = diff;
				a.tacRecords.Clear();
			}
			a.tacRound = round;
			break;
		default:
			throw Fail(ErrorCode.BAD_REQUEST, "battle kind " + kind);
		}

		StageDef stage = r.D.Stage(stageId);
		a.battle = new Battle { kind = kind == 0 ? "preliminary" : kind == 1 ? "final" : "tac", stage = stageId, diff = diff, round = round, started = r.Now };

		int lrig;
		JsonData deck = _AIDeckJson(r, stage, out lrig);
		JsonData res = r.Ok();
		res["battle_kind"] = kind;
		res["lrig_idx"] = lrig;
		res["lrig_name"] = lrig > 0 ? r.D.Card(lrig).name : string.Empty;
		res["ai_deck"] = deck;
		res["remain_stamina"] = a.stamina;
		res["remain_time"] = (long)StaminaRemain(r);
		res["dunjeon_idx"] = stageId;
		return res;
	}

	static JsonData PreliminaryEnter(Request r)
	{
		if (r.S.battleKind != ProtocolValue.BATTLE_PRELIMINARY)
			throw Fail(ErrorCode.WRONG_PERIOD, "no preliminary running");
		JsonData res = r.Ok();
		res["remain_ticket"] = r.A.ticket;
		return res;
	}

	static JsonData PreliminaryDropOut(Request r)
	{
		if (r.A.battle != null && r.A.battle.kind == "preliminary")
			r.A.battle = null;
		JsonData res = r.Ok();
		res["drop_check"] = 1;
		return res;
	}

	/// <summary>
	/// A preliminary match: 100 pt per difficulty step for a win, 10 for a loss. Each Reward_Data
	/// "Preliminary" tier passed is mailed; now_item is the last tier passed, next_* the next tier
	/// (its PT is the total to reach).
	/// </summary>
	static JsonData PreliminaryResult(Request r)
	{
		Account a = r.A;
		if (a.battle == null || a.battle.kind != "preliminary")
			throw Fail(ErrorCode.NO_BATTLE, "no preliminary battle started");
		bool win = r.Int("result") == 1;
		int pt = win ? 100 * (a.battle.diff + 1) : 10;
		int before = a.prePoint;
		a.prePoint += pt;
		a.battle = null;

		RewardRow now = null;
		RewardRow next = null;
		foreach (RewardRow row in r.D.Rewards("Preliminary"))
		{
			if (row.pt > before && row.pt <= a.prePoint)
			{
				RewardRow(r, a, "Preliminary", row);
				now = row;
			}
			else if (row.pt > a.prePoint && next == null)
			{
				next = row;
			}
		}

		JsonData res = r.Ok();
		res["result"] = win ? 1 : 0;
		res["now_pt"] = pt;
		res["now_item_idx"] = now != null && now.items.Count > 0 ? now.items[0][0] : 0;
		res["now_item_cnt"] = now != null && now.items.Count > 0 ? now.items[0][1] : 0;
		res["next_pt"] = next != null ? next.pt : 0;
		res["next_item_idx"] = next != null && next.items.Count > 0 ? next.items[0][0] : 0;
		res["next_item_cnt"] = next != null && next.items.Count > 0 ? next.items[0][1] : 0;
		return res;
	}

	/// <summary>
	/// Enters the final with one ticket (already entered: nothing is taken).
	/// </summary>
	static JsonData FinalEnter(Request r)
	{
		Account a = r.A;
		if (r.S.battleKind != ProtocolValue.BATTLE_FINAL)
			throw Fail(ErrorCode.WRONG_PERIOD, "no final running");
		if (!a.finalEntered)
		{
			Spend(r, "TICKET", 1);
			a.finalEntered = true;
			a.finalStreak = 0;
		}

		JsonData res = r.Ok();
		res["remain_ticket"] = a.ticket;
		return res;
	}

	static JsonData FinalDropOut(Request r)
	{
		r.A.finalEntered = false;
		r.A.finalStreak = 0;
		JsonData res = r.Ok();
		res["drop_check"] = 1;
		return res;
	}

	/// <summary>
	/// A final match: a win adds to the streak and mails the Reward_Data "Final" row of that streak;
	/// a loss ends the entry and the streak. ranking is by best streak.
	/// </summary>
	static JsonData FinalResult(Request r)
	{
		Account a = r.A;
		if (a.battle == null || a.battle.kind != "final")
			throw Fail(ErrorCode.NO_BATTLE, "no final battle started");
		bool win = r.Int("result") == 1;
		a.battle = null;

		RewardRow row = null;
		if (win)
		{
			a.finalStreak++;
			a.bestStreak = Math.Max(a.bestStreak, a.finalStreak);
			row = r.D.Rewards("Final").Find(x => x.pt == a.finalStreak);
			if (row != null)
				RewardRow(r, a, "Final", row);
		}
		else
		{
			a.finalEntered = false;
			a.finalStreak = 0;
		}

		JsonData res = r.Ok();
		res["score"] = a.bestStreak;
		res["consecutive"] = a.finalStreak;
		res["ranking"] = r.S.RankOf(a);
		res["next_lig"] = 0;
		res["now_item_idx"] = row != null && row.items.Count > 0 ? row.items[0][0] : 0;
		res["now_item_cnt"] = row != null && row.items.Count > 0 ? row.items[0][1] : 0;
		return res;
	}

	/// <summary>
	/// Re-enters the final after a loss for KEEP_TOURNAMENT_WM medals, keeping no streak.
	/// </summary>
	static JsonData KeepTournament(Request r)
	{
		if (r.S.battleKind != ProtocolValue.BATTLE_FINAL)
			throw Fail(ErrorCode.WRONG_PERIOD, "no final running");
		if (!r.A.finalEntered)
		{
			Spend(r, "WM", KEEP_TOURNAMENT_WM);
			r.A.finalEntered = true;
		}
		JsonData res = r.Ok();
		res["result"] = 1;
		return res;
	}

	/// <summary>
	/// A time attack round. With a round started it is scored: a win records the round's time and a
	/// TAC_drop_Data reward (mailed) and gives the stage's exp, SP and ENA; a win of round 3 clears
	/// the stage. Without a round started (Result.SendTACEndResult sends the result again when the
	/// player leaves) it only reports the last run. time lists the won rounds of the run, which the
	/// next round 1 starts afresh.
	/// </summary>
	static JsonData TacResult(Request r)
	{
		Account a = r.A;
		bool scored = a.battle != null && a.battle.kind == "tac";
		if (!scored && a.tacRound <= 0)
			throw Fail(ErrorCode.NO_BATTLE, "no time attack played");
		bool win = r.Int("game_result") == 1;
		int round = scored ? a.battle.round : a.tacRound;

		int exp = 0, coin = 0, ena = 0;
		List<Card> cards = new List<Card>();
		List<int> mailed = new List<int>();
		if (scored)
		{
			StageDef stage = r.D.Stage(a.battle.stage);
			exp = win ? stage.rewardExp : stage.rewardExp / 5;
			coin = win ? stage.rewardGold : 0;
			ena = win ? stage.rewardEna : 0;
			if (win)
			{
				TacRecord rec = new TacRecord { round = round, seconds = (int)Math.Max(0, r.Long("time")) };
				int[] reward = _TacReward(r, round);
				rec.rewards.Add(reward);
				Reward(r, a, "Time attack", reward[0], reward[1], reward[2]);
				a.tacRecords.Add(rec);
				if (round >= 3)
					a.clearedStages.Add(stage.id);
			}
			Tick(r);
			AddUserExp(r, exp);
			a.sp += coin;
			a.ena += ena;
			cards = GiveCards(r, _Drops(r, stage, win), "Time attack", mailed);
			a.battle = null;
		}

		JsonData times = Json.Arr();
		foreach (TacRecord rec in a.tacRecords)
		{
			JsonData j = Json.Obj();
			j["time_round"] = rec.round;
			j["time_second"] = rec.seconds;
			for (int i = 0; i < 3; ++i)
			{
				j["reward_" + (i + 1)] = i < rec.rewards.Count ? rec.rewards[i][0] : 0;
				j["reward_" + (i + 1) + "_cnt"] = i < rec.rewards.Count ? rec.rewards[i][1] : 0;
			}
			times.Add(j);
		}

		JsonData res = r.Ok();
		res["time"] = times;
		res["round"] = round;
		res["lrig_exp"] = ena;
		res["game_point"] = coin;
		res["user_exp"] = exp;
		res["slot_max"] = a.slotMax;
		res["stamina_max"] = r.D.StaminaMax(a.level);
		res["user_lv"] = a.level;
		res["get_card"] = _GetCards(r, cards);
		res["msg_card"] = _MsgCards(mailed);
		return res;
	}

	/// <summary>
	/// A round reward: a TAC_drop_Data row picked by rate, else 100 SP per round.
	/// </summary>
	static int[] _TacReward(Request r, int round)
	{
		List<JsonData> rows = r.D.T.Rows("TAC_drop", null).FindAll(x => Json.Int(x, "rate", 0) > 0 && Json.Int(x, "item_0_id", 0) > 0);
		if (rows.Count > 0)
		{
			int total = rows.Sum(x => Json.Int(x, "rate", 0));
			int roll = r.D.Rnd.Next(total);
			foreach (JsonData row in rows)
			{
				roll -= Json.Int(row, "rate", 0);
				if (roll < 0)
				{
					int main = Json.Int(row, "item_0_main_param", 0);
					int amount = Json.Int(row, "item_0_amount", 0);
					return new int[] { Json.Int(row, "item_0_id", 0), amount > 0 ? amount : Math.Max(1, main), main };
				}
			}
		}
		return new int[] { ItemId.SP, 100 * round, 100 * round };
	}

	/// <summary>
	/// One page (offset = page number, 30 a page) of the ranking by best final streak.
	/// </summary>
	static JsonData Ranking(Request r)
	{
		int page = Math.Max(0, r.Int("offset"));
		List<Account> ranked = r.S.Ranked();
		JsonData list = Json.Arr();
		for (int i = page * RANK_PAGE_SIZE; i < ranked.Count && i < (page + 1) * RANK_PAGE_SIZE; ++i)
		{
			JsonData j = Json.Obj();
			j["user_ranking"] = i + 1;
			j["user_nick_str"] = ranked[i].nick;
			j["user_consecutive"] = ranked[i].bestStreak;
			list.Add(j);
		}

		JsonData res = r.Ok();
		res["my_ranking"] = r.S.RankOf(r.A);
		res["my_consecutive"] = r.A.finalStreak;
		res["flag_last_page"] = (page + 1) * RANK_PAGE_SIZE >= ranked.Count ? 1 : 0;
		res["rank_list"] = list;
		return res;
	}
}
