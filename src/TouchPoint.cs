/*
 * Moves the hero toward the last tapped world point. While the mouse button is held, LateUpdate
 * records the target, shows the nextPoint marker and picks a facing from the angle. FixedUpdate
 * steps toward the target and eases the camera toward cameraPoint. Both do nothing while a panel
 * is open. Tapping and walking drain Hero's battle limit at rates 40 and 10, and Changer animates
 * from the current hero image list.
 */
using UnityEngine;
using System.Collections;


public class TouchPoint : MonoBehaviour {
	public Camera mainCamera;
	public GameObject nextPoint;
	public Transform cameraPoint;
	private Vector2 vec;
	[HideInInspector]
	public int stateNumber;
	private SpriteRenderer sp;
	private int spriteNum;
	private Sprite[] charaImageList;
	private int[] intList = new int[]{1,0,1,2};

	private float speed = 9f;


	void Awake() {
		Init();

	}

	void Start() {
		SetHeroImage();
	}

	public void SetHeroImage() {
		// Reads the list once, so call again after nowGirlImageList changes.
		charaImageList = CommonCanvas.s_CommonCanvas.nowGirlImageList;
	}

	public void Init() {
		sp = this.transform.FindChild("CharaImage").GetComponent<SpriteRenderer>();
		DefaultNextPoint();
		// The marker and camera persist across scene loads along with the hero.
		DontDestroyOnLoad(nextPoint);
		DontDestroyOnLoad(mainCamera);
	}

	void FixedUpdate() {

		if(!CommonCanvas.isSomeThingPanelOpen) {
			
			// Covers 7 * deltaTime of the remaining gap each step, easing rather than snapping.
			mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position,cameraPoint.position,7*Time.deltaTime);

			// speed/100 gives a fixed 0.09 units per FixedUpdate step.
			this.transform.position = Vector2.MoveTowards(this.transform.position, new Vector2(vec.x,vec.y), speed/100);

			// Within 0.12 units counts as arrived and hides the marker; until then the limit
			// drains at rate 10.
			if(Vector2.Distance(this.transform.position,vec) < 0.12f) {

				nextPoint.SetActive(false);

			} else {
				Hero.s_hero.CalcBattleLimit(10);
			}
			
		}


	}

	
	

	void LateUpdate() {

		if(Input.GetMouseButton(0)) {

			if(!CommonCanvas.isSomeThingPanelOpen) {
				Hero.s_hero.CalcBattleLimit(40);

				// Uses Camera.main rather than mainCamera; assigning to a Vector2 drops the z
				// value.
				vec = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				nextPoint.transform.position = vec;
				nextPoint.SetActive(true);

				float aim = GetAim(this.transform.position, vec);
				if(aim < -45 && aim > -135) {
					stateNumber = 0;
				}else if(aim <= -135 || aim >= 135) {
					stateNumber = 3;
				} else if(aim > 45 && aim < 135) {
					stateNumber = 9;
				} else if(aim <= 45 && aim >= -45) {
					stateNumber = 6;
	}
				
			}
		}
		
	}

	public void WaitHero() {
		StartCoroutine("WaitHeroCol");
	}

	IEnumerator WaitHeroCol() {
		yield return new WaitForSeconds(0.2f);
	}

	/// <summary>
	/// Targets the current position, so FixedUpdate treats the hero as already arrived.
	/// </summary>
	public void DefaultNextPoint() {
		vec = this.transform.position;
		nextPoint.transform.position = vec;
		nextPoint.SetActive(false);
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

		if(spriteNum < 3) {
			spriteNum++;
		} else {
			spriteNum = 0;
		}

	}


}
