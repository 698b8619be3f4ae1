/*
 * Replays tutorials from the menu and checks the deck button's first-visit hint, with dumps read
 * from 2, the first after the lobby's arrival screen.
 */
using System.Linq;
using Xunit;

// The feature tutorials played from the Player against the server stand-in: replays chosen in the
// menu and the first-visit hints of the main-menu buttons.
public class TutorialTests
{
	// Enough taps for a two-line script to reach its end.
	static readonly string Taps = string.Concat(Enumerable.Repeat("click TapArea\nwait 0.6\n", 5));

	static string Replay(string id)
	{
		// Appends id to "Btn_0000000", so "2" gives Btn_00000002; dumps the script's first screen
		// and the screen after the taps.
		return "click BtnMenu\nwait 1\nclick BtnTutorial\nwait 1\nclick Btn_0000000" + id + "\nwait 3\nscreen\n" + Taps + "screen\n";
	}

	[Fact]
	public void ReplaysChosenOnOtherScreensRunToTheirEndThenABoosterIsBought()
	{
		// Dumps 2 and 3 come from replay 2, 4 and 5 from replay 1, and 6 from the WM booster
		// bought after them.
		string output = StartTests.InLobby("Replayer", Replay("2") + Replay("1") +
			"click BtnShop\nwait 3\nclick BtnBooster\nwait 2\nclick Booster/ListWM/Grid/001.Item/BtnBuy\nwait 1\nclick MessageBox/BtnOK\nwait 4\nscreen\n");
		string[] screens = output.Split("--- screen ---");
		Assert.Contains("ここはクエスト。", screens[2]);
		Assert.DoesNotContain("UIPopUpFirstInScript", screens[3]);
		Assert.Contains("ここはホーム。", screens[4]);
		Assert.DoesNotContain("UIPopUpFirstInScript", screens[5]);
		Assert.Contains("UIGatCha(Clone)/PackFirst", screens[6]);
		Assert.False(TutorialMng.IsProgressing);
	}

	[Fact]
	public void FirstTapOnAMainMenuButtonOffersItsHintThenTheSecondGoesStraightThrough()
	{
		// The first BtnDeck asks about the hint instead of opening the deck (2); OK plays the deck
		// script (3); after the taps and a trip home, BtnDeck opens UIDeck directly (4).
		string output = StartTests.InLobby("Hinted", "click BtnDeck\nwait 1\nscreen\nclick MessageBox/BtnOK\nwait 3\nscreen\n" + Taps +
			"click BtnHome\nwait 3\nclick BtnDeck\nwait 3\nscreen\n", false);
		string[] screens = output.Split("--- screen ---");
		Assert.Contains("LabelMessage  label=\"デッキの説明を見ますか？\"", screens[2]);
		Assert.DoesNotContain("UIDeck(Clone)", screens[2]);
		Assert.Contains("ここはデッキ。バトルで使うデッキを作れるよ。", screens[3]);
		Assert.Contains("UIDeck(Clone)/SubMenu/BtnEdit", screens[4]);
		Assert.DoesNotContain("MessageBox", screens[4]);
		Assert.DoesNotContain("UIPopUpFirstInScript", screens[4]);
		Assert.True(SelectorData.MyData.IsClearFirstIn(3));
		Assert.False(TutorialMng.IsProgressing);
	}
}
