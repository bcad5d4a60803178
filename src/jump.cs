using UnityEngine;

/// <summary>
/// Space gives an upward impulse of 10.
/// </summary>
public class jump : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			rigidbody.AddForce(Vector3.up * 10, ForceMode.Impulse);
		}
	}
}
