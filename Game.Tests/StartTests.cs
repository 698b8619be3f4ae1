using System.IO;
using UnityEngine;
using Xunit;

// The start path played from the Player with command scripts, against the server stand-in.
public class StartTests
{
	// One data folder for these runs: the first one downloads the patch, the rest reuse it.
	static readonly string s_data = Path.Combine(Path.GetTempPath(), "game-start-tests-" + System.Environment.ProcessId);
	// The title's buttons show once the patch is in and the tables are loaded.
	const string Ready = "waitfor UITitle(Clone)/GrpBtns/BtnStart 120\n";
	const string Patch = "wait 2\nclick BtnAgree\n" + Ready;
	static bool s_patched;
	// From the first login of the day through the daily bonus to the lobby.
	const string Lobby = "click UIPopupMSReward(Clone)/BtnOK\nclick UIPopupMission(Clone)/BtnClose\nclick BtnGet\nwait 3\nclick UIPopupMSReward(Clone)/BtnOK\nwait 3\nscreen\n";

	static string Run(string script, bool agreed)
	{
		NetTests.StartServer();
		EngineHost.Reset();
		Application.SetPersistentDataPath(s_data);
		PlayerPrefs.Reload();
		// A new start: no account and no battle kept from an earlier run.
		SelectorData.MyData = new MyInstanceData();
		SelectorData.InGameData = new InGameData();
		// The first run downloads the patch; later ones find it in the data folder.
		string title = s_patched ? "wait 5\n" : Ready;
		s_patched = true;
		return PlayerTests.RunPlayer((agreed ? title : Patch) + script + "quit\n");
	}

	[Fact]
	public void FirstRunRefusesBadNicknamesThenPlaysTheTutorialAndCreatesTheAccount()
	{
		PlayerPrefs.DeleteAll();
		string taps = string.Concat(System.Linq.Enumerable.Repeat("click TapArea\nwait 0.6\n", 12));
		string output = Run("click BtnStart\nwait 2\nclick BtnOK\nwait 1\nscreen\nclick MessageBox/BtnOK\n" +
			"type InputNickName badword\nclick BtnOK\nwait 1\nscreen\nclick MessageBox/BtnOK\n" +
			"type InputNickName Tester\nclick BtnOK\nwait 1\nclick MessageBox/BtnOK\nwait 3\nscreen\n" + taps +
			"wait 2\nclick BtnRight\nwait 1\nclick BtnSelect\nwait 1\nclick MessageBox/BtnOK\nwait 3\n" + taps +
			"click BtnBooster\nwait 2\nclick Booster/ListWM/Grid/001.Item/BtnBuy\nwait 4\nscreen\nclick PackFirst\nwait 3\n" +
			"click BtnSkipAll\nwait 6\nclick BtnOK\nwait 3\n" + taps +
			"waitfor UITutorialEnd(Clone)/GameStart(Clone)/BtnStart 600\nscreen\nclick BtnStart\nwait 10\n" + Lobby +
			// The same session is out of tutorial mode: Escape offers to quit, and the SP booster is
			// bought from the store, first the free daily pull, then the paid pack.
			"key Escape\nwait 1\nscreen\nclick MessageBox/BtnCancel\nclick BtnShop\nwait 3\nclick BtnBooster\nwait 2\nclick TabSP\nwait 1\n" +
			"click Booster/ListSP/Grid/002.Item/BtnBuy\nwait 1\nclick MessageBox/BtnOK\nwait 4\nclick PackFirst\nwaitfor UIGatCha(Clone)/BtnOK 30\nclick BtnOK\nwait 4\n" +
			"click UIPopupMSReward(Clone)/BtnOK\nclick UIPopupMission(Clone)/BtnClose\nclick TabSP\nwait 1\n" +
			"click Booster/ListSP/Grid/002.Item/BtnBuy\nwait 1\nclick MessageBox/BtnOK\nwait 4\nscreen\n", false);
		string[] screens = output.Split("--- screen ---");
		Assert.Equal(9, screens.Length);
		Assert.Contains("名前は2～8文字で入力してください。", screens[1]);
		Assert.Contains("使用できない言葉が含まれています。", screens[2]);
		// The tutorial's speaker introduces herself by name.
		Assert.Contains("UIStory(Clone)/Script/LabelName  label=\"シロネ\"", screens[3]);
		// The free pack of the tutorial is opened.
		Assert.Contains("UIGatCha(Clone)/PackFirst", screens[4]);
		Assert.Contains("UITutorialEnd", screens[5]);
		Assert.Equal("LobbyScene", Application.loadedLevelName);
		Assert.True(SelectorData.MyData.UID > 0);
		// The second starting lrig (red) was picked: the lobby shows its illustration.
		Assert.Contains("label=\"Tester\"", screens[6]);
		Assert.Contains("texture=illust_lr_001", screens[6]);
		int sp = int.Parse(System.Text.RegularExpressions.Regex.Match(screens[6], "Status/LabelSP  label=\"([0-9,]+)\"").Groups[1].Value.Replace(",", ""));
		Assert.Contains("MessageBox/LabelMessage  label=\"ゲームを終了しますか？\"", screens[7]);
		// Only the tutorial's pull was start_gacha; the SP pack is paid for.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "\\{\"cmd\":\"start_gacha\"\\}"));
		Assert.Contains("UIGatCha(Clone)/PackFirst", screens[8]);
		Assert.Equal(sp - 1000, SelectorData.MyData.GetCurrency(CURRENCY.SP));
	}

	// Creates a new account on the server stand-in, with the starting lrig at lrigAtt in their
	// list, logs it in by UUID from the title to the lobby, then runs the script. The job tests
	// start here.
	public static string InLobby(string nickName, string script, bool hintsSeen = true, int lrigAtt = 0)
	{
		NetTests.StartServer();
		EngineHost.Reset();
		Application.SetPersistentDataPath(s_data);
		PlayerPrefs.DeleteAll();
		SelectorData.MyData = new MyInstanceData();
		SelectorData.MyData.LoadFirstData();
		SelectorData.MyData.NickName = nickName;
		SelectorData.MyData.firstData.lrigAtt = lrigAtt;
		Assert.Equal(0, NetTests.Send(eReq.StartLogin));
		SelectorData.MyData.UUID = SelectorData.MyData.firstData.UUID;
		PlayerPrefs.SetInt("TermsAgree", 1);
		// The main-menu hints (TutorialFirstIn 2 and 3) count as answered unless a test asks for them.
		if (hintsSeen)
			PlayerPrefs.SetString("FirstInData", "[2,3]");
		return Run("click BtnStart\nwait 8\n" + Lobby + script, true);
	}

	[Fact]
	public void ReturningUserLogsInByUuidStraightToTheLobby()
	{
		string output = InLobby("Comeback", "");
		Assert.Equal("LobbyScene", Application.loadedLevelName);
		Assert.True(SelectorData.MyData.UID > 0);
		Assert.Contains("label=\"Comeback\"", output);
	}

	[Fact]
	public void WrongPasswordShowsTheErrorAndTheLoginPopupAgain()
	{
		PlayerPrefs.DeleteAll();
		string output = Run("click BtnLogin\nwait 1\ntype InputID nobody1\ntype InputPassword secret1\nclick UIPopUpLogin(Clone)/BtnOK\nwait 2\nscreen\n", false);
		Assert.Contains("このIDは登録されていません。", output);
		Assert.Contains("UIPopUpLogin(Clone)/BtnOK", output.Substring(output.LastIndexOf("--- screen ---")));
	}
}
