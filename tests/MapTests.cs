using System;
using System.Globalization;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The map jobs (start, entering a map, walking, zones, NPCs, pick-ups, floors, the tower, save and load)
/// and the rules they rest on. Texts are read in English: each test runs under en-US.</summary>
[Collection("game")]
public class MapTests : IDisposable
{
	/// <summary>
	/// Both cultures are kept because the tests change them: the constructor sets CurrentUICulture,
	/// and some tests set either one. Dispose puts them back so the next test in the shared "game"
	/// collection starts from the same state.
	/// </summary>
	readonly CultureInfo ui = CultureInfo.CurrentUICulture, culture = CultureInfo.CurrentCulture;

	/// <summary>
	/// Only the UI culture is fixed here. CurrentCulture is left alone so that a test can set a
	/// comma-decimal culture before Game.Start.
	/// </summary>
	public MapTests() => CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");

	public void Dispose()
	{
		CultureInfo.CurrentUICulture = ui;
		CultureInfo.CurrentCulture = culture;
	}

	static CommonCanvas Canvas => CommonCanvas.s_CommonCanvas;
	static Vector3 HeroPos => Hero.s_hero.transform.position;

	/// <summary>
	/// The default tolerance covers a walk that stops just short of the tapped point. Placements
	/// read from the save or a start point are checked with 0.01 instead.
	/// </summary>
	static void Near(float x, float y, Vector3 p, float tolerance = 0.15f)
	{
		Assert.True(Math.Abs(p.x - x) < tolerance && Math.Abs(p.y - y) < tolerance, $"expected ({x}, {y}), was ({p.x}, {p.y})");
	}

	/// <summary>Writes the save, then runs the program again on it up to the loaded stage.</summary>
	static void SaveAndRestart()
	{
		// The save must be written before Restart, because the restarted program loads from it and
		// not from this object.
		Game.Save.Save();
		Game.Restart();
		// One second lets the loaded stage finish entering before the test looks at it.
		Game.Run("wait 1");
	}

	// ---- Start ----

	[Fact]
	public void Start_FirstRunSetsUpSaveLoadsTablesAndStage()
	{
		Game.Start();
		Assert.Equal(1, Game.Save.firstGameSceneBoolInt);
		Assert.Equal(1, Game.Save.bukiSaveDataList[0].getBoolInt);
		Assert.Equal(1, Game.Save.bouguSaveDataList[0].getBoolInt);
		Assert.Equal(1, Game.Save.girlSaveDataList[0].getBoolInt);
		Assert.Equal(0, Game.Save.bukiSaveDataList[1].getBoolInt);
		Assert.Equal(8, Canvas.bukiMasterTable.All.Count);
		Assert.Equal(2, Canvas.bossMasterTable.All.Count);
		Assert.Equal(8, Canvas.bukiImageList.Length);
		Assert.NotEmpty(Canvas.nowGirlImageList);
		Assert.NotNull(Canvas.hatenaSprite);
		Game.Run("wait 1");
		Assert.Equal("Game1", EngineHost.CurrentScene);
		Assert.Equal("10", Header.s_header.endCountText.text);
	}

	[Fact]
	public void Start_NoDaysLeftLoadsTengoku()
	{
		Game.Start();
		Game.Run("wait 1");
		// With endCount at zero, the restart goes to Tengoku instead of the saved stage.
		Game.Save.heroSaveData.endCount = 0;
		SaveAndRestart();
		Assert.Equal("Tengoku", EngineHost.CurrentScene);
		Assert.Equal("Tengoku", Game.Save.heroSaveData.nowStageName);
		Assert.True(CommonCanvas.isTengoku);
	}

	// ---- Entering a map ----

