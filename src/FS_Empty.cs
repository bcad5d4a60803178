/*
 * Idle state that the base StateMachine enters as "Empty" on Awake.
 */
using UnityEngine;
using System.Collections;

public class FS_Empty : FiniteState
{
	public override void Enter ()
	{
	}

	public override IEnumerator Process ()
	{
	yield return null;
	}

	public override void Exit ()
	{
	}
}
