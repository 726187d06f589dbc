/*
 * Defines the pet master table, which loads from a fixed resource path through the inherited
 * loader, and the row type for each pet. Each row holds its image, attack rate, speed, value,
 * unlock level and names in five languages.
 */
using UnityEngine;

public class PetMasterTable : MasterTableBase<PetMaster>
{
	private static readonly string FilePath = "Table/resekai - pet_table";
	
	public void Load()
	{
		Load(FilePath);
	}
}

public class PetMaster : MasterBase
{
	public string ImageString{ get; private set; }
	public int RateAtk{ get; private set; }
	public float Speed{ get; private set; }
	public int Value{ get; private set; }

	public int OpenLevel{ get; private set; }

	public string Name_ja{ get; private set; }
	public string Name_en{ get; private set; }
	public string Name_chu{ get; private set; }
	public string Name_ind{ get; private set; }
	public string Name_kan{ get; private set; }
}
