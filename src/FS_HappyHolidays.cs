/*
 * Final screen. Enter hides the retry, exit and rate buttons and moves the cursor to the UI
 * camera. After two seconds of game time, Process shows the buttons once. BtnRetry reloads the
 * current level, BtnExit quits the application, and BtnRate opens an external web page.
 */
using UnityEngine;
using System.Collections;

public class FS_HappyHolidays : FiniteState
{
	bool _buttonsVisible;
	Grabber assets;
	float _countdownToShowButtons = 2.0f;

	public override void Enter ()
	{
		assets = AssetManager.Instance.GetAssetGrabberForCurrentState ();

		assets.Get ("btn_retry").SetActive (false);
		assets.Get ("btn_exit").SetActive (false);
		assets.Get ("btn_rate").SetActive (false);

		CursorManager.Instance.UseUICamera ();
	}

	public override IEnumerator Process ()
	{
		// _buttonsVisible stops the countdown once the buttons are shown, so they are activated
		// only once.
		if (!_buttonsVisible) {
			_countdownToShowButtons -= AppManager.Instance.DeltaGameTime ();
			
			if (_countdownToShowButtons <= 0) {
				assets.Get ("btn_retry").SetActive (true);
				assets.Get ("btn_exit").SetActive (true);
				assets.Get ("btn_rate").SetActive (true);
				_buttonsVisible = true;
			}
		}
		yield return null;
	}
	
	public override void Exit ()
	{
	}

	public void BtnRetry ()
	{
		Application.LoadLevel ( Application.loadedLevelName );
	}
	
	public void BtnExit ()
	{
		Application.Quit ();
	}
	
	public void BtnRate ()
	{
		Application.OpenURL ( "http://ludumdare.com/compo/ludum-dare-31/?action=preview&uid=10001" );
	}
}
