using System.Linq;
using OnePF;
using UnityEngine;
using Xunit;

// The shop jobs played from the Player against the server stand-in: the pack screen, boosters with
// the free daily pull, the line-ups, the starter pack, medals, slot extensions and the stamina refill.
public class ShopTests
{
	const string Booster = "click BtnShop\nwait 3\nclick BtnBooster\nwait 2\n";

	[Fact]
	public void OpeningAPackFlipsTheCardThenATapShowsItsDetail()
	{
		string output = StartTests.InLobby("Opener", Booster + "click TabSP\nwait 1\n" +
			"click Booster/ListSP/Grid/002.Item/BtnBuy\nwait 1\nclick MessageBox/BtnOK\nwait 4\nscreen\n" +
			"click PackFirst\nwaitfor UIGatCha(Clone)/Cards/Card0 10\nwait 0.3\nclick Cards/Card0\nwait 12\nscreen\nclick Cards/Card0\nwait 1\nscreen\nclick BtnOK\nwait 4\nscreen\n");
		// screens[1] is the lobby InLobby ends on.
		string[] screens = output.Split("--- screen ---");
		// The free SP pull is one card. Before opening only the sealed pack shows; once the card has
		// been flipped by hand (and had its new-card showcase if new), OK appears, and its own timer
		// doesn't flip it again into a detail.
		Assert.Contains("UIGatCha(Clone)/PackFirst  [button]", screens[2]);
		Assert.DoesNotContain("Cards/Card0  [button]", screens[2]);
		Assert.DoesNotContain("PackFirst", screens[3]);
		Assert.Contains("UIGatCha(Clone)/Cards/Card0  [button]", screens[3]);
		Assert.DoesNotContain("Cards/Card1", screens[3]);
		Assert.Contains("UIGatCha(Clone)/BtnOK  [button]", screens[3]);
		Assert.DoesNotContain("UIPopupCardDetail", screens[3]);
		Assert.Matches("UIPopupCardDetail\\(Clone\\)/Card/LabelName  label=\"[^\"]+\"", screens[4]);
		// OK goes back to the booster shop, where the SP free pull is gone.
		Assert.Contains("UIShop(Clone)/Booster/TabSP  [button]", screens[5]);
		Assert.DoesNotContain("TabSP/Free", screens[5]);
		Assert.Equal(1000, SelectorData.MyData.GetCurrency(CURRENCY.SP));
	}

	[Fact]
	public void FreeDailyPullIsTakenOnceThenAPaidBoosterCostsMedals()
	{
		const string Buy = "click Booster/ListWM/Grid/001.Item/BtnBuy\nwait 1\nclick MessageBox/BtnOK\nwait 4\nclick PackFirst\n";
		string output = StartTests.InLobby("Puller", Booster + "screen\n" +
			Buy + "waitfor UIGatCha(Clone)/BtnOK 30\nclick BtnOK\nwait 4\nscreen\n" +
			Buy + "waitfor UIGatCha(Clone)/BtnOK 90\nscreen\nclick BtnOK\nwait 4\n" +
			Buy + "wait 3\nclick BtnSkipAll\nwaitfor UIGatCha(Clone)/BtnOK 60\nscreen\nclick BtnOK\nwait 4\n");
		string[] screens = output.Split("--- screen ---");
		Assert.Contains("001.Item/FreeWM/LabelPrice  label=\"WMx0\"", screens[2]);
		Assert.DoesNotContain("FreeWM", screens[3]);
		Assert.Contains("001.Item/LabelPrice  label=\"WMx50\"", screens[3]);
		// Both 7-card packs, the one left alone and the one skipped, have every card turned: OK comes
		// only then, after the new cards' showcases.
		foreach (string screen in screens.Skip(4).Take(2)) {
			Assert.Contains("UIGatCha(Clone)/Cards/Card6  [button]", screen);
			Assert.Contains("UIGatCha(Clone)/BtnOK  [button]", screen);
		}
		Assert.Equal(0, SelectorData.MyData.GetCurrency(CURRENCY.WM));
		Assert.False(SelectorData.MyData.EnableFreeGacha(CURRENCY.WM));
	}

