/*
 * Exchanges hero records with an NCMB data store. GetHeroDataList and GetRankingData start
 * asynchronous queries, and their callbacks publish results through static fields:
 * TengokuCanvas.dList with TengokuCanvas.isGotDataBoolInt, and s_rankingList. Callers therefore
 * have to check those fields rather than use a return value. Every outgoing record and every
 * downloaded HeroData record passes through DataCheck, which caps numbers and clamps table indices
 * against the master tables on CommonCanvas.s_CommonCanvas. SendRankingData updates the
 * RankingData record for the same user or creates one if none exists, while SendHeroData always
 * adds a new HeroData record.
 */
using UnityEngine;
using System.Collections;
using NCMB;
using System.Linq;
using System.Collections.Generic;

public class MbaasManager
{
	/// <summary>
	/// Factor for the level window in GetHeroDataList: records within a factor of 3 below or above
	/// the player's own level.
	/// </summary>
	const float FIND_RATE = 3.0f;

	/// <summary>
	/// Filled only by the success callback of GetRankingData, so readers must allow for null.
	/// </summary>
	public static List<TourokuHeroData> s_rankingList; //ランキングに登録されたデータ

	public static void GetHeroDataList() //自分のレベル付近のデータをダウンロードする
	{
		List<TourokuHeroData> dList = new List<TourokuHeroData>();

		NCMBQuery<NCMBObject> query =
			new NCMBQuery<NCMBObject>("HeroData");
		// Integer division combined with strict bounds: at level 30 the bounds are 10 and 90, so
		// levels 11 to 89 match. At level 1 the bounds are 0 and 3, so levels 1 and 2 match.
		int lowLevel = (int)(Hero.s_hero.status.level / FIND_RATE);
		int highLevel = (int)(Hero.s_hero.status.level * FIND_RATE);
		query.WhereLessThan("Level", highLevel);
		query.WhereGreaterThan("Level", lowLevel);
		query.Limit = 10;

		// The callback runs when the query finishes, after this method has already returned.
		query.FindAsync((List<NCMBObject> objList, NCMBException e) => 
		{
			if(e != null)
			//検索失敗時の処理
			{
				// -1 reports a failed download, and dList is left as it was.
				TengokuCanvas.isGotDataBoolInt = -1;
			}
			else
			//検索成功時の処理
			{
				//取得した天職データ情報を１件ずつ処理
				foreach (NCMBObject obj in objList)
				{
					try {
						
						TourokuHeroData dd = new TourokuHeroData();
						dd.heroName = System.Convert.ToString(obj["HeroName"]);
						dd.level = System.Convert.ToInt32(obj["Level"]);
						dd.serihu = System.Convert.ToString(obj["HeroSerihu"]);

						ArrayList statusList = (ArrayList)obj["StatusList"];
						ArrayList akuseList = (ArrayList)obj["AkuseList"];
						ArrayList akusePlusAmountList = (ArrayList)obj["AkusePlusAmountList"];
						// The loop length comes from dd's own arrays, and the three server lists
						// are read at the same indices.
						for(int i = 0; i < dd.statusList.Length; i++)
						{
							dd.statusList[i] = System.Convert.ToInt32(statusList[i]);
							dd.akuseList[i] = System.Convert.ToInt32(akuseList[i]);
							dd.akusePlusAmountList[i] = System.Convert.ToInt32(akusePlusAmountList[i]);
						}

						dd.bukiNumber = System.Convert.ToInt32(obj["BukiNumber"]);
						dd.bouguNumber = System.Convert.ToInt32(obj["BouguNumber"]);
						dd.bukiPlusAmount = System.Convert.ToInt32(obj["BukiPlusAmount"]);
						dd.bouguPlusAmount = System.Convert.ToInt32(obj["BouguPlusAmount"]);

						dd.girlNumber = System.Convert.ToInt32(obj["GirlNumber"]);
						//所持できるゴールドを限定する (不正防止)
						int savableGold = 9999 * ((SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel + 1) / 500);
						dd.gold = Mathf.Min( System.Convert.ToInt32(obj["Gold"]), savableGold );
	
						//不正値検査
						dd = DataCheck(dd);
						
						dList.Add(dd);
					}
					catch (System.OverflowException){}
				}
				// Set to 1 even when every record was dropped; in that case dList is empty.
				TengokuCanvas.isGotDataBoolInt = 1;//ダウンロード結果
				TengokuCanvas.dList = dList;
			}
			//検索完了時の処理
		});
	}


