/*
 * Each frame, casts a ray from the mouse through the active camera and records the first collider
 * hit within 1000 units as the highlighted object, which IsHighlighted compares against. The
 * camera and the layer mask switch together: the UI camera hits only the UI layer, and the main
 * camera hits every other layer.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour
{
	public static CursorManager Instance;
	private Camera _activeCamera;
	private GameObject _highlightedObject;
	private LayerMask _layerMask;

	private void Awake()
	{
		Instance = this;
		// The manager starts on the UI camera, which needs an object named "UI Camera" in the
		// scene.
		UseUICamera();
	}


	public bool IsHighlighted(GameObject obj)
	{
		if (_highlightedObject == null)
		{
			return false;
		}

		if (obj == null)
		{
			return false;
		}

		return _highlightedObject == obj;
	}


	public void UseMainCamera()
	{
		_activeCamera = Camera.main;
		_layerMask = ~(1 << LayerMask.NameToLayer("UI"));
	}


	public void UseUICamera()
	{
		_activeCamera = GameObject.Find("UI Camera").camera;
		_layerMask = 1 << LayerMask.NameToLayer("UI");
	}



	private void Update()
	{
		RaycastHit hit;
		Ray ray = _activeCamera.ScreenPointToRay(Input.mousePosition);

		if (Physics.Raycast(ray, out hit, 1000, _layerMask))
		{
			_highlightedObject = hit.collider.gameObject;
		}
		else
		{
			_highlightedObject = null;
		}
	}
}
