/*
 * Steps through the menu screens in order (title, audio check, credits, instructions) with key
 * presses and with clicks at screen positions, and checks the timed output. It then calls the
 * menu-side singletons directly: the camera cinematic, the asset manager, the voice managers and
 * the screen fader. Voices builds a standalone voice manager so that its clips can be set before
 * it wakes.
 */
using UnityEngine;
using Xunit;
using static Run;

public class MenuTests
{
	[Fact]
	public void StartOpensOnTheTitle()
	{
		string output = Start("wait 1\nscreen");
		Assert.Contains("gui FS_Title", output);
		Assert.Contains("play Menu_percussion_1", output);
		Assert.Contains("show ScreenFader\n", output);
		Assert.Contains("show btn_engage\n", output);
	}

	[Fact]
	public void EnterOnTheTitleFlickersThenOpensTheAudioCheck()
	{
		string output = Start("wait 0.5\nkey Return\nwait 2\nscreen");
		// Return plays button_menu, and the audio check follows 1.5 s later.
		Near(1.5, At(output, "gui FS_AudioCheck") - At(output, "play button_menu"));
		Assert.Contains("show txt_desc \"ValdaNix relies on audio cues", output);
	}

	[Fact]
	public void OnlyAClickOnTheEngageButtonEngages()
	{
		// A click at 400,400 misses the engage button; a click at 400,200 hits it.
		Assert.DoesNotContain("button_menu", Start("mouse 400 400\nclick\nwait 2"));
		Assert.Contains("gui FS_AudioCheck", More("mouse 400 200\nclick\nwait 2"));
	}

	[Fact]
	public void ListenPlaysTheTestLineAndStaysThenProceedGoesToTheCredits()
	{
		// Listen at 250,200 is clicked twice, 2 s apart. The test line plays only once and the
		// screen stays on the audio check.
		string output = Start(ToAudioCheck + "mouse 250 200\nclick\nwait 2\nmouse 250 200\nclick\nwait 2");
		Assert.Equal(3, Times(output, "play button_menu").Length);
		Assert.Single(Times(output, "play pa_test_complete"));
		Assert.DoesNotContain("FS_Credits", output);

		// Proceed at 550,200 shows the first credit 1 s after the button sound.
		output = More("mouse 550 200\nclick\nwait 1.1");
		Near(1, At(output, "gui FS_CreditsLogos") - At(output, "play button_menu"));
		Assert.Contains("play title_intro", output);
	}

	[Fact]
	public void FiveCreditScreensEachAFifthOfTheIntroThenTheInstructions()
	{
		string output = Start(ToCredits + "wait 21");
		string[] screens = { "CreditsLogos", "CreditsValdaNix", "CreditsGarnono", "CreditsEvtator", "CreditsTed", "HowToPlay" };
		// Five credit screens 4 s apart take 20 s, inside the 21 s wait. Return during them jumps
		// straight to the instructions.
		for (int i = 1; i < screens.Length; i++)
			Near(4, At(output, "gui FS_" + screens[i]) - At(output, "gui FS_" + screens[i - 1]));

		output = Start(ToCredits + "wait 5\nkey Return");
		Assert.EndsWith("gui FS_HowToPlay\n", output);
	}

	[Fact]
	public void EachCreditMovesTheCameraFromCamBeginToCamEnd()
	{
		Start(ToCredits + "wait 1.9");
		// Over one credit, x runs from −2 to 2, y from 3 down to 1.5 and the field of view from 40
		// to 50. At 1.9 s all three must sit at the same fraction, about one half.
		float part = (View.position.x + 2) / 4;
		Near(0.5, part);
		Near(part, (3 - View.position.y) / 1.5, 0.01);
		Near(part, (UnityEngine.Camera.main.fieldOfView - 40) / 10, 0.01);
		// After 3.87 s in all, the camera has reached its end pose.
		More("wait 1.97");
		Near(2, View.position.x, 0.1);
		Near(-12, View.position.z, 0.1);
		Near(5, View.rotation.eulerAngles.z, 0.1);
		Near(50, UnityEngine.Camera.main.fieldOfView, 0.1);
	}

	[Fact]
	public void InstructionsHoldABlurredFrozenFreeLookUntilRoger()
	{
		// Mouse moves, Space and a stray click keep the instructions up, with the view frozen and
		// blurred. The click at 400,100 then starts play.
		string output = Start(ToInstructions + "mouse 100 500\nmouse 700 300\nkey Space\nclick");
		Assert.Contains("play chair_stand", output);
		Assert.True(Run.Get<BlurEffect>("Main Camera").enabled);
		Assert.Equal(Quaternion.identity, View.rotation);
		Assert.Equal(60, UnityEngine.Camera.main.fieldOfView);
		Assert.DoesNotContain("FS_Play", output);

		output = More("mouse 400 100\nclick");
		Assert.Contains("gui FS_Play\n", output);
		Assert.Contains("play white_window_perc_1", output);
		Assert.Contains("play chair_sit", output);
		Assert.Contains("play pa_incoming", output);
		Assert.False(Run.Get<BlurEffect>("Main Camera").enabled);
	}

