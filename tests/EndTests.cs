/*
 * Runs whole games from scripted input to check how a game ends: lost launchers, the voice lines
 * before the big bomb, the results and farewell screens, retry, exit and escape. Pause, jump and
 * pivot are also checked on their own. ToBigBomb and ToFarewell are shared lead-ins that leave the
 * run going. A test then continues it with More and compares the times of output lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Run;

public class EndTests
{
	/// <summary>Into play, then every launcher lost at once through its button, until FS_BigBomb.</summary>
	static string ToBigBomb(string inPlay = "wait 0.1")
	{
		string output = Start(ToPlay + inPlay);
		// All five losses happen in one Do, with no time between them. The 4.1 s wait covers the 2
		// s from tex_lost_5 to pa_nuclear and the 2 s on to FS_BigBomb, as the first test times
		// them.
		output += Do(() =>
		{
			for (int id = 1; id <= 5; id++) Run.Get<LaunchRocketButton>("Launch Button " + id).LauncherDestroyed();
		});
		return output + More("wait 4.1");
	}

	/// <summary>
	/// 26 s covers the 25 s after ToBigBomb until the farewell buttons show: 12 + 3 × 2 + 4 + 1 +
	/// 1.5 + 0.5 in the results test.
	/// </summary>
	static string ToFarewell() { return ToBigBomb() + More("wait 26"); }

	[Fact]
	public void LosingTheLastLauncherLaunchesTheBigBomb()
	{
		string output = Start(ToPlay + "wait 0.1");
		for (int id = 1; id <= 5; id++)
			output += Do(() => Run.Get<LaunchRocketButton>("Launch Button " + id).LauncherDestroyed()) + More("wait 3");
		// 3 + 3.2 s after the last loss reach pa_nuclear (+2 s), the bomb (+2 s) and the lines
		// that come 2 s after the bomb.
		output += More("wait 3.2");
		double[] at = new[] { "tex_lost_1", "pa_losing", "tex_lost_2", "tex_lost_3", "tex_lost_4", "tex_lost_5", "pa_nuclear" }
			.Select(line => At(output, "play " + line)).ToArray();
		Assert.Equal(at.OrderBy(t => t), at);
		Near(2, at[2] - at[1]);
		Near(2, at[6] - at[5]);
		double bomb = At(output, "gui FS_BigBomb");
		Near(2, bomb - at[6]);
		Assert.Contains(bomb, Times(output, "play atari_appear"));
		Assert.Equal(3, GameObject.Find("Game Rocket - Shiva").transform.localScale.x);
		Near(bomb + 2, At(output, "play pa_emergency_disc"));
		Assert.Contains(bomb + 2, Times(output, "play chair_stand"));
	}

	[Fact]
	public void TheLastLossCutsTheEarlierConversationShort()
	{
		string output = ToBigBomb();
		Assert.Contains("play pa_losing", output);
		// With every loss in one frame, pa_losing from the first loss still plays, but tex_lost_2
		// is skipped.
		Assert.DoesNotContain("tex_lost_2", output);
		Near(2, At(output, "play pa_nuclear") - At(output, "play tex_lost_5"));
	}

	[Fact]
	public void EOpensTheRecordPlayerOnce()
	{
		ToBigBomb();
		// E pressed 2 s in starts the record sound 1.7 to 1.9 s later. A second E or a click in
		// the next 3 s does not start it again.
		Assert.DoesNotContain("play record", More("wait 2\nkey E\nwait 1.7"));
		Assert.Contains("play record", More("wait 0.2"));
		Assert.DoesNotContain("play record", More("key E\nmouse 608 196\nclick\nwait 3"));
	}

	[Fact]
	public void AClickOnTheRecordPlayerOpensIt()
	{
		ToBigBomb();
		Assert.DoesNotContain("play record", More("mouse 608 196\nwait 2\nclick\nwait 1.7"));
		Assert.Contains("play record", More("wait 0.2"));
	}

	[Fact]
	public void TheBombEndsTheGameInResultsAndAFarewell()
	{
		// Firing launcher 1 at 3.2 s into play destroys the first falcon, so the results count one
		// rocket.
		string output = ToBigBomb("wait 3.2\nkey Alpha1\nwait 3") + More("wait 12");
		// The results come one frame (1/60 s, within 0.01) after the end screen.
		Near(1 / 60.0, At(output, "gui FS_Results") - At(output, "gui FS_End"), 0.01);
		string[] texts = { "show txt_count \"Rockets destroyed: 1\"", "show txt_before", "show txt_fire" };
		for (int shown = 1; shown <= 3; shown++)
		{
			output = More("wait 2\nscreen");
			Assert.Equal(shown, texts.Count(output.Contains));
		}
		output = More("wait 4\nscreen");
		Assert.DoesNotContain("show txt", output);
		Assert.Contains("gui FS_HappyHolidays", More("wait 1"));
		Assert.DoesNotContain("show btn_", More("wait 1.5\nscreen"));
		output = More("wait 0.5\nscreen");
		Assert.Contains("show btn_retry\nshow btn_exit\nshow btn_rate\n", output);

		Assert.DoesNotContain("url", More("mouse 600 200\nclick\nwait 0.9"));
		Assert.Contains("url http://ludumdare.com/compo/ludum-dare-31/?action=preview&uid=10001", More("wait 0.2"));
		output = More("mouse 200 200\nclick\nwait 0.5\nclick\nwait 0.6");
		double load = At(output, "load Room");
		Assert.True(load < At(output, "gui FS_Title") && load < At(output, "play Menu_percussion_1"));
		Assert.Contains("gui FS_AudioCheck", More(ToAudioCheck));
	}

	[Fact]
	public void ExitQuits()
	{
		ToFarewell();
		Assert.Matches(@"\d quit\n$", More("mouse 400 200\nclick\nwait 2\nscreen"));
	}

	[Fact]
	public void EscapeOpensTheEntryPageAndQuitsFromAnyScreen()
	{
		foreach (string screen in new[] { "wait 0.5\n", ToCredits, ToPlay })
			Assert.Matches(@"\d url http://\S+uid=10000\n\S+ quit\n$", Start(screen + "key Escape\nwait 1\nscreen"));
	}

	[Fact]
	public void TheFinalExplosionGrowsFadesToWhiteThenEnds()
	{
		Start("wait 0.1");
		GameObject bomb = GameEnemyLauncher.Instance.StageBombObject.GetComponent<StageRocket>().FinalExplosion;
		Transform explosion = ((GameObject)UnityEngine.Object.Instantiate(bomb)).transform;
		More("wait 1.2");
		// After 1.2 s the explosion has grown to about 165 and the fade has not begun; the fade
		// starts within the next 0.2 s.
		Near(165, explosion.localScale.x, 2);
		Assert.False(ScreenFader.Instance.IsFading);
		More("wait 0.2");
		Assert.True(ScreenFader.Instance.IsFading);
		string output = More("wait 1.1");
		Assert.Contains("gui FS_End", output);
		Assert.Contains("gui FS_Results", output);
		Assert.False(explosion);
		Assert.Equal(1, Run.Get<Renderer>("ScreenFader").material.color.a);
	}

	[Fact]
	public void PauseStopsGameTimeUntilResumed()
	{
		Start("key Return\nwait 0.5");
		AppManager.Instance.SetPaused(true);
		Assert.DoesNotContain("FS_AudioCheck", More("wait 3"));
		AppManager.Instance.SetPaused(false);
		// Return at 0.5 s leaves 1 s of the 1.5 s before the audio check. While paused for 3 s it
		// stays put, and it appears 0.9 to 1.1 s after resuming.
		Assert.DoesNotContain("FS_AudioCheck", More("wait 0.9"));
		Assert.Contains("gui FS_AudioCheck", More("wait 0.2"));
	}

	[Fact]
	public void JumpGivesAnUpwardImpulseOnSpaceThenFalls()
	{
		Start("wait 0.1");
		var body = new GameObject("jumper").AddComponent<Rigidbody>();
		body.gameObject.AddComponent<jump>();
		More("wait 0.1");
		body.velocity = new Vector3(0, 0, 0);
		More("key Space");
		Assert.InRange(body.velocity.y, 9.8f, 10);
		float top = body.transform.position.y;
		More("wait 2.5");
		// With velocity zeroed, Space gives 9.8 to 10 upward. After 2.5 s of gravity, 10 − 9.81 ×
		// 2.5 ≈ −14.5, within 0.3.
		Near(10 - 9.81 * 2.5, body.velocity.y, 0.3);
		Assert.True(body.transform.position.y < top);
	}

	[Fact]
	public void PivotYawsWithTheMouseOnlyWhileTheButtonIsHeld()
	{
		Start("wait 0.1");
		Transform pivoting = new GameObject("pivoting").AddComponent<pivot>().transform;
		More("mouse 500 300");
		Assert.Equal(Quaternion.identity, pivoting.rotation);
		// Moving 100 px from 500 with the button down must yaw 10°, that is 0.1° per pixel. The
		// earlier move without a click left the object unrotated.
		Host.MoveMouse(600, 300);
		Host.Click();
		Host.Frame();
		Near(10, pivoting.rotation.eulerAngles.y, 0.01);
	}
}
