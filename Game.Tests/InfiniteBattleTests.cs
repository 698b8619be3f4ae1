extern alias server;
using System;
using System.Reflection;
using Xunit;

// The battle menu's modes played from the Player up to the battle start: event battle, the infinite
// battle's preliminary and final rounds, time attack, their reward lists and the ranking.
public class InfiniteBattleTests
{
	const string Mugen = "click MainMenu/BtnBattle\nwait 3\nclick Menu/BtnBattle/Image\nwait 2\n";
	// The same through a screen of the battle menu with the banner of the mode running.
	const string MenuThenMugen = "click MainMenu/BtnBattle\nwait 3\nscreen\nclick Menu/BtnBattle/Image\nwait 2\n";
	const string FirstDeck = "click Grid/ItemDeck(Clone)/BtnSelect\nwait 4\nscreen\n";

	// The in-process server stand-in's state (NetTests starts it).
	static server::State State()
	{
		NetTests.StartServer();
		object srv = typeof(NetTests).GetField("s_server", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		return (server::State)srv.GetType().GetField("m_state", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(srv);
	}

	// Runs the script in the lobby while the server runs the given battle kind (0 preliminary, 1 final,
	// 2 time attack).
	static string InLobby(string nickName, int battleKind, string script)
	{
		server::State state = State();
		state.battleKind = battleKind;
		try {
			return StartTests.InLobby(nickName, script);
		} finally {
			state.battleKind = 0;
		}
	}

	// Plays the hand for about the given seconds: the first three cards, every 3 s.
	static string PlayCards(int seconds)
	{
		return string.Concat(System.Linq.Enumerable.Repeat("card 0\ncard 1\ncard 2\nwait 3\n", seconds / 3));
	}

	// The screens the script printed, after the lobby's.
	static string[] Screens(string output)
	{
		string[] all = output.Split("--- screen ---");
		return all[2..];
	}

	static string LastScreen(string output)
	{
		return output.Substring(output.LastIndexOf("--- screen ---"));
	}

	[Fact]
	public void EventBattleShowsItsFixedTitleAndCosts()
	{
		string output = InLobby("Eventer", 0, "click MainMenu/BtnBattle\nwait 3\nclick Menu/BtnEvent\nwait 2\nscreen\n");
		string screen = LastScreen(output);
		Assert.Contains("TitleBar/LabelTitle  label=\"イベントクエスト\"", screen);
		Assert.Contains("Event/Title/LabelTitle  label=\"オープン イベント\"", screen);
		Assert.Contains("Event/Hard/LabelSTP  label=\"3\"", screen);
	}

	[Fact]
	public void PreliminaryShowsItsRewardsPicksAnOpponentAndADeckAndStartsTheBattle()
	{
		string output = InLobby("Prelim", 0, MenuThenMugen + "screen\nclick Preliminary/BtnReward\nwait 1\nscreen\n" +
			"click UIPopUpMBPReward(Clone)/BtnClose\nwait 1\nclick Preliminary/BtnStart\nwait 2\nscreen\n" +
			"click LevelSelect/Easy/BtnSelect\nwait 2\n" + FirstDeck + "click UIBattleStart(Clone)/BtnStart\nwait 20\n");
		string[] screens = Screens(output);
		Assert.Contains("Menu/BtnBattle/Image  texture=banner_battle_mugen", screens[0]);
		Assert.Contains("Mugen/Preliminary/LabelPoint  label=\"0pt\"", screens[1]);
		Assert.Contains("Mugen/Preliminary/Reward/LabelRewardPoint  label=\"100pt\"", screens[1]);
		// The preliminary reward tiers: 0 pt of 100 to the next.
		Assert.Contains("Grid/Item_00000300/LabelItemNames  label=\"本戦チケット 1枚\"", screens[2]);
		Assert.Contains("UIPopUpMBPReward(Clone)/LabelNextRewardPoint  label=\"100pt\"", screens[2]);
		Assert.Contains("LevelSelect/Normal/LabelNpcName  label=\"予選の相手B\"", screens[3]);
		Assert.Contains("UIBattleStart(Clone)/LabelNPCName  label=\"予選の相手A\"", screens[4]);
		Assert.Contains("UIBattleStart(Clone)/TitleMugen", screens[4]);
		Assert.Equal(BATTLE_TYPE.PRELIMINARY, SelectorData.InGameData._BattleType);
		Assert.Equal(13000001, SelectorData.InGameData._StageIdx);
		Assert.Equal(1100001, SelectorData.InGameData._AILrigIdx);
		// The start button leads into the battle.
		Assert.Equal("InGameScene", UnityEngine.Application.loadedLevelName);
	}

	// J43, J47, J49, J46: the ticket enters the final; the first round is won and its streak shown,
	// the next round offered; then the ranking lists the player below a rival.
	[Fact]
	public void FinalSpendsTheTicketWinsARoundAndRanksThePlayer()
	{
		server::State state = State();
		server::Account rival;
		lock (state.Lock) {
			rival = state.CreateAccount(Guid.NewGuid().ToString(), DateTime.Now, new Random(1));
			rival.nick = "Rival";
			rival.bestStreak = 5;
		}
		try {
			string output = InLobby("Finalist", 1, MenuThenMugen + "screen\nclick Final/BtnStart\nwait 1\nscreen\n" +
				"click UIPopUpFinalEnter(Clone)/BtnOK\nwait 2\n" + FirstDeck + "click UIBattleStart(Clone)/BtnStart\nwait 15\n" + PlayCards(45) +
				"waitfor Result/TouchScreen 150\nclick TouchScreen\nwait 1\nscreen\nclick TouchScreen\nwait 3\nscreen\n" +
				"click UIBattleStart(Clone)/BtnBack\nwait 3\n" + Mugen + "click Final/BtnRank\nwait 2\nscreen\n");
			string[] screens = Screens(output);
			Assert.Contains("Menu/BtnBattle/Image  texture=banner_battle_final", screens[0]);
			Assert.Contains("Mugen/Final/BtnStart  [button]", screens[1]);
			Assert.Contains("UIPopUpFinalEnter(Clone)/LabelTicketUsing  label=\"本戦チケット 1枚 → 0枚\"", screens[2]);
			Assert.Contains("UIBattleStart(Clone)/ExtInfos/LabelWin  label=\"0連勝中\"", screens[3]);
			Assert.Equal(0, SelectorData.MyData.GetCurrency(CURRENCY.TICKET));
			// The round is won: one win in a row, second behind the rival; the next round is offered.
			Assert.Contains("Result/FinalWin/Point/Score  label=\"1勝\"", screens[4]);
			Assert.Contains("Result/FinalWin/Rank/Score  label=\"2位\"", screens[4]);
			Assert.Contains("UIBattleStart(Clone)/ExtInfos/LabelWin  label=\"1連勝中\"", screens[5]);
			Assert.True(SelectorData.MyData.IsFinalBattleEntered);
			Assert.Equal(BATTLE_TYPE.FINAL, SelectorData.InGameData._BattleType);
			Assert.Contains("UIPopUpMBRank(Clone)/LabelRank  label=\"1位～30位\"", screens[6]);
			Assert.Matches("RankingItem_0+1/LabelUserName  label=\"Rival\"", screens[6]);
			Assert.Contains("RankingItem_0000000001/LabelScore  label=\"5連勝\"", screens[6]);
			Assert.Contains("RankingItem_0000000002/LabelUserName  label=\"Finalist\"", screens[6]);
			Assert.Contains("RankingItem_0000000002/LabelScore  label=\"1連勝\"", screens[6]);
			Assert.Contains("UIPopUpMBRank(Clone)/LabelMyRank  label=\"2位\"", screens[6]);
		} finally {
			rival.bestStreak = 0;
		}
	}

	// J44, J47, J49: time attack easy from its banner; round 1 is won and round 2 starts in place;
	// with rounds 2 and 3 won it ends on the table of the run's times, and the battle menu shows
	// easy cleared.
	[Fact]
	public void TimeAttackIsWonInThreeRoundsThenEndsOnTheTimeTable()
	{
		const string Round = "waitfor TACClear/Ena/Score 150\n";
		const string Next = "click BtnBlind\nwait 1\nclick BtnBlind\nwait 8\n";
		string output = InLobby("Racer", 2, MenuThenMugen + "screen\nclick TAC/Easy\nwait 2\n" + FirstDeck +
			"click UIBattleStart(Clone)/BtnStart\nwait 15\n" + PlayCards(60) + Round + "screen\n" + Next + "screen\n" +
			PlayCards(60) + Round + Next + PlayCards(60) + Round + Next +
			"waitfor Result/TACResult/OK 30\nscreen\nclick Result/TACResult/OK\nwait 8\nscreen\n");
		string[] screens = Screens(output);
		Assert.Contains("Menu/BtnBattle/Image  texture=banner_battle_tac", screens[0]);
		Assert.Contains("TAC/Normal/LabelSTP  label=\"10\"", screens[1]);
		Assert.DoesNotContain("TAC/Easy/Clear", screens[1]);
		Assert.Contains("UIBattleStart(Clone)/LabelNPCName  label=\"タイムアタックA\"", screens[2]);
		Assert.Contains("UIBattleStart(Clone)/TitleTAC", screens[2]);
		Assert.Equal(14000001, SelectorData.InGameData._StageIdx);
		Assert.Contains("Result/TACClear/Label  label=\"ROUND CLEAR\"", screens[3]);
		// Round 2 runs in the same scene.
		Assert.Contains("IngameManager/Hud/State  label=\"BATTLE\"", screens[4]);
		Assert.DoesNotContain("no bundle file", output);
		// Each record's reward shows its count.
		for (int i = 0; i < 3; i++) {
			Assert.Matches("Result/TACResult/Reward" + i + "/Record  label=\"[0-9:]+\"", screens[5]);
			Assert.Contains("Result/TACResult/Reward" + i + "/Item0/Count  label=\"" + (i + 1) * 100 + "\"", screens[5]);
		}
		Assert.Contains("Result/TACResult/OK  [button]", screens[5]);
		Assert.True(SelectorData.MyData.IsCleared(14000001));
		Assert.Contains("TAC/Easy/Clear  sprite=clear", screens[6]);
	}

	[Fact]
	public void FinalRewardsListRankBandsThenStreakTiers()
	{
		string output = InLobby("Viewer", 1, Mugen + "click Final/BtnReward\nwait 1\nscreen\nclick Tab1\nwait 1\nscreen\n");
		string[] screens = Screens(output);
		Assert.Contains("RankRewards/Grid/Item_00000011/LabelItemNames  label=\"本戦チケット 3枚\"", screens[0]);
		Assert.Contains("LabelRank  label=\"4位 ~ 10位\"", screens[0]);
		Assert.DoesNotContain("FinalRewards/Grid", screens[0]);
		Assert.Contains("FinalRewards/Grid/Item_00000005/LabelRank  label=\"5連勝\"", screens[1]);
		Assert.DoesNotContain("RankRewards/Grid", screens[1]);
	}
}
