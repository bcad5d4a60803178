/*
 * When added, gives its object a Rigidbody, a random backward push and a random spin about its
 * local X and Y axes.
 */
using UnityEngine;

public class GlassShard : MonoBehaviour {

	void Awake () {
		this.gameObject.AddComponent<Rigidbody>();
		rigidbody.AddForce(Vector3.back * Random.Range(3, 6), ForceMode.VelocityChange);
		rigidbody.AddRelativeTorque(Vector3.right * Random.Range(-10, 10), ForceMode.VelocityChange);
		rigidbody.AddRelativeTorque(Vector3.up * Random.Range(-10, 10), ForceMode.VelocityChange);
	}
}
