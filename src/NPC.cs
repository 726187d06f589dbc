/*
 * Base for map NPCs. Awake shows the NPC only once roundGameCount reaches tojyoEventRank, then
 * loads its sprite sheet from imagePassName plus npcImageName. On touching the Hero it turns to
 * face the hero, stops the hero's movement and calls HitedHero. Subclasses override HitedHero; the
 * default shows the talk list for the system language. Changer steps a four-frame cycle inside the
 * current facing's block of sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPC : MonoBehaviour {
	
	protected bool isHitedHero = false;
	protected SpriteRenderer sp;
	protected int spriteNum;
	protected int stateNumber;
	protected int boolInt;
	protected Sprite[] charaImageList = new Sprite[12];
	/// <summary>
	/// Offsets cycled by Changer and added to the facing base 0, 3, 6 or 9; frame 1 repeats between
	/// 0 and 2.
	/// </summary>
	protected readonly int[] intList = new int[]{1,0,1,2};

	public int tojyoEventRank;

	//パス指定に使う
	protected string imagePassName = "NPC/";
	public string npcImageName;
	public int defaultStateNumber;

	[Multiline]
	public string[] normalTalkList;

	[Multiline]
	public string[] engNormalList;

	[Multiline]
	public string[] chuNormalList;

	[Multiline]
	public string[] kanNormalList;

	public virtual void Awake() {
		if(tojyoEventRank > SavableSingleton<SaveData>.Instance.playerSaveData.roundGameCount) {
			gameObject.SetActive(false);
		} else {
			gameObject.SetActive(true);
			sp = this.transform.FindChild("NPCImage").GetComponent<SpriteRenderer>();
			// An empty name falls back to sheet 0.
			if(npcImageName == string.Empty) {
				npcImageName = "0";
			}
			// Changer reaches index 9 + 2 = 11, so the sheet needs at least 12 sprites.
			charaImageList = Resources.LoadAll<Sprite>(imagePassName + npcImageName);
			Init();
		}

	}

	void Init() {
		stateNumber = defaultStateNumber;
	}

	public virtual void HitedHero() {
		if(Application.systemLanguage == SystemLanguage.Japanese) {
			CommonCanvas.s_CommonCanvas.textPanel.ShowText(normalTalkList);
		} else if(Application.systemLanguage == SystemLanguage.Korean) {
			CommonCanvas.s_CommonCanvas.textPanel.ShowText(kanNormalList);
		} else if(Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese) {
			CommonCanvas.s_CommonCanvas.textPanel.ShowText(chuNormalList);
		} else {
			CommonCanvas.s_CommonCanvas.textPanel.ShowText(engNormalList);
		}
	}

	void OnCollisionEnter2D(Collision2D col) {
		if(col.gameObject.tag == "Hero") {
			float aim = GetAim(this.transform.position, Hero.s_hero.transform.position);
			// Angle from this NPC toward the hero, -180..180 with 0 pointing right; e.g. hero
			// below gives -90 and base 0, hero to the right gives 0 and base 6.
			if(aim < -45 && aim > -135) {
				stateNumber = 0;
			}else if(aim <= -135 || aim >= 135) {
				stateNumber = 3;
			} else if(aim > 45 && aim < 135) {
				stateNumber = 9;
			} else if(aim <= 45 && aim >= -45) {
				stateNumber = 6;
			}

			// Retargets the hero to its own position so it stops moving.
			Hero.s_hero.touchPoint.DefaultNextPoint();

			HitedHero();

		}
	}

	//Vector2→Vector2方向 角度(度)
	public float GetAim(Vector2 p1,Vector2 p2)
	{
		float dx = p2.x - p1.x;
		float dy = p2.y - p1.y;
		float rad = Mathf.Atan2(dy,dx);
		return rad*Mathf.Rad2Deg;
	}

	public void Changer() {
		sp.sprite = charaImageList[intList[spriteNum] + stateNumber];

		// spriteNum cycles 0..3 to index intList.
		if(spriteNum < 3) {
			spriteNum++;
		} else {
			spriteNum = 0;
		}

	}

}
