/*
 * Lets the player click the record player during the BigBomb state. The lid then swings 90 degrees
 * at 50 degrees per second of game time, after which the audio starts and the record spins at 100
 * degrees per second.
 */
using UnityEngine;

public class RecordPlayer : MonoBehaviour {
	public static RecordPlayer Instance;
	public GameObject playerBase;
	public GameObject lid;
	public GameObject record;

	private bool _isOpening = false;
	private bool _isPlaying = false;

	private float _angleRemaining = 90.0f;
	private float _openSpeed = 50.0f;

	public void OpenAndPlay() {
		_isOpening = true;
	}

	void Awake () {
		Instance = this;
	}

	void Update () {
		if (_isOpening) {
			lid.transform.Rotate(transform.forward * -1.0f * _openSpeed * AppManager.Instance.DeltaGameTime());
			_angleRemaining -= _openSpeed * AppManager.Instance.DeltaGameTime();
			// The swept angle is counted down instead of read from the lid, so the last frame can
			// turn the lid past 90 degrees by up to one frame's step.
			if (_angleRemaining <= 0) {
				_isOpening = false;
				_isPlaying = true;
				audio.Play();
			}
		} else if (_isPlaying) {
			record.transform.Rotate(Vector3.up * 100.0f * AppManager.Instance.DeltaGameTime());
		} else {
			if (SM_Primary.Instance.state.Equals(PrimaryState.BigBomb) &&
			    CursorManager.Instance.IsHighlighted(playerBase) &&
			    Input.GetMouseButtonDown( 0 )) {
				OpenAndPlay();
			}
		}
	}
}
