/*
 * Spawns enemy rockets in pairs: a physics-driven game rocket and a stage bomb object.
 * SetStageRocket links the two so the rocket moves the bomb. Falcon and Seagull rockets draw a
 * random launch point from their own list, avoiding the point used last time. Shiva rockets use
 * fixed points and an enlarged bomb.
 */
using UnityEngine;

public class GameEnemyLauncher : MonoBehaviour
{
	public static GameEnemyLauncher Instance;
	public GameObject GameRocketObject;
	public GameObject StageBombObject;
	public GameObject[] FalconLaunchPoints;
	public GameObject[] SeagullLaunchPoints;
	/// <summary>
	/// The value -1 matches no index, so the first launch of each kind accepts any point.
	/// </summary>
	private int _prevFalconID = -1;
	private int _prevSeagullID = -1;


	private void Awake()
	{
		Instance = this;
	}


	public void LaunchRocket(EnemyRocketType rocketType)
	{
		int launchPointID = -1;

		switch (rocketType)
		{
			case EnemyRocketType.Falcon:

				launchPointID = _prevFalconID;
				// The index is rerolled until it differs from the previous one. For example, with
				// four points and 2 used last, Random.Range(0, 4) is drawn until it returns 0, 1
				// or 3.
				while (launchPointID == _prevFalconID && FalconLaunchPoints.Length > 1)
				{
					launchPointID = Random.Range(0, FalconLaunchPoints.Length);
				}

				GameObject falcon = (GameObject)Instantiate(GameRocketObject, FalconLaunchPoints[launchPointID].transform.position, GameRocketObject.transform.rotation);
				falcon.GetComponent<GameRocket>().LaunchModeFalcon();

				GameObject falconBomb = (GameObject)Instantiate(StageBombObject, FalconLaunchPoints[launchPointID].transform.position, StageBombObject.transform.rotation);
				falcon.GetComponent<GameRocket>().SetStageRocket(falconBomb);

				_prevFalconID = launchPointID;
				break;

			case EnemyRocketType.Seagull:

				launchPointID = _prevSeagullID;
				while (launchPointID == _prevSeagullID && SeagullLaunchPoints.Length > 1)
				{
					launchPointID = Random.Range(0, SeagullLaunchPoints.Length);
				}

				GameObject seagull = (GameObject)Instantiate(GameRocketObject, SeagullLaunchPoints[launchPointID].transform.position, GameRocketObject.transform.rotation);
				seagull.GetComponent<GameRocket>().LaunchModeSeagull();

				GameObject seagullBomb = (GameObject)Instantiate(StageBombObject, SeagullLaunchPoints[launchPointID].transform.position, StageBombObject.transform.rotation);
				seagull.GetComponent<GameRocket>().SetStageRocket(seagullBomb);

				_prevSeagullID = launchPointID;
				break;

			case EnemyRocketType.Shiva:

				// Shiva uses index 2 of both lists, so each list needs at least three points.
				GameObject shiva = (GameObject)Instantiate(GameRocketObject, FalconLaunchPoints[2].transform.position, GameRocketObject.transform.rotation);
				shiva.GetComponent<GameRocket>().LaunchModeShiva();

				GameObject shivaBomb = (GameObject)Instantiate(StageBombObject, SeagullLaunchPoints[2].transform.position, StageBombObject.transform.rotation);
				// Moves the bomb 30 units back along its local axis and triples its size, matching
				// the tripled Shiva rocket.
				shivaBomb.transform.Translate(Vector3.back * 30);
				shivaBomb.transform.localScale *= 3;
				shiva.GetComponent<GameRocket>().SetStageRocket(shivaBomb);
				// Calls IsShivaDestroyerOfWorlds on every component of the bomb and its children
				// that defines it.
				shivaBomb.BroadcastMessage("IsShivaDestroyerOfWorlds");
				break;
		}
	}
}
