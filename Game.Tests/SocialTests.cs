/*
 * Plays lobby and menu features through the Player and checks the dumps, MyData and the calls the
 * platform classes record. Each test runs one script through StartTests.InLobby. Dumps are counted
 * from the front: index 0 is the text before the first marker and 1 the screen shown on arrival in
 * the lobby, so a script's own dumps start at 2. FreePull is shared with AccountTests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The lobby's news, mail and missions and the menu's serial, invitation, SNS, friend, option,
// help, Q&A and announcement screens, played from the Player against the server stand-in.
public class SocialTests
{
	/// <summary>
	/// Unlike AccountTests' prefix, the menu button is clicked by its MainMenu path.
	/// </summary>
	const string Menu = "click MainMenu/BtnMenu\nwait 1\n";
	// The shop's free SP pull: one card, then back to the booster shop.
	public const string FreePull = "click BtnShop\nwait 3\nclick BtnBooster\nwait 2\nclick TabSP\nwait 1\nclick Booster/ListSP/Grid/002.Item/BtnBuy\nwait 1\n" +
		"click MessageBox/BtnOK\nwait 4\nclick PackFirst\nwait 12\nclick BtnOK\n";

	static string[] Screens(string output)
	{
		return output.Split("--- screen ---");
	}

	// The three news pages show on the way in, then again from the news button.
	[Fact]
	public void NewsPagesThroughThreePagesThenASlideBannerOpensItsScene()
	{
		string next = "click UIPopUpNews(Clone)/BtnNext\nwait 1\n";
		// Screen 1 is the first news page, shown on arrival; 2 and 3 follow each Next; the third
		// Next closes the popup (4); BtnNews reopens it at page one (5); after three Nexts the
		// banner opens the shop (6).
		string output = StartTests.InLobby("News", next + "screen\n" + next + "screen\n" + next + "screen\n" +
			"click BtnNews\nwait 1\nscreen\n" + next + next + next +
			"click SlideBanner/ScrollView/Grid/ItemBanner(Clone)/Image\nwait 4\nscreen\n");
		string[] screens = Screens(output);
		Assert.Contains("UIPopUpNews(Clone)/Banner/LabelTitle  label=\"ようこそ\"", screens[1]);
		Assert.Contains("UIPopUpNews(Clone)/Banner/LabelTitle  label=\"新カード登場\"", screens[2]);
		Assert.Contains("UIPopUpNews(Clone)/Banner/LabelTitle  label=\"メンテナンス\"", screens[3]);
		Assert.DoesNotContain("UIPopUpNews(Clone)", screens[4]);
		Assert.Contains("UIPopUpNews(Clone)/Banner/LabelTitle  label=\"ようこそ\"", screens[5]);
		Assert.Contains("UIShop(Clone)", screens[6]);
		Assert.DoesNotContain("UIPopUpNews(Clone)", screens[6]);
	}

	[Fact]
	public void InfiniteBattleInfoOpensItsFullBannerWhichClosesBackToTheMenu()
	{
		// The info button must show the full banner inside UIBannerScene (2), and its close button
		// must return to the screen holding Preliminary/BtnInfo (3).
		string output = StartTests.InLobby("Poster", "click MainMenu/BtnBattle\nwait 3\nclick Menu/BtnBattle/Image\nwait 2\n" +
			"click Preliminary/BtnInfo\nwait 3\nscreen\nclick banner_mugen_pre(Clone)/BtnClose\nwait 2\nscreen\n");
		string[] screens = Screens(output);
		Assert.Contains("UIBannerScene(Clone)/banner_mugen_pre(Clone)/BtnClose  [button]", screens[2]);
		Assert.DoesNotContain("UIBannerScene(Clone)", screens[3]);
		Assert.Contains("Preliminary/BtnInfo", screens[3]);
	}

	[Fact]
	public void AnnouncementOpensTheWebViewOnTheAnnouncementPage()
	{
		string output = StartTests.InLobby("Notice", Menu + "click BtnAnnouncement\nwait 1\nscreen\nclick UIPopupAnnouncement(Clone)/BtnClose\nwait 1\nscreen\n");
		string[] screens = Screens(output);
		Assert.Contains("UIPopupAnnouncement(Clone)/BtnClose", screens[2]);
		Assert.DoesNotContain("UIPopupAnnouncement(Clone)", screens[3]);
		// One of the recorded native calls must load the announcement URL from
		// SelectorData.ServerInfo into SelectorWebview.
		Assert.Contains(AndroidJavaObject.calls, c => c.Contains("_RequestURL(SelectorWebview, " + SelectorData.ServerInfo.announcementURL + ")"));
	}

	[Fact]
	public void MailNoticeIsDeletedThenItemAndCardMailsAreTaken()
	{
		// A card comes by mail from a serial code; the mails are then taken from the top.
		string take = "click BtnTake\nwait 2\nclick MessageBox/BtnOK\n";
		// The serial code mails a card. In the list (2) the top mail is the notice, whose take
		// opens its detail (3); once it is deleted the next take gives SP (4), two more are
		// dismissed, and the last shows the card popup with no mail left (5).
		string output = StartTests.InLobby("Mail", Menu + "click BtnSerial\nwait 3\ntype Grid/0/Input SERIAL-CARD\nclick Grid/0/BtnSend\nwait 2\n" +
			"click UIPopupMSReward(Clone)/BtnOK\nclick TitleBar/BtnBack\nwait 4\n" +
			"click BtnMail\nwait 1\nscreen\nclick BtnTake\nwait 1\nscreen\n" +
			"click UIPopupAncDetail(Clone)/BtnDelete\nwait 2\nclick BtnTake\nwait 2\nscreen\nclick MessageBox/BtnOK\n" +
			take + take + "click BtnTake\nwait 2\nscreen\n");
		string[] screens = Screens(output);
		Assert.Contains("LabelMsg  label=\"お知らせ\"", screens[2]);
		Assert.Contains("LabelMsg  label=\"SupportからSPが届きました。\"", screens[2]);
		Assert.Contains("UIPopupAncDetail(Clone)/LabelMessage", screens[3]);
		Assert.Contains("SP×5000を受け取りました。", screens[4]);
		Assert.DoesNotContain("LabelMsg  label=\"お知らせ\"", screens[4]);
		Assert.Contains("UIPopupGetMailCard(Clone)/LabelDesc  label=\"Serialから", screens[5]);
		Assert.DoesNotContain("LabelMsg", screens[5]);
		// The expected SP is written as a sum; the card must be in gatChaCards under 1200002 and
		// found by GetCard through its _dbIdx.
		Assert.Equal(6000 + 500 + 500, SelectorData.MyData.GetCurrency(CURRENCY.SP));
		Assert.Contains(SelectorData.MyData.gatChaCards, c => c._idx == 1200002 && SelectorData.MyData.GetCard(c._dbIdx) != null);
	}

	// A new player's first beginner missions: the login bonus (on the way in), a card from the
	// shop's free pull, then a signi upgrade; each clear shows its reward.
	[Fact]
	public void BeginnerMissionsAreClearedInPlayAndRewarded()
	{
		// Taps thumbnails 000 to 024; "D3" pads the index to the three digits of the list's child
		// names.
		string tapAll = string.Concat(Enumerable.Range(0, 25).Select(i => "click Select/ScrollView/List/" + i.ToString("D3") + "/Thumnail\n"));
		// Dumps: 2 the mission list with 02 current, 3 the reward after the free pull, 4 the next
		// mission, 5 the reward after the upgrade, 6 the mission after that.
		string output = StartTests.InLobby("Mission", "click BtnMission\nwait 2\nscreen\nclick UIPopupMission(Clone)/BtnClose\n" + FreePull +
			"waitfor UIPopupMSReward(Clone)/BtnOK 10\nscreen\nclick UIPopupMSReward(Clone)/BtnOK\nwait 3\nscreen\nclick UIPopupMission(Clone)/BtnClose\n" +
			"click TitleBar/BtnBack\nwait 3\nclick TitleBar/BtnBack\nwait 4\nclick BtnDeck\nwait 2\nclick BtnSigniManage\nwait 2\n" +
			"click BtnUpgrade\nclick Select/ScrollView/List/010/Thumnail\nwait 1\n" + tapAll + "click ShiguniUpgrade/BtnOK\nwait 1\nclick MessageBox/BtnOK\n" +
			"waitfor UIPopupMSReward(Clone)/BtnOK 20\nscreen\nclick UIPopupMSReward(Clone)/BtnOK\nwait 3\nscreen\n");
		string[] screens = Screens(output);
		// The first mission (the login bonus) was cleared on the way in.
		Assert.Contains("{\"idx\":1,\"cmd\":\"mission\"", output);
		Assert.Contains("UIPopupMission(Clone)/LabelTitle  label=\"はじめてのカード\"", screens[2]);
		Assert.Contains("BtnMission/LabelCur  label=\"02\"", screens[2]);
		Assert.Contains("UIPopupMSReward(Clone)/LabelTitle  label=\"ミッションクリア！\"", screens[3]);
		Assert.Contains("UIPopupMSReward(Clone)/Grid/ItemMSReward(Clone)/LabelName  label=\"成長の結晶（小）\"", screens[3]);
		Assert.Contains("UIPopupMission(Clone)/LabelTitle  label=\"シグニ特訓\"", screens[4]);
		Assert.Contains("UIPopupMSReward(Clone)/Grid/ItemMSReward(Clone)/LabelName  label=\"WM\"", screens[5]);
		Assert.Contains("UIPopupMission(Clone)/LabelTitle  label=\"デイリーバトル\"", screens[6]);
		// Missions 1 to 3 are cleared, so the current index is 4, the one shown last.
		Assert.Equal(4, MissionManager.CurMissionIdx());
	}

	[Fact]
	public void SerialCodeIsRefusedWhenWrongAndRewardedOnce()
	{
		// Grid row 0 takes serial codes; the wrong code's error (3) is dismissed before the valid
		// one brings the WM reward (4).
		string output = StartTests.InLobby("Serial", Menu + "click BtnSerial\nwait 3\nscreen\n" +
			"type Grid/0/Input WRONG-CODE\nclick Grid/0/BtnSend\nwait 2\nscreen\nclick MessageBox/BtnOK\n" +
			"type Grid/0/Input GIFT-WM-100\nclick Grid/0/BtnSend\nwait 2\nscreen\n");
		string[] screens = Screens(output);
		Assert.Contains("Grid/0/LabelTitle  label=\"シリアルコード\"", screens[2]);
		Assert.Contains("コードが正しくないか、すでに使われています。", screens[3]);
		Assert.Contains("UIPopupMSReward(Clone)/LabelDesc  label=\"シリアルコードの報酬をメールで送りました。\"", screens[4]);
		Assert.Contains("UIPopupMSReward(Clone)/Grid/ItemMSReward(Clone)/LabelName  label=\"WM\"", screens[4]);
	}

	// A wrong code is refused with the server's error and leaves the row open for the right one.
	[Fact]
	public void InvitationCodeOfAnotherPlayerIsAcceptedAfterAWrongOne()
	{
		// The inviter is set up with direct requests first; its CSCode is kept in a local before
		// InLobby starts the invitee, who types it in row 1.
		NetTests.StartServer();
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		SelectorData.MyData = new MyInstanceData();
		SelectorData.MyData.LoadFirstData();
		SelectorData.MyData.NickName = "Inviter";
		Assert.Equal(0, NetTests.Send(eReq.StartLogin));
		string code = SelectorData.MyData.CSCode;

		string output = StartTests.InLobby("Invitee", Menu + "click BtnSerial\nwait 3\n" +
			"type Grid/1/Input WRONGCODE\nclick Grid/1/BtnSend\nwait 2\nscreen\nclick MessageBox/BtnOK\n" +
			"type Grid/1/Input " + code + "\nclick Grid/1/BtnSend\nwait 2\nscreen\n");
		string[] screens = Screens(output);
		// The refusal carries the server's error number after the message.
		Assert.Contains("招待コードが正しくないか、すでに入力済みです。(-82)", screens[2]);
		Assert.Contains("UIPopupMSReward(Clone)/LabelDesc  label=\"報酬をメールで送りました。\"", screens[3]);
		Assert.True(SelectorData.MyData.IsRecommend);
	}

	[Fact]
	public void TwitterShareGivesTheDailyReward()
	{
		// Counting posts before the run checks for exactly one new post, whatever earlier tests
		// posted.
		int posts = TwitterCombo.PostedStatusUpdates.Count;
		string output = StartTests.InLobby("Share", Menu + "click BtnSNS\nwait 3\nscreen\n" +
			"click Twitter/BtnFeed\nwait 2\nscreen\nclick UIPopupMSReward(Clone)/BtnOK\nwait 1\nscreen\n");
		string[] screens = Screens(output);
		Assert.Contains("UISNS(Clone)/Twitter/BtnFeed", screens[2]);
		Assert.Equal(posts + 1, TwitterCombo.PostedStatusUpdates.Count);
		Assert.Contains("UIPopupMSReward(Clone)/LabelDesc  label=\"報酬をメールで送りました。\"", screens[3]);
		// Only the Twitter row turns to Taked, and the Twitter reward flag is off afterwards.
		Assert.Contains("UISNS(Clone)/Twitter/Taked", screens[4]);
		Assert.DoesNotContain("UISNS(Clone)/Facebook/Taked", screens[4]);
		Assert.False(SelectorData.MyData.IsTwitterRewardEnable);
	}

	// The feed post is rewarded once: the taken button sends nothing more.
	[Fact]
	public void FacebookShareGivesTheDailyRewardOnce()
	{
		// Feed calls are counted first for the same reason. The second BtnFeed, on the taken row,
		// must bring no popup, no second Feed and no second sns_promote request.
		int feeds = FB.Calls.Count(c => c.Method == "Feed");
		string output = StartTests.InLobby("Sharer", Menu + "click BtnSNS\nwait 3\nclick Facebook/BtnFeed\nwait 2\nscreen\n" +
			"click UIPopupMSReward(Clone)/BtnOK\nwait 1\nclick Facebook/BtnFeed\nwait 2\nscreen\n");
		string[] screens = Screens(output);
		Assert.Contains("UIPopupMSReward(Clone)/LabelDesc  label=\"報酬をメールで送りました。\"", screens[2]);
		Assert.Contains("UISNS(Clone)/Facebook/Taked", screens[3]);
		Assert.DoesNotContain("UIPopupMSReward(Clone)", screens[3]);
		Assert.Equal(feeds + 1, FB.Calls.Count(c => c.Method == "Feed"));
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "\"cmd\":\"sns_promote\",\"reward_item\""));
		Assert.False(SelectorData.MyData.IsFacebookRewardEnable);
	}

	[Fact]
	public void ContactMailIsAddressedToSupport()
	{
		string output = StartTests.InLobby("Contact", Menu + "click BtnContactUs\nwait 3\nscreen\nclick BtnMail\nwait 1\n");
		// The screen must show the player's CSCode, and BtnMail must log an OpenURL with a mailto
		// link.
		Assert.Contains("UIContactUs(Clone)/LabelCSCode  label=\"" + SelectorData.MyData.CSCode + "\"", Screens(output)[2]);
		Assert.Contains("[Application] OpenURL mailto:support@example.com?subject=", output);
	}

	[Fact]
	public void FriendScreenOpensFromTheMenuThenEscapeGoesBackAndAsksToQuit()
	{
		// The first Escape leaves the friend screen for the lobby without a quit prompt (3); only
		// the second, in the lobby, asks to quit (4).
		string output = StartTests.InLobby("Friends", Menu + "click BtnFriend\nwait 3\nscreen\nkey Escape\nwait 3\nscreen\n" +
			"key Escape\nwait 1\nscreen\n");
		string[] screens = Screens(output);
		Assert.Contains("label=\"フレンド\"", screens[2]);
		Assert.DoesNotContain("UILobby(Clone)", screens[2]);
		Assert.Contains("UILobby(Clone)", screens[3]);
		Assert.DoesNotContain("ゲームを終了しますか？", screens[3]);
		Assert.Contains("label=\"ゲームを終了しますか？\"", screens[4]);
	}

	[Fact]
	public void OptionsSetTheVolumesAndTurnVibrationAndPushOffThenShowThemWhenReopened()
	{
		// Sliders start at 100% and toggles at ON (2). A drag of -150 must bring BGM to 50%, while
		// -400 runs SFX to 0%; the reopened popup (3) must read the saved values back.
		string output = StartTests.InLobby("Options", Menu + "click BtnOption\nwait 1\nscreen\n" +
			"drag UIPopUpOption(Clone)/BGM -150 0\ndrag UIPopUpOption(Clone)/SFX -400 0\nclick UIPopUpOption(Clone)/Vibration\n" +
			"click UIPopUpOption(Clone)/Push\nwait 1\nclick UIPopUpOption(Clone)/BtnClose\nwait 1\n" + Menu + "click BtnOption\nwait 1\nscreen\n");
		string[] screens = Screens(output);
		Assert.Contains("UIPopUpOption(Clone)/BGM/Label  label=\"100%\"", screens[2]);
		Assert.Contains("UIPopUpOption(Clone)/SFX/Label  label=\"100%\"", screens[2]);
		Assert.Contains("UIPopUpOption(Clone)/Vibration/Label  label=\"ON\"", screens[2]);
		Assert.Contains("UIPopUpOption(Clone)/BGM/Label  label=\"50%\"", screens[3]);
		Assert.Contains("UIPopUpOption(Clone)/SFX/Label  label=\"0%\"", screens[3]);
		Assert.Contains("UIPopUpOption(Clone)/Vibration/Label  label=\"OFF\"", screens[3]);
		Assert.Contains("UIPopUpOption(Clone)/Push/Label  label=\"OFF\"", screens[3]);
		// The reads default to 1, so a value that was never saved fails.
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("BGMVolume", 1f));
		Assert.Equal(0f, PlayerPrefs.GetFloat("SFXVolume", 1f));
		Assert.Equal(0, PlayerPrefs.GetInt("Vibration", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("Push", 1));
	}

	[Fact]
	public void HelpShowsATopicThenItsText()
	{
		// Btn_00000001 is the battle category; the topic button carries the topic title, and its
		// page shows that title and its text.
		string output = StartTests.InLobby("Helped", Menu + "click BtnHelp\nwait 1\nscreen\nclick Btn_00000001\nwait 1\n" +
			"click Btn_アーツ\nwait 1\nscreen\n");
		string[] screens = Screens(output);
		Assert.Contains("Btn_00000001/Label  label=\"バトル\"", screens[2]);
		Assert.Contains("UIPopupHelp(Clone)/Desc/LabelTitle  label=\"アーツ\"", screens[3]);
		Assert.Contains("LabelDescription  label=\"アーツはバトル中に一度だけ使える強力なカードです。\"", screens[3]);
	}

	[Fact]
	public void QAListsTheQuestionsAndAnswers()
	{
		string output = StartTests.InLobby("Asker", Menu + "click BtnQA\nwait 1\nscreen\n");
		string[] screens = Screens(output);
		// Each question and answer carries a bracketed six-digit number before its Q. or A.
		Assert.Contains("Question  label=\"[000000]Q.スタミナはどうすれば回復しますか？\"", screens[2]);
		Assert.Contains("Answer  label=\"[000000]A.時間がたつと回復します。WMを使ってすぐに回復することもできます。\"", screens[2]);
	}
}
