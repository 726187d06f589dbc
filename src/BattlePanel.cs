/*
 * Runs one battle screen from setup to close. Init sets up a map or boss fight, MbaasInit sets up
 * a match from a TourokuHeroData, and BattleStart begins play. Win, Lose or Nigeru end the fight,
 * and each passes through CloseEvent, which saves. After a delay, Invoke calls WaitWin, WaitLose
 * or NigeruEvent by name; these hand off to BattleWin, BattleLose or SelfClose. The static
 * s_isTaisen flag is set by the two setup methods and decides at each later step whether the end
 * count, battleLimit and gold cost are touched.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BattlePanel : PanelParent
{
	private void Start()
	{
	}

	/// <summary>
	/// Ends a won fight. It shows the shared death effect at the enemy, books rewards and counters
	/// into SaveData, writes the result text and schedules WaitWin. Boss bookkeeping runs only when
	/// isBossBool is set, and MbaasInit clears that flag for matches.
	/// </summary>
	public void Win()
	{
		this.deathEffect.transform.localPosition = this.bEnemy.transform.localPosition;
		this.deathEffect.SetActive(true);
		this.bEnemy.gameObject.SetActive(false);
		SavableSingleton<SaveData>.Instance.playerSaveData.totalEnemyCount += 1;
		if (this.isBossBool)
		{
			if (BossObject.isMugenBoss)
			{
				SavableSingleton<SaveData>.Instance.mugenBossGekihaBoolInt = 1;
			}
			// The boss table row at bossTableNumber gives how many end-count points this kill
			// adds, and the same index marks the boss as beaten in bossGekihaList.
			SavableSingleton<SaveData>.Instance.heroSaveData.endCount += CommonCanvas.s_CommonCanvas.bossMasterTable.All[this.bossObject.bossTableNumber].PlusCount;
			SavableSingleton<SaveData>.Instance.bossGekihaList[this.bossObject.bossTableNumber] = 1;
			SavableSingleton<SaveData>.Instance.heroSaveData.bossCount++;
			SavableSingleton<SaveData>.Instance.playerSaveData.totalBossCount += 1;
			this.bossObject.gameObject.SetActive(false);
		}
		SavableSingleton<SaveData>.Instance.moneyData.gold += this.bEnemy.goldAmount;
		SavableSingleton<SaveData>.Instance.heroSaveData.totalExp += this.bEnemy.expAmount;
		// The level is read before CalcHeroLevel so that MakeResultWinText can show the gain: 5
		// before and 7 after gives 2Lv. Reading it after the recalculation would always give 0.
		int level = Hero.s_hero.status.level;
		Hero.s_hero.CalcHeroLevel();
		SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel = Mathf.Max(Hero.s_hero.status.level, SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel);
		Header.s_header.SetMoneyText();
		this.battleText.SetText(this.MakeResultWinText(level));
		this.CloseEvent();
		// Invoke calls the method by its name, so renaming WaitWin breaks this call without a
		// compile error. The 1.5 second gap leaves the death effect on screen.
		base.Invoke("WaitWin", 1.5f);
	}

	/// <summary>
	/// Runs after the delay from Win, hides the death effect and opens BattleWin, which rolls and
	/// shows the drop.
	/// </summary>
	public void WaitWin()
	{
		SoundManager.Instance.StopBGM();
		SoundManager.Instance.PlaySE(7);
		this.deathEffect.SetActive(false);
		this.battleWin.Init();
	}

	/// <summary>
	/// Ends a lost fight. In a match only the text changes. Otherwise the end count drops by 2 and
	/// a loss is counted, and when CalcEndCount gives 0 or less the scene data is set to "Tengoku".
	/// Hukkatu adds the 2 back.
	/// </summary>
	public void Lose()
	{
		this.bHero.gameObject.SetActive(false);
		this.deathEffect.transform.localPosition = this.bHero.transform.localPosition;
		this.deathEffect.SetActive(true);
		if (BattlePanel.s_isTaisen)
		{
			string[] mess = new string[]
			{
				"対戦に負けました。",
				"We lost the match.",
				"我们输掉了比赛。",
				"대전에 패배했다."
			};
			this.battleText.SetText(LocalizeTextBox.SetLanguage(mess));
		}
		else
		{
			SavableSingleton<SaveData>.Instance.heroSaveData.endCount -= 2;
			SavableSingleton<SaveData>.Instance.heroSaveData.loseCount++;
			this.battleText.SetText(this.MakeResultLoseText());
			if (CommonCanvas.s_CommonCanvas.CalcEndCount() <= 0)
			{
				CommonCanvas.s_CommonCanvas.SetSceneData("Tengoku");
			}
		}
		this.CloseEvent();
		base.Invoke("WaitLose", 1.5f);
	}

	public void WaitLose()
	{
		SoundManager.Instance.StopBGM();
		SoundManager.Instance.PlaySE(8);
		this.deathEffect.SetActive(false);
		this.battleLose.Init();
	}

	/// <summary>
	/// Common wrap-up for Win, Lose and Nigeru. It stops the fight, swaps the Nigeru button for the
	/// text box and saves; outside a match it first refills battleLimit to 100.
	/// </summary>
	private void CloseEvent()
	{
		if (!BattlePanel.s_isTaisen)
		{
			SavableSingleton<SaveData>.Instance.heroSaveData.battleLimit = 100f;
		}
		this.isBattling = false;
		this.nigeruButton.gameObject.SetActive(false);
		this.battleText.gameObject.SetActive(true);
		SavableSingleton<SaveData>.Instance.Save();
		// FindObjectOfType returns null when no active GameMaster is in the scene, and the empty
		// catch lets CloseEvent finish in that case. A NullReferenceException raised inside
		// GirlListInit is absorbed in the same way.
		try
		{
			UnityEngine.Object.FindObjectOfType<GameMaster>().GirlListInit();
		}
		catch (NullReferenceException)
		{
		}
	}

	public void PressWinCloseButton()
	{
		if (SavableSingleton<SaveData>.Instance.statusPanelBoolInt == 1)
		{
			CommonCanvas.s_CommonCanvas.menuPanel.statusPanel.Init();
		}
	}

	/// <summary>
	/// Builds the win message from title, experience and level gain, gold, and the remaining end
	/// count. In a match the experience and end-count parts stay empty, so only the title and gold
	/// line appear.
	/// </summary>
	private string MakeResultWinText(int beforeLevel)
	{
		string title = string.Empty;
		string exp = string.Empty;
		string message = string.Empty;
		string endComment = string.Empty;
		if (!BattlePanel.s_isTaisen)
		{
			// beforeLevel is the level from before Win called CalcHeroLevel, so 5 before and 7 now
			// gives lv 2. The line is still built when lv is 0.
			int lv = Hero.s_hero.status.level - beforeLevel;
			string[] mess = new string[]
			{
				"\n経験値を" + this.bEnemy.expAmount + "獲得し、<color=orange>" + lv + "Lv</color>アップ!!",
				"\nExp +" + this.bEnemy.expAmount + " <color=orange>" + lv + "Lv</color>UP!!",
				"\nExp +" + this.bEnemy.expAmount + " <color=orange>" + lv + "Lv</color>UP!!",
				"\nExp +" + this.bEnemy.expAmount + " <color=orange>" + lv + "Lv</color>UP!!"
			};
			exp = LocalizeTextBox.SetLanguage(mess);
			int endCount = CommonCanvas.s_CommonCanvas.CalcEndCount();
			string[] mess2 = new string[]
			{
				"\n残りの余命は<color=red>" + endCount + "</color>日です。",
				"\n Remaining life expectancy<color=red>" + endCount + "</color> Day.",
				"\n 剩余寿命<color=red>" + endCount + "</color> 日期",
				"\n 남은 수명<color=red>" + endCount + "</color> 날짜"
			};
			endComment = LocalizeTextBox.SetLanguage(mess2);
		}
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			title = "バトルに<color=orange>勝利</color>しました。";
			message = "\nゴールドを<color=orange>" + this.bEnemy.goldAmount + "</color>獲得!!";
		}
		else if (Application.systemLanguage == SystemLanguage.Korean)
		{
			title = "승리!!!";
			message = "\n<color=orange>" + this.bEnemy.goldAmount + " G</color> 획득!!";
		}
		else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			title = "胜利!!!";
			message = "\n<color=orange>" + this.bEnemy.goldAmount + " G</color> 获得!!";
		}
		else
		{
			title = "WIN!!!";
			message = "\n<color=orange>" + this.bEnemy.goldAmount + " G</color> GET!!";
		}
		return title + exp + message + endComment;
	}

	/// <summary>
	/// Lose calls this after subtracting 2, so the end count shown already includes that penalty.
	/// </summary>
	private string MakeResultLoseText()
	{
		string title = string.Empty;
		string endComment = string.Empty;
		string[] mess = new string[]
		{
			"バトルに敗北しました。",
			"Lose...",
			"败",
			"패배"
		};
		title = LocalizeTextBox.SetLanguage(mess);
		int endCount = CommonCanvas.s_CommonCanvas.CalcEndCount();
		string[] mess2 = new string[]
		{
			"\n残りの余命は<color=red>" + endCount + "</color>日です。",
			"\n Remaining life expectancy<color=red>" + endCount + "</color> Day.",
			"\n 剩余寿命<color=red>" + endCount + "</color> 日期",
			"\n 남은 수명<color=red>" + endCount + "</color> 날짜"
		};
		endComment = LocalizeTextBox.SetLanguage(mess2);
		return title + endComment;
	}

	/// <summary>
	/// Derives the fight values from both sides' status lists, so it must run after bHero.Init and
	/// the enemy setup. Defence removes at most 80% of attack. Hero ATK 100 against DEF 50 gives
	/// min(80, 50) = 50, so heroAtk is 50; against DEF 200 it gives min(80, 200) = 80, so heroAtk
	/// is 20. The cast to long drops any fraction.
	/// </summary>
	public void BattleStatusInit()
	{
		this.battleStatus = new BattleStatus();
		this.battleStatus.heroAtk = this.bHero.status.statusList[(int)ST.ATK] - (long)Mathf.Min(this.bHero.status.statusList[(int)ST.ATK] * 0.8f, this.bEnemy.status.statusList[(int)ST.DEF]);
		this.battleStatus.enemyAtk = this.bEnemy.status.statusList[(int)ST.ATK] - (long)Mathf.Min(this.bEnemy.status.statusList[(int)ST.ATK] * 0.8f, this.bHero.status.statusList[(int)ST.DEF]);
		// The pet's attack is heroAtk scaled by atkRate as a percentage: heroAtk 50 with atkRate
		// 30 gives 15.
		this.battleStatus.petAtk = this.battleStatus.heroAtk * this.pet.atkRate / 100L;
		float hlog = Mathf.Log10(this.bHero.status.statusList[4] + 1L);
		float elog = Mathf.Log10(this.bEnemy.status.statusList[4] + 1L);
		// Adding 1 before Log10 keeps a value of 0 at log 0. A value of 999 gives log 3, so
		// critical is 4*3+1 = 13 and rate is max(1.5, 1.3) = 1.5; a value of 0 gives critical 1
		// and rate 1.3. Critical is capped at 50 from log 12.25 upward, and rate never drops below
		// 1.3.
		this.battleStatus.heroCritical = Mathf.Min(hlog * 4f + 1f, 50f);
		this.battleStatus.enemyCritical = Mathf.Min(elog * 4f + 1f, 50f);
		this.battleStatus.heroCriRate = Mathf.Max(hlog / 2f, 1.3f);
		this.battleStatus.enemyCriRate = Mathf.Max(elog / 2f, 1.3f);
	}

	/// <summary>
	/// Takes a text object from textPool and places it at a world position. SetParent keeps the
	/// world transform by default, which can change the local scale, so the scale is reset to 1
	/// afterwards. ShowCriDamageText does the same with criTextPool.
	/// </summary>
	public void ShowDamageText(Vector3 pos, string amountString)
	{
		GameObject textObject = this.textPool.GetInstance();
		textObject.GetComponent<DamageTextObject>().SetText(amountString);
		textObject.transform.SetParent(this.textPool.transform);
		textObject.transform.position = pos;
		textObject.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	public void ShowCriDamageText(Vector3 pos, string amountString)
	{
		GameObject textObject = this.criTextPool.GetInstance();
		textObject.GetComponent<DamageTextObject>().SetText(amountString);
		textObject.transform.SetParent(this.criTextPool.transform);
		textObject.transform.position = pos;
		textObject.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	public void ShowHitEffect(Vector2 pos)
	{
		GameObject effectObject = this.hitEffectPool.GetInstance();
		effectObject.transform.SetParent(this.hitEffectPool.transform);
		effectObject.transform.position = pos;
		effectObject.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Sets up a fight that is not a match. isBossBool and bossObject must be set before this call,
	/// because they choose between a map enemy and a boss. Each call counts a battle, takes 1 from
	/// the end count, stores the hero position, refills battleLimit and saves before the panel
	/// appears.
	/// </summary>
	public override void Init()
	{
		BattlePanel.s_isTaisen = false;
		this.isBattling = false;
		this.battleLose.gameObject.SetActive(false);
		this.battleWin.gameObject.SetActive(false);
		this.bEnemy.gameObject.SetActive(true);
		this.bHero.gameObject.SetActive(true);
		this.bHero.Init();
		if (!this.isBossBool)
		{
			SoundManager.Instance.PlayBGM(9);
			int enemyNumber = 0;
			// A preset enemy from s_gekirareEnemyNumber takes priority over the random roll.
			// BattleWin.Init also reads s_gekirareBool and raises the crystal chance to 30% when
			// it is set.
			if (BattlePanel.s_gekirareBool)
			{
				enemyNumber = BattlePanel.s_gekirareEnemyNumber;
				string[] mess = new string[]
				{
					"激レア!!!",
					"ExRare!",
					"ExRare!",
					"ExRare!"
				};
				this.gekirareText.text = LocalizeTextBox.SetLanguage(mess);
				this.gekirareText.gameObject.SetActive(true);
			}
			else
			{
				// The int overload of Random.Range returns 0 to 99. A rare rate of 5 passes for
				// rolls 0 to 4, a 5% chance, and a rate of 0 never passes.
				float ran = UnityEngine.Random.Range(0, 100);
				if (ran < LineCanvas.s_mapRareRate)
				{
					this.gekirareText.gameObject.SetActive(true);
					string[] mess = new string[]
					{
						"ちょいレア!",
						"Rare!",
						"Rare!",
						"Rare!"
					};
					this.gekirareText.text = LocalizeTextBox.SetLanguage(mess);
					enemyNumber = LineCanvas.s_mapRareNumber;
				}
				else
				{
					this.gekirareText.gameObject.SetActive(false);
					// The upper bound of the int Random.Range is exclusive, hence the + 1: a saved
					// range of 3 to 5 calls Range(3, 6) and yields 3, 4 or 5.
					enemyNumber = UnityEngine.Random.Range(SavableSingleton<SaveData>.Instance.minSelectEnemyNum, SavableSingleton<SaveData>.Instance.maxSelectEnemyNum + 1);
				}
			}
			this.bEnemy.EnemyInit(enemyNumber, SavableSingleton<SaveData>.Instance.nowEnemyLevel);
			if (Application.systemLanguage == SystemLanguage.Japanese)
			{
				this.battleText.SetText("Lv." + SavableSingleton<SaveData>.Instance.nowEnemyLevel + "の敵が現れた!!\n画面をタップすると戦闘が始まります。");
			}
			else if (Application.systemLanguage == SystemLanguage.Korean)
			{
				this.battleText.SetText("Lv." + SavableSingleton<SaveData>.Instance.nowEnemyLevel + " 원수가 나타났다!!\n화면을 터치하면 전투가 시작됩니다.");
			}
			else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				this.battleText.SetText("Lv." + SavableSingleton<SaveData>.Instance.nowEnemyLevel + " 敌人出现!!\n战斗中点击屏幕将开始。");
			}
			else
			{
				this.battleText.SetText("Lv." + SavableSingleton<SaveData>.Instance.nowEnemyLevel + " Enemy Appeared!!\nBattle to tap the screen will start.");
			}
		}
		else
		{
			SoundManager.Instance.PlayBGM(10);
			this.gekirareText.gameObject.SetActive(false);
			this.bEnemy.BossInit(this.bossObject.bossTableNumber, SavableSingleton<SaveData>.Instance.nowEnemyLevel, this.bossObject.bossRate);
			if (Application.systemLanguage == SystemLanguage.Japanese)
			{
				this.battleText.SetText("ボスが現れた!!!\n画面をタップすると戦闘が始まります。");
			}
			else if (Application.systemLanguage == SystemLanguage.Korean)
			{
				this.battleText.SetText("보스가 나타났다!!!\n화면을 터치하면 전투가 시작됩니다.");
			}
			else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				this.battleText.SetText("老板现身!!!\n战斗中点击屏幕将开始。");
			}
			else
			{
				this.battleText.SetText("Boss appeared!!!\nBattle to tap the screen will start.");
			}
		}
		if (SavableSingleton<SaveData>.Instance.heroSaveData.petNumber >= 0)
		{
			this.pet.Init();
		}
		else
		{
			this.pet.gameObject.SetActive(false);
		}
		// Runs after the hero, enemy and pet setup because it reads their statuses and the pet's
		// atkRate.
		this.BattleStatusInit();
		this.battleStartButton.SetActive(true);
		this.nigeruButton.gameObject.SetActive(false);
		// The Nigeru cost is a tenth of current gold using integer division, and it stays fixed
		// for the whole fight. Gold 1234 gives 123, and gold under 10 gives 0.
		this.nigeruCost = SavableSingleton<SaveData>.Instance.moneyData.gold / 10L;
		this.nigeruCostText.text = "x " + this.nigeruCost;
		this.battleText.gameObject.SetActive(true);
		SavableSingleton<SaveData>.Instance.playerSaveData.totalBattleCount += 1;
		SavableSingleton<SaveData>.Instance.heroSaveData.battleCount++;
		SavableSingleton<SaveData>.Instance.heroSaveData.endCount--;
		if (CommonCanvas.s_CommonCanvas.CalcEndCount() <= 0)
		{
			SavableSingleton<SaveData>.Instance.heroSaveData.heroPosX = Hero.s_hero.transform.position.x;
			SavableSingleton<SaveData>.Instance.heroSaveData.heroPosY = Hero.s_hero.transform.position.y;
		}
		else
		{
			SavableSingleton<SaveData>.Instance.heroSaveData.heroPosX = Hero.s_hero.transform.position.x;
			SavableSingleton<SaveData>.Instance.heroSaveData.heroPosY = Hero.s_hero.transform.position.y;
		}
		SavableSingleton<SaveData>.Instance.heroSaveData.battleLimit = 100f;
		SavableSingleton<SaveData>.Instance.Save();
		base.gameObject.SetActive(true);
		CommonCanvas.isSomeThingPanelOpen = true;
	}

	/// <summary>
	/// Sets up a match against another hero. It sets s_isTaisen and clears isBossBool, so Lose,
	/// CloseEvent and SelfClose skip the end count, battleLimit and the map refresh. Win still adds
	/// gold and experience, and this method changes no battle counters itself.
	/// </summary>
	public void MbaasInit(TourokuHeroData d)
	{
		SoundManager.Instance.PlayBGM(10);
		BattlePanel.s_isTaisen = true;
		this.isBattling = false;
		this.isBossBool = false;
		this.battleLose.gameObject.SetActive(false);
		this.battleWin.gameObject.SetActive(false);
		this.bEnemy.gameObject.SetActive(true);
		this.bHero.gameObject.SetActive(true);
		this.bHero.Init();
		this.gekirareText.gameObject.SetActive(false);
		this.bEnemy.TaisenInit(d);
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			this.battleText.SetText("Lv." + d.level + "の\n「 " + d.heroName + " 」と対戦!!\n画面をタップすると戦闘が始まります。");
		}
		else if (Application.systemLanguage == SystemLanguage.Korean)
		{
			this.battleText.SetText("Lv." + d.level + "「 " + d.heroName + " 」나타난!!\n화면을 터치하면 전투가 시작됩니다.");
		}
		else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			this.battleText.SetText("Lv." + d.level + "「 " + d.heroName + " 」出现!!\n战斗中点击屏幕将开始。");
		}
		else
		{
			this.battleText.SetText("Lv." + d.level + " [ " + d.heroName + " ] Appeared!!\nBattle to tap the screen will start.");
		}
		if (SavableSingleton<SaveData>.Instance.heroSaveData.petNumber >= 0)
		{
			this.pet.Init();
		}
		else
		{
			this.pet.gameObject.SetActive(false);
		}
		this.BattleStatusInit();
		this.battleStartButton.SetActive(true);
		this.nigeruButton.gameObject.SetActive(false);
		// s_isTaisen was set to true at the top of this method, so the Nigeru cost here is 0.
		if (BattlePanel.s_isTaisen)
		{
			this.nigeruCost = 0L;
			this.nigeruCostText.text = "x " + 0;
		}
		else
		{
			this.nigeruCost = SavableSingleton<SaveData>.Instance.moneyData.gold / 10L;
			this.nigeruCostText.text = "x " + this.nigeruCost;
		}
		this.battleText.gameObject.SetActive(true);
		SavableSingleton<SaveData>.Instance.taisenBoolInt = 1;
		SavableSingleton<SaveData>.Instance.Save();
		base.gameObject.SetActive(true);
		CommonCanvas.isSomeThingPanelOpen = true;
	}

	/// <summary>
	/// Closes the panel, replays the BGM stored in s_backBGMNumber and clears isSomeThingPanelOpen.
	/// Outside a match it also refreshes the header, reinitialises LineCanvas, recalculates plus
	/// amounts and opens the game-end panel when the end count is 0 or less.
	/// </summary>
	public override void SelfClose()
	{
		SoundManager.Instance.StopSE();
		SoundManager.Instance.PlayBGM(BattlePanel.s_backBGMNumber);
		CommonCanvas.isSomeThingPanelOpen = false;
		if (!BattlePanel.s_isTaisen)
		{
			Header.s_header.SetBattleLimitText(SavableSingleton<SaveData>.Instance.heroSaveData.battleLimit);
			Header.s_header.SetEndCountText();
			UnityEngine.Object.FindObjectOfType<LineCanvas>().Init();
			CommonCanvas.s_CommonCanvas.CalcPlusAmountData();
			if (CommonCanvas.s_CommonCanvas.CalcEndCount() <= 0)
			{
				CommonCanvas.s_CommonCanvas.OpenGameEndPanel();
			}
		}
		Header.s_header.SetMoneyText();
		Hero.s_hero.touchPoint.DefaultNextPoint();
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Ends the fight early. In every language branch gold is charged only outside a match, using
	/// the nigeruCost fixed at setup. CloseEvent then saves the reduced gold, and NigeruEvent
	/// closes the panel 2 seconds later through Invoke by name.
	/// </summary>
	public void Nigeru()
	{
		SoundManager.Instance.PlaySE(2);
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			if (BattlePanel.s_isTaisen)
			{
				this.battleText.SetText("対戦をやめました!!");
			}
			else
			{
				this.battleText.SetText(this.nigeruCost + "Gを敵に渡して許してもらった。\n戦闘回数が1回減りました。\n戦闘を終了します。");
				SavableSingleton<SaveData>.Instance.moneyData.gold -= this.nigeruCost;
			}
		}
		else if (Application.systemLanguage == SystemLanguage.Korean)
		{
			if (BattlePanel.s_isTaisen)
			{
				this.battleText.SetText("전투를 종료합니다.");
			}
			else
			{
				this.battleText.SetText("-" + this.nigeruCost + "G\n전투를 종료합니다.");
				SavableSingleton<SaveData>.Instance.moneyData.gold -= this.nigeruCost;
			}
		}
		else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			if (BattlePanel.s_isTaisen)
			{
				this.battleText.SetText("结束战斗。");
			}
			else
			{
				this.battleText.SetText("-" + this.nigeruCost + "G\n结束战斗。");
				SavableSingleton<SaveData>.Instance.moneyData.gold -= this.nigeruCost;
			}
		}
		else if (BattlePanel.s_isTaisen)
		{
			this.battleText.SetText("Battle Stop!!");
		}
		else
		{
			this.battleText.SetText("-" + this.nigeruCost + "G\nTo end the fighting.");
			SavableSingleton<SaveData>.Instance.moneyData.gold -= this.nigeruCost;
		}
		this.isBattling = false;
		this.battleText.gameObject.SetActive(true);
		this.CloseEvent();
		base.Invoke("NigeruEvent", 2f);
	}

	public void NigeruEvent()
	{
		this.SelfClose();
	}

	/// <summary>
	/// Called after the screen tap. It sets isBattling and swaps the start button and text box for
	/// the Nigeru button.
	/// </summary>
	public void BattleStart()
	{
		this.isBattling = true;
		this.battleStartButton.SetActive(false);
		this.nigeruButton.gameObject.SetActive(true);
		this.battleText.gameObject.SetActive(false);
	}

	/// <summary>
	/// Revives the hero after a loss for one crystal and resumes the same fight without a new
	/// setup. Outside a match it adds back the 2 end-count points that Lose took and picks the boss
	/// or normal BGM from isBossBool.
	/// </summary>
	public void Hukkatu()
	{
		SavableSingleton<SaveData>.Instance.moneyData.crystal -= 1;
		if (BattlePanel.s_isTaisen)
		{
			SoundManager.Instance.PlayBGM(9);
		}
		else
		{
			if (this.isBossBool)
			{
				SoundManager.Instance.PlayBGM(10);
			}
			else
			{
				SoundManager.Instance.PlayBGM(9);
			}
			SavableSingleton<SaveData>.Instance.heroSaveData.endCount += 2;
		}
		Header.s_header.SetMoneyText();
		this.bHero.Init();
		this.bHero.gameObject.SetActive(true);
		this.isBattling = true;
		this.battleLose.gameObject.SetActive(false);
		this.nigeruButton.gameObject.SetActive(true);
		this.battleText.gameObject.SetActive(false);
		SavableSingleton<SaveData>.Instance.Save();
	}

	public BattleHero bHero;
	public BattleEnemy bEnemy;
	public Pet pet;
	public BattleLose battleLose;
	public BattleWin battleWin;
	public BattleText battleText;
	public GameObject battleStartButton;
	public Button nigeruButton;
	public Text nigeruCostText;
	public Text gekirareText;
	private long nigeruCost;
	[HideInInspector]
	public BattleStatus battleStatus;
	public Pool textPool;
	public Pool criTextPool;
	public Pool hitEffectPool;
	public GameObject deathEffect;
	/// <summary>
	/// True only from BattleStart or Hukkatu until Win, Lose or Nigeru end the fight.
	/// </summary>
	[HideInInspector]
	public bool isBattling;
	[HideInInspector]
	public bool isBossBool;
	[HideInInspector]
	public BossObject bossObject;
	public static bool s_gekirareBool;
	public static int s_gekirareEnemyNumber;
	public static bool s_isTaisen;
	public static int s_backBGMNumber;
}
