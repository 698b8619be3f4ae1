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

	// The free SP pull (one signi), then back to the lobby.
	const string SpPull = "click BtnShop\nwait 3\nclick BtnBooster\nwait 2\nclick TabSP\nwait 1\nclick Booster/ListSP/Grid/002.Item/BtnBuy\nwait 1\n" +
		"click MessageBox/BtnOK\nwait 4\nclick PackFirst\nwait 12\nclick BtnOK\nwait 4\nclick TitleBar/BtnBack\nwait 3\n";

	const string Manage = "click BtnDeck\nwait 2\nclick BtnSigniManage\nwait 2\n";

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

	// J21: the free SP pull gives the newest card; sorting by get order puts it first.
	[Fact]
	public void SortByGetOrderPutsTheNewestCardFirst()
	{
		string output = StartTests.InLobby("Sorter", SpPull + "click BtnDeck\nwait 2\nclick BtnEdit\nwait 2\n" +
			"click BtnSort\nwait 1\nclick Btn07\nclick BtnAccept\nwait 1\nscreen\n");
		CardBase newest = SelectorData.MyData.GetCardLists(CARD_TYPE.SHIGUNI).OrderBy(c => c._GetTime).Last();
		Assert.True(newest._GetTime > SelectorData.MyData.GetCardLists(CARD_TYPE.SHIGUNI).Min(c => c._GetTime));
		string img = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(newest._idx).cardimg_id;
		Assert.Contains("List/000/Thumnail  texture=thum_" + img, output.Substring(output.LastIndexOf("--- screen ---")));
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

	// J23, J26: two materials (the spare card and the free pull) take a starter signi to its cap,
	// the preview showing the level and SP first; four limit breaks, then it wakes. After each
	// effect screen the manager takes taps again; the woken card can't wake twice.
	[Fact]
	public void SigniUpgradeToTheCapThenLimitBreaksAndWakes()
	{
		// A rare pull asks a second confirm. Sorted by level the card is first; the list stays in
		// rebirth mode on the way back from a limit break.
		string rebirth = "click Select/ScrollView/List/000/Thumnail\nwait 2\nclick Rebirth/BtnRebirth\nwait 1\nclick MessageBox/BtnOK\nwait 2\n";
		string breakLimit = rebirth + "click UICMPUpgradeResult(Clone)/BtnClose\nwait 1\nclick TitleBar/BtnBack\nwait 2\n";
		string output = StartTests.InLobby("Feeder", SpPull + Manage +
			"click BtnUpgrade\nclick Select/ScrollView/List/010/Thumnail\nwait 1\n" + TapAll("Select/ScrollView/List") + "wait 1\nscreen\n" +
			"click ShiguniUpgrade/BtnOK\nwait 1\nclick MessageBox/BtnOK\nwait 1\nclick MessageBox/BtnOK\nwaitfor UIEFSigniUpgrade(Clone)/BtnOK 20\nclick UIEFSigniUpgrade(Clone)/BtnOK\nwait 3\n" +
			"click BtnSort\nwait 1\nscreen\nclick Btn05\nclick BtnAccept\nwait 1\nclick BtnRebirth\n" +
			breakLimit + breakLimit + breakLimit + breakLimit + rebirth + "screen\nwaitfor BtnContinue 20\nclick BtnContinue\nwait 3\n" +
			"click BtnRebirth\nclick Select/ScrollView/List/000/Thumnail\nwait 1\nscreen\n");
		string[] screens = output.Split("--- screen ---");
		Assert.Contains("ShiguniUpgrade/LabelNextLevel  label=\"20\"", screens[2]);
		Assert.Contains("ShiguniUpgrade/LabelRequireSP  label=\"220\"", screens[2]);
		Assert.Contains("UIDeckSortPopup(Clone)/BtnAccept", screens[3]);
		Assert.Contains("ReceivePacket : WakeUpSign", output);
		ShiguniCard card = (ShiguniCard)SelectorData.MyData.GetCardLists(CARD_TYPE.SHIGUNI).Single(c => c.Rebirth > 0);
		// The woken card shows its own art, and a second tap in rebirth mode says it is woken.
		string img = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(card._idx).cardimg_id;
		Assert.Contains("List/000/Thumnail  texture=thum_" + img + "_2", screens[5]);
		Assert.Contains("MessageBox/LabelMessage  label=\"このシグニはすでに覚醒しています。\"", screens[5]);
		Assert.DoesNotContain("no bundle file", output);
		Assert.Equal(20, card._level);
		Assert.True(card.IsWakeUped);
		Assert.Equal(20, SelectorData.MyData.GetCardLists(CARD_TYPE.SHIGUNI).Count);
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

	// J27; the effect is skipped to its result, and after it the manager takes taps again.
	[Fact]
	public void SpellUpgradeRaisesItsLevel()
	{
		string output = StartTests.InLobby("Speller", "click BtnDeck\nwait 2\nclick BtnSpellManage\nwait 2\n" +
			"click BtnUpgrade\nclick Select/ScrollView/List/000/Thumnail\nwait 1\nscreen\nclick UICMPSpellUpgrade(Clone)/BtnOK\nwait 1\nclick UIEFSpellArts(Clone)/BtnSkip\nwait 3\nscreen\n" +
			"click UICMPUpgradeResult(Clone)/BtnClose\nclick UIEFSpellArts(Clone)/BtnOK\nwait 3\nclick BtnSort\nwait 1\nscreen\n");
		string[] screens = output.Split("--- screen ---");
		Assert.Contains("UICMPSpellUpgrade(Clone)/LabelSuccess  label=\"100\"", screens[2]);
		Assert.Contains("ReceivePacket : BuildUpArtsSpell", output);
		Assert.Contains("UIEFSpellArts(Clone)/BtnOK", screens[3]);
		Assert.Contains("UICMPUpgradeResult(Clone)/Results/LevelUp", screens[3]);
		Assert.Contains("UIDeckSortPopup(Clone)/BtnAccept", screens[4]);
		Assert.Equal(1, SelectorData.MyData.GetCardLists(CARD_TYPE.SPELL).Count(c => c._level == 2));
	}

	// J24, J25: the new account's ENA takes its lrig (the red one) to the cap; it evolves with the
	// evolution item and the second of its two next skills, the manager takes taps after the effect
	// screen, the lobby's speech bubble speaks for the evolved form, and it fights in that form.
	[Fact]
	public void LrigLevelsToTheCapThenEvolvesWithTheChosenSkill()
	{
		string output = StartTests.InLobby("Lrigger", "click BtnDeck\nwait 2\nclick BtnLrigManage\nwait 2\n" +
			"click BtnUpgrade\nclick Select/ScrollView/List/000/Thumnail\nwait 2\npress BtnEna\nwait 12\nrelease BtnEna\nwait 2\nscreen\n" +
			"click UICMPUpgradeResult(Clone)/BtnClose\nwait 1\nclick TitleBar/BtnBack\nwait 2\n" +
			"click BtnEvolution\nclick Select/ScrollView/List/000/Thumnail\nwait 2\nclick LrigEvolution/BtnEvolution\nwait 1\nclick MessageBox/BtnOK\nwait 2\nscreen\n" +
			"click SkillSelect/Skill1\nwait 1\nclick Confirm/BtnOK\nwaitfor BtnContinue 20\nscreen\nclick BtnContinue\nwait 3\nclick BtnSort\nwait 1\nscreen\n" +
			"click BtnAccept\nclick TitleBar/BtnBack\nwait 2\nclick BtnHome\nwait 4\nscreen\n" +
			"click BtnBattle\nwait 3\nclick BtnDaily\nwait 2\nclick Daily/Easy\nwait 2\nclick ItemDeck(Clone)/BtnSelect\nwaitfor PauseBtn 60\nwait 2\nhand\n", lrigAtt: 1);
		string[] screens = output.Split("--- screen ---");
		Assert.Contains("LrigUpgrade/Card/LabelLevel  label=\"20\"", screens[2]);
		Assert.Contains("SkillSelect/Skill1/LabelName", screens[3]);
		Assert.Contains("ReceivePacket : EvolveLrig", output);
		Assert.Contains("UIEFEvolution(Clone)/NextChr  texture=illust_lr_002", screens[4]);
		Assert.Contains("UIDeckSortPopup(Clone)/BtnAccept", screens[5]);
		Assert.Matches("UILobby\\(Clone\\)/Lrig/SpeechBubble/Script/Label  label=\"[^\"]+\"", screens[6]);
		Assert.DoesNotContain("Exception", output);
		// A daily battle with the starting deck deals its first hand; the lrig fights in its new form.
		Assert.Contains("main   lr_002 hp ", output.Substring(output.LastIndexOf("--- battle ---")));
		CardBase lrig = SelectorData.MyData.GetCardLists(CARD_TYPE.RULIGU).Single();
		Assert.Equal(1110002, lrig._idx);
		Assert.Equal(1700017, lrig.SkillIdx);
		Assert.Equal(0, SelectorData.MyData.GetItemCount(1500035));
	}

	// A new account's lrig is below its level cap: the evolution screen, chosen again from the side
	// menu after the upgrade, shows both forms and refuses.
	[Fact]
	public void LrigEvolutionBelowTheLevelCapIsRefused()
	{
		string output = StartTests.InLobby("Evolver", "click BtnDeck\nwait 2\nclick BtnLrigManage\nwait 2\n" +
			"click BtnEvolution\nclick BtnUpgrade\nclick BtnEvolution\nclick Select/ScrollView/List/000/Thumnail\nwait 2\nclick LrigEvolution/BtnEvolution\nwait 1\nscreen\n");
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
