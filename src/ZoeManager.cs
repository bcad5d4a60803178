/*
 * Plays each ZoeType announcement at most once on this object's AudioSource, finding the clip
 * whose name matches the enum value's name. A new announcement stops the current one, and
 * hasPlayed, sized to the enum in Awake, records which have been used.
 */
using UnityEngine;

public enum ZoeType { pa_report, pa_drill, pa_start_test, pa_test_complete, pa_incoming, pa_losing, pa_nuclear, pa_emergency_disc }

public class ZoeManager : MonoBehaviour
{
	public static ZoeManager Instance;
	public AudioClip[] audioClips;
	private bool[] hasPlayed;

	public bool HasPlayed(ZoeType soundType) {
		// Out-of-range values count as never played.
		if ((int)soundType < hasPlayed.Length) {
			return hasPlayed [(int)soundType];
		} else {
			return false;
		}
	}

	public bool IsPlaying(ZoeType soundType) {
		// Only the loaded clip is checked; any other type reports not playing even if it played
		// earlier.
		if (audio.clip.name.Equals(soundType.ToString())) {
			return audio.isPlaying;
		} else {
			return false;
		}
	}

	public void Play(ZoeType soundType) {
		if (!HasPlayed (soundType)) {
			audio.Stop ();
			AudioClip newClip = GetClip (soundType.ToString ());
			if (newClip != null) {
				audio.clip = newClip; 

				audio.Play ();
			}

			// Marked played even if the clip lookup failed.
			hasPlayed [(int)soundType] = true;
		}
	}

	void Awake() {
		Instance = this;
		hasPlayed = new bool[System.Enum.GetValues(typeof(ZoeType)).Length];
	}

	AudioClip GetClip(string name) {
		AudioClip clip = null;
		bool found = false;

		for (int i = 0; i < audioClips.Length; i++) {
			// Lookup is by exact name with null entries skipped, so renaming a clip or an enum
			// value breaks the match.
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
