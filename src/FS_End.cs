/*
 * Pass-through state: its first Process call goes straight to PrimaryState.Results.
 */
using UnityEngine;
using System.Collections;

public class FS_End : FiniteState
{
	public override void Enter ()
	{
	}

	public override IEnumerator Process ()
	{
		SM_Primary.Instance.GoToState ( PrimaryState.Results );
		yield return null;
	}

	public override void Exit ()
	{
	}
}