	[Fact]
	public void CinematicEndsOnTheEndCameraAndRefusesAZeroDuration()
	{
		Start("wait 0.1");
		Camera begin = new GameObject("begin").AddComponent<Camera>(), end = new GameObject("end").AddComponent<Camera>();
		end.transform.position = new Vector3(3, 4, 5);
		end.transform.rotation = Quaternion.Euler(0, 90, 0);
		end.fieldOfView = 20;

		// A zero duration only logs an error and leaves the view at (0,1,−10). A 1 s cinematic
		// jumps at once to the begin camera and reaches the end camera's pose and field of view by
		// 1.5 s.
		Assert.Contains("error Can't use Cinematic with duration zero", Do(() => CameraController.Instance.Cinematic(begin, end, 0)));
		Assert.Equal(new Vector3(0, 1, -10), View.position);

		CameraController.Instance.Cinematic(begin, end, 1);
		Assert.Equal(new Vector3(0, 0, 0), View.position);
		More("wait 1.5");
		Assert.Equal(end.transform.position, View.position);
		Near(90, View.rotation.eulerAngles.y, 0.01);
		Near(20, UnityEngine.Camera.main.fieldOfView, 0.01);
	}

	[Fact]
	public void AssetManagerKeepsOneStateAssetAtATime()
	{
		Start("wait 0.1");
		Grabber title = AssetManager.Instance.GetAssetGrabberForCurrentState();
		Grabber results = AssetManager.Instance.GetAssetGrabber(PrimaryState.Results);
		More("wait 0.1");
		// Asking for the Results assets removes the title's within a frame, so only one state
		// asset object exists.
		Assert.False(title);
		Assert.True(results);
		Assert.Contains("error ResultsAssets(Clone) does not have nothing", Do(() => results.Get("nothing")));

		AssetManager.Instance.DestroyActiveAssetObject();
		More("wait 0.1");
		Assert.False(results);
	}

	[Fact]
	public void VoiceLinesPlayOnceAndANewOneCutsTheOldOff()
	{
		Start("wait 0.1");
		string output = Do(() =>
		{
			TexManager.Instance.Play(TexType.tex_mayday);
			TexManager.Instance.Play(TexType.tex_broken);
			// The repeated tex_mayday request plays nothing, and tex_broken cuts the first one
			// off.
			TexManager.Instance.Play(TexType.tex_mayday);
		});
		Assert.Single(Times(output, "play tex_mayday"));
		Assert.EndsWith("play tex_broken\n", output);
		Assert.False(TexManager.Instance.IsPlaying(TexType.tex_mayday));
		Assert.True(TexManager.Instance.IsPlaying(TexType.tex_broken));
		More("wait 2.1");
		Assert.False(TexManager.Instance.IsPlaying(TexType.tex_broken));
	}

	static T Voices<T>(string clip) where T : Component
	{
		// The holder stays inactive while its components are added. The manager's Awake therefore
		// runs only at SetActive(true), after its audioClips field is filled.
		var holder = new GameObject("Voices");
		holder.SetActive(false);
		holder.AddComponent<AudioSource>();
		T voices = holder.AddComponent<T>();
		typeof(T).GetField("audioClips").SetValue(voices, new[] { new AudioClip(clip, 2) });
		holder.SetActive(true);
		return voices;
	}

	[Fact]
	public void PlayedLinesAndSoundsAreRecordedPastTheAssignedClips()
	{
		Start("wait 0.1");
		var tex = Voices<TexManager>("tex_lost_5");
		var zoe = Voices<ZoeManager>("pa_emergency_disc");
		string output = Do(() =>
		{
			// Each line is requested twice, yet only the first request of each is recorded.
			for (int i = 0; i < 2; i++)
			{
				tex.Play(TexType.tex_lost_5);
				zoe.Play(ZoeType.pa_emergency_disc);
			}
		});
		Assert.Equal("0.10 play tex_lost_5\n0.10 play pa_emergency_disc\n", output);
		Assert.True(tex.HasPlayed(TexType.tex_lost_5) && zoe.HasPlayed(ZoeType.pa_emergency_disc));

		Assert.False(GameSoundManager.Instance.HasPlayed(GameSoundType.glass_shatter));
		Do(() => GameSoundManager.Instance.Play(GameSoundType.glass_shatter));
		Assert.True(GameSoundManager.Instance.HasPlayed(GameSoundType.glass_shatter));
	}

	[Fact]
	public void ScreenFaderFadesInAndOut()
	{
		Start("wait 0.1");
		Renderer fader = Run.Get<Renderer>("ScreenFader");
		// A 1 s fade-in is half done at 0.5 s and turns the fader off when it ends. A 2 s fade-out
		// to black switches material, is half done at 1 s, and leaves the fader on and fully
		// opaque.
		ScreenFader.Instance.FadeInFromWhite(1);
		More("wait 0.5");
		Near(0.5, fader.material.color.a, 0.02);
		Assert.True(ScreenFader.Instance.IsFading);
		More("wait 0.6");
		Assert.False(fader.enabled);
		Assert.False(ScreenFader.Instance.IsFading);

		ScreenFader.Instance.FadeOutToBlack(2);
		Assert.Equal(ScreenFader.Instance.BlackFade, fader.material);
		More("wait 1");
		Near(0.5, fader.material.color.a, 0.02);
		More("wait 1.1");
		Assert.Equal(1, fader.material.color.a);
		Assert.True(fader.enabled);
	}
}
