/*
 * Builds small boss-fight scenes from Host helpers (Make, Child, Trigger, Ground, Clip,
 * PlayerBody, Lever) and the local builders below, then advances time with Run or single
 * Simulation.Step calls and checks positions, clip sequence names, static flags and gaps between
 * events. Boss fills the portal and stalagmite prefab fields that Slots hands to every slot, so
 * Boss has to run before Slots; BuildArena keeps that order. The tests read and set static game
 * state, such as PlayerBehaviour.canPlyMove, EarthquakeScript.shaking, BossHealth.health and
 * BossFightSequence2.continueFight. Most of them end by requiring Simulation.Errors to be empty.
 */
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
		SwitchActivator swa = Lever(new Vector3(3, 0, 0));
		// The light gets its own AudioSource and SetAudioVolumeFromOptions pair for the same
		// reason as Music; its height is checked after the cages fall.
		GameObject light = Make("HopeLight", Vector3.zero, typeof(LensFlare), typeof(AudioSource), typeof(SetAudioVolumeFromOptions), typeof(HopeLightAppear));
		IntroToBoss_CaptureHopelight scene = Trigger("Capture", new Vector3(3, 0, 0), new Vector2(1, 2), typeof(IntroToBoss_CaptureHopelight)).GetComponent<IntroToBoss_CaptureHopelight>();
		scene.friendCage = Make("FriendCage", new Vector3(10, 5, 0));
		scene.hopeCage = Make("HopeCage", new Vector3(6, 8, 0));
		scene.hopeLight = light;
		scene.swa = swa;
		scene.preBossAudio = Music("PreBoss");
		// The flag is static, so it is set true here for the test to see the trigger clear it. At
		// 3 units per second the player reaches the 1-wide trigger at x 3 well within the 1.5 s
		// run.
		PlayerBehaviour.canPlyMove = true;
		GameObject player = PlayerBody(new Vector3(0, 0, 0));
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
		Run(1.5f);

		Assert.Equal(0f, player.GetComponent<Rigidbody2D>().velocity.x);
		Assert.False(PlayerBehaviour.canPlyMove);
		Assert.Contains("There he is!", subs.text);
		// After the dialog ends, a tap half a second later leaves the lever off and a further tap
		// half a second after that pulls it.
		Tap(KeyCode.E);
		while (!CutsceneDialog.doneTalking) Simulation.Step();
		Run(0.5f);
		Tap(KeyCode.E);
		Assert.False(swa.activated);
		Run(0.5f);
		Tap(KeyCode.E);
		Assert.True(swa.activated);
		Vector3 lightAt = light.transform.position;
		// After 26 s the friend cage has gone from x 10 to 45, the hope cage from y 8 to 2.3, and
		// the light sits 1.7 lower than when the lever was pulled.
		Run(26f);
		Assert.Equal(45f, scene.friendCage.transform.position.x, 2);
		Assert.Equal(2.3f, scene.hopeCage.transform.position.y, 2);
		Assert.Equal(lightAt.y - 1.7f, light.transform.position.y, 2);
		Assert.True(scene.preBossAudio.isPlaying);
		Assert.True(PlayerBehaviour.canPlyMove);
		Assert.Empty(Simulation.Errors);
	}

	// The portal an arm swings out of, and a falling stalagmite: prefabs the slots copy.
	GameObject portal, stalagmite;

	// The boss, built switched off so that his sequences start off as in the scene: his clip, his
	// own sound and the earthquake on the main camera.
	GameObject Boss(Vector3 position, out GAFMovieClip clip)
	{
		Camera cam = MainCamera(new Vector3(0, 0, -10));
		// Three canvases for CanvasesController; phase one is expected to leave only Canvas2, with
		// currentCanvas at 2.
		for (int i = 0; i < 3; i++) Make("Canvas" + i, Vector3.zero, typeof(SpriteRenderer));
		Make("Canvases", Vector3.zero, typeof(CanvasesController)).GetComponent<CanvasesController>().canvases =
			new[] { GameObject.Find("Canvas0"), GameObject.Find("Canvas1"), GameObject.Find("Canvas2") };
		// Portal prefab: particles and BossFightPortalBehaviour, with an Arm child holding a
		// 30-frame Swing clip (frames 0 to 29).
		portal = Make("BlackPortal", Vector3.zero, typeof(ParticleSystem), typeof(BossFightPortalBehaviour));
		GameObject arm = Child(portal, "Arm", Vector3.zero);
		Clip<GAFMovieClip>(arm, "Swing", 0, 29);
		arm.AddComponent<BossFightArmBehaviour>();
		Simulation.MakePrefab(portal);
		// Stalagmite prefab: a tagged body with a 0.5 by 1 box, a one-frame Fall clip and a
		// ten-frame Destroy clip.
		stalagmite = Make("Stalagmite", Vector3.zero, typeof(Rigidbody2D));
		stalagmite.tag = "Stalagmite";
		stalagmite.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 1f);
		Clip<GAFMovieClip>(stalagmite, "Fall", 0, 0, "Destroy", 1, 10);
		stalagmite.AddComponent<BossFightStalagmite>();
		Simulation.MakePrefab(stalagmite);

		GameObject boss = new GameObject("Boss");
		boss.SetActive(false);
		boss.transform.position = position;
		// The tests follow the boss through currentSequence.name, so these names must match what
		// the game asks for; for example, Special Attack spans frames 60 to 119.
		clip = Clip<GAFMovieClip>(boss, "Intro", 0, 29, "Idle", 30, 59, "Special Attack", 60, 119, "Injured", 120, 129, "Death", 130, 159,
			"Shift Side OUT", 160, 219, "Shift Side IN", 220, 229);
		boss.AddComponent<AudioSource>();
		boss.AddComponent<SetAudioVolumeFromOptions>();
		// With these values the special test expects the camera to be displaced 0.2 s after
		// shaking begins and back in place 0.4 s later.
		EarthquakeScript quake = boss.AddComponent<EarthquakeScript>();
		quake.camera = cam.gameObject;
		quake.shake = 1f;
		quake.decreaseFactor = 2f;
		return boss;
	}

	// A row of n slots (BossFightPlayerChecker) under a parent, the portal slots with a trigger.
	BossFightPlayerChecker[] Slots(out GameObject parent, int n, Vector3 first, float step, bool portals)
	{
		parent = Make("Slots", Vector3.zero);
		BossFightPlayerChecker[] slots = new BossFightPlayerChecker[n];
		for (int i = 0; i < n; i++)
		{
			// Slot i sits at first plus step times i along x: the arena's portal row at first
			// (-4,0,0), step 2 gives x -4, -2, 0, 2, 4; its drop row at (-3,4,0), step 1 gives x
			// -3 to 3 at height 4.
			slots[i] = Child(parent, "Slot" + i, first + new Vector3(step * i, 0, 0)).AddComponent<BossFightPlayerChecker>();
			// Only portal rows get a trigger; stalagmite rows stay without colliders.
			if (portals) slots[i].gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
			// Every slot gets both prefabs whatever its row, which are still null if Boss has not
			// run yet.
			slots[i].blackPortal = portal;
			slots[i].stalagmite = stalagmite;
		}
		return slots;
	}

	// The phase-1 arena: the boss up left with sequence 1 switched off, the two side platforms,
	// 5 portal slots on the floor, 7 stalagmite slots above them, and the start trigger at 0.
	class Arena
	{
		public GameObject boss;
		public GAFMovieClip clip;
		public BossFightSequence1 seq1;
		/// <summary>
		/// slots are the five floor portal slots; drops are the seven stalagmite slots above them.
		/// </summary>
		public BossFightPlayerChecker[] slots, drops;
		public GameObject left, right;
		public AudioSource music;
	}

	Arena BuildArena()
	{
		Arena a = new Arena();
		a.boss = Boss(new Vector3(-5.629066f, 4.860001f, 0), out a.clip);
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		Trigger("Floor", new Vector3(0, -0.5f, 0), new Vector2(40, 0.6f)).tag = "BossPlatform";
		a.seq1 = a.boss.AddComponent<BossFightSequence1>();
		// Sequence 1 starts disabled; the ActivateSequences trigger with sequence1 set is what
		// starts phase one once the player stands in it.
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
		// The out parameter writes each row's parent straight into the sequence's field.
		a.slots = Slots(out a.seq1.sequence1Placeholders, 5, new Vector3(-4, 0, 0), 2, true);
		a.drops = Slots(out a.seq1.sequence1Stalagmites, 7, new Vector3(-3, 4, 0), 1, false);
		// The offset is the negated boss position, so the start trigger lands at world x 0, where
		// the tests place the player.
		ActivateSequences start = Child(a.boss, "Start", -a.boss.transform.position, typeof(ActivateSequences)).GetComponent<ActivateSequences>();
		start.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		start.sequence1 = true;
		start.bossMusic = a.music = Music("BossMusic");
		// Activated only after everything is wired, so every component first sees a complete
		// scene.
		a.boss.SetActive(true);
		return a;
	}

	static int Portals(BossFightPlayerChecker slot)
	{
		// Counts portal behaviours under the slot; the phase-one test requires it never to exceed
		// 1.
		return slot.GetComponentsInChildren<BossFightPortalBehaviour>().Length;
	}

	[Fact]
	public void PhaseOneSendsAnArmThroughAFreeSlotEveryOneAndAHalfToTwoSecondsUntilTheSpecial()
	{
		Arena a = BuildArena();
		PlayerBody(Vector3.zero);
		// 0.1 s in the start trigger is enough for the canvas switch, the boss music and the Intro
		// clip.
		Run(0.1f);
		Assert.Equal(2, CanvasesController.currentCanvas);
		Assert.True(GameObject.Find("Canvas2") != null && GameObject.Find("Canvas0") == null && GameObject.Find("Canvas1") == null);
		Assert.True(a.music.isPlaying);
		Assert.Equal("Intro", a.clip.currentSequence.name);

		List<float> spawns = new List<float>();
		int[] before = new int[5];
		BossFightPortalBehaviour first = null;
		float armAt = 0, specialAt = 0, t0 = Time.time;
		// The 20 s cap stops the loop if the special never comes.
		while (specialAt == 0 && Time.time - t0 < 20f)
		{
			Simulation.Step();
			if (a.clip.currentSequence.name == "Special Attack") specialAt = Time.time;
			for (int i = 0; i < 5; i++)
			{
				int now = Portals(a.slots[i]);
				Assert.True(now <= 1, "a busy slot got a second portal");
				// A spawn is a rise in a slot's count, so a slot that empties and fills again
				// counts again.
				if (now > before[i]) spawns.Add(Time.time);
				// The cast skips Unity's overloaded ==, so once set, first keeps the first portal
				// even after it is destroyed; the later first == null check uses the overload to
				// see that destruction.
				if (now > before[i] && (object)first == null) first = a.slots[i].GetComponentInChildren<BossFightPortalBehaviour>();
				before[i] = now;
			}
			// armAt is the first frame the first portal's arm clip plays, expected 0.69 to 0.75 s
			// after that portal appeared.
			if (armAt == 0 && first != null && first.GetComponentInChildren<GAFMovieClip>().isPlaying()) armAt = Time.time;
			// The side platforms must still exist at about 2.8 s but be gone by the time the
			// special starts.
			if (Time.time - t0 > 2.75f && Time.time - t0 < 2.85f) Assert.True(a.left != null && a.right != null);
		}
		Assert.True(a.left == null && a.right == null);
		Assert.Equal(5, spawns.Count);
		// Five spawns with gaps of 1.5 to 2.05 s, then the special after one more such gap.
		for (int i = 1; i < 5; i++) Assert.InRange(spawns[i] - spawns[i - 1], 1.5f, 2.05f);
		Assert.InRange(specialAt - spawns[4], 1.5f, 2.05f);
		Assert.InRange(armAt - spawns[0], 0.69f, 0.75f);
		Assert.True(first == null, "the portal is gone after its arm swung");
		// 2.1 s after the special starts, the boss is back in Idle.
		Run(2.1f);
		Assert.Equal("Idle", a.clip.currentSequence.name);
		Assert.Empty(Simulation.Errors);
	}

	// The handheld portal as carried (C.10): the item with its RucniPortal child, held over the
	// player's head.
	static GameObject CarriedPortal(GameObject player)
	{
		// The item sits 1.5 above the player; both it and its Rucni child carry the PortalHandheld
		// tag, and only the child's collider is a trigger.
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
		// Steps at most 1500 frames waiting for the static shaking flag, so a missing quake fails
		// instead of hanging.
		for (int i = 0; i < 1500 && !EarthquakeScript.shaking; i++) Simulation.Step();
		Assert.True(EarthquakeScript.shaking);
		Run(0.2f);
		Assert.NotEqual(camAt, cam.position);
		Run(0.4f);
		Assert.Equal(camAt, cam.position);
		Assert.True(a.boss.GetComponent<EarthquakeScript>().finishedEarthquake);

		List<GameObject> drops = new List<GameObject>();
		List<float> times = new List<float>();
		for (int i = 0; i < 600; i++)
		{
			Simulation.Step();
			// Each new clone is renamed "Seen" straight away, so Find returns only fresh ones and
			// each drop is counted once.
			GameObject s = GameObject.Find("Stalagmite(Clone)");
			if (s == null) continue;
			s.name = "Seen";
			drops.Add(s);
			times.Add(Time.time);
			// Moving the player under the first drop makes the carried portal catch it; the later
			// drops fall elsewhere.
			if (drops.Count == 1) player.transform.position = new Vector3(s.transform.position.x, 0, 0);
		}
		Assert.Equal(5, drops.Count);
		// 600 steps are expected to produce exactly five drops, 1.5 to 1.55 s apart.
		for (int i = 1; i < 5; i++) Assert.InRange(times[i] - times[i - 1], 1.5f, 1.55f);
		BossFightStalagmite caught = drops[0].GetComponent<BossFightStalagmite>();
		Assert.True(caught.canHarmBoss);
		float y = caught.transform.position.y;
		Run(0.5f);
		// The caught stalagmite is expected to rise 25 times 0.08, that is 2 units, in 0.5 s, to
		// one decimal.
		Assert.Equal(y + 25 * 0.08f, caught.transform.position.y, 1);
		Assert.Contains(drops, d => d == null);
		Assert.All(drops, d => Assert.True(d == null || d.GetComponent<BossFightStalagmite>().canHarmBoss));
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void EachCaughtStalagmiteCostsTheBossAFireUntilHeDiesAndTheSequencesStop()
	{
		Arena a = BuildArena();
		GameObject player = PlayerBody(Vector3.zero);
		GameObject item = CarriedPortal(player);
		// A kinematic body and a sprite on the carried item, plus a PortalHandheld prefab
		// registered with Resources so a lookup by that name finds one.
		item.AddComponent<Rigidbody2D>().isKinematic = true;
		item.AddComponent<SpriteRenderer>();
		Resources.Register("PortalHandheld", Simulation.MakePrefab(Make("PortalHandheld", Vector3.zero, typeof(Rigidbody2D))));
		// The boss box spans x -12.6 to 1.4 and y 3.9 to 5.9, so drop slots 0 (x -3) and 3 (x 0)
		// at height 4 start inside it.
		a.boss.AddComponent<BoxCollider2D>().size = new Vector2(14, 2);
		a.boss.GetComponent<BoxCollider2D>().isTrigger = true;
		MotherfuckingBossBehaviour mb = a.boss.AddComponent<MotherfuckingBossBehaviour>();
		mb.sequence1 = a.seq1;
		mb.sequence2 = a.boss.AddComponent<BossFightSequence2>();
		mb.sequence2.enabled = false;
		mb.sequence2.boss = a.clip;
		mb.endingPlatform = Make("EndPlatform", new Vector3(0, -3, 0));
		mb.bossMusic = a.music;
		BossHealth health = a.boss.AddComponent<BossHealth>();
		GameObject[] fires = new GameObject[5];
		for (int i = 0; i < 5; i++) fires[i] = Make("Fire" + i, Vector3.zero);
		health.fire1 = fires[0]; health.fire2 = fires[1]; health.fire3 = fires[2]; health.fire4 = fires[3]; health.fire5 = fires[4];
		health.ughs = new[] { Make("Ugh0", Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>(), Make("Ugh1", Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>() };
		foreach (AudioSource ugh in health.ughs) ugh.clip = Sound("ugh", 0.3f);
		health.portalHandheld = item.AddComponent<PickableObject>();
		Run(1.5f);
		Assert.Equal(5, BossHealth.health);

		// Shifting, the boss can't be harmed; a stalagmite that enters him on its way down does no
		// harm either.
		mb.sequence2.MoveBossUp();
		a.drops[3].SpawnStalagmite(1);
		a.drops[0].SpawnStalagmite(1);
		Run(1.5f);
		Assert.Equal(5, BossHealth.health);
		Run(1f);
		Assert.Equal("Idle", a.clip.currentSequence.name);

		for (int hit = 1; hit <= 5; hit++)
		{
			a.drops[3].SpawnStalagmite(1);
			// Waits up to 120 frames for the hit, then one more step for the reaction. The ugh
			// index (hit + 1) % 2 alternates: hit 1 plays ugh 0, hit 2 ugh 1.
			for (int i = 0; i < 120 && BossHealth.health > 5 - hit; i++) Simulation.Step();
			Simulation.Step();
			Assert.Equal(5 - hit, BossHealth.health);
			Assert.False(fires[hit - 1].activeSelf);
			Assert.True(health.ughs[(hit + 1) % 2].isPlaying);
			// The fifth hit skips the Injured check, because Death follows.
			if (hit == 5) break;
			Assert.Equal("Injured", a.clip.currentSequence.name);
			Run(0.5f);
			Assert.Equal("Idle", a.clip.currentSequence.name);
		}
		Assert.Equal("Death", a.clip.currentSequence.name);
		Assert.False(a.seq1.enabled);
		// Portal counts per slot at the boss's death must be the same 6.1 s later: the sequences
		// neither add nor remove any.
		int[] portals = System.Array.ConvertAll(a.slots, Portals);
		Run(1.1f);
		// 1.1 s after death the ending platform has this exact scale, the boss is gone and the
		// music is partway faded; 5 s more and it has stopped.
		Assert.Equal(new Vector3(0.18f, 0.09f, 9.22f), mb.endingPlatform.transform.localScale);
		Assert.True(a.boss == null);
		Assert.InRange(a.music.volume, 0.01f, 0.99f);
		Run(5f);
		Assert.False(a.music.isPlaying);
		Assert.Equal(portals, System.Array.ConvertAll(a.slots, Portals));
		// The boss is removed while his own earthquake sound still fades out: only that fade throws.
		Assert.All(Simulation.Errors, e => Assert.Contains("AudioAutoFade", e));
	}

	// A fall-through portal of phase 2: shut by BossPortalBehavior, opened by the sequence.
	static BossPortalBehavior FallPortal(string name, Vector3 at, BossFightSequence2 seq)
	{
		// A 1 by 2 trigger wired to the sequence and starting inactive, so only the sequence opens
		// it.
		BossPortalBehavior p = Trigger(name, at, new Vector2(1, 2), typeof(BossPortalBehavior)).GetComponent<BossPortalBehavior>();
		p.bf = seq;
		p.gameObject.SetActive(false);
		return p;
	}

	[Fact]
	public void LeverSlidesThePlayerToPhaseTwoWhereCeilingArmsComeAndTheFallPortalsShutOnlyOutsideASpecial()
	{
		GAFMovieClip clip;
		GameObject boss = Boss(new Vector3(20, 8, 0), out clip);
		BossFightSequence2 seq = boss.AddComponent<BossFightSequence2>();
		seq.boss = clip;
		seq.earthquakeParticles = boss.AddComponent<ParticleSystem>();
		BossFightPlayerChecker[] ceiling = Slots(out seq.sequence2Placeholders, 3, new Vector3(16, 6, 0), 4, true);
		Slots(out seq.sequence2Placeholders2, 3, new Vector3(16, 1, 0), 4, true);
		Slots(out seq.sequence2Stalagmites, 5, new Vector3(15, 5, 0), 2, false);
		// Both stalagmite rows share positions: x 15 to 23 in steps of 2, at height 5.
		Slots(out seq.sequence2Stalagmites2, 5, new Vector3(15, 5, 0), 2, false);
		seq.swa = Lever(new Vector3(4, 1, 0));
		seq.transitionPlatform1 = Make("Transition1", new Vector3(-10, 3, 0));
		seq.transitionPlatform2 = Make("Transition2", new Vector3(-10, 5, 0));
		seq.transitionPlatform2.SetActive(false);
		seq.portal = Make("HandheldPortal", new Vector3(30, 1, 0));
		seq.portal1 = FallPortal("Portal1", new Vector3(24, 1, 0), seq).gameObject;
		seq.portal2 = FallPortal("Portal2", new Vector3(26, 1, 0), seq).gameObject;
		seq.portal1.GetComponent<BossPortalBehavior>().otherPortal = seq.portal2;
		seq.portal2.GetComponent<BossPortalBehavior>().otherPortal = seq.portal1;
		// The player starts on this 2-wide platform at x 4 with the lever; the test expects the
		// platform to shrink away and its portalCanFall collider to be disabled.
		BossFightTransitionPlatform standing = Ground(new Vector3(4, 0, 0), new Vector2(2, 1)).AddComponent<BossFightTransitionPlatform>();
		standing.swa = seq.swa;
		standing.portalCanFall = Make("PortalDontFall", Vector3.zero, typeof(EdgeCollider2D)).GetComponent<EdgeCollider2D>();
		Ground(new Vector3(20.5f, 0, 0), new Vector2(31, 1));
		// Triggers along the walk: at x 8 the camera moves to (20,4,-10) over 1 s; at x 12 phase
		// two starts with that camera; at x 16 is a second camera trigger with default fields.
		BossFightSpecialCamera look = Trigger("LookAtBoss", new Vector3(8, 1, 0), new Vector2(1, 2), typeof(BossFightSpecialCamera)).GetComponent<BossFightSpecialCamera>();
		look.start = true;
		look.whereToMove = Make("WhereToMove", new Vector3(20, 4, -10)).transform;
		look.time = 1;
		Trigger("StartSequence2", new Vector3(12, 1, 0), new Vector2(1, 2), typeof(BossFightStartSequence2)).GetComponent<BossFightStartSequence2>().cam1 = look;
		Trigger("LookBack", new Vector3(16, 1, 0), new Vector2(1, 2), typeof(BossFightSpecialCamera));
		GameObject player = PlayerBody(new Vector3(4, 1, 0));
		CameraFollowPlayer follow = Camera.main.gameObject.AddComponent<CameraFollowPlayer>();
		Camera.main.gameObject.AddComponent<EdgeCollider2D>();
		follow.followPlayer = true;
		follow.Player = player;
		follow.followSpeed = 2;
		// Static values keep whatever an earlier test left in the same process, so these are set
		// before the run.
		ChangeCameraSettings.xAxisStatic = ChangeCameraSettings.yAxisStatic = -100;
		BossFightSequence2.continueFight = false;
		PlayerBehaviour.canPlyMove = true;
		boss.SetActive(true);
		Run(0.5f);

		Tap(KeyCode.E);
		Run(7.8f);
		// Control is still off 7.8 s after the lever and back 0.3 s later, with the second
		// transition platform moved from x -10 to 5.
		Assert.False(PlayerBehaviour.canPlyMove);
		Run(0.3f);
		Assert.True(PlayerBehaviour.canPlyMove);
		Assert.Equal(5f, seq.transitionPlatform2.transform.position.x, 2);
		Assert.True(seq.transitionPlatform1 == null && seq.portal.activeSelf);

		// Walking right at 3 units per second: 0.6 s later the standing platform is partly shrunk,
		// and 2.3 s later it is gone.
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
		Run(0.6f);
		Assert.InRange(standing.transform.localScale.x, 0.01f, 0.99f);
		Run(1.7f);
		// standing compares equal to null once destroyed, yet its fields can still be read from
		// the managed object.
		Assert.True(standing == null && !standing.portalCanFall.enabled);
		Assert.Equal(look.whereToMove.position, Camera.main.transform.position);
		Run(2f);
		player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		Run(2f);
		// The follow camera is expected to have caught up with the stopped player in x, to the
		// nearest whole unit.
		Assert.Equal(player.transform.position.x, Camera.main.transform.position.x, 0);
		Assert.True(BossFightSequence2.continueFight);

		// Round 0 has come; rounds 1 to 3 follow, and round 4 is a special.
		List<float> spawns = new List<float>();
		// Sums the three ceiling slots, so any new portal counts as the start of a round.
		int before = Portals(ceiling[0]) + Portals(ceiling[1]) + Portals(ceiling[2]);
		while (!seq.special)
		{
			Simulation.Step();
			int now = Portals(ceiling[0]) + Portals(ceiling[1]) + Portals(ceiling[2]);
			if (now > before) spawns.Add(Time.time);
			before = now;
		}
		// The special's start counts as the fourth time, so the three gaps include the last round
		// to the special, each 2.5 to 3.05 s.
		spawns.Add(Time.time);
		Assert.Equal(4, spawns.Count);
		for (int i = 1; i < 4; i++) Assert.InRange(spawns[i] - spawns[i - 1], 2.5f, 3.05f);
		Assert.Equal("Special Attack", clip.currentSequence.name);
		Run(1.1f);
		// Standing in portal1 during the special: 1 s later there is no quake and both portals are
		// still open.
		player.transform.position = seq.portal1.transform.position;
		Run(1f);
		Assert.False(EarthquakeScript.shaking);
		Assert.True(seq.portal1.activeSelf && seq.portal2.activeSelf);
		player.transform.position = new Vector3(20, 1, 0);
		while (!EarthquakeScript.shaking) Simulation.Step();
		float quakeAt = Time.time;
		while (seq.special) Simulation.Step();
		// The special lasts 10 s from the quake, to one decimal.
		Assert.Equal(10f, Time.time - quakeAt, 1);
		Assert.Equal("Idle", clip.currentSequence.name);
		player.transform.position = seq.portal1.transform.position;
		// Once the special is over, portal1 still stands open 0.35 s after the player enters, and
		// both are shut by 0.45 s.
		Run(0.35f);
		Assert.True(seq.portal1.activeSelf);
		Run(0.1f);
		Assert.False(seq.portal1.activeSelf || seq.portal2.activeSelf);
		// The boss shifts down, then up: each shift ends in Idle.
		seq.MoveBossDown();
		Run(2.5f);
		Assert.Equal("Idle", clip.currentSequence.name);
		seq.MoveBossUp();
		Run(2.5f);
		Assert.Equal("Idle", clip.currentSequence.name);
		Assert.Empty(Simulation.Errors);
	}

	/// <summary>
	/// Counts Start calls, one for each stalagmite copy that comes to life.
	/// </summary>
	class Dropped : MonoBehaviour { public static int count; void Start() { count++; } }

	// Phase 2's earthquakes share one stalagmite loop: each quake drops one every 1.5 s.
	[Fact]
	public void EveryPhaseTwoQuakeDropsAStalagmiteEveryOneAndAHalfSeconds()
	{
		GAFMovieClip clip;
		GameObject boss = Boss(new Vector3(20, 8, 0), out clip);
		// Added to the prefab after it was made, so the copies the slots make carry the counter.
		stalagmite.AddComponent<Dropped>();
		BossFightSequence2 seq = boss.AddComponent<BossFightSequence2>();
		seq.boss = clip;
		seq.earthquakeParticles = boss.AddComponent<ParticleSystem>();
		Slots(out seq.sequence2Placeholders, 3, new Vector3(16, 6, 0), 4, true);
		Slots(out seq.sequence2Placeholders2, 3, new Vector3(16, 1, 0), 4, true);
		Slots(out seq.sequence2Stalagmites, 5, new Vector3(15, 5, 0), 2, false);
		Slots(out seq.sequence2Stalagmites2, 5, new Vector3(15, 5, 0), 2, false);
		seq.swa = Lever(new Vector3(4, 1, 0));
		seq.portal1 = Make("Portal1", Vector3.zero);
		seq.portal2 = Make("Portal2", Vector3.zero);
		boss.SetActive(true);
		Run(0.1f);
		for (int quake = 0; quake < 2; quake++)
		{
			Dropped.count = 0;
			// The quake is set off through the static flag. In 10.5 s at one drop every 1.5 s, the
			// test allows 6 or 7 drops, depending on when the first falls; the second pass checks
			// that the next quake keeps the same rate.
			BossFightPortalBehaviour.shouldStartEarthquake = true;
			Run(10.5f);
			Assert.InRange(Dropped.count, 6, 7);
		}
	}
}
