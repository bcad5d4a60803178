/*
 * Empty state: Enter and Exit are no-ops, and Process yields once.
 */
using UnityEngine;
using System.Collections;

public class FS_TestSequence : FiniteState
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
