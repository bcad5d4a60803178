/*
 * Holds the game-wide state that other components reach through the static Instance: a pause flag
 * that stops game time, a count of destroyed rockets, and which of five launchers still stand.
 * Each time a launcher is disabled, a voice line is chosen by how many remain, and the coroutines
 * queue further lines until the one before has finished. Losing every launcher ends in the BigBomb
 * state.
 */
using UnityEngine;
using System.Collections;

public class AppManager : MonoBehaviour
{
	public static AppManager Instance;
	public bool DebugStateManagerState;
	private bool _isPaused;
	private bool[] _activeLaunchers;


	#region Properties

	public int RocketsDestroyed { get; set; }

	#endregion


	private void Awake()
	{
		Instance = this;
		// Objects on the Default and 2D layers pass through each other in physics.
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Default"), LayerMask.NameToLayer("2D"));
		// There are five slots, all true at the start, and launcher ids map to slot id - 1, so ids
		// run from 1 to 5.
		_activeLaunchers = new bool[5];
		for (int ii = 0; ii < _activeLaunchers.Length; ++ii)
		{
			_activeLaunchers[ii] = true;
		}
	}


	public float DeltaGameTime()
	{
		if (_isPaused)
		{
			return 0;
		}

		// While paused this returns 0, so every timer that subtracts game time stands still.
		return Time.deltaTime * Time.timeScale;
	}


	public void DisableLauncher(int id)
	{
		// For example, DisableLauncher(3) clears slot 2. Disabling an id that is already off
		// leaves the count as it was and plays that count's line again.
		_activeLaunchers[id - 1] = false;

		switch (GetActiveLauncherCount())
		{
			case 0: // all lost
				TexManager.Instance.Play(TexType.tex_lost_5);
				// Conversation1 waits for pa_losing and then plays tex_lost_2, so stopping it
				// keeps that line from following the final loss.
				StopCoroutine("Conversation1");
				StartCoroutine("Conversation2");
				break;
			case 1: // 1
				TexManager.Instance.Play(TexType.tex_lost_4);
				break;
			case 2: // 2
				TexManager.Instance.Play(TexType.tex_lost_3);
				break;
			case 3: // 3
				ZoeManager.Instance.Play(ZoeType.pa_losing);
				// The coroutine is started by name so that StopCoroutine("Conversation1") can stop
				// it.
				StartCoroutine("Conversation1");
				break;
			case 4: // 4
				TexManager.Instance.Play(TexType.tex_lost_1);
				break;
			case 5: // all okay
				break;
		}
	}


	public int GetActiveLauncherCount()
	{
		int count = 0;
		for (int ii = 0; ii < _activeLaunchers.Length; ++ii)
		{
			if (_activeLaunchers[ii])
			{
				count++;
			}
		}
		return count;
	}


	public void SetPaused(bool isPaused)
	{
		_isPaused = isPaused;
	}


	public void SkipCredits()
	{
		SM_Primary.Instance.GoToState(PrimaryState.HowToPlay);
	}


	private IEnumerator Conversation1()
	{
		while (ZoeManager.Instance.IsPlaying(ZoeType.pa_losing))
		{
			yield return null;
		}
		TexManager.Instance.Play(TexType.tex_lost_2);
	}


	private IEnumerator Conversation2()
	{
		while (TexManager.Instance.IsPlaying(TexType.tex_lost_5))
		{
			yield return null;
		}

		ZoeManager.Instance.Play(ZoeType.pa_nuclear);
		while (ZoeManager.Instance.IsPlaying(ZoeType.pa_nuclear))
		{
			yield return null;
		}

		SM_Primary.Instance.GoToState(PrimaryState.BigBomb);
	}


	private void Update()
	{
		// Press escape to open the Ludum Dare entry page and quit
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.OpenURL("http://ludumdare.com/compo/ludum-dare-31/?action=preview&uid=10000");
			Application.Quit();
		}
	}
}
