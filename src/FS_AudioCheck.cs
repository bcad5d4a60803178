/*
 * Runs the audio check screen shown before the credits. Enter fetches the screen's objects and
 * sets the description text, and each Process call then advances a small sub-state machine. In
 * Idle, hovering a button places the reticule on it. Clicking listen plays a button sound and a
 * voice line, then flickers the reticule and returns to Idle. Clicking proceed, or pressing Enter,
 * flickers the reticule and then switches to PrimaryState.CreditsLogos.
 */
using UnityEngine;
using System.Collections;

public class FS_AudioCheck : FiniteState
{
	/// <summary>
	/// Idle waits for input. Listen and Proceed each run one flicker of about a second, after which
	/// Listen returns to Idle and Proceed leaves the screen.
	/// </summary>
	enum SubState { Idle, Listen, Proceed }

	GameObject btn_listen;
	GameObject btn_proceed;
	GameObject img_reticule;
	TextMesh txt_desc;
	SubState _subState;
	Grabber assets;
	bool _isFlickering;
	float _flickerTimer;
	/// <summary>
	/// _flickerDuration is the number of seconds between reticule toggles. _flickerCountdown is the
	/// time left in the current flicker, and it must be reset to 1.0 before each flicker because
	/// ReticuleFlicker leaves it at or below zero.
	/// </summary>
	float _flickerDuration = 0.02f;
	float _flickerCountdown = 1.0f;

	public override void Enter ()
	{
		assets = AssetManager.Instance.GetAssetGrabber (PrimaryState.AudioCheck);

		btn_listen = assets.Get ("btn_listen");
		btn_proceed = assets.Get ("btn_proceed");
		img_reticule = assets.Get ("img_reticule");
		txt_desc = assets.Get ("txt_desc").GetComponent<TextMesh>();

		txt_desc.text = "ValdaNix relies on audio cues for maximum impact.\n\n" +
			"Please verify your speakers are at an acceptable volume.";

		img_reticule.SetActive (false);
	}

	public override IEnumerator Process ()
	{
		switch (_subState)
		{
			case SubState.Idle:

				if (CursorManager.Instance.IsHighlighted (btn_listen))
				{
					img_reticule.SetActive (true);
					// The reticule is placed at the hovered button, offset by Vector3.back (one
					// unit along negative z).
					img_reticule.transform.position = btn_listen.transform.position + Vector3.back;

					// GetMouseButtonDown is true only on the frame the button goes down, so a
					// held button fires only once.
					if (Input.GetMouseButtonDown (0))
					{
						GameSoundManager.Instance.Play(GameSoundType.button_menu);
						ZoeManager.Instance.Play ( ZoeType.pa_test_complete );
						_subState = SubState.Listen;
						_isFlickering = true;
						_flickerCountdown = 1.0f;
					}
				}
				else if (CursorManager.Instance.IsHighlighted (btn_proceed))
				{
					img_reticule.SetActive (true);
					img_reticule.transform.position = btn_proceed.transform.position + Vector3.back;

					if (Input.GetMouseButton (0))
					{
						GameSoundManager.Instance.Play( GameSoundType.button_menu);
						_subState = SubState.Proceed;
						_isFlickering = true;
						_flickerCountdown = 1.0f;
					}
				}
				else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
				{ 
					// Enter is only checked when neither button is hovered, so pressing it while
					// hovering a button does nothing. It moves the reticule to the proceed button
					// and starts the same exit as clicking proceed.
					img_reticule.SetActive(true);
					img_reticule.transform.position = btn_proceed.transform.position + Vector3.back;
					GameSoundManager.Instance.Play(GameSoundType.button_menu);
					_subState = SubState.Proceed;
					_isFlickering = true;
					_flickerCountdown = 1.0f;
				}
				else
				{
					img_reticule.SetActive (false);
				}

					break;

			case SubState.Listen:

				ReticuleFlicker ();

				if (_isFlickering == false)
				{
					_subState = SubState.Idle;
				}

				break;

			case SubState.Proceed:

				ReticuleFlicker ();

				if (_isFlickering == false)
				{
					SM_Primary.Instance.GoToState ( PrimaryState.CreditsLogos );
				}

				break;
		}

		yield return null;
	}

	public override void Exit ()
	{
		AssetManager.Instance.DestroyActiveAssetObject ();
	}

	void ReticuleFlicker ()
	{
		// _flickerTimer starts at 0, so the first call toggles the reticule at once. Later toggles
		// come at most once per frame and at most every 0.02 s of game time, which is up to 50
		// toggles in the one-second countdown.
		_flickerTimer -= AppManager.Instance.DeltaGameTime ();

		if (_flickerTimer <= 0.0f)
		{
			img_reticule.SetActive ( !img_reticule.activeSelf );
			_flickerTimer = _flickerDuration;
		}

		_flickerCountdown -= AppManager.Instance.DeltaGameTime ();

		if (_flickerCountdown <= 0)
		{
			_isFlickering = false;
		}
	}
}
