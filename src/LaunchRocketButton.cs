/*
 * Runs one launch button tied to a GameRocketLauncher. While SM_Primary is in Play, pressing the
 * button's key, or clicking it while highlighted, fires the launcher and sinks the button into a
 * recharge look until the launcher reports ready. LauncherDestroyed switches the button for good
 * to a broken look and asks AppManager to disable its launcher ID. Start derives the ID and label
 * from the key, and Awake works out the pressed position.
 */
using UnityEngine;

public enum LauncherState { Ready, Recharging, Broken }

public class LaunchRocketButton : MonoBehaviour {
	public KeyCode launchKey;
	public Material readyMaterial;
	public Color  readyColor;
	public Material rechargeMaterial;
	public Color  rechargeColor;
	public Material brokenMaterial;
	public Color brokenColor;
	public GameObject WorldRocketLauncher;
	public Light light;
	public TextMesh textMesh;
	public GameRocketLauncher rocketLauncher;
	
	private bool _destroyed = false;
	private int launcherID;
	private Vector3 _upPosition;
	private Vector3 _downPosition;
	private LauncherState _buttonState;
	
	public void LauncherDestroyed() {
		// The flag makes repeated calls tell AppManager to disable the launcher only once.
		if (!_destroyed) {
			renderer.material = brokenMaterial;
			light.color = brokenColor;
			_buttonState = LauncherState.Broken;
			AppManager.Instance.DisableLauncher(launcherID);
			_destroyed = true;
		}
	}
	
	void Awake () {
		_upPosition = transform.position;
		// The pressed position is 0.05 units along forward; the button jumps between the two
		// positions with no animation.
		_downPosition = transform.position + transform.forward * 0.05f;
	}
	
	void Start () {
		light.color = readyColor;
		renderer.material = readyMaterial;
		
		// Only keys 1 to 5 set an ID and label; any other key leaves launcherID at 0 and the text
		// unchanged.
		switch (launchKey) {
		case KeyCode.Alpha1:
			launcherID = 1;
			textMesh.text = "1";
			break;
		case KeyCode.Alpha2:
			launcherID = 2;
			textMesh.text = "2";
			break;
		case KeyCode.Alpha3:
			launcherID = 3;
			textMesh.text = "3";
			break;
		case KeyCode.Alpha4:
			launcherID = 4;
			textMesh.text = "4";
			break;
		case KeyCode.Alpha5:
			launcherID = 5;
			textMesh.text = "5";
			break;
		}
	}
	
	void Update () {
		if (SM_Primary.Instance.state == PrimaryState.Play) {
			// Broken has no case, so a destroyed button ignores input and never returns to Ready.
			switch (_buttonState) {
			case LauncherState.Ready:
				if (Input.GetKeyDown(launchKey)) {
					Push();
				}
				//interactive
				else if (CursorManager.Instance.IsHighlighted(gameObject) && Input.GetMouseButtonDown(0)) {
					Push ();
				}
				break;
			case LauncherState.Recharging:
				// Polled every frame; the button pops back up as soon as the launcher reports
				// ready.
				if (rocketLauncher.IsReady()) {
					light.color = readyColor;
					renderer.material = readyMaterial;
					_buttonState = LauncherState.Ready;
					transform.position = _upPosition;
					GameSoundManager.Instance.Play(GameSoundType.button_out);
				}
				break;
			}
		}
	}
								
	void Push() {
		rocketLauncher.Launch();
		
		light.color = rechargeColor;
		renderer.material = rechargeMaterial;
		_buttonState = LauncherState.Recharging;
		transform.position = _downPosition;
		GameSoundManager.Instance.Play(GameSoundType.button_in);
	}
}
