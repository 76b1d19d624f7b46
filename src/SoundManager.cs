using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public float lowPitchRange = 0.95f;
	public float highPitchRange = 1.05f;

	void Awake () {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	// Plays the clip on this object's AudioSource at a slightly random pitch.
	public void RandomizeSfx(AudioClip clip) {
		AudioSource efxSource = GetComponent<AudioSource>();
		efxSource.pitch = Random.Range(lowPitchRange, highPitchRange);
		efxSource.PlayOneShot(clip);
	}
}
