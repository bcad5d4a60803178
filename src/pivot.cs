using UnityEngine;

/// <summary>
/// Yaws while the left mouse button is held.
/// </summary>
public class pivot : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButton(0))
		{
			transform.Rotate(Vector3.up * Input.GetAxis("Mouse X"));
		}
	}
}