	[Fact]
	public void EnterMap_BannerHeroAtStartGirlCountMusic()
	{
		Game.Start();
		Game.Run("wait 1");
		Assert.True(Canvas.logoPanel.gameObject.activeSelf);
		Assert.Equal("First Meadow", Canvas.logoPanel.mapNameText.text);
		Assert.Equal("First Meadow", Header.s_header.mapNameText.text);
		Near(0f, 0f, HeroPos, 0.01f);
		Assert.Equal("0/1", Header.s_header.newCharacterText.text);
		SoundManager sound = SoundManager.Instance;
		Assert.Same(sound.bgmList[0], sound.bgmSource.clip);
		Assert.True(sound.bgmSource.isPlaying);

		// a saved spot puts the hero (and camera) there instead of the start point
		Game.Save.heroSaveData.heroPosX = 2f;
		Game.Save.heroSaveData.heroPosY = -1.5f;
		SaveAndRestart();
		Near(2f, -1.5f, HeroPos, 0.01f);
		Near(2f, -1.5f, Camera.main.transform.position, 0.2f);
	}

	// ---- Walking by tapping ----

	[Fact]
	public void Walk_HeroHeadsToTapFacesItCameraFollowsTimerDrains()
	{
		Game.Start();
		Game.Run("wait 1", "walk 2 -1.5");
		// The facing codes are 0 down, 3 left, 6 right and 9 up. Each tap is read from where the
		// hero stands at that moment.
		Assert.Equal(6, Hero.s_hero.touchPoint.stateNumber); // right
		Game.Run("wait 2");
		Near(2f, -1.5f, HeroPos);
		Near(2f, -1.5f, Camera.main.transform.position, 0.2f);
		float limit = Game.Save.heroSaveData.battleLimit;
		// The wide range allows for frame timing while the limit drains during the walk.
		Assert.InRange(limit, 80f, 97f);
		// The header shows the limit cut to a whole number, so 85.7 shows as "85".
		Assert.Equal(((int)limit).ToString(), Header.s_header.battleLimitText.text);

		Game.Run("walk 2 -4", "wait 1");
		Assert.Equal(0, Hero.s_hero.touchPoint.stateNumber); // down
		Game.Run("walk 2 -1", "wait 1");
		Assert.Equal(9, Hero.s_hero.touchPoint.stateNumber); // up
		Game.Run("walk -1 -1", "wait 1");
		Assert.Equal(3, Hero.s_hero.touchPoint.stateNumber); // left
		Assert.True(Game.Save.heroSaveData.battleLimit < limit);
	}

	// ---- Zones ----

	[Fact]
	public void Zone_SetsLevelRangeDropsDangerAndRareAlert()
	{
		Game.Start();
		Game.Run("wait 1", "walk 7 -5", "wait 2.5");
		Assert.Equal(5, Game.Save.nowEnemyLevel);
		Assert.Equal(2, Game.Save.minSelectEnemyNum);
		Assert.Equal(5, Game.Save.maxSelectEnemyNum);
		Assert.Equal(1, ChangeLine.s_soubiSyurui);
		Assert.Equal(2, ChangeLine.s_soubiNum);
		Assert.Equal(5f, ChangeLine.s_dropRate);
		Assert.Equal(5, ChangeLine.BeforeLevel);
		Assert.Equal("Lv.5", Header.s_header.tekiseiLevelText.text);
		Assert.True(Canvas.dangerPanel.gameObject.activeSelf);
		Assert.False(BattlePanel.s_gekirareBool);

		// Line1 is not above the hero's level: no warning
		Game.Run("press DangerCloseButton SelfClose", "walk 4 -1", "wait 1", "walk 0 -5", "wait 1.5");
		Assert.Equal(1, Game.Save.nowEnemyLevel);
		Assert.False(Canvas.dangerPanel.gameObject.activeSelf);
	}

	[Fact]
	public void Zone_RareAlertSetsGekirare()
	{
		// Line10 has its alert up always; whether it is a real one is rolled (seed 1 rolls it)
		Game.Start();
		Game.Run("wait 1");
		// The effect is up before any roll is made, so its being shown proves nothing about
		// s_gekirareBool.
		Assert.True(GameObject.Find("Line10").transform.Find("rareEffectImage").gameObject.activeSelf);
		// The hero is placed beside Line10 through the save, so the walk into it is short.
		Game.Save.heroSaveData.heroPosX = -4f;
		Game.Save.heroSaveData.heroPosY = -1f;
		SaveAndRestart();
		Game.Run("walk -7 -5", "wait 1.5");
		Assert.Equal(10, Game.Save.nowEnemyLevel);
		Assert.True(BattlePanel.s_gekirareBool);
		Assert.Equal(11, BattlePanel.s_gekirareEnemyNumber);
	}

