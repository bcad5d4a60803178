/*
 * Runs one FiniteState component at a time, chosen by name. Entering a state adds a component of
 * type "FS_" plus the name and calls its Enter. Changing state calls the current state's Exit,
 * destroys its component, then enters the new one. Update starts Process each frame while
 * isRunning is false. Each shown Process runs its body once and then yields, so this acts as a
 * per-frame tick.
 */
using UnityEngine;

public class StateMachine : MonoBehaviour
{
	FiniteState currentState;
	string currentStateName;

	#region base functions

	protected virtual void OnAwake()
	{
		EnterState("Empty");
	}

	protected virtual void OnStart()
	{
	}

	protected void ChangeState(string stateName)
	{
		ExitCurrentState();
		EnterState(stateName);
	}

	#endregion

	protected void EnterState(string stateName)
	{
		currentStateName = "FS_" + stateName;
		// The string overload of AddComponent looks the type up by name, so the state name must
		// match a class exactly.
		currentState = gameObject.AddComponent(currentStateName) as FiniteState;
		currentState.Enter();
	}

	void Awake ()
	{
		OnAwake();
	}

	void Start ()
	{
		OnStart();
	}

	void OnGUI ()
	{
		if (AppManager.Instance.DebugStateManagerState)
		{
			GUI.Box(new Rect(Screen.width * 0.5f - 100, 0, 400, 30), currentStateName);
		}
	}

	void Update() 
	{
		if(currentState.isRunning == false)
		{
			StartCoroutine(currentState.Process());
		}
	}

	void ExitCurrentState()
	{
		if(currentState != null)
		{
			currentState.Exit();
			// Unity's Destroy takes effect at the end of the frame, after the new state's
			// component has already been added and entered.
			Destroy(gameObject.GetComponent(currentStateName));
		}
	}
}
