using UnityEngine;
using Xunit;
using Xunit.Abstractions;
[Collection("game")]
public class BattleDbg
{
	readonly ITestOutputHelper o; public BattleDbg(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Dbg()
	{
		Game.Start();
		Game.Run("wait 1");
		Game.Save.heroSaveData.battleLimit = 1f;
		Game.Save.nowEnemyLevel = 100;
		Game.Save.heroSaveData.endCount = 3;
		Game.Save.moneyData.crystal = 3;
		Game.Run("walk 0 -1", "wait 1.5", "press BattleStartButton BattleStart", "wait 2.5", "press HukkatuButton Hukkatu", "press NigeruButton Nigeru", "wait 2.5");
		o.WriteLine(Game.Save.heroSaveData.endCount + " " + Game.Save.heroSaveData.nowStageName + " " + CommonCanvas.s_CommonCanvas.battlePanel.bEnemy.enemyImage.sprite.name);
		Game.Restart();
		Game.Run("wait 1");
		o.WriteLine(EngineHost.CurrentScene);
	}
}
