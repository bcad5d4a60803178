/*
 * Grows its object's uniform scale linearly from 30 to 300 over 2.4 seconds of game time. It
 * starts a white screen fade shortly before the end, then moves SM_Primary to End and destroys
 * itself.
 */
using UnityEngine;

public class FinalExplosion : MonoBehaviour
{
	private float _beginScale = 30;
	private float _endScale = 300;
	private float _duration = 2.4f;
	private float _speed;
	private float _delta;
	private float _fadeTime = 1f;
	private float _timer;

	private bool _hasTriggeredFade = false;

	void Awake()
	{
		_delta = _endScale - _beginScale;
		_speed = _delta / _duration;
	}

	void Update()
	{
		_timer += AppManager.Instance.DeltaGameTime();

		this.transform.localScale = Vector3.one * (_beginScale + (_timer / _duration) * _delta);
		
		if (_timer >= _duration)
		{
			SM_Primary.Instance.GoToState(PrimaryState.End);
			Destroy(this.gameObject);
		} else if (!_hasTriggeredFade && _duration - _timer < _fadeTime + 0.1f) {
			ScreenFader.Instance.FadeOutToWhite(_fadeTime); 
			_hasTriggeredFade = true;
		}
	}
}
