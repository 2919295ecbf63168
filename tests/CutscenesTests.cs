/*
 * Tests the game's cutscenes, endings and special levels with xunit. Each test builds a small
 * scene in code through the Host helpers, and some first load a build scene by index. It then
 * advances simulated time with Run and with single Simulation.Step calls. Finally it asserts on
 * positions, sprite alpha, audio playback, PlayerPrefs keys, static flags on game components and
 * Steam achievements. Small static helpers at the top wrap Host construction. Larger builders such
 * as Thunder, HouseDoor, ThrownOut, WingsGift, Portal, Balloon and Ending each set up a scene that
 * two or more tests then drive in different ways. Within a test the Run durations add up, so
 * changing one moves every later check.
 */
using System;
using GAF.Core;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// G. Cutscenes, endings and special levels.
public class CutscenesTests : Host
{
	/// <summary>
	/// Loads the scene at this build index and takes one step so the load has happened before the
	/// test adds its own objects. The two door tests differ in the index they pass and assert
	/// different outcomes.
	/// </summary>
	static void InBuild(int index) { SceneManager.LoadScene(index); Simulation.Step(); }

	/// <summary>
	/// Shorthand over Host.Make. With no component types the result is an empty object, used as a
	/// target position, parent or placeholder reference.
	/// </summary>
	static GameObject Obj(string name, Vector3 at = default(Vector3), params Type[] components) { return Make(name, at, components); }

	/// <summary>
	/// Creates an object holding one component and returns that component, so the test can set
	/// fields on it straight away.
	/// </summary>
	static T Add<T>(string name, Vector3 at = default(Vector3)) where T : Component { return Make(name, at, typeof(T)).GetComponent<T>(); }

	/// <summary>
	/// Every zone is a 1 by 2 trigger carrying the component under test. Tests fire it by moving
	/// the player onto the zone's position.
	/// </summary>
	static T Zone<T>(string name, Vector3 at) where T : Component { return Trigger(name, at, new Vector2(1, 2), typeof(T)).GetComponent<T>(); }

	/// <summary>
	/// A ground 40 wide and 1 thick, centred one unit below the origin, where most of these tests
	/// place their player bodies.
	/// </summary>
	static void Floor() { Ground(new Vector3(0, -1, 0), new Vector2(40, 1)); }

	/// <summary>
	/// Fails the test if anything was recorded in Simulation.Errors during the run.
	/// </summary>
	static void NoErrors() { Assert.Empty(Simulation.Errors); }

	/// <summary>
	/// The alpha passed in is what A reads back. Alpha 0 gives a sprite whose fade-in can be
	/// measured, and Color.black or Color.white gives one that starts fully opaque.
	/// </summary>
	static GameObject Sprite(string name, Color color) { SpriteRenderer s = Add<SpriteRenderer>(name); s.color = color; return s.gameObject; }

	/// <summary>
	/// Reads the alpha of the object's SpriteRenderer colour. It throws on an object without a
	/// SpriteRenderer, so it is used only on objects built with one.
	/// </summary>
	static float A(GameObject go) { return go.GetComponent<SpriteRenderer>().color.a; }

	/// <summary>A sound the game fades with AudioAutoFade.</summary>
	static AudioSource Faded(string name) { return Make(name, Vector3.zero, typeof(AudioSource), typeof(SetAudioVolumeFromOptions)).GetComponent<AudioSource>(); }

	/// <summary>
	/// Particle systems are handed to cutscene fields so tests can read isPlaying and particleCount
	/// afterwards.
	/// </summary>
	static ParticleSystem Particles(string name) { return Add<ParticleSystem>(name); }

	/// <summary>
	/// Makes the body kinematic so it stays wherever the test puts it instead of falling. The
	/// object must already have a Rigidbody2D.
	/// </summary>
	static GameObject Still(GameObject body) { body.GetComponent<Rigidbody2D>().isKinematic = true; return body; }

	/// <summary>
	/// Reads the current subtitle text from the object named Subtitles. Every test that reads it
	/// calls Subtitles() beforehand.
	/// </summary>
	static string Line() { return GameObject.Find("Subtitles").GetComponent<Text>().text; }

	/// <summary>
	/// Returns only the out flag from GetAchievement and discards the call's own bool result.
	/// </summary>
	static bool Achieved(string id) { bool got; SteamUserStats.GetAchievement(id, out got); return got; }

	/// <summary>Half a second of the scene, then the player steps into the trigger at the origin.</summary>
	static void Enter(GameObject ply) { Run(0.5f); ply.transform.position = Vector3.zero; Run(0.1f); }

	/// <summary>
	/// Checks x and y separately against the same bound, so the allowed area is a square around the
	/// target, not a circle. The failure message carries the object's name and its actual position.
	/// </summary>
	static void Near(GameObject go, float x, float y, float within)
	{
		Vector3 p = go.transform.position;
		Assert.True(Math.Abs(p.x - x) < within && Math.Abs(p.y - y) < within, go.name + " at " + p);
	}

	/// <summary>
	/// Builds the lightning rig used by the interphase intro and the interphase house door. It
	/// makes a player sprite whose FadeWall points at a new main camera, a boy sprite, and a
	/// thunder object with its own sprite and AudioSource that is given both. Tests watch the
	/// thunder's alpha and sound and the two sprites' alphas to see the swap.
	/// </summary>
	static ThunderBehaviour Thunder(out GameObject ply, out GameObject boy)
	{
		ply = Obj("Ply", Vector3.zero, typeof(SpriteRenderer), typeof(FadeWall));
		ply.GetComponent<FadeWall>().mainCam = MainCamera(Vector3.zero);
		// The boy starts at alpha 0, so a read of exactly 1 later shows the lightning has brought
		// him in.
		boy = Sprite("Boy", new Color(1, 1, 1, 0));
		ThunderBehaviour thunder = Obj("Thunder", Vector3.zero, typeof(SpriteRenderer), typeof(AudioSource), typeof(ThunderBehaviour)).GetComponent<ThunderBehaviour>();
		thunder.ply = ply;
		thunder.boy = boy;
		return thunder;
	}

	/// <summary>
	/// Drives the build-index 3 intro along its whole timeline. The trailing comments give
	/// cumulative time: 1 + 2.6 = 3.6 s, then 3.6 + 4 + 8 + 4 = 19.6 s, then 31.7, 33.4 and 35.4 s.
	/// Each check sits just after a Run, so shortening any earlier Run shifts every later assertion
	/// against the scene's own timing.
	/// </summary>
	[Fact]
	public void G01_InterphaseIntroFadesQuotesSwapsBoyAndCallsTheLight()
	{
		// The intro is later expected to store levelToLoad as 3, the same index loaded here.
		InBuild(3);
		GameObject ply, boy;
		ThunderBehaviour thunder = Thunder(out ply, out boy);
		IntroBehaviour intro = Add<IntroBehaviour>("Intro");
		intro.bg = UI<Image>("Bg", Vector3.zero);
		intro.quote1 = UI<Image>("Quote1", Vector3.zero);
		intro.quote2 = UI<Image>("Quote2", Vector3.zero);
		Run(1f);
		// One second in, the intro has written poceo as 1 and levelToLoad as 3, and the background
		// image is still fully opaque to two decimals.
		Assert.Equal(1f, PlayerPrefs.GetFloat("poceo"));
		Assert.Equal(3f, PlayerPrefs.GetFloat("levelToLoad"));
		Assert.Equal(1f, intro.bg.color.a, 2);
		Run(2.6f);                                   // 3.6 s: the first fade-out brought thunder
		// The thunder sprite is more than half visible with its sound playing, while the
		// background has faded below half.
		Assert.True(A(thunder.gameObject) > 0.5f && thunder.GetComponent<AudioSource>().isPlaying && intro.bg.color.a < 0.5f);
		Run(4f);
		// By 7.6 s the first quote is past 0.3 alpha. At 15.6 s it is back below 0.1, and the
		// second quote rises at 19.6 s.
		Assert.True(intro.quote1.color.a > 0.3f);
		Run(8f);
		Assert.True(intro.quote1.color.a < 0.1f);
		Run(4f);                                     // 19.6 s
		Assert.True(intro.quote2.color.a > 0.3f);
		Run(12.1f);                                  // 31.7 s: lightning swaps boy and player
		// The exact-equality checks require the boy at alpha exactly 1 and the player at exactly 0
		// at this instant. The hope light has not been called yet.
		Assert.True(A(boy) == 1 && A(ply) == 0 && !HopeLightAppear.hopeLightShowUp);
		Run(1.7f);                                   // 33.4 s
		// 1.7 s later the player sprite is back above 0.9 and hopeLightShowUp has flipped.
		// startGame stays false for two more seconds.
		Assert.True(A(ply) > 0.9f && HopeLightAppear.hopeLightShowUp && !IntroBehaviour.startGame);
		Run(2f);                                     // 35.4 s
		Assert.True(IntroBehaviour.startGame && PlayerBehaviourInterphaseI.getUp);
		NoErrors();
	}

