using System;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// G. Cutscenes, endings and special levels.
public class CutscenesTests : Host
{
	static void InBuild(int index)
	{
		SceneManager.LoadScene(index);
		Simulation.Step();
	}

	static float Alpha(Graphic g) { return g.color.a; }

	static void Near(GameObject go, float x, float y, float within)
	{
		Vector3 p = go.transform.position;
		Assert.True(Math.Abs(p.x - x) < within && Math.Abs(p.y - y) < within, go.name + " at " + p);
	}

	/// <summary>A sound the game fades with AudioAutoFade.</summary>
	static AudioSource Faded(string name, Vector3 position = default(Vector3))
	{
		return Make(name, position, typeof(AudioSource), typeof(SetAudioVolumeFromOptions)).GetComponent<AudioSource>();
	}

	[Fact]
	public void G01_InterphaseIntroFadesQuotesSwapsBoyAndCallsTheLight()
	{
		InBuild(3);
		IntroBehaviour.startGame = PlayerBehaviourInterphaseI.getUp = false;
		Camera cam = MainCamera(Vector3.zero);
		GameObject ply = Make("Ply", Vector3.zero, typeof(SpriteRenderer), typeof(FadeWall));
		ply.GetComponent<FadeWall>().mainCam = cam;
		GameObject boy = Make("Boy", Vector3.zero, typeof(SpriteRenderer));
		boy.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		ThunderBehaviour thunder = Make("Thunder", Vector3.zero, typeof(SpriteRenderer), typeof(AudioSource), typeof(ThunderBehaviour)).GetComponent<ThunderBehaviour>();
		thunder.ply = ply;
		thunder.boy = boy;
		IntroBehaviour intro = Make("Intro", Vector3.zero, typeof(IntroBehaviour)).GetComponent<IntroBehaviour>();
		intro.bg = UI<Image>("Bg", Vector3.zero);
		intro.quote1 = UI<Image>("Quote1", Vector3.zero);
		intro.quote2 = UI<Image>("Quote2", Vector3.zero);
		SpriteRenderer flash = thunder.GetComponent<SpriteRenderer>();

		Run(1f);
		Assert.Equal(1f, PlayerPrefs.GetFloat("poceo"));
		Assert.Equal(3f, PlayerPrefs.GetFloat("levelToLoad"));
		Assert.Equal(1f, Alpha(intro.bg), 2);
		Run(2.6f);                                   // 3.6 s: the first fade-out brought thunder
		Assert.True(flash.color.a > 0.5f && thunder.GetComponent<AudioSource>().isPlaying);
		Assert.True(Alpha(intro.bg) < 0.5f);
		Run(4f);                                     // 7.6 s: first quote fading in
		Assert.True(Alpha(intro.quote1) > 0.3f);
		Run(8f);                                     // 15.6 s: faded out again
		Assert.True(Alpha(intro.quote1) < 0.1f);
		Run(4f);                                     // 19.6 s: second quote
		Assert.True(Alpha(intro.quote2) > 0.3f);
		Run(12.1f);                                  // 31.7 s: lightning swaps boy and player
		Assert.Equal(1f, boy.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0f, ply.GetComponent<SpriteRenderer>().color.a);
		Assert.False(HopeLightAppear.hopeLightShowUp);
		Run(1.7f);                                   // 33.4 s
		Assert.True(ply.GetComponent<SpriteRenderer>().color.a > 0.9f);
		Assert.True(HopeLightAppear.hopeLightShowUp);
		Assert.False(IntroBehaviour.startGame);
		Run(2f);                                     // 35.4 s
		Assert.True(IntroBehaviour.startGame);
		Assert.True(PlayerBehaviourInterphaseI.getUp);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void G02_CrowLeadsTheCameraThenZoomsOutAndIntoTheHouse()
	{
		FadeWall.silentRain = CameraFollowPlayer.followPlayerStatic = false;
		CanvasesController.currentCanvas = 0;
		iTweenPath.Register("FireFlyPath", new[] { new Vector3(20, 5, 0), new Vector3(30, 2, 0), new Vector3(40, 2, 0) });
		Camera cam = MainCamera(Vector3.zero);
		cam.orthographicSize = 2.06f;
		BoxCollider2D view = cam.gameObject.AddComponent<BoxCollider2D>();
		view.isTrigger = true;
		view.size = new Vector2(4, 1);
		view.offset = new Vector2(0, -3);
		cam.gameObject.AddComponent<EdgeCollider2D>();
		cam.gameObject.AddComponent<CameraFollowPlayer>().Player = PlayerBody(new Vector3(0, -50, 0));
		FadeToHouse house = cam.gameObject.AddComponent<FadeToHouse>();
		house.Lerp = true;
		house.sizeToFadeTo = 2.06f;
		house.sizeLerpSpeed = 50;
		Make("Canvases", Vector3.zero, typeof(CanvasesController)).GetComponent<CanvasesController>().canvases = new[] { Make("Canvas", Vector3.zero) };
		GameObject crow = Make("Crow", new Vector3(0, 5, 0), typeof(Rigidbody2D), typeof(BoxCollider2D));
		crow.GetComponent<Rigidbody2D>().isKinematic = true;
		crow.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		CrowMovement moves = crow.AddComponent<CrowMovement>();
		moves.whereCamera1 = Make("Where1", new Vector3(28, 8, -10)).transform;
		moves.whereCamera2 = Make("Where2", new Vector3(32, 7, -10)).transform;
		cam.gameObject.AddComponent<CameraFollowCrow>().Crow = crow;
		FadeWall wall = Make("Wall", Vector3.zero, typeof(SpriteRenderer), typeof(FadeWall)).GetComponent<FadeWall>();
		wall.mainCam = cam;
		wall.fadeSpeed = 5;
		AudioSource rain = Make("Rain", Vector3.zero, typeof(AudioSource), typeof(SilentRain)).GetComponent<AudioSource>();

		Run(10f);
		Assert.InRange(cam.transform.position.x - crow.transform.position.x, -1f, 0f);
		Assert.Equal(2.06f, cam.orthographicSize, 2);
		Assert.True(CameraFollowCrow.followCrow);
		float widest = 0;
		for (int i = 0; i < 25 * 60; i++)
		{
			Simulation.Step();
			widest = Math.Max(widest, cam.orthographicSize);
		}
		Assert.Equal(6.06f, widest, 2);
		Assert.Equal(2.06f, cam.orthographicSize, 2);
		Assert.Equal(new Vector3(32, 7, -10), cam.transform.position);
		Assert.False(CameraFollowCrow.followCrow);
		Assert.True(wall.GetComponent<SpriteRenderer>().color.a < 0.05f);
		Assert.InRange(rain.volume, 0.03f, 0.05f);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void G03_TrapdoorTalkHoldsThePlayerThenSpeedsUpTheDoorOnScreen()
	{
		FinalCollider.hopeProceed = false;
		PlayerBehaviourInterphaseI.canPlyMove = true;
		CutsceneDialog box = Subtitles();
		Make("HopeLight", Vector3.zero, typeof(AudioSource));
		GameObject door = Simulation.MakePrefab(Make("TrapDoor", Vector3.zero, typeof(Animator)));
		Ground(new Vector3(0, -1, 0), new Vector2(20, 1));
		GameObject ply = PlayerBody(new Vector3(-3, 0, 0));
		GameObject zone = Trigger("Final", new Vector3(0, 0, 0), new Vector2(1, 2), typeof(FinalCollider));
		zone.GetComponent<FinalCollider>().trapDoor = door;
		Run(1f);
		Assert.True(PlayerBehaviourInterphaseI.canPlyMove);
		ply.transform.position = new Vector3(0, 0, 0);
		Run(1f);
		GameObject shown = GameObject.Find("TrapDoor(Clone)");
		Assert.Equal(new Vector3(2.3f, -0.26f, 0), shown.transform.position);
		Assert.True(ply.GetComponent<Animator>().GetBool("lookDown"));
		Assert.False(PlayerBehaviourInterphaseI.canPlyMove);
		Assert.StartsWith("Here we go, follow me now", box.subsTextObj.text);
		StepLines();
		Run(0.5f);
		Assert.True(PlayerBehaviourInterphaseI.canPlyMove);
		Assert.Equal(2f, shown.GetComponent<Animator>().speed);
		Assert.True(zone == null);
		Assert.Empty(Simulation.Errors);
	}

	static DestroyColliders HouseDoor(out Animator door)
	{
		door = Make("Door", new Vector3(0, 0, 0), typeof(Animator)).GetComponent<Animator>();
		GameObject zone = Trigger("Doorway", new Vector3(0, 0, 0), new Vector2(1, 2));
		zone.transform.parent = door.transform;
		DestroyColliders dc = zone.AddComponent<DestroyColliders>();
		dc.leftDoor = Child(door.gameObject, "Left", new Vector3(-1, 3, 0), typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
		dc.rightDoor = Child(door.gameObject, "Right", new Vector3(1, 3, 0), typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
		Ground(new Vector3(0, -1, 0), new Vector2(20, 1));
		return dc;
	}

	[Fact]
	public void G04_InterphaseHouseDoorSwallowsThePlayerAndLoadsActOne()
	{
		InBuild(3);
		PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
		Animator door;
		HouseDoor(out door);
		GameObject ply = PlayerBody(new Vector3(-3, 0, 0));
		ply.AddComponent<CircleCollider2D>();
		GameObject boy = Make("Boy", Vector3.zero, typeof(SpriteRenderer));
		GameObject look = Make("Ply", Vector3.zero, typeof(SpriteRenderer), typeof(FadeWall));
		look.GetComponent<FadeWall>().mainCam = MainCamera(Vector3.zero);
		ThunderBehaviour thunder = Make("Thunder", Vector3.zero, typeof(SpriteRenderer), typeof(AudioSource), typeof(ThunderBehaviour)).GetComponent<ThunderBehaviour>();
		thunder.ply = look;
		thunder.boy = boy;
		Run(0.5f);
		ply.transform.position = Vector3.zero;
		Run(0.5f);
		Assert.False(ply.GetComponent<BoxCollider2D>().enabled);
		Assert.False(ply.GetComponent<CircleCollider2D>().enabled);
		Assert.Equal(0.1f, ply.GetComponent<Rigidbody2D>().gravityScale);
		Run(1.5f);
		Assert.True(door.GetBool("closeDoor"));
		Run(1.1f);                                   // the last thunder swaps boy and player
		Assert.Equal(1f, boy.GetComponent<SpriteRenderer>().color.a);
		Assert.True(thunder.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1f, PlayerPrefs.GetFloat("NePustajIskakanjeVise"));
		Run(2.4f);
		Assert.False(PlayerPrefs.HasKey("NePustajIskakanjeVise"));
		Assert.Equal(4, LevelLoader.indexToLoad);
		Run(1.2f);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void G04_DoorElsewhereShutsBehindThePlayerAndGoes()
	{
		InBuild(6);
		Animator door;
		DestroyColliders dc = HouseDoor(out door);
		GameObject ply = PlayerBody(new Vector3(0, 0, 0));
		Run(0.5f);
		Assert.True(dc.leftDoor.enabled);
		ply.transform.position = new Vector3(3, 0, 0);
		Run(0.1f);
		Assert.False(dc.leftDoor.enabled || dc.rightDoor.enabled);
		Assert.True(ply.GetComponent<BoxCollider2D>().enabled);
		Run(1.5f);
		Assert.True(door.GetBool("closeDoor"));
		Run(3.8f);
		Assert.False(door == null);
		Run(0.3f);
		Assert.True(door == null);
		Assert.Equal("ACT II - Level I", SceneManager.GetActiveScene().name);
		Assert.Empty(Simulation.Errors);
	}

	static Act1Level1Behaviour ThrownOut(out GameObject light, out GameObject ply)
	{
		InBuild(4);
		MainCamera(Vector3.zero);
		Subtitles();
		light = Faded("HopeLight", new Vector3(0, 0, 0)).gameObject;
		light.AddComponent<LensFlare>();
		light.AddComponent<HopeLightAppear>();
		ply = PlayerBody(new Vector3(-5, 0, 0));
		Act1Level1Behaviour intro = Make("Intro", Vector3.zero).AddComponent<Act1Level1Behaviour>();
		intro.hopeLight = light;
		intro.player = ply;
		intro.introGround = Make("IntroGround", new Vector3(0, -1, 0), typeof(EdgeCollider2D));
		intro.trapDoor = Simulation.MakePrefab(Make("TrapDoor", Vector3.zero));
		intro.hopeVoice = light.GetComponent<AudioSource>();
		intro.pticice = Faded("Birds");
		intro.introMusic = Faded("Music");
		return intro;
	}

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
		Assert.True(ply.GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(PlayerBehaviour.canPlyMove);
		Run(4f);
		Assert.False(ply.GetComponent<Rigidbody2D>().isKinematic);
		Assert.True(ply.transform.position.x > 0.5f);
		Assert.True(light.transform.position.y > 2f && light.GetComponent<LensFlare>().enabled);
		Run(2f);
		Assert.StartsWith("You must be wondering", GameObject.Find("Subtitles").GetComponent<Text>().text);
		Assert.True(PlayerBehaviour.canPlyMove);
		Assert.False(CameraFollowPlayer.followPlayerStatic);
		StepLines();
		Run(2f);
		Assert.True(light.transform.position.x > 10f);
		Assert.False(intro.gameObject.activeSelf);
		Assert.True(light.GetComponent<HopeLightAppear>().enabled);
		Assert.True(CameraFollowPlayer.followPlayerStatic);
		Assert.True(intro.introMusic.isPlaying && intro.introMusic.volume > 0.5f);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void G05_SeenOpeningTurnsItselfOff()
	{
		PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
		GameObject light, ply;
		Act1Level1Behaviour intro = ThrownOut(out light, out ply);
		light.GetComponent<HopeLightAppear>().enabled = false;
		Run(0.5f);
		Assert.False(intro.gameObject.activeSelf);
		Assert.True(light.GetComponent<HopeLightAppear>().enabled);
		Assert.Null(GameObject.Find("TrapDoor(Clone)"));
	}

	static IntroTriggerBehaviour WingsGift(out GameObject ply, out GameObject light)
	{
		MainCamera(new Vector3(20, 20, -10));
		Subtitles();
		Ground(new Vector3(20, -1, 0), new Vector2(40, 1));
		ply = Player(new Vector3(10, 0, 0));
		light = Faded("HopeLight").gameObject;
		light.AddComponent<LensFlare>();
		light.AddComponent<HopeLightAppear>();
		IntroTriggerBehaviour gift = Trigger("WingsGift", new Vector3(20, 0, 0), new Vector2(1, 2), typeof(IntroTriggerBehaviour)).GetComponent<IntroTriggerBehaviour>();
		gift.hopeLight = light;
		gift.flowers = new[] { Make("Flower", Vector3.zero, typeof(GAF.Core.GAFBakedMovieClip)) };
		gift.flowers[0].GetComponent<GAF.Core.GAFBakedMovieClip>().sequences.Add(new GAFInternal.Data.GAFSequenceData("Bloom", 0, 90));
		gift.butterflies = new[] { Make("Butterflies", Vector3.zero) };
		Child(gift.butterflies[0], "Butterfly", Vector3.zero, typeof(GAF.Core.GAFBakedMovieClip));
		gift.cameraButterfly1 = Make("CamButterfly1", Vector3.zero, typeof(GAF.Core.GAFBakedMovieClip));
		gift.cameraButterfly2 = Make("CamButterfly2", Vector3.zero, typeof(GAF.Core.GAFBakedMovieClip));
		gift.stabiljke = new[] { Make("Stem", Vector3.zero, typeof(SpriteRenderer)) };
		gift.stabiljke[0].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		gift.naslov = Make("Title", new Vector3(20, 20, 0), typeof(SpriteRenderer), typeof(NaslovBehavior)).GetComponent<NaslovBehavior>();
		gift.naslov.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		gift.cveceAudio = Faded("FlowerSound");
		gift.introMusic = Faded("IntroMusic");
		gift.fadeCube = Make("FadeCube", Vector3.zero);
		return gift;
	}

	[Fact]
	public void G06_FlowersBloomAndTheLightGivesThePlayerWings()
	{
		PlayerBehaviour.canGlide = false;
		GameObject ply, light;
		IntroTriggerBehaviour gift = WingsGift(out ply, out light);
		Run(0.5f);
		ply.transform.position = new Vector3(19.8f, 0, 0);
		Run(4f);
		Assert.False(PlayerBehaviour.canPlyMove);
		Assert.Equal(20f, ply.transform.position.x, 1);
		Assert.Equal(1, PlayerPrefs.GetInt("FlowersBloomed"));
		Assert.True(gift.flowers[0].GetComponent<GAF.Core.GAFBakedMovieClip>().isPlaying());
		Run(4f);
		Assert.True(gift.naslov.GetComponent<SpriteRenderer>().color.a > 0.3f);
		Run(10f);
		Assert.True(HopeLightAppear.hopeLightShowUp);
		Assert.StartsWith("Beautiful", GameObject.Find("Subtitles").GetComponent<Text>().text);
		StepLines();
		Run(5.5f);                                   // lifted
		Near(ply, 23.25f, 22.5f, 0.5f);
		Run(2f);                                     // set down
		Near(ply, 23.25f, 21f, 0.3f);
		Run(3.2f);
		Assert.StartsWith("There we go!", GameObject.Find("Subtitles").GetComponent<Text>().text);
		StepLines();
		Run(0.5f);
		Assert.True(PlayerBehaviour.canPlyMove && PlayerBehaviour.canGlide);
		Assert.True(CameraFollowPlayer.followPlayerStatic);
		bool got;
		SteamUserStats.GetAchievement("WINGED_CRUSADER", out got);
		Assert.True(got);
		Assert.True(gift == null);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void G06_SeenWingsGiftSkipsToBloomedFlowers()
	{
		PlayerPrefs.SetFloat("NePustajIntroAnimaciju", 1);
		GameObject ply, light;
		IntroTriggerBehaviour gift = WingsGift(out ply, out light);
		Run(0.1f);
		Assert.False(gift.gameObject.activeSelf || gift.fadeCube.activeSelf);
		Assert.InRange(gift.flowers[0].GetComponent<GAF.Core.GAFBakedMovieClip>().currentFrameNumber, 60u, 64u);
		ply.transform.position = new Vector3(20, 0, 0);
		Run(4f);
		Assert.True(PlayerBehaviour.canPlyMove);
		Assert.Equal(0, PlayerPrefs.GetInt("FlowersBloomed"));
	}

	class Spawned : MonoBehaviour
	{
		public static int made;
		void Start() { made++; }
	}

	[Fact]
	public void G07_GiantFlowerHoldsThePlayerWhileSwarmsFlyOut()
	{
		Spawned.made = 0;
		MainCamera(Vector3.zero);
		BigAssFlowerBehavior flower = Trigger("Flower", Vector3.zero, new Vector2(1, 2), typeof(Animator), typeof(BigAssFlowerBehavior)).GetComponent<BigAssFlowerBehavior>();
		flower.butterfly = Make("Butterfly", Vector3.zero, typeof(Animator));
		flower.FlyingButterfliesPrefab = Simulation.MakePrefab(Make("Spawned", Vector3.zero, typeof(Spawned)));
		flower.Naslov = Make("Title", Vector3.zero, typeof(SpriteRenderer), typeof(NaslovBehavior));
		PlayerBehaviour.canPlyMove = true;
		GameObject ply = PlayerBody(Vector3.zero);
		ply.GetComponent<Rigidbody2D>().isKinematic = true;
		Run(0.1f);
		Assert.False(PlayerBehaviour.canPlyMove);
		Run(0.5f);
		Assert.Equal(1f, flower.butterfly.GetComponent<Animator>().GetFloat("speed"));
		Assert.Equal(0f, flower.GetComponent<Animator>().GetFloat("speed"));
		Run(1f);
		Assert.Equal(1f, flower.GetComponent<Animator>().GetFloat("speed"));
		Assert.Equal(0, Spawned.made);
		Run(2f);                                     // 3.6 s: swarms since 3 s, title in
		Assert.InRange(Spawned.made, 3, 5);
		Assert.True(flower.Naslov.GetComponent<NaslovBehavior>().fadeIn);
		Run(3.8f);
		Assert.False(PlayerBehaviour.canPlyMove);
		Run(0.2f);
		Assert.True(PlayerBehaviour.canPlyMove);
		int made = Spawned.made;
		Assert.InRange(made, 25, 31);
		ply.transform.position = new Vector3(5, 0, 0);
		Run(1f);
		ply.transform.position = Vector3.zero;
		Run(2f);
		Assert.True(PlayerBehaviour.canPlyMove);
		Assert.Equal(made, Spawned.made);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void G08_HandsTearTheWingsOffAndLeaveThePlayerGrounded()
	{
		EndingBehaviour.wingsTornOff = EndTalkAct1.wingsTornOff = false;
		Camera cam = MainCamera(new Vector3(276, 42, -10));
		cam.gameObject.AddComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().intensity = 0.2f;
		cam.gameObject.AddComponent<VignetteBeat>();
		Ground(new Vector3(276, 38.9f, 0), new Vector2(40, 1));
		GameObject ply = Player(new Vector3(268, 40, 0));
		EndingBehaviour end = Trigger("Hands", new Vector3(272, 40, 0), new Vector2(1, 2), typeof(EndingBehaviour)).GetComponent<EndingBehaviour>();
		end.ply = ply;
		end.rightHand = Make("RightHand", Vector3.zero);
		end.leftHand = Make("LeftHand", Vector3.zero);
		end.eyes = Make("Eyes", new Vector3(276, 44, 0));
		foreach (GameObject go in new[] { end.rightHand, end.leftHand, end.eyes }) go.SetActive(false);
		end.featherParticles = Make("Feathers", Vector3.zero, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		end.featherParticles2 = Make("Feathers2", Vector3.zero, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		end.portalParticles = Make("Portal", Vector3.zero, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		end.portalParticles2 = Make("Portal2", Vector3.zero, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		end.blacksToFade = new[] { Make("Black", Vector3.zero, typeof(SpriteRenderer)) };
		end.blacksToFade[0].GetComponent<SpriteRenderer>().color = Color.black;
		end.rainSong = Faded("Rain");
		end.bossShowsUp = Faded("Boss");
		end.wingTorn = Faded("WingTorn");
		Run(0.5f);
		ply.transform.position = new Vector3(272, 40, 0);
		Run(1f);
		Assert.False(PlayerBehaviour.canPlyMove);
		Assert.True(end.eyes.activeSelf && EndTalkAct1.wingsTornOff);
		Run(6.5f);                                   // 7.5 s in: held up by the first hand
		Assert.True(end.rightHand.activeSelf && end.leftHand.activeSelf);
		Near(ply, 275.97f, 39.977f, 0.15f);
		int beats = 0;
		bool high = false;
		for (int i = 0; i < 5 * 60; i++)
		{
			Simulation.Step();
			if (!high && cam.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().intensity > 0.4f) beats++;
			high = cam.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().intensity > 0.4f;
		}
		Assert.Equal(2, beats);
		Assert.Equal(200, end.featherParticles.particleCount);
		Assert.Equal(200, end.featherParticles2.particleCount);
		Assert.True(ply.GetComponent<Animator>().GetBool("thrown"));
		Run(8f);                                     // 20.5 s in
		Assert.True(ply.transform.position.x < 275.9f);
		Assert.Equal(39.9f, ply.transform.position.y, 1);
		Assert.True(PlayerBehaviour.canPlyMove);     // (the grounded player turns canJump back on)
		Assert.Equal(20, ply.GetComponent<PlayerBehaviour>().moveSpeed);
		Assert.True(EndingBehaviour.wingsTornOff && CameraFollowPlayer.followPlayerStatic);
		Assert.True(end.blacksToFade[0].GetComponent<SpriteRenderer>().color.a < 0.05f);
		Assert.Empty(Simulation.Errors);
		Run(2f);
		Assert.True(end.blacksToFade[0] == null);   // (the fade then reads the destroyed blacks)

		Trigger("NoWings", ply.transform.position, new Vector2(1, 2), typeof(DisableJumpAndGlide));
		Run(0.1f);
		PlayerBehaviour.canJump = PlayerBehaviour.canGlide = true;
		Simulation.Step();
		Assert.False(PlayerBehaviour.canJump || PlayerBehaviour.canGlide);
	}

	[Fact]
	public void G09_ActOneMonologueFreesThePlayerWithANewObjective()
	{
		MainCamera(Vector3.zero);
		Text subtitles = Subtitles().subsTextObj;
		NewObjective banner = Make("Objective", Vector3.zero, typeof(AudioSource)).AddComponent<NewObjective>();
		banner.background = UI<Image>("ObjectiveBg", Vector3.zero);
		banner.objectiveText = UI<Text>("ObjectiveTitle", Vector3.zero);
		banner.changeableObjectiveText = UI<Text>("ObjectiveText", Vector3.zero);
		Ground(new Vector3(0, -1, 0), new Vector2(20, 1));
		GameObject ply = Player(new Vector3(-3, 0, 0));
		EndTalkAct1 talk = Trigger("EndTalk", Vector3.zero, new Vector2(1, 2), typeof(EndTalkAct1)).GetComponent<EndTalkAct1>();
		talk.ply = ply;
		talk.plyAnim = ply.GetComponent<Animator>();
		Run(0.5f);
		ply.transform.position = Vector3.zero;
		Run(3.5f);
		Assert.False(PlayerBehaviour.canPlyMove);
		Assert.True(ply.GetComponent<Rigidbody2D>().isKinematic && HopeLightAppear.hopeLightShowUp);
		var lines = new System.Collections.Generic.List<string>();
		for (int i = 0; i < 40 && !CutsceneDialog.doneTalking; i++)
		{
			if (!lines.Contains(subtitles.text)) lines.Add(subtitles.text);
			Assert.False(PlayerBehaviour.canPlyMove);
			Run(0.5f);
			Tap(KeyCode.E);
		}
		Assert.Equal(9, lines.Count);
		Assert.StartsWith("Now cheer up!", lines[8]);
		Run(3f);
		Assert.True(PlayerBehaviour.canPlyMove);
		Assert.False(ply.GetComponent<Rigidbody2D>().isKinematic || PlayerBehaviour.canGlide || HopeLightAppear.hopeLightShowUp);
		Assert.Equal(80f, ply.GetComponent<PlayerBehaviour>().moveSpeed);
		Assert.Equal("Find your wings!", banner.changeableObjectiveText.text);
		Assert.True(banner.background.color.a > 0.5f);
		Assert.True(talk == null);
		Assert.Empty(Simulation.Errors);
	}

	static ParticleSystem Particles(string name) { return Make(name, Vector3.zero, typeof(ParticleSystem)).GetComponent<ParticleSystem>(); }

	[Fact]
	public void G10_ActTwoFinaleStopsTheFallAndTheLightBurnsOut()
	{
		InBuild(6);
		CanvasesController.currentCanvas = 0;
		MainCamera(Vector3.zero);
		GameObject[] canvases = { Make("Canvas0", Vector3.zero, typeof(SpriteRenderer)), Make("Canvas1", Vector3.zero, typeof(SpriteRenderer)) };
		Make("Canvases", Vector3.zero, typeof(CanvasesController)).GetComponent<CanvasesController>().canvases = canvases;
		CutsceneDialog box = Subtitles();
		GameObject light = Make("HopeLight", new Vector3(2, 0, 0), typeof(LensFlare), typeof(MoveUpDown));
		light.GetComponent<MoveUpDown>().amplitude = 0.5f;
		light.GetComponent<MoveUpDown>().speed = 90;
		box.hopeLight = light;
		FallingFinalAnimations fin = Trigger("Finale", new Vector3(0, -3, 0), new Vector2(4, 1), typeof(FallingFinalAnimations)).GetComponent<FallingFinalAnimations>();
		fin.hopelight = light;
		fin.hopeBody = Make("HopeBody", Vector3.zero, typeof(Animator));
		fin.trapDoor = Make("TrapDoor", Vector3.zero);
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
		GameObject ply = PlayerBody(new Vector3(-1, 0, 0));
		ply.AddComponent<SetPlyFall>().fallSpeed = 5;
		Rigidbody2D body = ply.GetComponent<Rigidbody2D>();
		body.gravityScale = 0;
		body.velocity = new Vector2(3, 0);
		Run(0.2f);
		Assert.Equal(new Vector2(3, -5), body.velocity);
		Run(0.4f);
		Assert.True(SetPlyFall.stop);
		Assert.True(fin.HopelightPowerParticles.isPlaying);
		Run(1.5f);
		Assert.Equal(Vector2.zero, body.velocity);
		Assert.True(canvases[1].activeSelf && CanvasesController.currentCanvas == 1);
		float low = 99, high = -99;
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
		Assert.True(fin.trapDoor.activeSelf);
		Assert.Equal(3f, fin.hopeBody.GetComponent<Animator>().GetFloat("startDeath"));
		Run(3f);
		Assert.Equal(0f, light.GetComponent<LensFlare>().brightness, 3);
		Assert.Equal(0f, light.GetComponent<MoveUpDown>().speed, 3);
		Assert.True(fin.loopingPads.isPlaying);
		float y = light.transform.position.y;
		Run(1f);
		Assert.Equal(y, light.transform.position.y);
		Run(3f);
		Assert.Equal(-2.823206f, PlayerPrefs.GetFloat("checkpointX"));
		Assert.Equal(-1.402618f, PlayerPrefs.GetFloat("checkpointY"));
		Assert.Equal(8, LevelLoader.indexToLoad);
		Run(1.2f);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Assert.Empty(Simulation.Errors);
	}

	static PortalToOtherworld Portal(out GameObject ply, out AudioSource music)
	{
		InBuild(4);
		Ground(new Vector3(0, -1, 0), new Vector2(30, 1));
		ply = Player(new Vector3(-6, 0, 0));
		music = Faded("PreOtherworld");
		PreOtherworldMusic zone = Trigger("MusicZone", new Vector3(-3, 0, 0), new Vector2(1, 2), typeof(PreOtherworldMusic)).GetComponent<PreOtherworldMusic>();
		zone.preOtherworldMusic = music;
		zone.fadeIn = true;
		PortalToOtherworld portal = Trigger("Portal", new Vector3(3, 0, 0), new Vector2(1, 2), typeof(PortalToOtherworld)).GetComponent<PortalToOtherworld>();
		portal.door = Make("Door", Vector3.zero, typeof(Animator));
		portal.door.SetActive(false);
		return portal;
	}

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
		Assert.True(portal.door.activeSelf);
		Assert.Equal(1.5f, portal.door.GetComponent<Animator>().speed);
		Assert.False(PlayerBehaviour.canPlyMove || CameraFollowPlayer.followPlayerStatic);
		Assert.True(ply.GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(PlayerPrefs.HasKey("NePustajIntroAnimacijuOtherworldLevel1"));
		float y = ply.transform.position.y;
		Run(8.2f);
		Assert.Equal(y + 4.5f, ply.transform.position.y, 2);
		Assert.True(ply.GetComponent<Animator>().GetBool("jumping"));
		Assert.False(PlayerPrefs.HasKey("checkpointXOtherworld"));
		Assert.Equal(5, LevelLoader.indexToLoad);
		Run(1.2f);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Assert.Empty(Simulation.Errors);
	}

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

	static T Add<T>(string name, Vector3 at) where T : Component { return Make(name, at, typeof(T)).GetComponent<T>(); }

	[Fact]
	public void G12_OtherworldRevisitChasesFromTheFirstKeyAndFreedHopeDropsTheKiller()
	{
		InBuild(5);
		PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1);
		Otherworld_MainKiller.moveKiller = false;
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		GameObject ply = Player(Vector3.zero);
		Otherworld_Level1Start start = Add<Otherworld_Level1Start>("Start", Vector3.zero);
		start.ply = ply;
		Otherworld_Camera cam = MainCamera(new Vector3(0, 2, -10)).gameObject.AddComponent<Otherworld_Camera>();
		cam.ply = ply;
		cam.speed = 10;
		Otherworld_MainKiller killer = Add<Otherworld_MainKiller>("Killer", new Vector3(-20, 0, 0));
		killer.ply = ply;
		GameObject piece = Trigger("HopePiece", new Vector3(3, 0, 0), new Vector2(1, 2), typeof(FreeHopePiece), typeof(Otherworld_FreeHope));
		piece.GetComponent<Otherworld_FreeHope>().killer = killer.gameObject;
		Run(1f);
		Assert.Equal(5f, PlayerPrefs.GetFloat("levelToLoad"));
		Assert.False(start.gameObject.activeSelf);
		Assert.Equal(-3.5f, killer.transform.position.x, 3);
		Assert.Equal(2f, killer.transform.position.y, 3);
		Tap(KeyCode.D);
		Run(1f);
		Assert.InRange(killer.transform.position.x, -2.2f, -1.9f);
		ply.transform.position = new Vector3(3, 0, 0);
		Run(1f);
		Assert.Equal(3f, cam.transform.position.x, 1);
		float x = killer.transform.position.x;
		Tap(KeyCode.E);
		Run(1f);
		Assert.True(piece.GetComponent<FreeHopePiece>().freeLight);
		Assert.Equal(-3f, killer.transform.position.y, 1);
		Assert.True(killer.transform.position.x > x);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void G12_FirstOtherworldVisitHoldsThePlayerUntilLanding()
	{
		InBuild(5);
		Otherworld_MainKiller.moveKiller = false;
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		GameObject ply = Player(new Vector3(0, 4, 0));
		Otherworld_Camera cam = MainCamera(new Vector3(0, 2, -10)).gameObject.AddComponent<Otherworld_Camera>();
		cam.ply = ply;
		cam.speed = 10;
		Otherworld_Level1Start start = Add<Otherworld_Level1Start>("Start", Vector3.zero);
		start.ply = ply;
		start.gradient = Add<SpriteRenderer>("Gradient", Vector3.zero);
		start.gradient.color = new Color(0, 0, 0, 0);
		start.gradient.gameObject.SetActive(false);
		Run(0.3f);
		Assert.False(PlayerBehaviour.canPlyMove || Otherworld_Camera.cameraMove);
		Run(1.5f);
		Assert.True(PlayerBehaviour.canPlyMove && Otherworld_MainKiller.moveKiller && Otherworld_Camera.cameraMove);
		Assert.True(start.gradient.gameObject.activeSelf && start.gradient.color.a > 0.95f);
		Assert.Equal(5f, PlayerPrefs.GetFloat("levelToLoad"));
	}

	[Fact]
	public void G12_ActTwoOtherworldLetsTheKillerOutOnLanding()
	{
		InBuild(7);
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		GameObject ply = Player(new Vector3(0, 1, 0));
		MainCamera(new Vector3(0, 2, -10));
		Otherworld_MainKiller killer = Add<Otherworld_MainKiller>("Killer", new Vector3(9, 0, 0));
		killer.ply = ply;
		Otherworld_Level2Start start = Add<Otherworld_Level2Start>("Start", Vector3.zero);
		start.ply = ply;
		start.killer = killer.gameObject;
		Run(1.4f);
		Assert.False(PlayerBehaviour.canPlyMove || killer.gameObject.activeSelf);
		Run(0.3f);
		Assert.True(PlayerBehaviour.canPlyMove && killer.gameObject.activeSelf && Otherworld_Camera.cameraMove);
		Assert.Equal(-1, ply.GetComponent<PlayerBehaviour>().sideFacing);
		Assert.Equal(7f, PlayerPrefs.GetFloat("levelToLoad"));
	}

	static Otherworld3_Killer ActThreeOtherworld(out GameObject ply)
	{
		InBuild(9);
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		ply = Player(new Vector3(-3, 0, 0));
		Otherworld_Camera cam = MainCamera(new Vector3(0, 6, -10)).gameObject.AddComponent<Otherworld_Camera>();
		cam.ply = ply;
		cam.speed = 10;
		Otherworld3_Killer killer = Add<Otherworld3_Killer>("Killer", new Vector3(9, 9, 0));
		killer.ply = ply;
		Trigger("Start", Vector3.zero, new Vector2(1, 2), typeof(Otherworld_Level3Start)).GetComponent<Otherworld_Level3Start>().killer = killer.gameObject;
		return killer;
	}

	[Fact]
	public void G13_ActThreeOtherworldStartsTheRisingKiller()
	{
		GameObject ply;
		Otherworld3_Killer killer = ActThreeOtherworld(out ply);
		NewObjective banner = Make("Objective", Vector3.zero, typeof(AudioSource)).AddComponent<NewObjective>();
		banner.background = UI<Image>("ObjectiveBg", Vector3.zero);
		banner.objectiveText = banner.changeableObjectiveText = UI<Text>("ObjectiveText", Vector3.zero);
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
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void G13_SeenIntroLeavesTheKillerWaitingForAKey()
	{
		PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel3", 1);
		GameObject ply;
		Otherworld3_Killer killer = ActThreeOtherworld(out ply);
		Run(1f);
		Assert.False(GameObject.Find("Start") != null);
		Assert.Equal(-5f, killer.transform.position.y, 2);
		Tap(KeyCode.D);
		Run(1f);
		Assert.InRange(killer.transform.position.y, -3.6f, -3.3f);
	}

	[Fact]
	public void G13_CameraZoneMovesTheCameraTowardItsHeight()
	{
		Camera cam = MainCamera(new Vector3(0, 10, -10));
		Otherworld_ChangeCamera zone = Trigger("Zone", Vector3.zero, new Vector2(1, 2), typeof(Otherworld_ChangeCamera)).GetComponent<Otherworld_ChangeCamera>();
		zone.yPos = 4;
		zone.time = 1;
		PlayerBody(Vector3.zero).GetComponent<Rigidbody2D>().isKinematic = true;
		Run(1.5f);
		Assert.Equal(4f, cam.transform.position.y, 2);
	}

	[Fact]
	public void G14_LeavingTheOtherworldSavesAndReturnsToActOne()
	{
		InBuild(5);
		Trigger("End", Vector3.zero, new Vector2(1, 2), typeof(Otherworld_Level1End));
		PlayerBody(new Vector3(0, 1.5f, 0));
		Run(0.5f);
		Assert.Equal(200f, PlayerPrefs.GetFloat("checkpointX"));
		Assert.Equal(40.53f, PlayerPrefs.GetFloat("checkpointY"));
		foreach (string flag in new[] { "ACTI_otherworldComplete", "NePustajIskakanjeVise", "NePustajIntroAnimaciju" })
			Assert.Equal(1f, PlayerPrefs.GetFloat(flag));
		Assert.Equal(4, LevelLoader.indexToLoad);
		Run(1f);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void G15_HotelElevatorRidesOneFloorPerVisit()
	{
		GameObject lift = Trigger("Elevator", Vector3.zero, new Vector2(2, 3), typeof(AudioSource), typeof(SetAudioVolumeFromOptions));
		Clip<GAF.Core.GAFMovieClip>(lift, "Moving", 0, 10, "Stopping", 11, 20);
		HotelElevator he = lift.AddComponent<HotelElevator>();
		he.canGoToNextFloor = true;
		he.floors = new[] { Make("F0", Vector3.zero), Make("F1", new Vector3(0, 5, 0)), Make("F2", new Vector3(0, 10, 0)) };
		he.elevatorDoors = Make("Doors", Vector3.zero);
		he.text = new[] { Child(lift, "Prompt", Vector3.up, typeof(AnimalsShowText)).transform };
		RoomFade room = Trigger("RoomFade", new Vector3(5, 5, 0), new Vector2(1, 3), typeof(RoomFade)).GetComponent<RoomFade>();
		room.elevator = room.playPrideMusic = true;
		room.roomIntoBlacks = new[] { Add<SpriteRenderer>("Into", Vector3.zero).gameObject };
		room.roomFromBlacks = new[] { Add<SpriteRenderer>("From", Vector3.zero).gameObject };
		room.roomIntoBlacks[0].GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		room.hotelMusic = Faded("HotelMusic");
		room.hotelMusic.Play();
		room.prideMusic = Faded("PrideMusic");
		GameObject ply = PlayerBody(Vector3.zero);
		ply.GetComponent<Rigidbody2D>().isKinematic = true;
		Run(0.5f);
		Assert.True(he.text[0].GetComponent<AnimalsShowText>().showText);
		Tap(KeyCode.E);
		Tap(KeyCode.E);
		Assert.True(he.elevatorDoors.activeSelf && lift.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("Moving", lift.GetComponent<GAF.Core.GAFMovieClip>().currentSequence.name);
		Run(7.5f);
		Assert.Equal(5f, lift.transform.position.y, 3);
		Assert.False(he.elevatorDoors.activeSelf);
		Assert.Equal("Stopping", lift.GetComponent<GAF.Core.GAFMovieClip>().currentSequence.name);
		ply.transform.position = new Vector3(0, 5, 0);
		Run(0.5f);
		Tap(KeyCode.E);
		Run(1f);
		Assert.Equal(5f, lift.transform.position.y, 3);
		ply.transform.position = new Vector3(5, 5, 0);
		Run(0.2f);
		ply.transform.position = new Vector3(8, 5, 0);
		Run(3.2f);
		Assert.Equal(1f, room.roomIntoBlacks[0].GetComponent<SpriteRenderer>().color.a, 2);
		Assert.Equal(0f, room.roomFromBlacks[0].GetComponent<SpriteRenderer>().color.a, 2);
		Assert.True(room.prideMusic.isPlaying && !room.hotelMusic.isPlaying);
		ply.transform.position = new Vector3(0, 5, 0);
		Run(0.2f);
		Tap(KeyCode.E);
		Run(7.5f);
		Assert.Equal(10f, lift.transform.position.y, 3);

		EndHotel end = Trigger("EndHotel", new Vector3(0, 20, 0), new Vector2(1, 2), typeof(EndHotel)).GetComponent<EndHotel>();
		end.he = he;
		end.sr = new[] { Add<SpriteRenderer>("Sign", Vector3.zero) };
		GameObject npc = Make("Pride", Vector3.zero);
		npc.SetActive(false);
		end.pt = npc.AddComponent<PrideTest>();
		ply.transform.position = new Vector3(0, 20, 0);
		Run(0.1f);
		Assert.False(end.pt.enabled || he.enabled || end.sr[0].enabled);
		Assert.Equal(-106f, lift.transform.position.y);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void G16_AirBalloonIsUntiedFlownAndShotDown()
	{
		InBuild(8);
		PlayerBehaviour.dead = false;
		GameObject rope = Trigger("Rope", new Vector3(-3, 0, 0), new Vector2(1, 2));
		Child(rope, "RopeIcon", Vector3.up);
		Clip<GAF.Core.GAFBakedMovieClip>(rope, "untied", 0, 10);
		GameObject air = Trigger("Balloon", Vector3.zero, new Vector2(2, 2), typeof(Rigidbody2D), typeof(AudioSource));
		air.tag = "Balloon";
		Child(air, "UseIcon", Vector3.up);
		GameObject head = Child(air, "Head", new Vector3(0, 3, 0), typeof(Rigidbody2D), typeof(BoxCollider2D));
		head.tag = "BalloonHead";
		head.GetComponent<Rigidbody2D>().isKinematic = true;
		AirBalloonControls ab = air.AddComponent<AirBalloonControls>();
		ab.moveSpeed = 100;
		ab.balloon = head;
		ab.basket = Make("Basket", Vector3.zero);
		Clip<GAF.Core.GAFBakedMovieClip>(ab.basket, "death", 0, 10);
		ab.fire = Make("Fire", Vector3.zero, typeof(ParticleSystem));
		ab.fire.SetActive(false);
		ab.destroyBalloon = Add<AudioSource>("Pop", Vector3.zero);
		ab.ply = PlayerBody(new Vector3(-3, 0, 0));
		ab.ply.GetComponent<Rigidbody2D>().isKinematic = true;
		RopeBalloon tie = rope.AddComponent<RopeBalloon>();
		tie.balloon = air;
		tie.flightSong = Faded("FlightSong");
		Run(0.5f);
		Assert.Equal(0f, air.transform.position.x);
		Tap(KeyCode.E);
		Assert.Equal("untied", rope.GetComponent<GAF.Core.GAFBakedMovieClip>().currentSequence.name);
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
		UnityEngine.Events.UnityAction<Scene, LoadSceneMode> count = (sc, m) => loads++;
		SceneManager.sceneLoaded += count;
		Trigger("Arrow", head.transform.position, new Vector2(0.3f, 0.3f), typeof(ArrowCollision));
		Run(0.5f);
		Assert.Equal("death", ab.basket.GetComponent<GAF.Core.GAFBakedMovieClip>().currentSequence.name);
		Assert.True(head.transform.parent == null && ab.destroyBalloon.isPlaying);
		Run(1.3f);
		Assert.Equal(0, loads);
		Run(1f);
		SceneManager.sceneLoaded -= count;
		Assert.Equal(1, loads);
		Assert.Equal(8, SceneManager.GetActiveScene().buildIndex);
	}

	static SetEnding Ending(out GameObject ply)
	{
		Spawned.made = 0;
		CanvasesController.currentCanvas = 0;
		PlayerBehaviour.canMoveLeft = PlayerBehaviour.crawlCanMove = true;
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		ply = Player(new Vector3(-3, 0, 0));
		Camera cam = MainCamera(new Vector3(0, 2, -10));
		cam.gameObject.AddComponent<EdgeCollider2D>();
		cam.gameObject.AddComponent<CameraFollowPlayer>().Player = ply;
		Make("Canvases", Vector3.zero, typeof(CanvasesController)).GetComponent<CanvasesController>().canvases = new[] { Make("Canvas", Vector3.zero) };
		SetEnding end = Trigger("Ending", Vector3.zero, new Vector2(1, 2), typeof(SetEnding)).GetComponent<SetEnding>();
		end.ply = ply;
		end.targetCamPosInTheEnd = Make("CamTarget", new Vector3(20, 2, -10));
		end.phaseOneBlacks = new[] { Add<SpriteRenderer>("Black1", Vector3.zero).gameObject };
		end.phaseTwoBlacks = new[] { Add<SpriteRenderer>("Black2", Vector3.zero).gameObject };
		end.phaseThreeBlacks = new[] { Add<SpriteRenderer>("Black3", Vector3.zero).gameObject };
		end.fallingRockGenerators = new[] { Add<FallingRockGenerator>("Rocks", new Vector3(0, 10, 0)).gameObject };
		end.fallingRockGenerators[0].SetActive(false);
		end.fallingRockGenerators[0].GetComponent<FallingRockGenerator>().rock = Simulation.MakePrefab(Make("Rock", Vector3.zero, typeof(Spawned)));
		end.fallingRockGenerators[0].GetComponent<FallingRockGenerator>().maxDelay = 1;
		end.fire = Make("Fire", Vector3.zero);
		end.cameraParticles = Particles("CamParticles");
		end.endSong = Add<AudioSource>("EndSong", Vector3.zero);
		end.goodEndingSong = Add<AudioSource>("GoodSong", Vector3.zero);
		end.credits = Add<RollCredits>("Credits", Vector3.zero).gameObject;
		end.levelFade = Add<SpriteRenderer>("LevelFade", Vector3.zero).gameObject;
		end.levelFade.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		return end;
	}

	static bool Achieved(string id) { bool got; SteamUserStats.GetAchievement(id, out got); return got; }

	static void Enter(GameObject ply) { Run(0.5f); ply.transform.position = Vector3.zero; Run(0.1f); }

	[Fact]
	public void G17_FailedTestsEndInTheRockfall()
	{
		PlayerPrefs.SetInt("failedTests", 1);
		GameObject ply;
		SetEnding end = Ending(out ply);
		Enter(ply);
		Assert.True(ply.GetComponent<Animator>().GetBool("theEnd"));
		Assert.False(ply.GetComponent<PlayerBehaviour>().enabled);
		Assert.True(end.endSong.isPlaying && Achieved("END_OF_THE_LINE") && !Achieved("BREW_FOR_THE_LOYAL"));
		Run(3f);
		Assert.True(Spawned.made >= 3);
		Assert.Equal(0.25f, ply.GetComponent<Rigidbody2D>().velocity.x);
		Assert.Empty(Simulation.Errors);
	}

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
		Assert.True(end.phaseOneBlacks[0].GetComponent<SpriteRenderer>().color.r < 0.9f);
		Assert.False(end.fire.activeSelf);
		Run(12.4f);
		Assert.False(end.credits.GetComponent<RollCredits>().scroll);
		Assert.Equal(0f, end.phaseThreeBlacks[0].GetComponent<SpriteRenderer>().color.r);
		Run(0.7f);
		Assert.Equal(1f, end.levelFade.GetComponent<SpriteRenderer>().color.a);
		Assert.True(end.credits.GetComponent<RollCredits>().scroll);
		Run(1f);
		Assert.True(end.credits.transform.position.y > 0.5f, "the credits scroll");
		Assert.Empty(Simulation.Errors);
	}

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
		Assert.True(end.credits.GetComponent<RollCredits>().scroll);
		Assert.Equal(1f, end.levelFade.GetComponent<SpriteRenderer>().color.a);
		Run(14f);
		Assert.Equal(2f, Camera.main.orthographicSize, 2);
		Assert.True(end.credits.transform.position.y > 10f, "the credits scroll");
		Assert.Empty(Simulation.Errors);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void G18_FireEndingRevealsTheFriendAndRollsTheCredits(bool bothEndingsSeen)
	{
		SteamUserStats.SetAchievement("END_OF_THE_LINE");
		if (bothEndingsSeen) SteamUserStats.SetAchievement("A_JOURNEY_OF_HOPE");
		Camera cam = MainCamera(new Vector3(0, 2, -10));
		FoulDeath foul = Trigger("Fire", Vector3.zero, new Vector2(1, 2), typeof(FoulDeath)).GetComponent<FoulDeath>();
		foul.levelFade = Add<SpriteRenderer>("LevelFade", Vector3.zero).gameObject;
		foul.levelFade.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		foul.credits = Add<RollCredits>("Credits", Vector3.zero).gameObject;
		foul.prideSong = Faded("PrideSong");
		foul.prideSong.Play();
		foul.endSong = Faded("EndSong");
		GameObject ply = PlayerBody(new Vector3(-3, 0, 0));
		ply.GetComponent<Rigidbody2D>().isKinematic = true;
		Enter(ply);
		Run(0.5f);
		Assert.Equal(1f, foul.levelFade.GetComponent<SpriteRenderer>().color.a);
		Assert.False(CameraFollowPlayer.followPlayerStatic);
		Run(6.5f);                                   // 7.1 s: the new view fades in
		Assert.Equal(new Vector3(416.44f, -109.26f, -10), cam.transform.position);
		Assert.Equal(4.12f, cam.orthographicSize);
		Assert.Equal(0f, foul.levelFade.GetComponent<SpriteRenderer>().color.a);
		Assert.False(foul.prideSong.isPlaying || foul.credits.GetComponent<RollCredits>().scroll);
		Run(4.1f);
		Assert.True(foul.credits.transform.position.y > 0, "the credits scroll");
		Assert.False(Achieved("EASY_WAY_OUT"));
		Run(1.2f);
		Assert.True(foul.endSong.isPlaying && Achieved("EASY_WAY_OUT"));
		Assert.Equal(bothEndingsSeen, Achieved("BREW_FOR_THE_LOYAL"));
		Assert.Empty(Simulation.Errors);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void G19_FailedTestsGrowTheThornsOneByOne(int failed)
	{
		PlayerPrefs.SetInt("failedTests", failed);
		EndingEffectsController thorns = Trigger("Thorns", Vector3.zero, new Vector2(1, 2), typeof(EndingEffectsController)).GetComponent<EndingEffectsController>();
		thorns.thorns = new GameObject[4];
		for (int i = 0; i < 4; i++) thorns.thorns[i] = Make("Thorn" + i, Vector3.zero);
		GameObject ply = PlayerBody(new Vector3(-3, 0, 0));
		ply.GetComponent<Rigidbody2D>().isKinematic = true;
		Run(0.5f);
		Assert.Equal(Vector3.zero, thorns.thorns[0].transform.localScale);
		ply.transform.position = Vector3.zero;
		Run(0.7f);
		for (int i = 0; i < 4; i++)
		{
			float grown = thorns.thorns[i].transform.localScale.x;
			Assert.True(failed == 1 ? grown > 0.1f && grown < 0.999f : grown == 0, "thorn " + i + " at " + grown);
			if (i < 3) Assert.Equal(0f, thorns.thorns[i + 1].transform.localScale.x);
			if (i > 0) Assert.Equal(failed, thorns.thorns[i - 1].transform.localScale.x);
			Run(1.3f);
		}
	}
}
