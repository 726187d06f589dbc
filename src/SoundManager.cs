using UnityEngine;

/// <summary>
/// Plays the scene's music and sound effects by number. The clips and the two AudioSources are set
/// in the scene; Instance is looked up on first use, since CommonCanvas.Awake calls it before this
/// object has woken.
/// </summary>
public class SoundManager : MonoBehaviour {

	static SoundManager instance;

	public static SoundManager Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<SoundManager>();
			}
			return instance;
		}
	}

	//BGMの番号順
	public AudioClip[] bgmList;
	//SEの番号順
	public AudioClip[] seList;

	public AudioSource bgmSource;
	public AudioSource seSource;

	/// <summary>
	/// 同じ曲が流れている時はそのまま流し続ける
	/// </summary>
	public void PlayBGM(int num) {
		if (bgmSource.clip == bgmList[num] && bgmSource.isPlaying) {
			return;
		}
		bgmSource.clip = bgmList[num];
		bgmSource.loop = true;
		bgmSource.Play();
	}

	public void StopBGM() {
		bgmSource.Stop();
	}

	public void PlaySE(int num) {
		seSource.PlayOneShot(seList[num]);
	}

	public void StopSE() {
		seSource.Stop();
	}

	//1…鳴らす 0…ミュート（セーブのbgmBoolInt）
	public void SetbgmMute(int boolInt) {
		bgmSource.mute = (boolInt == 0);
	}

	//1…鳴らす 0…ミュート（セーブのseBoolInt）
	public void SetseMute(int boolInt) {
		seSource.mute = (boolInt == 0);
	}
}

/// <summary>
/// Names for sound-effect numbers passed to PlaySE. Damage (the hero being hit) is number 11,
/// which no other call uses.
/// </summary>
public enum SEList {
	Damage = 11
}
