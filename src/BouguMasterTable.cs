/*
 * Loads Table/bougu_table into SoubiMaster rows, the same row type BukiMasterTable uses.
 */
using UnityEngine;

public class BouguMasterTable : MasterTableBase<SoubiMaster>
{
	private static readonly string FilePath = "Table/bougu_table";
	
	public void Load()
	{
		Load(FilePath);
	}
}
