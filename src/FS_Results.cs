/*
 * Shows the results in timed steps. Enter hides three texts, and each time _countdown expires,
 * stage advances by one. The count text appears at 2 s, the "before" text at 4 s and the fire text
 * at 6 s. The whole asset root is destroyed at 10 s, and the game goes to
 * PrimaryState.HappyHolidays at 11 s.
 */
using UnityEngine;
using System.Collections;

public class FS_Results : FiniteState
{
	 float _delay = 2.0f;
	 float _countdown = 2.0f;
	 int stage;
	 Grabber assets;

	public override void Enter ()
	{
		assets = AssetManager.Instance.GetAssetGrabberForCurrentState ();

		ScreenFader.Instance.FadeOutToWhite (0.00f);

		assets.Get ("txt_count").SetActive (false);
		assets.Get ("txt_before").SetActive (false);
		assets.Get ("txt_fire").SetActive (false);
	}

	public override IEnumerator Process ()
	{
		_countdown -= AppManager.Instance.DeltaGameTime ();

		if (_countdown <= 0)
		{
			stage ++;

			switch ( stage )
			{
				case 1:

					assets.Get ("txt_count").SetActive (true);
					GameObject txt_count = assets.Get ("txt_count");
					string txt = txt_count.GetComponent<TextMesh> ().text;
					// The placeholder "(NUMBER)" in the text is replaced with AppManager's
					// RocketsDestroyed count.
					txt_count.GetComponent<TextMesh> ().text = txt.Replace ("(NUMBER)", AppManager.Instance.RocketsDestroyed.ToString() );
					_countdown = _delay;

					break;

				case 2:

					assets.Get ("txt_before").SetActive (true);
					_countdown = _delay;

					break;

				case 3:

					assets.Get ("txt_fire").SetActive (true);
					_countdown = 4.0f;

					break;

				case 4:

					// This destroys the asset root directly instead of going through AssetManager.
					// After it, later steps must not call assets.Get.
					Destroy ( assets.gameObject );
					_countdown = 1.0f;

					break;

				case 5:

					SM_Primary.Instance.GoToState ( PrimaryState.HappyHolidays );
				
					break;

				default:
					
					Debug.LogWarning( "Stuck on stage " + stage );
					
					break;
			}

		}

		yield return null;
	}
	
	public override void Exit ()
	{
	}
}
