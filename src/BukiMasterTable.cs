/*
 * Loads Table/buki_table and declares SoubiMaster, the row type BouguMasterTable also fills.
 * MasterTableBase sets each property from the CSV column whose header matches its name, so the
 * column names must match these property names.
 */
using UnityEngine;

public class BukiMasterTable : MasterTableBase<SoubiMaster>
{
	private static readonly string FilePath = "Table/buki_table";
	
	public void Load()
	{
		Load(FilePath);
	}
}

public class SoubiMaster : MasterBase
{
	public int SortIndex{ get; private set; }
	public int StarRate{ get; private set; }
	public int ImageNumber{ get; private set; }

	public string Name_ja{ get; private set; }
	public string Name_en{ get; private set; }
	public string Name_chu{ get; private set; }
	public string Name_kan{ get; private set; }

	public int Status{ get; private set; }
	public int StatusRate{ get; private set; }
	public int Value{ get; private set; }
}
