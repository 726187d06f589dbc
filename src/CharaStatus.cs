/*
 * Builds a character's five-slot stat array from one of three sources, then finishes every path in
 * CommonInit. HeroStatusInit combines hero save data, weapon, armour, accessory and girl bonuses.
 * TourokuStatusInit copies a TourokuHeroData snapshot, and EnemyStatusInit multiplies a level by a
 * per-type row. CommonInit sets nowHp from the max-HP slot and turns the capped speed stat into
 * the speed float. One of the three Init methods must run before nowHp or speed is read.
 */
using UnityEngine;

[System.Serializable]
public class CharaStatus {

	[HideInInspector]
	public long nowHp;

	[HideInInspector]
	public float speed;

	[HideInInspector]
	public int level = 1;

	//HP ATK DEF Speed CritRate 
	[HideInInspector]
	public long[] statusList = new long[5];

	/// <summary>
	/// Per-stat multiplier applied to (allocated points + 1); e.g. 0 points in HP gives 1 * 5 = 5
	/// HP.
	/// </summary>
	private int[] heroHoseiList = new int[5]{5,3,2,1,1};

	/// <summary>
	/// Enemy rows, each multiplied by the level in EnemyStatusInit; statusType 0 and any value
	/// outside 1–7 use the Normal row.
	/// </summary>
	private float[] enemyHoseiListNormal = new float[5]{13f,5.1f,3.4f,1.1f,0.9f};
	private float[] enemyHoseiList0 = new float[5]{15f,4.9f,3.3f,1f,0.8f};
	private float[] enemyHoseiList1 =  new float[5]{12f,5.30f,3.1f,1f,0.8f};
	private float[] enemyHoseiList2 =  new float[5]{13f,4.4f,3.8f,1f,0.80f};
	private float[] enemyHoseiList3 =  new float[5]{13f,4.7f,3.1f,1.2f,0.80f};
	private float[] enemyHoseiList4 =  new float[5]{13f,4.7f,3.1f,1f,1.2f};

	private float[] enemyHoseiListRareLow = new float[5]{10f,1f,1f,1f,1f};
	private float[] enemyHoseiListRareHigh = new float[5]{14f,5.6f,3.5f,1.2f,1f};

	public void HeroStatusInit() {


		//パワーポイントの加算
		for(int i=0;i<statusList.Length;i++) {
			statusList[i] = (SavableSingleton<SaveData>.Instance.heroSaveData.pointList[i]+1) * heroHoseiList[i];

		}

		//装備の加算
		//まず武器 足して％
		SoubiMaster bukiMaster = CommonCanvas.s_CommonCanvas.bukiMasterTable.All[SavableSingleton<SaveData>.Instance.heroSaveData.buki_number];
		int bukiLevel = SavableSingleton<SaveData>.Instance.bukiSaveDataList[SavableSingleton<SaveData>.Instance.heroSaveData.buki_number].plusAmount;
		// The flat weapon bonus grows by a tenth of Status per plus level, then the weapon's rate
		// scales the whole ATK total; e.g. Status 20 at level 3 adds 20 + 60/10 = 26, and
		// StatusRate 10 multiplies by (10 + 3 + 100)/100.
		statusList[(int)ST.ATK] += bukiMaster.Status + bukiMaster.Status * bukiLevel / 10;
		//最後の数字は攻撃力の全体％
		statusList[(int)ST.ATK] = statusList[(int)ST.ATK] * (bukiMaster.StatusRate + bukiMaster.StatusRate * bukiLevel / 10 + 100) / 100;

		//防具
		SoubiMaster bouguMaster = CommonCanvas.s_CommonCanvas.bouguMasterTable.All[SavableSingleton<SaveData>.Instance.heroSaveData.bougu_number];
		int bouguLevel = SavableSingleton<SaveData>.Instance.bouguSaveDataList[SavableSingleton<SaveData>.Instance.heroSaveData.bougu_number].plusAmount;
		// Armour follows the same flat-then-percent steps, applied to DEF.
		statusList[(int)ST.DEF] += bouguMaster.Status + bouguMaster.Status * bouguLevel / 10;
		statusList[(int)ST.DEF] = statusList[(int)ST.DEF] * (bouguMaster.StatusRate + bouguMaster.StatusRate * bouguLevel / 10 + 100) / 100;

		//アクセサリー
		for(int i=0;i<statusList.Length;i++) {
			// Accessory bonuses touch every slot, flat amount first, so the percent on the next
			// line also scales that flat bonus.
			statusList[i] += CommonCanvas.s_CommonCanvas.akuseAbility.addStatusList[i];
			statusList[i] = statusList[i] * (CommonCanvas.s_CommonCanvas.akuseAbility.addStatusRateList[i]+100)/100;
		}

		//girlの加算
		if(SavableSingleton<SaveData>.Instance.heroSaveData.girlNumber >= 0) {

			GirlMaster girlMaster = CommonCanvas.s_CommonCanvas.girlMasterTable.All[SavableSingleton<SaveData>.Instance.heroSaveData.girlNumber];
			// SelectAdd 0 adds Amount flat to the stat at index SelectStatus; any other value
			// treats Amount as a percent.
			if(girlMaster.SelectAdd == 0) {
				statusList[girlMaster.SelectStatus] += girlMaster.Amount;
			} else {
				statusList[girlMaster.SelectStatus] = statusList[girlMaster.SelectStatus] * (girlMaster.Amount + 100) / 100;
			}

		}

		CommonInit();

	}

