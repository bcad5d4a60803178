/*
 * Holds a static Instance set in Awake and two inspector-assigned Transforms. Its PlaySound
 * overloads take a sound enum or a clip with a volume, and return without doing anything.
 */
using UnityEngine;

public class MenuSoundManager : MonoBehaviour
{
	public static MenuSoundManager Instance;
	public Transform gameSoundTransform;
	public Transform worldSoundTransform;
	
	public void PlaySound ( GameSoundType soundType, float volume )
	{
		
	}

	public void PlaySound ( MenuSoundType soundType, float volume )
	{
		
	}

	public void PlaySound ( WorldSoundType soundType, float volume )
	{
		
	}
	
	private void Awake ()
	{
		Instance = this;
	}

	private void PlaySound ( AudioClip audioClip, float volume, Vector3 position )
	{
		
	}
}
