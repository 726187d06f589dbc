/*
 * Registers the player's hero as an opponent. PressTourokuButton first makes a user id if none is
 * saved and stores the entered name. It then builds a snapshot with MakeTourokuData, adds the
 * entered line, sends the snapshot through MbaasManager, sets tourokuBoolInt and saves.
 * MakeTourokuData takes level and stats from the live hero, and equipment, girl and gold from the
 * save.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 敵登録パネル (GameEndPanel.tekitourokuPanel). 自分の勇者を対戦相手として登録する.
/// </summary>
public class TekiTouroku : PanelParent {

	public InputField heroNameInput;
	public InputField serihuInput;

	/// <summary>
	/// セーブと勇者から登録するデータを作る.
	/// </summary>
	public static TourokuHeroData MakeTourokuData() {
		TourokuHeroData d = new TourokuHeroData();
		d.userId = SavableSingleton<SaveData>.Instance.playerSaveData.userId;
		d.heroName = SavableSingleton<SaveData>.Instance.playerSaveData.heroName;
		d.level = Hero.s_hero.status.level;

		// The loop runs over statusList's 5 entries and also fills akuseList, so
		// setAkuseNumberList must hold at least five slots.
		for (int i = 0; i < d.statusList.Length; i++) {
			// The (int) cast drops any fractional part of the stat.
			d.statusList[i] = (int)Hero.s_hero.status.statusList[i];
			//装備中のアクセ (空き枠は負の数のまま)
			d.akuseList[i] = SavableSingleton<SaveData>.Instance.heroSaveData.setAkuseNumberList[i];
			// An empty slot keeps its negative number, and its plus amount stays at the array's
			// default of 0.
			if (d.akuseList[i] >= 0) {
				d.akusePlusAmountList[i] = SavableSingleton<SaveData>.Instance.akuseSaveDataList[d.akuseList[i]].plusAmount;
			}
		}

		d.bukiNumber = SavableSingleton<SaveData>.Instance.heroSaveData.buki_number;
		d.bouguNumber = SavableSingleton<SaveData>.Instance.heroSaveData.bougu_number;
		d.bukiPlusAmount = SavableSingleton<SaveData>.Instance.bukiSaveDataList[d.bukiNumber].plusAmount;
		d.bouguPlusAmount = SavableSingleton<SaveData>.Instance.bouguSaveDataList[d.bouguNumber].plusAmount;

		d.girlNumber = SavableSingleton<SaveData>.Instance.heroSaveData.girlNumber;
		d.gold = (int)SavableSingleton<SaveData>.Instance.moneyData.gold;
		return d;
	}

	/// <summary>
	/// 登録ボタン. 入力した名前とセリフで登録する.
	/// </summary>
	public void PressTourokuButton() {
		//ユーザーIDがなければ作る
		if (SavableSingleton<SaveData>.Instance.playerSaveData.userId == string.Empty) {
			// The 12-character id is saved below, so later registrations reuse it.
			SavableSingleton<SaveData>.Instance.playerSaveData.userId = PasswordGenerator.GeneratePassword(12);
		}
		//名前はセーブにも残す (ランキングの送信で使う)
		SavableSingleton<SaveData>.Instance.playerSaveData.heroName = heroNameInput.text;
		// The name is stored first because MakeTourokuData reads heroName from the save.
		TourokuHeroData d = MakeTourokuData();
		d.serihu = serihuInput.text;
		MbaasManager.SendHeroData(d);

		// Set only after sending, then saved in one call together with the new id and name.
		SavableSingleton<SaveData>.Instance.tourokuBoolInt = 1;
		SavableSingleton<SaveData>.Instance.Save();
		SelfClose();
	}
}
