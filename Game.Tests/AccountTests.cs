/*
 * Drives the Player through the account, profile, age, item-list and tutorial screens with command
 * scripts of clicks, typing, waits and screen dumps, then checks the dumps and
 * SelectorData.MyData. Most tests start through StartTests.InLobby, while InLobbyWithId first
 * registers an id on the server and keeps it on the device. Dumps are counted from the end, so
 * screens printed before a test's own script do not shift the indexes.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The account and profile jobs played from the lobby through the Player, against the server stand-in.
public class AccountTests
{
	const string Menu = "click BtnMenu\nwait 1\n";
	const string MyInfo = Menu + "click BtnMyInfo\nwait 3\n";

	/// <summary>
	/// Returns everything from the last screen marker on, marker included; output without a marker
	/// makes LastIndexOf give -1 and Substring throw.
	/// </summary>
	static string Last(string output)
	{
		return output.Substring(output.LastIndexOf("--- screen ---"));
	}

	// An id no earlier run has taken on a stand-in that may still be running.
	static string NewId()
	{
		// Ten of the 32 hex digits of the "N" format give a 12-character id, long enough where the
		// two-letter "ab" of the join test is refused.
		return "id" + System.Guid.NewGuid().ToString("N").Substring(0, 10);
	}

	[Fact]
	public void JoinChecksTheIdThenSavesItAndLogsInAgainWithIt()
	{
		string id = NewId();
		// Four dumps, in order: the refused two-letter id, the differing passwords, the matching
		// ones, and the lobby after BtnStart logs in again.
		string output = StartTests.InLobby("Joiner", Menu + "click BtnAccount\nwait 1\ntype InputID ab\nscreen\nclick MessageBox/BtnOK\n" +
			"type InputID " + id + "\ntype InputPassword1 secret1\ntype InputPassword2 secret2\nclick UIPopUpJoin(Clone)/BtnOK\nscreen\nclick MessageBox/BtnOK\n" +
			"type InputPassword2 secret1\nclick UIPopUpJoin(Clone)/BtnOK\nwait 2\nscreen\n" +
			"click MessageBox/BtnOK\nwait 30\nclick BtnStart\nwait 8\nscreen\n");
		string[] screens = output.Split("--- screen ---");
		Assert.Contains("IDは4～20文字で入力してください。", screens[screens.Length - 4]);
		Assert.Contains("パスワードが一致しません。", screens[screens.Length - 3]);
		Assert.Contains("機種変更用パスワードの設定が完了しました。", screens[screens.Length - 2]);
		// The saved id, an idlogin request and the unchanged nickname on the last screen show that
		// the second login used the new account.
		Assert.Equal(id, SelectorData.MyData.AccountID);
		Assert.Contains("\"cmd\":\"idlogin\"", output);
		Assert.Contains("label=\"Joiner\"", Last(output));
	}

	[Fact]
	public void ChangePasswordNeedsTheSameNewPasswordTwice()
	{
		string id = NewId();
		// The first dump, after two different new passwords, must still show the account id with
		// the mismatch message; the last follows the matching retry.
		string output = InLobbyWithId("Changer", id, "secret1", Menu + "click BtnAccount\nwait 1\n" +
			"type InputPassword1 newpass1\ntype InputPassword2 newpass2\nscreen\nclick MessageBox/BtnOK\n" +
			"type InputPassword2 newpass1\nclick UIPopUpAccount(Clone)/BtnOK\nwait 2\nscreen\n");
		string[] screens = output.Split("--- screen ---");
		Assert.Contains("LabelAccountKey  label=\"" + id + "\"", screens[screens.Length - 2]);
		Assert.Contains("パスワードが一致しません。", screens[screens.Length - 2]);
		Assert.Contains("パスワードを変更しました。", Last(output));
		Assert.Equal("newpass1", SelectorData.MyData.AccountPass);
		// A Login with the new password must give 0, the result InLobbyWithId treats as success,
		// so the change reached the server and not only MyData.
		Assert.Equal(0, NetTests.Send(eReq.Login, id, "newpass1"));
	}

	[Fact]
	public void PlayerCodeIsShownAndCopied()
	{
		string output = StartTests.InLobby("Coder", MyInfo + "click BtnID\nwait 1\nscreen\nclick BtnCopy\n");
		string code = SelectorData.MyData.CSCode;
		Assert.False(string.IsNullOrEmpty(code));
		Assert.Contains("UIPopUpID(Clone)/LabelInfo  label=\"" + code + "\"", Last(output));
		Assert.Equal(code, ClipboardHelper.CopyBuffer);
	}

	[Fact]
	public void NicknameChangeRefusesTheSameNameThenRenames()
	{
		// The current name is typed first and must be refused; the second try closes the popup and
		// names NewName in the message.
		string output = StartTests.InLobby("OldName", MyInfo + "click BtnNickChange\nwait 1\n" +
			"type InputNickName OldName\nclick UIPopUpNickChange(Clone)/BtnOK\nwait 1\nscreen\nclick MessageBox/BtnOK\n" +
			"type InputNickName NewName\nclick UIPopUpNickChange(Clone)/BtnOK\nwait 2\nscreen\n");
		string[] screens = output.Split("--- screen ---");
		Assert.Contains("現在の名前と同じです。", screens[screens.Length - 2]);
		Assert.Contains("LabelMessage  label=\"名前を「NewName」に変更しました。\"", Last(output));
		Assert.DoesNotContain("UIPopUpNickChange(Clone)", Last(output));
		Assert.Equal("NewName", SelectorData.MyData.NickName);
	}

	[Fact]
	public void AgeSelectAsksMinorsToConfirmAndSavesTheAgeBeforeTheMedalShop()
	{
		// BtnAge15 must bring the minors' confirmation and Cancel must close the age choice;
		// BtnAdult on the next try reaches the shop and stores 20, where the read's default 0
		// would mean nothing was stored.
		string output = StartTests.InLobby("Ager", "click BtnBuyWM\nwait 1\nclick BtnAge15\nwait 1\nscreen\n" +
			"click MessageBox/BtnCancel\nwait 1\nscreen\nclick BtnBuyWM\nwait 1\nclick BtnAdult\nwait 4\nscreen\n");
		string[] screens = output.Split("--- screen ---");
		Assert.Contains("未成年の方は保護者の同意を得てから購入してください。", screens[screens.Length - 3]);
		Assert.DoesNotContain("UIPopUpAgeSelect(Clone)/BtnAdult  [button]", screens[screens.Length - 2]);
		Assert.Contains("UIShop(Clone)", Last(output));
		Assert.Equal(20, PlayerPrefs.GetInt("User_Age", 0));
	}

	[Fact]
	public void MyInfoShowsTheDeckLrigAndTheAccountButtons()
	{
		string output = Last(StartTests.InLobby("Profile", MyInfo + "screen\n"));
		Assert.Contains("TitleBar/LabelTitle  label=\"プレイヤー情報\"", output);
		Assert.Matches("UIMyInfo\\(Clone\\)/Lrig/IllustFront  texture=illust_", output);
		Assert.Contains("UIMyInfo(Clone)/BtnNickChange  [button]", output);
		Assert.Contains("UIMyInfo(Clone)/BtnAccount  [button]", output);
	}

	// The first-card mission's reward (growth crystals) is taken from the mail after the
	// announcement and the SP mails; the list then holds it beside the starting ticket.
	[Fact]
	public void ItemListShowsOwnedItemsWithCounts()
	{
		string take = "click BtnTake\nwait 2\nclick MessageBox/BtnOK\n";
		// The first take opens a detail that is deleted, then four takes each dismiss a
		// MessageBox; x1 and x3 are checked apart from the names, so either item may hold either
		// count.
		string output = Last(StartTests.InLobby("Owner", SocialTests.FreePull + "waitfor UIPopupMSReward(Clone)/BtnOK 10\n" +
			"click UIPopupMSReward(Clone)/BtnOK\nwait 3\nclick UIPopupMission(Clone)/BtnClose\nclick TitleBar/BtnBack\nwait 3\nclick TitleBar/BtnBack\nwait 4\n" +
			"click BtnMail\nwait 1\nclick BtnTake\nwait 1\nclick UIPopupAncDetail(Clone)/BtnDelete\nwait 2\n" + take + take + take + take +
			"click UIPopupMailBox(Clone)/BtnClose\nwait 1\n" + Menu + "click BtnItemList\nwait 1\nscreen\n"));
		Assert.Contains("ItemListItem(Clone)/LabelName  label=\"本戦チケット\"", output);
		Assert.Contains("ItemListItem(Clone)/LabelName  label=\"成長の結晶（小）\"", output);
		Assert.Contains("ItemListItem(Clone)/LabelCount  label=\"x1\"", output);
		Assert.Contains("ItemListItem(Clone)/LabelCount  label=\"x3\"", output);
	}

	[Fact]
	public void TutorialSelectReplaysTheHomeScriptToItsEnd()
	{
		string output = StartTests.InLobby("Learner", Menu + "click BtnTutorial\nwait 1\nscreen\nclick Btn_00000001\nwait 2\nscreen\n" +
			"click TapArea\nwait 3\nclick TapArea\nwait 2\nscreen\n");
		string[] screens = output.Split("--- screen ---");
		Assert.Contains("Btn_00000001/Label  label=\"ホーム\"", screens[screens.Length - 3]);
		Assert.Contains("ここはホーム。", screens[screens.Length - 2]);
		Assert.DoesNotContain("UIPopUpFirstInScript(Clone)/Script", Last(output));
		Assert.False(TutorialMng.IsProgressing);
	}

	// As StartTests.InLobby, with an id and password registered on the stand-in and stored on the
	// device first, so the title logs in by id.
	static string InLobbyWithId(string nickName, string id, string pass, string script)
	{
		// The persistent data path is a temp folder named by process id, so other test processes
		// do not share its saved files.
		NetTests.StartServer();
		EngineHost.Reset();
		Application.SetPersistentDataPath(Path.Combine(Path.GetTempPath(), "game-account-tests-" + System.Environment.ProcessId));
		PlayerPrefs.DeleteAll();
		SelectorData.MyData = new MyInstanceData();
		SelectorData.MyData.LoadFirstData();
		SelectorData.MyData.NickName = nickName;
		// StartLogin and Join must both give 0 before the id, the password and the first data's
		// UUID go onto MyData.
		Assert.Equal(0, NetTests.Send(eReq.StartLogin));
		Assert.Equal(0, NetTests.Send(eReq.Join, id, pass, string.Empty));
		SelectorData.MyData.UUID = SelectorData.MyData.firstData.UUID;
		SelectorData.MyData.AccountID = id;
		SelectorData.MyData.AccountPass = pass;
		PlayerPrefs.SetInt("TermsAgree", 1);
		PlayerPrefs.Reload();
		// A fresh MyData leaves only what was stored, so the title must find the id there.
		SelectorData.MyData = new MyInstanceData();
		// The fixed prefix passes the title and the mission popups after login before the test's
		// script; the closing quit ends Program.Main.
		return PlayerTests.RunPlayer("wait 30\nclick BtnStart\nwait 8\nclick UIPopupMSReward(Clone)/BtnOK\nclick UIPopupMission(Clone)/BtnClose\n" +
			"click BtnGet\nwait 3\nclick UIPopupMSReward(Clone)/BtnOK\nwait 3\n" + script + "quit\n");
	}
}
