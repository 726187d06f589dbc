/*
 * NPC that opens the TengokuCanvas ranking panel on contact.
 */
using UnityEngine;

public class RankingNPC : NPC {

	public override void HitedHero() {
		FindObjectOfType<TengokuCanvas>().OpenRankingPanel();
	}
}