	// ---- NPCs ----

	[Fact]
	public void Npc_TalkGirlFoundLifeDayOnce()
	{
		Game.Start();
		Game.Run("wait 1", "walk -3 0", "wait 1.5");
		Assert.True(Canvas.textPanel.gameObject.activeSelf);
		Assert.Equal("Hello. Monsters roam the meadow to the south.", Canvas.textPanel.talkText.text);
		Game.Run("press TalkNextButton PressNextButton");
		Assert.False(Canvas.textPanel.gameObject.activeSelf);

		Game.Run("walk 3 0", "wait 2");
		Assert.Equal(1, Game.Save.girlSaveDataList[1].getBoolInt);
		Assert.Equal("<New hero Get>\nMidori", Canvas.textPanel.talkText.text);
		Assert.Equal("1/1", Header.s_header.newCharacterText.text);
		Game.Run("press TalkNextButton PressNextButton");

		Game.Run("walk 0 1", "wait 1", "walk -2.2 1", "wait 1", "walk -3 3", "wait 1");
		Assert.Equal(1, Game.Save.plusEndCount);
		Assert.Equal(1, Game.Save.plusEndCountList[0]);
		Assert.Equal("11", Header.s_header.endCountText.text);
		Game.Run("press TalkNextButton PressNextButton", "press TalkNextButton PressNextButton");
		// touching again gives no more
		Game.Run("walk -1.5 3", "wait 1", "walk -3 3", "wait 1");
		Assert.Equal("Please be careful.", Canvas.textPanel.talkText.text);
		Assert.Equal(1, Game.Save.plusEndCount);

		// once found, the girl and the life-day NPC stay away on a new run
		SaveAndRestart();
		Assert.Null(GameObject.Find("GirlNPC"));
		Assert.Null(GameObject.Find("YomeiNPC"));
		Assert.Equal("1/1", Header.s_header.newCharacterText.text);
		Assert.Equal("11", Header.s_header.endCountText.text);
	}

	[Fact]
	public void Npc_JapaneseNpcHiddenFromLevel1000AndRankedNpcByRound()
	{
		Game.Start();
		Game.Run("wait 1");
		Assert.NotNull(GameObject.Find("JapaneseNPC"));
		Assert.NotNull(GameObject.Find("NPC"));
		Game.Save.playerSaveData.maxLevel = 1000;
		Game.Save.playerSaveData.roundGameCount = -1; // below the NPCs' tojyoEventRank 0
		SaveAndRestart();
		Assert.Null(GameObject.Find("JapaneseNPC"));
		Assert.Null(GameObject.Find("NPC"));
	}

	// ---- Pick-ups and tutorials ----

	[Fact]
	public void Pickup_CrystalOnceAndTutorialOnce()
	{
		Game.Start();
		Game.Run("wait 1", "walk -1.5 2", "wait 1");
		Assert.Equal(5, Game.Save.moneyData.crystal);
		// The list entry marks the item as taken. After a restart, that entry alone keeps the item
		// from coming back.
		Assert.Equal(1, Game.Save.oneDropItemList[0]);
		Assert.Null(GameObject.Find("OneDropItem"));
		Assert.Equal("x 5", Header.s_header.crystalText.text);

		Game.Run("walk 1.5 4", "wait 1.5");
		Assert.True(Canvas.tutorialPanel.gameObject.activeSelf);
		// 15 is the 5 from the pick-up plus 10 given by the tutorial line.
		Assert.Equal(15, Game.Save.moneyData.crystal);
		Assert.Equal(1, Game.Save.tutorialBoolInt[0]);
		Game.Run("press TutorialCloseButton CloseAnimation", "wait 1");
		Assert.False(Canvas.tutorialPanel.gameObject.activeSelf);
		Assert.False(CommonCanvas.isSomeThingPanelOpen);

		SaveAndRestart();
		Assert.Null(GameObject.Find("OneDropItem"));
		Assert.Null(GameObject.Find("TutorialLine"));
		Game.Run("walk -1.5 2", "wait 1", "walk 1.5 4", "wait 1.5");
		Assert.Equal(15, Game.Save.moneyData.crystal);
	}

