/*
 * Loads Table/akuse_table into AkuseMaster rows, setting each property from the CSV column of the
 * same name; AkuseAbility sums SelectAkuse, SelectAdd, SelectStatus and Amount into bonuses.
 */
using UnityEngine;

public class AkuseMasterTable : MasterTableBase<AkuseMaster>
{
	private static readonly string FilePath = "Table/akuse_table";
	
	public void Load()
	{
		Load(FilePath);
	}
}

public class AkuseMaster : MasterBase
{
	public int SortIndex{ get; private set; }
	public int StarRate{ get; private set; }
	public int ImageNumber{ get; private set; }

	public string Name_ja{ get; private set; }
	public string Name_en{ get; private set; }
	public string Name_chu{ get; private set; }
	public string Name_kan{ get; private set; }

	public int Value{ get; private set; }

	/// <summary>
	/// 0 is one stat, 1 all five stats, 2 exp, 3 gold and 4 extra days, as
	/// AkuseAbility.SetAkuseAbility branches on it.
	/// </summary>
	public int SelectAkuse{ get; private set; }
	/// <summary>
	/// 0 adds a flat amount; any other value adds a percent.
	/// </summary>
	public int SelectAdd{ get; private set; }
	public int SelectStatus{ get; private set; }
	public int Amount{ get; private set; }
}
