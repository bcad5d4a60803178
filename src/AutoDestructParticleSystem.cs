/*
 * Removes its own object once the particle system has stopped, or once it is no longer alive and
 * any attached audio has finished playing.
 */
using UnityEngine;

public class AutoDestructParticleSystem : MonoBehaviour
{
	private void LateUpdate()
	{
		if (particleSystem.IsAlive())
		{
			if (particleSystem.isStopped)
			{
				Destroy(gameObject);
			}
		}
		else if (audio)
		{
			if (!audio.isPlaying)
			{
				Destroy(gameObject);
			}
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
