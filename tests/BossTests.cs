using System.Collections.Generic;
using GAF.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// H. The boss fight: the capture cutscene, the two sequences, stalagmites and the boss's health.
public class BossTests : Host
{
	// A sound the fades can work on: AudioAutoFade reads SetAudioVolumeFromOptions.maxVolume.
	static AudioSource Music(string name)
	{
		return Make(name, Vector3.zero, typeof(AudioSource), typeof(SetAudioVolumeFromOptions)).GetComponent<AudioSource>();
	}

	[Fact]
	public void CaptureCutsceneUnlocksTheLeverAfterTheLineAndTheLeverDropsTheCages()
	{
		MainCamera(new Vector3(0, 0, -10));
		Text subs = Subtitles().subsTextObj;
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		GameObject lever = Trigger("Lever", new Vector3(3, 0, 0), new Vector2(3, 2), typeof(SwitchActivator));
		SwitchActivator swa = lever.GetComponent<SwitchActivator>();
		swa.handle = Child(lever, "Handle", Vector3.zero).transform;
		swa.leverOn = lever.AddComponent<AudioSource>();
		swa.leverOff = swa.leverOn;
		GameObject friendCage = Make("FriendCage", new Vector3(10, 5, 0));
		GameObject hopeCage = Make("HopeCage", new Vector3(6, 8, 0));
		GameObject light = Make("HopeLight", Vector3.zero, typeof(LensFlare), typeof(AudioSource), typeof(SetAudioVolumeFromOptions), typeof(HopeLightAppear));
		IntroToBoss_CaptureHopelight scene = Trigger("Capture", new Vector3(3, 0, 0), new Vector2(1, 2), typeof(IntroToBoss_CaptureHopelight)).GetComponent<IntroToBoss_CaptureHopelight>();
		scene.friendCage = friendCage;
		scene.hopeCage = hopeCage;
		scene.hopeLight = light;
		scene.swa = swa;
		scene.preBossAudio = Music("PreBoss");
		PlayerBehaviour.canPlyMove = true;
		GameObject player = PlayerBody(new Vector3(0, 0, 0));
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
		Run(1.5f);

		Assert.Equal(0f, player.GetComponent<Rigidbody2D>().velocity.x);
		Assert.False(PlayerBehaviour.canPlyMove);
		Assert.Contains("There he is!", subs.text);
		Tap(KeyCode.E);
		while (!CutsceneDialog.doneTalking) Simulation.Step();
		Run(0.5f);
		Tap(KeyCode.E);
		Assert.False(swa.activated);
		Run(0.5f);
		Tap(KeyCode.E);
		Assert.True(swa.activated);
		Vector3 lightAt = light.transform.position;
		Run(26f);
		Assert.Equal(45f, friendCage.transform.position.x, 2);
		Assert.Equal(2.3f, hopeCage.transform.position.y, 2);
		Assert.Equal(lightAt.y - 1.7f, light.transform.position.y, 2);
		Assert.True(scene.preBossAudio.isPlaying);
		Assert.True(PlayerBehaviour.canPlyMove);
		Assert.Empty(Simulation.Errors);
	}

	// The phase-1 arena: the boss (clip, sequence 1 switched off, earthquake, its own sound), the
	// two side platforms, 5 portal slots and 7 stalagmite slots in a row, and 3 background canvases.
	class Arena
	{
		public GameObject boss;
		public GAFMovieClip clip;
		public BossFightSequence1 seq1;
		public BossFightPlayerChecker[] slots = new BossFightPlayerChecker[5];
		public BossFightPlayerChecker[] drops = new BossFightPlayerChecker[7];
		public GameObject left, right;
		public GameObject[] canvases = new GameObject[3];
		public AudioSource music;
	}