	// ---- Floors ----

	[Fact]
	public void Floor_ToMugen1AndBackAtTargetStartPoints()
	{
		Game.Start();
		Game.Run("wait 1", "walk 0 5", "wait 1.5", "walk 0 11", "wait 2");
		Assert.Equal("Mugen1", EngineHost.CurrentScene);
		Assert.Equal("Mugen1", Game.Save.heroSaveData.nowStageName);
		Near(0f, 0f, HeroPos, 0.01f);

		Game.Run("walk -2 5.5", "wait 1.5", "walk -4 11", "wait 2");
		Assert.Equal("Game1", EngineHost.CurrentScene);
		Near(0f, 9f, HeroPos, 0.01f);
		Assert.Equal("First Meadow", Canvas.logoPanel.mapNameText.text);
	}

	// ---- The endless tower ----

	[Fact]
	public void Tower_FloorScaledZoneBossAndNextFloor()
	{
		Game.Start();
		Game.Run("wait 1");
		Game.Save.heroSaveData.nowStageName = "Mugen1";
		Game.Save.nowMugenFloorNumber = 2;
		Game.Save.mugenBossGekihaBoolInt = 1;
		SaveAndRestart();
		Assert.Equal("Mugen1", EngineHost.CurrentScene);
		// The banner shows the stored floor number plus one, so 2 shows as "3F".
		Assert.Equal("Endless Tower 3F", Canvas.logoPanel.mapNameText.text);
		Assert.Equal("-/-", Header.s_header.newCharacterText.text);
		Assert.Same(SoundManager.Instance.bgmList[1], SoundManager.Instance.bgmSource.clip);
		Assert.Null(GameObject.Find("TowerBoss")); // beaten on this floor

		Game.Run("walk 0 -5", "wait 1.5");
		Assert.Equal(30001, Game.Save.nowEnemyLevel);
		Assert.Equal(0, Game.Save.minSelectEnemyNum);
		Assert.Equal(11, Game.Save.maxSelectEnemyNum);
		Assert.Equal(0, ChangeLine.s_soubiSyurui);
		// The drop comes from the tower's star buckets, so it is always a 1 to 3 star item.
		Assert.InRange(Canvas.bukiMasterTable.All[ChangeLine.s_soubiNum].StarRate, 1, 3);
		Assert.True(Canvas.dangerPanel.gameObject.activeSelf);

		Game.Run("press DangerCloseButton SelfClose", "walk 0 0", "wait 1.5", "walk 0 5", "wait 1.5", "walk 0 11", "wait 2");
		// Climbing moves the floor from 2 to 3 and clears the beaten-boss flag, which brings the
		// boss back.
		Assert.Equal(3, Game.Save.nowMugenFloorNumber);
		Assert.Equal(0, Game.Save.mugenBossGekihaBoolInt);
		Assert.Equal("Endless Tower 4F", Canvas.logoPanel.mapNameText.text);
		Near(0f, 0f, HeroPos, 0.01f);
		Assert.NotNull(GameObject.Find("TowerBoss"));

		// the tower boss fights as a boss
		Game.Run("walk 4 6", "wait 2");
		Assert.True(Canvas.battlePanel.isBossBool);
		Assert.True(BossObject.isMugenBoss);
		Assert.Equal("TowerBoss", Canvas.battlePanel.bossObject.name);
	}

