// Plays the BGM and sound effects from Resources/Sound; kept across scenes.
using UnityEngine;

public class SoundMgr : MonoBehaviour {
	public static SoundMgr instance;
	public AudioSource bgmSource;
	public AudioSource seSource;

	/// <summary>
	/// The first instance is kept across scene loads; any later copy destroys its own GameObject,
	/// so only one stays.
	/// </summary>
	void Awake() {
		if(instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else {
			Destroy(gameObject);
		}
	}

	public void PlayBGM(string name, float delay) {
		// BGM clips always loop.
		bgmSource.clip = Resources.Load<AudioClip>("Sound/" + name);
		bgmSource.loop = true;
		bgmSource.PlayDelayed(delay);
	}

	public void PlaySE(string name, float delay) {
		AudioClip clip = Resources.Load<AudioClip>("Sound/" + name);
		// With no delay the clip plays as a one-shot that can overlap others; with a delay it
		// replaces the source's clip and restarts it, cutting off a delayed effect still playing.
		if(delay <= 0) {
			seSource.PlayOneShot(clip);
		}
		else {
			seSource.clip = clip;
			seSource.PlayDelayed(delay);
		}
	}

	public void PlayButtonSE() {
		PlaySE("button01", 0);
	}

	public float BGMVolume() {
		return bgmSource.volume;
	}

	public float SEVolume() {
		return seSource.volume;
	}

	public void SetBGMVolume(float v) {
		bgmSource.volume = v;
	}

	public void SetSEVolume(float v) {
		seSource.volume = v;
	}
}
