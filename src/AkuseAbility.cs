/// <summary>
/// Sum of the bonuses of the equipped accessories, read by CharaStatus (stats), BattleEnemy (exp
/// and gold) and CommonCanvas.CalcEndCount (days). SetAkuseAbility works it out again from the
/// save.
/// </summary>
public class AkuseAbility {

	//HP ATK DEF Speed CritRate の順
	public int[] addStatusList = new int[5];
	//％
	public int[] addStatusRateList = new int[5];

	public int addExp;
	public int addExpRate;

	public int addGold;
	public int addGoldRate;

	//余命が増える日数
	public int addPlayCount;

	public void SetAkuseAbility() {
		for (int i = 0; i < addStatusList.Length; i++) {
			addStatusList[i] = 0;
			addStatusRateList[i] = 0;
		}
		addExp = 0;
		addExpRate = 0;
		addGold = 0;
		addGoldRate = 0;
		addPlayCount = 0;

		int[] setAkuseNumberList = SavableSingleton<SaveData>.Instance.heroSaveData.setAkuseNumberList;
		for (int i = 0; i < setAkuseNumberList.Length; i++) {
			int akuseNumber = setAkuseNumberList[i];
			//マイナスは空き枠
			if (akuseNumber < 0) {
				continue;
			}
			AkuseMaster a = CommonCanvas.s_CommonCanvas.akuseMasterTable.All[akuseNumber];
			// Same worth as AkuseContent.SetAkuseText shows: Amount 20 at plusAmount 2 gives 26.
			int amount = a.Amount + a.Amount * (1 + SavableSingleton<SaveData>.Instance.akuseSaveDataList[akuseNumber].plusAmount) / 10;
			if (a.SelectAkuse == 0) {
				if (a.SelectAdd == 0) {
					addStatusList[a.SelectStatus] += amount;
				} else {
					addStatusRateList[a.SelectStatus] += amount;
				}
			} else if (a.SelectAkuse == 1) {
				for (int j = 0; j < addStatusList.Length; j++) {
					if (a.SelectAdd == 0) {
						addStatusList[j] += amount;
					} else {
						addStatusRateList[j] += amount;
					}
				}
			} else if (a.SelectAkuse == 2) {
				if (a.SelectAdd == 0) {
					addExp += amount;
				} else {
					addExpRate += amount;
				}
			} else if (a.SelectAkuse == 3) {
				if (a.SelectAdd == 0) {
					addGold += amount;
				} else {
					addGoldRate += amount;
				}
			} else if (a.SelectAkuse == 4) {
				addPlayCount += amount;
			}
		}
	}
}
