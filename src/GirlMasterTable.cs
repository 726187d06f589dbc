/*
 * Loads Table/girl_table into GirlMaster rows. Each row has four localized names and one bonus,
 * given by SelectStatus (0 HP to 4 LUCK, as GirlContent labels it), SelectAdd (0 flat, otherwise
 * percent) and Amount.
 */
using UnityEngine;

public class GirlMasterTable : MasterTableBase<GirlMaster>
{
	private static readonly string FilePath = "Table/girl_table";
	
	public void Load()
	{
		Load(FilePath);
	}
}

public class GirlMaster : MasterBase
{
	public string Name_ja{ get; private set; }
	public string Name_en{ get; private set; }
	public string Name_chu{ get; private set; }
	public string Name_kan{ get; private set; }

	public int SelectStatus{ get; private set; }
	public int SelectAdd{ get; private set; }
	public int Amount{ get; private set; }
}
