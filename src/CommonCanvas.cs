/*
 * Keeps one persistent canvas object that holds the game's shared panels, master tables and sprite
 * lists, and reaches them through the static s_CommonCanvas. Awake applies the saved sound mutes
 * and destroys any later copy. On the first copy it seeds new save data, loads every master table
 * and sprite folder, then computes akuseAbility. Start runs after that: it repairs save data when
 * the app version has changed, then loads either Tengoku or the saved stage depending on
 * CalcEndCount, which needs akuseAbility to be set. Other scripts call the Open methods to show
 * panels and read isSomeThingPanelOpen to see whether one is already up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CommonCanvas : MonoBehaviour {

#region //// Show panel fields ////
	public static CommonCanvas s_CommonCanvas;
	/// <summary>
	/// Shared flag that panels and transitions set while something is on screen; GameEndPanel and
	/// FadeCanvas set it to true, and GameEndPanel clears it when it closes.
	/// </summary>
	public static bool isSomeThingPanelOpen;
	public MenuPanel menuPanel;
	public BattlePanel battlePanel;
	public SoubiBuyPanel soubiBuyPanel;
	public GirlPanel girlPanel;
	public PetPanel petPanel;
	public GameEndPanel gameEndPanel;
	public DangerPanel dangerPanel;
	public TextPanel textPanel;
	public ShopPanel shopPanel;
	public IsekaiPanel isekaiPanel;
	public OptionPanel optionPanel;
	public LogoPanel logoPanel;
	public TutorialPanel tutorialPanel;
#endregion
	[HideInInspector]
	public AkuseAbility akuseAbility;
	[HideInInspector]
	public BukiMasterTable bukiMasterTable;
	[HideInInspector]
	public BouguMasterTable bouguMasterTable;
	[HideInInspector]
	public EnemyMasterTable enemyMasterTable;
	[HideInInspector]
	public AkuseMasterTable akuseMasterTable;
	[HideInInspector]
	public GirlMasterTable girlMasterTable;
	[HideInInspector]
	public PetMasterTable petMasterTable;
	[HideInInspector]
	public BossMasterTable bossMasterTable;
	[HideInInspector]
	public Sprite[] bukiImageList;
	[HideInInspector]
	public Sprite[] bouguImageList;
	[HideInInspector]
	public Sprite[] akuseImageList;
	[HideInInspector]
	public Sprite[] nowGirlImageList;
	[HideInInspector]
	public Sprite hatenaSprite;
	/// <summary>
	/// Unlike the lists above, this one is not loaded in Awake, so it has to be assigned in the
	/// inspector.
	/// </summary>
	public Sprite[] starRateFrameList;

#region //// 天国かどうか ////
	public static bool isTengoku;
#endregion

#region //// Initialize ////
	void Awake() {
		// Mute settings are applied before the duplicate check, so even a copy that is about to be
		// destroyed applies them again.
		SoundManager.Instance.SetbgmMute(SavableSingleton<SaveData>.Instance.bgmBoolInt);
		SoundManager.Instance.SetseMute(SavableSingleton<SaveData>.Instance.seBoolInt);
		// A second CommonCanvas, such as one placed in a later scene, destroys itself. The first
		// instance and its loaded data stay the only ones.
		if (s_CommonCanvas != null) {
		    // 自身を破棄
		    Destroy(gameObject);
		} else {
		    // 破棄しない
		    DontDestroyOnLoad(gameObject);

		    s_CommonCanvas = this;
		    Application.targetFrameRate = 30;
			Init();

			// マスターデータを取得
			bukiMasterTable = new BukiMasterTable();
			bukiMasterTable.Load();
			bouguMasterTable = new BouguMasterTable();
			bouguMasterTable.Load();
			enemyMasterTable = new EnemyMasterTable();
			enemyMasterTable.Load();
			akuseMasterTable = new AkuseMasterTable();
			akuseMasterTable.Load();
			girlMasterTable = new GirlMasterTable();
			girlMasterTable.Load();
			petMasterTable = new PetMasterTable();
			petMasterTable.Load();
			bossMasterTable = new BossMasterTable();
			bossMasterTable.Load();

			// 画像を読み込む
			bukiImageList = Resources.LoadAll<Sprite>("buki");
			bouguImageList = Resources.LoadAll<Sprite>("bougu");
			akuseImageList = Resources.LoadAll<Sprite>("akuse");
			// Only the current girl's sprites are loaded, from a folder named by girlNumber; for
			// example, girlNumber 3 reads Hero/3 under Resources.
			nowGirlImageList = Resources.LoadAll<Sprite>("Hero/" + SavableSingleton<SaveData>.Instance.heroSaveData.girlNumber);
			hatenaSprite = Resources.Load<Sprite>("hatena");

			// Built last, after the tables and save data are ready. CalcEndCount reads its
			// addPlayCount, so Start depends on this step.
			akuseAbility = new AkuseAbility();
			akuseAbility.SetAkuseAbility();
		}
	}

	void Init() {
		// Runs only on the first launch. The flag stays 0 until the block below sets it to 1 and
		// saves, so later launches keep their existing save data.
		if (SavableSingleton<SaveData>.Instance.firstGameSceneBoolInt == 0) {
			// The loop is bounded by the buki list's length but also writes the bougu, girl and
			// akuse lists, so those arrays must be at least as long.
			for (var i = 0; i < SavableSingleton<SaveData>.Instance.bukiSaveDataList.Length; i++) {
				SavableSingleton<SaveData>.Instance.bukiSaveDataList[i] = new SoubiSaveData();
				SavableSingleton<SaveData>.Instance.bouguSaveDataList[i] = new SoubiSaveData();
				SavableSingleton<SaveData>.Instance.girlSaveDataList[i] = new GirlSaveData();
				SavableSingleton<SaveData>.Instance.akuseSaveDataList[i] = new AkuseSaveData();
			}
			// 武器と防具と着せ替えを持った状態から始める
			SavableSingleton<SaveData>.Instance.bukiSaveDataList[0].getBoolInt = 1;
			SavableSingleton<SaveData>.Instance.bouguSaveDataList[0].getBoolInt = 1;
			SavableSingleton<SaveData>.Instance.girlSaveDataList[0].getBoolInt = 1;

			SavableSingleton<SaveData>.Instance.firstGameSceneBoolInt = 1;
			SavableSingleton<SaveData>.Instance.Save();
		}
	}
		#endregion

	void Start() {
		// 再起動してしまった時の保険をかける
		if (SavableSingleton<SaveData>.Instance.playerSaveData.verString != Application.version) {
			if (SavableSingleton<SaveData>.Instance.moneyData.gold < 0) {
				SavableSingleton<SaveData>.Instance.moneyData.gold *= -1;
			}
			SavableSingleton<SaveData>.Instance.playerSaveData.verString = Application.version;
			SavableSingleton<SaveData>.Instance.Save();
		}
		// An end count of zero or less sends the player to Tengoku: the saved stage name is set to
		// it first and then loaded.
		if (CalcEndCount() <= 0) {
			s_CommonCanvas.SetSceneData("Tengoku");
			SceneManager.LoadSceneAsync(SavableSingleton<SaveData>.Instance.heroSaveData.nowStageName);
		} else {
			if (SavableSingleton<SaveData>.Instance.heroSaveData.nowStageName != "Game1") {
				SceneManager.LoadSceneAsync(SavableSingleton<SaveData>.Instance.heroSaveData.nowStageName);
			} else {
				SceneManager.LoadSceneAsync("Game1");
			}
		}
	}
		
	#region //// TakeOn0623Handle ////
	public void PressTestRanking() {
		// Ranking data is sent only once a userId has been set, as PressTestTekiTouroku does.
		if (SavableSingleton<SaveData>.Instance.playerSaveData.userId != string.Empty) {
			MbaasManager.SendRankingData(TekiTouroku.MakeTourokuData());
		}
	}

	public void PressTestTekiTouroku() {
		// Each call replaces the userId with a new 12-character value before the hero data is
		// sent.
		SavableSingleton<SaveData>.Instance.playerSaveData.userId = PasswordGenerator.GeneratePassword(12);
		TourokuHeroData fakeData = TekiTouroku.MakeTourokuData();
		fakeData.serihu = " ";
		MbaasManager.SendHeroData(fakeData);
	}
	#endregion TakeOn0623Handle

	public void PressTestAddGold(int amount) {
		// A negative amount lowers gold. The result is saved at once and the header's money text
		// is refreshed.
		SavableSingleton<SaveData>.Instance.moneyData.gold += amount;
		SavableSingleton<SaveData>.Instance.Save();
		Header.s_header.SetMoneyText();
	}
	#region //// セーブ周り ////
	/// <summary>
	/// SceneData周りを設定するメソッド
	/// </summary>
	/// <param name="sceneName">SceneName.</param>
	public void SetSceneData (string sceneName) {
		// Only updates save data in memory: the stage is replaced, the position is reset to the
		// origin, and nothing is saved here.
		SavableSingleton<SaveData>.Instance.heroSaveData.nowStageName = sceneName;
		SavableSingleton<SaveData>.Instance.heroSaveData.heroPosX = 0.0f;
		SavableSingleton<SaveData>.Instance.heroSaveData.heroPosY = 0.0f;
	}
	#endregion

	#region //// Panel Open ////
	/// <summary>
	/// MenuPanelを開くメソッド.
	/// </summary>
	public void OpenMenuPanel() {
		menuPanel.Init();
	}

	/// <summary>
	/// GirlPanelを開くメソッド.
	/// </summary>
	public void OpenGirlPanel() {
		girlPanel.Init();
	}

	/// <summary>
	/// PetPanelを開くメソッド.
	/// </summary>
	public void OpenPetPanel() {
		petPanel.Init();
	}

	/// <summary>
	/// データをリセットする
	/// </summary>
	public void DataReset() {
		SavableSingleton<SaveData>.Instance.Reset();
	}

	/// <summary>
	/// GameEndPanelを開くメソッド.
	/// </summary>
	public void OpenGameEndPanel() {
		gameEndPanel.Init();
	}

	/// <summary>
	/// ShopPanelを開くメソッド.
	/// </summary>
	public void OpenShopPanel() {
		shopPanel.Init();
	}

	/// <summary>
	/// IsekaiPanelを開くメソッド
	/// </summary>
	public void OpenIsekaiPanel() {
		isekaiPanel.Init();
	}

	public void OpenOptionPanel() {
		optionPanel.Init();
	}

	/// <summary>
	/// tutorialNum and disc are passed through to the tutorial panel unchanged.
	/// </summary>
	public void OpenTutorialPanel(int tutorialNum, string disc) {
		tutorialPanel.TutorialInit(tutorialNum, disc);
	}
	#endregion
	#region //// Akuse周りの計算を行う ////
	/// <summary>
	/// Akuse周りの計算を行うメソッド
	/// </summary>
	public void CalcPlusAmountData() {
		akuseAbility.SetAkuseAbility();
	}
	#endregion

	#region //// ロゴ画像を出すパネルを開くメソッド ////
	/// <param name="mapName">遷移先のマップ名.</param>
	public void OpenLogoPanel(string mapName) {
		logoPanel.Init(mapName);
	}
	#endregion

	public int CalcEndCount() {
		// Adds the saved end count, the Akuse bonus and plusEndCount, then clamps at zero; for
		// example, 2 + 1 + (-5) = -2 returns 0, which Start treats as the end of play.
		return Mathf.Max(SavableSingleton<SaveData>.Instance.heroSaveData.endCount + s_CommonCanvas.akuseAbility.addPlayCount + SavableSingleton<SaveData>.Instance.plusEndCount, 0);
	}

#region //// 呟くボタンに登録されたメソッド ////
	/// <summary>
	/// Snsを開くメソッド.
	/// </summary>
	/// <param name="msg">つぶやく文.</param>
	public void OpenSns(string msg) {
		// With an empty message, a default text is built from maxLevel and a store link. Japanese
		// gets its own wording, and every other language, including the Korean and Chinese
		// branches, gets the same text.
		if (msg == string.Empty) {
			// テクスト
			string url = "https://play.google.com/store/apps/details?id=com.example.relevelgame";
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				msg = "対戦できるハクスラ系RPG「Re:Level1」 最高レベル「Lv." + SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel + "」\n" + url + "\n #リレベ";
			} else if (Application.systemLanguage == SystemLanguage.Korean) {
				msg = "Re:Level1」 MaxLevel[Lv." + SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel + "] \n" + url + "\n #Re:Level1";	
			} else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional) {
				msg = "Re:Level1」 MaxLevel[Lv." + SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel + "] \n" + url + "\n #Re:Level1";	
			} else {
				msg = "Re:Level1」 MaxLevel[Lv." + SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel + "] \n" + url + "\n #Re:Level1";	
			}
		}
		// The final text, whether given or built, is handed to the platform share chooser.
		SWorker.SocialWorker.CreateChooser(msg);
	}
#endregion
#region //// ゲームオーバー時の画面揺れ ////
	public static void ShakeDisplay(GameObject g) {
		// Shakes the given object by 0.4 units on y over 0.4 seconds.
		iTween.ShakePosition(g, iTween.Hash("y", 0.4f, "time", 0.4f));
	}
#endregion
}
