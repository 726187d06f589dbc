/*
 * Runs one enemy in battle. One of three setups fills status, sprite, rewards and drop fields.
 * EnemyInit serves field enemies and uses the static drop settings the zone lines publish.
 * BossInit serves bosses, with a level multiplier and the boss table's own drop rate. TaisenInit
 * builds the enemy from a registered hero's data. While the battle panel reports a battle in
 * progress, Update fills the speed bar and calls Atk each time the timer reaches status.speed;
 * Damage subtracts incoming hits and ends the battle through the panel's Win once HP reaches 0.
 */
using UnityEngine;
using UnityEngine.UI;


//こいつは敵である。
public class BattleEnemy : BattleCharacter
{


	//敵の画像
	public Image enemyImage;
	
	//戦闘時に出すダメージテキスト表示位置
	public Transform damageTextPoint;

	//敵がもらえる経験値
	[HideInInspector]
	public long expAmount;

	//敵がもらえる報酬金
	[HideInInspector]
	public long goldAmount;


	[HideInInspector]
	public bool isDrop;//ドロップするかどうかのフラグ

	//ドロップする装備の種類。０で武器、１で防具、２で悪石。
	[HideInInspector]
	public int dropSyurui;
	//戦闘終了時に入手できる装備のナンバー
	[HideInInspector]
	public int dropNumber;


	//どんな設定値を持っているか
	private EnemyMaster enemyMaster;
	
	//戦闘時に出すヒットエフェクト表示位置
	public Transform hitEffectPoint;





	void Start()
	{
		
	}

	
	void Update()
	{
		//戦闘モードの時攻撃を溜める
		if (CommonCanvas.s_CommonCanvas.battlePanel.isBattling) 
		{
			atkTimer += Time.deltaTime;
			
			CalcSpeedBar();
			
			// CalcSpeedBar has already clamped the timer to speed, so this check fires on the
			// frame the bar fills, and the reset empties it again.
			if(atkTimer >=status.speed)
			{
				atkTimer = 0;
				
				Atk ();
			}
		}
	}
	
	public void EnemyInit(int enemyNum,int level)
	{
		
		
		base.Init ();
		
		
		


	    //敵のいろんな情報
		this.enemyMaster = CommonCanvas.s_CommonCanvas.enemyMasterTable.All [enemyNum];
		

		//装備をドロップする確率
		float dropRand = Random.Range (0, 100);
		
		// These drop settings come from the static fields written by whichever ChangeLine or
		// MugenChangeLine the hero entered last.
		float dropRate = ChangeLine.s_dropRate;

		if(BattlePanel.s_gekirareBool)//激レア警報中だったらドロップ確率10倍
		{
			// For example, a field rate of 5 becomes 50, which passes on 50 of the 100 possible
			// roll values.
			dropRate *= 10;
		}

		// An integer roll of 0 to 99 against the rate, so a rate of 0 never drops.
		if (dropRand < dropRate) 
		{
			//ドロップする時は何を落とすか渡す
			this.isDrop = true;
			this.dropSyurui = ChangeLine.s_soubiSyurui;
			this.dropNumber = ChangeLine.s_soubiNum;
		} 
		else 
		{
			this.isDrop = false;
		}
		

		//敵のステータスを設定
		this.status = new CharaStatus();
		
		// Status must exist before SetCommon, because its CalcHpBar reads status.nowHp and MAX_HP.
		this.status.EnemyStatusInit(level,enemyMaster.Type);
		
		
		
		//敵の見た目を設定
		
		this.enemyImage.sprite = Resources.Load<Sprite>("teki/"+enemyMaster.ImageString);


		float height,width;

		// The sprite becomes a square sized by its longer texture side, capped at 250: a 300 by
		// 180 texture gives 250 by 250, and a 120 by 80 one gives 120 by 120.
		height = Mathf.Max(this.enemyImage.sprite.textureRect.height,this.enemyImage.sprite.textureRect.width);

		width = Mathf.Min(height,250f);

		this.enemyImage.rectTransform.sizeDelta = new Vector2(width,width);

		








		
		//スピードバー、HPバーの描画、経験値、報酬設定
		this.SetCommon (level);
		
		
	}