	[Fact]
	public void BoosterLineUpShowsTheOddsAndOpensACard()
	{
		string output = StartTests.InLobby("Looker", Booster + "click BtnLineUp\nwait 1\n" +
			"click LineUp4/Grid/0001200106\nwait 1\nscreen\nclick UIPopupLineUp(Clone)/BtnClose\nwait 1\n" +
			"click TabSP\nwait 1\nclick BtnLineUp\nwait 1\nscreen\n");
		string[] screens = output.Split("--- screen ---");
		Assert.Contains("Chances/Chance0/Label  label=\"70%\"", screens[2]);
		Assert.Contains("Chances/Chance4/Label  label=\"0.5%\"", screens[2]);
		Assert.Contains("LineUp4/Grid/0001200027  texture=thum_sb_027", screens[2]);
		Assert.Contains("UIPopupCardDetail(Clone)/Card/LabelName  label=\"夜明けの天使\"", screens[2]);
		// The SP odds of rarity 3 are 0: that row and its cards are hidden.
		Assert.Contains("Chances/Chance0/Label  label=\"85%\"", screens[3]);
		Assert.DoesNotContain("Chances/Chance3", screens[3]);
		Assert.DoesNotContain("LineUp3/", screens[3]);
	}

	[Fact]
	public void StarterPackShowsItsLineUpThenIsBoughtAfterTwoConfirms()
	{
		string output = StartTests.InLobby("Starter", "click BtnShop\nwait 3\nclick BtnStarter\nwait 2\n" +
			"click Item_005/BtnLineUp\nwait 1\nscreen\nclick UIPopupLineUpStarter(Clone)/BtnClose\nwait 1\n" +
			"click Item_005/BtnBuy\nwait 1\nclick MessageBox/BtnOK\nwait 1\nscreen\nclick MessageBox/BtnOK\nwait 2\nscreen\n");
		string[] screens = output.Split("--- screen ---");
		Assert.Equal(10, System.Text.RegularExpressions.Regex.Matches(screens[2], "UIPopupLineUpStarter\\(Clone\\)/Grid/\\d+  texture=").Count);
		Assert.Contains("LabelMessage  label=\"スターターパックを購入しますか？\"", screens[3]);
		Assert.Contains("UIPopupBuyCardResult(Clone)/LabelTitle  label=\"スターターパックを購入しました。\"", screens[4]);
		Assert.Equal(10, System.Text.RegularExpressions.Regex.Matches(screens[4], "UIPopupBuyCardResult\\(Clone\\)/Grid/\\d+  texture=").Count);
		Assert.Equal(0, SelectorData.MyData.GetCurrency(CURRENCY.WM));
		Assert.Contains(SelectorData.MyData.gatChaCards, c => c._idx == 1400001);
	}

	[Fact]
	public void MedalPurchaseIsCheckedThenFailsUnpaid()
	{
		int asked = OpenIAB.PurchaseRequests.Count;
		string output = StartTests.InLobby("Medal", "click BtnShop\nwait 3\nclick BtnMedal\nwait 2\nscreen\n" +
			"click 02Item_00000050/BtnBuy\nwait 3\n");
		Assert.Contains("02Item_00000050/Bonus/Label  label=\"+5\"", output);
		Assert.Contains("ReceivePacket : StoreChk", output);
		// Billing was asked for the pack's product, answered unpaid, so no medals and no store call.
		Assert.Equal("1002", OpenIAB.PurchaseRequests.Skip(asked).Single());
		Assert.DoesNotContain("SendPacket : Store\n", output);
		Assert.Equal(100, SelectorData.MyData.GetCurrency(CURRENCY.WM));
	}

