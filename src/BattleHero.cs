/*
 * Drives the hero's side of a battle. Each frame it cycles the hero sprite every 0.2 seconds and,
 * while the battle panel reports isBattling, adds to atkTimer until it reaches status.speed and
 * then attacks the battle panel's enemy. Init must run first, because it loads the sprites and
 * status from shared singletons. Damage lowers HP and ends the battle with a loss at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleHero : BattleCharacter
{
    private const float IMAGE_CHANGE = 0.2f;
    
    public Image heroImage;
    public Text hpText;
    public Sprite[] imageList;
    
    private float imageTimer;
    private int spriteNum;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //絵を変える処理
        imageTimer += Time.deltaTime;
        // The timer resets to 0 instead of subtracting 0.2, so time past the threshold is dropped.
        if(imageTimer > IMAGE_CHANGE)
        {
            imageTimer = 0;
            // Wraps the frame index, so with four sprites the order is 0, 1, 2, 3, 0 and so on.
            if(spriteNum < imageList.Length - 1)
            {
                spriteNum++;
            }
            else
            {
                spriteNum = 0;
            }
            heroImage.sprite = imageList[spriteNum];
        }

        //戦う処理
        if(CommonCanvas.s_CommonCanvas.battlePanel.isBattling)
        {
            atkTimer += Time.deltaTime;
            CalcSpeedBar();
            // atkTimer adds seconds, so status.speed is the time between attacks: a larger value
            // means fewer attacks.
            if(atkTimer >= status.speed)
            {
                atkTimer = 0;
                Atk();
            }
        }
    }

    //主人公初期化処理
    public override void Init()
    {
        base.Init();
        // Frames 3, 4, 5, 4 of the current image list give a back-and-forth loop, so imageList
        // must hold at least four entries.
        imageList[0] = CommonCanvas.s_CommonCanvas.nowGirlImageList[3];
        imageList[1] = CommonCanvas.s_CommonCanvas.nowGirlImageList[4];
        imageList[2] = CommonCanvas.s_CommonCanvas.nowGirlImageList[5];
        imageList[3] = CommonCanvas.s_CommonCanvas.nowGirlImageList[4];
        // HeroStatusInit runs after this assignment, so it acts on the status taken from
        // Hero.s_hero.
        status = Hero.s_hero.status;
        status.HeroStatusInit();
        CalcSpeedBar();
        CalcHpBar();
    }

    //攻撃処理
    public override void Atk()
    {
        base.Atk();
        anim.SetTrigger("Atk");
        long nowAtk = CommonCanvas.s_CommonCanvas.battlePanel.battleStatus.heroAtk;

        //クリティカルかどうか
        float ran = Random.Range(0f, 100f);
        bool isCritical = false;
        if(ran <= CommonCanvas.s_CommonCanvas.battlePanel.battleStatus.heroCritical)
        {
            isCritical = true;
            // Example: heroAtk 100 with heroCriRate 1.5 gives 150 before the spread below.
            nowAtk = (long)(nowAtk * CommonCanvas.s_CommonCanvas.battlePanel.battleStatus.heroCriRate);
        }

        //ダメージ計算
        nowAtk = (long)Random.Range(nowAtk, nowAtk * 1.2f);

        //ダメージを与える
        CommonCanvas.s_CommonCanvas.battlePanel.bEnemy.Damage(isCritical, nowAtk);
    }

    //ダメージ食らう
    public void Damage(bool isCritical, long damage)
    {
        CommonCanvas.s_CommonCanvas.battlePanel.ShowHitEffect(heroImage.transform.position);
        SoundManager.Instance.PlaySE((int)SEList.Damage);

        if(isCritical)
        {
            CommonCanvas.s_CommonCanvas.battlePanel.ShowCriDamageText(transform.position, damage.ToString());
        }
        else
        {
            CommonCanvas.s_CommonCanvas.battlePanel.ShowDamageText(transform.position, damage.ToString());
        }

        // HP is clamped to 0 before CalcHpBar, so the text never shows a negative value.
        status.nowHp -= damage;
        if(status.nowHp <= 0)
        {
            status.nowHp = 0;
        }

        //HPバー計算
        CalcHpBar();

        if(status.nowHp <= 0)
        {
            // Lose is called while isBattling is still true, and the flag is cleared afterwards.
            CommonCanvas.s_CommonCanvas.battlePanel.Lose();
            CommonCanvas.s_CommonCanvas.battlePanel.isBattling = false;
        }
    }

    //HPバーの計算
    public override void CalcHpBar()
    {
        base.CalcHpBar();
        hpText.text = status.nowHp + "/" + status.statusList[(int)ST.MAX_HP];
    }
}
