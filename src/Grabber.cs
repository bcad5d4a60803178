/*
 * Finds a child by name or by a slash-separated path, logging an error and returning null when it
 * is absent.
 */
using UnityEngine;

public class Grabber : MonoBehaviour
{
	public GameObject Get(string gameObjectName)
	{
		if (transform.Find(gameObjectName))
			return transform.Find(gameObjectName).gameObject;
		Debug.LogError(gameObject.name + " does not have " + gameObjectName);
		return null;
	}
}
