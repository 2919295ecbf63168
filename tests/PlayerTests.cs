/*
 * Exercises the player's walking, jumping, gliding, death and respawn, ledge climbing and
 * carrying, and checks boxes, handheld portals, gravity portals, force fields, the following
 * camera and room transitions. Walker, Box, PortalItem, FollowCamera and the other helpers build
 * these from Host primitives. Each test then drives the player with the Horizontal axis, Space and
 * E. It asserts on Rigidbody2D velocity and gravity scale, on positions and rotations, and on the
 * static flags of PlayerBehaviour and other components. Because static fields keep their values
 * between scenes and tests, Walker and FollowCamera reset the ones they depend on before building
 * anything.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Area C: the player, carried objects, portals and the camera.
public class PlayerTests : Host
{
	/// <summary>
	/// Clears static flags first, since statics outlive scenes and tests. The player faces right
	/// and gets walking, jump and glide clips, death particles and a flare child.
	/// </summary>
	static PlayerBehaviour Walker(Vector3 at)
	{
		EndingBehaviour.wingsTornOff = false;
		EndTalkAct1.wingsTornOff = false;
		DoNotBumpIntoLedge.bumpingLedge = false;
		GameObject ply = Player(at);
		PlayerBehaviour pb = ply.GetComponent<PlayerBehaviour>();
		pb.sideFacing = 1;
		pb.woodWalkingAudio = Sound("wood", 1);
		pb.grassWalkingAudio = Sound("grass", 1);
		pb.jumpAudio = Sound("jump", 0.3f);
		pb.glidingAudio = Sound("glide", 1);
		pb.deathParticles = ply.AddComponent<ParticleSystem>();
		Child(ply, "Flare", Vector3.zero, typeof(LensFlare));
		return pb;
	}

	// The body in the player's own proportions: scale 0.4 with the feet at the glide strip (local
	// y -1.59), on the Ignore Raycast layer so that its own ground rays pass through it.
	static void GliderProportions(GameObject ply)
	{
		ply.layer = 2;
		ply.transform.localScale = new Vector3(0.4f, 0.4f, 1);
		BoxCollider2D box = ply.GetComponent<BoxCollider2D>();
		// The box's bottom edge is at local -0.34 - 1.25 = -1.59, which at scale 0.4 is 0.636
		// below the pivot, so on ground topped at -0.5 the player rests at y 0.136.
		box.size = new Vector2(1.25f, 2.5f);
		box.offset = new Vector2(0, -0.34f);
	}

	[Fact]
	public void C1_WalksJumpsAndGlidesOnWood()
	{
		// The ground's top is at y -0.5, and the Wood argument is what the wood walking clip is
		// expected from.
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1), "Wood");
		PlayerBehaviour pb = Walker(Vector3.zero);
		GliderProportions(pb.gameObject);
		Rigidbody2D rb = pb.GetComponent<Rigidbody2D>();
		AudioSource audio = pb.GetComponent<AudioSource>();
		// Both triggers lie left of the start and are crossed on the two-second walk left.
		Trigger("SoundFix", new Vector3(-4, 0, 0), new Vector2(1, 2), typeof(bugFixer_playerEnableSound));
		Trigger("BlackUp2", new Vector3(-8, 0, 0), new Vector2(1, 2), typeof(BlackUp2));
		Run(0.5f);
		// Walking runs at 6 in either direction; facing left shows as a 180° rotation about y.
		Input.SetAxis("Horizontal", 1);
		Run(0.5f);
		Assert.Equal(6f, rb.velocity.x, 1);
		Assert.Equal(pb.woodWalkingAudio, audio.clip);
		Assert.True(audio.isPlaying);
		// Sound is turned off here and found enabled again after SoundFix at x -4 is crossed.
		PlayerBehaviour.DisablePlayerSound();
		Input.SetAxis("Horizontal", -1);
		Run(0.5f);
		Assert.Equal(-6f, rb.velocity.x, 1);
		Assert.Equal(180f, pb.transform.eulerAngles.y, 1);
		Run(1.5f);
		Assert.True(audio.enabled);
		Assert.True(pb.GetComponent<Animator>().GetBool("blackUp2"));
		Input.SetAxis("Horizontal", 0);
		Run(0.5f);

		// One frame of Space gives 6.5 upward. Holding Space again once the player falls starts
		// the glide at gravity scale 0.1.
		Input.PressKey(KeyCode.Space);
		Simulation.Step();
		Assert.Equal(6.5f, rb.velocity.y, 1);
		Input.ReleaseKey(KeyCode.Space);
		while (rb.velocity.y >= 0) Simulation.Step();
		Input.PressKey(KeyCode.Space);
		Run(0.5f);
		Assert.True(pb.gliding);
		Assert.Equal(0.1f, rb.gravityScale, 3);
		Assert.True(pb.transform.position.y > 1f);
		// Within 3 s the glide ends on landing and gravity returns to 1.
		Run(3f);
		Assert.False(pb.gliding);
		Assert.Equal(1f, rb.gravityScale);
		Assert.Equal(0.136f, pb.transform.position.y, 2);
		Input.ReleaseKey(KeyCode.Space);

		// Mistake: with the wings torn off in "ACT I - Level I", Space does nothing.
		SceneManager.LoadScene(4);
		Simulation.Step();
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		rb = Walker(Vector3.zero).GetComponent<Rigidbody2D>();
		// Set after Walker, which clears it.
		EndTalkAct1.wingsTornOff = true;
		Run(0.5f);
		Tap(KeyCode.Space);
		Assert.Equal(0f, rb.velocity.y, 2);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void C2_DiesOnAHazardAndRespawnsAtTheCheckpoint()
	{
		// The checkpoint is at (-3, 0); the player spawned at (9, 9) with listenCheckpoints is
		// moved there.
		Checkpoint.SetPositionInPrefs(-3, 0, 0);
		GameObject gib = Simulation.MakePrefab(Make("Gib", Vector3.zero));
		int loads = 0;
		PlayerBehaviour pb = null;
		// Rebuilds the level on every load of index 8, including the reload after death, and
		// points pb at the new player.
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			loads++;
			Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
			Trigger("Spikes", new Vector3(0, 0, 0), new Vector2(1, 2), typeof(DeathTouch)).GetComponent<DeathTouch>().chaotic = true;
			pb = Walker(new Vector3(9, 9, 0));
			pb.listenCheckpoints = true;
			// All seven gib slots share one prefab, which is later found as Gib(Clone).
			pb.gib1 = pb.gib2 = pb.gib3 = pb.gib4 = pb.gib5 = pb.gib6 = pb.gib7 = gib;
		};
		SceneManager.LoadScene(8);
		Simulation.Step();
		Run(0.2f);
		Assert.Equal(-3f, pb.transform.position.x, 2);
		GameObject body = pb.gameObject;
		// Walking right from -3 reaches the chaotic spikes at x 0.
		Input.SetAxis("Horizontal", 1);
		Run(0.7f);
		Input.SetAxis("Horizontal", 0);
		Assert.True(PlayerBehaviour.dead && PlayerBehaviour.chaoticDeath);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerDied"));
		Assert.False(body.GetComponent<BoxCollider2D>().enabled);
		Assert.True(body.GetComponent<Rigidbody2D>().isKinematic);
		Assert.NotNull(GameObject.Find("Gib(Clone)"));
		// The body has faded out by 0.5 s. The reload comes between 2 and 3.5 s after this point,
		// and no further load follows in the next 2 s.
		Run(0.5f);
		Assert.Equal(0f, body.GetComponent<SpriteRenderer>().color.a, 2);
		Run(1.5f);
		Assert.Equal(1, loads);
		Run(1.5f);
		Assert.Equal(2, loads);
		Assert.False(PlayerBehaviour.dead);
		Assert.Equal(-3f, pb.transform.position.x, 2);
		Run(2f);
		Assert.Equal(2, loads);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void C3_JumpsAtALedgeHangsClimbsOnTopAndGlidesAlongIt()
	{
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		// The cliff spans x 1 to 5 and y -0.5 to 1.5; the ledge trigger sits at (1, 1.4) by its
		// top-left corner.
		GameObject cliff = Ground(new Vector3(3, 0.5f, 0), new Vector2(4, 2));
		BoxCollider2D ledge = Child(cliff, "LedgeClimbable", new Vector3(-2, 0.9f, 0), typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
		ledge.size = new Vector2(0.6f, 0.2f);
		ledge.isTrigger = true;
		// The box rests on the cliff. Its second collider, the reach trigger, is widened to 7 by 5
		// so that it reaches the hanging player.
		GameObject box = Box(new Vector3(3.5f, 1.75f, 0), 1);
		box.GetComponents<BoxCollider2D>()[1].size = new Vector2(7, 5);
		PlayerBehaviour pb = Walker(Vector3.zero);
		// A front trigger that is expected to set DoNotBumpIntoLedge.bumpingLedge while it touches
		// the ledge.
		BoxCollider2D bump = Child(pb.gameObject, "Front", new Vector3(0.3f, -0.1f, 0), typeof(BoxCollider2D), typeof(DoNotBumpIntoLedge)).GetComponent<BoxCollider2D>();
		bump.size = new Vector2(0.2f, 0.4f);
		bump.isTrigger = true;
		Rigidbody2D rb = pb.GetComponent<Rigidbody2D>();
		Run(0.3f);
		Input.SetAxis("Horizontal", 1);
		Run(0.5f);
		// A jump while walking right catches the ledge; Space while hanging leaves the player in
		// place.
		Tap(KeyCode.Space);
		Run(0.5f);
		Assert.True(LedgeChecker.grabbedLedge);
		Assert.Equal(ledge, pb.GetComponentInChildren<LedgeChecker>().targetLedge);
		Vector3 hang = pb.transform.position;
		Tap(KeyCode.Space);
		Run(0.5f);
		Assert.Equal(hang, pb.transform.position);

		// The climb's animation events are sent by hand in their order; afterwards the player
		// stands on the cliff at y 2.
		pb.gameObject.SendMessage("SetLedgeCheckerCanClimb");
		pb.gameObject.SendMessage("MovePlyByX", 0.5f);
		pb.gameObject.SendMessage("AddVelocityUpward", 2f);
		pb.gameObject.SendMessage("ClimbAnimationEnded");
		Input.SetAxis("Horizontal", 0);
		Run(1f);
		Assert.False(LedgeChecker.grabbedLedge);
		Assert.Equal(2f, pb.transform.position.y, 2);
		Assert.True(pb.Grounded());

		// Falling along the ledge with Space held: the glide keeps normal gravity while the front
		// touches the ledge, until the hands catch it.
		pb.transform.position = new Vector3(0.5f, 3.5f, 0);
		// The player is dropped from above the ledge edge, then stepped up to 60 frames until the
		// front touches it.
		Run(0.2f);
		for (int i = 0; i < 60 && !DoNotBumpIntoLedge.bumpingLedge; i++) Simulation.Step();
		Input.PressKey(KeyCode.Space);
		Simulation.Step();
		Simulation.Step();
		Assert.True(pb.gliding && DoNotBumpIntoLedge.bumpingLedge);
		Assert.Equal(1f, rb.gravityScale);
		Run(0.5f);
		Assert.True(LedgeChecker.grabbedLedge);
		Assert.False(DoNotBumpIntoLedge.bumpingLedge);
		Input.ReleaseKey(KeyCode.Space);

		// The box in reach is refused while the player hangs, and picked up once it stands.
		Tap(KeyCode.E);
		Assert.False(PlayerBehaviour.pickedUpObject);
		// The remaining climb events are sent; standing on the cliff, the player picks up the box
		// with E.
		pb.gameObject.SendMessage("MovePlyByX", 0.7f);
		pb.gameObject.SendMessage("ClimbAnimationEnded");
		Run(0.5f);
		Tap(KeyCode.E);
		Assert.True(PlayerBehaviour.pickedUpObject);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void C4_InterphasePlayerGetsUpAfterTheIntroThenWalksAndJumps()
	{
		// Index 3 is the interphase scene, with its own player component and hands component.
		SceneManager.LoadScene(3);
		Simulation.Step();
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		GameObject ply = PlayerBody(Vector3.zero);
		GameObject hands = Child(ply, "LedgeChecker", new Vector3(0.3f, 0.45f, 0), typeof(BoxCollider2D), typeof(LedgeCheckerInterphaseI));
		hands.GetComponent<BoxCollider2D>().isTrigger = true;
		PlayerBehaviourInterphaseI p = ply.AddComponent<PlayerBehaviourInterphaseI>();
		p.moveSpeed = 300;
		p.walkingOnWood = Sound("wood", 1);
		IntroBehaviour intro = Make("Intro", Vector3.zero).AddComponent<IntroBehaviour>();
		intro.bg = UI<Image>("Background", Vector3.zero);
		intro.quote1 = UI<Image>("Quote1", Vector3.zero);
		intro.quote2 = UI<Image>("Quote2", Vector3.zero);
		Rigidbody2D rb = ply.GetComponent<Rigidbody2D>();
		Animator anim = ply.GetComponent<Animator>();
		// The axis is held through the intro: no walking at 34.5 s, and sitToIdle is set by 35.5
		// s.
		Input.SetAxis("Horizontal", 1);
		Run(34.5f);
		Assert.Equal(0f, rb.velocity.x);
		Assert.False(anim.GetBool("sitToIdle"));
		Run(1f);
		Assert.True(anim.GetBool("sitToIdle"));
		// The idle state is entered by hand. Walking then runs at 6 with the wood clip, and a jump
		// gives 4.3.
		anim.Play("Elin Idle");
		Run(0.5f);
		Assert.Equal(6f, rb.velocity.x, 1);
		Assert.True(ply.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(p.walkingOnWood, ply.GetComponent<AudioSource>().clip);
		Input.SetAxis("Horizontal", 0);
		Run(0.5f);
		Input.PressKey(KeyCode.Space);
		Simulation.Step();
		Input.ReleaseKey(KeyCode.Space);
		Assert.Equal(4.3f, rb.velocity.y, 1);
		Assert.Empty(Simulation.Errors);
	}

	// A pickable box as a scene holds it: a solid collider, a wider pickup trigger, PickableObject
	// and the PickableE prompt above it.
	static GameObject Box(Vector3 at, float gravity)
	{
		GameObject box = Make("Box", at, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(AudioSource));
		box.tag = "Box";
		box.GetComponent<Rigidbody2D>().gravityScale = gravity;
		box.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		// The second collider is the 1.5 by 1 trigger that sets pickup reach; C3 reaches it as
		// GetComponents<BoxCollider2D>()[1].
		BoxCollider2D reach = box.AddComponent<BoxCollider2D>();
		reach.size = new Vector2(1.5f, 1f);
		reach.isTrigger = true;
		box.AddComponent<PickableObject>();
		// The prompt is child 0 of the box; its scale grows past 0.8 when the player is in reach.
		Child(box, "E", new Vector3(0, 0.6f, 0), typeof(SpriteRenderer), typeof(PickableE));
		return box;
	}

	[Fact]
	public void C5_PicksUpCarriesAndDropsABoxUnderEitherGravityAndDeathDropsIt()
	{
		// g = 1 puts the floor below with its top at -0.5. g = -1 mirrors it above and inverts
		// both player and box gravity.
		foreach (float g in new[] { 1f, -1f })
		{
			SceneManager.LoadScene(8);
			Simulation.Step();
			Ground(new Vector3(0, -g, 0), new Vector2(40, 1));
			PlayerBehaviour pb = Walker(Vector3.zero);
			pb.canInvertGravity = g < 0;
			pb.GetComponent<Rigidbody2D>().gravityScale = g;
			// The box rests against that surface, within reach on the player's right.
			GameObject box = Box(new Vector3(0.8f, -0.25f * g, 0), g);
			Rigidbody2D boxRb = box.GetComponent<Rigidbody2D>();
			Run(0.5f);
			Assert.True(box.transform.GetChild(0).localScale.x > 0.8f);
			// Picking up zeroes the box's gravity and disables its solid collider. It is held at
			// (0.22, -0.22g) from the player, i.e. (0.22, 0.22) when inverted, while walking too.
			Tap(KeyCode.E);
			Assert.True(PlayerBehaviour.pickedUpObject);
			Assert.Equal(0f, boxRb.gravityScale);
			Assert.False(box.GetComponent<Collider2D>().enabled);
			Run(0.2f);
			Assert.Equal(pb.transform.position + new Vector3(0.22f, -0.22f * g, 0), box.transform.position);
			Input.SetAxis("Horizontal", 1);
			Run(1f);
			Input.SetAxis("Horizontal", 0);
			Simulation.Step();
			Assert.True(pb.transform.position.x > 4f);
			Assert.Equal(pb.transform.position + new Vector3(0.22f, -0.22f * g, 0), box.transform.position);
			// Dropping restores the box's gravity to g and re-enables its collider.
			Tap(KeyCode.E);
			Assert.False(PlayerBehaviour.pickedUpObject);
			Assert.Equal(g, boxRb.gravityScale);
			Assert.True(box.GetComponent<Collider2D>().enabled);
			Run(0.5f);
		}
		// Mistake: a player who dies while carrying drops the box.
		Tap(KeyCode.E);
		Assert.True(PlayerBehaviour.pickedUpObject);
		// After the loop gravity is still inverted, the player is past x 4, and the spikes lie to
		// its left.
		Trigger("Spikes", new Vector3(4, -0.4f, 0), new Vector2(0.5f, 0.1f), typeof(DeathTouch)).GetComponent<DeathTouch>().blankDeath = true;
		Input.SetAxis("Horizontal", -1);
		Run(0.5f);
		Input.SetAxis("Horizontal", 0);
		Assert.True(PlayerBehaviour.dead);
		Assert.False(PlayerBehaviour.pickedUpObject);
		Assert.True(GameObject.Find("Box").GetComponent<Collider2D>().enabled);
		Assert.Empty(Simulation.Errors);
	}

	// A handheld portal item: a floating body with its pickup trigger, PickableObject,
	// PortalHandheld and the RucniPortal child.
	static GameObject PortalItem(Vector3 at)
	{
		GameObject item = Make("PortalHandheld", at, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(AudioSource));
		item.tag = "PortalHandheld";
		// Zero gravity keeps the item floating where it is placed.
		item.GetComponent<Rigidbody2D>().gravityScale = 0;
		BoxCollider2D reach = item.AddComponent<BoxCollider2D>();
		reach.size = new Vector2(1.5f, 1f);
		reach.isTrigger = true;
		item.AddComponent<PickableObject>();
		item.AddComponent<PortalHandheld>();
		// The RucniPortal child is a trigger; C10 reads its activated flag.
		Child(item, "RucniPortal", Vector3.zero, typeof(BoxCollider2D), typeof(AudioSource), typeof(RucniPortal)).GetComponent<BoxCollider2D>().isTrigger = true;
		return item;
	}

	[Fact]
	public void C5_HandheldPortalPickedUpFacingLeftUnderInvertedGravityEasesToItsOwnGrip()
	{
		Ground(new Vector3(0, 1, 0), new Vector2(40, 1));
		PlayerBehaviour pb = Walker(Vector3.zero);
		// Facing left under inverted gravity, with the surface above at y 1.
		pb.canInvertGravity = true;
		pb.sideFacing = -1;
		pb.GetComponent<Rigidbody2D>().gravityScale = -1;
		// Between the box's grip (-0.22, 0.22) and the portal's (-0.18, 0.24).
		GameObject item = PortalItem(new Vector3(-0.2f, 0.23f, 0));
		Run(0.3f);
		Tap(KeyCode.E);
		Simulation.Step();
		Assert.True(item.GetComponent<PickableObject>().pickedUp);
		// Starting at (-0.2, 0.23), the item has moved to higher x and y one frame after pickup,
		// toward the portal's grip of (-0.18, 0.24).
		Assert.True(item.transform.position.x > -0.2f && item.transform.position.y > 0.23f);
		Assert.Empty(Simulation.Errors);
	}

	// Resources: the gibs a box breaks into and the box it respawns as.
	static void BoxResources()
	{
		GameObject gib = Simulation.MakePrefab(Make("Gib", Vector3.zero, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(GibForce)));
		// One gib prefab is registered under four names, and a box prefab under Box, for breaking
		// and respawning by name.
		for (int i = 1; i <= 4; i++) Resources.Register("BoxGib" + i, gib);
		Resources.Register("Box", Simulation.MakePrefab(Box(Vector3.zero, 1)));
	}

	[Fact]
	public void C6_BoxesBreakInKillersAndStuckZonesAndRespawnButNotWhenCarriedThroughAStuckZone()
	{
		BoxResources();
		CutsceneDialog.sentences.Clear();
		Ground(new Vector3(0, -1, 0), new Vector2(60, 1));
		// Pits at x 5 and -9 break boxes; the stuck zone at -5 also breaks them and shows a
		// message.
		Trigger("Pit", new Vector3(5, 0, 0), new Vector2(1, 1), typeof(ObjectKiller));
		Trigger("Pit2", new Vector3(-9, 0, 0), new Vector2(1, 1), typeof(ObjectKiller));
		Trigger("Stuck", new Vector3(-5, 0, 0), new Vector2(1, 1), typeof(BoxStuckChecker)).GetComponent<BoxStuckChecker>().showMessage = true;
		GameObject box = Box(new Vector3(2, -0.25f, 0), 1);
		Run(0.5f);
		// Pushed right at 4 from x 2, the box reaches the pit within 0.6 s.
		box.GetComponent<Rigidbody2D>().velocity = new Vector2(4, 0);
		Run(0.6f);
		Assert.True(box == null);
		Assert.NotNull(GameObject.Find("Gib(Clone)"));
		// The gibs are still present at 6.8 s and gone by 7.6 s; by then a new box stands at x 2,
		// where the first one started.
		Run(6.2f);
		Assert.NotNull(GameObject.Find("Gib(Clone)"));
		Run(0.8f);
		Assert.Null(GameObject.Find("Gib(Clone)"));

		// Twice, a respawned box is pushed left into the stuck zone and breaks, yet only one
		// dialog sentence results.
		for (int i = 0; i < 2; i++)
		{
			box = GameObject.Find("Box(Clone)");
			Assert.Equal(2f, box.transform.position.x, 2);
			box.GetComponent<Rigidbody2D>().velocity = new Vector2(-4, 0);
			Run(2f);
			Assert.True(box == null);
		}
		Assert.Single(CutsceneDialog.sentences);

		// Mistake: a box carried through the stuck zone lives; carried into a pit, it breaks.
		Walker(new Vector3(-3, 0, 0)).sideFacing = -1;
		// The box sits just left of the player, who faces left, and is set not to respawn.
		box = Box(new Vector3(-3.8f, -0.25f, 0), 1);
		box.GetComponent<PickableObject>().dontRespawn = true;
		Run(0.5f);
		Tap(KeyCode.E);
		Input.SetAxis("Horizontal", -1);
		// Half a second of walking left carries the box through the stuck zone at -5; 0.7 s more
		// reaches the pit at -9.
		Run(0.5f);
		Assert.False(box == null);
		Run(0.7f);
		Input.SetAxis("Horizontal", 0);
		Assert.True(box == null);
		Assert.False(PlayerBehaviour.pickedUpObject);

		// A falling rock in the mine shaft breaks the handheld portal for good.
		GameObject portal = PortalItem(new Vector3(10, 0, 0));
		// The rock falls from y 3 into the shaft trigger; within 1.5 s the portal item is
		// destroyed and no copy appears.
		Trigger("Shaft", new Vector3(12, 0, 0), new Vector2(1, 1), typeof(MinesPuzzle_destroyHandheldPortal)).GetComponent<MinesPuzzle_destroyHandheldPortal>().destroyPortal = portal;
		Make("Rock", new Vector3(12, 3, 0), typeof(Rigidbody2D), typeof(BoxCollider2D)).tag = "FallingRock";
		Run(1.5f);
		Assert.True(portal == null);
		Assert.Null(GameObject.Find("PortalHandheld(Clone)"));
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void C6_BoxCheatRidesAPlatformKeepingItsColliderThenDrownsInWater()
	{
		GameObject platform = Make("Platform", Vector3.zero, typeof(Rigidbody2D), typeof(BoxCollider2D));
		platform.GetComponent<BoxCollider2D>().size = new Vector2(2, 0.5f);
		Rigidbody2D ride = platform.GetComponent<Rigidbody2D>();
		// Kinematic, so the velocity set later moves it without gravity acting on it.
		ride.isKinematic = true;
		GameObject box = Make("CheatBox", new Vector3(0, 1, 0), typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(ParticleSystem), typeof(BoxCollider2D));
		BoxCollider2D col = box.GetComponent<BoxCollider2D>();
		col.size = new Vector2(0.5f, 0.5f);
		col.offset = new Vector2(0, 0.1f);
		box.AddComponent<BoxCheat>().waterDeath = box.GetComponent<ParticleSystem>();
		Trigger("Water", new Vector3(3, 0.5f, 0), new Vector2(1, 2)).tag = "water";
		// Landing parents the box to the platform and keeps its collider offset unchanged.
		Run(1f);
		Assert.Equal(platform.transform, box.transform.parent);
		Assert.Equal(new Vector2(0, 0.1f), col.offset);
		// The platform moves 2 in a second and carries the box to x 2. Reaching the water at 3
		// then gives 200 particles, a fade and destruction.
		ride.velocity = new Vector2(2, 0);
		Run(1f);
		Assert.Equal(2f, box.transform.position.x, 1);
		Run(1f);
		Assert.Equal(200, box.GetComponent<ParticleSystem>().particleCount);
		Run(0.5f);
		Assert.True(box.GetComponent<SpriteRenderer>().color.a < 0.1f);
		Run(2f);
		Assert.True(box == null);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void C7_SpawnersKeepOneBoxAtATime()
	{
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		GameObject prefab = Simulation.MakePrefab(Box(Vector3.zero, 1));
		Walker(Vector3.zero);
		// The lever sits at the player's start, so E pulls it.
		SwitchToggler lever = Trigger("Lever", Vector3.zero, new Vector2(1, 1), typeof(AudioSource), typeof(SwitchToggler)).GetComponent<SwitchToggler>();
		lever.handle = Child(lever.gameObject, "Handle", Vector3.zero).transform;
		lever.leverOn = lever.leverOff = lever.GetComponent<AudioSource>();
		BoxSpawner spawner = Make("Pipe", new Vector3(4, 2, 0), typeof(BoxSpawner)).GetComponent<BoxSpawner>();
		spawner.switch1 = lever.gameObject;
		spawner.box = prefab;
		Run(0.5f);
		Tap(KeyCode.E);
		GameObject first = GameObject.Find("Box(Clone)");
		Assert.True(first.GetComponent<PickableObject>().dontRespawn);
		// Renamed, so that Box(Clone) lookups find only new spawns.
		first.name = "First";
		Run(2f);
		// Mistake: a pull while the box exists does nothing.
		Tap(KeyCode.E);
		Run(2f);
		Assert.Null(GameObject.Find("Box(Clone)"));
		// Destroying the box spawns nothing by itself within 2 s; the next pull does.
		Object.Destroy(first);
		Run(2f);
		Assert.Null(GameObject.Find("Box(Clone)"));
		Tap(KeyCode.E);
		Assert.NotNull(GameObject.Find("Box(Clone)"));

		// Renaming the prefab makes the chute's clones Crate(Clone), apart from the lever's boxes.
		prefab.name = "Crate";
		TimedBoxGeneration chute = Make("Chute", new Vector3(-4, 2, 0), typeof(TimedBoxGeneration)).GetComponent<TimedBoxGeneration>();
		chute.box = prefab;
		// The first crate comes after the 1 s delay, no second appears while it exists, and a new
		// one appears within 1.1 s of destroying it.
		chute.delay = 1;
		Run(1.1f);
		GameObject crate = GameObject.Find("Crate(Clone)");
		Assert.True(crate.GetComponent<PickableObject>().dontRespawn);
		crate.name = "Crate1";
		Run(2f);
		Assert.Null(GameObject.Find("Crate(Clone)"));
		Object.Destroy(crate);
		Run(1.1f);
		Assert.NotNull(GameObject.Find("Crate(Clone)"));
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void C8_SidePortalPushesThePlayerThroughAndFlipsGravityOnce()
	{
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		Ground(new Vector3(0, 3, 0), new Vector2(40, 1));
		// A tall thin portal at x 3, with side sensors centred at 2.4 and 3.6.
		GameObject portal = Trigger("Portal", new Vector3(3, 1, 0), new Vector2(0.4f, 3), typeof(AudioSource), typeof(ChangeGravity));
		portal.GetComponent<ChangeGravity>().speed = 0.05f;
		foreach (string side in new[] { "Left", "Right" })
		{
			BoxCollider2D sensor = Child(portal, side, new Vector3(side == "Left" ? -0.6f : 0.6f, 0, 0), typeof(BoxCollider2D), typeof(LeftOrRightOfPortal)).GetComponent<BoxCollider2D>();
			sensor.size = new Vector2(0.8f, 3);
			sensor.isTrigger = true;
		}
		// Mistake: a body tagged Player on the IgnoreCollision layer passes untouched.
		GameObject boy = PlayerBody(new Vector3(1.5f, 0, 0));
		boy.name = "Boy";
		boy.layer = LayerMask.NameToLayer("IgnoreCollision");
		boy.GetComponent<Rigidbody2D>().velocity = new Vector2(4, 0);
		Run(1f);
		Assert.Equal(1f, boy.GetComponent<Rigidbody2D>().gravityScale);
		Object.Destroy(boy);
		// A body facing left keeps its facing while either pass turns it over about z.
		foreach (float from in new[] { 1.5f, 4.5f })
		{
			// Crossing rightward from 1.5 or leftward from 4.5, a left-facing body ends with x
			// rotation 0 and y rotation 180.
			GameObject girl = PlayerBody(new Vector3(from, 0, 0));
			girl.transform.rotation = Quaternion.Euler(0, 180, 0);
			girl.GetComponent<Rigidbody2D>().velocity = new Vector2(from < 3 ? 4 : -4, 0);
			Run(1f);
			Assert.Equal(0f, girl.transform.eulerAngles.x, 1);
			Assert.Equal(180f, girl.transform.eulerAngles.y, 1);
			Object.Destroy(girl);
		}

		// The carrying player walks to 2.6 and stops. The portal takes it past 3.05, inverts
		// gravity, emits 200 particles and records -1 as the box's previous gravity.
		PlayerBehaviour pb = Walker(Vector3.zero);
		pb.canInvertGravity = true;
		ParticleSystem burst = Child(pb.gameObject, "Burst", Vector3.zero, typeof(ParticleSystem), typeof(PortalParticlesOnPlayer)).GetComponent<ParticleSystem>();
		GameObject box = Box(new Vector3(0.8f, -0.25f, 0), 1);
		Rigidbody2D rb = pb.GetComponent<Rigidbody2D>();
		Run(0.5f);
		Tap(KeyCode.E);
		Run(0.3f);
		Input.SetAxis("Horizontal", 1);
		while (pb.transform.position.x < 2.6f) Simulation.Step();
		Input.SetAxis("Horizontal", 0);
		Run(0.5f);
		Assert.True(pb.transform.position.x > 3.05f);
		Assert.Equal(-1f, rb.gravityScale);
		Assert.True(PlayerBehaviour.invertedGravity);
		Assert.Equal(200, burst.particleCount);
		Assert.Equal(-1f, box.GetComponent<PickableObject>().previousGravity);
		// A further second leaves x unchanged and gravity inverted, so there is no second pass
		// back.
		float x = pb.transform.position.x;
		Run(1f);
		Assert.Equal(x, pb.transform.position.x, 2);
		Assert.Equal(-1f, rb.gravityScale);
		Assert.Equal(180f, pb.transform.eulerAngles.z, 1);
		// Once dropped, the box takes the inverted gravity.
		Tap(KeyCode.E);
		Assert.Equal(-1f, box.GetComponent<Rigidbody2D>().gravityScale);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void C9_FloorPortalFlipsAJumpingPlayerAtOnceAndBreaksAThrownBox()
	{
		BoxResources();
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		Ground(new Vector3(0, 5, 0), new Vector2(40, 1));
		// A horizontal portal at y 2.6 between the floor (top -0.5) and the ceiling (bottom 4.5);
		// the Up and Down sensors sit 0.4 above and below it.
		GameObject portal = Trigger("Portal", new Vector3(0.2f, 2.6f, 0), new Vector2(1, 0.2f), typeof(SpriteRenderer), typeof(AudioSource), typeof(ChangeGravityUpDown));
		portal.tag = "portal";
		ParticleSystem glow = Child(portal, "Glow", Vector3.zero, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		GameObject up = Child(portal, "Up", new Vector3(0, 0.4f, 0), typeof(BoxCollider2D), typeof(UpPortalCollider));
		GameObject down = Child(portal, "Down", new Vector3(0, -0.4f, 0), typeof(BoxCollider2D), typeof(DownPortalCollider));
		foreach (GameObject sensor in new[] { up, down })
		{
			sensor.GetComponent<BoxCollider2D>().size = new Vector2(1, 0.6f);
			sensor.GetComponent<BoxCollider2D>().isTrigger = true;
		}
		// Each sensor refers to the other one.
		up.GetComponent<UpPortalCollider>().otherCol = down.GetComponent<DownPortalCollider>();
		down.GetComponent<DownPortalCollider>().otherCol = up.GetComponent<UpPortalCollider>();
		PlayerBehaviour pb = Walker(Vector3.zero);
		pb.canInvertGravity = true;
		Rigidbody2D rb = pb.GetComponent<Rigidbody2D>();
		GameObject box = Box(new Vector3(0.8f, -0.25f, 0), 1);
		Run(0.5f);
		Tap(KeyCode.E);
		Run(0.5f);

		// Jumping up into it, slow at the top of the jump: the flip comes at once.
		Tap(KeyCode.Space);
		// Up to 60 frames are allowed for the flip; afterwards the Up sensor is disabled and the
		// player is turned 180° about z.
		for (int i = 0; i < 60 && rb.gravityScale == 1; i++) Simulation.Step();
		Assert.Equal(-1f, rb.gravityScale);
		Assert.True(up.GetComponent<UpPortalCollider>().disabled);
		Assert.Equal(180f, pb.transform.eulerAngles.z, 1);
		// 0.05 s after the flip, the upward speed is 2.2 to 2.8, and the player settles at (0.2,
		// 4) under the ceiling.
		Run(0.05f);
		Assert.InRange(rb.velocity.y, 2.2f, 2.8f);
		Run(1.5f);
		Assert.Equal(0.2f, pb.transform.position.x, 2);
		Assert.Equal(4f, pb.transform.position.y, 1);
		Assert.True(PlayerBehaviour.invertedGravity);
		// Mistake: the carried box lives.
		Assert.True(box.GetComponent<PickableObject>().pickedUp);

		// Re-armed: jumping back down from the ceiling through it turns gravity back.
		Tap(KeyCode.Space);
		// The jump back down ends with gravity 1 at y 0 on the floor.
		Run(1.5f);
		Assert.Equal(1f, rb.gravityScale);
		Assert.Equal(0f, pb.transform.position.y, 1);

		// A gravity-free box at the portal's height, sent at 8, breaks in the portal; the glow
		// turns black, then white again within 0.4 s.
		GameObject thrown = Box(new Vector3(-3, 2.6f, 0), 0);
		thrown.AddComponent<ObjectChangeGravity>();
		Run(0.2f);
		thrown.GetComponent<Rigidbody2D>().velocity = new Vector2(8, 0);
		Run(0.3f);
		Assert.True(thrown == null);
		Assert.Equal(Color.black, glow.startColor);
		Run(0.4f);
		Assert.Equal(Color.white, glow.startColor);

		// Falling in from above flips later; a box set to change at once, never touched, waits.
		Box(new Vector3(-8, 0, 0), 1).GetComponent<PickableObject>().instantChange = true;
		// Placed at y 4 above the portal with gravity 1, the player falls through and is inverted
		// within a second.
		pb.transform.position = new Vector3(0.2f, 4, 0);
		Run(1f);
		Assert.Equal(-1f, rb.gravityScale);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void C10_CarriedHandheldPortalFlipsFallingBoxesButNotThePlayer()
	{
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		PlayerBehaviour pb = Walker(Vector3.zero);
		GameObject item = PortalItem(new Vector3(0.5f, 0, 0));
		RucniPortal portal = item.GetComponentInChildren<RucniPortal>();
		Run(0.5f);
		// Once picked up, the portal is activated within 1.5 s and the item's reach trigger is
		// disabled.
		Tap(KeyCode.E);
		Run(1.5f);
		Assert.True(portal.activated);
		Assert.False(item.GetComponent<BoxCollider2D>().enabled);

		Rigidbody2D[] boxes = new Rigidbody2D[3];
		// Boxes 0 and 2 drop from x 0.7 and box 1 from -0.9, all from y 1.5; after each one the
		// test runs 1.2 s, 0.5 s, or until box 0 rises to 0.8.
		float[] xs = { 0.7f, -0.9f, 0.7f };
		for (int i = 0; i < 3; i++)
		{
			boxes[i] = Box(new Vector3(xs[i], 1.5f, 0), 1).GetComponent<Rigidbody2D>();
			Child(boxes[i].gameObject, "Dust", Vector3.zero, typeof(ParticleSystem));
			if (i == 0)
			{
				// Up to 60 frames are allowed for box 0 to flip; its dust child then holds 100
				// particles.
				for (int f = 0; f < 60 && boxes[0].gravityScale > 0; f++) Simulation.Step();
				Assert.Equal(100, boxes[0].GetComponentInChildren<ParticleSystem>().particleCount);
				while (boxes[0].transform.position.y < 0.8f) Simulation.Step();
			}
			else Run(i == 1 ? 1.2f : 0.5f);
		}
		// Re-armed only 1 s after the first box left.
		Assert.Equal(new[] { -1f, 1f, -1f }, System.Array.ConvertAll(boxes, b => b.gravityScale));
		// Mistake: the player, inside the portal all along, keeps its gravity.
		Assert.Equal(1f, pb.GetComponent<Rigidbody2D>().gravityScale);
		Assert.Empty(Simulation.Errors);
	}

	static PortalActivator ShownBy(float x, GameObject source)
	{
		GameObject shown = Trigger("Portal" + x, new Vector3(x, 3, 0), new Vector2(1, 1), typeof(SpriteRenderer));
		PortalActivator pa = shown.AddComponent<PortalActivator>();
		pa.particle = Child(shown, "Particles", Vector3.zero);
		// The source's components pick the field: a SwitchActivator sets switchHandle, a
		// PushGroundButton sets button, and anything else sets rucniPortal.
		if (source.GetComponent<SwitchActivator>() != null) pa.switchHandle = source;
		else if (source.GetComponent<PushGroundButton>() != null) pa.button = source;
		else pa.rucniPortal = source;
		return pa;
	}

	static bool Shown(PortalActivator pa)
	{
		// Sprite, collider and particle child must agree; the sprite's state is the result.
		bool on = pa.GetComponent<SpriteRenderer>().enabled;
		Assert.Equal(on, pa.GetComponent<Collider2D>().enabled);
		Assert.Equal(on, pa.particle.activeSelf);
		return on;
	}

	[Fact]
	public void C11_PortalsFollowTheirLeverButtonOrHandheldPortalAFrameLater()
	{
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		PlayerBehaviour pb = Walker(Vector3.zero);
		// The lever also swaps a black and a white portal; at rest black is active and white is
		// not.
		GameObject lever = Trigger("Lever", Vector3.zero, new Vector2(1, 1), typeof(AudioSource), typeof(SwitchActivator), typeof(pzl2_blackAndWhitePortal));
		SwitchActivator sa = lever.GetComponent<SwitchActivator>();
		sa.handle = Child(lever, "Handle", Vector3.zero).transform;
		sa.leverOn = sa.leverOff = lever.GetComponent<AudioSource>();
		pzl2_blackAndWhitePortal pair = lever.GetComponent<pzl2_blackAndWhitePortal>();
		pair.blackPortal = Make("Black", new Vector3(0, 5, 0));
		pair.whitePortal = Make("White", new Vector3(1, 5, 0));
		GameObject button = Trigger("Button", new Vector3(2.5f, -0.4f, 0), new Vector2(1, 0.2f), typeof(SpriteRenderer), typeof(AudioSource), typeof(PushGroundButton));
		GameObject item = PortalItem(new Vector3(5.5f, 0, 0));
		PortalActivator byLever = ShownBy(0, lever), byButton = ShownBy(2.5f, button), byItem = ShownBy(5.5f, item);
		Run(0.5f);
		Assert.False(Shown(byLever) || Shown(byButton) || Shown(byItem));
		Assert.True(pair.blackPortal.activeSelf && !pair.whitePortal.activeSelf);

		// One E frame activates the lever at once, and its portal shows on the next frame. A
		// second pull hides it a frame later and makes black active again.
		Input.PressKey(KeyCode.E);
		Simulation.Step();
		Input.ReleaseKey(KeyCode.E);
		Assert.True(sa.activated);
		Assert.False(Shown(byLever));
		Simulation.Step();
		Assert.True(Shown(byLever));
		Assert.True(!pair.blackPortal.activeSelf && pair.whitePortal.activeSelf);
		Tap(KeyCode.E);
		Simulation.Step();
		Assert.False(Shown(byLever));
		Assert.True(pair.blackPortal.activeSelf);

		// Standing on the button at 2.5 shows its portal; walking on to 4.8 hides it again.
		Input.SetAxis("Horizontal", 1);
		while (pb.transform.position.x < 2.5f) Simulation.Step();
		Input.SetAxis("Horizontal", 0);
		Run(0.3f);
		Assert.True(Shown(byButton));
		Input.SetAxis("Horizontal", 1);
		while (pb.transform.position.x < 4.8f) Simulation.Step();
		Input.SetAxis("Horizontal", 0);
		Run(0.3f);
		Assert.False(Shown(byButton));
		// Picking up the portal item at 5.5 shows the third portal one frame later.
		Tap(KeyCode.E);
		Simulation.Step();
		Assert.True(Shown(byItem));
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void C12_ForcefieldKicksAFallingBoxUpOnceButNeverThePlayer()
	{
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		// The field covers x 2 to 4 and y 0 to 3; the crate falls into it from y 5.
		Forcefield field = Trigger("Field", new Vector3(3, 1.5f, 0), new Vector2(2, 3), typeof(Forcefield)).GetComponent<Forcefield>();
		field.direction = "up";
		field.strength = 500;
		Rigidbody2D crate = Make("Box", new Vector3(3, 5, 0), typeof(Rigidbody2D), typeof(BoxCollider2D)).GetComponent<Rigidbody2D>();
		float before = 0;
		// Steps until the vertical velocity rises; before then holds the last velocity while
		// falling.
		while (crate.velocity.y <= before)
		{
			before = crate.velocity.y;
			Simulation.Step();
		}
		// One impulse of strength × the fixed step, less one step of gravity.
		Assert.Equal(10f - 0.196f, crate.velocity.y - before, 2);

		// Mistake: the player walks through untouched (its hands carry its tag, as the field's
		// own check expects of every player collider).
		PlayerBehaviour pb = Walker(Vector3.zero);
		pb.GetComponentInChildren<LedgeChecker>().tag = "Player";
		Input.SetAxis("Horizontal", 1);
		Run(1f);
		Input.SetAxis("Horizontal", 0);
		Assert.True(pb.transform.position.x > 4f);
		Assert.Equal(0f, pb.transform.position.y, 2);
		Assert.Empty(Simulation.Errors);
	}

	// The main camera following the player, with its edge and the CameraDestroyPlayer zone.
	static CameraFollowPlayer FollowCamera(GameObject player, float zoneWidth)
	{
		// Resets the statics: offset 1, size 0, both axis limits at -1000, following on. C13 and
		// C14 then change them.
		ChangeCameraSettings.offsetY = 1;
		ChangeCameraSettings.oSize = 0;
		ChangeCameraSettings.xAxisStatic = ChangeCameraSettings.yAxisStatic = -1000;
		CameraFollowPlayer.followPlayerStatic = true;
		Camera cam = MainCamera(new Vector3(0, 0, -10));
		cam.gameObject.AddComponent<EdgeCollider2D>();
		CameraFollowPlayer follow = cam.gameObject.AddComponent<CameraFollowPlayer>();
		follow.Player = player;
		follow.followSpeed = 2;
		BoxCollider2D edge = Child(cam.gameObject, "Edge", Vector3.zero, typeof(BoxCollider2D), typeof(CameraDestroyPlayer)).GetComponent<BoxCollider2D>();
		// A trigger zoneWidth wide and 20 tall, centred on the camera; leaving it is expected to
		// kill the player.
		edge.size = new Vector2(zoneWidth, 20);
		edge.isTrigger = true;
		return follow;
	}

	[Fact]
	public void C13_CameraFollowsThePlayerAboveOrBelowAndItsEdgeKillsWhenItStops()
	{
		// Floor top at 2.5 and ceiling bottom at 4.5, so the player stands at y 3.
		Ground(new Vector3(10, 2, 0), new Vector2(40, 1));
		Ground(new Vector3(10, 5, 0), new Vector2(40, 1));
		PlayerBehaviour pb = Walker(new Vector3(10, 3, 0));
		pb.canInvertGravity = true;
		CameraFollowPlayer follow = FollowCamera(pb.gameObject, 6);
		Transform cam = follow.transform;
		// The camera settles at the player's x of 10 and at y 3 + 1 = 4.
		Run(4f);
		Assert.Equal(10f, cam.position.x, 2);
		Assert.Equal(4f, cam.position.y, 2);

		// Inverted, the player stands on the ceiling at y 4 and the camera settles below it.
		pb.GetComponent<Rigidbody2D>().gravityScale = -1;
		// Standing at 4 under the ceiling, the camera sits at 4 - 1 = 3, with the offset applied
		// downward.
		PlayerBehaviour.invertedGravity = true;
		Run(8f);
		Assert.Equal(4f, pb.transform.position.y, 2);
		Assert.Equal(3f, cam.position.y, 2);

		// Past the camera's limit it stops; walking out of its zone kills.
		ChangeCameraSettings.xAxisStatic = 100;
		// With the limit set, the camera stays at x 10. Walking right at 6, the player is 1.8 from
		// centre after 0.3 s and 4.2 after 0.7 s, past the zone's half width of 3, and dies.
		Input.SetAxis("Horizontal", 1);
		Run(0.3f);
		Assert.False(PlayerBehaviour.dead);
		Run(0.4f);
		Input.SetAxis("Horizontal", 0);
		Assert.True(PlayerBehaviour.dead);
		Assert.Equal(10f, cam.position.x, 2);
		Assert.Empty(Simulation.Errors);
	}

	static ChangeCameraSettings CameraZone(float x)
	{
		return Trigger("CameraZone", new Vector3(x, 0, 0), new Vector2(0.5f, 4), typeof(ChangeCameraSettings)).GetComponent<ChangeCameraSettings>();
	}

	[Fact]
	public void C14_CameraZonesTweenOffsetAndSizeSetALimitAndArmTheEdgeOverAPit()
	{
		Ground(new Vector3(-27, -1, 0), new Vector2(80, 1));
		PlayerBehaviour pb = Walker(Vector3.zero);
		CameraFollowPlayer follow = FollowCamera(pb.gameObject, 30);
		Camera cam = follow.GetComponent<Camera>();
		cam.orthographicSize = 3;
		GameObject background = Make("Background", Vector3.zero);
		// The background scale follows the size: going from 3 to 6 gives scale 2.
		Make("Canvases", Vector3.zero, typeof(CanvasesController)).GetComponent<CanvasesController>().canvases = new[] { background };
		// Entering the zone tweens offsetY to 2 and the size to 6, and sets an x limit of 5.
		ChangeCameraSettings zone = Trigger("Zone", new Vector3(3, 0, 0), new Vector2(0.5f, 4), typeof(ChangeCameraSettings)).GetComponent<ChangeCameraSettings>();
		zone.changeOffset = zone.changeSize = zone.changeBoundariesX = true;
		zone.yOffset = 2;
		zone.size = 6;
		zone.zoomSpeed = 3;
		zone.xAxis = 5;
		// A tall trigger over the pit at x 14, holding the camera reference.
		Trigger("Pit", new Vector3(14, -45, 0), new Vector2(2, 100), typeof(SetCameraFollow)).GetComponent<SetCameraFollow>().cam = cam;
		Run(1f);
		Input.SetAxis("Horizontal", 1);
		while (pb.transform.position.x < 3.5f) Simulation.Step();
		Input.SetAxis("Horizontal", 0);
		Run(0.3f);
		float stopped = cam.transform.position.x;
		Run(2f);
		Assert.Equal(2f, ChangeCameraSettings.offsetY);
		Assert.Equal(6f, cam.orthographicSize);
		Assert.Equal(2f, background.transform.localScale.x, 2);
		// Left of x 5 the camera stays and keeps the player in view.
		Input.SetAxis("Horizontal", -1);
		Run(3f);
		Assert.Equal(stopped, cam.transform.position.x);
		// At size 6 the view's half width is 6 × 1920 / 1080 ≈ 10.67, so the player is held at the
		// view's left edge.
		Assert.Equal(stopped - 6f * 1920 / 1080, pb.transform.position.x, 1);

		// A balloon sets a zone off as the player does.
		zone.transform.position = new Vector3(-20, 5, 0);
		zone.yOffset = 0.5f;
		// A tagged, gravity-free balloon moving through the relocated zone at 4 per second sets
		// offsetY to 0.5.
		Rigidbody2D balloon = Make("Balloon", new Vector3(-22, 5, 0), typeof(Rigidbody2D), typeof(BoxCollider2D)).GetComponent<Rigidbody2D>();
		balloon.tag = "Balloon";
		balloon.gravityScale = 0;
		balloon.velocity = new Vector2(4, 0);
		Run(3f);
		Assert.Equal(0.5f, ChangeCameraSettings.offsetY);

		// Over the pit the zone turns following off, so falling out of the camera's zone kills.
		Input.SetAxis("Horizontal", 1);
		while (pb.transform.position.x < 13.8f) Simulation.Step();
		Input.SetAxis("Horizontal", 0);
		// Walking to 13.8 over the pit at 14 turns following off, and falling out of the 30-wide
		// zone kills within 3 s.
		Run(3f);
		Assert.True(PlayerBehaviour.dead);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void C15_RoomsCrossFadeTheCubeFadesInAndTheSkipAreaCarriesThePlayer()
	{
		Ground(new Vector3(0, -1, 0), new Vector2(60, 1));
		// The door at x 2 crossfades Hall and Attic. The cube zone sits at the start, and the
		// robot at -2 and the skip area at -4 are met on the way back.
		RoomTransitioner room = Trigger("Door", new Vector3(2, 0, 0), new Vector2(0.2f, 2), typeof(AudioSource), typeof(RoomTransitioner)).GetComponent<RoomTransitioner>();
		room.TransitionSpeed = 5;
		room.roomTransitionInto = Make("Hall", Vector3.zero, typeof(SpriteRenderer));
		room.roomTransitionFrom = Make("Attic", Vector3.zero, typeof(SpriteRenderer));
		room.rainSong = room.GetComponent<AudioSource>();
		SpriteRenderer hall = room.roomTransitionInto.GetComponent<SpriteRenderer>(), attic = room.roomTransitionFrom.GetComponent<SpriteRenderer>();
		WhiteCubeFade cube = Trigger("CubeZone", Vector3.zero, new Vector2(1, 2), typeof(WhiteCubeFade)).GetComponent<WhiteCubeFade>();
		cube.fadeIn = true;
		cube.speed = 3;
		cube.ObjectToFade = Make("Cube", Vector3.zero, typeof(SpriteRenderer));
		pzl2_specialRobotCheckpoint robot = Trigger("Robot", new Vector3(-2, 0, 0), new Vector2(0.5f, 2), typeof(pzl2_specialRobotCheckpoint)).GetComponent<pzl2_specialRobotCheckpoint>();
		robot.robotTalk = Make("RobotTalk", Vector3.zero);
		robot.sc = Make("RobotLine", Vector3.zero);
		SkipArea skip = Trigger("Skip", new Vector3(-4, 0, 0), new Vector2(0.5f, 2), typeof(SkipArea)).GetComponent<SkipArea>();
		Image white = UI<Image>("White", Vector3.zero);
		white.color = new Color(1, 1, 1, 0);
		skip.canvasBlackFade = white.gameObject;
		skip.targetPosition = new Vector3(-10, 0, 0);
		PlayerBehaviour pb = Walker(Vector3.zero);
		Run(0.3f);
		Input.SetAxis("Horizontal", 1);
		// After walking right through the door, Hall has faded out and Attic in, the rain is below
		// 0.3 volume and the cube has faded in.
		Run(0.7f);
		Input.SetAxis("Horizontal", 0);
		Run(1.5f);
		Assert.True(hall.color.a < 0.05f && attic.color.a > 0.95f);
		Assert.True(room.rainSong.volume < 0.3f);
		Assert.True(cube.ObjectToFade.GetComponent<SpriteRenderer>().color.a > 0.95f);

		// Walking back to -3.6 passes the robot at -2, and its two talk objects stay inactive.
		Input.SetAxis("Horizontal", -1);
		while (pb.transform.position.x > -3.6f) Simulation.Step();
		Input.SetAxis("Horizontal", 0);
		Assert.False(robot.robotTalk.activeSelf || robot.sc.activeSelf);
		// The white overlay is full by 1.3 s with the rooms swapped back, and the player is at -10
		// by 1.6 s. The overlay is nearly clear by 3.0 s, and the skip area is destroyed by 3.2 s.
		Run(1.3f);
		Assert.True(white.color.a > 0.95f);
		Assert.True(hall.color.a > 0.95f && attic.color.a < 0.05f);
		Run(0.3f);
		Assert.Equal(-10f, pb.transform.position.x);
		Run(1.4f);
		Assert.True(white.color.a < 0.15f);
		Assert.False(skip == null);
		Run(0.2f);
		Assert.True(skip == null);
		Assert.Empty(Simulation.Errors);
	}
}