	/// <summary>
	/// Puts every rig the crow sequence touches onto one camera. These are a small trigger box 3
	/// units below it, an EdgeCollider2D, a CameraFollowPlayer aimed at a body far below,
	/// FadeToHouse set to lerp back to 2.06, and CameraFollowCrow. The test then runs ten seconds,
	/// and after that 1500 single steps while it tracks the widest orthographic size.
	/// </summary>
	[Fact]
	public void G02_CrowLeadsTheCameraThenZoomsOutAndIntoTheHouse()
	{
		// Registers the named iTween path with three points running from x = 20 to x = 40.
		iTweenPath.Register("FireFlyPath", new[] { new Vector3(20, 5, 0), new Vector3(30, 2, 0), new Vector3(40, 2, 0) });
		Camera cam = MainCamera(Vector3.zero);
		// The starting size equals sizeToFadeTo. A final size of 2.06 therefore proves nothing
		// alone, which is why the loop below records the widest size to show the camera widened
		// and came back.
		cam.orthographicSize = 2.06f;
		BoxCollider2D view = cam.gameObject.AddComponent<BoxCollider2D>();
		view.isTrigger = true;
		view.size = new Vector2(4, 1);
		view.offset = new Vector2(0, -3);
		cam.gameObject.AddComponent<EdgeCollider2D>();
		// The followed player body sits at y = -50, far from the crow's path.
		cam.gameObject.AddComponent<CameraFollowPlayer>().Player = PlayerBody(new Vector3(0, -50, 0));
		FadeToHouse house = cam.gameObject.AddComponent<FadeToHouse>();
		house.Lerp = true;
		house.sizeToFadeTo = 2.06f;
		house.sizeLerpSpeed = 50;
		Add<CanvasesController>("Canvases").canvases = new[] { Obj("Canvas") };
		// A kinematic crow with a 0.5 by 0.5 box. Its two camera targets sit at z = -10, and the
		// test later expects the camera at the second one's position exactly, z included.
		GameObject crow = Still(Obj("Crow", new Vector3(0, 5, 0), typeof(Rigidbody2D), typeof(BoxCollider2D)));
		crow.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		CrowMovement moves = crow.AddComponent<CrowMovement>();
		moves.whereCamera1 = Obj("Where1", new Vector3(28, 8, -10)).transform;
		moves.whereCamera2 = Obj("Where2", new Vector3(32, 7, -10)).transform;
		cam.gameObject.AddComponent<CameraFollowCrow>().Crow = crow;
		FadeWall wall = Obj("Wall", Vector3.zero, typeof(SpriteRenderer), typeof(FadeWall)).GetComponent<FadeWall>();
		wall.mainCam = cam;
		wall.fadeSpeed = 5;
		AudioSource rain = Obj("Rain", Vector3.zero, typeof(AudioSource), typeof(SilentRain)).GetComponent<AudioSource>();
		Run(10f);
		// After ten seconds the camera trails the crow on x by between 0 and 1 unit (camera x
		// minus crow x lies in -1..0). The size is still 2.06 and the static followCrow flag is
		// set.
		Assert.InRange(cam.transform.position.x - crow.transform.position.x, -1f, 0f);
		Assert.True(cam.orthographicSize == 2.06f && CameraFollowCrow.followCrow);
		// widest starts at 0 and only grows. It must reach 6.06, four above the start, before the
		// size settles back at 2.06.
		float widest = 0;
		for (int i = 0; i < 25 * 60; i++)
		{
			Simulation.Step();
			widest = Math.Max(widest, cam.orthographicSize);
		}
		Assert.Equal(6.06f, widest, 2);
		Assert.Equal(2.06f, cam.orthographicSize, 2);
		// Assert.Equal compares Vector3 with its exact Equals, so the camera must be set to
		// whereCamera2 rather than eased close to it.
		Assert.Equal(new Vector3(32, 7, -10), cam.transform.position);
		// At the end followCrow has been cleared, and the wall sprite fading at speed 5 is nearly
		// transparent.
		Assert.True(!CameraFollowCrow.followCrow && A(wall.gameObject) < 0.05f);
		// The SilentRain source has been turned down into a narrow band from 0.03 to 0.05, not to
		// zero.
		Assert.InRange(rain.volume, 0.03f, 0.05f);
		NoErrors();
	}

	/// <summary>
	/// Here inverseLerp is set instead of Lerp, with a target of 6.06 above the starting 2.06.
	/// After 0.3 s the size must be partway, between 3 and 6. After 2.3 s it must equal 6.06 when
	/// both are rounded to one decimal. So the size eases toward the target instead of jumping.
	/// </summary>
	[Fact]
	public void G02_FadeToHouseInItsInverseLerpModeEasesTheCameraSizeToItsTarget()
	{
		Camera cam = MainCamera(Vector3.zero);
		cam.orthographicSize = 2.06f;
		FadeToHouse house = cam.gameObject.AddComponent<FadeToHouse>();
		house.inverseLerp = true;
		house.sizeToFadeTo = 6.06f;
		house.sizeLerpSpeed = 5;
		// A CanvasesController with one canvas is present in each test here that uses FadeToHouse.
		Add<CanvasesController>("Canvases").canvases = new[] { Obj("Canvas") };
		Run(0.3f);
		Assert.InRange(cam.orthographicSize, 3f, 6f);
		Run(2f);
		Assert.Equal(6.06f, cam.orthographicSize, 1);
		NoErrors();
	}

	/// <summary>
	/// The player body starts kinematic at x = -3 and is moved into the Final zone after a second.
	/// One second later the trapdoor copy stands at a fixed point, the player's animator looks
	/// down, movement is locked and the first subtitle is shown. Once the lines are stepped
	/// through, movement returns, the zone is destroyed and the trapdoor's animator runs at double
	/// speed.
	/// </summary>
	[Fact]
	public void G03_TrapdoorTalkHoldsThePlayerThenSpeedsUpTheDoorOnScreen()
	{
		Subtitles();
		// An object named HopeLight with an AudioSource is placed in the scene before the zone
		// fires.
		Obj("HopeLight", Vector3.zero, typeof(AudioSource));
		GameObject ply = Still(PlayerBody(new Vector3(-3, 0, 0)));
		FinalCollider zone = Zone<FinalCollider>("Final", Vector3.zero);
		// MakePrefab turns the object into a template. Unity names instantiated copies with a
		// (Clone) suffix, which is how the test finds the shown trapdoor.
		zone.trapDoor = Simulation.MakePrefab(Obj("TrapDoor", Vector3.zero, typeof(Animator)));
		Run(1f);
		ply.transform.position = Vector3.zero;
		Run(1f);
		GameObject shown = GameObject.Find("TrapDoor(Clone)");
		Assert.Equal(new Vector3(2.3f, -0.26f, 0), shown.transform.position);
		Assert.True(ply.GetComponent<Animator>().GetBool("lookDown") && !PlayerBehaviourInterphaseI.canPlyMove);
		Assert.StartsWith("Here we go, follow me now", Line());
		StepLines();
		Run(0.5f);
		// zone == null uses Unity's destroyed-object equality, so it holds once the FinalCollider
		// has been destroyed.
		Assert.True(PlayerBehaviourInterphaseI.canPlyMove && zone == null);
		Assert.Equal(2f, shown.GetComponent<Animator>().speed);
		NoErrors();
	}

