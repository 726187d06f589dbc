/*
 * Loads Table/enemy_table into EnemyMaster rows. BossMaster inherits these properties, and
 * MasterTableBase looks each one up on its declaring type so that the private setter can still be
 * used.
 */
using UnityEngine;

public class EnemyMasterTable : MasterTableBase<EnemyMaster>
{
	private static readonly string FilePath = "Table/enemy_table";
	
	public void Load()
	{
		Load(FilePath);
	}
}

public class EnemyMaster : MasterBase
{
	public string ImageString{ get; private set; }
	public int Type{ get; private set; }
	public float HoseiGold{ get; private set; }
	public float HoseiExp{ get; private set; }

	public float DropRate{ get; private set; }
	public int DropSyurui{ get; private set; }
	public int DropNumber{ get; private set; }
}
