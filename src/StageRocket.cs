/*
 * Explode reacts to the rocket's height. Below 50 it plays a distant explosion and spawns
 * particles. Below 6 it spawns either the final explosion, if IsShivaDestroyerOfWorlds was called,
 * or a shockwave that shakes the camera after 2.4 seconds. The rocket destroys itself on every
 * call, and its effects happen once.
 */
using UnityEngine;

public class StageRocket : MonoBehaviour
{
	public GameObject ExplosionParticles;
	public GameObject ShockwaveParticles;

	public GameObject FinalExplosion;
	
	private bool _hasExploded = false;
	private bool _isShiva = false;
	
	float scalar = 1.0f;
	
	public void IsShivaDestroyerOfWorlds() {
		_isShiva = true;
	}
	
	public void Explode() {
		if (!_hasExploded) {
			if (transform.position.y < 50) {
				if (ExplosionParticles != null) {
					GameSoundManager.Instance.PlayDistantExplosion();
					Instantiate( ExplosionParticles, transform.position, ExplosionParticles.transform.rotation);
				}
				
				if (transform.position.y < 6) {
					if (_isShiva) {
						Instantiate(this.FinalExplosion);	
					} else {
						if (ShockwaveParticles != null) {
							// The camera switches to free look only while the glass is not fully
							// broken; the shake is scheduled either way.
							if (!SmashGlass.Instance.hasBroken)
								CameraController.Instance.FreeLook();
							Instantiate( ShockwaveParticles, transform.position, ShockwaveParticles.transform.rotation);
							CameraController.Instance.CamShakeAfterDelay(2.4f);
						}
					}
				}
			}
			
			_hasExploded = true;
		}
		
		Destroy( this.gameObject );
	}
	
	void StandUp() {
		CameraController.Instance.FreeLook();
	}
	
	public void SetPosition(float x, float y) {
		transform.position = new Vector3(x * scalar, y * scalar, 150.0f);
	}
}
