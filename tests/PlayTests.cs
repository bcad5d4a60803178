/*
 * Covers play: the scripted waves and the random waves after them, launch keys and buttons,
 * defenders locking on and exploding, blasts that break launchers and the window, and free look.
 * Most tests time output lines from a scripted run. Others place rockets by hand with Enemy and
 * find the one hidden launcher with Broken.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Run;

public class PlayTests
{
	/// <summary>
	/// The newest Enemy-tagged object is taken as the one just launched. A y of 0 leaves it at its
	/// launch pose, so a rocket can't be placed at height 0.
	/// </summary>
	static GameObject Enemy(EnemyRocketType type, float x = 0, float y = 0)
	{
		GameEnemyLauncher.Instance.LaunchRocket(type);
		GameObject enemy = GameObject.FindGameObjectsWithTag("Enemy").Last();
		if (y == 0) return enemy;
		enemy.rigidbody.velocity = new Vector3(0, 0, 0);
		enemy.transform.position = new Vector3(x, y, 0);
		return enemy;
	}

	/// <summary>
	/// Throws unless exactly one of the five launchers is hidden.
	/// </summary>
	static int Broken() { return Enumerable.Range(1, 5).Single(id => !Run.Get<Renderer>("Launcher " + id).enabled); }

	[Fact]
	public void WavesFollowTheStageTable()
	{
		string output = Start(ToPlay + "wait 3.2\nscreen");
		double start = At(output, "play tex_falcon");
		Near(3, start - At(output, "gui FS_Play"));
		Assert.Contains("show Game Rocket - Falcon\n", output);
		Assert.Contains("show StageBomb(Clone)\n", output);

		output += More("wait 32");
		Near(16, At(output, "play tex_heavy") - start);
		Near(31, At(output, "play tex_low") - start);
		// Stages start 0, 6, 16 and 31 s after tex_falcon and launch 1, 3, 6 and 6 rockets. Each
		// count uses a window from the stage start to 1 s after, with 0.01 s of slack.
		double[] appear = Times(output, "play atari_appear"), stage = { 0, 6, 16, 31 };
		int[] launched = { 1, 3, 6, 6 };
		for (int i = 0; i < stage.Length; i++)
			Assert.Equal(launched[i], appear.Count(t => t > start + stage[i] - 0.01 && t < start + stage[i] + 1.01));
	}

	[Fact]
	public void AfterTheNineStagesRandomWavesFollow()
	{
		string output = Start(ToPlay + "wait 3.1");
		foreach (GameObject launcher in GameObject.FindGameObjectsWithTag("Launcher")) launcher.tag = "Untagged";
		double start = At(output, "play tex_falcon");
		output = More("wait 160");
		double[] appear = Times(output, "play atari_appear").Where(t => t > start + 95.99).ToArray();
		Assert.InRange(appear[0], start + 96, start + 100);
		// Each wave launches 2 to 7 falcons and as many seagulls within countdown - 5 s (1 to 4 s),
		// and the next wave comes 6 to 9 s after it starts, so more than 4 s part two waves. The last
		// wave may be cut short by the end of the run.
		var waves = appear.Skip(1).Select((t, i) => t - appear[i] > 4.5 ? 1 : 0).Prepend(1).ToArray();
		// Holds the index of each wave's first launch, with appear.Length appended so that the
		// last wave's size is its distance to that end.
		int[] first = Enumerable.Range(0, appear.Length).Where(i => waves[i] == 1).Append(appear.Length).ToArray();
		// The 60 s span holds 6 to 11 full waves by integer division (60 / 9 and 60 / 6 + 1). The
		// last wave, which may be cut short, isn't counted.
		Assert.InRange(first.Length - 2, 60 / 9, 60 / 6 + 1);
		for (int w = 0; w + 2 < first.Length; w++)
		{
			// Every full wave holds 4 to 14 launches and spans at most 4 s.
			Assert.InRange(first[w + 1] - first[w], 4, 14);
			Assert.InRange(appear[first[w + 1] - 1] - appear[first[w]], 0, 4);
		}
	}

	[Fact]
	public void ALauncherKeyFiresADefenderThatDestroysTheFalcon()
	{
		string output = Start(ToPlay + "wait 3.2\nkey Alpha1\nwait 1\nkey Alpha1\nwait 2.9");
		double launch = At(output, "play atari_launch");
		// The key press and the launch share a timestamp. The lock comes within 3 s, and
		// missile_muted comes 2.4 s after the launch.
		Assert.Equal(launch, At(output, "play button_in"));
		Assert.InRange(At(output, "play atari_lock"), launch, launch + 3);
		Assert.Contains("play atari_explode", output);
		Near(2.4, At(output, "play missile_muted") - launch);
		Assert.Equal(1, AppManager.Instance.RocketsDestroyed);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));

		output = More("wait 0.2\nkey Alpha1");
		Near(4, At(output, "play button_out") - launch);
		Assert.Contains("play atari_launch", output);
	}

	[Fact]
	public void AClickOnALaunchButtonFiresAsItsKeyDoes()
	{
		string output = Start(ToPlay + "mouse 600 300\nclick\nmouse 624 188\nclick");
		Assert.Single(Times(output, "play atari_launch"));
		var button = Run.Get<LaunchRocketButton>("Launch Button 5");
		Assert.Equal(button.rechargeMaterial, button.renderer.material);
	}

	[Fact]
	public void AnImpactBreaksTheLaunchersInItsBlastAndTheWindow()
	{
		string output = Start(ToPlay + "wait 12");
		double impact = Times(output, "play atari_explode")[0];
		// The first impact makes the player stand at that instant and brings the world explosion
		// 2.4 s later. It also shakes the camera and cracks the window, but no launcher is lost
		// yet.
		Assert.Contains(impact, Times(output, "play chair_stand"));
		Near(impact + 2.4, At(output, "play world_explosion"));
		Assert.True(Run.Get<CameraShake>("Main Camera").enabled);
		Assert.Null(GameObject.Find("Glass"));
		Assert.NotNull(GameObject.Find("Shard 0"));
		Assert.DoesNotContain("tex_lost", output);

		output = More("wait 7");
		int broken = Broken();
		var button = Run.Get<LaunchRocketButton>("Launch Button " + broken);
		Assert.Equal(button.brokenMaterial, button.renderer.material);
		Assert.Contains("play tex_lost_1", output);
		Near(At(output, "play tex_lost_1") + 2.4, At(output, "play glass_shatter"), 0.1);
		Assert.NotNull(GameObject.Find("roomLightBroken"));
		Assert.Null(GameObject.Find("roomLightNormal"));
		Transform puff = GameObject.Find("BrokenLauncherParticles(Clone)").transform.Find("SmokePuff(Clone)");
		Assert.True(puff.position.y > 1);

		// Picks the next launcher round the ring (5 gives 1, 2 gives 3), so it is never the broken
		// one.
		int other = broken % 5 + 1;
		Assert.DoesNotContain("atari_launch", More("key Alpha" + broken));
		Assert.Contains("play missile_full", More("key Alpha" + other + "\nwait 2.5"));
	}

	[Fact]
	public void SpaceTogglesFreeLookWhereTheMouseLooksAround()
	{
		string output = Start(ToPlay + "mouse 300 300\nkey Space\nmouse 400 400");
		Assert.Equal(2, Times(output, "play chair_stand").Length);
		// A 100 px move on each axis in free look gives 40° yaw and 320° (−40°) pitch, that is
		// 0.4° per pixel.
		Near(40, View.rotation.eulerAngles.y, 0.01);
		Near(320, View.rotation.eulerAngles.x, 0.01);
		Assert.Equal(60, UnityEngine.Camera.main.fieldOfView);

		Assert.Contains("play chair_sit", More("key Space\nmouse 100 100"));
		Assert.Equal(new Vector3(0, 1, -10), View.position);
		Assert.Equal(Quaternion.identity, View.rotation);
		Assert.Equal(30, UnityEngine.Camera.main.fieldOfView);
	}

	[Fact]
	public void EnemyLaunchPointsNeverRepeatTwiceInARow()
	{
		Start("wait 0.1");
		foreach (var type in new[] { EnemyRocketType.Falcon, EnemyRocketType.Seagull })
		{
			float[] x = Enumerable.Range(0, 30).Select(i => Enemy(type).transform.position.x).ToArray();
			Assert.All(x.Skip(1).Select((xi, i) => xi - x[i]), d => Assert.NotEqual(0, d));
			Assert.True(x.Distinct().Count() >= 3);
		}
	}

	[Fact]
	public void TheDefenderLocksOnWithin64AndDetonatesWithinTheBlast()
	{
		Start("wait 0.1");
		GameObject enemy = Enemy(EnemyRocketType.Falcon, 0, 90);
		string output = Do(() => Run.Get<GameRocketLauncher>("Launcher 3").Launch()) + More("wait 2.5");
		double launch = At(output, "play atari_launch");
		// From a stopped falcon at (0,90), the lock comes √(26/7) ≈ 1.93 s after launch. The
		// explosion follows at √(80/7) + 0.2 ≈ 3.58 s.
		Near(Math.Sqrt(26 / 7.0), At(output, "play atari_lock") - launch, 0.1);
		Assert.NotNull(enemy.transform.Find("GameReticule(Clone)"));
		Assert.True(enemy);

		output = More("wait 1.5");
		Near(Math.Sqrt(80 / 7.0) + 0.2, Times(output, "play atari_explode")[0] - launch, 0.1);
		Assert.False(enemy);
		Assert.Equal(1, AppManager.Instance.RocketsDestroyed);
	}

	[Fact]
	public void AnExplosionScoresEveryEnemyInItsBlastAndHitsLaunchers()
	{
		Start("wait 0.1");
		GameObject[] enemies = { Enemy(EnemyRocketType.Falcon, 3, 8), Enemy(EnemyRocketType.Falcon, -3, 12), Enemy(EnemyRocketType.Falcon, 40, 8) };
		GameObject explosion = GameEnemyLauncher.Instance.GameRocketObject.GetComponent<GameRocket>().GameExplosionObject;
		UnityEngine.Object.Instantiate(explosion, new Vector3(0, 8, 0), Quaternion.identity);
		string output = More("wait 0.1");
		// The blast at (0,8) destroys the falcons at (3,8) and (−3,12) but not the one at (40,8).
		// It scores two and breaks launcher 3.
		Assert.Equal(new[] { false, false, true }, enemies.Select(e => (bool)e));
		Assert.Equal(2, AppManager.Instance.RocketsDestroyed);
		Assert.Equal(3, Broken());
		Assert.Contains("play tex_lost_1", output);
	}

	[Fact]
	public void ALaunchButtonIsReadyThenRechargingThenBroken()
	{
		Start(ToPlay + "wait 0.1");
		var button = Run.Get<LaunchRocketButton>("Launch Button 2");
		Vector3 up = button.transform.position;
		Assert.Equal("2", button.textMesh.text);
		Assert.Equal(button.readyColor, button.light.color);

		More("key Alpha2");
		Assert.Equal(button.rechargeMaterial, button.renderer.material);
		Assert.Equal(button.rechargeColor, button.light.color);
		// While recharging, the button is pressed in by 0.05 along z. After 4.1 s it is ready and
		// back in place.
		Near(0.05, button.transform.position.z - up.z, 0.001);

		More("wait 4.1");
		Assert.Equal(button.readyMaterial, button.renderer.material);
		Assert.Equal(up, button.transform.position);

		// A second LauncherDestroyed on the same button doesn't lower the count again, so 5
		// launchers become 4.
		button.LauncherDestroyed();
		button.LauncherDestroyed();
		Assert.Equal(4, AppManager.Instance.GetActiveLauncherCount());
		Assert.Equal(button.brokenColor, button.light.color);
		Assert.DoesNotContain("atari_launch", More("key Alpha2\nmouse 288 188\nclick"));
	}

	[Fact]
	public void TheGlassCracksFirstThenShatters()
	{
		Start("wait 0.1");
		Assert.Null(GameObject.Find("Shard 0"));
		// The first Break cracks the window, replacing Glass with shards. The second shatters it
		// with sound and puts out the light, and a third gives no output.
		SmashGlass.Instance.Break();
		More("wait 0.1");
		Assert.Null(GameObject.Find("Glass"));
		Assert.True(SmashGlass.Instance.hasCracked && !SmashGlass.Instance.hasBroken);
		Transform shard = GameObject.Find("Shard 0").transform;
		Vector3 before = shard.position;

		Assert.Contains("play glass_shatter", Do(() => SmashGlass.Instance.Break()));
		Assert.Null(GameObject.Find("roomLightNormal"));
		More("wait 1");
		// Within 1 s a shard drops more than 3 and moves more than 2 along −z, while SmashGlass
		// itself stays at (0,3,0).
		Assert.True(shard.position.y < before.y - 3 && shard.position.z < before.z - 2);
		Assert.Equal(new Vector3(0, 3, 0), SmashGlass.Instance.transform.position);
		Assert.Empty(Do(() => SmashGlass.Instance.Break()));
	}
}
