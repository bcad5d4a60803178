/*
 * Plays one clip on an added AudioSource and names the object after the clip. It destroys the
 * object when playback stops; Update stays off until PlaySound enables it.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour {
	public void PlaySound(AudioClip audioClip) {
		this.gameObject.name = "SoundEffect " + audioClip.name;
		gameObject.AddComponent<AudioSource>();
		audio.clip = audioClip;
		audio.Play();
		enabled = true;
	}

	void Awake() {
		enabled = false;
	}

	void Update () {
		if (!audio.isPlaying) {
			Destroy(gameObject);
		}
	}
}
