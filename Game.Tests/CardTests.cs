using System.Linq;
using Xunit;

// The card jobs played from the Player against the server stand-in: the deck editor, sorting, the
// card manage screens (detail, signi/spell/lrig upgrade, evolution, rebirth, sell, lock).
public class CardTests
{
	// Taps every thumbnail of the list; the screen takes only the cards it may.
	static string TapAll(string list)
	{
		return string.Concat(Enumerable.Range(0, 25).Select(i => "click " + list + "/" + i.ToString("D3") + "/Thumnail\n"));
	}

	// The new account's spare signi (the tutorial pack card) is its newest card.
	static long Spare { get { return SelectorData.MyData.GetCardLists(CARD_TYPE.SHIGUNI).Max(c => c._dbIdx); } }

	[Fact]
	public void DeckEditSwapsACardAndSavesTheDeck()
	{
		string output = StartTests.InLobby("Decker", "click BtnDeck\nwait 2\nclick BtnEdit\nwait 2\n" +
			"click BtnSort\nwait 1\nclick Btn07\nclick BtnAccept\nwait 1\n" +
			"click Shiguni/ScrollView/List/000/Thumnail\nclick Shiguni/ScrollView/List/020/Thumnail\nclick BtnSave\nwait 2\nscreen\n");
		Assert.Contains("ReceivePacket : FormDeck", output);
		DeckInfo deck = SelectorData.MyData.GetDeckInfo(0);
		Assert.True(deck.IsCardInDeck(Spare));
		Assert.Equal(24, deck.GetCount(CARD_TYPE.SHIGUNI) + deck.GetCount(CARD_TYPE.SPELL));
		Assert.Contains("SubMenu/BtnEdit", output.Substring(output.LastIndexOf("--- screen ---")));
	}

	[Fact]
	public void SortByGetOrderPutsTheSpellsAfterTheSigni()
	{
		string output = StartTests.InLobby("Sorter", "click BtnDeck\nwait 2\nclick BtnEdit\nwait 2\nscreen\n" +
			"click BtnSort\nwait 1\nclick Btn07\nclick BtnAccept\nwait 1\nscreen\n");
		string[] screens = output.Split("--- screen ---");
		string before = screens[screens.Length - 2], after = screens[screens.Length - 1];
		Assert.Contains("List/001/Thumnail  texture=thum_spell", before);
		Assert.DoesNotContain("List/001/Thumnail  texture=thum_spell", after);
		Assert.Contains("List/024/Thumnail  texture=thum_spell", after);
	}

	[Fact]
	public void SigniListOpensACardsDetail()
	{
		string output = StartTests.InLobby("Viewer", "click BtnDeck\nwait 2\nclick BtnSigniManage\nwait 2\n" +
			"click Select/ScrollView/List/000/Thumnail\nwait 1\nscreen\n");
		Assert.Contains("TitleBar/LabelTitle  label=\"シグニ管理\"", output);
		Assert.Contains("UIPopupCardDetail(Clone)/Card/LabelName  label=\"アクアスカウト\"", output);
		Assert.Contains("DetailShuguni/LabelMaxLevel  label=\"20\"", output);
	}

	[Fact]
	public void SigniUpgradeFeedsTheSpareCard()
	{
		string output = StartTests.InLobby("Feeder", "click BtnDeck\nwait 2\nclick BtnSigniManage\nwait 2\n" +
			"click BtnUpgrade\nclick Select/ScrollView/List/010/Thumnail\nwait 1\n" + TapAll("Select/ScrollView/List") +
			"click ShiguniUpgrade/BtnOK\nwait 1\nclick MessageBox/BtnOK\nwait 8\nscreen\n");
		Assert.Contains("ReceivePacket : BuildUpSign", output);
		Assert.Contains("UIEFSigniUpgrade(Clone)/BtnOK", output.Substring(output.LastIndexOf("--- screen ---")));
		Assert.Equal(20, SelectorData.MyData.GetCardLists(CARD_TYPE.SHIGUNI).Count);
		Assert.True(SelectorData.MyData.GetCardLists(CARD_TYPE.SHIGUNI).Any(c => c.Exp > 0));
	}

	[Fact]
	public void SellingTheSpareCardPaysSp()
	{
		string output = StartTests.InLobby("Seller", "click BtnDeck\nwait 2\nclick BtnSigniManage\nwait 2\n" +
			"click BtnSell\n" + TapAll("Select/ScrollView/List") + "click BtnSell\nwait 1\nclick UICMPSell(Clone)/BtnOK\nwait 2\nscreen\n");
		Assert.Contains("ReceivePacket : SaleCard", output);
		Assert.Contains("SPが50増えました。", output);
		Assert.Equal(20, SelectorData.MyData.GetCardLists(CARD_TYPE.SHIGUNI).Count);
	}

