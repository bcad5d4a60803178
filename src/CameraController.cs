/*
 * Drives the scene camera in three modes: a timed move between two reference cameras, a seated
 * game view, and mouse-driven free look. Cinematic copies the start and end pose and field of
 * view, and Update then moves toward the end each frame using AppManager game time. FreeLook and
 * WatchGame jump between poses captured in Start, so Start must run before either is called. The
 * toggle key switches between the two views; SetFrozen blocks it only while in free look, and
 * nothing reacts to it during a cinematic. Other scripts reach the camera through the static
 * Instance set in Awake.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	public static CameraController Instance;
	
	bool _isCinematic = false;
	bool _isFreeLook = false;
	bool _isFrozen = false;
	
	/// <summary>
	/// Field of view that WatchGame restores; at 30 against free look's 60 it gives a narrower
	/// seated view.
	/// </summary>
	float _gameFOV = 30.0f;
	
	Quaternion _gameRotation;
	
	float _freeLookFOV = 60.0f;
	
	KeyCode _toggleFreeLook = KeyCode.Space;
	
	Vector3 _freeLookPosition;
	
	Vector3 _gameLookPosition;
	
	public enum RotationAxes { 
        MouseXAndY = 0, 
        MouseX = 1, 
        MouseY = 2 
    }


    public RotationAxes axes = RotationAxes.MouseXAndY;

    float sensitivityX = 4F;
    float sensitivityY = 4F;
 
    public float minimumX = -360F;
    public float maximumX = 360F;
 
    public float minimumY = -60F;
    public float maximumY = 60F;
    
    /// <summary>
    /// Accumulated pitch in degrees, clamped to minimumY..maximumY. It is not reset by FreeLook, so
    /// the first mouse frame of a later free look returns to the last pitch.
    /// </summary>
    float rotationY = 0F;
     
    public void Cinematic(Camera beginCam, Camera endCam, float duration) {
		// Zero is rejected because duration divides both the move speed and the interpolation
		// fraction.
		if (duration == 0)
		{
			Debug.LogError("Can't use Cinematic with duration zero");
			return;
		}
		
		_isCinematic = true;
		_isFreeLook = false;
		
		_beginPosition = beginCam.transform.position;
		_endPosition = endCam.transform.position;
		
		// A constant speed makes MoveTowards arrive when the timer reaches duration: 10 units over
		// 2 seconds gives 5 units per second.
		_cinematicMoveSpeed = Vector3.Distance(_beginPosition, _endPosition) / duration;
		
		transform.position = _beginPosition;
		
		_cinematicDuration = duration;
		_cinematicTimer = 0.0f;
		
		_beginRotation = beginCam.transform.rotation;
		_endRotation = endCam.transform.rotation;
		
		transform.rotation = _beginRotation;
		
		_beginFOV = beginCam.fieldOfView;
		_endFOV = endCam.fieldOfView;
		
		// The field of view is linear in t: from 30 to 60, t = 0.5 gives 30 + 30 * 0.5 = 45.
		_deltaFOV = _endFOV - _beginFOV;
	}
	
	public void FreeLook() {
		_isCinematic = false;
		_isFreeLook = true;

		transform.position = _freeLookPosition;
		transform.rotation = Quaternion.identity;
		camera.fieldOfView = _freeLookFOV;
		GameSoundManager.Instance.Play(GameSoundType.chair_stand);
	}
	
	public void SetFrozen(bool value) {
		_isFrozen = value;
	}
	
	public void CamShakeAfterDelay(float delay){
		// Invoke finds CamShake by its name string, so renaming that method silently stops the
		// shake.
		Invoke("CamShake", delay);
	}

	public void SetBlurEnabled(bool value) {
		gameObject.GetComponent<BlurEffect>().enabled = value;
	}

	public void WatchGame() {
		_isCinematic = false;
		_isFreeLook = false;
		transform.rotation = _gameRotation;
		transform.position = _gameLookPosition;
		camera.fieldOfView = _gameFOV;
		GameSoundManager.Instance.Play(GameSoundType.chair_sit);
	}

	// ==============================

	void Awake() {
		Instance = this;
		SetBlurEnabled(false);
	}

	void CamShake () {
		gameObject.GetComponent<CameraShake>().Shake();
		// Each shake also advances the glass one stage: the first Break call cracks it and the
		// second shatters it.
		SmashGlass.Instance.Break();
	}
	
	void Start() {
		// Game and free-look poses come from where the camera sits in the scene; free look starts
		// 0.3 units higher with no rotation.
		_gameRotation = transform.rotation;
		_gameLookPosition = transform.position;
		_freeLookPosition = transform.position + Vector3.up * 0.3f;
	}
	
	Vector3 _beginPosition;
	Vector3 _endPosition;
	
	float _beginFOV;
	float _endFOV;
	float _deltaFOV;
	
	float _cinematicMoveSpeed;
	
	float _cinematicDuration;
	float _cinematicTimer;
	
	Quaternion _beginRotation;
	Quaternion _endRotation;
	
    void Update(){	
		if (_isCinematic)
		{
			_cinematicTimer += AppManager.Instance.DeltaGameTime();
			// Clamping keeps t at most 1, so the rotation and field of view settle exactly on the
			// end values.
			if (_cinematicTimer > _cinematicDuration)
				_cinematicTimer = _cinematicDuration;
				
			float t = _cinematicTimer / _cinematicDuration;
			
			// Position moves at the fixed speed rather than by t, but with the speed from
			// Cinematic it still arrives at duration.
			transform.position = Vector3.MoveTowards(transform.position, _endPosition, _cinematicMoveSpeed * AppManager.Instance.DeltaGameTime());
			
			transform.rotation = Quaternion.Slerp(_beginRotation, _endRotation, t);
		
			camera.fieldOfView = _beginFOV + _deltaFOV * t;
		} else if (_isFreeLook && !_isFrozen) {
			// The key that entered free look also leaves it, and the mouse is not read on the
			// frame the key is pressed.
			if (Input.GetKeyDown(_toggleFreeLook)) {
					WatchGame();
			} else {
			
				if (axes == RotationAxes.MouseXAndY)
		        {
		            // Read the mouse input axes
		            float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
		            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
		            rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
		          
		            transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0); 
		        }
		        else if (axes == RotationAxes.MouseX)
		        {
		            transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
		        }
		        else
		        {
		            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
		            rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
		            transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
		        }
   			
	        }
    	}
    	else if (!_isFreeLook)
    	{
    		// In the game view the key enters free look even while frozen.
    		if (Input.GetKeyDown(_toggleFreeLook)) {
				FreeLook ();
			}
		}
    }
}
