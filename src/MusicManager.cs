/*
 * Plays music on the AudioSource of its own object, finding each MusicType by matching its enum
 * name to a clip name in musicAudioClips. Credit screens use GetLengthOfClip to size their timers.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	public static MusicManager Instance;
	public AudioClip[] musicAudioClips;
	
	public float GetLengthOfClip ( MusicType musicType )
	{
		AudioClip audioClip = GetClip ( musicType.ToString () );

		if (audioClip != null)
		{
			return audioClip.length;
		}
		else
		{
			// A missing clip yields 0, which makes any timer derived from it expire on its first
			// tick.
			return 0.00f;
		}
	}
	
	public void Play ( MusicType musicType )
	{
		audio.Stop ();

		AudioClip audioClip = GetClip ( musicType.ToString () );
		
		if (audioClip != null)
		{
			audio.clip = audioClip;
			audio.Play ();
			
			// Only this track sets half volume and looping. Other tracks keep whatever volume and
			// loop the shared source last had.
			if (musicType.Equals(MusicType.white_window_perc_1))
			{
				audio.volume = 0.50f;
				audio.loop = true;
			}
		}
	}

	public void Stop ()
	{
		audio.Stop ();
	}
	
	private void Awake ()
	{
		Instance = this;
	}
	
	private AudioClip GetClip ( string name )
	{
		AudioClip audioClip = null;
		bool found = false;
		
		for (int i=0; i<musicAudioClips.Length; i++)
		{
			if (musicAudioClips[i].name.Equals (name))
			{
				audioClip = musicAudioClips[i];
				found = true;
				break;
			}
		}
		
		if (!found)
		{
			Debug.LogError ( "Could not find music clip " + name );
		}
		
		return audioClip;
	}
}