	static Arena BuildArena()
	{
		Arena a = new Arena();
		Camera cam = MainCamera(new Vector3(0, 0, -10));
		for (int i = 0; i < 3; i++) a.canvases[i] = Make("Canvas" + i, Vector3.zero, typeof(SpriteRenderer));
		Make("Canvases", Vector3.zero, typeof(CanvasesController)).GetComponent<CanvasesController>().canvases = a.canvases;
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		Trigger("Floor", new Vector3(0, -0.5f, 0), new Vector2(40, 0.6f)).tag = "BossPlatform";

		GameObject portal = Make("BlackPortal", Vector3.zero, typeof(ParticleSystem), typeof(BossFightPortalBehaviour));
		GameObject arm = Child(portal, "Arm", Vector3.zero);
		Clip<GAFMovieClip>(arm, "Swing", 0, 29);
		arm.AddComponent<BossFightArmBehaviour>();
		Simulation.MakePrefab(portal);
		GameObject stalagmite = Make("Stalagmite", Vector3.zero, typeof(Rigidbody2D));
		stalagmite.tag = "Stalagmite";
		stalagmite.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 1f);
		Clip<GAFMovieClip>(stalagmite, "Fall", 0, 0, "Destroy", 1, 10);
		stalagmite.AddComponent<BossFightStalagmite>();
		Simulation.MakePrefab(stalagmite);

