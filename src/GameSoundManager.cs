/*
 * Plays game sound effects chosen by GameSoundType, matching each enum name to the name of an
 * AudioClip in audioClips. Instance is set in Awake. Atari sounds share one AudioSource, so a new
 * one replaces the previous one. glass_shatter gets its own temporary object, and every other
 * sound gets a new object with a SoundEffect component. hasPlayed records each sound that was
 * found.
 */
using UnityEngine;

public class GameSoundManager : MonoBehaviour
{
	public static GameSoundManager Instance;
	public AudioClip[] audioClips;
	/// <summary>
	/// Indexed by the enum's integer value and sized to the enum's member count in Awake. This
	/// assumes the members are numbered 0 up to count minus one.
	/// </summary>
	private bool[] hasPlayed;
	private GameObject atariSoundObject;
	private AudioSource atariSounds;
	
	public bool HasPlayed ( GameSoundType soundType )
	{
		if ((int) soundType < hasPlayed.Length)
		{
			return hasPlayed [(int)soundType];
		}
		else
		{
			return false;
		}
	}

	public bool IsPlaying ( GameSoundType soundType )
	{
		return audio.clip.name.Equals (soundType.ToString ());
	}
	
	public void Play ( GameSoundType soundType )
	{
		// This stops the manager's own AudioSource even when the requested clip is not found.
		audio.Stop ();

		AudioClip audioClip = GetClip ( soundType.ToString () );

		if (audioClip != null)
		{
			audio.volume = 1.00f;
			hasPlayed [(int)soundType] = true;

			// Any enum name containing "atari" is routed to the shared atariSounds source at half
			// volume.
			if (soundType.ToString().Contains("atari"))
			{
				atariSounds.volume = 0.50f;
				atariSounds.clip = audioClip;
				atariSounds.Play ();
			}
			else if (soundType.Equals(GameSoundType.glass_shatter))
			{
				// The glass shatter object is destroyed when its clip ends.
				GameObject shatter = new GameObject( "shatterSound" );
				AudioSource shatterSound = shatter.AddComponent<AudioSource> ();
				shatterSound.audio.clip = audioClip;
				shatterSound.audio.Play ();
				// The object is destroyed after the clip's length in seconds.
				Destroy ( shatter, audioClip.length );
			}
			else
			{
				GameObject soundeffect = new GameObject ("soundeffect");
				SoundEffect sound = soundeffect.AddComponent<SoundEffect> ();
				sound.PlaySound (audioClip);
			}
		}
	}

	public void PlayDistantExplosion ()
	{
		// world_explosion plays 2.4 s after this call.
		Invoke ( "DistantExplosion", 2.40f );
	}

	private void DistantExplosion ()
	{
		Play (GameSoundType.world_explosion);
	}
	
	private void Awake ()
	{
		Instance = this;
		hasPlayed = new bool[System.Enum.GetValues(typeof(GameSoundType)).Length];

		atariSoundObject = new GameObject("Atari Sounds");
		atariSounds = atariSoundObject.AddComponent<AudioSource> ();
	}

	private AudioClip GetClip ( string name )
	{
		AudioClip audioClip = null;
		bool found = false;

		for (int i=0; i<audioClips.Length; i++)
		{
			if (audioClips[i] != null)
			{
				if (audioClips[i].name.Equals (name))
				{
					audioClip = audioClips[i];
					found = true;
					break;
				}
			}
		}
		
		// On a miss the error is logged and null is returned, which Play treats as "play nothing".
		if (!found)
		{
			Debug.LogError ( "Could not find clip " + name );
		}

		return audioClip;
	}
}
