/*
 * Plays one-off voice clips on this object's AudioSource by matching each TexType name to a clip
 * name in audioClips. Each type plays at most once, tracked in hasPlayed, which Awake sizes to the
 * enum. Starting a clip stops whatever was playing.
 */
using UnityEngine;

public enum TexType { tex_mount_up, tex_balloon, tex_test_fire, tex_loaded, tex_mayday, tex_broken, tex_falcon, tex_low, tex_heavy, tex_lost_1, tex_lost_2, tex_lost_3, tex_lost_4, tex_lost_5 }

public class TexManager : MonoBehaviour
{
	public static TexManager Instance;
	public AudioClip[] audioClips;
	private bool[] hasPlayed;

	public bool HasPlayed(TexType soundType) {
		// A value outside the enum-sized array reads as not played instead of throwing.
		if ((int)soundType < hasPlayed.Length) {
			return hasPlayed [(int)soundType];
		} else {
			return false;
		}
	}

	public bool IsPlaying(TexType soundType) {
		// Compares by name, so it answers only for the clip currently loaded, and clips must be
		// named exactly like the enum values.
		if (audio.clip.name.Equals(soundType.ToString())) {
			return audio.isPlaying;
		} else {
			return false;
		}
	}

	public void Play(TexType soundType) {
		if (!HasPlayed (soundType)) {
			audio.Stop ();
			AudioClip newClip = GetClip (soundType.ToString ());
			if (newClip != null) {
				audio.clip = newClip; 

				audio.Play ();
			}

			// Marked played even when the clip was missing, so a missing clip is reported only
			// once.
			hasPlayed [(int)soundType] = true;
		}
	}

	void Awake() {
		Instance = this;
		hasPlayed = new bool[System.Enum.GetValues(typeof(TexType)).Length];
	}

	AudioClip GetClip(string name) {
		AudioClip clip = null;
		bool found = false;

		for (int i = 0; i < audioClips.Length; i++) {
			// Null slots in the array are skipped, and the first clip with a matching name wins.
			if (audioClips[i] != null && audioClips[i].name.Equals(name)) {
				clip = audioClips[i];
				found = true;
				break;
			}
		}

		if (!found) {
			Debug.LogError("Could not find clip " + name);
		}

		return clip;
	}
}