	[Fact]
	public void LockedCardIsSentOnLeaving()
	{
		string output = StartTests.InLobby("Locker", "click BtnDeck\nwait 2\nclick BtnSigniManage\nwait 2\n" +
			"click BtnLock\nclick Select/ScrollView/List/000/Thumnail\nwait 1\nscreen\nclick TitleBar/BtnBack\nwait 2\n");
		Assert.Contains("Select/ScrollView/List/000/Lock  sprite=icon_lock", output);
		Assert.Contains("ReceivePacket : CardLock", output);
		Assert.Equal(1, SelectorData.MyData.GetCardLists(CARD_TYPE.SHIGUNI).Count(c => c._Lock));
	}
	[Fact]
	public void SpellUpgradeRaisesItsLevel()
	{
		string output = StartTests.InLobby("Speller", "click BtnDeck\nwait 2\nclick BtnSpellManage\nwait 2\n" +
			"click BtnUpgrade\nclick Select/ScrollView/List/000/Thumnail\nwait 1\nscreen\nclick UICMPSpellUpgrade(Clone)/BtnOK\nwait 6\nscreen\n");
		Assert.Contains("UICMPSpellUpgrade(Clone)/LabelSuccess  label=\"100\"", output);
		Assert.Contains("ReceivePacket : BuildUpArtsSpell", output);
		string last = output.Substring(output.LastIndexOf("--- screen ---"));
		Assert.Contains("UIEFSpellArts(Clone)/BtnOK", last);
		Assert.Contains("UICMPUpgradeResult(Clone)/Results/LevelUp", last);
		Assert.Equal(1, SelectorData.MyData.GetCardLists(CARD_TYPE.SPELL).Count(c => c._level == 2));
	}

	// A new account has no ENA: holding the button pours nothing and releasing sends nothing.
	[Fact]
	public void LrigUpgradeWithoutEnaSendsNothing()
	{
		string output = StartTests.InLobby("Lrigger", "click BtnDeck\nwait 2\nclick BtnLrigManage\nwait 2\n" +
			"click BtnUpgrade\nclick Select/ScrollView/List/000/Thumnail\nwait 2\npress BtnEna\nwait 1\nrelease BtnEna\nwait 1\nscreen\n");
		string last = output.Substring(output.LastIndexOf("--- screen ---"));
		Assert.Contains("TitleBar/LabelTitle  label=\"ルリグ強化\"", last);
		Assert.Contains("LrigUpgrade/LabelRemainedEna  label=\"0\"", last);
		Assert.Contains("LrigUpgrade/Card/LabelLevel  label=\"1\"", last);
		Assert.DoesNotContain("SendPacket : BuildUpLrig", output);
	}
	// A new account's lrig is below its level cap: the evolution screen shows both forms and refuses.
	[Fact]
	public void LrigEvolutionBelowTheLevelCapIsRefused()
	{
		string output = StartTests.InLobby("Evolver", "click BtnDeck\nwait 2\nclick BtnLrigManage\nwait 2\n" +
			"click BtnEvolution\nclick Select/ScrollView/List/000/Thumnail\nwait 2\nclick LrigEvolution/BtnEvolution\nwait 1\nscreen\n");
		string last = output.Substring(output.LastIndexOf("--- screen ---"));
		Assert.Contains("TitleBar/LabelTitle  label=\"ルリグ進化\"", last);
		Assert.Contains("LrigEvolution/CardNext/LabelName", last);
		Assert.Contains("MessageBox2/LabelSubMessage  label=\"最大レベルまで上げると進化できます。\"", last);
		Assert.DoesNotContain("SendPacket : EvolveLrig", output);
	}

	// A new account's signi are below their level cap: the rebirth screen refuses.
	[Fact]
	public void SigniRebirthBelowTheLevelCapIsRefused()
	{
		string output = StartTests.InLobby("Reborn", "click BtnDeck\nwait 2\nclick BtnSigniManage\nwait 2\n" +
			"click BtnRebirth\nclick Select/ScrollView/List/000/Thumnail\nwait 2\nclick Rebirth/BtnRebirth\nwait 1\nscreen\n");
		string last = output.Substring(output.LastIndexOf("--- screen ---"));
		Assert.Contains("TitleBar/LabelTitle  label=\"シグニ強化・限界突破\"", last);
		Assert.Contains("MessageBox2/LabelSubMessage  label=\"最大レベルまで上げると限界突破できます。\"", last);
		Assert.DoesNotContain("SendPacket : BreakLimitSign", output);
	}
}
