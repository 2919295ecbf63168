/*
 * Builds small scenes of hazards and creatures from the game's scripts and checks their timing,
 * kills and clean-up by stepping the simulation. Copies is attached to prefabs and records each
 * spawned copy and its start time in static lists, which the constructor clears before every test.
 * Count, Made and Spaced use those lists to count spawns and check the gaps between them. Blast,
 * Mine, HungRock, ChaseRock, Hazard, Fluffball and Cloud assemble the pieces each script expects.
 * The tests read results from PlayerBehaviour's static flags, from PlayerPrefs, and from Unity's
 * null comparison on destroyed objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// F. Hazards and creatures.
public class HazardsTests : Host
{
	/// <summary>The game's player with what Die() plays: death particles and a flare.</summary>
	static GameObject Victim(Vector3 position)
	{
		GameObject ply = Player(position);
		PlayerBehaviour pb = ply.GetComponent<PlayerBehaviour>();
		pb.deathParticles = Child(ply, "Death", Vector3.zero, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		pb.waterDeathParticles = Child(ply, "WaterDeath", Vector3.zero, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		Child(ply, "Flare", Vector3.zero, typeof(LensFlare));
		return ply;
	}

	/// <summary>Put on a prefab: keeps every copy made of it, to count them.</summary>
	class Copies : MonoBehaviour
	{
		public static List<GameObject> made = new List<GameObject>();
		public static Dictionary<GameObject, float> born = new Dictionary<GameObject, float>();
		void Start() { made.Add(gameObject); born[gameObject] = Time.time; }
		/// <summary>
		/// Alive skips destroyed copies, which compare equal to null in Unity.
		/// </summary>
		public static GameObject[] Alive { get { return made.Where(g => g != null).ToArray(); } }
	}

	public HazardsTests()
	{
		// xUnit builds a new test class per test, but these lists are static, so they are cleared
		// here. Scene 4 is loaded and one step taken, since Unity finishes LoadScene on the next
		// frame.
		Copies.made.Clear(); Copies.born.Clear();
		SceneManager.LoadScene(4);
		Simulation.Step();
	}

	/// <summary>A blast child: ClaymoreBlast on the sprite and box of the mine or bomb, with a
	/// kinematic body, a disabled circle, a sound and its particles; it throws copies of a piece.</summary>
	static ClaymoreBlast Blast(GameObject parent, bool bombica)
	{
		// The circle collider, 1.5 in radius, starts disabled. The mine test waits for it to
		// become enabled as the sign that the blast went off.
		GameObject blast = Child(parent, "Blast", Vector3.zero, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(AudioSource));
		blast.GetComponent<Rigidbody2D>().isKinematic = true;
		blast.AddComponent<BoxCollider2D>().isTrigger = true;
		CircleCollider2D circle = blast.AddComponent<CircleCollider2D>();
		circle.radius = 1.5f; circle.isTrigger = true; circle.enabled = false;
		Child(blast, "Particles", Vector3.zero, typeof(ParticleSystem));
		ClaymoreBlast cb = blast.AddComponent<ClaymoreBlast>();
		cb.bombica = bombica;
		cb.audio = blast.GetComponent<AudioSource>();
		// clayomrePart is a Piece prefab carrying Copies, so Count("Piece") gives how many pieces
		// the blast threw.
		cb.clayomrePart = Simulation.MakePrefab(Make("Piece", Vector3.zero, typeof(Rigidbody2D), typeof(Copies)));
		return cb;
	}

	/// <summary>
	/// Copies are named after the prefab plus "(Clone)", as Unity's Instantiate names them.
	/// Destroyed ones stay in the list, so Count includes them.
	/// </summary>
	static GameObject[] Made(string name) { return Copies.made.Where(g => g.name == name + "(Clone)").ToArray(); }
	static int Count(string name) { return Made(name).Length; }

	/// <summary>Asserts that each copy of the prefab came between min and max seconds after the last.</summary>
	static void Spaced(string name, float min, float max)
	{
		float[] born = Made(name).Select(g => Copies.born[g]).ToArray();
		// born lists copies in start order. Each gap must lie between min and max, plus 0.05 s of
		// slack for step timing; births at 1.0 and 2.03 give a gap of 1.03, inside 1 to 2.
		for (int i = 1; i < born.Length; i++) Assert.InRange(born[i] - born[i - 1], min, max + 0.05f);
	}

	[Fact]
	public void BombsFlyAndBlowUpABoxThenThePlayer()
	{
		GameObject bomb = Make("Bomb", Vector3.zero, typeof(BombicaBehaviour), typeof(Copies));
		BoxCollider2D box = bomb.AddComponent<BoxCollider2D>();
		box.size = new Vector2(0.5f, 0.5f); box.isTrigger = true;
		// The bomb's explosion field gets the blast's particle child, and the bomb itself,
		// carrying Copies, becomes the prefab the generator throws.
		bomb.GetComponent<BombicaBehaviour>().explosion = Blast(bomb, true).transform.GetChild(0).gameObject;
		Simulation.MakePrefab(bomb);
		ArrowGenerator gen = Make("Generator", new Vector3(0, 0.5f, 0), typeof(ArrowGenerator)).GetComponent<ArrowGenerator>();
		// The generator at y 0.5 throws a bomb after 1 s at speed 3. The crate at x -3 and the
		// player at -8 lie to its left on the ground.
		gen.arrow = bomb; gen.bombica = true; gen.delay = 1; gen.moveSpeed = 3;
		Ground(new Vector3(-5, -0.5f, 0), new Vector2(10, 1));
		GameObject crate = Box(new Vector3(-3, 0.5f, 0));
		Victim(new Vector3(-8, 0.5f, 0));

		Run(1.3f);
		// After 1.3 s exactly one bomb exists, and it has moved left past x -0.5.
		GameObject first = Copies.Alive.Single();
		Assert.True(first.transform.position.x < -0.5f);
		GameObject blast = first.transform.GetChild(0).gameObject, particles = blast.transform.GetChild(0).gameObject;
		// Up to 40 steps are taken until the crate is gone. The blast then hides its sprite but
		// plays its sound and particles.
		for (int k = 0; k < 40 && crate != null; k++) Simulation.Step();
		Assert.True(crate == null);
		Assert.False(blast.GetComponent<SpriteRenderer>().enabled);
		Assert.True(blast.GetComponent<AudioSource>().isPlaying);
		Assert.True(particles.GetComponent<ParticleSystem>().isPlaying);
		// 0.1 s later the blast object is destroyed and four pieces have been thrown. The bomb and
		// its particles last another 1.35 s and are gone 0.1 s after that.
		Run(0.1f);
		Assert.True(blast == null);
		Assert.Equal(4, Count("Piece"));
		Run(1.35f);
		Assert.True(first != null && particles != null);
		Run(0.1f);
		Assert.True(first == null && particles == null);

		// The first bomb has not killed the player, but the player dies within the next 3 s.
		Assert.False(PlayerBehaviour.dead);
		Run(3f);
		Assert.True(PlayerBehaviour.dead);
		Assert.Empty(Simulation.Errors);
	}

	/// <summary>A mine: Claymore on a pressure plate, its blast child, particles that fade out
	/// after 1 s.</summary>
	static ClaymoreBlast Mine(Vector3 position)
	{
		// The mine is a 1 by 0.5 trigger. Its particles get a sprite and a one-second
		// FadeOutAfterTime that starts disabled.
		GameObject mine = Trigger("Mine", position, new Vector2(1, 0.5f), typeof(Claymore));
		ClaymoreBlast cb = Blast(mine, false);
		GameObject particles = cb.transform.GetChild(0).gameObject;
		particles.AddComponent<SpriteRenderer>();
		particles.AddComponent<FadeOutAfterTime>().time = 1;
		particles.GetComponent<FadeOutAfterTime>().enabled = false;
		return cb;
	}

	[Fact]
	public void AMineBlowsUpUnderThePlayer()
	{
		ClaymoreBlast cb = Mine(new Vector3(3, 0.25f, 0));
		GameObject blast = cb.gameObject, particles = blast.transform.GetChild(0).gameObject;
		Ground(new Vector3(0, -0.5f, 0), new Vector2(10, 1));
		Victim(new Vector3(0, 0.5f, 0));
		// A Horizontal axis of 1 walks the player right from x 0 to the mine at x 3. Up to 120
		// steps are taken until the blast's circle is enabled.
		Input.SetAxis("Horizontal", 1);
		for (int k = 0; k < 120 && !blast.GetComponent<CircleCollider2D>().enabled; k++) Simulation.Step();
		Assert.False(blast.GetComponent<SpriteRenderer>().enabled);
		Assert.True(blast.GetComponent<AudioSource>().isPlaying);
		Assert.True(particles.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(4, Count("Piece"));
		// A box thrown into the blast dies but sets off no second blast.
		GameObject crate = Box(new Vector3(4, 0.5f, 0));
		// The crate at x 4, inside the blast, is destroyed within 0.13 s and no new pieces appear.
		// The blast object is gone 0.05 s later.
		Run(0.13f);
		Assert.True(crate == null);
		Assert.Equal(4, Count("Piece"));
		Assert.True(PlayerBehaviour.dead);
		Assert.True(blast != null);
		Run(0.05f);
		Assert.True(blast == null);
		// Particle alpha is still 1 at 0.93 s after the crate, under 0.5 at 1.43 s, and the object
		// is gone by 2.03 s.
		Run(0.75f);
		Assert.Equal(1f, particles.GetComponent<SpriteRenderer>().color.a);
		Run(0.5f);
		Assert.True(particles.GetComponent<SpriteRenderer>().color.a < 0.5f);
		Run(0.6f);
		Assert.True(particles == null);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void AMineBlowsUpABoxAndABalloonHead()
	{
		// A box dropped from y 2 onto a mine at the origin sets it off, and within a second both
		// are destroyed.
		ClaymoreBlast first = Mine(new Vector3(0, 0, 0));
		GameObject crate = Box(new Vector3(0, 2, 0));
		Run(1f);
		Assert.True(crate == null);
		Assert.True(first == null);

		GameObject balloon = Make("Balloon", new Vector3(10, 0, 0), typeof(Rigidbody2D), typeof(AudioSource));
		Child(balloon, "UseIcon", Vector3.zero);
		GameObject head = Child(balloon, "Head", new Vector3(0, 1, 0), typeof(BoxCollider2D));
		// The head child carries the BalloonHead tag. The basket has a one-clip death sequence and
		// the destroyBalloon sound.
		head.tag = "BalloonHead";
		AirBalloonControls abc = balloon.AddComponent<AirBalloonControls>();
		abc.balloon = Child(balloon, "Envelope", new Vector3(0, 1, 0));
		abc.basket = Make("Basket", Vector3.zero);
		Clip<GAF.Core.GAFBakedMovieClip>(abc.basket, "death", 1, 10);
		abc.destroyBalloon = abc.basket.AddComponent<AudioSource>();
		Simulation.Step();
		// pieces holds the count so far, so the second mine's pieces show up as a rise.
		int pieces = Count("Piece");
		// The second mine sits on the head at (10, 1). Within 0.5 s it is gone and the balloon's
		// destroy sound is playing.
		ClaymoreBlast second = Mine(new Vector3(10, 1, 0));
		Run(0.5f);
		Assert.True(abc.destroyBalloon.isPlaying);
		Assert.True(second == null);
		Assert.True(Count("Piece") > pieces);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void TheSpikeCeilingComesDownBelowThePlayersCapUntilMinus58()
	{
		Ground(new Vector3(0, -1, 0), new Vector2(10, 1));
		GameObject ply = PlayerBody(new Vector3(0, 0, 0));
		BadassKillerSpikes bks = Make("Spikes", new Vector3(0, 20, 0), typeof(AudioSource), typeof(SetAudioVolumeFromOptions), typeof(BadassKillerSpikes)).GetComponent<BadassKillerSpikes>();
		// The spikes are held disabled at y 20 until the trigger at the player enables them;
		// start, speed 2 and ply are set beforehand.
		bks.enabled = false; bks.start = true; bks.speed = 2; bks.ply = ply;
		AudioSource sound = bks.GetComponent<AudioSource>();
		Run(1f);
		Assert.Equal(20f, bks.transform.position.y);
		Trigger("Activate", Vector3.zero, new Vector2(2, 2), typeof(ActivateOnTrigger)).GetComponent<ActivateOnTrigger>().bks = bks;
		Run(0.5f);
		Assert.True(sound.isPlaying);
		float y = bks.transform.position.y;
		// Within 0.5 s of being enabled, the spikes are at about y 7, between 6.5 and 7.5.
		Assert.InRange(y, 6.5f, 7.5f);
		int frames = 0;
		for (; frames < 3000 && bks.enabled; frames++) Simulation.Step();
		// Steps are counted as sixtieths of a second until the spikes disable themselves. Going
		// from y to -58 at speed 2 should take (y + 58) / 2 seconds, so y = 7 gives 32.5 s, or
		// 1950 steps, under the 3000 cap.
		Assert.InRange(frames / 60f - (y + 58f) / 2f, -0.05f, 0.05f);
		Assert.InRange(bks.transform.position.y, -58.05f, -58f);
		Run(1.1f);
		// The sound stops within 1.1 s of the spikes stopping.
		Assert.False(sound.isPlaying);
		Assert.Empty(Simulation.Errors);
	}

	/// <summary>A rock hanging on a hinge, with its RockFallBehavior trigger.</summary>
	static GameObject HungRock(Vector3 position, Vector3 trigger)
	{
		// The rock is tagged FallingRock and held by a HingeJoint2D until its trigger fires.
		GameObject rock = Make("Rock", position, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(AudioSource), typeof(HingeJoint2D), typeof(FallingRock));
		rock.tag = "FallingRock";
		Trigger("RockFall", trigger, new Vector2(1, 2), typeof(RockFallBehavior)).GetComponent<RockFallBehavior>().targetObject = rock;
		return rock;
	}

	[Fact]
	public void FallingRocksDropWhenThePlayerPassesAndShatterKillOrStickInThorns()
	{
		GameObject gib = Simulation.MakePrefab(Make("Gib", Vector3.zero, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(GibForce), typeof(Copies)));
		// The four BoxGib resources all point at one Gib prefab carrying Copies, so every gib
		// spawned is counted.
		for (int i = 1; i <= 4; i++) Resources.Register("BoxGib" + i, gib);
		Ground(new Vector3(5, -1, 0), new Vector2(30, 1));
		// A 2 by 0.5 block tagged RockPinTorns at x 10 stands for the thorns.
		Ground(new Vector3(10, -0.25f, 0), new Vector2(2, 0.5f), "RockPinTorns");
		GameObject onGround = HungRock(new Vector3(5, 6, 0), new Vector3(0, 0, 0));
		// All three rock triggers sit at the origin, and the player waits at x -8 until it is
		// moved there.
		HungRock(new Vector3(0, 4, 0), new Vector3(0, 0, 0));
		GameObject onThorns = HungRock(new Vector3(10, 6, 0), new Vector3(0, 0, 0));
		onThorns.AddComponent<PickableObject>();
		GameObject ply = PlayerBody(new Vector3(-8, 0, 0));
		Run(1f);
		Assert.Equal(6f, onGround.transform.position.y);
		ply.transform.position = Vector3.zero;
		Run(0.05f);
		// Within 0.05 s of the player arriving, the hinge of the rock at x 5 is disabled.
		Assert.False(onGround.GetComponent<HingeJoint2D>().enabled);
		Run(1.2f);
		// The rock over the origin kills the player, not chaotically, and 10 to 12 gibs spawn. The
		// rock on the thorns turns kinematic and can no longer be picked up.
		Assert.True(PlayerBehaviour.dead);
		Assert.False(PlayerBehaviour.chaoticDeath);
		Assert.InRange(Copies.made.Count, 10, 12);
		Assert.True(onThorns.GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(onThorns.GetComponent<PickableObject>().enabled);
		GameObject[] gibs = Copies.made.ToArray();
		// The gibs last between 6.7 and 7.0 s more before being destroyed.
		Run(6.7f);
		Assert.All(gibs, g => Assert.True(g != null));
		Run(0.3f);
		Assert.All(gibs, g => Assert.True(g == null));
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void RocksRainEveryOneToTwoSecondsIntoTheDestroyerAndRubbleFades()
	{
		GameObject rock = Make("Rock", Vector3.zero, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(FallingRockBehavior), typeof(Copies));
		// The falling rock is a kinematic trigger. The generator at y 10 drops one every 1 to 2 s,
		// and a trigger tagged RockDestroyer waits at y -10.
		rock.GetComponent<Rigidbody2D>().isKinematic = true;
		rock.AddComponent<BoxCollider2D>().isTrigger = true;
		FallingRockGenerator gen = Make("Generator", new Vector3(0, 10, 0), typeof(FallingRockGenerator)).GetComponent<FallingRockGenerator>();
		gen.rock = Simulation.MakePrefab(rock); gen.minDelay = 1; gen.maxDelay = 2;
		Trigger("Destroyer", new Vector3(0, -10, 0), new Vector2(10, 1)).tag = "RockDestroyer";
		GenerateRubble rubble = Trigger("Rubble", new Vector3(20, 0, 0), new Vector2(4, 1), typeof(GenerateRubble)).GetComponent<GenerateRubble>();
		rubble.rubble = Simulation.MakePrefab(Make("Piece", Vector3.zero, typeof(SpriteRenderer), typeof(FallingRubleBehavior), typeof(Copies)));
		Run(10f);
		// In 10 s, 5 to 10 rocks are made, 1 to 2 s apart. None is left alive at or below the
		// destroyer, and at most two still exist.
		Assert.InRange(Count("Rock"), 5, 10);
		Spaced("Rock", 1, 2);
		Assert.All(Made("Rock"), r => Assert.True(r == null || r.transform.position.y > -10));
		Assert.InRange(Made("Rock").Count(r => r != null), 0, 2);
		// The rubble trigger at x 20 makes pieces at the same pace. Each lasts under 3 s, and the
		// newest is already under half alpha and not left of x 20.
		Assert.InRange(Count("Piece"), 5, 10);
		Spaced("Piece", 1, 2);
		Assert.All(Made("Piece"), p => Assert.True(p == null || Time.time - Copies.born[p] < 3f));
		GameObject last = Made("Piece").Last();
		Assert.True(last.GetComponent<SpriteRenderer>().color.a < 0.5f && last.transform.position.x >= 20);
		Assert.Empty(Simulation.Errors);
	}

	/// <summary>A rock of the chase: a body (kinematic until released) with a box collider.</summary>
	static GameObject ChaseRock(string name, Vector3 position, params System.Type[] scripts)
	{
		GameObject rock = Make(name, position, typeof(Rigidbody2D), typeof(BoxCollider2D));
		// The rock is kinematic until a script releases it. Extra scripts are added after the body
		// and collider.
		rock.GetComponent<Rigidbody2D>().isKinematic = true;
		foreach (System.Type t in scripts) rock.AddComponent(t);
		return rock;
	}

	[Fact]
	public void TheRockChaseShakesDropsTheRocksAndIsRememberedAfterAReload()
	{
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		GameObject ply = PlayerBody(Vector3.zero);
		Camera cam = MainCamera(new Vector3(0, 0, -10));
		// Both the big and medium rocks get the same sound, kill-on-touch and rock-sound scripts,
		// and they share one rockSounds array.
		System.Type[] loud = { typeof(AudioSource), typeof(SetAudioVolumeFromOptions), typeof(DeathTouch), typeof(IndianaRocksSound) };
		GameObject big = ChaseRock("Big Rock", new Vector3(5, 5, 0), loud);
		GameObject medium = ChaseRock("Medium Rock", new Vector3(-5, 5, 0), loud);
		big.GetComponent<IndianaRocksSound>().rockSounds = medium.GetComponent<IndianaRocksSound>().rockSounds = new[] { Sound("Thud", 1) };
		// The Disarm trigger at x -5 lies under the medium rock.
		Trigger("Disarm", new Vector3(-5, 0, 0), new Vector2(2, 2), typeof(IndianaDisableDeathTouch));
		IndianaJones ij = Trigger("Quake", Vector3.zero, new Vector2(2, 2), typeof(AudioSource), typeof(SetAudioVolumeFromOptions), typeof(IndianaJones)).GetComponent<IndianaJones>();
		ij.releaseRocks = true; ij.IndianaRock = big; ij.camera = cam.gameObject; ij.player = ply;
		// The shake is 3 with a decreaseFactor of 1, rocks are released after 1 s, and the sound
		// fades over 1 s. All four small-rock slots point at one object.
		ij.shake = 3; ij.decreaseFactor = 1; ij.releaseRockTime = 1; ij.fadeInSound = ij.fadeOutSound = 1;
		ij.earthquakeAudio = ij.GetComponent<AudioSource>();
		ij.theRockOfNotDeath = medium;
		ij.theRockOfNotDeath2 = ij.theRockOfNotDeath3 = ij.theRockOfNotDeath4 = ij.theRockOfNotDeath5 = ChaseRock("Small Rock", new Vector3(10, 5, 0));
		Run(0.5f);
		// 0.5 s in, the quake sound plays and the camera shakes in x while keeping its z of -10.
		// The medium rock is still held.
		Assert.True(ij.earthquakeAudio.isPlaying);
		Assert.Equal(-10f, cam.transform.position.z);
		Assert.NotEqual(0f, cam.transform.position.x);
		Assert.True(medium.GetComponent<Rigidbody2D>().isKinematic);
		// By 1.5 s the medium rock falls while the big one is still held. By 2.5 s, after landing
		// on Disarm, its kill touch, rock sound and audio source are off.
		Run(1f);
		Assert.False(medium.GetComponent<Rigidbody2D>().isKinematic);
		Assert.True(big.GetComponent<Rigidbody2D>().isKinematic);
		Run(1f);
		Assert.False(medium.GetComponent<DeathTouch>().enabled);
		Assert.True(medium.GetComponent<IndianaRocksSound>().dontPlayAgain);
		Assert.False(medium.GetComponent<AudioSource>().enabled);
		// The big rock is released by 3.2 s, sounds by 4.5 s, and kills on touch at 8.8 s. At that
		// point the quake sound has stopped with its volume back at 1, and by 9.2 s the kill touch
		// is off again.
		Run(0.7f);
		Assert.False(big.GetComponent<Rigidbody2D>().isKinematic);
		Run(1.3f);
		Assert.True(big.GetComponent<AudioSource>().isPlaying);
		Run(4.3f);
		Assert.True(big.GetComponent<DeathTouch>().enabled);
		// The quake's sound faded out once: stopped, its options volume back.
		Assert.False(ij.earthquakeAudio.isPlaying);
		Assert.Equal(1f, ij.earthquakeAudio.volume, 2);
		Run(0.4f);
		Assert.False(big.GetComponent<DeathTouch>().enabled);

		// Entering the MoveRocks trigger at x 20 saves RocksFallenAlready as 1.
		Trigger("MoveRocks", new Vector3(20, 0, 0), new Vector2(2, 2), typeof(IndianaMoveRocks));
		ply.transform.position = new Vector3(20, 0, 0);
		Run(0.1f);
		Assert.Equal(1f, PlayerPrefs.GetFloat("RocksFallenAlready"));
		Assert.Empty(Simulation.Errors);

		// After a reload the flag is still set. IndianaJonesRemoveRocks moves the big rock to (84,
		// 15, 0), and the new IndianaJones disables itself.
		SceneManager.LoadScene(4);
		Simulation.Step();
		big = ChaseRock("Big Rock", new Vector3(5, 5, 0), typeof(IndianaJonesRemoveRocks));
		ij = Trigger("Quake", Vector3.zero, new Vector2(2, 2), typeof(IndianaJones)).GetComponent<IndianaJones>();
		Simulation.Step();
		Assert.Equal(new Vector3(84, 15, 0), big.transform.position);
		Assert.False(ij.enabled);
		OnTriggerKinematic otk = Trigger("Drop", new Vector3(30, 0, 0), new Vector2(2, 2), typeof(OnTriggerKinematic)).GetComponent<OnTriggerKinematic>();
		// With mode -1, entering the trigger is expected to drop the big rock, save
		// FallenOnlyBigRock as 1, activate the checkpoint and save its x, 31, as checkpointX.
		otk.mode = -1; otk.target = big;
		otk.checkpointToActivate = Make("Checkpoint", new Vector3(31, 2, 0));
		otk.checkpointToActivate.SetActive(false);
		PlayerBody(new Vector3(30, 0, 0));
		Run(0.1f);
		Assert.False(big.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal(1f, PlayerPrefs.GetFloat("FallenOnlyBigRock"));
		Assert.True(otk.checkpointToActivate.activeSelf);
		Assert.Equal(31f, PlayerPrefs.GetFloat("checkpointX"));
		// With RocksFallenAlready reset to 0 but FallenOnlyBigRock still set, a new IndianaJones
		// is still expected to disable itself.
		PlayerPrefs.SetFloat("RocksFallenAlready", 0);
		ij = Make("Quake", Vector3.zero, typeof(IndianaJones)).GetComponent<IndianaJones>();
		Simulation.Step();
		Assert.False(ij.enabled);
		Assert.Empty(Simulation.Errors);
	}

	/// <summary>
	/// Makes a 1 by 1 DeathTouch trigger; each test sets its flags afterwards.
	/// </summary>
	static DeathTouch Hazard(string name, Vector3 position)
	{
		return Trigger(name, position, Vector2.one, typeof(DeathTouch)).GetComponent<DeathTouch>();
	}

	/// <summary>Puts the body at a spot and runs a little.</summary>
	static void Visit(GameObject body, float x, float y, float seconds = 0.1f)
	{
		// Teleporting moves the body into a trigger without it having to walk there.
		body.transform.position = new Vector3(x, y, 0);
		Run(seconds);
	}

	[Fact]
	public void DeathTouchKillsThePlayerChaoticallyByDrowningOnlyWhenFallingOrBlank()
	{
		// The body floats at y 50 with gravity off, away from every hazard, and reaches each one
		// by teleport. PlayerBehaviour.dead is reset by hand between checks.
		GameObject body = PlayerBody(new Vector3(0, 50, 0));
		body.GetComponent<Rigidbody2D>().gravityScale = 0;
		DeathTouch spared = Hazard("Spared", Vector3.zero);
		// This hazard is chaotic but has dontKillPlayer set, so it must leave the player alive.
		spared.chaotic = spared.dontKillPlayer = true;
		Hazard("Chaotic", new Vector3(5, 0, 0)).chaotic = true;
		DeathTouch falling = Hazard("Falling", new Vector3(10, -3, 0));
		falling.chaotic = falling.killOnlyWhenFalling = true;
		Hazard("Water", new Vector3(15, 0, 0)).water = true;
		Hazard("Chaotic", new Vector3(20, 1.5f, 0)).chaotic = true;
		Hazard("Blank", new Vector3(25, 0, 0)).blankDeath = true;

		Visit(body, 0, 0);
		Assert.False(PlayerBehaviour.dead);
		Visit(body, 5, 0);
		Assert.True(PlayerBehaviour.dead && PlayerBehaviour.chaoticDeath);

		PlayerBehaviour.dead = false;
		Visit(body, 10, 0);
		// The falling hazard starts at y -3, below the body at y 0. It rises 0.1 per step for 60
		// steps, reaching y 3, without killing, then moves back down and kills on the way.
		for (int k = 0; k < 120; k++) { falling.transform.position += new Vector3(0, k < 60 ? 0.1f : -0.1f, 0); Simulation.Step(); if (k == 59) Assert.False(PlayerBehaviour.dead); }
		Assert.True(PlayerBehaviour.dead);

		PlayerBehaviour.dead = PlayerBehaviour.chaoticDeath = false;
		// Water starts the drowning: within 0.05 s the To Drowning state plays, drownDeath is set
		// and movement is off, and 0.1 s later gravity is 0.25. Death comes between 1.55 and 1.7 s
		// after arrival.
		Visit(body, 15, 0, 0.05f);
		Assert.True(body.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("To Drowning"));
		Assert.True(PlayerBehaviour.drownDeath && !PlayerBehaviour.canPlyMove);
		Run(0.1f);
		Assert.Equal(0.25f, body.GetComponent<Rigidbody2D>().gravityScale);
		Run(1.4f);
		Assert.False(PlayerBehaviour.dead);
		Run(0.15f);
		Assert.True(PlayerBehaviour.dead);

		PlayerBehaviour.dead = PlayerBehaviour.drownDeath = false;
		// The Hands trigger sits 1.5 above the body, so at (20, 0) it reaches the chaotic hazard
		// at y 1.5 and kills through LedgeCheckerDeath.
		Child(body, "Hands", new Vector3(0, 1.5f, 0), typeof(BoxCollider2D), typeof(LedgeCheckerDeath)).GetComponent<BoxCollider2D>().isTrigger = true;
		body.GetComponentInChildren<LedgeCheckerDeath>().ply = body;
		Visit(body, 20, 0);
		Assert.True(PlayerBehaviour.dead && PlayerBehaviour.chaoticDeath);

		Object.Destroy(body);
		// A full Victim on the blank hazard dies and emits 30 death particles.
		GameObject ply = Victim(new Vector3(25, 0, 0));
		Run(0.1f);
		Assert.True(PlayerBehaviour.dead);
		Assert.Equal(30, ply.GetComponent<PlayerBehaviour>().deathParticles.particleCount);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void DeathTouchKillsABoxDrownsAFluffballAndRespawnsAFallingRock()
	{
		// A 10 by 1 water block sits at the origin. The crate falling into it is destroyed, and
		// the fluffball drowns with its gravity dropped to 0.05.
		GameObject water = Ground(Vector3.zero, new Vector2(10, 1));
		water.name = "Water";
		water.AddComponent<DeathTouch>().water = true;
		GameObject crate = Box(new Vector3(-2, 3, 0));
		FluffballBehaviour fluff = Fluffball(new Vector3(2, 3, 0));
		// The Rocks hazard removes a FallingRock-tagged body, and a fresh copy of the registered
		// Falling Rock resource appears at (73.859, 14.174, 0).
		Hazard("Rocks", new Vector3(10, 0, 0)).destroyFallingRocks = true;
		GameObject rock = Make("Rock", new Vector3(10, 3, 0), typeof(Rigidbody2D), typeof(BoxCollider2D));
		rock.tag = "FallingRock";
		Resources.Register("Falling Rock", Simulation.MakePrefab(Make("Falling Rock", Vector3.zero, typeof(Copies))));
		Run(1.5f);
		Assert.True(crate == null);
		Assert.True(fluff.drowned);
		Assert.Equal(0.05f, fluff.GetComponent<Rigidbody2D>().gravityScale);
		Assert.True(rock == null);
		Assert.Equal(new Vector3(73.859f, 14.174f, 0), Copies.made.Single().transform.position);
		Assert.Empty(Simulation.Errors);
	}

	static FluffballBehaviour Fluffball(Vector3 position)
	{
		// The fluffball is tagged Fluffball, and FluffballBehaviour is added last.
		GameObject f = Make("Fluffball", position, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource));
		f.tag = "Fluffball";
		return f.AddComponent<FluffballBehaviour>();
	}

	[Fact]
	public void TheHammerCyclesWithPausesCarriesARiderAndKillsWhenItFalls()
	{
		Ground(new Vector3(0, -0.5f, 0), new Vector2(10, 1));
		// The hammer has two box colliders: the first is solid, and the second, 1 by 1.2, is a
		// trigger.
		MjolnirBehavior hammer = Make("Hammer", new Vector3(0, 1.5f, 0), typeof(AudioSource), typeof(BoxCollider2D)).AddComponent<MjolnirBehavior>();
		hammer.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1, 1.2f);
		hammer.GetComponents<BoxCollider2D>()[1].isTrigger = true;
		hammer.GetComponent<AudioSource>().clip = Sound("Slam", 0.3f);
		// yOffset 2 takes the hammer from y 1.5 up to 3.5.
		hammer.yOffset = 2; hammer.delay = 0.5f; hammer.upSpeed = 2; hammer.downSpeed = 4;
		hammer.cogwheel1 = Make("Cog1", Vector3.zero); hammer.cogwheel2 = Make("Cog2", Vector3.zero);
		GameObject rider = PlayerBody(new Vector3(0, 2.5f, 0));
		// At 0.2 s the hammer rests at 1.5 with the 0.3 s slam sound playing; the sound has ended
		// by 0.6 s.
		Run(0.2f);
		Assert.Equal(1.5f, hammer.transform.position.y);
		Assert.True(hammer.GetComponent<AudioSource>().isPlaying);
		Run(0.4f);
		Assert.False(hammer.GetComponent<AudioSource>().isPlaying);
		// At 1.0 s the hammer is rising between y 2 and 3 and carries the player as its child, 1
		// above its centre. At 1.6 s it is at the top.
		Run(0.4f);
		Assert.InRange(hammer.transform.position.y, 2f, 3f);
		Assert.Equal(hammer.transform, rider.transform.parent);
		Assert.Equal(1f, rider.transform.position.y - hammer.transform.position.y, 1);
		Run(0.6f);
		Assert.Equal(3.5f, hammer.transform.position.y);
		Assert.False(hammer.GetComponent<AudioSource>().isPlaying);
		// A second body is put under the hammer. 0.6 s later the hammer is on its way down and the
		// body still lives. 0.4 s after that the hammer is back at 1.5, the body is dead, the slam
		// sounds again, and the first rider is still 1 above.
		PlayerBody(new Vector3(0, 0.5f, 0));
		Run(0.6f);
		Assert.InRange(hammer.transform.position.y, 1.6f, 3.4f);
		Assert.False(PlayerBehaviour.dead);
		Run(0.4f);
		Assert.Equal(1.5f, hammer.transform.position.y);
		Assert.True(PlayerBehaviour.dead);
		Assert.True(hammer.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1f, rider.transform.position.y - hammer.transform.position.y, 1);
		// The cogwheels have turned.
		Assert.NotEqual(0f, hammer.cogwheel1.transform.eulerAngles.z);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void AZombieHandRisesAndADoorSlamsWhenThePlayerComes()
	{
		Ground(new Vector3(0, -1, 0), new Vector2(10, 1));
		GameObject hand = Trigger("Hand", new Vector3(3, 0, 0), Vector2.one, typeof(AudioSource), typeof(SetAudioVolumeFromOptions), typeof(ZombieHandBehavior));
		// Both triggers share x 3. The door starts at y 5, and yOffset -3 sends it to y 2.
		ViolentlyShutDoor shut = Trigger("Shut", new Vector3(3, 0, 0), Vector2.one, typeof(AudioSource), typeof(ViolentlyShutDoor)).GetComponent<ViolentlyShutDoor>();
		shut.door = Make("Door", new Vector3(3, 5, 0));
		shut.yOffset = -3;
		GameObject ply = PlayerBody(new Vector3(-3, 0, 0));
		Run(0.5f);
		ply.transform.position = new Vector3(3, 0, 0);
		// 1.35 s after the player arrives, the hand has risen, both sounds play and the door is at
		// 2. The door trigger is destroyed within 0.2 s more, and the hand settles at y 0.75.
		Run(1.35f);
		Assert.True(hand.transform.position.y > 0);
		Assert.True(hand.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(2f, shut.door.transform.position.y, 2);
		Assert.True(shut.GetComponent<AudioSource>().isPlaying);
		Assert.True(shut != null);
		Run(0.2f);
		Assert.True(shut == null);
		Run(3f);
		Assert.Equal(0.75f, hand.transform.position.y, 2);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void ACobwebSagsUnderThePlayerSpringsBackAndTearsUnderARock()
	{
		GameObject holder = Make("Web", Vector3.zero);
		// The web is a child of holder, and cb.other is a sibling that copies its x scale.
		GameObject web = Child(holder, "Cobweb", Vector3.zero, typeof(BoxCollider2D), typeof(CobwebBehaviour));
		web.GetComponent<BoxCollider2D>().size = new Vector2(4, 0.2f);
		CobwebBehaviour cb = web.GetComponent<CobwebBehaviour>();
		cb.other = Child(holder, "Strands", Vector3.zero).transform;
		cb.webParticles = Simulation.MakePrefab(Make("Tear", Vector3.zero, typeof(ParticleSystem), typeof(Copies)));
		GameObject ply = PlayerBody(new Vector3(0, 0.7f, 0));
		// With a player standing on it for 2 s, the web sinks by 0.04 to 0.1 and narrows to an x
		// scale of 0.91 to 0.99, keeping its y scale near 1.
		Run(2f);
		Assert.InRange(web.transform.position.y, -0.1f, -0.04f);
		float sagged = web.transform.localScale.x;
		Assert.InRange(sagged, 0.91f, 0.99f);
		Assert.InRange(web.transform.localScale.y, 1f, 1.005f);
		Assert.Equal(sagged, cb.other.localScale.x, 2);
		// Once the player leaves, the web rises back to within 0.005 of 0 and widens again.
		ply.transform.position = new Vector3(10, 0, 0);
		Run(2f);
		Assert.InRange(web.transform.position.y, -0.005f, 0f);
		Assert.True(web.transform.localScale.x > sagged);
		// A FallingRock-tagged rock dropped from y 2 tears the web. holder survives 1.3 s, then is
		// destroyed, and one Tear copy is spawned.
		Make("Rock", new Vector3(1, 2, 0), typeof(Rigidbody2D), typeof(BoxCollider2D)).tag = "FallingRock";
		Run(1.3f);
		Assert.True(holder != null);
		Assert.Empty(Copies.made);
		Run(0.5f);
		Assert.True(holder == null);
		Assert.Single(Copies.made);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void AFluffballIdlesDriftsIsScaredByThePlayerAndDrowns()
	{
		Ground(new Vector3(0, -1, 0), new Vector2(10, 1));
		FluffballBehaviour fluff = Fluffball(Vector3.zero);
		// moves lets the fluffball drift. After 10 s it has left x 0, and its animator has set
		// lookup or blink.
		fluff.moves = true;
		Animator anim = fluff.GetComponent<Animator>();
		Run(10f);
		Assert.True(anim.GetBool("lookup") || anim.GetBool("blink"));
		Assert.NotEqual(0f, fluff.transform.position.x);
		// A player 0.7 to the right scares it within 0.1 s. After the player leaves, the loop
		// waits up to 10 steps for scaredTransition to reach -1.
		GameObject ply = PlayerBody(fluff.transform.position + new Vector3(0.7f, 0, 0));
		Run(0.1f);
		Assert.True(anim.GetBool("scared"));
		ply.transform.position = new Vector3(20, 0, 0);
		for (int k = 0; k < 10 && anim.GetFloat("scaredTransition") != -1; k++) Simulation.Step();
		// With the time scale at 0, the test expects scared to stay set for 0.15 s of steps and to
		// clear by 0.25 s.
		Time.timeScale = 0;
		Run(0.15f);
		Assert.True(anim.GetBool("scared"));
		Run(0.1f);
		Assert.False(anim.GetBool("scared"));
		Time.timeScale = 1;

		GameObject water = Ground(new Vector3(30, -1, 0), new Vector2(4, 1));
		water.AddComponent<DeathTouch>().water = true;
		// Dropped onto water with canPlayDeath set and a 0.3 s drown sound, it sinks to about y 0
		// within 2 s. By then its sound is finished, its gravity is 0.05 and its red channel is
		// near 0.
		fluff.transform.position = new Vector3(30, 1, 0);
		fluff.canPlayDeath = true;
		fluff.GetComponent<AudioSource>().clip = Sound("Drown", 0.3f);
		Run(2f);
		// The drowned one stays down and its sound plays through once.
		Assert.InRange(fluff.transform.position.y, -0.1f, 0.1f);
		Assert.False(fluff.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0.05f, fluff.GetComponent<Rigidbody2D>().gravityScale);
		Assert.True(fluff.GetComponent<SpriteRenderer>().color.r < 0.05f);
		Assert.Empty(Simulation.Errors);
	}

	static GameObject Cloud(bool dim)
	{
		// dim is set before the object becomes a prefab, so its copies carry it.
		GameObject c = Make("Cloud", Vector3.zero, typeof(SpriteRenderer), typeof(MovingCloudBehaviour), typeof(Copies));
		c.GetComponent<MovingCloudBehaviour>().dim = dim;
		return Simulation.MakePrefab(c);
	}

	[Fact]
	public void CrowsAndCloudsComeAndGoInTheBackground()
	{
		CrowSpawner crows = Make("Crows", new Vector3(-30, 5, 0), typeof(CrowSpawner)).GetComponent<CrowSpawner>();
		crows.side = 1;
		crows.crowPrefab = Simulation.MakePrefab(Make("Crow", Vector3.zero, typeof(BackgroundCrowBehavior), typeof(Copies)));
		Make("Clouds", new Vector3(27, 5, 0), typeof(CloudGenerator)).GetComponent<CloudGenerator>().clouds = new[] { Cloud(false), Cloud(false), Cloud(true) };
		bool dimSeen = false;
		// The loop runs sixty seconds in 5 s chunks. Each live cloud is checked for alpha out of
		// 255, between 20 and 49 when dim and between 50 and 149 otherwise, with 0.5 of rounding
		// slack, and for x between 27 and 31.
		for (int k = 0; k < 12; k++)
		{
			Run(5f);
			foreach (GameObject c in Made("Cloud").Where(c => c != null))
			{
				bool dim = c.GetComponent<MovingCloudBehaviour>().dim;
				dimSeen |= dim;
				float a = c.GetComponent<SpriteRenderer>().color.a * 255;
				Assert.InRange(a, dim ? 19.5f : 49.5f, dim ? 49.5f : 149.5f);
				Assert.InRange(c.transform.position.x, 27f, 31f);
			}
		}
		Assert.True(dimSeen);
		// Clouds come 10 to 15 s apart, and some are gone by the end. Crows come 5 to 10 s apart,
		// and each is destroyed once it is 45 s old and not before.
		Spaced("Cloud", 10, 15);
		Assert.Contains(Made("Cloud"), c => c == null);
		Spaced("Crow", 5, 10);
		Assert.All(Made("Crow"), c => Assert.True(c == null == (Time.time - Copies.born[c] >= 45)));
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void ArrowsGrowInFlyFacingTheirVelocityStickInWallsAndKillThePlayer()
	{
		GameObject arrow = Make("Arrow", Vector3.zero, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(AudioSource), typeof(ArrowMovement), typeof(Copies));
		GameObject tip = Child(arrow, "Tip", Vector3.zero, typeof(ArrowCollision));
		BoxCollider2D box = tip.AddComponent<BoxCollider2D>();
		// The tip is a 1 by 0.2 trigger child carrying ArrowCollision.
		box.size = new Vector2(1f, 0.2f);
		box.isTrigger = true;
		Simulation.MakePrefab(arrow);
		ArrowGenerator gen = Make("Generator", new Vector3(0, 5, 0), typeof(AudioSource), typeof(ArrowGenerator)).GetComponent<ArrowGenerator>();
		// The generator fires one arrow per second at speed 10 with a lifespan of 2. The wall
		// tagged StickArrow is 20 tall at x -8.
		gen.arrow = arrow; gen.delay = 1; gen.moveSpeed = 10; gen.arrowLifespan = 2;
		Ground(new Vector3(-8, 5, 0), new Vector2(1, 20), "StickArrow");

		// Just after spawning, the arrow's x scale is under 0.3. 0.3 s later it flies left faster
		// than 9 and points along its velocity, with a dot product above 0.999 against its right
		// vector.
		Run(1.05f);
		GameObject first = Copies.Alive.Single();
		Assert.True(first.transform.localScale.x < 0.3f);
		Run(0.3f);
		Rigidbody2D rb = first.GetComponent<Rigidbody2D>();
		Assert.True(rb.velocity.x < -9);
		Assert.True(Vector3.Dot(first.transform.right, ((Vector3)rb.velocity).normalized) > 0.999f);
		// At 2.05 s the arrow is stuck: kinematic between x -8.6 and -7 and unmoved for 1.2 s. It
		// is destroyed by 3.75 s, by which time three arrows have been made.
		Run(0.7f);
		Vector3 stuck = first.transform.position;
		Assert.True(rb.isKinematic);
		Assert.InRange(stuck.x, -8.6f, -7f);
		Run(1.2f);
		Assert.Equal(stuck, first.transform.position);
		Run(0.5f);
		Assert.True(first == null);
		Assert.Equal(3, Copies.made.Count);

		// A player on a small platform at x -4, in the arrows' path, dies within 1.5 s and emits
		// 30 death particles.
		GameObject ply = Victim(new Vector3(-4, 5, 0));
		Ground(new Vector3(-4, 4, 0), new Vector2(2, 1));
		Run(1.5f);
		Assert.True(PlayerBehaviour.dead);
		Assert.Equal(30, ply.GetComponent<PlayerBehaviour>().deathParticles.particleCount);
		Assert.Empty(Simulation.Errors);
	}
}
