/*
 * Hides the state's assets at Enter, then drives a cinematic camera move from cam_begin to cam_end
 * over the screen's full duration. _countdownToShowAssets defaults to 0, so the assets reappear on
 * the first Process frame. Pressing Enter hands control to SkipCredits instead of advancing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Credit screen chained after ValdaNix. It moves on to Evtator after a fifth of the intro clip.
/// </summary>
public class FS_CreditsGarnono : FiniteState
{
	float _countdownToNextState;
	float _countdownToShowAssets;
	Grabber assets;

	public override void Enter ()
	{
		// A fifth of the clip length, e.g. 40 s gives 8 s. If the clip is missing, GetLengthOfClip
		// returns 0 and the screen moves on at once.
		_countdownToNextState = MusicManager.Instance.GetLengthOfClip (MusicType.title_intro) / 5.0f;

		assets = AssetManager.Instance.GetAssetGrabberForCurrentState ();
		assets.gameObject.SetActive (false);

		StartCinematic ();
	}

	void StartCinematic ()
	{
		Camera cam_begin = assets.Get ("cam_begin").camera;
		Camera cam_end = assets.Get ("cam_end").camera;

		CameraController.Instance.Cinematic (cam_begin, cam_end, _countdownToNextState);

		cam_begin.gameObject.SetActive (false);
		cam_end.gameObject.SetActive (false);
	}

	public override IEnumerator Process ()
	{
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			AppManager.Instance.SkipCredits ();
		}
		else
		{
			_countdownToShowAssets -= AppManager.Instance.DeltaGameTime ();

			if (_countdownToShowAssets <= 0)
			{
				assets.gameObject.SetActive (true);
			}
			
			_countdownToNextState -= AppManager.Instance.DeltaGameTime ();

			if (_countdownToNextState <= 0)
			{
				SM_Primary.Instance.GoToState ( PrimaryState.CreditsEvtator );
			}
		}

		yield return null;
	}

	public override void Exit ()
	{
		AssetManager.Instance.DestroyActiveAssetObject ();
	}
}
