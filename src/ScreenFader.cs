/*
 * Fades a full-screen quad in front of the main camera, using a white or a black material. A
 * fade-out raises alpha from 0 to 1 and leaves the quad shown. A fade-in lowers alpha from 1 to 0
 * and then hides the quad. The component stays enabled only while a fade runs, and IsFading
 * reports that.
 */
using UnityEngine;

public class ScreenFader : MonoBehaviour
{
	public static ScreenFader Instance;
	public Material WhiteFade;
	public Material BlackFade;
	private bool _fadingIn;
	private float _countdown;
	private float _timer;
	private float _duration;


	#region Properties

	public bool IsFading { get; private set; }

	#endregion


	#region Init

	private void Awake()
	{
		Instance = this;
		// Sizes the quad to the orthographic view: an orthographicSize of 5 on a 16:9 screen gives
		// 10 units high by about 17.8 wide.
		float height = (Camera.main.orthographicSize * 2);
		float width = height * Screen.width / Screen.height;
		transform.localScale = new Vector3(width, height, 1);
		renderer.enabled = false;
		enabled = false;
	}

	#endregion


	#region Methods

	public void FadeInFromBlack(float duration)
	{
		renderer.material = BlackFade;
		FadeIn(duration);
	}


	public void FadeInFromWhite(float duration)
	{
		renderer.material = WhiteFade;
		FadeIn(duration);
	}


	public void FadeOutToBlack(float duration)
	{
		renderer.material = BlackFade;
		FadeOut(duration);
	}


	public void FadeOutToWhite(float duration)
	{
		renderer.material = WhiteFade;
		FadeOut(duration);
	}

	#endregion


	private void FadeOut(float duration)
	{
		renderer.enabled = true;

		// A zero duration jumps straight to opaque.
		if (duration == 0)
		{
			renderer.material.color = new Color(1, 1, 1, 1);
			IsFading = false;
			enabled = false; // stop a fade-in that is still running
		}
		else
		{
			IsFading = true;
			renderer.material.color = new Color(1, 1, 1, 0);
			_duration = duration;
			_timer = 0;
			_fadingIn = false;
			enabled = true;
		}
	}


	private void FadeIn(float duration)
	{
		// A zero duration hides the quad at once.
		if (duration == 0)
		{
			renderer.enabled = false;
			IsFading = false;
		}
		else
		{
			IsFading = true;
			renderer.material.color = new Color(1, 1, 1, 1);
			_duration = duration;
			_countdown = _duration;
			_fadingIn = true;
			renderer.enabled = true;
			enabled = true;
		}
	}


	private void Update()
	{
		if (_fadingIn)
		{
			_countdown -= AppManager.Instance.DeltaGameTime();
			if (_countdown <= 0)
			{
				_countdown = 0;
				enabled = false; // turn off Update loop
				renderer.enabled = false;
				IsFading = false;
			}
			// Alpha is the remaining time over the duration: with a duration of 2 and 0.5 left,
			// alpha is 0.25.
			renderer.material.color = new Color(1, 1, 1, _countdown / _duration);
		}
		else
		{
			_timer += AppManager.Instance.DeltaGameTime();
			// The fade runs on game time, so it freezes while the game is paused.
			if (_timer >= _duration)
			{
				_timer = _duration;
				enabled = false; // turn off Update loop
				IsFading = false;
			}
			renderer.material.color = new Color(1, 1, 1, _timer / _duration);
		}
	}
}