	public static void GetRankingData() //ランキングデータを取得する
	{
		// Cleared first, so readers see null until the new query succeeds.
		s_rankingList = null;

		NCMBQuery<NCMBObject> query =
			new NCMBQuery<NCMBObject>("RankingData");
		// Together with the limit below, this fetches the top 100 records by level, highest first.
		query.OrderByDescending("Level");//レベルの高い順
		query.Limit = 100; //取得上限数

		query.FindAsync((List<NCMBObject> objList, NCMBException e) => 
		{
			if(e != null)
			//検索失敗時の処理
			{
			}
			else
			//検索成功時の処理
			{
				s_rankingList = new List<TourokuHeroData>();

				//取得した天職データ情報を１件ずつ処理
				foreach (NCMBObject obj in objList)
				{
					// Only the name, level, girl number and user id are copied; all other fields
					// stay as constructed.
					TourokuHeroData dd = new TourokuHeroData();

					dd.heroName = System.Convert.ToString(obj["HeroName"]);
					dd.level = System.Convert.ToInt32(obj["Level"]);
					dd.girlNumber = System.Convert.ToInt32(obj["GirlNumber"]);
					dd.userId = System.Convert.ToString(obj["UserId"]);


					s_rankingList.Add(dd);
				}
			}
			//検索完了時の処理
		});
	}

	/// <summary>
	/// Returns d with its values capped. Level, statuses and gold are capped at 999999999, and plus
	/// amounts at 99999. Akuse entries get only an upper bound, the last index of the akuse table.
	/// The weapon, armour and girl indices are clamped between 0 and their table count minus one. A
	/// userId longer than 20 characters is replaced with "banuser".
	/// </summary>
	static TourokuHeroData DataCheck(TourokuHeroData d)//引数のデータに不正な数値がないかチェック
	{
		int maxLimit = 999999999;
		if(d.userId.Length > 20){d.userId = "banuser";}
		d.level = Mathf.Min(d.level,maxLimit);
		for(int i = 0; i < d.statusList.Length; i++)
		{
			d.statusList[i] = Mathf.Min(d.statusList[i], maxLimit);
			d.akuseList[i] = Mathf.Min(d.akuseList[i], CommonCanvas.s_CommonCanvas.akuseMasterTable.All.Count-1);
			d.akusePlusAmountList[i] = Mathf.Min(d.akusePlusAmountList[i], 99999);
		}

		// For a table of 10 entries, -3 becomes 0 and 15 becomes 9.
		d.bukiNumber = Mathf.Clamp(d.bukiNumber, 0, CommonCanvas.s_CommonCanvas.bukiMasterTable.All.Count-1);
		d.bouguNumber = Mathf.Clamp(d.bouguNumber, 0, CommonCanvas.s_CommonCanvas.bouguMasterTable.All.Count-1);
		d.bukiPlusAmount = Mathf.Min(d.bukiPlusAmount, 99999);
		d.bouguPlusAmount = Mathf.Min(d.bouguPlusAmount, 99999);

		d.girlNumber = Mathf.Clamp(d.girlNumber, 0, CommonCanvas.s_CommonCanvas.girlMasterTable.All.Count-1);
		d.gold = Mathf.Min(d.gold,maxLimit);

		return d;
	}