	/// <summary>The tower's drop is an index from the star bucket its roll asks for: roll &lt; 8 -> bucket 2 (3 stars),
	/// &lt;= 30 -> bucket 1 (2 stars), else bucket 0 (1 star).</summary>
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void Rule_TowerDropIsFromTheRolledStarBucket(int syurui)
	{
		Game.Start();
		Game.Save.heroSaveData.nowStageName = "Mugen1";
		SaveAndRestart();
		for (int seed = 0; seed < 60; seed++)
		{
			// Reseeding before each call makes the test's roll equal to the one SelectMugenGatya
			// draws. This only holds while that draw is its first use of Random.
			UnityEngine.Random.InitState(seed);
			float roll = UnityEngine.Random.Range(0f, 100f);
			// The edges are a roll of exactly 8, which gives 2 stars, and exactly 30, which also
			// gives 2 stars.
			int star = roll < 8f ? 3 : roll <= 30f ? 2 : 1;
			UnityEngine.Random.InitState(seed);
			int index = MugenGameMaster.s_mugenGameMaster.SelectMugenGatya(syurui);
			int got = syurui == 0 ? Canvas.bukiMasterTable.All[index].StarRate
				: syurui == 1 ? Canvas.bouguMasterTable.All[index].StarRate : Canvas.akuseMasterTable.All[index].StarRate;
			Assert.Equal(star, got);
		}
	}

	// ---- Save and load ----

	[Fact]
	public void Save_ReadBackAfterRestartKeepsFields()
	{
		Game.Start();
		Game.Run("wait 1");
		Game.Save.heroSaveData.heroPosX = 1.3f;
		Game.Save.heroSaveData.heroPosY = -0.7f;
		// 5,000,000,000 is above int range, so this checks that gold goes through the save as a
		// long.
		Game.Save.moneyData.gold = 5_000_000_000L;
		Game.Save.heroSaveData.pointList = new[] { 1, 0, 2, 0, 0 };
		Game.Save.heroSaveData.totalExp = 100L;
		Game.Save.bossGekihaList[1] = 1;
		Game.Save.playerSaveData.heroName = "Hero A";
		SaveData before = Game.Save;
		SaveAndRestart();
		// A different object shows the values were read back from the written save, not kept in
		// memory.
		Assert.NotSame(before, Game.Save);
		Assert.Equal(1.3f, Game.Save.heroSaveData.heroPosX);
		Assert.Equal(-0.7f, Game.Save.heroSaveData.heroPosY);
		Assert.Equal(5_000_000_000L, Game.Save.moneyData.gold);
		Assert.Equal(new[] { 1, 0, 2, 0, 0 }, Game.Save.heroSaveData.pointList);
		// These slots were never set by the test, so they must come back as the first run made
		// them.
		Assert.Equal(new[] { -1, -10, -10, -10, -10 }, Game.Save.heroSaveData.setAkuseNumberList);
		Assert.Equal(1, Game.Save.bossGekihaList[1]);
		Assert.Equal(1, Game.Save.girlSaveDataList[0].getBoolInt);
		Assert.Equal("Hero A", Game.Save.playerSaveData.heroName);
		Assert.Equal("5000000000 G", Header.s_header.goldText.text);
		Near(1.3f, -0.7f, HeroPos, 0.01f);
	}

	// ---- the rules ----

	[Theory]
	[InlineData(10, 0, 0, 10)]
	[InlineData(5, 2, 3, 10)]
	[InlineData(-3, 1, 0, 0)]
	[InlineData(-1, 0, 1, 0)]
	[InlineData(-2, 1, 2, 1)]
	public void Rule_CalcEndCountSumsFlooredAtZero(int endCount, int addPlayCount, int plusEndCount, int expected)
	{
		Game.Start();
		Game.Save.heroSaveData.endCount = endCount;
		Game.Save.plusEndCount = plusEndCount;
		Canvas.akuseAbility.addPlayCount = addPlayCount;
		// The three counts are summed, and a negative sum gives 0. For example, -3 + 1 + 0 = -2
		// gives 0, and -2 + 1 + 2 = 1.
		Assert.Equal(expected, Canvas.CalcEndCount());
	}

	[Fact]
	public void Rule_SandClockAddsAPlayDay()
	{
		Game.Start();
		Game.Save.heroSaveData.setAkuseNumberList[0] = 9; // Sand Clock: SelectAkuse 4, Amount 1
		Canvas.CalcPlusAmountData();
		// 10 starting days plus the Sand Clock's Amount of 1.
		Assert.Equal(11, Canvas.CalcEndCount());
	}

