/*
 * Declares the enums that name world, menu, music and game sounds, with GameSoundType values used
 * elsewhere through GameSoundManager. It also declares WorldSoundManager, which holds two assigned
 * transforms and is reached through the static Instance set in Awake.
 */
using UnityEngine;

/// <summary>
/// None is the only value of both WorldSoundType and MenuSoundType.
/// </summary>
public enum WorldSoundType { None }
public enum MenuSoundType { None }
public enum MusicType { None, title_drums, title_intro, white_window_perc_1, Menu_percussion_1 }
public enum GameSoundType { atari_appear, atari_explode, atari_launch, atari_lock, chair_sit, chair_stand, button_in, button_out, button_menu, glass_shatter, world_explosion, missile_full, missile_muted, elevator_loop }

public class WorldSoundManager : MonoBehaviour {
	public static WorldSoundManager Instance;
	public Transform gameSoundTransform;
	public Transform worldSoundTransform;

	public void PlaySound(GameSoundType soundType, float volume) {
	}

	public void PlaySound(MenuSoundType soundType, float volume) {
	}

	public void PlaySound(WorldSoundType soundType, float volume) {
	}

	void Awake() {
		Instance = this;
	}

	void PlaySound(AudioClip audioClip, float volume, Vector3 position) {
	}
}
