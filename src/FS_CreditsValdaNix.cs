/*
 * Hides the state's assets on entry and runs a cinematic between the cam_begin and cam_end markers
 * for a fifth of the intro clip. The markers are deactivated after being handed over.
 * _countdownToShowAssets is left at 0, so the assets show on the first Process frame. Pressing
 * Enter at any time calls SkipCredits.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Credit screen chained after the logos. It moves on to Garnono after a fifth of the intro clip.
/// </summary>
public class FS_CreditsValdaNix : FiniteState
{
	float _countdownToNextState;
	float _countdownToShowAssets;
	Grabber assets;

	public override void Enter ()
	{
		// The same value sets both the screen length and the cinematic duration. For a 45-second
		// clip that is 9 s.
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
				SM_Primary.Instance.GoToState ( PrimaryState.CreditsGarnono );
			}
		}

		yield return null;
	}

	public override void Exit ()
	{
		AssetManager.Instance.DestroyActiveAssetObject ();
	}
}