	public static void SendRankingData(TourokuHeroData d) //自分のデータを送信する
	{
		//不正値検査
		d = DataCheck(d);

		// データストアの"RankingData"クラスから
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("RankingData");
		// UserID で一致するオブジェクトを検索
		query.WhereEqualTo("UserId",d.userId);
		// The lookup matches on UserId. With no match a new record is created; otherwise only the
		// first match is updated.
		query.FindAsync((List<NCMBObject> objList ,NCMBException e) => {
			if(e != null) {
				//検索失敗時の処理
			} else {
				//検索成功時の処理
				//すでに保存されていない場合はそのデータで上書きする
				//新規キャラはそのまま保存する
				if (objList.Count == 0)
				{
					int tanmatu = 0;

					//ランキングに新規登録するデータ
					// データストアの"RankingData"クラスのオブジェクトを作成
					NCMBObject newObj = new NCMBObject("RankingData");
					newObj["Tanmatu"] = tanmatu; //0:通常
					newObj["UserId"] = d.userId;//ユーザーIDを保存する
					newObj["HeroName"] = d.heroName;
					newObj["Level"] = d.level;
				
					newObj["StatusList"] = d.statusList;
				
					newObj["BukiNumber"] = d.bukiNumber;
					newObj["BouguNumber"] = d.bouguNumber;
					newObj["BukiPlusAmount"] = d.bukiPlusAmount;
					newObj["BouguPlusAmount"] = d.bouguPlusAmount;

					newObj["AkuseList"] = d.akuseList;
					newObj["AkusePlusAmountList"] = d.akusePlusAmountList;
				
					newObj["GirlNumber"] = d.girlNumber;
					newObj["Gold"] = d.gold;
				
					// データストアへの保存を実施
					newObj.SaveAsync();
				}
				else
				{
					//ランキングに保存してあるデータを上書きする値
					objList[0]["Level"] = d.level;
				
					// The update path rewrites level, status, equipment, akuse, girl and gold, but
					// leaves the stored UserId, HeroName and Tanmatu unchanged.
					objList[0]["StatusList"] = d.statusList;

					objList[0]["BukiNumber"] = d.bukiNumber;
					objList[0]["BouguNumber"] = d.bouguNumber;
					objList[0]["BukiPlusAmount"] = d.bukiPlusAmount;
					objList[0]["BouguPlusAmount"] = d.bouguPlusAmount;

					objList[0]["AkuseList"] = d.akuseList;
					objList[0]["AkusePlusAmountList"] = d.akusePlusAmountList;
				
					objList[0]["GirlNumber"] = d.girlNumber;
					objList[0]["Gold"] = d.gold;
				
					objList[0].SaveAsync();
				}
			}
		});
	}
	
	/// <summary>
	/// Always creates a new HeroData record with no lookup first, so repeated calls add further
	/// records for the same user. It also stores the serihu field, which RankingData records do not
	/// have.
	/// </summary>
	public static void SendHeroData(TourokuHeroData d) //自分のデータを送信する
	{
		//不正値検査
		d = DataCheck(d);
		
		//データストアの"HeroData"クラスのオブジェクトを作成
		NCMBObject newObj = new NCMBObject("HeroData");
		newObj["UserId"] = d.userId;//ユーザーIDを保存する
		newObj["HeroName"] = d.heroName;
		newObj["HeroSerihu"] = d.serihu;
		newObj["Level"] = d.level;
		
		newObj["StatusList"] = d.statusList;
		
		newObj["BukiNumber"] = d.bukiNumber;
		newObj["BouguNumber"] = d.bouguNumber;
		newObj["BukiPlusAmount"] = d.bukiPlusAmount;
		newObj["BouguPlusAmount"] = d.bouguPlusAmount;
		
		newObj["AkuseList"] = d.akuseList;
		newObj["AkusePlusAmountList"] = d.akusePlusAmountList;
		
		newObj["GirlNumber"] = d.girlNumber;
		newObj["Gold"] = d.gold;
		
		// データストアへの保存を実施
		newObj.SaveAsync();
	}
}
