/*
 * Fires a defender rocket paired with a stage rocket from its StageRocketLauncher, then stays
 * unready for 4 seconds of game time. When hit, it hides itself and passes the loss on to its
 * button and its stage launcher.
 */
using UnityEngine;

public class GameRocketLauncher : MonoBehaviour
{
	public GameObject GameRocketObject;
	public StageRocketLauncher stageRocketLauncher;
	public LaunchRocketButton launchRocketButton;
	private const float _rechargeDuration = 4;
	private float _countdown;
	private LauncherState _state;


	public void Hit()
	{
		renderer.enabled = false;
		launchRocketButton.LauncherDestroyed();
		stageRocketLauncher.Break();
	}


	public bool IsReady()
	{
		return _state == LauncherState.Ready;
	}


	/// <summary>
	/// Launch does not check IsReady itself.
	/// </summary>
	public void Launch()
	{
		GameObject rocket = (GameObject)Instantiate(GameRocketObject, transform.position, GameRocketObject.transform.rotation);
		GameObject stageRocket = stageRocketLauncher.LaunchRocket();
		rocket.GetComponent<GameRocket>().SetStageRocket(stageRocket);
		rocket.GetComponent<GameRocket>().LaunchModeDefender();
		_state = LauncherState.Recharging;
		// The recharge counts game time, so it pauses along with the game.
		_countdown = _rechargeDuration;
	}


	private void Update()
	{
		if (_state == LauncherState.Recharging)
		{
			_countdown -= AppManager.Instance.DeltaGameTime();
			if (_countdown <= 0)
			{
				_state = LauncherState.Ready;
			}
		}
	}
}
