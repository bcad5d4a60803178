/*
 * Spawns a randomly chosen smoke prefab at its own position every 1 to 2 seconds of game time and
 * parents it here. It destroys any spawned smoke that rises above a height of 100.
 */
using UnityEngine;
using System.Collections;

public class SmokeEmitter : MonoBehaviour
{
	public GameObject[] SmokeObjects;

	private float _minSmokeDelay = 1.0f;
	private float _maxSmokeDelay = 2.0f;
	private float _countdown;
	private ArrayList smokeObjects;

	void Awake()
	{
		smokeObjects = new ArrayList();
	}

	void Update()
	{
		_countdown -= AppManager.Instance.DeltaGameTime();
		
		if (_countdown <= 0) {
			// The integer Random.Range excludes its maximum, so any index from 0 to Length - 1 can
			// be picked.
			int smokeIndex = Random.Range( 0, SmokeObjects.Length ); 
			GameObject smokeObject = ((GameObject)(Instantiate( SmokeObjects[ smokeIndex ], transform.position, SmokeObjects[smokeIndex].transform.rotation) ) );
			smokeObjects.Add(smokeObject);
			smokeObject.transform.parent = transform;
			_countdown = Random.Range( _minSmokeDelay, _maxSmokeDelay );
		}

		// Walking backward lets RemoveAt drop entries without shifting ones not yet checked.
		for (int i = smokeObjects.Count - 1; i >= 0; i--) {
			if (((GameObject)smokeObjects[i]).transform.position.y > 100f) {
				GameObject smokeObj = (GameObject)smokeObjects[i];
				smokeObjects.RemoveAt(i);
				Destroy(smokeObj);
			}
		}
	}
}
