using System.Linq;
using Xunit;

// Story and daily battles played from the lobby through the Player: the battle, its result and
// the way back.
public class BattleTests
{
	// Plays the hand for about the given seconds: the first three cards, every 3 s.
	static string PlayCards(int seconds)
	{
		return string.Concat(Enumerable.Repeat("card 0\ncard 1\ncard 2\nwait 3\n", seconds / 3));
	}

	// J38, J47, J49, J39: story 1-1 easy: its first half, the battle won by playing the hand, the
	// result with the level-up effect and box, the second half, the cleared mark; then the episode
	// again from the story recalls.
	[Fact]
	public void StoryEpisodeIsWonByPlayingTheHandThenRewatchedFromTheMenu()
	{
		string output = StartTests.InLobby("Story",
			"click BtnQuest\nwait 3\nclick StorySelect/Parts/Episode_999999998\nwait 2\nclick DiffSelect/Easy\nwait 2\n" +
			"click ItemDeck(Clone)/BtnSelect\nwait 3\nscreen\nclick UIStory(Clone)/TapArea\nwait 12\n" + PlayCards(45) +
			"waitfor levelup(Clone) 120\nhand\nscreen\nwaitfor MessageBox/BtnOK 10\nscreen\nclick MessageBox/BtnOK\n" +
			"click BtnBlind\nwait 1\nclick BtnBlind\nwait 15\nscreen\nclick UIStory(Clone)/TapArea\nwait 4\nscreen\n" +
			"click BtnMenu\nwait 1\nclick BtnStoryRecalls\nwait 3\nclick UIStoryMenu(Clone)/Parts/Episode_999999998\nwait 3\nscreen\n" +
			"click UIStory(Clone)/TapArea\nwait 2\nclick UIStory(Clone)/TapArea\nwait 3\nscreen\n");
		string[] screens = output.Split("--- screen ---");
		Assert.Equal(9, screens.Length);
		Assert.Contains("UIStory(Clone)/Script/LabelScript  label=\"ここから物語が始まるよ。\"", screens[2]);
		// The hand was played onto the field and the enemy's lrig fell.
		Assert.Contains("STORY _WAITINGEND", screens[2]);
		Assert.Contains("ally 0: ", screens[2]);
		Assert.Matches("enemy  lr_001 hp -?[0-9]+ x [0-9]+ die", screens[2]);
		// The win raised the level: the level-up effect over the result, then its box.
		Assert.Contains("TopUIEffectCamera/levelup(Clone)  sprite=levelup", screens[3]);
		Assert.Contains("Result/ClearObj/Title  label=\"CLEAR\"", screens[3]);
		Assert.Contains("MessageBox/LabelTitle  label=\"レベルアップ！\"", screens[4]);
		Assert.True(SelectorData.MyData.AccountLevel > 1);
		Assert.Contains("Result/ClearObj/SP/Score  label=\"100\"", screens[4]);
		Assert.Contains("label=\"おつかれさま！次のお話に進もう。\"", screens[5]);
		Assert.Contains("UIQuest(Clone)/DiffSelect/Easy/Cleared", screens[6]);
		Assert.True(SelectorData.MyData.IsCleared(12000001));
		Assert.Contains("label=\"ここから物語が始まるよ。\"", screens[7]);
		Assert.Contains("UIStoryMenu(Clone)/Parts/Episode_999999998/Label  label=\"第1話\"", screens[8]);
	}

	// J40, J47, J48, J49: today's easy daily battle; within its first minute the lower of two arts
	// cards is fired; the lrig falls, one medal continues it, then the pause button gives it up and
	// the result leads back to the battle menu.
	[Fact]
	public void DailyBattleIsContinuedWithAMedalThenGivenUp()
	{
		string output = StartTests.InLobby("Daily",
			"click BtnBattle\nwait 3\nclick BtnDaily\nwait 2\nscreen\nclick Daily/Easy\nwait 2\nclick ItemDeck(Clone)/BtnSelect\nwait 45\nhand\narts 0\nhand\n" +
			"waitfor PopupRetry/Agree 600\nscreen\nclick PopupRetry/Agree\nwait 3\nhand\nclick PauseBtn\nwait 1\nclick PopupGiveUp/Agree\nwait 6\nscreen\nclick FailObj/Back\nwait 15\nscreen\n");
		string[] screens = output.Split("--- screen ---");
		Assert.Equal(6, screens.Length);
		string day = SelectorData.MyData.ServerTime.DayOfWeek.ToString();
		Assert.Contains("UIBattle(Clone)/Daily/Title  sprite=daily_" + day, screens[2]);
		Assert.Contains("UIBattle(Clone)/Daily/Easy/LabelSTP  label=\"5\"", screens[2]);
		Assert.Contains("Popup/PopupRetry/Medal  label=\"100\"", screens[3]);
		// The continue took one medal and gave the lrig its hp back.
		Assert.Equal(99, SelectorData.MyData.GetCurrency(CURRENCY.WM));
		Assert.Contains("DAILY _BATTLE", screens[3]);
		Assert.Matches("main   lw_001 hp [1-9][0-9]+ ", screens[3]);
		// The hits filled the arts gauge; while the arts cards still slide in, the lower one fires
		// and leaves the other.
		string[] hands = screens[2].Split("--- battle ---");
		Assert.Matches("_BATTLE time [1-5][0-9]\\.", hands[1]);
		Assert.Contains("arts 1: ", hands[1]);
		Assert.Contains("> arts 0 arts_b001 -> field", hands[1]);
		Assert.DoesNotContain("arts 1: ", hands[2]);
		Assert.Contains("arts 0: ", hands[2]);
		Assert.Contains("Result/FailObj/Title  label=\"FAILED\"", screens[4]);
		Assert.Contains("UIBattle(Clone)", screens[5]);
		Assert.False(SelectorData.MyData.IsCleared(DIFFICULT.EASY));
	}
}
