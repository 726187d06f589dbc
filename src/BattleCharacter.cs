/*
 * Shared base for battle combatants: Init resets the attack timer and caches the Animator, and the
 * bar methods map atkTimer and status HP onto the x-scale of speedBar and hpBar. Subclasses must
 * set status before drawing either bar.
 */
using UnityEngine;

public class BattleCharacter : MonoBehaviour {
	
	
	//BarがTransformなのでUIで描く場合はRectTransform,Spriteで描くならTransform
	//一応Transformで書いている。
	public Transform speedBar;

	public Transform hpBar;
	
	//char_stataus参照 キャラのステータスまとめて入ってる
	[HideInInspector]
	public CharaStatus status;
	protected Animator anim;

	protected float atkTimer;
	



	//派生スクリプトはInitを必ず使うように。
	public virtual void Init()
	{
		this.atkTimer = 0;
		
		//Animator取ってくる
		this.anim = GetComponent<Animator>();
	}

	//派生スクリプトはAtkを必ず使うように。
	public virtual void Atk()
	{
		
	}


	//スピードバーの計算。
	public virtual void CalcSpeedBar()
	{
		if (atkTimer <= 0) 
		{
			speedBar.localScale = new Vector3 (0, 1, 1);
		} 
		else if (atkTimer >= status.speed) 
		{
			speedBar.localScale = new Vector3(1,1,1);
			// Pins the timer to speed, so an overshoot such as 3.4 against speed 3 is cut to 3
			// before the caller compares it; 1.5 against 3 would instead draw half a bar.
			atkTimer = status.speed;
		} 
		else 
		{
			speedBar.localScale = new Vector3(atkTimer/status.speed,1,1);
		}
	}


	//hp Visual
	public virtual void CalcHpBar()
	{
		// Negative HP is written back as 0 here, so the bar never gets a negative scale.
		if (status.nowHp <= 0) 
		{
			status.nowHp = 0;
			hpBar.localScale = new Vector3 (0, 1, 1);
		} 
		else 
		{
			// If max HP is 0, the bar scale is not a finite number.
			hpBar.localScale = new Vector3 ((float)status.nowHp / (float)status.statusList[(int)ST.MAX_HP], 1, 1);
		}
	}
}
