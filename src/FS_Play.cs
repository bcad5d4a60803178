/*
 * Runs the enemy waves. Enter starts the looping game track, builds the stage tables and plays an
 * incoming voice line. Each wave schedules delayed Invoke calls that launch Falcon and Seagull
 * rockets. Nine scripted stages come first, followed by endless random waves.
 */
using UnityEngine;
using System.Collections;

public class FS_Play : FiniteState
{
	int stageCount = 9;
	int currentStageID = -1;
	/// <summary>
	/// Parallel per-stage tables indexed by currentStageID and filled by ConfigureStages: rocket
	/// counts, the seconds until the next wave, and the maximum random launch delay.
	/// </summary>
	int[] falconCount;
	int[] seagullCount;
	float[] nextStageCountdown;
	float[] launchVariable;
	/// <summary>
	/// The first wave goes out 3 s after entry.
	/// </summary>
	float countdownToNextStage = 3.00f;

	public override void Enter ()
	{
		MusicManager.Instance.Play ( MusicType.white_window_perc_1 );
		CameraController.Instance.WatchGame ();
		ConfigureStages ();
		ZoeManager.Instance.Play ( ZoeType.pa_incoming );
		CursorManager.Instance.UseMainCamera ();
	}

	public override IEnumerator Process ()
	{
		countdownToNextStage -= AppManager.Instance.DeltaGameTime ();

		// No wave is sent while GetActiveLauncherCount returns 0. The countdown keeps dropping
		// below zero in the meantime, so the next wave fires on the first frame a launcher is
		// active again.
		if (countdownToNextStage <= 0 && AppManager.Instance.GetActiveLauncherCount () > 0)
		{
			// currentStageID climbs from -1 to 8. Once it reaches 8, every later wave takes the
			// random branch.
			if (currentStageID < stageCount - 1)
			{
				currentStageID ++;

				if (currentStageID == 0)
				{
					TexManager.Instance.Play ( TexType.tex_falcon );
				}

				if (currentStageID == 2)
				{
					TexManager.Instance.Play ( TexType.tex_heavy );
				}

				if (currentStageID == 3)
				{
					TexManager.Instance.Play ( TexType.tex_low );
				}

				
				for (int i = 0; i < falconCount[ currentStageID ]; i ++)
				{
					// Each rocket gets its own random delay in [0, launchVariable]. For stage 4
					// that means 2 Falcons and 4 Seagulls spread over 0 to 3 s, with the next wave
					// 10 s later. A value of 0 launches them all with no delay.
					Invoke ( "LaunchFalcon", Random.Range (0.00f, launchVariable[ currentStageID ]) );
				}

				for (int i = 0; i < seagullCount[ currentStageID ]; i ++)
				{
					Invoke ( "LaunchSeagull", Random.Range (0.00f, launchVariable[ currentStageID ]) );
				}

				countdownToNextStage = nextStageCountdown[ currentStageID ];
			}
			else
			{
				// The integer Random.Range excludes its maximum. The wave gap is therefore 6 to 9
				// s, each rocket count is 2 to 7, and the launch spread is the gap minus 5, so 1
				// to 4 s. A gap of 7, for example, spreads launches over 0 to 2 s.
				countdownToNextStage = Random.Range (6, 10);

				int falconCount = Random.Range (2, 8);
				int seagullCount = Random.Range (2, 8);
				float launchVariable = countdownToNextStage - 5.0f;

				for (int i = 0; i < falconCount; i ++)
				{
					Invoke ( "LaunchFalcon", Random.Range (0.00f, launchVariable) );
				}

				for (int i = 0; i < seagullCount; i ++)
				{
					Invoke ( "LaunchSeagull", Random.Range (0.00f, launchVariable) );
				}
			}
		}
		
		yield return null;
	}
	
	public override void Exit ()
	{
	}

	void ConfigureStages ()
	{
		falconCount = new int[stageCount];
		seagullCount = new int[stageCount];
		nextStageCountdown = new float[stageCount];
		launchVariable = new float[stageCount];

		int index = 0;
		// Each row is one stage: Falcons, Seagulls, seconds until the next wave, and the maximum
		// launch delay. There must be exactly stageCount rows.
		falconCount[index] = 1;		seagullCount[index] = 0;	nextStageCountdown[index] = 6;	launchVariable[index] = 0.00f;
		index ++;
		falconCount[index] = 3;		seagullCount[index] = 0;	nextStageCountdown[index] = 10;	launchVariable[index] = 0.50f;
		index ++;
		falconCount[index] = 6;		seagullCount[index] = 0;	nextStageCountdown[index] = 15;	launchVariable[index] = 0.50f;
		index ++;
		falconCount[index] = 4;		seagullCount[index] = 2;	nextStageCountdown[index] = 8;	launchVariable[index] = 1.00f;
		index ++;
		falconCount[index] = 2;		seagullCount[index] = 4;	nextStageCountdown[index] = 10;	launchVariable[index] = 3.00f;
		index ++;
		falconCount[index] = 3;		seagullCount[index] = 3;	nextStageCountdown[index] = 10;	launchVariable[index] = 0.00f;
		index ++;
		falconCount[index] = 5;		seagullCount[index] = 3;	nextStageCountdown[index] = 10;	launchVariable[index] = 1.00f;
		index ++;
		falconCount[index] = 3;		seagullCount[index] = 6;	nextStageCountdown[index] = 12;	launchVariable[index] = 1.00f;
		index ++;
		falconCount[index] = 8;		seagullCount[index] = 1;	nextStageCountdown[index] = 15;	launchVariable[index] = 2.00f;
	}

	void LaunchFalcon ()
	{
		GameEnemyLauncher.Instance.LaunchRocket ( EnemyRocketType.Falcon );
	}

	void LaunchSeagull ()
	{
		GameEnemyLauncher.Instance.LaunchRocket ( EnemyRocketType.Seagull );
	}
}
