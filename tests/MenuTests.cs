/*
 * Drives the menu the way a player would: each test starts a fresh Game1 run with a fixed seed,
 * writes the save fields it needs straight into Game.Save, then sends text commands ("press Object
 * Method arg", "wait seconds") through Game.Run and asserts on both the save and the shared
 * CommonCanvas UI. The first half follows whole jobs end to end, and the second pins single rules
 * such as gacha star ranges, button enabling by balance and the one-slot accessory rule. All tests
 * share the "game" xUnit collection, so they never run in parallel and can rely on the static
 * canvas and hero being theirs alone.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu's jobs (status, equipment, girl, gacha, shop, options), then the rules they rest on.</summary>
[Collection("game")]
public class MenuTests
{
	/// <summary>
	/// Evaluated on every access, so it always reads the canvas of the run currently started rather
	/// than one cached from an earlier test.
	/// </summary>
	static CommonCanvas C => CommonCanvas.s_CommonCanvas;

	/// <summary>Game1 loaded, the save set up by the caller, then these commands; none may fail.</summary>
	static string Do(params string[] lines)
	{
		// Any command that reports a failure writes "error:" into the output, which fails the test
		// here; tests that expect a refusal such as "can't be pressed" call Game.Run directly
		// instead of Do.
		string output = Game.Run(lines);
		Assert.DoesNotContain("error:", output);
		return output;
	}

	static void StartInGame1(int seed = 1)
	{
		// The seed fixes random draws; GachaStarBuckets passes 7 so its batch results repeat on
		// every run.
		Game.Start(seed);
		// One second lets the first scene finish loading before the scene name is checked and the
		// save is edited.
		Game.Run("wait 1");
		Assert.Equal("Game1", EngineHost.CurrentScene);
	}

	// ---- the jobs ----

	[Fact]
	public void StatusPointIsSpentOnTheChosenStat()
	{
		StartInGame1();
		Game.Save.heroSaveData.totalExp = 17;	// level 2: 5 points
		// Recomputes level and free points from the edited save; without it furiwakePoint would
		// still hold the value from before totalExp changed and the assert below would not hold.
		Hero.s_hero.CalcHeroLevel();
		Assert.Equal(5, Game.Save.heroSaveData.furiwakePoint);
		// Index 1 is the stat that PressPointButton 1 raises, matching pointList[1] below.
		long atk = Hero.s_hero.status.statusList[1];

		Do("press MenuButton OpenMenuPanel", "press StatusButton OpenStatusPanel", "press PointButton PressPointButton 1");
		Assert.Equal(1, Game.Save.heroSaveData.pointList[1]);
		Assert.Equal(4, Game.Save.heroSaveData.furiwakePoint);
		Assert.True(Hero.s_hero.status.statusList[1] > atk);
		// Both the number and the remaining-points label must be refreshed by the press itself,
		// not only the save.
		Assert.Equal(Hero.s_hero.status.statusList[1].ToString(), C.menuPanel.statusPanel.statusTextList[1].text);
		Assert.Equal("4", C.menuPanel.statusPanel.pointText.text);

		// the other four points spent elsewhere: nothing is left to spend
		Game.Save.heroSaveData.pointList[0] = 4;
		// With 4 points in stat 0 and 1 in stat 1, all 5 of level 2 are used, so the recalculation
		// gives 5 - (4 + 1) = 0.
		Hero.s_hero.CalcHeroLevel();
		// The press still succeeds as a command, but with no free points it must leave
		// pointList[1] at 1.
		Do("press PointButton PressPointButton 1");
		Assert.Equal(1, Game.Save.heroSaveData.pointList[1]);
		Assert.Equal(0, Game.Save.heroSaveData.furiwakePoint);
	}

	[Fact]
	public void EquipmentSummaryListsAccessoryAndPet()
	{
		StartInGame1();
		// 2000 G is exactly the budget of this test: 500 for the dagger, 500 for the leather
		// armour and 1000 for the puppy, ending at 0.
		Game.Save.moneyData.gold = 2000;
		Game.Save.akuseSaveDataList[0].getBoolInt = 1;
		Do("press MenuButton OpenMenuPanel", "press SoubiButton OpenSoubiStatusPanel");
		SoubiStatusPanel soubi = C.menuPanel.soubiStatusPanel;
		Assert.Equal("Wooden Stick", soubi.bukiButton.soubiNameText.text);
		Assert.Equal("ATK + 5", soubi.bukiButton.statusText1.text);
		Assert.Equal("Cloth Shirt", soubi.bouguButton.soubiNameText.text);
		Assert.Equal("Unselected", soubi.petNameText.text);
		Assert.True(soubi.girlImage.gameObject.activeSelf);

		// no girl: her picture, name and text are not left from the last open
		Game.Save.heroSaveData.girlNumber = -1;
		// Closing and reopening the summary is what makes it redraw from the save, so the girl
		// fields are checked on a fresh open.
		Do("press SoubiCloseButton SelfClose", "press SoubiButton OpenSoubiStatusPanel");
		Assert.False(soubi.girlImage.gameObject.activeSelf);
		Assert.Equal("", soubi.girlNameText.text + soubi.girlDiscText.text);

		// weapon: buy one for sale (500 G), it is owned and equipped; then equip the owned stick again
		Do("press BukiButton OpenBukiPanel", "press Buki1 PressSelfBuki", "press BuyButton Buy");
		// 2000 - 500 = 1500.
		Assert.Equal(1500, Game.Save.moneyData.gold);
		Assert.Equal(1, Game.Save.bukiSaveDataList[1].getBoolInt);
		Assert.Equal(1, Game.Save.heroSaveData.buki_number);
		Do("press Buki0 PressSelfBuki");
		Assert.Equal(0, Game.Save.heroSaveData.buki_number);
		// Equipping an item already owned switches buki_number without taking gold, so the balance
		// stays at 1500.
		Do("press Buki1 PressSelfBuki");
		Assert.Equal(1, Game.Save.heroSaveData.buki_number);
		Assert.Equal(1500, Game.Save.moneyData.gold);
		Do("press BukiCloseButton SelfClose");
		Assert.Equal("Copper Dagger", soubi.bukiButton.soubiNameText.text);

		// armour: buy the leather armour
		Do("press BouguButton OpenBouguPanel", "press Bougu1 PressSelfBougu", "press BuyButton Buy", "press BouguCloseButton SelfClose");
		// 1500 - 500 = 1000 after the armour.
		Assert.Equal(1000, Game.Save.moneyData.gold);
		Assert.Equal(1, Game.Save.heroSaveData.bougu_number);
		Assert.Equal("Leather Armor", soubi.bouguButton.soubiNameText.text);

		// accessory slot 0 takes the owned red stone
		Do("press AkuseSlot0 PressAkuseButton", "press AkuseContent(Clone) PressSelfAkuse", "press AkuseCloseButton SelfClose");
		Assert.Equal(0, Game.Save.heroSaveData.setAkuseNumberList[0]);
		Assert.Equal("Red Stone", soubi.akuseList[0].statusNameText.text);

		// pet shop: the puppy for 1000 G
		Do("press PetButton OpenPetPanel", "press PetContent(Clone) PressSelfPet", "press PetBuyButton DecideButton");
		Assert.Equal(0, Game.Save.heroSaveData.petNumber);
		// 1000 - 1000 = 0; the pet used the last of the gold.
		Assert.Equal(0, Game.Save.moneyData.gold);
		Assert.Equal("Puppy", soubi.petNameText.text);
		// After the purchase the pet button is disabled and the pet panel has closed itself.
		Assert.False(soubi.petButton.interactable);
		Assert.False(C.petPanel.gameObject.activeSelf);
	}

	[Fact]
	public void ChoosingAFoundGirl()
	{
		StartInGame1();
		// Marks girl 1 as found, so the list shows two rows with the second one pressable.
		Game.Save.girlSaveDataList[1].getBoolInt = 1;
		// The array reference is kept so the test can tell the list was replaced, not edited in
		// place.
		Sprite[] before = C.nowGirlImageList;
		long atk = Hero.s_hero.status.statusList[1];
		Do("press MenuButton OpenMenuPanel", "press GirlButton OpenGirlPanel");
		GirlContent[] rows = C.girlPanel.contentParent.GetComponentsInChildren<GirlContent>();
		Assert.Equal(2, rows.Length);
		Assert.Equal("Midori", rows[1].girlNameText.text);
		Assert.True(rows[1].thisButton.interactable);

		// The "#1" suffix picks the second clone, girl 1.
		Do("press GirlContent(Clone)#1 PressSelfGirl");
		Assert.Equal(1, Game.Save.heroSaveData.girlNumber);
		Assert.NotSame(before, C.nowGirlImageList);
		// The new sprite list is the full set loaded from the Resources folder of the chosen
		// girl's number.
		Assert.Equal(Resources.LoadAll<Sprite>("Hero/1").Length, C.nowGirlImageList.Length);
		Assert.False(C.girlPanel.gameObject.activeSelf);
		Assert.True(Hero.s_hero.status.statusList[1] < atk);	// Aoi's ATK + 10 is gone

		// Restart reloads from the stored save, proving the choice was written, not just held in
		// memory.
		Game.Restart();
		Assert.Equal(1, Game.Save.heroSaveData.girlNumber);
	}

	[Fact]
	public void GachaDrawsShowOneByOneAndTapShowsDetails()
	{
		StartInGame1();
		// Max level 300 is the lowest that opens the Isekai panel (see
		// IsekaiLockedBelowMaxLevel300).
		Game.Save.playerSaveData.maxLevel = 300;
		Game.Save.moneyData.crystal = 60;
		Game.Save.moneyData.gold = 10000;
		Do("press MenuButton OpenMenuPanel", "press IsekaiButton OpenIsekaiPanel", "press GoldGetButton PressGoldButton");
		// The gold bundle costs 30 crystals and gives 250000 G: 60 - 30 = 30 crystals, 10000 +
		// 250000 = 260000 G.
		Assert.Equal(30, Game.Save.moneyData.crystal);
		Assert.Equal(260000, Game.Save.moneyData.gold);

		GatyaPanel gatya = C.isekaiPanel.gatyaPanel;
		// The buttons are disabled right after a draw and come back half a second later, so the
		// rare draw waits 0.6 s first.
		Do("wait 0.6", "press RareButton PressRareButton");
		Assert.Equal(0, Game.Save.moneyData.crystal);
		Assert.True(gatya.gameObject.activeSelf);
		// Results appear one at a time: none right after the draw, the first after 1.3 s, the
		// second not yet.
		Assert.False(gatya.gatyaContentList[0].gameObject.activeSelf);
		Do("wait 1.3");
		Assert.True(gatya.gatyaContentList[0].gameObject.activeSelf);
		Assert.False(gatya.gatyaContentList[1].gameObject.activeSelf);
		// Tapping a result copies its description into resultText and outlines that result.
		Do("wait 1", "press Gatya0 PressGatyaButton 0");
		Assert.StartsWith("No.", gatya.resultText.text);
		Assert.Equal(gatya.gatyaContentList[0].disc, gatya.resultText.text);
		Assert.True(gatya.gatyaContentList[0].outline.enabled);
		Do("press GatyaCloseButton SelfClose");

		Do("press Normal10Button PressNormal10Button");
		// A ten-draw normal batch costs 10000 G: 260000 - 10000 = 250000.
		Assert.Equal(250000, Game.Save.moneyData.gold);
		Do("wait 1.3");
		int shown = gatya.gatyaContentList.Count(g => g.gameObject.activeSelf);
		// At 1.3 s into a ten-result batch some results are shown but not all ten.
		Assert.InRange(shown, 1, 9);
		Do("wait 4", "press Gatya9 PressGatyaButton 9");
		Assert.All(gatya.gatyaContentList, g => Assert.True(g.gameObject.activeSelf));
		Assert.Equal(gatya.gatyaContentList[9].disc, gatya.resultText.text);
		// Selecting result 9 moves the outline, so result 0 loses its own.
		Assert.False(gatya.gatyaContentList[0].outline.enabled);
	}

	[Fact]
	public void ShopPurchaseUnpaidThenApprovedByTheTest()
	{
		StartInGame1();
		// Without test approval the store purchase fails and logs it; no crystals or present are
		// given.
		string log = Do("press MenuButton OpenMenuPanel", "press ShopButton OpenShopPanel", "press Kakin3 PressKakin 3", "wait 0.1");
		Assert.Contains("Purchase failed: crystalset1", log);
		Assert.Equal(0, Game.Save.moneyData.crystal);
		Assert.Equal(0, Game.Save.bukiSaveDataList[4].getBoolInt);

		// A static switch of the purchasing module; the finally block resets it so later tests in
		// the collection see unapproved purchases again.
		StandardPurchasingModule.ApprovePurchasesForTest = true;
		try
		{
			log = Do("press Kakin3 PressKakin 3", "wait 0.1", "press Kakin4 PressKakin 4", "wait 0.1");
		}
		finally { StandardPurchasingModule.ApprovePurchasesForTest = false; }
		Assert.Contains("Purchase OK: crystalset1", log);
		// Only purchase 3 is a crystal set; purchase 4 adds no crystals, so the total stays at
		// 1000.
		Assert.Equal(1000, Game.Save.moneyData.crystal);
		Assert.Equal(1, Game.Save.bukiSaveDataList[4].getBoolInt);	// present 3: weapon 4
		Assert.Equal(1, Game.Save.akuseSaveDataList[5].getBoolInt);	// present 4: accessory 5
		Game.Restart();
		// The crystals survive a restart, so the purchase was saved.
		Assert.Equal(1000, Game.Save.moneyData.crystal);
	}

	[Fact]
	public void OptionsSoundKeptCreditsAndGivingUp()
	{
		StartInGame1();
		Do("press MenuButton OpenMenuPanel", "press OptionButton OpenOptionPanel", "press BgmToggle ChangeBGM", "press SeToggle ChangeSE");
		// Each toggle press flips its save flag to 0 and mutes the matching audio source.
		Assert.Equal(0, Game.Save.bgmBoolInt);
		Assert.Equal(0, Game.Save.seBoolInt);
		Assert.True(SoundManager.Instance.bgmSource.mute);
		Assert.True(SoundManager.Instance.seSource.mute);
		Do("press CreditButton OpenCreditPanel");
		Assert.True(C.optionPanel.creditPanel.activeSelf);
		Do("press CreditCloseButton CloseCreditPanel");
		Assert.False(C.optionPanel.creditPanel.activeSelf);

		// kept for the next run: the save, the mute and the toggles
		Game.Restart();
		// A restart starts in Game1 again, so the usual one-second wait lets the scene load.
		Game.Run("wait 1");
		Assert.Equal(0, Game.Save.bgmBoolInt);
		Assert.True(SoundManager.Instance.bgmSource.mute);
		Assert.True(SoundManager.Instance.seSource.mute);
		// The short wait gives the reopened option panel time to set its toggles from the save
		// before they are read.
		Do("press MenuButton OpenMenuPanel", "press OptionButton OpenOptionPanel", "wait 0.1");
		Assert.False(C.optionPanel.bgmToggle.isOn);
		Assert.False(C.optionPanel.seToggle.isOn);
		Do("press BgmToggle ChangeBGM");
		Assert.Equal(1, Game.Save.bgmBoolInt);
		Assert.False(SoundManager.Instance.bgmSource.mute);

		// giving up
		Game.Save.moneyData.gold = 777;
		// Saving 777 G first makes the reset visible: after giving up, the next run reads 0.
		Game.Save.Save();
		// GameEnd asks the host to quit and closes the menu panel.
		Do("press AkirameruButton OpenAkirameruPanel", "press GiveUpButton GameEnd");
		Assert.True(EngineHost.QuitCalled);
		Assert.False(C.menuPanel.gameObject.activeSelf);
		Game.Restart();
		// Giving up resets the run data and the first-scene flag, but the BGM setting of 1 chosen
		// above is kept.
		Assert.Equal(0, Game.Save.moneyData.gold);
		Assert.Equal(1, Game.Save.firstGameSceneBoolInt);
		Assert.Equal(1, Game.Save.bgmBoolInt);
	}

	// ---- the rules ----

	/// <summary>Normal draws give stars 1..3, rare 3..5; a normal batch may be upgraded to the rare table as a
	/// whole. Each draw makes its item owned or adds one to its plusAmount.</summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void GachaStarBuckets(bool isRare)
	{
		// Seed 7 fixes the draws, so the upgrade count and lowest star checked at the end repeat
		// every run.
		StartInGame1(7);
		int upgraded = 0, lowest = 5;
		for (int batch = 0; batch < 6; batch++)
		{
			// Each draw adds one to either getBoolInt or plusAmount of its item, so the per-item
			// difference between the two snapshots is how often that item was drawn.
			int[][] before = Counts();
			C.isekaiPanel.gatyaPanel.GatyaPanelInit(10, isRare);
			int[][] after = Counts();
			// Star values per master row, in the same order as the save lists, so index i names
			// the same item in both.
			var stars = new[] { C.bukiMasterTable.All.Select(m => m.StarRate), C.bouguMasterTable.All.Select(m => m.StarRate),
				C.akuseMasterTable.All.Select(m => m.StarRate) }.Select(s => s.ToArray()).ToArray();
			var drawn = Enumerable.Range(0, 3).SelectMany(t => Enumerable.Range(0, stars[t].Length)
				.Where(i => after[t][i] != before[t][i]).Select(i => (star: stars[t][i], n: after[t][i] - before[t][i]))).ToList();
			Assert.Equal(10, drawn.Sum(d => d.n));
			// A normal batch holding any star above 3 must have switched to the rare table as a
			// whole, so all its draws are then held to 3..5.
			bool rareTable = isRare || drawn.Any(d => d.star > 3);
			Assert.All(drawn, d => Assert.InRange(d.star, rareTable ? 3 : 1, rareTable ? 5 : 3));
			if (rareTable && !isRare) upgraded++;
			lowest = Math.Min(lowest, drawn.Min(d => d.star));
		}
		// the upgrade is a 2.2 % chance; most normal draws are star 1
		Assert.InRange(upgraded, 0, 1);
		Assert.Equal(isRare ? 3 : 1, lowest);
	}

	/// <summary>
	/// Sums ownership and plus amount per item; e.g. an owned item with plusAmount 2 counts 3, and
	/// one more draw makes it 4.
	/// </summary>
	static int[][] Counts() => new[] {
		Game.Save.bukiSaveDataList.Take(8).Select(s => s.getBoolInt + s.plusAmount).ToArray(),
		Game.Save.bouguSaveDataList.Take(8).Select(s => s.getBoolInt + s.plusAmount).ToArray(),
		Game.Save.akuseSaveDataList.Take(11).Select(s => s.getBoolInt + s.plusAmount).ToArray() };

	/// <summary>Buttons: gold bundle and 1 rare from 30 crystals, 10 rare from 300; 1 normal from 1000 G, 10 from
	/// 10000 G. After a draw all are off, then on again half a second later by the new balances.</summary>
	[Theory]
	[InlineData(29, 999, false, false, false, false, false)]
	[InlineData(30, 1000, true, true, false, true, false)]
	[InlineData(300, 10000, true, true, true, true, true)]
	public void IsekaiButtonsFollowBalances(int crystal, long gold, bool goldGet, bool rare, bool rare10, bool normal, bool normal10)
	{
		StartInGame1();
		Game.Save.playerSaveData.maxLevel = 300;
		Game.Save.moneyData.crystal = crystal;
		Game.Save.moneyData.gold = gold;
		Do("press MenuButton OpenMenuPanel", "press IsekaiButton OpenIsekaiPanel");
		IsekaiPanel p = C.isekaiPanel;
		// The flags are in the order of the buttons below; e.g. 30 crystals and 1000 G enable the
		// bundle, one rare and one normal, while ten rare needs 300 and ten normal 10000.
		Assert.Equal(new[] { goldGet, rare, rare10, normal, normal10 },
			new[] { p.goldGetButton, p.rareButton, p.rare10Button, p.normalButton, p.normal10Button }.Select(b => b.interactable));
		// Only rows that can afford a normal draw go on to test the re-enable after a draw.
		if (!normal) return;
		Do("press NormalButton PressNormalButton");
		Assert.False(p.rareButton.interactable || p.normalButton.interactable);
		Do("wait 0.6");
		// The draw took 1000 G, so the button comes back only if 1000 are left: 1000 gives 0 and
		// stays off, 10000 gives 9000 and turns on.
		Assert.Equal(gold - 1000 >= 1000, p.normalButton.interactable);
		// The normal draw spends no crystals, so the rare button returns to its first state.
		Assert.Equal(rare, p.rareButton.interactable);
	}

	[Fact]
	public void IsekaiLockedBelowMaxLevel300()
	{
		StartInGame1();
		Game.Save.playerSaveData.maxLevel = 299;
		// Game.Run is used instead of Do because the refusal is the expected result here.
		Assert.Contains("can't be pressed", Game.Run("press MenuButton OpenMenuPanel", "press IsekaiButton OpenIsekaiPanel"));
		Assert.False(C.isekaiPanel.gameObject.activeSelf);
		Assert.True(C.menuPanel.limitText.gameObject.activeSelf);
	}

	/// <summary>Too little gold: the buy buttons can't be pressed and nothing is taken; an item with no price is
	/// hidden until owned.</summary>
	[Fact]
	public void TooLittleGoldOrNoPriceCannotBuy()
	{
		StartInGame1();
		// 499 is one below the 500 G price of weapon 1.
		Game.Save.moneyData.gold = 499;
		Do("press MenuButton OpenMenuPanel", "press SoubiButton OpenSoubiStatusPanel", "press BukiButton OpenBukiPanel", "press Buki1 PressSelfBuki");
		Assert.True(C.soubiBuyPanel.noMoneyText.gameObject.activeSelf);
		Assert.Contains("can't be pressed", Game.Run("press BuyButton Buy"));
		// Weapon 3 has no price and is not owned, so its row is disabled and its name masked.
		Assert.Contains("can't be pressed", Game.Run("press Buki3 PressSelfBuki"));
		Assert.Equal("???????", C.menuPanel.soubiStatusPanel.bukiPanel.contentParent.GetChild(3).GetComponent<SoubiContent>().soubiName.text);
		Do("press BuyCloseButton SelfClose", "press BukiCloseButton SelfClose");
		Assert.Equal(0, Game.Save.bukiSaveDataList[1].getBoolInt);

		Do("press PetButton OpenPetPanel", "press PetContent(Clone) PressSelfPet");
		Assert.Contains("can't be pressed", Game.Run("press PetBuyButton DecideButton"));
		// The refused pet purchase leaves no pet (-1) and the 499 G untouched.
		Assert.Equal(-1, Game.Save.heroSaveData.petNumber);
		Assert.Equal(499, Game.Save.moneyData.gold);
	}

	/// <summary>An accessory worn in one slot can't be put in another.</summary>
	[Fact]
	public void AccessoryInOneSlotOnly()
	{
		StartInGame1();
		Game.Save.akuseSaveDataList[0].getBoolInt = 1;
		Game.Save.akuseSaveDataList[1].getBoolInt = 1;
		// Slot 0 wears accessory 0 and slot 1 is empty (-1) before the list for slot 1 opens.
		Game.Save.heroSaveData.setAkuseNumberList[0] = 0;
		Game.Save.heroSaveData.setAkuseNumberList[1] = -1;
		Do("press MenuButton OpenMenuPanel", "press SoubiButton OpenSoubiStatusPanel", "press AkuseSlot1 PressAkuseButton");
		AkuseContent[] rows = C.menuPanel.soubiStatusPanel.akusePanel.contentParent.GetComponentsInChildren<AkuseContent>();
		// Accessory 0 is disabled in this list because it is already worn in slot 0.
		Assert.False(rows[0].thisButton.interactable);
		Assert.True(rows[1].thisButton.interactable);
		// Called directly, since both rows share the clone name and the second is wanted.
		rows[1].PressSelfAkuse();
		Assert.Equal(new[] { 0, 1 }, Game.Save.heroSaveData.setAkuseNumberList.Take(2));
		Do("press AkuseCloseButton SelfClose");
		Assert.Equal("Blue Stone", C.menuPanel.soubiStatusPanel.akuseList[1].statusNameText.text);
	}
}
