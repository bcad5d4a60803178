/*
 * Starts the big-bomb event: it switches the camera to the game view, stops the music, launches
 * one Shiva rocket and schedules EmergencyDisc for two seconds later. Process then lets the E key
 * open the record player, but only once.
 */
using UnityEngine;
using System.Collections;

public class FS_BigBomb : FiniteState
{
	bool _openedDisc;

	public override void Enter ()
	{
		CameraController.Instance.WatchGame ();
		MusicManager.Instance.Stop ();
		GameEnemyLauncher.Instance.LaunchRocket ( EnemyRocketType.Shiva );
		Invoke ("EmergencyDisc", 2.00f);
	}

	public override IEnumerator Process ()
	{
		if (Input.GetKeyDown (KeyCode.E) && _openedDisc == false)
		{
			_openedDisc = true;
			RecordPlayer.Instance.OpenAndPlay ();
		}

		yield return null;
	}

	public override void Exit ()
	{

	}

	void EmergencyDisc ()
	{
		ZoeManager.Instance.Play ( ZoeType.pa_emergency_disc );
		CameraController.Instance.FreeLook ();
	}
}
