/*
 * Loads Table/boss_table into BossMaster rows, which carry every EnemyMaster property plus
 * PlusCount.
 */
using UnityEngine;

public class BossMasterTable : MasterTableBase<BossMaster>
{
	private static readonly string FilePath = "Table/boss_table";
	
	public void Load()
	{
		Load(FilePath);
	}
}

public class BossMaster : EnemyMaster
{
	public int PlusCount{ get; private set; }
}
