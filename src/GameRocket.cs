/*
 * Drives one rocket in the game layer: either a defender fired by the player or an enemy in
 * Falcon, Seagull or Shiva mode. It keeps its paired StageRocket following its position and
 * heading. Defenders thrust along their up axis, lock onto the first enemy within 64 units and
 * turn toward it while it is above them. They explode shortly after an enemy comes within blast
 * radius. Enemies explode on reaching low height, and any rocket explodes on leaving the vertical
 * range. Exploding spawns a GameExplosion, explodes the paired stage rocket and removes the
 * trails.
 */
using UnityEngine;

public class GameRocket : MonoBehaviour
{
	private const float _dropTrailDelay = 0.3f;
	public GameObject GameExplosionObject;
	public GameObject RedRocketTrail;
	public GameObject WhiteRocketTrail;
	public GameObject GameReticuleObject;
	public GameObject StageBombObject;
	public GameObject StageRocketObject;
	private float _explosionCountdown = 0.2f;
	private bool _isAboutToExplode;
	private bool _isDefender;
	private bool _isShiva;
	private float _defenderAcquireTargetDistance = 64;
	private float _defenderExplosionDistance;
	private float _dropTrailCountdown;
	private float _maxHeight = 500;
	private GameObject _gameReticule;
	private GameObject _trailContainer;
	private StageRocket _stageRocket;
	private Transform _targetTransform;


	public void Hit()
	{
		Explode();
	}


	public void LaunchModeDefender()
	{
		GameSoundManager.Instance.Play(GameSoundType.atari_launch);
		_isDefender = true;
		// 2.4 seconds after launch, one of two missile sounds plays, chosen by
		// SmashGlass.Instance.hasBroken at that moment.
		Invoke("PlayRocketSound", 2.4f);
	}


	private void PlayRocketSound()
	{
		if (SmashGlass.Instance.hasBroken)
			GameSoundManager.Instance.Play(GameSoundType.missile_full);
		else
			GameSoundManager.Instance.Play(GameSoundType.missile_muted);
	}


	public void LaunchModeFalcon()
	{
		GameSoundManager.Instance.Play(GameSoundType.atari_appear);
		name = "Game Rocket - Falcon";
		tag = "Enemy";
		rigidbody.AddForce(Vector3.down * 15, ForceMode.Impulse);

		// Integer Random.Range excludes its upper bound, so dir runs from -5 to 4. At x of -60 or
		// less it runs from 0 to 4, and at x of 60 or more from -5 to -1, which pushes rockets
		// near the edges back toward the middle.
		int dir = Random.Range(-5, 5);
		if (transform.position.x <= -60)
		{
			dir = Random.Range(0, 5);
		}
		else if (transform.position.x >= 60)
		{
			dir = Random.Range(-5, 0);
		}
		rigidbody.AddForce(Vector3.right * dir, ForceMode.Impulse);
	}


	public void LaunchModeSeagull()
	{
		GameSoundManager.Instance.Play(GameSoundType.atari_appear);
		name = "Game Rocket - Seagull";
		tag = "Enemy";
		rigidbody.AddForce(Vector3.down * 2, ForceMode.Impulse);
		// Seagulls fall under gravity and are pushed toward x = 0: from the right side with a
		// force of -30 to -11, otherwise with 10 to 29.
		rigidbody.useGravity = true;

		if (transform.position.x > 0)
		{
			int dir = Random.Range(-30, -10);
			rigidbody.AddForce(Vector3.right * dir, ForceMode.Impulse);
		}
		else
		{
			int dir = Random.Range(10, 30);
			rigidbody.AddForce(Vector3.right * dir, ForceMode.Impulse);
		}
	}


	public void LaunchModeShiva()
	{
		GameSoundManager.Instance.Play(GameSoundType.atari_appear);
		name = "Game Rocket - Shiva";
		tag = "Enemy";
		rigidbody.AddForce(Vector3.down * 10, ForceMode.Impulse);
		transform.localScale *= 3;
	}


	public void SetStageRocket(GameObject rocket)
	{
		_stageRocket = rocket.GetComponent<StageRocket>();
	}


	public void ShowReticule()
	{
		if (_gameReticule == null)
		{
			GameSoundManager.Instance.Play(GameSoundType.atari_lock);
			// The reticule is placed one unit forward of the rocket and parented to it so it moves
			// along. The null check stops repeated ShowReticule messages from adding more
			// reticules.
			_gameReticule = (GameObject)Instantiate(GameReticuleObject, transform.position + Vector3.forward, GameReticuleObject.transform.rotation);
			_gameReticule.transform.parent = transform;
		}
	}


