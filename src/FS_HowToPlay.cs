/*
 * Instructions screen. Enter switches the camera to free look, enables blur and freezes the
 * camera. While btn_roger is hovered the reticule is shown, and a click on it goes to
 * PrimaryState.Play. Exit destroys the screen's assets and turns blur and freeze back off.
 */
using UnityEngine;
using System.Collections;

public class FS_HowToPlay : FiniteState
{
	Grabber assets;
	bool _menuOpen;
	GameObject btn_roger;
	GameObject img_reticule;

	public override void Enter ()
	{
		CameraController.Instance.FreeLook ();
		CameraController.Instance.SetBlurEnabled ( true );

		assets = AssetManager.Instance.GetAssetGrabberForCurrentState ();

		btn_roger = assets.Get ("btn_roger");
		img_reticule = assets.Get ("img_reticule");

		_menuOpen = true;

		CameraController.Instance.SetFrozen (true);
	}


	public override IEnumerator Process ()
	{

		if (CursorManager.Instance.IsHighlighted (btn_roger))
		{
			img_reticule.SetActive (true);
			
			if (Input.GetMouseButtonDown (0))
			{
				SM_Primary.Instance.GoToState ( PrimaryState.Play );
			}
		}
		else
		{
			img_reticule.SetActive (false);
		}

		yield return null;
	}
	
	public override void Exit ()
	{
		AssetManager.Instance.DestroyActiveAssetObject ();

		CameraController.Instance.SetBlurEnabled ( false );
		CameraController.Instance.SetFrozen (false);

	}
}
