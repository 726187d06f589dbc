/*
 * Holds the saved game state, reached through SavableSingleton<SaveData>.Instance. Field zones,
 * bosses and floors read and write these fields directly, and MugenGameMaster persists them with
 * Save.
 */
using UnityEngine;

public class SaveData : SavableSingleton<SaveData> 
{
    public int firstGameSceneBoolInt;

    public int plusEndCount;//商品で加える宝箱の開く数

    public int statusPanelBoolInt;

    public int koukokuAmount;

    public int dougaGetBoolInt;//動画の広告報酬を受け取れるかどうかのフラグ。動画を受け取った回数。

    /// <summary>
    /// Written by the zone lines on Hero entry: ChangeLine copies its own range, and
    /// MugenChangeLine uses 0 to the enemy table's last index.
    /// </summary>
    public int minSelectEnemyNum;
    public int maxSelectEnemyNum;

    public int tourokuBoolInt;
    public int taisenBoolInt;

    /// <summary>
    /// Floor index for infinite floors: each step adds 15000 to zone levels, and the value plus one
    /// is shown as the floor label.
    /// </summary>
    public int nowMugenFloorNumber;

    /// <summary>
    /// BossObject hides the infinite boss only when this equals 1.
    /// </summary>
    public int mugenBossGekihaBoolInt;


    public MoneyData moneyData = new MoneyData ();
    public HeroSaveData heroSaveData = new HeroSaveData ();
    public PlayerSaveData playerSaveData = new PlayerSaveData ();

    /// <summary>
    /// These class-typed arrays start with 100 null entries until each slot is assigned.
    /// </summary>
    public SoubiSaveData[] bukiSaveDataList = new SoubiSaveData[100];
    public SoubiSaveData[] bouguSaveDataList = new SoubiSaveData[100];
    public AkuseSaveData[] akuseSaveDataList = new AkuseSaveData[100];

    public GirlSaveData[] girlSaveDataList = new GirlSaveData[100];

	/// <summary>
	/// Indexed by BossObject.bossTableNumber; any nonzero entry hides that boss.
	/// </summary>
	public int[] bossGekihaList = new int[100];


	//単発のアイテムとるごとに数を記憶。クリア時にリセット
	public int[] oneDropItemList=new int[100];


	//開始時に開く宝箱の数を記憶。数が1~5以外だったら再取得。

	public int[] plusEndCountList=new int[100];




	//音楽とSEのフラグ
	public int bgmBoolInt=1;
	public int seBoolInt=1;


	public int beforeDougaKoukokuCount = -4;

	public string dougaGetDate="0";

	/// <summary>
	/// Holds the level written by the zone entered last.
	/// </summary>
	public int nowEnemyLevel=1;

	public int[] tutorialBoolInt=new int[20];


}

public class HeroSaveData 
{
    public int saveLevel = 1;
    public long totalExp = 0L;
    public long nextTotalExp = 0L;
    public int furiwakePoint = 0;

    public int[] pointList = new int[5];
    public int[] setAkuseNumberList = new int[5]{ -1, -10, -10, -10, -10 };
    public int buki_number = 0;
    public int bougu_number = 0;
    public int petNumber = -1;
    public int girlNumber = 0;
    public int endCount = 10;
    public float battleLimit = 100;
    public int battleCount = 0;
    public int bossCount = 0;
    public int loseCount = 0;

    //現在どのステージにいるか。
    public string nowStageName = "Game1";
    /// <summary>
    /// MugenGameMaster fills these from the hero's position when a floor starts. The zone lines
    /// compare nowStageName above with Tengoku to skip the danger dialog.
    /// </summary>
    public float heroPosX;
    public float heroPosY;


}

//開放しているか、プラスを開封した回数
public class GirlSaveData
{
    public int getBoolInt = 0;
    public int plusAmount = 0;
}

public class AkuseSaveData
{
    public int getBoolInt = 0;
    public int plusAmount = 0;
}

//開放しているか、プラスを開封した回数
public class SoubiSaveData
{
    public int getBoolInt = 0;
    public int plusAmount = 0;
}

public class MoneyData
{
    public long gold;
    public int crystal;
}
public class PlayerSaveData 
{
	//プレイヤーがプレイしているバージョン
	public string verString = string.Empty;

    public string userId = string.Empty;
    public string heroName = string.Empty;
    public int roundGameCount = 1;
    public int revireBoolInt = 0;
    public int maxLevel = 0;
    public long maxDamage = 0L;
    public int totalBattleCount = 0;
    public int totalBossCount = 0;
    public int totalEnemyCount = 0;
    public int totalGetCharactor = 0;
}
