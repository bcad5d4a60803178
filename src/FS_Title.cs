/*
 * Title screen. Enter shows the menu music and cursor, and pressing Enter or clicking btn_engage
 * calls Engage. Engage starts a one-second reticule flicker. When the flicker ends, the screen's
 * assets are destroyed, and half a second later the game moves to PrimaryState.AudioCheck.
 */
using UnityEngine;
using System.Collections;

public class FS_Title : FiniteState
{
	bool _isFlickering;
	bool _advancingToNextState;
	float _flickerTimer;
	float _flickerDuration = 0.02f;
	float _flickerCountdown = 1.0f;
	float _changeStateCountdown = 0.50f;
	GameObject img_reticule;
	GameObject btn_engage;
	Grabber assets;

	public override void Enter ()
	{
		assets = AssetManager.Instance.GetAssetGrabberForCurrentState ();

		img_reticule = assets.Get ("img_reticule");
		btn_engage = assets.Get ("btn_engage");

		ScreenFader.Instance.FadeOutToWhite (0.00f);
		img_reticule.SetActive (false);
		CursorManager.Instance.UseUICamera ();

		MusicManager.Instance.Play ( MusicType.Menu_percussion_1 );
	}

	public override IEnumerator Process ()
	{
		// These branches are checked in order, so input is ignored once a flicker or the advance
		// has begun. The advancing branch comes first, so img_reticule and btn_engage, which are
		// destroyed by then, are not touched again.
		if (_advancingToNextState)
		{
			_changeStateCountdown -= AppManager.Instance.DeltaGameTime ();
			
			if (_changeStateCountdown <= 0)
			{
				SM_Primary.Instance.GoToState ( PrimaryState.AudioCheck );
			}
		}

		else if (_isFlickering)
		{
			_flickerTimer -= AppManager.Instance.DeltaGameTime ();

			// _flickerTimer starts at 0, so the first frame toggles the reticule. After that it
			// toggles at most every 0.02 s.
			if (_flickerTimer <= 0)
			{
				img_reticule.SetActive ( !img_reticule.activeSelf );
				_flickerTimer = _flickerDuration;
			}

			_flickerCountdown -= AppManager.Instance.DeltaGameTime ();

			if (_flickerCountdown <= 0)
			{
				// The assets are removed before leaving, so the screen is empty for the 0.5 s
				// _changeStateCountdown.
				AssetManager.Instance.DestroyActiveAssetObject ();
				_isFlickering = false;
				_advancingToNextState = true;
			}
		}
		else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			Engage ();
		}
		else if (CursorManager.Instance.IsHighlighted (btn_engage))
		{
			img_reticule.SetActive (true);
			
			if (Input.GetMouseButtonDown (0))
			{
				Engage ();
			}
		}
		else
		{
			img_reticule.SetActive (false);
		}

		yield return null;
	}

	private void Engage ()
	{
		img_reticule.SetActive (true);
		GameSoundManager.Instance.Play ( GameSoundType.button_menu );
		_isFlickering = true;
	}

	public override void Exit ()
	{
		AssetManager.Instance.DestroyActiveAssetObject ();
	}
}
