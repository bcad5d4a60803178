/*
 * Placeholder state: Enter and Exit do nothing, and Process only yields.
 */
using UnityEngine;
using System.Collections;

public class FS_Emergency : FiniteState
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