	public void TourokuStatusInit(TourokuHeroData d) {

			for(int i=0;i<statusList.Length;i++) {
				statusList[i] = d.statusList[i];

			}

		CommonInit();
	}

	public void EnemyStatusInit(int nowlevel,int statusType) {

		level = nowlevel;

		float[] enemyHoseiList = new float[5];

		if(statusType == 0) {
			enemyHoseiList = enemyHoseiListNormal;
		}else if(statusType == 1) {
			enemyHoseiList = enemyHoseiList0;
		}else if(statusType == 2) {
			enemyHoseiList = enemyHoseiList1;
		}else if(statusType == 3) {
			enemyHoseiList = enemyHoseiList2;
		}else if(statusType == 4) {
			enemyHoseiList = enemyHoseiList3;
		}else if(statusType == 5) {
			enemyHoseiList = enemyHoseiList4;
		}else if(statusType == 6) {
			enemyHoseiList = enemyHoseiListRareLow;
		}else if(statusType == 7) {
			enemyHoseiList = enemyHoseiListRareHigh;
		}else{
			enemyHoseiList = enemyHoseiListNormal;
		}

		for(int i=0;i<statusList.Length;i++) {
			// Stats truncate to whole numbers; e.g. level 20 with the Normal row gives 260 HP and
			// 22 SPEED.
			statusList[i] = (int)(level * enemyHoseiList[i]);
		}

		CommonInit();

	}

	private void CommonInit() {

		// HP is refilled here, so each Init call restores full health.
		nowHp = statusList[(int)ST.MAX_HP];


		//スピードは99999を超えないようにします	
		statusList[(int)ST.SPEED] = Mathf.Min((int)statusList[(int)ST.SPEED],99999);
		// Speed falls as the stat grows, on a base-10 log: stat 9 gives 1.2 - 1/5 = 1.0, stat 99
		// gives 0.8, and the 99999 cap gives 0.2.
		speed = 1.2f - Mathf.Log10(statusList[(int)ST.SPEED]+1) / 5f;

	}

}

/// <summary>
/// Index of each stat in statusList: HP, ATK, DEF, SPEED (CritRate follows at 4).
/// </summary>
public enum ST {
	MAX_HP,
	ATK,
	DEF,
	SPEED
}