	public void BossInit(int bossNum,int level,float bossRate)
	{
		
		
		base.Init ();
		
		enemyMaster = null;


		//通常の敵と同じく敵の情報
		this.enemyMaster = CommonCanvas.s_CommonCanvas.bossMasterTable.All [bossNum];
		
		
		//敵の強さはボスの強さを倍率に。
		level = (int)(level * bossRate);


		//敵のステータスを設定
		this.status = new CharaStatus();
		
		// The level here is already multiplied by bossRate and truncated, so level 1000 at rate
		// 1.5 gives 1500 for the status and, through SetCommon, for gold and exp.
		this.status.EnemyStatusInit(level,enemyMaster.Type);
		
		
		
		//敵の見た目を設定
		
		this.enemyImage.sprite = Resources.Load<Sprite>("teki/"+enemyMaster.ImageString);

		float height,width;
		
		height = Mathf.Max(this.enemyImage.sprite.textureRect.height,this.enemyImage.sprite.textureRect.width);
		
		width = Mathf.Min(height,250f);
		
		// Bosses are drawn at a fixed 250 by 250 whatever their texture size.
		this.enemyImage.rectTransform.sizeDelta = new Vector2(250f,250f);






		
		
		
		
		//スピードバー、HPバーの描画、経験値、報酬設定
		this.SetCommon (level);
		
		
		
		
		//装備をドロップする確率
		float dropRand = Random.Range (0, 100);
		

		// Boss drops use the boss table's own rate, kind and number, and the rare alert multiplier
		// does not apply.
		if(dropRand<enemyMaster.DropRate)
		{
			//ドロップ有

			this.isDrop=true;

			this.dropSyurui=enemyMaster.DropSyurui;
			this.dropNumber=enemyMaster.DropNumber;

			
		}
		else
		{
			this.isDrop=false;
		}
		
		
		
		
	}



	//対戦モードでもらう相手のステータスをセットする
	public void TaisenInit(TourokuHeroData d)
	{
		
		base.Init ();
		
		
		
		//通常の敵と同じく敵の情報
		this.enemyMaster = null;



		
		
		//敵のステータスを設定
		this.status = new CharaStatus();
		
		// Status comes from the registered data rather than a level. enemyMaster stays null, so
		// SetCommon, which reads it, is not used, and the bars and rewards are set directly below.
		this.status.TourokuStatusInit(d);
		
		
		//敵の見た目を設定
		this.enemyImage.sprite = Resources.LoadAll<Sprite>("Hero/"+d.girlNumber)[6];
		
		// The sprite is element 6 of all sprites loaded under Hero/ plus the girl number, drawn at
		// a fixed 40 by 40.
		this.enemyImage.rectTransform.sizeDelta = new Vector2(40f,40f);


		this.CalcSpeedBar ();
		this.CalcHpBar ();
		
		
		//報酬金、経験値は0,
		this.goldAmount = d.gold;
		
		// Only gold carries over from the registered data; experience is set to 0.
		this.expAmount = 0;
		
		//装備をドロップする確率


		float dropRand = Random.Range (0, 100);

		// An integer roll of 0 to 99 below 10 hits 10 of 100 values. The integer Range(0,2) then
		// gives 0 or 1, which picks the registered hero's weapon or armor.
		float dropRate = 10;//対戦時はドロップ率10%

		if (dropRand < dropRate) 
		{
			//ドロップする時は何を落とすか渡す

			int randSyurui = Random.Range(0,2);

			if(randSyurui==0)
			{
				this.isDrop = true;
				
				this.dropSyurui = 0;//武器ドロップ


				this.dropNumber = d.bukiNumber;//裏の敵が持っている武器
			}
			else if(randSyurui==1)
			{
				this.isDrop = true;
				
				this.dropSyurui = 1;//防具ドロップ

				this.dropNumber = d.bouguNumber;//裏の敵が持っている防具

			}
			else
			{
				this.isDrop = false;
			}


		} 
		else 
		{
			this.isDrop = false;
		}



		
	}
	







