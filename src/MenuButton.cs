/*
 * Shows a reticule while the cursor highlights the button. Pressing the left button makes the
 * reticule blink for one second of game time, after which the named message is broadcast through
 * the SM_Primary object.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour
{
	public GameObject img_reticule;
	public string BroadcastOnClick;
	private bool _isFlickering;
	private float _flickerTimer;
	private float _flickerCountdown;
	private float _flickerDuration = 0.02f;


	private void Awake()
	{
		img_reticule.SetActive(false);
	}


	private void Update()
	{
		if (_isFlickering)
		{
			// flip flop reticule visibility on basis of time
			_flickerTimer -= AppManager.Instance.DeltaGameTime();
			if (_flickerTimer <= 0)
			{
				img_reticule.SetActive(!img_reticule.activeSelf);
				// At 0.02 seconds per flip, one second of blinking gives about 50 flips. The timer
				// starts at 0, so the first flip happens on the first frame.
				_flickerTimer = _flickerDuration;
			}

			_flickerCountdown -= AppManager.Instance.DeltaGameTime();
			if (_flickerCountdown <= 0)
			{
				_isFlickering = false;
				SM_Primary.Instance.gameObject.BroadcastMessage(BroadcastOnClick, SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (CursorManager.Instance.IsHighlighted(gameObject))
		{
			img_reticule.SetActive(true);

			// GetMouseButton is true for as long as the button is held. Clicks are ignored while
			// the reticule blinks.
			if (Input.GetMouseButton(0)) // click
			{
				_isFlickering = true;
				_flickerCountdown = 1;
			}
		}
		else
		{
			img_reticule.SetActive(false);
		}
	}
}
