/*
 * Placeholder state whose Enter, Process and Exit do nothing beyond yielding.
 */
using UnityEngine;
using System.Collections;

public class FS_Start : FiniteState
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