	//hpの画像とかスピードバーをセットする。処理が通常の敵と被ってるのでまとめた。
	private void SetCommon(int level)
	{
		//スピードバー、HPバーの描画
		
		this.CalcSpeedBar ();
		this.CalcHpBar ();


		//報酬系は倍率をもらって設定
		float goldRate=(CommonCanvas.s_CommonCanvas.akuseAbility.addGoldRate+100f)/100f;
		// goldRate turns a bonus percent into a factor: 20 gives 1.2, and 0 leaves rewards
		// unchanged.
		int goldsa;
		if(level<10000)
		{
			// With goldRate 1, addGold 0 and HoseiGold 1, level 100 gives 100*1.3+176 = 306 gold.
			goldsa = (int)(((level * 1.3f * this.enemyMaster.HoseiGold) + 176+CommonCanvas.s_CommonCanvas.akuseAbility.addGold)*goldRate);

			this.goldAmount = goldsa;
		}
		else if(level>=10000&&level<100000)
		{
			int goldsa2 = (int)(((level * 0.9f * this.enemyMaster.HoseiGold) + 176+CommonCanvas.s_CommonCanvas.akuseAbility.addGold)*goldRate);

			// Under the same settings, level 10000 gives 10000*0.9+176 = 9176, plus 1000 = 10176.
			this.goldAmount = goldsa2 + 1000;
		}
		else
		{
			int goldsa3 = (int)(((level * 0.03f * this.enemyMaster.HoseiGold) + 176+CommonCanvas.s_CommonCanvas.akuseAbility.addGold)*goldRate);
			
			// Level 100000 gives 100000*0.03+176 = 3176, plus 97000 = 100176.
			this.goldAmount = goldsa3 +97000;
		}
		
		float expRate=(CommonCanvas.s_CommonCanvas.akuseAbility.addExpRate+100f)/100f;
		
		// Level 100 with HoseiExp 1, addExp 0 and addExpRate 0 gives 100*7+160 = 860 exp.
		this.expAmount = (long)(((level * 7 * this.enemyMaster.HoseiExp) + 160f+CommonCanvas.s_CommonCanvas.akuseAbility.addExp)*expRate);
	}
	
	//派生スクリプトはAtkを必ず使うように。
	public override void Atk()
	{
		base.Atk();
		
		anim.SetTrigger ("Atk");
		
		long atkKeisan = CommonCanvas.s_CommonCanvas.battlePanel.battleStatus.enemyAtk;
		
		
		float isCriticalRand = Random.Range (0f, 100f);
		
		bool isCriticalBool = false;
		
		// enemyCritical works as a percent against a 0 to 100 float roll; a hit multiplies the
		// attack by enemyCriRate before the spread is applied.
		if (isCriticalRand <= CommonCanvas.s_CommonCanvas.battlePanel.battleStatus.enemyCritical) 
		{
			isCriticalBool = true;

			atkKeisan = (long)(atkKeisan * CommonCanvas.s_CommonCanvas.battlePanel.battleStatus.enemyCriRate);
		}

		// Adds up to 20 percent spread and truncates, so an attack of 100 becomes a value from 100
		// to 120.
		atkKeisan = (long)Random.Range(atkKeisan,atkKeisan*1.2f);
		
		CommonCanvas.s_CommonCanvas.battlePanel.bHero.Damage (isCriticalBool,atkKeisan);
		
	}
	
	
	
	
	
	
	public void Damage(bool isCritical,long damage)
	{
		
		CommonCanvas.s_CommonCanvas.battlePanel.ShowHitEffect (hitEffectPoint.transform.position);
		
		if (isCritical) 
		{
			
			//クリティカル時は派手な音
			SoundManager.Instance.PlaySE(10);
			
			CommonCanvas.s_CommonCanvas.battlePanel.ShowCriDamageText(damageTextPoint.position,damage.ToString());
		} 
		else 
		{
			//敵は攻撃した時の音
			SoundManager.Instance.PlaySE(9);
			

			CommonCanvas.s_CommonCanvas.battlePanel.ShowDamageText(damageTextPoint.position,damage.ToString());
		}
		
		
		
		//受けたダメージ引く
		status.nowHp -= damage;
		
		if (status.nowHp <= 0) 
		{
			status.nowHp = 0;
		}
		
		
		//hp Visual
		CalcHpBar ();
		
		
		//hpが0なら戦闘終了
		if (status.nowHp <= 0)
		{
			
			// isBattling is cleared before Win, so Update stops charging attacks.
			CommonCanvas.s_CommonCanvas.battlePanel.isBattling=false;
			CommonCanvas.s_CommonCanvas.battlePanel.Win ();
		}
		
	}
}
