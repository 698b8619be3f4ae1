extern alias server;
using System;
using System.Reflection;
using Xunit;

// The battle menu's modes played from the Player up to the battle start: event battle, the infinite
// battle's preliminary and final rounds, time attack, their reward lists and the ranking.
public class InfiniteBattleTests
{
	const string Mugen = "click MainMenu/BtnBattle\nwait 3\nclick Menu/BtnBattle/Image\nwait 2\n";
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
		string output = InLobby("Prelim", 0, Mugen + "screen\nclick Preliminary/BtnReward\nwait 1\nscreen\n" +
			"click UIPopUpMBPReward(Clone)/BtnClose\nwait 1\nclick Preliminary/BtnStart\nwait 2\nscreen\n" +
			"click LevelSelect/Easy/BtnSelect\nwait 2\n" + FirstDeck + "click UIBattleStart(Clone)/BtnStart\nwait 20\n");
		string[] screens = Screens(output);
		Assert.Contains("Mugen/Preliminary/LabelPoint  label=\"0pt\"", screens[0]);
		Assert.Contains("Mugen/Preliminary/Reward/LabelRewardPoint  label=\"100pt\"", screens[0]);
		// The preliminary reward tiers: 0 pt of 100 to the next.
		Assert.Contains("Grid/Item_00000300/LabelItemNames  label=\"本戦チケット 1枚\"", screens[1]);
		Assert.Contains("UIPopUpMBPReward(Clone)/LabelNextRewardPoint  label=\"100pt\"", screens[1]);
		Assert.Contains("LevelSelect/Normal/LabelNpcName  label=\"予選の相手B\"", screens[2]);
		Assert.Contains("UIBattleStart(Clone)/LabelNPCName  label=\"予選の相手A\"", screens[3]);
		Assert.Contains("UIBattleStart(Clone)/TitleMugen", screens[3]);
		Assert.Equal(BATTLE_TYPE.PRELIMINARY, SelectorData.InGameData._BattleType);
		Assert.Equal(13000001, SelectorData.InGameData._StageIdx);
		Assert.Equal(1100001, SelectorData.InGameData._AILrigIdx);
		// The start button leads into the battle.
		Assert.Equal("InGameScene", UnityEngine.Application.loadedLevelName);
	}

	[Fact]
	public void FinalSpendsTheTicketToEnterAndReachesTheBattleStart()
	{
		string output = InLobby("Finalist", 1, Mugen + "screen\nclick Final/BtnStart\nwait 1\nscreen\n" +
			"click UIPopUpFinalEnter(Clone)/BtnOK\nwait 2\n" + FirstDeck);
		string[] screens = Screens(output);
		Assert.Contains("Mugen/Final/BtnStart  [button]", screens[0]);
		Assert.Contains("UIPopUpFinalEnter(Clone)/LabelTicketUsing  label=\"本戦チケット 1枚 → 0枚\"", screens[1]);
		Assert.Contains("UIBattleStart(Clone)/ExtInfos/LabelWin  label=\"0連勝中\"", screens[2]);
		Assert.True(SelectorData.MyData.IsFinalBattleEntered);
		Assert.Equal(0, SelectorData.MyData.GetCurrency(CURRENCY.TICKET));
		Assert.Equal(BATTLE_TYPE.FINAL, SelectorData.InGameData._BattleType);
	}

	[Fact]
	public void TimeAttackTakesTheStaminaAndReachesTheBattleStart()
	{
		string output = InLobby("Racer", 2, Mugen + "screen\nclick TAC/Easy\nwait 2\n" + FirstDeck);
		string[] screens = Screens(output);
		Assert.Contains("TAC/Normal/LabelSTP  label=\"10\"", screens[0]);
		Assert.Contains("UIBattleStart(Clone)/LabelNPCName  label=\"タイムアタックA\"", screens[1]);
		Assert.Contains("UIBattleStart(Clone)/TitleTAC", screens[1]);
		Assert.Equal(14000001, SelectorData.InGameData._StageIdx);
		Assert.Equal(1, SelectorData.InGameData._TimeAttackRound);
		Assert.Equal(25, SelectorData.MyData.GetCurrency(CURRENCY.STAMINA));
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

	[Fact]
	public void RankingListsTheRankedPlayers()
	{
		server::State state = State();
		server::Account rival;
		lock (state.Lock) {
			rival = state.CreateAccount(Guid.NewGuid().ToString(), DateTime.Now, new Random(1));
			rival.nick = "Rival";
			rival.bestStreak = 5;
		}
		try {
			string output = InLobby("Ranker", 1, Mugen + "click Final/BtnRank\nwait 2\nscreen\n");
			string screen = LastScreen(output);
			Assert.Contains("UIPopUpMBRank(Clone)/LabelRank  label=\"1位～30位\"", screen);
			Assert.Matches("RankingItem_0+1/LabelUserName  label=\"Rival\"", screen);
			Assert.Contains("RankingItem_0000000001/LabelScore  label=\"5連勝\"", screen);
			Assert.Contains("UIPopUpMBRank(Clone)/LabelMyRank  label=\"0位\"", screen);
		} finally {
			rival.bestStreak = 0;
		}
	}
}