	/// <summary>
	/// Builds a door Animator with a 1 by 2 doorway trigger carrying DestroyColliders as its child.
	/// Left and Right box colliders, also children of the door, sit three units up, and a floor is
	/// added. The Animator goes back through out for the closeDoor checks, and the DestroyColliders
	/// is returned for the side-collider checks.
	/// </summary>
	static DestroyColliders HouseDoor(out Animator door)
	{
		door = Add<Animator>("Door");
		GameObject zone = Trigger("Doorway", Vector3.zero, new Vector2(1, 2));
		// Parenting the doorway under the door means that destroying the door object also removes
		// the trigger and both side colliders, by Unity's parent-child rules.
		zone.transform.parent = door.transform;
		DestroyColliders dc = zone.AddComponent<DestroyColliders>();
		dc.leftDoor = Child(door.gameObject, "Left", new Vector3(-1, 3, 0), typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
		dc.rightDoor = Child(door.gameObject, "Right", new Vector3(1, 3, 0), typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
		Floor();
		return dc;
	}

	/// <summary>
	/// In build scene 3 with NePustajIskakanjeVise preset to 1, entering the doorway switches off
	/// both player colliders and sets gravityScale to 0.1. Later the door closes and the last
	/// thunder plays, with the key still 1. 2.4 s after that the key has been deleted and
	/// indexToLoad is 4, and after 1.2 s more the loading scene is active.
	/// </summary>
	[Fact]
	public void G04_InterphaseHouseDoorSwallowsThePlayerAndLoadsActOne()
	{
		InBuild(3);
		PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
		Animator door;
		HouseDoor(out door);
		// The extra CircleCollider2D lets the test see that both kinds of collider on the player
		// are turned off, not just the box.
		GameObject ply = PlayerBody(new Vector3(-3, 0, 0)), look, boy;
		ply.AddComponent<CircleCollider2D>();
		// The thunder rig brings its own player sprite, kept here as look and separate from the
		// walking body. Only the boy and the thunder audio are checked.
		ThunderBehaviour thunder = Thunder(out look, out boy);
		Enter(ply);
		Run(0.4f);
		// 0.4 s after Enter, both the BoxCollider2D and the CircleCollider2D on the player must be
		// disabled.
		Assert.False(ply.GetComponent<BoxCollider2D>().enabled || ply.GetComponent<CircleCollider2D>().enabled);
		Assert.Equal(0.1f, ply.GetComponent<Rigidbody2D>().gravityScale);
		Run(1.5f);
		Assert.True(door.GetBool("closeDoor"));
		Run(1.1f);                                   // the last thunder swaps boy and player
		Assert.True(A(boy) == 1 && thunder.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1f, PlayerPrefs.GetFloat("NePustajIskakanjeVise"));
		Run(2.4f);
		// HasKey being false means the key was deleted, not merely set to 0.
		Assert.False(PlayerPrefs.HasKey("NePustajIskakanjeVise"));
		Assert.Equal(4, LevelLoader.indexToLoad);
		Run(1.2f);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		NoErrors();
	}

	/// <summary>
	/// The same door in build scene 6. The player is moved from the origin to x = 3 instead of
	/// going through Enter. Here the side colliders go off while the player's own box collider
	/// stays on. The door closes, and the whole door object still exists 5.4 s after the move but
	/// is gone by 5.7 s. No scene change is checked.
	/// </summary>
	[Fact]
	public void G04_DoorElsewhereShutsBehindThePlayerAndGoes()
	{
		InBuild(6);
		Animator door;
		DestroyColliders dc = HouseDoor(out door);
		GameObject ply = PlayerBody(Vector3.zero);
		Run(0.5f);
		ply.transform.position = new Vector3(3, 0, 0);
		Run(0.1f);
		// Three conditions in one check: left collider off, right collider off, and the player's
		// box collider still on.
		Assert.False(dc.leftDoor.enabled || dc.rightDoor.enabled || !ply.GetComponent<BoxCollider2D>().enabled);
		Run(1.5f);
		Assert.True(door.GetBool("closeDoor"));
		Run(3.8f);
		Assert.False(door == null);
		Run(0.3f);
		Assert.True(door == null);
		NoErrors();
	}

	/// <summary>
	/// Loads build scene 4 and wires Act1Level1Behaviour with a hope light carrying a faded
	/// AudioSource, a LensFlare and HopeLightAppear. It adds a player body at x = -5, an intro
	/// ground edge, a trapdoor prefab and two more faded sources. The light's AudioSource doubles
	/// as hopeVoice.
	/// </summary>
	static Act1Level1Behaviour ThrownOut(out GameObject light, out GameObject ply)
	{
		InBuild(4);
		MainCamera(Vector3.zero);
		Subtitles();
		light = Faded("HopeLight").gameObject;
		light.AddComponent<LensFlare>();
		light.AddComponent<HopeLightAppear>();
		Act1Level1Behaviour intro = Add<Act1Level1Behaviour>("Intro");
		intro.hopeLight = light;
		intro.player = ply = PlayerBody(new Vector3(-5, 0, 0));
		intro.introGround = Obj("IntroGround", new Vector3(0, -1, 0), typeof(EdgeCollider2D));
		intro.trapDoor = Simulation.MakePrefab(Obj("TrapDoor"));
		intro.hopeVoice = light.GetComponent<AudioSource>();
		intro.pticice = Faded("Birds");
		intro.introMusic = Faded("Music");
		return intro;
	}

	/// <summary>
	/// A stray checkpointX is planted first so the test can see the opening clear it. At 0.5 s
	/// levelToLoad is 4, the key is gone, the trapdoor copy is at (2.8, 3.5) and the player is
	/// kinematic and locked. By 4.5 s the body is released and has moved right, and the light has
	/// risen with its flare on. The talk begins with movement allowed and camera following off.
	/// After it the light leaves, the intro switches off and following resumes.
	/// </summary>
	[Fact]
	public void G05_ActOneOpensWithThePlayerThrownOutAndTheLightTalking()
	{
		PlayerPrefs.SetFloat("checkpointX", 9);
		GameObject light, ply;
		Act1Level1Behaviour intro = ThrownOut(out light, out ply);
		Run(0.5f);
		Assert.Equal(4f, PlayerPrefs.GetFloat("levelToLoad"));
		Assert.False(PlayerPrefs.HasKey("checkpointX"));
		Assert.Equal(new Vector3(2.8f, 3.5f, 0), GameObject.Find("TrapDoor(Clone)").transform.position);
		Assert.True(ply.GetComponent<Rigidbody2D>().isKinematic && !PlayerBehaviour.canPlyMove);
		Run(4f);
		// The body started at x = -5, so x > 0.5 means it has been carried more than 5.5 units to
		// the right.
		Assert.True(!ply.GetComponent<Rigidbody2D>().isKinematic && ply.transform.position.x > 0.5f);
		Assert.True(light.transform.position.y > 2f && light.GetComponent<LensFlare>().enabled);
		Run(2f);
		Assert.StartsWith("You must be wondering", Line());
		// While the light talks, movement is already allowed but the camera no longer follows the
		// player.
		Assert.True(PlayerBehaviour.canPlyMove && !CameraFollowPlayer.followPlayerStatic);
		StepLines();
		Run(2f);
		Assert.True(light.transform.position.x > 10f && !intro.gameObject.activeSelf);
		Assert.True(light.GetComponent<HopeLightAppear>().enabled && CameraFollowPlayer.followPlayerStatic);
		// The intro music is playing and already above half volume.
		Assert.True(intro.introMusic.isPlaying && intro.introMusic.volume > 0.5f);
		NoErrors();
	}

	/// <summary>
	/// With NePustajIskakanjeVise set, the intro switches itself off within half a second and no
	/// trapdoor copy is made. HopeLightAppear, disabled by the test beforehand, is enabled again.
	/// </summary>
	[Fact]
	public void G05_SeenOpeningTurnsItselfOff()
	{
		PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
		GameObject light, ply;
		Act1Level1Behaviour intro = ThrownOut(out light, out ply);
		light.GetComponent<HopeLightAppear>().enabled = false;
		Run(0.5f);
		Assert.True(!intro.gameObject.activeSelf && light.GetComponent<HopeLightAppear>().enabled);
		Assert.Null(GameObject.Find("TrapDoor(Clone)"));
	}

	/// <summary>
	/// Builds the wings-gift zone at x = 20, with a ground 40 wide centred there, the camera at
	/// (20, 20) and a Player at x = 10. The hope light is set up as in act one. There are one
	/// flower with a Bloom clip, a butterfly group, two camera butterflies, and Stem and Title
	/// sprites that both start at alpha 0. Two faded sounds and a fade cube complete the scene.
	/// </summary>
	static IntroTriggerBehaviour WingsGift(out GameObject ply)
	{
		MainCamera(new Vector3(20, 20, -10));
		Subtitles();
		Ground(new Vector3(20, -1, 0), new Vector2(40, 1));
		ply = Player(new Vector3(10, 0, 0));
		IntroTriggerBehaviour gift = Zone<IntroTriggerBehaviour>("WingsGift", new Vector3(20, 0, 0));
		gift.hopeLight = Faded("HopeLight").gameObject;
		gift.hopeLight.AddComponent<LensFlare>();
		gift.hopeLight.AddComponent<HopeLightAppear>();
		gift.flowers = new[] { Obj("Flower") };
		// Bloom is registered with 0 and 90 as its bounds. The skip test expects the flower parked
		// at a frame between 60 and 64.
		Clip<GAFBakedMovieClip>(gift.flowers[0], "Bloom", 0, 90);
		gift.butterflies = new[] { Obj("Butterflies") };
		Child(gift.butterflies[0], "Butterfly", Vector3.zero, typeof(GAFBakedMovieClip));
		gift.cameraButterfly1 = Add<GAFBakedMovieClip>("CamButterfly1").gameObject;
		gift.cameraButterfly2 = Add<GAFBakedMovieClip>("CamButterfly2").gameObject;
		gift.stabiljke = new[] { Sprite("Stem", new Color(1, 1, 1, 0)) };
		gift.naslov = Sprite("Title", new Color(1, 1, 1, 0)).AddComponent<NaslovBehavior>();
		gift.cveceAudio = Faded("FlowerSound");
		gift.introMusic = Faded("IntroMusic");
		gift.fadeCube = Obj("FadeCube");
		return gift;
	}

	/// <summary>
	/// The player, moved to x = 19.8 inside the zone, is locked and pulled to x = 20, and
	/// FlowersBloomed is stored as 1. The flower clip plays, the stem appears and the title fades
	/// in. The light then shows up and talks, lifts the player to about (23.25, 22.5) and sets it
	/// down near y = 21 before a second talk. At the end gliding, movement and following are on,
	/// WINGED_CRUSADER is unlocked and the zone is destroyed.
	/// </summary>
	[Fact]
	public void G06_FlowersBloomAndTheLightGivesThePlayerWings()
	{
		GameObject ply;
		IntroTriggerBehaviour gift = WingsGift(out ply);
		Run(0.5f);
		// 19.8 is just left of the zone centre. The pull to 20 is then checked to one decimal.
		ply.transform.position = new Vector3(19.8f, 0, 0);
		Run(4f);
		Assert.True(!PlayerBehaviour.canPlyMove && PlayerPrefs.GetInt("FlowersBloomed") == 1);
		Assert.Equal(20f, ply.transform.position.x, 1);
		Assert.True(gift.flowers[0].GetComponent<GAFBakedMovieClip>().isPlaying() && A(gift.stabiljke[0]) > 0);
		Run(4f);
		Assert.True(A(gift.naslov.gameObject) > 0.3f);
		Run(10f);
		Assert.True(HopeLightAppear.hopeLightShowUp);
		Assert.StartsWith("Beautiful", Line());
		StepLines();
		Run(5.5f);                                   // lifted
		// The lifted position is allowed 0.5 on each axis, and the landing below allows 0.3.
		Near(ply, 23.25f, 22.5f, 0.5f);
		Run(2f);                                     // set down
		Near(ply, 23.25f, 21f, 0.3f);
		Run(3.2f);
		Assert.StartsWith("There we go!", Line());
		StepLines();
		Run(0.5f);
		Assert.True(PlayerBehaviour.canPlyMove && PlayerBehaviour.canGlide && CameraFollowPlayer.followPlayerStatic);
		Assert.True(Achieved("WINGED_CRUSADER") && gift == null);
		NoErrors();
	}

	/// <summary>
	/// With NePustajIntroAnimaciju set, after 0.1 s both the zone and the fade cube are inactive,
	/// and the flower clip rests on a frame from 60 to 64. Walking into the zone afterwards leaves
	/// the player free. FlowersBloomed reads 0, which GetInt also returns for an absent key.
	/// </summary>
	[Fact]
	public void G06_SeenWingsGiftSkipsToBloomedFlowers()
	{
		PlayerPrefs.SetFloat("NePustajIntroAnimaciju", 1);
		GameObject ply;
		IntroTriggerBehaviour gift = WingsGift(out ply);
		Run(0.1f);
		Assert.False(gift.gameObject.activeSelf || gift.fadeCube.activeSelf);
		Assert.InRange(gift.flowers[0].GetComponent<GAFBakedMovieClip>().currentFrameNumber, 60u, 64u);
		ply.transform.position = new Vector3(20, 0, 0);
		Run(4f);
		Assert.True(PlayerBehaviour.canPlyMove && PlayerPrefs.GetInt("FlowersBloomed") == 0);
	}

	/// <summary>
	/// Counts Start calls across all instances in one static, so a prefab built from it reveals how
	/// many copies have started. Both users reset made to 0 first.
	/// </summary>
	class Spawned : MonoBehaviour
	{
		public static int made;
		void Start() { made++; }
	}

	/// <summary>
	/// Timeline after the kinematic player is placed in the flower's trigger. At 0.1 s movement is
	/// locked. At 0.6 s the butterfly animator speed is 1 and the flower's is 0. At 1.6 s the
	/// flower's speed is 1 and no swarm has started. At 3.6 s two to five swarms exist and the
	/// title is fading in. Movement returns between 7.4 and 7.65 s, with 22 to 31 swarms made.
	/// Leaving and re-entering spawns nothing more.
	/// </summary>
	[Fact]
	public void G07_GiantFlowerHoldsThePlayerWhileSwarmsFlyOut()
	{
		Spawned.made = 0;
		MainCamera(Vector3.zero);
		BigAssFlowerBehavior flower = Trigger("Flower", Vector3.zero, new Vector2(1, 2), typeof(Animator), typeof(BigAssFlowerBehavior)).GetComponent<BigAssFlowerBehavior>();
		flower.butterfly = Add<Animator>("Butterfly").gameObject;
		flower.FlyingButterfliesPrefab = Simulation.MakePrefab(Add<Spawned>("Swarm").gameObject);
		flower.Naslov = Obj("Title", Vector3.zero, typeof(SpriteRenderer), typeof(NaslovBehavior));
		// Movement is forced on first, so the false read at 0.1 s shows that the flower cleared
		// it.
		PlayerBehaviour.canPlyMove = true;
		GameObject ply = Still(PlayerBody(Vector3.zero));
		Run(0.1f);
		Assert.False(PlayerBehaviour.canPlyMove);
		Run(0.5f);
		Assert.Equal(1f, flower.butterfly.GetComponent<Animator>().GetFloat("speed"));
		Assert.Equal(0f, flower.GetComponent<Animator>().GetFloat("speed"));
		Run(1f);
		Assert.True(flower.GetComponent<Animator>().GetFloat("speed") == 1 && Spawned.made == 0);
		Run(2f);                                     // 3.6 s: swarms since 3 s, title in
		Assert.InRange(Spawned.made, 2, 5);
		Assert.True(flower.Naslov.GetComponent<NaslovBehavior>().fadeIn);
		Run(3.8f);
		Assert.False(PlayerBehaviour.canPlyMove);
		Run(0.25f);
		// The count is kept here so the re-entry below can prove no further swarms were made.
		int made = Spawned.made;
		Assert.True(PlayerBehaviour.canPlyMove);
		Assert.InRange(made, 22, 31);
		ply.transform.position = new Vector3(5, 0, 0);
		Run(1f);
		ply.transform.position = Vector3.zero;
		Run(2f);
		Assert.True(PlayerBehaviour.canPlyMove && made == Spawned.made);
		NoErrors();
	}

	/// <summary>
	/// The hands zone sits at x = 272 above a ground at y = 38.9, with the hands and eyes inactive.
	/// Entering locks the player, shows the eyes and sets EndTalkAct1.wingsTornOff. By 7.5 s both
	/// hands are active and the player is held near (275.97, 39.977). Next, 5 * 60 single steps,
	/// which the trailing comments count as five seconds, must hold two vignette beats. At 20.5 s
	/// the player is free at speed 20 and the black sprite fades, then is destroyed.
	/// </summary>
	[Fact]
	public void G08_HandsTearTheWingsOffAndLeaveThePlayerGrounded()
	{
		Camera cam = MainCamera(new Vector3(276, 42, -10));
		UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vignette = cam.gameObject.AddComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
		vignette.intensity = 0.2f;
		// VignetteBeat acts on an intensity that starts at 0.2. The loop below counts how often it
		// climbs past 0.4.
		cam.gameObject.AddComponent<VignetteBeat>();
		Ground(new Vector3(276, 38.9f, 0), new Vector2(40, 1));
		GameObject ply = Player(new Vector3(268, 40, 0));
		EndingBehaviour end = Zone<EndingBehaviour>("Hands", new Vector3(272, 40, 0));
		end.ply = ply;
		end.rightHand = Obj("RightHand");
		end.leftHand = Obj("LeftHand");
		end.eyes = Obj("Eyes");
		foreach (GameObject go in new[] { end.rightHand, end.leftHand, end.eyes }) go.SetActive(false);
		end.featherParticles = Particles("Feathers");
		end.featherParticles2 = Particles("Feathers2");
		end.portalParticles = Particles("Portal");
		end.portalParticles2 = Particles("Portal2");
		end.blacksToFade = new[] { Sprite("Black", Color.black) };
		end.rainSong = Faded("Rain");
		end.bossShowsUp = Faded("Boss");
		end.wingTorn = Faded("WingTorn");
		Run(0.5f);
		ply.transform.position = new Vector3(272, 40, 0);
		Run(1f);
		Assert.True(!PlayerBehaviour.canPlyMove && end.eyes.activeSelf && EndTalkAct1.wingsTornOff);
		Run(6.5f);                                   // 7.5 s in: held up by the first hand
		Assert.True(end.rightHand.activeSelf && end.leftHand.activeSelf);
		Near(ply, 275.97f, 39.977f, 0.15f);
		int beats = 0;
		for (int i = 0; i < 5 * 60; i++)
		{
			// A beat counts only on an upward crossing, because high is sampled before each step.
			// A value that stays above 0.4 across several steps counts once. For example, readings
			// 0.3, 0.5, 0.6, 0.3 and 0.45 give two beats.
			bool high = vignette.intensity > 0.4f;
			Simulation.Step();
			if (!high && vignette.intensity > 0.4f) beats++;
		}
		Assert.Equal(2, beats);
		// Each feather system holds exactly 200 particles by this point.
		Assert.True(end.featherParticles.particleCount == 200 && end.featherParticles2.particleCount == 200);
		Assert.True(ply.GetComponent<Animator>().GetBool("thrown"));
		Run(8f);                                     // 20.5 s in
		Assert.True(ply.transform.position.x < 275.9f);
		Assert.Equal(39.9f, ply.transform.position.y, 1);
		Assert.True(PlayerBehaviour.canPlyMove && ply.GetComponent<PlayerBehaviour>().moveSpeed == 20);
		// This is EndingBehaviour's own wingsTornOff static, distinct from the EndTalkAct1 flag
		// checked at entry.
		Assert.True(EndingBehaviour.wingsTornOff && CameraFollowPlayer.followPlayerStatic && A(end.blacksToFade[0]) < 0.05f);
		Run(2f);
		Assert.True(end.blacksToFade[0] == null);
		NoErrors();
		// The grounded player turns canJump back on; the zone keeps jump and glide off.
		Trigger("NoWings", ply.transform.position, new Vector2(1, 2), typeof(DisableJumpAndGlide));
		Run(0.1f);
		// Both flags are forced on 0.1 s after the player is already inside NoWings. One step
		// later both are off again, so the zone keeps clearing them while the player stays, not
		// only on entry.
		PlayerBehaviour.canJump = PlayerBehaviour.canGlide = true;
		Simulation.Step();
		Assert.False(PlayerBehaviour.canJump || PlayerBehaviour.canGlide);
	}

	/// <summary>
	/// The banner has an AudioSource and a background image. One Text serves as both objectiveText
	/// and changeableObjectiveText, so the test sees the same text whichever field the code writes.
	/// </summary>
	static NewObjective Banner()
	{
		NewObjective banner = Obj("Objective", Vector3.zero, typeof(AudioSource)).AddComponent<NewObjective>();
		banner.background = UI<Image>("ObjectiveBg", Vector3.zero);
		banner.objectiveText = banner.changeableObjectiveText = UI<Text>("ObjectiveText", Vector3.zero);
		return banner;
	}

	/// <summary>
	/// 3.4 s after entering the EndTalk zone, the player is kinematic and the hope light is shown.
	/// The loop then records each new subtitle, checks that the player stays locked, waits 0.5 s
	/// and taps E. It stops when CutsceneDialog.doneTalking is set or after 40 rounds. Exactly nine
	/// distinct lines must appear, the ninth starting with Now cheer up!. Three seconds later the
	/// player is free at speed 80 without gliding, and the objective text is set.
	/// </summary>
	[Fact]
	public void G09_ActOneMonologueFreesThePlayerWithANewObjective()
	{
		MainCamera(Vector3.zero);
		Subtitles();
		NewObjective banner = Banner();
		Floor();
		GameObject ply = Player(new Vector3(-3, 0, 0));
		EndTalkAct1 talk = Zone<EndTalkAct1>("EndTalk", Vector3.zero);
		talk.ply = ply;
		talk.plyAnim = ply.GetComponent<Animator>();
		Enter(ply);
		Run(3.4f);
		Assert.True(ply.GetComponent<Rigidbody2D>().isKinematic && HopeLightAppear.hopeLightShowUp);
		var lines = new System.Collections.Generic.List<string>();
		// The 40-round cap stops the loop after at most 20 simulated seconds of waits if
		// doneTalking never flips.
		for (int i = 0; i < 40 && !CutsceneDialog.doneTalking; i++)
		{
			// Contains drops repeats when one line stays up across several taps. The list keeps
			// lines in the order they first appeared, so index 8 is the ninth distinct line.
			if (!lines.Contains(Line())) lines.Add(Line());
			Assert.False(PlayerBehaviour.canPlyMove);
			Run(0.5f);
			Tap(KeyCode.E);
		}
		Assert.Equal(9, lines.Count);
		Assert.StartsWith("Now cheer up!", lines[8]);
		Run(3f);
		Assert.True(PlayerBehaviour.canPlyMove && talk == null);
		Assert.False(ply.GetComponent<Rigidbody2D>().isKinematic || PlayerBehaviour.canGlide || HopeLightAppear.hopeLightShowUp);
		Assert.Equal(80f, ply.GetComponent<PlayerBehaviour>().moveSpeed);
		Assert.Equal("Find your wings!", banner.changeableObjectiveText.text);
		NoErrors();
	}

	/// <summary>
	/// In build scene 6 a hope light bobbing with MoveUpDown is shared by the subtitles and by the
	/// Finale trigger at y = -3. The start music is already playing. A body with SetPlyFall moving
	/// right is given a downward velocity, then halted 2.1 s after it appears, with the second
	/// canvas made current. The rest checks the bob, the dialogue, the trapdoor, the dimming light,
	/// the saved checkpoint and the load of index 8.
	/// </summary>
	[Fact]
	public void G10_ActTwoFinaleStopsTheFallAndTheLightBurnsOut()
	{
		InBuild(6);
		MainCamera(Vector3.zero);
		GameObject[] canvases = { Obj("Canvas0"), Obj("Canvas1") };
		Add<CanvasesController>("Canvases").canvases = canvases;
		MoveUpDown light = Obj("HopeLight", new Vector3(2, 0, 0), typeof(LensFlare)).AddComponent<MoveUpDown>();
		light.amplitude = 0.5f;
		light.speed = 90;
		Subtitles().hopeLight = light.gameObject;
		FallingFinalAnimations fin = Trigger("Finale", new Vector3(0, -3, 0), new Vector2(4, 1), typeof(FallingFinalAnimations)).GetComponent<FallingFinalAnimations>();
		fin.hopelight = light.gameObject;
		fin.hopeBody = Add<Animator>("HopeBody").gameObject;
		fin.trapDoor = Obj("TrapDoor");
		fin.trapDoor.SetActive(false);
		fin.HopelightPowerParticles = Particles("P1");
		fin.HopelightPowerParticles2 = Particles("P2");
		fin.PlayerPowerUpParticles = Particles("P3");
		fin.startMusic = Faded("StartMusic");
		fin.startMusic.clip = Sound("start", 2);
		fin.startMusic.Play();
		fin.loopingPads = Faded("Pads");
		fin.finalMusic = Faded("FinalMusic");
		Run(1f);
		Rigidbody2D body = PlayerBody(new Vector3(-1, 0, 0)).GetComponent<Rigidbody2D>();
		body.gameObject.AddComponent<SetPlyFall>();
		// Gravity is off and the velocity is purely horizontal, so the (3, -5) read 0.2 s later
		// can only come from SetPlyFall setting the vertical part.
		body.gravityScale = 0;
		body.velocity = new Vector2(3, 0);
		Run(0.2f);
		Assert.Equal(new Vector2(3, -5), body.velocity);
		Run(0.4f);
		Assert.True(SetPlyFall.stop && fin.HopelightPowerParticles.isPlaying);
		Run(1.5f);
		Assert.Equal(Vector2.zero, body.velocity);
		Assert.True(canvases[1].activeSelf && CanvasesController.currentCanvas == 1);
		float low = 99, high = -99;
		// Over 120 single steps the lowest and highest light y are recorded. A spread above 0.2
		// shows MoveUpDown, at amplitude 0.5 and speed 90, is still moving the light during the
		// talk.
		for (int i = 0; i < 120; i++)
		{
			Simulation.Step();
			low = Math.Min(low, light.transform.position.y);
			high = Math.Max(high, light.transform.position.y);
		}
		Assert.True(high - low > 0.2f, "the light bobs while it talks");
		Assert.False(fin.startMusic.isPlaying);
		StepLines();
		Assert.True(fin.PlayerPowerUpParticles.isPlaying);
		Run(1.6f);
		// 1.6 s after the lines end, the trapdoor is active and the hope body's animator has
		// startDeath set to 3.
		Assert.True(fin.trapDoor.activeSelf && fin.hopeBody.GetComponent<Animator>().GetFloat("startDeath") == 3);
		Run(3f);
		Assert.Equal(0f, light.GetComponent<LensFlare>().brightness, 3);
		Assert.Equal(0f, light.speed, 3);
		Assert.True(fin.loopingPads.isPlaying);
		// With the bob speed now 0, the light's y must be exactly unchanged one second later.
		float y = light.transform.position.y;
		Run(1f);
		Assert.Equal(y, light.transform.position.y);
		Run(3f);
		// Exact float equality, so the saved checkpoint must be these literal values.
		Assert.True(PlayerPrefs.GetFloat("checkpointX") == -2.823206f && PlayerPrefs.GetFloat("checkpointY") == -1.402618f);
		Assert.Equal(8, LevelLoader.indexToLoad);
		Run(1.2f);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		NoErrors();
	}

	/// <summary>
	/// Loads build scene 4 with a floor and a Player at x = -6. A music zone at x = -3 is set to
	/// fade its faded source in, and the portal zone at x = 3 has a door Animator that starts
	/// inactive. The music source is returned through out.
	/// </summary>
	static PortalToOtherworld Portal(out GameObject ply, out AudioSource music)
	{
		InBuild(4);
		Floor();
		ply = Player(new Vector3(-6, 0, 0));
		PreOtherworldMusic zone = Zone<PreOtherworldMusic>("MusicZone", new Vector3(-3, 0, 0));
		zone.preOtherworldMusic = music = Faded("PreOtherworld");
		zone.fadeIn = true;
		PortalToOtherworld portal = Zone<PortalToOtherworld>("Portal", new Vector3(3, 0, 0));
		portal.door = Add<Animator>("Door").gameObject;
		portal.door.SetActive(false);
		return portal;
	}

	/// <summary>
	/// Presets NePustajIntroAnimacijuOtherworldLevel1 and checkpointXOtherworld to watch the portal
	/// clear them. Standing in the music zone lifts the music above 0.9 volume. Entering the portal
	/// shows the door at animator speed 1.5, locks movement and following, makes the body kinematic
	/// and deletes the first key. Over 8.2 s the player rises 4.5 units while jumping, the other
	/// key is deleted, index 5 is queued and the loading scene follows.
	/// </summary>
	[Fact]
	public void G11_PortalLiftsThePlayerIntoTheOtherworld()
	{
		PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1);
		PlayerPrefs.SetFloat("checkpointXOtherworld", 7);
		GameObject ply;
		AudioSource music;
		PortalToOtherworld portal = Portal(out ply, out music);
		Run(0.5f);
		ply.transform.position = new Vector3(-3, 0, 0);
		Run(1.5f);
		Assert.True(music.isPlaying && music.volume > 0.9f);
		ply.transform.position = new Vector3(3, 0, 0);
		Run(0.5f);
		Assert.True(portal.door.activeSelf && portal.door.GetComponent<Animator>().speed == 1.5f);
		Assert.False(PlayerBehaviour.canPlyMove || CameraFollowPlayer.followPlayerStatic || !ply.GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(PlayerPrefs.HasKey("NePustajIntroAnimacijuOtherworldLevel1"));
		float y = ply.transform.position.y;
		Run(8.2f);
		Assert.Equal(y + 4.5f, ply.transform.position.y, 2);
		Assert.True(ply.GetComponent<Animator>().GetBool("jumping") && !PlayerPrefs.HasKey("checkpointXOtherworld"));
		Assert.Equal(5, LevelLoader.indexToLoad);
		Run(1.2f);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		NoErrors();
	}

	/// <summary>
	/// With ACTI_otherworldComplete set, within 0.1 s the portal is inactive and GameObject.Find
	/// cannot see MusicZone. Find skips inactive objects, so the zone is either gone or switched
	/// off.
	/// </summary>
	[Fact]
	public void G11_FinishedOtherworldRemovesPortalAndMusic()
	{
		PlayerPrefs.SetFloat("ACTI_otherworldComplete", 1);
		GameObject ply;
		AudioSource music;
		PortalToOtherworld portal = Portal(out ply, out music);
		Run(0.1f);
		Assert.False(portal.gameObject.activeSelf || GameObject.Find("MusicZone") != null);
	}

	/// <summary>
	/// Adds Otherworld_Camera to a main camera at (0, 6, -10), following the given player at speed
	/// 10.
	/// </summary>
	static Otherworld_Camera OtherworldCamera(GameObject ply)
	{
		Otherworld_Camera cam = MainCamera(new Vector3(0, 6, -10)).gameObject.AddComponent<Otherworld_Camera>();
		cam.ply = ply;
		cam.speed = 10;
		return cam;
	}

	/// <summary>
	/// Build scene 5 with the first otherworld intro already seen. The start object stores
	/// levelToLoad 5 and switches off. The killer, created at x = -20, is then found at (-3.5, 6).
	/// After a D tap it advances to x between -2.2 and -1.9 within a second. Moving the player to
	/// the hope piece brings the camera to x = 3. E frees the light, after which the killer moves
	/// further right and sits near y = 1.
	/// </summary>
	[Fact]
	public void G12_OtherworldRevisitChasesFromTheFirstKeyAndFreedHopeDropsTheKiller()
	{
		InBuild(5);
		PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1);
		Floor();
		GameObject ply = Player(Vector3.zero);
		Otherworld_Level1Start start = Add<Otherworld_Level1Start>("Start");
		start.ply = ply;
		Otherworld_Camera cam = OtherworldCamera(ply);
		Otherworld_MainKiller killer = Add<Otherworld_MainKiller>("Killer", new Vector3(-20, 0, 0));
		killer.ply = ply;
		GameObject piece = Trigger("HopePiece", new Vector3(3, 0, 0), new Vector2(1, 2), typeof(FreeHopePiece), typeof(Otherworld_FreeHope));
		piece.GetComponent<Otherworld_FreeHope>().killer = killer.gameObject;
		Run(1f);
		Assert.True(PlayerPrefs.GetFloat("levelToLoad") == 5 && !start.gameObject.activeSelf);
		// The tolerance of 0.001 means the killer must be placed at exactly this spot, not just
		// near it.
		Near(killer.gameObject, -3.5f, 6f, 0.001f);
		Tap(KeyCode.D);
		Run(1f);
		Assert.InRange(killer.transform.position.x, -2.2f, -1.9f);
		ply.transform.position = new Vector3(3, 0, 0);
		Run(1f);
		Assert.Equal(3f, cam.transform.position.x, 1);
		float x = killer.transform.position.x;
		Tap(KeyCode.E);
		Run(1f);
		Assert.True(piece.GetComponent<FreeHopePiece>().freeLight && killer.transform.position.x > x);
		Assert.Equal(1f, killer.transform.position.y, 1);
		NoErrors();
	}

	/// <summary>
	/// On a first visit, with no intro key, the player drops from y = 4. At 0.3 s movement, the
	/// otherworld camera and the killer are all off. At 1.8 s all three are on, the gradient sprite
	/// has been activated and faded above 0.95 alpha, and levelToLoad is 5. The released killer
	/// then advances 1.3 to 1.7 units in one second.
	/// </summary>
	[Fact]
	public void G12_FirstOtherworldVisitHoldsThePlayerUntilLanding()
	{
		InBuild(5);
		Floor();
		GameObject ply = Player(new Vector3(0, 4, 0));
		OtherworldCamera(ply);
		Otherworld_MainKiller killer = Add<Otherworld_MainKiller>("Killer", new Vector3(-20, 0, 0));
		killer.ply = ply;
		Otherworld_Level1Start start = Add<Otherworld_Level1Start>("Start");
		start.ply = ply;
		start.killer = killer.gameObject;
		start.gradient = Sprite("Gradient", new Color(0, 0, 0, 0)).GetComponent<SpriteRenderer>();
		start.gradient.gameObject.SetActive(false);
		Run(0.3f);
		Assert.False(PlayerBehaviour.canPlyMove || Otherworld_Camera.cameraMove || killer.gameObject.activeSelf);
		Run(1.5f);
		Assert.True(PlayerBehaviour.canPlyMove && Otherworld_MainKiller.moveKiller && Otherworld_Camera.cameraMove);
		Assert.True(start.gradient.gameObject.activeSelf && start.gradient.color.a > 0.95f);
		Assert.Equal(5f, PlayerPrefs.GetFloat("levelToLoad"));
		// The killer, placed behind the player, is let out on landing and chases.
		Assert.True(killer.gameObject.activeSelf);
		float x = killer.transform.position.x;
		Run(1f);
		Assert.InRange(killer.transform.position.x - x, 1.3f, 1.7f);
	}

	/// <summary>
	/// Act-two start in build scene 7, with the player falling from y = 1. At 1.4 s the player is
	/// still locked and the killer inactive. By 1.7 s the player can move facing -1, the killer is
	/// active 3.5 to 4.5 units to the player's right, the camera flag is on and levelToLoad is 7.
	/// </summary>
	[Fact]
	public void G12_ActTwoOtherworldLetsTheKillerOutOnLanding()
	{
		InBuild(7);
		Floor();
		GameObject ply = Player(new Vector3(0, 1, 0));
		MainCamera(new Vector3(0, 2, -10));
		Otherworld_MainKiller killer = Add<Otherworld_MainKiller>("Killer", new Vector3(9, 0, 0));
		killer.ply = ply;
		Otherworld_Level2Start start = Add<Otherworld_Level2Start>("Start");
		start.ply = ply;
		start.killer = killer.gameObject;
		Run(1.4f);
		Assert.False(PlayerBehaviour.canPlyMove || killer.gameObject.activeSelf);
		Run(0.3f);
		Assert.True(PlayerBehaviour.canPlyMove && killer.gameObject.activeSelf && Otherworld_Camera.cameraMove);
		Assert.True(ply.GetComponent<PlayerBehaviour>().sideFacing == -1 && PlayerPrefs.GetFloat("levelToLoad") == 7);
		Assert.InRange(killer.transform.position.x - ply.transform.position.x, 3.5f, 4.5f);
	}

	/// <summary>
	/// Loads build scene 9 with a Player at x = -3, the otherworld camera and an Otherworld3_Killer
	/// created at (9, 9). The killer is handed to a start zone at the origin. Both tests later read
	/// the killer near y = -5, not at its creation height.
	/// </summary>
	static Otherworld3_Killer ActThreeOtherworld(out GameObject ply)
	{
		InBuild(9);
		Floor();
		ply = Player(new Vector3(-3, 0, 0));
		OtherworldCamera(ply);
		Otherworld3_Killer killer = Add<Otherworld3_Killer>("Killer", new Vector3(9, 9, 0));
		killer.ply = ply;
		Zone<Otherworld_Level3Start>("Start", Vector3.zero).killer = killer.gameObject;
		return killer;
	}

	/// <summary>
	/// At 0.5 s the player is locked and the killer inactive. After the player moves into the start
	/// zone, nothing changes for 0.4 s. By 0.6 s the objective reads Escape Otherworld!, the player
	/// is free and the killer is active just above y = -5. Two seconds later it has risen to
	/// between -2 and -1.7, roughly 1.5 units a second, and the main camera sits at y = 2.
	/// </summary>
	[Fact]
	public void G13_ActThreeOtherworldStartsTheRisingKiller()
	{
		GameObject ply;
		Otherworld3_Killer killer = ActThreeOtherworld(out ply);
		NewObjective banner = Banner();
		Run(0.5f);
		Assert.False(PlayerBehaviour.canPlyMove || killer.gameObject.activeSelf);
		ply.transform.position = Vector3.zero;
		Run(0.4f);
		Assert.False(killer.gameObject.activeSelf);
		Run(0.2f);
		Assert.Equal("Escape Otherworld!", banner.changeableObjectiveText.text);
		Assert.True(killer.gameObject.activeSelf && PlayerBehaviour.canPlyMove);
		Assert.InRange(killer.transform.position.y, -5f, -4.8f);
		Run(2f);
		Assert.InRange(killer.transform.position.y, -2f, -1.7f);
		Assert.Equal(2f, Camera.main.transform.position.y, 1);
		NoErrors();
	}

	/// <summary>
	/// With the level-three intro seen, the Start object is gone within a second and the killer
	/// waits at exactly y = -5. After a D tap it rises to between -3.6 and -3.3 within one second.
	/// </summary>
	[Fact]
	public void G13_SeenIntroLeavesTheKillerWaitingForAKey()
	{
		PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel3", 1);
		GameObject ply;
		Otherworld3_Killer killer = ActThreeOtherworld(out ply);
		Run(1f);
		Assert.True(GameObject.Find("Start") == null && killer.transform.position.y == -5);
		Tap(KeyCode.D);
		Run(1f);
		Assert.InRange(killer.transform.position.y, -3.6f, -3.3f);
	}

	/// <summary>
	/// A kinematic body inside a zone with yPos 4 and time 1 moves the camera from y = 10 to y = 4,
	/// to two decimals, within 1.5 s.
	/// </summary>
	[Fact]
	public void G13_CameraZoneMovesTheCameraTowardItsHeight()
	{
		Camera cam = MainCamera(new Vector3(0, 10, -10));
		Otherworld_ChangeCamera zone = Zone<Otherworld_ChangeCamera>("Zone", Vector3.zero);
		zone.yPos = 4;
		zone.time = 1;
		Still(PlayerBody(Vector3.zero));
		Run(1.5f);
		Assert.Equal(4f, cam.transform.position.y, 2);
	}

	/// <summary>
	/// A body at y = 1.5 overlapping the end trigger saves checkpoint (200, 40.53) under exact
	/// equality. All three listed flags are set to 1 and index 4 is queued, and one second later
	/// the loading scene is active.
	/// </summary>
	[Fact]
	public void G14_LeavingTheOtherworldSavesAndReturnsToActOne()
	{
		InBuild(5);
		Trigger("End", Vector3.zero, new Vector2(1, 2), typeof(Otherworld_Level1End));
		PlayerBody(new Vector3(0, 1.5f, 0));
		Run(0.5f);
		Assert.True(PlayerPrefs.GetFloat("checkpointX") == 200 && PlayerPrefs.GetFloat("checkpointY") == 40.53f);
		foreach (string flag in new[] { "ACTI_otherworldComplete", "NePustajIskakanjeVise", "NePustajIntroAnimaciju" })
			Assert.Equal(1f, PlayerPrefs.GetFloat(flag));
		Assert.Equal(4, LevelLoader.indexToLoad);
		Run(1f);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// The elevator trigger has a clip with Moving and Stopping sequences and three floors 5 units
	/// apart. Standing inside shows the prompt. After two E taps the doors show, the sound plays
	/// and Moving runs, and 7.5 s later the lift stops at y = 5 on Stopping. One E there leaves it
	/// at 5. After the player passes through RoomFade, one E carries it to 10. EndHotel then
	/// disables three components and moves the lift to y = -106.
	/// </summary>
	[Fact]
	public void G15_HotelElevatorRidesOneFloorPerVisit()
	{
		GameObject lift = Trigger("Elevator", Vector3.zero, new Vector2(2, 3), typeof(AudioSource), typeof(SetAudioVolumeFromOptions));
		GAFMovieClip clip = Clip<GAFMovieClip>(lift, "Moving", 0, 10, "Stopping", 11, 20);
		HotelElevator he = lift.AddComponent<HotelElevator>();
		he.canGoToNextFloor = true;
		he.floors = new[] { Obj("F0"), Obj("F1", new Vector3(0, 5, 0)), Obj("F2", new Vector3(0, 10, 0)) };
		he.elevatorDoors = Obj("Doors");
		he.text = new[] { Child(lift, "Prompt", Vector3.up, typeof(AnimalsShowText)).transform };
		RoomFade room = Trigger("RoomFade", new Vector3(5, 5, 0), new Vector2(1, 3), typeof(RoomFade)).GetComponent<RoomFade>();
		room.elevator = room.playPrideMusic = true;
		room.roomIntoBlacks = new[] { Sprite("Into", new Color(0, 0, 0, 0)) };
		room.roomFromBlacks = new[] { Sprite("From", Color.black) };
		room.hotelMusic = Faded("HotelMusic");
		room.hotelMusic.Play();
		room.prideMusic = Faded("PrideMusic");
		GameObject ply = Still(PlayerBody(Vector3.zero));
		Run(0.5f);
		Assert.True(he.text[0].GetComponent<AnimalsShowText>().showText);
		Tap(KeyCode.E);
		// The ride is checked only after both taps, immediately and without a Run in between.
		Tap(KeyCode.E);
		Assert.True(he.elevatorDoors.activeSelf && lift.GetComponent<AudioSource>().isPlaying && clip.currentSequence.name == "Moving");
		Run(7.5f);
		Assert.Equal(5f, lift.transform.position.y, 3);
		Assert.True(!he.elevatorDoors.activeSelf && clip.currentSequence.name == "Stopping");
		ply.transform.position = new Vector3(0, 5, 0);
		Run(0.5f);
		Tap(KeyCode.E);
		Run(1f);
		Assert.Equal(5f, lift.transform.position.y, 3);
		// The player enters the RoomFade trigger at x = 5 and leaves past it at x = 8. After 3.2 s
		// the into-blacks are opaque, the from-blacks are clear, and pride music has replaced
		// hotel music.
		ply.transform.position = new Vector3(5, 5, 0);
		Run(0.2f);
		ply.transform.position = new Vector3(8, 5, 0);
		Run(3.2f);
		Assert.True(A(room.roomIntoBlacks[0]) > 0.99f && A(room.roomFromBlacks[0]) < 0.01f);
		Assert.True(room.prideMusic.isPlaying && !room.hotelMusic.isPlaying);
		ply.transform.position = new Vector3(0, 5, 0);
		Run(0.2f);
		Tap(KeyCode.E);
		Run(7.5f);
		Assert.Equal(10f, lift.transform.position.y, 3);
		EndHotel end = Zone<EndHotel>("EndHotel", new Vector3(0, 20, 0));
		end.he = he;
		end.sr = new[] { Add<SpriteRenderer>("Sign") };
		GameObject npc = Obj("Pride");
		npc.SetActive(false);
		end.pt = npc.AddComponent<PrideTest>();
		ply.transform.position = new Vector3(0, 20, 0);
		Run(0.1f);
		Assert.False(end.pt.enabled || he.enabled || end.sr[0].enabled);
		Assert.Equal(-106f, lift.transform.position.y);
		NoErrors();
	}

	/// <summary>
	/// Loads build scene 8 and builds the balloon. A Rope trigger at x = -3 has an icon and an
	/// untied clip. The Balloon trigger, tagged Balloon, has a Rigidbody2D, audio, a use icon and a
	/// kinematic head child tagged BalloonHead. AirBalloonControls gets speed 100, a basket with a
	/// death clip, inactive fire, a pop sound and a kinematic player at the rope. RopeBalloon links
	/// the balloon and a faded flight song.
	/// </summary>
	static AirBalloonControls Balloon(out GameObject rope)
	{
		InBuild(8);
		rope = Trigger("Rope", new Vector3(-3, 0, 0), new Vector2(1, 2));
		Child(rope, "RopeIcon", Vector3.up);
		Clip<GAFBakedMovieClip>(rope, "untied", 0, 10);
		GameObject air = Trigger("Balloon", Vector3.zero, new Vector2(2, 2), typeof(Rigidbody2D), typeof(AudioSource));
		air.tag = "Balloon";
		Child(air, "UseIcon", Vector3.up);
		GameObject head = Still(Child(air, "Head", new Vector3(0, 3, 0), typeof(Rigidbody2D), typeof(BoxCollider2D)));
		head.tag = "BalloonHead";
		AirBalloonControls ab = air.AddComponent<AirBalloonControls>();
		ab.moveSpeed = 100;
		ab.balloon = head;
		ab.basket = Obj("Basket");
		Clip<GAFBakedMovieClip>(ab.basket, "death", 0, 10);
		ab.fire = Obj("Fire", Vector3.zero, typeof(ParticleSystem));
		ab.fire.SetActive(false);
		ab.destroyBalloon = Add<AudioSource>("Pop");
		ab.ply = Still(PlayerBody(new Vector3(-3, 0, 0)));
		RopeBalloon tie = rope.AddComponent<RopeBalloon>();
		tie.balloon = air;
		tie.flightSong = Faded("FlightSong");
		return ab;
	}

	/// <summary>
	/// E at the rope plays untied, starts the flight song and clears tied, and the balloon drifts
	/// right. E at the balloon parents the player to it, lights the fire and locks movement. One
	/// second of right input plus Space moves it about 2 right and 3 up, tilted to 350 degrees (10
	/// clockwise). After release it drifts at (0.5, 0), and the ActivateOnTrigger zone turns that
	/// into (0, -0.5). An arrow at the head kills the balloon and reloads scene 8 once.
	/// </summary>
	[Fact]
	public void G16_AirBalloonIsUntiedFlownAndShotDown()
	{
		GameObject rope;
		AirBalloonControls ab = Balloon(out rope);
		GameObject air = ab.gameObject, head = ab.balloon;
		RopeBalloon tie = rope.GetComponent<RopeBalloon>();
		Run(0.5f);
		Assert.Equal(0f, air.transform.position.x);
		Tap(KeyCode.E);
		Assert.Equal("untied", rope.GetComponent<GAFBakedMovieClip>().currentSequence.name);
		Assert.True(tie.flightSong.isPlaying && !ab.tied);
		Run(0.5f);
		Assert.True(air.transform.position.x > 0);
		ab.ply.transform.position = air.transform.position;
		Run(0.2f);
		Tap(KeyCode.E);
		Assert.True(ab.ply.transform.parent == air.transform && ab.fire.activeSelf && !PlayerBehaviour.canPlyMove);
		Vector3 from = air.transform.position;
		Input.SetAxis("Horizontal", 1);
		Input.PressKey(KeyCode.Space);
		Run(1f);
		Assert.InRange(air.transform.position.x - from.x, 1.9f, 2.05f);
		Assert.InRange(air.transform.position.y - from.y, 2.85f, 3.05f);
		Assert.Equal(350f, air.transform.eulerAngles.z, 0);
		Input.SetAxis("Horizontal", 0);
		Input.ReleaseKey(KeyCode.Space);
		Run(0.5f);
		Assert.Equal(new Vector2(0.5f, 0), air.GetComponent<Rigidbody2D>().velocity);
		Trigger("ActivateOnTriggerEnableControls", air.transform.position, new Vector2(1, 1), typeof(ActivateOnTrigger));
		Run(0.5f);
		Assert.Equal(new Vector2(0, -0.5f), air.GetComponent<Rigidbody2D>().velocity);
		int loads = 0;
		// The handler counts scene loads, showing none by 1.8 s after the arrow and exactly one by
		// 2.8 s. It is removed before the final check so it does not outlive the test.
		UnityEngine.Events.UnityAction<Scene, LoadSceneMode> count = (sc, m) => loads++;
		SceneManager.sceneLoaded += count;
		Trigger("Arrow", head.transform.position, new Vector2(0.3f, 0.3f), typeof(ArrowCollision));
		Run(0.5f);
		Assert.Equal("death", ab.basket.GetComponent<GAFBakedMovieClip>().currentSequence.name);
		Assert.True(head.transform.parent == null && ab.destroyBalloon.isPlaying);
		Run(1.3f);
		Assert.Equal(0, loads);
		Run(1f);
		SceneManager.sceneLoaded -= count;
		Assert.True(loads == 1 && SceneManager.GetActiveScene().buildIndex == 8);
	}

	// An arrow into the basket kills the player aboard: the balloon dies once, so its clip plays on.
	[Fact]
	public void G16_ArrowIntoTheBasketKillsThePlayerAndTheBalloonDiesOnce()
	{
		GameObject rope;
		AirBalloonControls ab = Balloon(out rope);
		Run(0.5f);
		Tap(KeyCode.E);
		ab.ply.transform.position = ab.transform.position;
		Run(0.2f);
		Tap(KeyCode.E);
		// The arrow is placed on the balloon body, where the boarded player is, not on the head.
		// It is destroyed after a single step, limiting it to one contact. Half a second later the
		// death clip must be past frame 5.
		GameObject arrow = Trigger("Arrow", ab.transform.position, new Vector2(0.3f, 0.3f), typeof(ArrowCollision));
		Simulation.Step();
		UnityEngine.Object.Destroy(arrow);	// it flies on
		Run(0.5f);
		GAFBakedMovieClip clip = ab.basket.GetComponent<GAFBakedMovieClip>();
		Assert.True(PlayerBehaviour.dead && clip.currentSequence.name == "death" && clip.currentFrameNumber > 5);
		NoErrors();
	}

	/// <summary>
	/// Shared ending scene. A camera follows a player at x = -3 on a floor, with one canvas. The
	/// Ending zone sits at the origin and has a camera target at x = 20 and three phase sprites
	/// starting white. There is also an inactive rock generator whose prefab is a Spawned counter,
	/// reset here, with maxDelay 1. Fire, camera particles, two songs, credits and a clear
	/// level-fade sprite complete it. Each test sets its ending flags after this returns.
	/// </summary>
	static SetEnding Ending(out GameObject ply)
	{
		Spawned.made = 0;
		Floor();
		ply = Player(new Vector3(-3, 0, 0));
		Camera cam = MainCamera(new Vector3(0, 2, -10));
		cam.gameObject.AddComponent<EdgeCollider2D>();
		cam.gameObject.AddComponent<CameraFollowPlayer>().Player = ply;
		Add<CanvasesController>("Canvases").canvases = new[] { Obj("Canvas") };
		SetEnding end = Zone<SetEnding>("Ending", Vector3.zero);
		end.ply = ply;
		end.targetCamPosInTheEnd = Obj("CamTarget", new Vector3(20, 2, -10));
		// Starting white gives the phase sprites a red channel of 1, so red dropping below 0.9, or
		// to 0, shows them turning black.
		end.phaseOneBlacks = new[] { Sprite("Black1", Color.white) };
		end.phaseTwoBlacks = new[] { Sprite("Black2", Color.white) };
		end.phaseThreeBlacks = new[] { Sprite("Black3", Color.white) };
		FallingRockGenerator rocks = Add<FallingRockGenerator>("Rocks", new Vector3(0, 10, 0));
		rocks.rock = Simulation.MakePrefab(Add<Spawned>("Rock").gameObject);
		rocks.maxDelay = 1;
		rocks.gameObject.SetActive(false);
		end.fallingRockGenerators = new[] { rocks.gameObject };
		end.fire = Obj("Fire");
		end.cameraParticles = Particles("CamParticles");
		end.endSong = Add<AudioSource>("EndSong");
		end.goodEndingSong = Add<AudioSource>("GoodSong");
		end.credits = Add<RollCredits>("Credits").gameObject;
		end.levelFade = Sprite("LevelFade", new Color(0, 0, 0, 0));
		return end;
	}

	/// <summary>
	/// failedTests is 1, with no ending flags set. Entering sets theEnd on the animator, disables
	/// PlayerBehaviour, plays endSong and unlocks END_OF_THE_LINE but not BREW_FOR_THE_LOYAL. Three
	/// seconds later at least three Spawned rocks have started, and the player's x velocity is
	/// exactly 0.25.
	/// </summary>
	[Fact]
	public void G17_FailedTestsEndInTheRockfall()
	{
		PlayerPrefs.SetInt("failedTests", 1);
		GameObject ply;
		SetEnding end = Ending(out ply);
		Enter(ply);
		Assert.True(ply.GetComponent<Animator>().GetBool("theEnd") && !ply.GetComponent<PlayerBehaviour>().enabled);
		Assert.True(end.endSong.isPlaying && Achieved("END_OF_THE_LINE") && !Achieved("BREW_FOR_THE_LOYAL"));
		Run(3f);
		Assert.True(Spawned.made >= 3 && ply.GetComponent<Rigidbody2D>().velocity.x == 0.25f);
		NoErrors();
	}

	/// <summary>
	/// With killElin set, entering sets finalTry and disables and locks the player. Times count
	/// from after Enter. At 12.5 s the camera has moved right. At 17.5 s the first phase has
	/// darkened and the fire is off. At 29.9 s the credits have not started and the third phase is
	/// black in red. At 30.6 s the level fade is opaque and the credits scroll, passing y = 0.5 a
	/// second later.
	/// </summary>
	[Fact]
	public void G17_KillingElinPansToBlackAndRollsTheCredits()
	{
		PlayerPrefs.SetInt("failedTests", 1);
		GameObject ply;
		SetEnding end = Ending(out ply);
		end.killElin = true;
		Enter(ply);
		Assert.True(ply.GetComponent<Animator>().GetBool("finalTry"));
		Assert.False(ply.GetComponent<PlayerBehaviour>().enabled || PlayerBehaviour.canPlyMove);
		Run(12.5f);
		Assert.True(Camera.main.transform.position.x > 0.1f);
		Run(5f);                                     // 17.5 s: the first blacks close in
		Assert.True(end.phaseOneBlacks[0].GetComponent<SpriteRenderer>().color.r < 0.9f && !end.fire.activeSelf);
		Run(12.4f);
		Assert.False(end.credits.GetComponent<RollCredits>().scroll);
		Assert.Equal(0f, end.phaseThreeBlacks[0].GetComponent<SpriteRenderer>().color.r);
		Run(0.7f);
		Assert.True(A(end.levelFade) == 1 && end.credits.GetComponent<RollCredits>().scroll);
		Run(1f);
		Assert.True(end.credits.transform.position.y > 0.5f, "the credits scroll");
		NoErrors();
	}

	/// <summary>
	/// END_OF_THE_LINE and EASY_WAY_OUT are unlocked beforehand. With goodEnding set, entering sets
	/// goodEnd, plays goodEndingSong and unlocks A_JOURNEY_OF_HOPE and BREW_FOR_THE_LOYAL at once.
	/// The credits are still at 6.8 s and scroll at 7.1 s with the level fade opaque. By 21.1 s the
	/// camera size is 2 and the credits are above y = 10.
	/// </summary>
	[Fact]
	public void G17_GoodEndingZoomsInAndRollsTheCredits()
	{
		SteamUserStats.SetAchievement("END_OF_THE_LINE");
		SteamUserStats.SetAchievement("EASY_WAY_OUT");
		GameObject ply;
		SetEnding end = Ending(out ply);
		end.goodEnding = true;
		Enter(ply);
		Assert.True(ply.GetComponent<Animator>().GetBool("goodEnd") && end.goodEndingSong.isPlaying);
		Assert.True(Achieved("A_JOURNEY_OF_HOPE") && Achieved("BREW_FOR_THE_LOYAL"));
		Run(6.8f);
		Assert.False(end.credits.GetComponent<RollCredits>().scroll);
		Run(0.3f);
		Assert.True(end.credits.GetComponent<RollCredits>().scroll && A(end.levelFade) == 1);
		Run(14f);
		Assert.Equal(2f, Camera.main.orthographicSize, 2);
		Assert.True(end.credits.transform.position.y > 10f, "the credits scroll");
		NoErrors();
	}

	/// <summary>
	/// Runs twice, with A_JOURNEY_OF_HOPE preset or not, and END_OF_THE_LINE is preset in both
	/// runs. Entering the fire zone makes the level fade opaque within half a second and stops
	/// camera following. By 7.1 s the camera sits at a fixed point with size 4.12, the fade is
	/// clear, the pride song has stopped and the credits are still. 4.1 s later they scroll.
	/// EASY_WAY_OUT and the end song come 1.2 s after that. BREW_FOR_THE_LOYAL matches the
	/// parameter.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void G18_FireEndingRevealsTheFriendAndRollsTheCredits(bool bothEndingsSeen)
	{
		SteamUserStats.SetAchievement("END_OF_THE_LINE");
		if (bothEndingsSeen) SteamUserStats.SetAchievement("A_JOURNEY_OF_HOPE");
		Camera cam = MainCamera(new Vector3(0, 2, -10));
		FoulDeath foul = Zone<FoulDeath>("Fire", Vector3.zero);
		foul.levelFade = Sprite("LevelFade", new Color(0, 0, 0, 0));
		foul.credits = Add<RollCredits>("Credits").gameObject;
		foul.prideSong = Faded("PrideSong");
		foul.prideSong.Play();
		foul.endSong = Faded("EndSong");
		Enter(Still(PlayerBody(new Vector3(-3, 0, 0))));
		Run(0.5f);
		Assert.True(A(foul.levelFade) == 1 && !CameraFollowPlayer.followPlayerStatic);
		Run(6.5f);                                   // 7.1 s: the new view fades in
		// Assert.Equal compares Vector3 with its exact Equals, so the camera must be placed at
		// this point, not eased near it.
		Assert.Equal(new Vector3(416.44f, -109.26f, -10), cam.transform.position);
		Assert.True(cam.orthographicSize == 4.12f && A(foul.levelFade) == 0);
		Assert.False(foul.prideSong.isPlaying || foul.credits.GetComponent<RollCredits>().scroll);
		Run(4.1f);
		Assert.True(foul.credits.transform.position.y > 0, "the credits scroll");
		Assert.False(Achieved("EASY_WAY_OUT"));
		Run(1.2f);
		Assert.True(foul.endSong.isPlaying && Achieved("EASY_WAY_OUT"));
		Assert.Equal(bothEndingsSeen, Achieved("BREW_FOR_THE_LOYAL"));
		NoErrors();
	}

	/// <summary>
	/// Runs with failedTests at 1 and at 0. After the player enters the thorns zone, thorn i is
	/// checked at 0.7 + 1.3 × i seconds. With 1, the current thorn is partly grown, the next is
	/// still 0 and the previous has reached exactly 1. With 0, every thorn stays at 0. So the
	/// thorns grow one after another, each finishing before the next starts.
	/// </summary>
	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void G19_FailedTestsGrowTheThornsOneByOne(int failed)
	{
		PlayerPrefs.SetInt("failedTests", failed);
		EndingEffectsController thorns = Zone<EndingEffectsController>("Thorns", Vector3.zero);
		thorns.thorns = new GameObject[4];
		for (int i = 0; i < 4; i++) thorns.thorns[i] = Obj("Thorn" + i, Vector3.zero);
		GameObject ply = Still(PlayerBody(new Vector3(-3, 0, 0)));
		Run(0.5f);
		// Before the player enters, the first thorn's scale must already be zero, since growth is
		// measured from it.
		Assert.Equal(Vector3.zero, thorns.thorns[0].transform.localScale);
		ply.transform.position = Vector3.zero;
		Run(0.7f);
		for (int i = 0; i < 4; i++)
		{
			float grown = thorns.thorns[i].transform.localScale.x;
			// Worked case: with failed 1, thorn 2 is checked at 0.7 + 2 × 1.3 = 3.3 s after entry.
			// At that moment it must lie between 0.1 and 0.999, thorn 3 must be exactly 0 and
			// thorn 1 exactly 1.
			Assert.True(failed == 1 ? grown > 0.1f && grown < 0.999f : grown == 0, "thorn " + i + " at " + grown);
			if (i < 3) Assert.Equal(0f, thorns.thorns[i + 1].transform.localScale.x);
			if (i > 0) Assert.Equal(failed, thorns.thorns[i - 1].transform.localScale.x);
			Run(1.3f);
		}
	}
}
