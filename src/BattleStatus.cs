/*
 * Holds per-battle attack values plus critical chance and multiplier read by the hero's Atk.
 */
using UnityEngine;

public class BattleStatus
{
    public long heroAtk;
    public long enemyAtk;
    public long petAtk;
    public float heroCritical;      //主人公クリ率
    public float enemyCritical;     //敵クリ率
    public float heroCriRate;       //主人公クリ倍率
    public float enemyCriRate;      //敵クリ倍率
}
