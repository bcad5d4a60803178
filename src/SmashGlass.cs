using UnityEngine;

/// <summary>
/// Child shards start hidden. The first Break swaps the pane for the shards; the second throws them
/// with physics and switches the room lights.
/// </summary>
public class SmashGlass : MonoBehaviour {
	public static SmashGlass Instance;
	private Transform[] shards;
	private bool _hasBroken = false;
	private bool _hasCracked = false;
	public GameObject roomLightNormal;
	public GameObject roomLightBroken;

	public bool hasBroken { get { return _hasBroken; } }
	public bool hasCracked { get { return _hasCracked; } }

	public void Break () {
		if (!_hasCracked) {
			// Expects an object named Glass under the root; the lookup throws if it is missing.
			Destroy (transform.root.Find ("Glass").gameObject);
			foreach (Transform shard in shards) {
				shard.gameObject.SetActive (true);
			}
			
			_hasCracked = true;
		} else if (!_hasBroken) {
			GameSoundManager.Instance.Play(GameSoundType.glass_shatter);

			foreach (Transform shard in shards) {
				shard.gameObject.AddComponent<GlassShard>();
			}
			
			_hasBroken = true;

			//turn off normal light
			roomLightNormal.SetActive(false);
			//turn on broken light
			roomLightBroken.SetActive(true);
		}
	}

	void Awake() {
		Instance = this;
		// The result includes this object's own transform, which is left out so that only the
		// shards are hidden and thrown.
		shards = System.Array.FindAll(this.GetComponentsInChildren<Transform>(), shard => shard != transform);
		foreach (Transform shard in shards) {
			shard.gameObject.SetActive(false);
		}

		roomLightBroken.SetActive(false);
	}
}
