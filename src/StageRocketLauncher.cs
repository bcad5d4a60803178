/*
 * Spawns copies of the rocket prefab at this launcher's position. Break spawns the broken-launcher
 * particles only once, because the stored reference blocks repeats until those particles are
 * destroyed.
 */
using UnityEngine;

public class StageRocketLauncher : MonoBehaviour
{
	public GameObject StageRocketObject;
	public GameObject BrokenLauncherParticles;

	private GameObject _particles;

	public void Break() {
		if (_particles == null) {
			_particles = ((GameObject)(Instantiate( BrokenLauncherParticles, transform.position, BrokenLauncherParticles.transform.rotation) ) );
		}
	}

	public GameObject LaunchRocket() {
		return (GameObject)(Instantiate(StageRocketObject, transform.position, StageRocketObject.transform.rotation));
	}
}
