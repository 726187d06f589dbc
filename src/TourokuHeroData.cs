/// <summary>
/// 登録された勇者のデータ (ランキングと対戦相手). MbaasManager が送受信する.
/// </summary>
public class TourokuHeroData
{
	//ダウンロードした対戦相手のデータには入っていない
	public string userId = string.Empty;
	public string heroName;
	public string serihu;
	public int level;

	//HP ATK DEF Speed CritRate
	public int[] statusList = new int[5];
	//装備中のアクセ番号と、そのプラス値
	public int[] akuseList = new int[5];
	public int[] akusePlusAmountList = new int[5];

	public int bukiNumber;
	public int bouguNumber;
	public int bukiPlusAmount;
	public int bouguPlusAmount;

	public int girlNumber;
	public int gold;
}