	private void Awake()
	{
		// Half the explosion prefab's x scale is its blast radius, and it is also how close an
		// enemy must come to set off a defender.
		_defenderExplosionDistance = GameExplosionObject.transform.localScale.x * 0.5f;
		// Trails go into this separate unparented object, so they stay where they were dropped
		// while the rocket moves on, and Explode destroys them together.
		_trailContainer = new GameObject("Trail Container");
	}


	private void Explode()
	{
		// No longer an enemy, so another explosion in this frame neither hits nor scores it again.
		tag = "Untagged";
		Instantiate(GameExplosionObject, transform.position, GameExplosionObject.transform.rotation);

		if (_stageRocket)
		{
			_stageRocket.Explode();
		}

		Destroy(_trailContainer);
		Destroy(gameObject);
	}


	private void FixedUpdate()
	{
		if (_targetTransform != null)
		{
			// Rotates one degree per physics step about z toward the target's side, and only while
			// the target is higher than this rocket.
			if (_targetTransform.position.y > transform.position.y)
			{
				if (_targetTransform.position.x < transform.position.x)
				{
					transform.Rotate(Vector3.forward * 1);
				}
				else
				{
					transform.Rotate(Vector3.forward * -1);
				}
			}
		}

		if (_isDefender)
		{
			// Thrust follows the rocket's current up axis, so the turning above also steers it.
			rigidbody.AddForce(transform.up * 14);
		}
	}


	private void Update()
	{
		if (_stageRocket)
		{
			if (_isDefender)
			{
				_stageRocket.SetPosition(transform.position.x, transform.position.y);
			}
			else
			{
				// Enemy rockets keep their stage rocket 6 units below them.
				_stageRocket.SetPosition(transform.position.x, transform.position.y - 6);
			}
			// Points the stage rocket along this rocket's velocity.
			_stageRocket.transform.LookAt(_stageRocket.transform.position + rigidbody.velocity);
		}

		ProcessTrails();

		if (_isDefender)
		{
			if (_isAboutToExplode)
			{
				_explosionCountdown -= AppManager.Instance.DeltaGameTime();
				if (_explosionCountdown <= 0)
				{
					Explode();
				}
			}
			else
			{
				// The list is scanned from its end. The first enemy found within range becomes the
				// target and is told to show its reticule.
				GameObject[] list = GameObject.FindGameObjectsWithTag("Enemy");
				for (int ii = list.Length - 1; ii >= 0; --ii)
				{
					if (_targetTransform == null)
					{
						if (Vector3.Distance(transform.position, list[ii].transform.position) <= _defenderAcquireTargetDistance)
						{
							_targetTransform = list[ii].transform;
							list[ii].BroadcastMessage("ShowReticule", SendMessageOptions.DontRequireReceiver);
						}
					}

					if (Vector3.Distance(transform.position, list[ii].transform.position) <= _defenderExplosionDistance)
					{
						// Once this is set the scan stops, and the rocket explodes after 0.2
						// seconds of game time.
						_isAboutToExplode = true;
					}
				}
			}
		}
		else
		{
			// Enemies explode at a height of 6 or below, where their blast can hit launchers.
			if (transform.position.y <= 6)
			{
				Explode();
			}
		}

		// Every rocket, defender or enemy, explodes below -10 or above 500.
		if (transform.position.y < -10 || transform.position.y > _maxHeight)
		{
			Explode();
		}
	}


	private void ProcessTrails()
	{
		// Drops one trail every 0.3 seconds of game time. The countdown starts at 0, so the first
		// trail appears on the first frame.
		_dropTrailCountdown -= AppManager.Instance.DeltaGameTime();
		if (_dropTrailCountdown <= 0)
		{
			_dropTrailCountdown = _dropTrailDelay;

			if (_isDefender)
			{
				GameObject trail = (GameObject)Instantiate(WhiteRocketTrail, transform.position, WhiteRocketTrail.transform.rotation);
				trail.transform.parent = _trailContainer.transform;
			}
			else
			{
				GameObject trail = (GameObject)Instantiate(RedRocketTrail, transform.position, RedRocketTrail.transform.rotation);
				trail.transform.parent = _trailContainer.transform;
			}
		}
	}
}