	[Fact]
	public void BinderAndDeckSlotsAreExtended()
	{
		string output = StartTests.InLobby("Extender", "click BtnShop\nwait 3\nclick BtnSlotExtend\nwait 2\nscreen\n" +
			"click Binder/BtnBuy\nwait 1\nclick MessageBox/BtnOK\nwait 2\nscreen\nclick MessageBox/BtnOK\n" +
			"click Deck/BtnBuy\nwait 1\nclick MessageBox/BtnOK\nwait 2\nscreen\nclick MessageBox/BtnOK\n");
		string[] screens = output.Split("--- screen ---");
		Assert.Contains("Binder/LabelSlot  label=\"80>85\"", screens[2]);
		Assert.Contains("Deck/LabelSlot  label=\"3>4\"", screens[2]);
		Assert.Contains("LabelMessage  label=\"カードバインダーが85枠になりました（+5）。\"", screens[3]);
		Assert.Contains("Binder/LabelSlot  label=\"85>90\"", screens[3]);
		Assert.Contains("LabelMessage  label=\"デッキ枠が追加されました。\"", screens[4]);
		Assert.Contains("Deck/LabelSlot  label=\"4>5\"", screens[4]);
		Assert.Equal(85, SelectorData.MyData.CardSlotCount);
		Assert.Equal(4, SelectorData.MyData.DeckCount);
		Assert.Equal(80, SelectorData.MyData.GetCurrency(CURRENCY.WM));
	}

	// The lobby by UUID as StartTests.InLobby reaches it, with the new account's stamina spent
	// first on two story battles left unfinished.
	static string InLobbyTired(string nickName, string script)
	{
		NetTests.StartServer();
		EngineHost.Reset();
		Application.SetPersistentDataPath(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-shop-tests-" + System.Environment.ProcessId));
		PlayerPrefs.Reload();
		PlayerPrefs.DeleteAll();
		SelectorData.MyData = new MyInstanceData();
		SelectorData.MyData.LoadFirstData();
		SelectorData.MyData.NickName = nickName;
		Assert.Equal(0, NetTests.Send(eReq.StartLogin));
		Assert.Equal(0, NetTests.Send(eReq.StartDunjeon, 12002001));
		Assert.Equal(0, NetTests.Send(eReq.StartDunjeon, 12002001));
		Assert.Equal(0, SelectorData.MyData.StaminaCur);
		// The next point comes 65 s from now, so the bar's timer runs out soon after the refill.
		NetTests.PassStaminaTime(SelectorData.MyData.UID, (int)SelectorData.GC.STAMINA_RECHARGE_TIME - 65);
		SelectorData.MyData.UUID = SelectorData.MyData.firstData.UUID;
		PlayerPrefs.SetInt("TermsAgree", 1);
		PlayerPrefs.SetString("FirstInData", "[2,3]");
		return PlayerTests.RunPlayer("wait 30\nclick BtnStart\nwait 8\nclick UIPopupMSReward(Clone)/BtnOK\n" +
			"click UIPopupMission(Clone)/BtnClose\nclick BtnGet\nwait 3\nclick UIPopupMSReward(Clone)/BtnOK\nwait 3\nscreen\n" + script + "quit\n");
	}

	[Fact]
	public void TooLittleStaminaForAStageOffersARefillForMedals()
	{
		string output = InLobbyTired("Tired", "click BtnBattle\nwait 3\nclick BtnDaily\nwait 2\nscreen\n" +
			"click Daily/Easy\nwait 1\nscreen\nclick MessageBox/BtnOK\nwait 2\nscreen\nclick MessageBox/BtnOK\nwait 1\nscreen\n" +
			"wait 25\nscreen\n");
		string[] screens = output.Split("--- screen ---");
		Assert.Contains("Stp/Label  label=\"0\"", screens[1]);
		Assert.Contains("Property/Stp/Label  label=\"0/30\"", screens[2]);
		Assert.Contains("LabelMessage  label=\"スタミナが足りません。回復しますか？\"", screens[3]);
		Assert.Contains("LabelMessage  label=\"スタミナを回復しました。\"", screens[4]);
		// The refill adds a full bar (one more if the server's point came first). The bar shows it at
		// once, and its timer, stopped at full, takes nothing back later.
		Assert.InRange(SelectorData.MyData.StaminaCur, 30, 31);
		foreach (string screen in screens.Skip(4)) {
			Assert.Contains("Property/Stp/Label  label=\"" + SelectorData.MyData.StaminaCur + "/30\"", screen);
			Assert.Contains("Property/WM/Label  label=\"95\"", screen);
		}
		Assert.Equal(95, SelectorData.MyData.GetCurrency(CURRENCY.WM));
	}
}