		a.boss = new GameObject("Boss");
		a.boss.SetActive(false);
		a.boss.transform.position = new Vector3(0, 6, 0);
		a.clip = Clip<GAFMovieClip>(a.boss, "Intro", 0, 29, "Idle", 30, 59, "Special Attack", 60, 119);
		a.boss.AddComponent<AudioSource>();
		a.boss.AddComponent<SetAudioVolumeFromOptions>();
		EarthquakeScript quake = a.boss.AddComponent<EarthquakeScript>();
		quake.camera = cam.gameObject;
		quake.shake = 1f;
		quake.decreaseFactor = 2f;
		a.seq1 = a.boss.AddComponent<BossFightSequence1>();
		a.seq1.enabled = false;
		a.seq1.boss = a.clip;
		a.seq1.earthquakeParticles = a.boss.AddComponent<ParticleSystem>();
		a.seq1.evilLaugh = a.boss.AddComponent<AudioSource>();
		a.seq1.rezanje = new[] { a.seq1.evilLaugh };
		a.left = Make("LeftPlatform", new Vector3(-6, 0, 0));
		a.right = Make("RightPlatform", new Vector3(6, 0, 0));
		Child(a.left, "Gear", Vector3.zero, typeof(ConstantlyRotate));
		Child(a.right, "Gear", Vector3.zero, typeof(ConstantlyRotate));
		a.seq1.leftPlatformDown = a.left;
		a.seq1.rightPlatformDown = a.right;
		a.seq1.sequence1Placeholders = Make("Slots", Vector3.zero);
		a.seq1.sequence1Stalagmites = Make("Drops", Vector3.zero);
		for (int i = 0; i < 5; i++)
		{
			a.slots[i] = Child(a.seq1.sequence1Placeholders, "Slot" + i, new Vector3(2 * i - 4, 0, 0)).AddComponent<BossFightPlayerChecker>();
			a.slots[i].gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
			a.slots[i].blackPortal = portal;
		}
		for (int i = 0; i < 7; i++)
		{
			a.drops[i] = Child(a.seq1.sequence1Stalagmites, "Drop" + i, new Vector3(i - 3, 4, 0)).AddComponent<BossFightPlayerChecker>();
			a.drops[i].stalagmite = stalagmite;
		}
		ActivateSequences start = Child(a.boss, "Start", new Vector3(0, -6, 0), typeof(ActivateSequences)).GetComponent<ActivateSequences>();
		start.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		start.sequence1 = true;
		start.bossMusic = a.music = Music("BossMusic");
		a.boss.SetActive(true);
		return a;
	}

	static int Portals(BossFightPlayerChecker slot)
	{
		return slot.GetComponentsInChildren<BossFightPortalBehaviour>().Length;
	}

	[Fact]
	public void PhaseOneSendsAnArmThroughAFreeSlotEveryOneAndAHalfToTwoSecondsUntilTheSpecial()
	{
		Arena a = BuildArena();
		PlayerBody(Vector3.zero);
		Run(0.1f);
		Assert.Equal(2, CanvasesController.currentCanvas);
		Assert.True(a.canvases[2].activeSelf && !a.canvases[0].activeSelf && !a.canvases[1].activeSelf);
		Assert.True(a.music.isPlaying);
		Assert.Equal("Intro", a.clip.currentSequence.name);

		List<float> spawns = new List<float>();
		int[] before = new int[5];
		BossFightPortalBehaviour first = null;
		float armAt = 0, specialAt = 0, t0 = Time.time;
		while (specialAt == 0 && Time.time - t0 < 20f)
		{
			Simulation.Step();
			if (a.clip.currentSequence.name == "Special Attack") specialAt = Time.time;
			for (int i = 0; i < 5; i++)
			{
				int now = Portals(a.slots[i]);
				Assert.True(now <= 1, "a busy slot got a second portal");
				if (now > before[i]) spawns.Add(Time.time);
				if (now > before[i] && (object)first == null) first = a.slots[i].GetComponentInChildren<BossFightPortalBehaviour>();
				before[i] = now;
			}
			if (armAt == 0 && first != null && first.GetComponentInChildren<GAFMovieClip>().isPlaying()) armAt = Time.time;
			if (Time.time - t0 > 2.75f && Time.time - t0 < 2.85f) Assert.True(a.left != null && a.right != null);
		}
		Assert.True(a.left == null && a.right == null);
		Assert.Equal(5, spawns.Count);
		for (int i = 1; i < 5; i++) Assert.InRange(spawns[i] - spawns[i - 1], 1.5f, 2.05f);
		Assert.InRange(specialAt - spawns[4], 1.5f, 2.05f);
		Assert.InRange(armAt - spawns[0], 0.69f, 0.75f);
		Assert.True(first == null, "the portal is gone after its arm swung");
		Run(2.1f);
		Assert.Equal("Idle", a.clip.currentSequence.name);
		Assert.Empty(Simulation.Errors);
	}

	// The handheld portal as carried (C.10): the item with its RucniPortal child, held over the
	// player's head.
	static GameObject CarriedPortal(GameObject player)
	{
		GameObject item = Child(player, "PortalHandheld", new Vector3(0, 1.5f, 0), typeof(BoxCollider2D));
		item.tag = "PortalHandheld";
		GameObject rucni = Child(item, "Rucni", Vector3.zero, typeof(AudioSource), typeof(RucniPortal));
		rucni.tag = "PortalHandheld";
		rucni.AddComponent<BoxCollider2D>().isTrigger = true;
		item.AddComponent<PortalHandheld>().pickedUp = true;
		return item;
	}

	[Fact]
	public void SpecialArmShakesTheCameraAndDropsStalagmitesForEightSecondsOneCaughtInThePortalRises()
	{
		Arena a = BuildArena();
		GameObject player = PlayerBody(Vector3.zero);
		CarriedPortal(player);
		Transform cam = Camera.main.transform;
		Vector3 camAt = cam.position;
		for (int i = 0; i < 1500 && !EarthquakeScript.shaking; i++) Simulation.Step();
		Assert.True(EarthquakeScript.shaking);
		Run(0.2f);
		Assert.NotEqual(camAt, cam.position);
		Run(0.4f);
		Assert.Equal(camAt, cam.position);

		List<GameObject> drops = new List<GameObject>();
		List<float> times = new List<float>();
		for (int i = 0; i < 600; i++)
		{
			Simulation.Step();
			GameObject s = GameObject.Find("Stalagmite(Clone)");
			if (s == null) continue;
			s.name = "Seen";
			drops.Add(s);
			times.Add(Time.time);
			if (drops.Count == 1) player.transform.position = new Vector3(s.transform.position.x, 0, 0);
		}
		Assert.Equal(5, drops.Count);
		for (int i = 1; i < 5; i++) Assert.InRange(times[i] - times[i - 1], 1.5f, 1.55f);
		BossFightStalagmite caught = drops[0].GetComponent<BossFightStalagmite>();
		Assert.True(caught.canHarmBoss);
		float y = caught.transform.position.y;
		Run(0.5f);
		Assert.Equal(y + 25 * 0.08f, caught.transform.position.y, 1);
		Assert.Contains(drops, d => d == null);
		Assert.All(drops, d => Assert.True(d == null || d.GetComponent<BossFightStalagmite>().canHarmBoss));
		Assert.Empty(Simulation.Errors);
	}
}
