/*
 * Keeps the assets hidden for their first two seconds, unlike the later credit screens, and fades
 * in from white over one second. Pressing Enter calls SkipCredits at any time. The marker cameras
 * are handed to CameraController first and then deactivated.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// First credit screen. It starts the intro music and a camera move lasting a fifth of the intro
/// clip, then hands over to the ValdaNix credits.
/// </summary>
public class FS_CreditsLogos : FiniteState
{
	float _countdownToNextState;
	Grabber assets;
	float _countdownToShowAssets = 2.0f;

	public override void Enter ()
	{
		_countdownToNextState = MusicManager.Instance.GetLengthOfClip (MusicType.title_intro) / 5.0f;

		assets = AssetManager.Instance.GetAssetGrabberForCurrentState ();
		assets.gameObject.SetActive (false);

		ScreenFader.Instance.FadeInFromWhite (1.0f);
		StartCinematic ();
		// This state starts the intro music, and it starts it after the cinematic begins. The four
		// following screens each also last a fifth of this clip, so the five screens together span
		// its whole length.
		MusicManager.Instance.Play (MusicType.title_intro);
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
				
				SM_Primary.Instance.GoToState ( PrimaryState.CreditsValdaNix );
			}
		}

		yield return null;
	}

	public override void Exit ()
	{
		AssetManager.Instance.DestroyActiveAssetObject ();
	}
}
