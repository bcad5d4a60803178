/*
 * Plays an explosion sound, then on its first frame hits every Enemy- and Launcher-tagged object
 * within half its x scale, counting each enemy hit as a destroyed rocket. Afterwards it shrinks by
 * 30% every 0.4 seconds of game time and removes itself on the fourth shrink.
 */
using UnityEngine;

public class GameExplosion : MonoBehaviour
{
	private const float _shrinkDelay = 0.4f;
	private float _countdown;
	private float _destroyDistance;
	private int _timesShrunk;


	private void Awake()
	{
		GameSoundManager.Instance.Play(GameSoundType.atari_explode);
		_countdown = _shrinkDelay;
		// The blast radius comes from the starting scale, taken before any shrinking: a scale of
		// 20 gives a radius of 10.
		_destroyDistance = transform.localScale.x * 0.5f;
	}


	private void Start()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

		for (int ii = enemies.Length - 1; ii >= 0; --ii)
		{
			if (Vector3.Distance(transform.position, enemies[ii].transform.position) <= _destroyDistance)
			{
				AppManager.Instance.RocketsDestroyed++;
				enemies[ii].BroadcastMessage("Hit", SendMessageOptions.DontRequireReceiver);
			}
		}

		GameObject[] launchers = GameObject.FindGameObjectsWithTag("Launcher");

		for (int ii = launchers.Length - 1; ii >= 0; --ii)
		{
			if (Vector3.Distance(transform.position, launchers[ii].transform.position) <= _destroyDistance)
			{
				launchers[ii].BroadcastMessage("Hit", SendMessageOptions.DontRequireReceiver);
			}
		}
	}


	private void Update()
	{
		_countdown -= AppManager.Instance.DeltaGameTime();
		if (_countdown <= 0)
		{
			transform.localScale *= 0.7f;
			_timesShrunk++;

			// After four shrinks the scale would be 0.7^4, about 0.24 of the original, reached
			// after roughly 1.6 seconds of game time.
			if (_timesShrunk >= 4)
			{
				Destroy(gameObject);
			}
			else
			{
				_countdown = _shrinkDelay;
			}
		}
	}
}
