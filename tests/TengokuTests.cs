/*
 * Covers the end of a run and the online parts: the game-over panel and registration, the Tengoku
 * scene with its ranking, match and video NPCs, the test handlers in the options, and the checks
 * applied to data downloaded through MbaasManager. Tests place rows straight into NCMB classes
 * with Store, then either restart into Tengoku (RestartInTengoku saves no days left before
 * restarting) or call MbaasManager's fetch methods and read TengokuCanvas.dList or s_rankingList.
 * Save edits must be saved before Game.Restart, since the new run reads the stored save.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NCMB;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Game over, Tengoku (ranking, match, video NPC), the test handlers and the online data's rules.</summary>
[Collection("game")]
public class TengokuTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this culture is set before every one, which
	/// also fixes the text form of DateTime.Today stored by the video NPC.
	/// </summary>
	public TengokuTests()
	{
		// the NPCs and panels talk in the system language; the assertions read the English lines
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
	}

	// ---- helpers ----

	/// <summary>A new run on this save with no days left, which starts in Tengoku (data fetched on start).</summary>
	static void RestartInTengoku()
	{
		Game.Save.heroSaveData.endCount = 0;
		// The save must be written before the restart, because the new run loads its state from
		// it.
		Game.Save.Save();
		Game.Restart();
		Game.Run("wait 1");
		Assert.Equal("Tengoku", EngineHost.CurrentScene);
	}

	/// <summary>Level kept in the save, so the next run's hero (Hero.CalcHeroLevel) has it.</summary>
	static void SaveLevel(int level)
	{
		Game.Save.heroSaveData.saveLevel = level;
		// A next-level threshold of long.MaxValue is never reached by a totalExp of 1, so the
		// saved level stands; maxLevel is set to match for the level-gated NPCs.
		Game.Save.heroSaveData.totalExp = 1;
		Game.Save.heroSaveData.nextTotalExp = long.MaxValue;
		Game.Save.playerSaveData.maxLevel = level;
		Game.Save.Save();
	}

	/// <summary>
	/// UserId defaults to the hero name so each named row is distinct; number fills weapon, armour
	/// and girl at once, and gold is an object so a long larger than int can be stored.
	/// </summary>
	static void Store(string className, string heroName, int level, object gold = null, string userId = null, int number = 0)
	{
		var o = new NCMBObject(className);
		o["HeroName"] = heroName;
		o["HeroSerihu"] = "hi";
		o["UserId"] = userId ?? heroName;
		o["Level"] = level;
		o["StatusList"] = new[] { 10, 20, 30, 40, 50 };
		o["AkuseList"] = new[] { -1, -1, -1, -1, -1 };
		o["AkusePlusAmountList"] = new int[5];
		o["BukiNumber"] = number;
		o["BouguNumber"] = number;
		o["BukiPlusAmount"] = 0;
		o["BouguPlusAmount"] = 0;
		o["GirlNumber"] = number;
		o["Gold"] = gold ?? 100;
		o.SaveAsync();
	}

	static string TalkText => CommonCanvas.s_CommonCanvas.textPanel.talkText.text;

	/// <summary>
	/// GameObject.Find returns only active objects, so this doubles as an "is shown" check.
	/// </summary>
	static bool Active(string name) => GameObject.Find(name) != null;

	static void OpenOptions() => Game.Run("press MenuButton OpenMenuPanel", "press OptionButton OpenOptionPanel");

	// ---- game over ----

	[Fact]
	public void GameOver_ShowsResults_SharesRegistersAndGoesToTengoku()
	{
		// the last day's battle won; closing its result opens the game-over panel
		Game.Start();
		Game.Run("wait 1");
		// One day left and a one-second battle limit, so the battle started below is the run's
		// last.
		Game.Save.heroSaveData.battleLimit = 1f;
		Game.Save.heroSaveData.endCount = 1;
		Game.Run("walk 0 -1", "wait 1.5", "press BattleStartButton BattleStart", "wait 4");
		Assert.True(CommonCanvas.s_CommonCanvas.battlePanel.battleWin.gameObject.activeSelf);
		var p = Game.Save.playerSaveData;
		// Set after the win and before closing the result, so the game-over panel reads these
		// values when it opens.
		p.maxLevel = 1234; p.totalBattleCount = 7; p.totalBossCount = 2; p.totalEnemyCount = 9;
		Hero.s_hero.status.level = 999;
		Game.Run("press ResultCloseButton SelfClose");

		GameResult r = CommonCanvas.s_CommonCanvas.gameEndPanel.gameResultPanel;
		Assert.Equal(new[] { "Lv.1234", "7", "2", "9" }, new[] { r.maxLevelText.text, r.battleCountText.text, r.bossCountText.text, r.enemyCountText.text });
		// At level 999 the registration button is disabled; 1000 is the lowest that enables it.
		Assert.Contains("TourokuButton can't be pressed", Game.Run("press TourokuButton OpenTekiTourokuPanel"));
		string share = Game.Run("press ShareButton PressTubuyaku");
		Assert.Contains("Share: ", share);
		Assert.Contains("MaxLevel[Lv.1234]", share);

		// level 1000: the registration panel opens and sends the typed name and line
		Hero.s_hero.status.level = 1000;
		// Reopening the panel re-evaluates the button at the new level.
		CommonCanvas.s_CommonCanvas.OpenGameEndPanel();
		Game.Run("press TourokuButton OpenTekiTourokuPanel");
		GameObject.Find("HeroNameInput").GetComponent<InputField>().text = "Taro";
		GameObject.Find("SerihuInput").GetComponent<InputField>().text = "Come at me";
		Game.Run("press TourokuDecideButton PressTourokuButton");
		// Registering gives the player a generated 12-character user id.
		Assert.Equal(12, p.userId.Length);
		Assert.Equal(1, Game.Save.tourokuBoolInt);
		Assert.False(Active("TourokuPanel"));

		Game.Run("press TengokuButton MoveTengoku", "wait 1");
		Assert.Equal("Tengoku", EngineHost.CurrentScene);
		Assert.Equal("Tengoku", Game.Save.heroSaveData.nowStageName);
		Assert.Equal(Vector3.zero, Hero.s_hero.transform.position);
		// The "show" listing no longer contains the result text, so the game-over panel is gone in
		// Tengoku.
		Assert.DoesNotContain("maxLevelText", Game.Run("show"));
		Assert.Equal(1, TengokuCanvas.isGotDataBoolInt);
		// The only hero row is the one just registered, with the typed name, line and level.
		TourokuHeroData d = Assert.Single(TengokuCanvas.dList);
		Assert.Equal(("Taro", "Come at me", 1000), (d.heroName, d.serihu, d.level));
	}

	// ---- ranking ----

	[Fact]
	public void Ranking_ListsTopPlayers_OwnRowRed_AdOnceInFiveCloses()
	{
		Game.Start();
		Game.Save.playerSaveData.userId = "me";
		Game.Save.playerSaveData.heroName = "Me";
		SaveLevel(300);
		RestartInTengoku();
		// Stored after the restart, so they are fetched only when the panel opens, together with
		// the player's own row at level 300.
		Store("RankingData", "Big", 5000);
		Store("RankingData", "Small", 50);
		OpenOptions();
		// The test ranking button sends the player's own row, using the user id "me" set above.
		Game.Run("press TestRankingButton PressTestRanking", "press OptionCloseButton SelfClose", "press MenuCloseButton SelfClose");

		Game.Run("walk -3 3", "wait 1.5");
		Assert.True(Active("RankingPanel"));
		var rows = UnityEngine.Object.FindObjectOfType<TengokuCanvas>().rankingPanel.contentBG.GetComponentsInChildren<RankingContent>();
		// Sorted by level: 5000, 300, 50.
		Assert.Equal(new[] { "Big", "Me", "Small" }, rows.Select(Name).ToArray());
		Assert.Equal(new[] { "1", "2", "3" }, rows.Select(Field("noText")).ToArray());
		Assert.Equal(new[] { false, true, false }, rows.Select(c => c.GetComponent<Image>().color == (Color)new Color32(255, 60, 60, 255)).ToArray());

		// every close counts; the ad is tried when the count comes to 4 (then 9, 14..) and its failed load is logged
		var logged = new List<int>();
		for (int i = 0; i < 5; i++)
		{
			UnityEngine.Object.FindObjectOfType<TengokuCanvas>().OpenRankingPanel();
			// koukokuAmount is read after the close, so the recorded value is the count at which
			// the ad was tried.
			if (Game.Run("press RankingCloseButton SelfClose").Contains("Interstitial failed to load")) logged.Add(Game.Save.koukokuAmount);
		}
		Assert.Equal(new[] { 4 }, logged);
		Assert.False(Active("RankingPanel"));
	}

	static string Name(RankingContent c) => Field("nameText")(c);

	/// <summary>
	/// The row's Text fields are private, so they are read by reflection by field name.
	/// </summary>
	static Func<RankingContent, string> Field(string name) =>
		c => ((Text)typeof(RankingContent).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(c)).text;

	// ---- match ----

	[Fact]
	public void Match_AgainstRegisteredHero_StartsOnce()
	{
		Game.Start();
		Game.Save.playerSaveData.heroName = "Rival";
		SaveLevel(1000);
		Game.Restart();
		Game.Run("wait 1");
		OpenOptions();
		// The test registration puts this save's hero, named "Rival" at level 1000, into the
		// opponents list.
		Game.Run("press TestTourokuButton PressTestTekiTouroku", "press OptionCloseButton SelfClose", "press MenuCloseButton SelfClose");
		RestartInTengoku();

		Game.Run("walk 0 4", "wait 1.5");
		TengokuCanvas t = UnityEngine.Object.FindObjectOfType<TengokuCanvas>();
		Assert.True(t.enemyHeroPanel.activeSelf);
		// The test registration sends a single space as the hero's line.
		Assert.Equal(("Rival", "Lv.1000", " "), (t.enemyNameText.text, t.enemyLevelText.text, t.enemySerihuText.text));
		Game.Run("press TaisenButton PressTaisenButton", "wait 2");
		Assert.True(BattlePanel.s_isTaisen);
		Assert.True(CommonCanvas.s_CommonCanvas.battlePanel.gameObject.activeSelf);
		// The flag records that today's match was used.
		Assert.Equal(1, Game.Save.taisenBoolInt);
	}

	/// <summary>TaisenNPC's branches: too early below max level 1000, once only, no opponent found.</summary>
	[Theory]
	[InlineData(999, 0, true, "Competition can be from level 1000.")]
	[InlineData(1000, 1, true, "You have fought today.")]
	[InlineData(1000, 0, false, "No opponent was found.")]
	public void TaisenNpc_Branches(int maxLevel, int taisenBoolInt, bool registered, string expected)
	{
		Game.Start();
		SaveLevel(1000);
		Game.Save.playerSaveData.maxLevel = maxLevel;
		Game.Save.taisenBoolInt = taisenBoolInt;
		if (registered) Store("HeroData", "Rival", 1000);
		RestartInTengoku();

		Game.Run("walk 0 4", "wait 1.5");
		TengokuCanvas t = UnityEngine.Object.FindObjectOfType<TengokuCanvas>();
		// With a registered opponent the NPC only talks, while with none it shows the panel with
		// the message in the line text.
		string shown = t.enemyHeroPanel.activeSelf ? t.enemySerihuText.text : TalkText;
		Assert.Equal(expected, shown);
		Assert.Equal(!registered, t.enemyHeroPanel.activeSelf);
		// Whenever the panel shows in these branches, its match button is hidden.
		Assert.False(t.enemyHeroPanel.activeSelf && t.taisenButton.activeSelf);
		// None of these branches starts a match, so the daily flag is never changed.
		Assert.Equal(taisenBoolInt, Game.Save.taisenBoolInt);
	}

	// ---- video NPC ----

	[Fact]
	public void DougaNpc_OffersVideoOnceADay()
	{
		Game.Start();
		RestartInTengoku();
		Game.Run("walk 3 3", "wait 1.5");
		Assert.True(Active("DougaPanel"));
		// The stored date uses DateTime.Today's text form under the culture set in the
		// constructor.
		Assert.Equal(DateTime.Today.ToString(), Game.Save.dougaGetDate);

		// the same day, on the next run: it only talks
		Game.Run("press DougaCloseButton CloseDougaPanel");
		Game.Restart();
		Game.Run("wait 1", "walk 3 3", "wait 1.5");
		Assert.False(Active("DougaPanel"));
		Assert.Equal("Come back tomorrow.", TalkText);

		// a day saved before today offers it again
		Game.Save.dougaGetDate = DateTime.Today.AddDays(-1).ToString();
		// The talk is dismissed and the hero walks away and back, so the NPC is triggered again
		// and reads the earlier date.
		Game.Run("press TalkNextButton PressNextButton", "walk 0 0", "wait 1.5", "walk 3 3", "wait 1.5");
		Assert.True(Active("DougaPanel"));
	}

	// ---- test handlers ----

	[Fact]
	public void TestHandlers_SendRanking_RegisterOpponent_AddGold()
	{
		Game.Start();
		Game.Run("wait 1");
		OpenOptions();
		long gold = Game.Save.moneyData.gold;
		Game.Run("press TestGoldButton PressTestAddGold 500");
		Assert.Equal(gold + 500, Game.Save.moneyData.gold);
		// The header's gold text is refreshed at once, as the number followed by " G".
		Assert.Equal((gold + 500) + " G", Header.s_header.goldText.text);

		// no user id yet: nothing is sent
		Game.Run("press TestRankingButton PressTestRanking");
		MbaasManager.GetRankingData();
		// An empty user id sends no ranking row.
		Assert.Empty(MbaasManager.s_rankingList);

		// Registering first creates the user id, so the following ranking press has something to
		// send.
		Game.Run("press TestTourokuButton PressTestTekiTouroku", "press TestRankingButton PressTestRanking");
		string id = Game.Save.playerSaveData.userId;
		Assert.Equal(12, id.Length);
		MbaasManager.GetRankingData();
		Assert.Equal(id, Assert.Single(MbaasManager.s_rankingList).userId);
		MbaasManager.GetHeroDataList();
		Assert.Equal(" ", Assert.Single(TengokuCanvas.dList).serihu);

		// sent again: the same row is updated, not added
		Hero.s_hero.status.level = 2;
		Game.Run("press TestRankingButton PressTestRanking");
		MbaasManager.GetRankingData();
		// Sent again with the same id, the single row now holds level 2.
		Assert.Equal(2, Assert.Single(MbaasManager.s_rankingList).level);
	}

	// ---- rules ----

	/// <summary>DataCheck on downloaded heroes: numbers kept within the tables and limits (empty accessory slots stay
	/// negative); a gold that is no int drops the row.</summary>
	[Fact]
	public void DownloadedHero_DataCheckCaps()
	{
		Game.Start();
		Game.Run("wait 1");
		var o = new NCMBObject("HeroData");
		// Every field is far outside its table or limit, to check each cap on download.
		o["HeroName"] = "Cheat"; o["HeroSerihu"] = "x"; o["Level"] = 1_000_000_000;
		o["StatusList"] = new[] { 2_000_000_000, 5, 5, 5, 5 };
		o["AkuseList"] = new[] { 9999, -1, 0, 0, 0 };
		o["AkusePlusAmountList"] = new[] { 100000, 0, 0, 0, 0 };
		o["BukiNumber"] = 9999; o["BouguNumber"] = 9999; o["BukiPlusAmount"] = 100000; o["BouguPlusAmount"] = 100000;
		o["GirlNumber"] = 9999; o["Gold"] = 5;
		o.SaveAsync();
		// A gold of 3,000,000,000 does not fit an int, so this row is dropped; two rows remain.
		Store("HeroData", "Overflow", 500_000_000, 3_000_000_000L);
		// Numbers of -3 are raised to 0 for weapon, armour and girl.
		Store("HeroData", "Below", 500_000_000, number: -3);

		Hero.s_hero.status.level = 400_000_000;
		MbaasManager.GetHeroDataList();
		Assert.Equal(2, TengokuCanvas.dList.Count);
		TourokuHeroData below = TengokuCanvas.dList[1];
		Assert.Equal((0, 0, 0), (below.bukiNumber, below.bouguNumber, below.girlNumber));
		TourokuHeroData d = TengokuCanvas.dList[0];
		CommonCanvas c = CommonCanvas.s_CommonCanvas;
		Assert.Equal(999_999_999, d.level);
		Assert.Equal(new[] { 999_999_999, 5, 5, 5, 5 }, d.statusList);
		// The out-of-range accessory 9999 becomes the last table index, while the empty slot -1
		// stays as it is.
		Assert.Equal(new[] { c.akuseMasterTable.All.Count - 1, -1, 0, 0, 0 }, d.akuseList);
		Assert.Equal(99999, d.akusePlusAmountList[0]);
		Assert.Equal((c.bukiMasterTable.All.Count - 1, c.bouguMasterTable.All.Count - 1, 99999, 99999),
			(d.bukiNumber, d.bouguNumber, d.bukiPlusAmount, d.bouguPlusAmount));
		Assert.Equal(c.girlMasterTable.All.Count - 1, d.girlNumber);
	}

	/// <summary>A downloaded hero's gold is capped at 9999 * ((maxLevel + 1) / 500) of this save.</summary>
	[Theory]
	[InlineData(0, 5000, 0)]
	[InlineData(998, 50000, 9999)]
	[InlineData(999, 50000, 19998)]
	[InlineData(1499, 100, 100)]
	public void DownloadedHero_GoldCap(int maxLevel, int storedGold, int expected)
	{
		Game.Start();
		Game.Run("wait 1");
		Game.Save.playerSaveData.maxLevel = maxLevel;
		Store("HeroData", "Rich", 2, storedGold);
		MbaasManager.GetHeroDataList();
		// 998 gives (998 + 1) / 500 = 1, so 9999; 999 gives 1000 / 500 = 2, so 19998; 0 gives 0;
		// 1499 gives 3, a cap of 29997, so 100 is kept.
		Assert.Equal(expected, Assert.Single(TengokuCanvas.dList).gold);
	}

	/// <summary>An outgoing user id longer than 20 is sent as "banuser".</summary>
	[Theory]
	[InlineData(20, false)]
	[InlineData(21, true)]
	public void SentUserId_LongerThan20_IsBanned(int length, bool banned)
	{
		Game.Start();
		Game.Run("wait 1");
		Game.Save.playerSaveData.userId = new string('u', length);
		// Called directly, without opening the options, to send the own ranking row.
		CommonCanvas.s_CommonCanvas.PressTestRanking();
		MbaasManager.GetRankingData();
		Assert.Equal(banned ? "banuser" : new string('u', length), Assert.Single(MbaasManager.s_rankingList).userId);
	}

	/// <summary>The ranking panel shows the 100 highest levels, highest first.</summary>
	[Fact]
	public void RankingPanel_ShowsHighestLevelsFirst_Top100()
	{
		Game.Start();
		RestartInTengoku();
		// 211 is prime and i stays below it, so i * 37 % 211 gives 105 distinct levels and no ties
		// in the order.
		int[] levels = Enumerable.Range(1, 105).Select(i => i * 37 % 211).ToArray();
		foreach (int lv in levels) Store("RankingData", "P" + lv, lv);

		UnityEngine.Object.FindObjectOfType<TengokuCanvas>().OpenRankingPanel();
		// The short wait lets the panel fill its rows from the fetched data before they are read.
		Game.Run("wait 0.1");
		var rows = UnityEngine.Object.FindObjectOfType<TengokuCanvas>().rankingPanel.contentBG.GetComponentsInChildren<RankingContent>();
		Assert.Equal(levels.OrderByDescending(l => l).Take(100).Select(l => "Lv." + l), rows.Select(Field("levelText")));
	}
}