	[Theory]
	[InlineData("ja-JP", "ja")]
	[InlineData("en-US", "en")]
	[InlineData("zh-CN", "zh")]
	[InlineData("zh-TW", "zh")]
	[InlineData("ko-KR", "ko")]
	[InlineData("fr-FR", "en")]
	[InlineData("", "en")]
	public void Rule_LocalizeTextBoxPicksBySystemLanguage(string cultureName, string expected)
	{
		// "" is the invariant culture. Like fr-FR, it has no matching language in the list and
		// falls back to "en", while zh-TW goes to "zh" with zh-CN.
		CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo(cultureName);
		Assert.Equal(expected, LocalizeTextBox.SetLanguage(new[] { "ja", "en", "zh", "ko" }));
	}

	[Fact]
	public void Rule_TablesReadEveryRowTypedEvenUnderCommaCulture()
	{
		// de-DE writes decimals with a comma. It is set before Game.Start so the tables are read
		// under it, and values like 1.1 must still read as 1.1.
		CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
		Game.Start();
		Assert.Equal(8, Canvas.bouguMasterTable.All.Count);
		Assert.Equal(12, Canvas.enemyMasterTable.All.Count);
		Assert.Equal(11, Canvas.akuseMasterTable.All.Count);
		Assert.Equal(2, Canvas.girlMasterTable.All.Count);
		Assert.Equal(2, Canvas.petMasterTable.All.Count);

		SoubiMaster spear = Canvas.bukiMasterTable.All[3];
		Assert.Equal(("Trainee Spear", 2, 40, 5, -1), (spear.Name_en, spear.StarRate, spear.Status, spear.StatusRate, spear.Value));
		Assert.Equal(20000, Canvas.bukiMasterTable.All[4].Value);
		Assert.Equal(-1, Canvas.bouguMasterTable.All[3].Value);
		Assert.Equal("견습 창", spear.Name_kan);
		Assert.Equal(1.1f, Canvas.enemyMasterTable.All[2].HoseiGold);
		Assert.Equal(1.4f, Canvas.enemyMasterTable.All[9].HoseiExp);
		Assert.Equal("e11", Canvas.enemyMasterTable.All[11].ImageString);
		Assert.Equal(7, Canvas.enemyMasterTable.All[11].Type);
		PetMaster pet = Canvas.petMasterTable.All[0];
		Assert.Equal((1.5f, 30, 1000, "Anak Anjing"), (pet.Speed, pet.RateAtk, pet.Value, pet.Name_ind));
		Assert.Equal(50, Canvas.petMasterTable.All[1].OpenLevel);
		AkuseMaster clock = Canvas.akuseMasterTable.All[9];
		Assert.Equal((5, -1, 4, 1), (clock.StarRate, clock.Value, clock.SelectAkuse, clock.Amount));
		Assert.Equal("Midori", Canvas.girlMasterTable.All[1].Name_en);
		Assert.Equal(1, Canvas.bossMasterTable.All[1].PlusCount);
		Assert.Equal(50f, Canvas.bossMasterTable.All[1].DropRate);
	}

	[Theory]
	[InlineData(long.MaxValue, float.MaxValue)]
	[InlineData(long.MinValue, float.Epsilon)]
	[InlineData(2147483648L, -0.1f)]
	[InlineData(7L, 123456.79f)]
	public void Rule_SaveJsonRoundTripKeepsLongsAndFloats(long gold, float pos)
	{
		Game.Start();
		SaveData save = Game.Save;
		save.moneyData.gold = gold;
		save.heroSaveData.totalExp = gold;
		save.heroSaveData.heroPosX = pos;
		save.heroSaveData.battleLimit = pos;
		// The round trip goes straight through LitJson with no file, so only the JSON mapping is
		// tested here.
		SaveData back = JsonMapper.ToObject<SaveData>(JsonMapper.ToJson(save));
		Assert.Equal(gold, back.moneyData.gold);
		Assert.Equal(gold, back.heroSaveData.totalExp);
		Assert.Equal(pos, back.heroSaveData.heroPosX);
		Assert.Equal(pos, back.heroSaveData.battleLimit);
	}
}
