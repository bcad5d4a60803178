/*
 * Builds the Room level that Host.Register takes. Build first makes an inactive holder for prefab
 * objects, then creates the manager objects, the screen assets, the two cameras, the play objects
 * and the room. Make creates every object and sets its world position after parenting; Show adds
 * blank art, Prefab puts an object under the holder, and Screen and Button lay screen assets out
 * before the UI camera. The prefabs field is set at the start of Build and has to be set before
 * any Prefab call, so BuildAssets and BuildPlay only work when called from Build after that point.
 * Components refer to one another through fields set here, such as each launcher and its button
 * pointing at each other.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The level: the objects, components and wiring that the game's scene would hold. Art and sounds
/// are blank placeholders: a Renderer with no picture, an AudioClip with only a name and a length.
/// The UI camera shows 100 pixels a unit around (100, 0); the room's main camera sits at (0, 1, -10)
/// before the game's screen, the 2D game is drawn at z = 0 and the world outside the window at z = 150.
/// </summary>
public static class Level
{
	public const string Name = "Room";
	/// <summary>
	/// Layer numbers: 5 and 8 are what LayerMask.NameToLayer gives for "UI" and "2D".
	/// </summary>
	const int UI = 5, TwoD = 8;
	static Transform prefabs;

	public static void Build()
	{
		var holder = new GameObject("Prefabs");
		// The holder is inactive, so every prefab under it is inactive in the hierarchy. It stays
		// out of Host.Scene, and its components are not woken.
		holder.SetActive(false);
		prefabs = holder.transform;

		Make("AppManager").AddComponent<AppManager>().DebugStateManagerState = true;
		Make("SM_Primary").AddComponent<SM_Primary>();
		BuildAssets(Make("AssetManager").AddComponent<AssetManager>());
		Make("CursorManager").AddComponent<CursorManager>();
		// Half a unit in front of the main camera at z = -10, so the fader sits before everything
		// that camera shows.
		var fader = Show(Make("ScreenFader", 0, 1, -9.5f)).AddComponent<ScreenFader>();
		fader.WhiteFade = new Material("WhiteFade");
		fader.BlackFade = new Material("BlackFade");
		// One clip per MusicType name, in the order Enum.GetNames gives (by value), leaving out
		// the one named None.
		Sounds<MusicManager>().musicAudioClips = Clips<MusicType>().Where(c => c.name != "None").ToArray();
		Sounds<GameSoundManager>().audioClips = Clips<GameSoundType>();
		Sounds<TexManager>().audioClips = Clips<TexType>();
		Sounds<ZoeManager>().audioClips = Clips<ZoeType>();
		Make("MenuSoundManager").AddComponent<MenuSoundManager>();
		Make("WorldSoundManager").AddComponent<WorldSoundManager>();

		GameObject main = Make("Main Camera", 0, 1, -10);
		// Camera.main looks for this tag, so PrintScreen and any other caller of Camera.main find
		// this camera.
		main.tag = "MainCamera";
		main.AddComponent<Camera>().fieldOfView = 30;
		main.AddComponent<BlurEffect>();
		main.AddComponent<CameraController>();
		main.AddComponent<CameraShake>();
		// Orthographic size 3 is half the view's height. Six units over the 600-pixel screen gives
		// 100 pixels a unit, and at 800 / 600 the view spans x 96 to 104 and y -3 to 3 around
		// (100, 0).
		Camera ui = Make("UI Camera", 100, 0, 0).AddComponent<Camera>();
		ui.orthographic = true;
		ui.orthographicSize = 3;

		BuildPlay();
		BuildRoom();
	}

	/// <summary>Each screen's assets, as prefabs that AssetManager holds.</summary>
	static void BuildAssets(AssetManager assets)
	{
		GameObject title = Screen("TitleAssets", "img_title");
		Button("btn_engage", title, 0, -1);
		// Offsets are from (100, 0), so btn_engage sits at (100, -1). The reticule at z = 9.9 is
		// 0.1 nearer the UI camera than the button at z = 10.
		Show(Make("img_reticule", 100, -1, 9.9f, title));
		assets.TitleAssets = title;

		GameObject audioCheck = Screen("AudioCheckAssets", "img_audio_check");
		Button("btn_listen", audioCheck, -1.5f, -1);
		Button("btn_proceed", audioCheck, 1.5f, -1);
		Show(Make("img_reticule", 100, -1, 9.9f, audioCheck));
		Make("txt_desc", 100, 1, 10, audioCheck).AddComponent<TextMesh>();
		assets.AudioCheckAssets = audioCheck;

		assets.CreditsLogosAssets = Credits("CreditsLogos", 0);
		assets.CreditsValdaNixAssets = Credits("CreditsValdaNix", 1);
		assets.CreditsGarnonoAssets = Credits("CreditsGarnono", 2);
		assets.CreditsEvtatorAssets = Credits("CreditsEvtator", 3);
		assets.CreditsTedAssets = Credits("CreditsTed", 4);

		GameObject howToPlay = Screen("HowToPlayAssets", "img_how_to_play");
		Button("btn_roger", howToPlay, 0, -2);
		Show(Make("img_reticule", 100, -2, 9.9f, howToPlay));
		assets.HowToPlayAssets = howToPlay;

		// A null picture gives a screen with no picture child, only the three lines of text.
		GameObject results = Screen("ResultsAssets", null);
		Make("txt_count", 100, 1, 10, results).AddComponent<TextMesh>().text = "Rockets destroyed: (NUMBER)";
		Make("txt_before", 100, 0, 10, results).AddComponent<TextMesh>().text = "The launchers are gone.";
		Make("txt_fire", 100, -1, 10, results).AddComponent<TextMesh>().text = "The sky is on fire.";
		assets.ResultsAssets = results;

		GameObject farewell = Screen("HappyHolidaysAssets", "img_farewell");
		string[] buttons = { "btn_retry", "btn_exit", "btn_rate" }, messages = { "BtnRetry", "BtnExit", "BtnRate" };
		for (int i = 0; i < 3; i++)
		{
			// i = 0, 1, 2 gives offsets -2, 0 and 2, so world x 98, 100 and 102. The reticule's x,
			// 98 + 2 * i, matches its button's, and the reticule is that button's child.
			GameObject button = Button(buttons[i], farewell, 2 * i - 2, -1);
			var menuButton = button.AddComponent<MenuButton>();
			menuButton.BroadcastOnClick = messages[i];
			menuButton.img_reticule = Show(Make("img_reticule", 98 + 2 * i, -1, 9.9f, button));
		}
		assets.HappyHolidaysAssets = farewell;
	}

	/// <summary>A credit screen: a picture, and the cameras where its camera move begins and ends.</summary>
	static GameObject Credits(string name, int index)
	{
		GameObject credits = Screen(name + "Assets", "img_" + name);
		// Index 0 to 4 moves the begin camera from x = -2 to 2 and its yaw from -10° to 10°, and
		// the end camera the other way. Index 3 gives a begin at (1, 3, -20) with yaw 5° and field
		// of view 43, and an end at (-1, 1.5, -12) with yaw -5° and field of view 53.
		GameObject begin = Make("cam_begin", index - 2, 3, -20, credits);
		begin.transform.rotation = Quaternion.Euler(10, 5 * index - 10, 0);
		begin.AddComponent<Camera>().fieldOfView = 40 + index;
		GameObject end = Make("cam_end", 2 - index, 1.5f, -12, credits);
		end.transform.rotation = Quaternion.Euler(-5, 10 - 5 * index, 5);
		end.AddComponent<Camera>().fieldOfView = 50 + index;
		return credits;
	}

	/// <summary>The enemy launcher, the five launchers and their buttons, and what they fire.</summary>
	static void BuildPlay()
	{
		// One material of each kind, shared by all five buttons.
		Material ready = new Material("Ready"), recharge = new Material("Recharge"), broken = new Material("Broken");
		GameObject explosionParticles = Particles("ExplosionParticles"), shockwaveParticles = Particles("ShockwaveParticles");

		// The rocket, explosion and reticule prefabs are on the TwoD layer; the stage objects
		// below are on layer 0.
		GameObject rocket = Show(Prefab("GameRocket", TwoD));
		rocket.AddComponent<Rigidbody>().useGravity = false;
		var gameRocket = rocket.AddComponent<GameRocket>();
		GameObject explosion = Show(Prefab("GameExplosion", TwoD));
		explosion.transform.localScale = new Vector3(20, 20, 20);
		explosion.AddComponent<GameExplosion>();
		gameRocket.GameExplosionObject = explosion;
		gameRocket.RedRocketTrail = Particles("RedRocketTrail");
		gameRocket.WhiteRocketTrail = Particles("WhiteRocketTrail");
		gameRocket.GameReticuleObject = Show(Prefab("GameReticule", TwoD));

		GameObject stageRocket = Show(Prefab("StageRocket", 0));
		stageRocket.AddComponent<StageRocket>();
		GameObject stageBomb = Show(Prefab("StageBomb", 0));
		// The bomb uses the same StageRocket class as the stage rocket, but only the bomb gets
		// particles and a final explosion.
		var bomb = stageBomb.AddComponent<StageRocket>();
		bomb.ExplosionParticles = explosionParticles;
		bomb.ShockwaveParticles = shockwaveParticles;
		// z = 150 puts the final explosion in the world outside the window.
		bomb.FinalExplosion = Show(Prefab("FinalExplosion", 0, 0, 0, 150));
		bomb.FinalExplosion.AddComponent<FinalExplosion>();

		GameObject puff = Show(Prefab("SmokePuff", 0));
		var rising = puff.AddComponent<Rigidbody>();
		rising.useGravity = false;
		// No gravity and a fixed upward speed of 10 units a second; with 0.02 s fixed steps that
		// is 0.2 units a step.
		rising.velocity = new Vector3(0, 10, 0);
		// Not made with Particles: this prefab has no ParticleSystem, only the SmokeEmitter
		// holding the puff.
		GameObject smoke = Prefab("BrokenLauncherParticles", 0);
		smoke.AddComponent<SmokeEmitter>().SmokeObjects = new[] { puff };

		var enemies = Make("GameEnemyLauncher").AddComponent<GameEnemyLauncher>();
		enemies.GameRocketObject = rocket;
		enemies.StageBombObject = stageBomb;
		// Five falcon points at x = -60, -30, 0, 30, 60 and y = 100, the same x values as the five
		// launchers below.
		enemies.FalconLaunchPoints = Enumerable.Range(0, 5).Select(i => Make("Falcon Point " + i, 30 * i - 60, 100, 0)).ToArray();
		enemies.SeagullLaunchPoints = new[] { Make("Seagull Point 0", -90, 80, 0), Make("Seagull Point 1", 90, 80, 0), Make("Seagull Point 2", 0, 120, 0) };

		Color[] colors = { new Color(0, 1, 0), new Color(1, 1, 0), new Color(1, 0, 0) };
		for (int id = 1; id <= 5; id++)
		{
			// id 1 to 5 gives x = -60, -30, 0, 30, 60 on the 2D plane. The stage launcher with the
			// same x sits at z = 150.
			GameObject launcherObject = Show(Make("Launcher " + id, 30 * id - 90, 0, 0));
			launcherObject.tag = "Launcher";
			launcherObject.layer = TwoD;
			var launcher = launcherObject.AddComponent<GameRocketLauncher>();
			launcher.GameRocketObject = rocket;
			launcher.stageRocketLauncher = Make("Stage Launcher " + id, 30 * id - 90, 0, 150).AddComponent<StageRocketLauncher>();
			launcher.stageRocketLauncher.StageRocketObject = stageRocket;
			launcher.stageRocketLauncher.BrokenLauncherParticles = smoke;

			// Buttons run from x = -0.4 to 0.4 in steps of 0.2, two units before the main camera
			// at z = -10.
			GameObject buttonObject = Show(Make("Launch Button " + id, 0.2f * id - 0.6f, 0.8f, -8));
			buttonObject.transform.localScale = new Vector3(0.15f, 0.1f, 0.05f);
			buttonObject.AddComponent<Collider>();
			var button = buttonObject.AddComponent<LaunchRocketButton>();
			// Alpha1 to Alpha5 are consecutive values, so id 1 gives Alpha1 and id 5 gives Alpha5.
			button.launchKey = KeyCode.Alpha1 + id - 1;
			button.light = buttonObject.AddComponent<Light>();
			// The box is 0.05 deep, so its front face is at z = -8.025. The label at -8.03 sits
			// just in front of that face, toward the camera.
			button.textMesh = Make("Label", 0.2f * id - 0.6f, 0.8f, -8.03f, buttonObject).AddComponent<TextMesh>();
			button.readyMaterial = ready;
			button.rechargeMaterial = recharge;
			button.brokenMaterial = broken;
			// Green for ready, yellow for recharge, red for broken.
			button.readyColor = colors[0];
			button.rechargeColor = colors[1];
			button.brokenColor = colors[2];
			// The launcher and its button point at each other; both links are set here.
			button.rocketLauncher = launcher;
			launcher.launchRocketButton = button;
		}
	}

	/// <summary>The window with its glass and shards, the room's lights and the record player.</summary>
	static void BuildRoom()
	{
		GameObject window = Make("Window", 0, 3, 0);
		Show(Make("Glass", 0, 3, 0, window));
		var smashGlass = Make("SmashGlass", 0, 3, 0, window).AddComponent<SmashGlass>();
		// Shards at x = -1.5, -0.5, 0.5 and 1.5, all children of SmashGlass.
		for (int i = 0; i < 4; i++) Show(Make("Shard " + i, i - 1.5f, 3, 0, smashGlass.gameObject));
		// Both room lights share one position; only the broken one is coloured, a reddish light.
		smashGlass.roomLightNormal = Make("roomLightNormal", 0, 3, -9);
		smashGlass.roomLightNormal.AddComponent<Light>();
		smashGlass.roomLightBroken = Make("roomLightBroken", 0, 3, -9);
		smashGlass.roomLightBroken.AddComponent<Light>().color = new Color(1, 0.3f, 0.2f);

		GameObject recordPlayerObject = Make("RecordPlayer", 0.8f, 0.9f, -8);
		// The record clip is 30 s long, so AudioSource.isPlaying turns false 30 s after Play
		// unless the source loops.
		recordPlayerObject.AddComponent<AudioSource>().clip = new AudioClip("record", 30);
		var recordPlayer = recordPlayerObject.AddComponent<RecordPlayer>();
		recordPlayer.playerBase = Show(Make("Base", 0.8f, 0.9f, -8, recordPlayerObject));
		recordPlayer.playerBase.transform.localScale = new Vector3(0.3f, 0.1f, 0.3f);
		// The base's collider is a box of its scale, 0.3 by 0.1 by 0.3.
		recordPlayer.playerBase.AddComponent<Collider>();
		recordPlayer.lid = Show(Make("Lid", 0.8f, 0.96f, -8, recordPlayerObject));
		recordPlayer.record = Show(Make("Record", 0.8f, 0.95f, -8, recordPlayerObject));
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		var o = new GameObject(name);
		if (parent) o.transform.parent = parent.transform;
		// Set after parenting, so x, y and z are world coordinates whatever the parent is.
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>Blank placeholder art.</summary>
	static GameObject Show(GameObject o)
	{
		// A Renderer with no material, which PrintScreen lists as shown while it is enabled.
		o.AddComponent<Renderer>();
		return o;
	}

	static GameObject Prefab(string name, int layer, float x = 0, float y = 0, float z = 0)
	{
		GameObject o = Make(name, x, y, z);
		// Goes under the holder, so Build must have set prefabs before this call.
		o.transform.parent = prefabs;
		o.layer = layer;
		return o;
	}

	/// <summary>A screen's assets: a Grabber at the UI camera's view, with its blank picture.</summary>
	static GameObject Screen(string name, string picture)
	{
		// Placed at (100, 0, 10), ten units before the UI camera. The picture at z = 11 lies
		// behind the buttons at z = 10 and the reticules at 9.9.
		GameObject o = Prefab(name, UI, 100, 0, 10);
		o.AddComponent<Grabber>();
		if (picture != null) Show(Make(picture, 100, 0, 11, o));
		return o;
	}

	/// <summary>A UI button at that offset from the centre of the UI camera's view.</summary>
	static GameObject Button(string name, GameObject parent, float x, float y)
	{
		GameObject o = Show(Make(name, 100 + x, y, 10, parent));
		// The collider is a box of this scale: 1.5 by 0.5 units, which is 150 by 50 pixels at the
		// UI camera's 100 pixels a unit.
		o.transform.localScale = new Vector3(1.5f, 0.5f, 0.1f);
		o.layer = UI;
		o.AddComponent<Collider>();
		return o;
	}

	static GameObject Particles(string name)
	{
		GameObject o = Show(Prefab(name, 0));
		o.AddComponent<ParticleSystem>();
		o.AddComponent<AutoDestructParticleSystem>();
		return o;
	}

	static T Sounds<T>() where T : Component
	{
		// Named after the type, with its AudioSource on the same object.
		GameObject o = Make(typeof(T).Name);
		o.AddComponent<AudioSource>();
		return o.AddComponent<T>();
	}

	/// <summary>A blank clip named after each value of the enum: 2 s long, the intro music 20 s.</summary>
	static AudioClip[] Clips<T>() where T : struct, Enum
	{
		// Enum.GetNames gives the names in order of value; only the name title_intro gets 20 s.
		return Enum.GetNames<T>().Select(n => new AudioClip(n, n == "title_intro" ? 20 : 2)).ToArray();
	}
}
