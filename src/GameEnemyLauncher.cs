using UnityEngine;

/// <summary>
/// Spawns enemy rockets, each paired with a stage bomb that mirrors it, at a launch point chosen
/// per rocket type.
/// </summary>
public class GameEnemyLauncher : MonoBehaviour
{
	public static GameEnemyLauncher Instance;
	public GameObject GameRocketObject;
	public GameObject StageBombObject;
	public GameObject[] FalconLaunchPoints;
	public GameObject[] SeagullLaunchPoints;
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

				// Seeding with the previous ID forces at least one roll, so the same point is not
				// used twice in a row; with a single point the loop is skipped and index -1 would
				// be used on the first launch.
				launchPointID = _prevFalconID;
				while (launchPointID == _prevFalconID && FalconLaunchPoints.Length > 1)
				{
					launchPointID = Random.Range(0, FalconLaunchPoints.Length);
				}

				GameObject go1 = (GameObject)Instantiate(GameRocketObject, FalconLaunchPoints[launchPointID].transform.position, GameRocketObject.transform.rotation);
				go1.GetComponent<GameRocket>().LaunchModeFalcon();

				GameObject go1s = (GameObject)Instantiate(StageBombObject, FalconLaunchPoints[launchPointID].transform.position, StageBombObject.transform.rotation);
				go1.GetComponent<GameRocket>().SetStageRocket(go1s);

				_prevFalconID = launchPointID;
				break;

			case EnemyRocketType.Seagull:

				launchPointID = _prevSeagullID;
				while (launchPointID == _prevSeagullID && SeagullLaunchPoints.Length > 1)
				{
					launchPointID = Random.Range(0, SeagullLaunchPoints.Length);
				}

				GameObject go2 = (GameObject)Instantiate(GameRocketObject, SeagullLaunchPoints[launchPointID].transform.position, GameRocketObject.transform.rotation);
				go2.GetComponent<GameRocket>().LaunchModeSeagull();

				GameObject go2s = (GameObject)Instantiate(StageBombObject, SeagullLaunchPoints[launchPointID].transform.position, StageBombObject.transform.rotation);
				go2.GetComponent<GameRocket>().SetStageRocket(go2s);

				_prevSeagullID = launchPointID;
				break;

			case EnemyRocketType.Shiva:

				// Shiva always uses index 2 of both arrays, so each array needs at least three
				// points.
				GameObject goS1 = (GameObject)Instantiate(GameRocketObject, FalconLaunchPoints[2].transform.position, GameRocketObject.transform.rotation);
				goS1.GetComponent<GameRocket>().LaunchModeShiva();

				GameObject goS2 = (GameObject)Instantiate(StageBombObject, SeagullLaunchPoints[2].transform.position, StageBombObject.transform.rotation);
				// Pushed back 30 units and tripled in scale, matching the tripled Shiva rocket.
				goS2.transform.Translate(Vector3.back * 30);
				goS2.transform.localScale *= 3;
				goS1.GetComponent<GameRocket>().SetStageRocket(goS2);
				goS2.BroadcastMessage("IsShivaDestroyerOfWorlds");
				break;
		}
	}
}
