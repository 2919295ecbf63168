using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// E. Puzzles, switches and machines, run through the game's own scripts.
public class PuzzlesTests : Host
{
	/// <summary>A lever: a trigger with SwitchActivator, its handle and its two sounds.</summary>
	static SwitchActivator Lever(Vector3 at)
	{
		GameObject go = Trigger("Lever", at, new Vector2(2, 2), typeof(SwitchActivator));
		SwitchActivator swa = go.GetComponent<SwitchActivator>();
		swa.handle = Child(go, "Handle", Vector3.zero).transform;
		swa.leverOn = Child(go, "LeverOn", Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
		swa.leverOff = Child(go, "LeverOff", Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
		return swa;
	}

	/// <summary>A player body that stays where the host puts it.</summary>
	static GameObject Standing(Vector3 at)
	{
		GameObject player = PlayerBody(at);
		player.GetComponent<Rigidbody2D>().isKinematic = true;
		return player;
	}

	/// <summary>Moves the player onto a lever and pulls it with E.</summary>
	static void Pull(GameObject player, Component lever)
	{
		player.transform.position = lever.transform.position;
		Run(0.1f);
		Tap(KeyCode.E);
	}

	[Fact]
	public void LeverTogglesWithEWithOneSoundAndEventEachAndAOneTimeLeverLocks()
	{
		SwitchActivator swa = Lever(Vector3.zero);
		Transform icon = Child(swa.gameObject, "E", Vector3.up, typeof(SpriteRenderer), typeof(PickableE)).transform;
		int on = 0, off = 0;
		swa.SwitchActivated += () => on++;
		swa.SwitchDisabled += () => off++;
		GameObject player = Standing(new Vector3(5, 0, 0));
		Run(0.5f);
		Assert.Equal(0f, icon.localScale.x, 2);

		Pull(player, swa);
		Run(3f);
		Assert.True(swa.activated);
		Assert.True(swa.leverOn.isPlaying);
		Assert.Equal(0.7f, swa.handle.localPosition.x, 1);
		Assert.Equal(1f, icon.localScale.x, 2);
		Tap(KeyCode.E);
		Run(3f);
		Assert.False(swa.activated);
		Assert.True(swa.leverOff.isPlaying);
		Assert.Equal(-0.7f, swa.handle.localPosition.x, 1);
		Assert.Equal(new[] { 1, 1 }, new[] { on, off });

		// A one-time lever locks after its first pull and hides its icon; E does nothing more.
		SwitchActivator once = Lever(new Vector3(10, 0, 0));
		once.oneTimeLever = true;
		icon = Child(once.gameObject, "E", Vector3.up, typeof(SpriteRenderer), typeof(PickableE)).transform;
		Pull(player, once);
		Run(1f);
		Tap(KeyCode.E);
		Run(1f);
		Assert.True(once.activated);
		Assert.False(once.canUseSwitch);
		Assert.Equal(0f, icon.localScale.x, 2);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void TogglerSpringsBackAfterASecondAndATimedLeverTurnsOffAtItsTime()
	{
		GameObject go = Trigger("Toggler", Vector3.zero, new Vector2(2, 2), typeof(SwitchToggler));
		SwitchToggler toggler = go.GetComponent<SwitchToggler>();
		toggler.handle = Child(go, "Handle", Vector3.zero).transform;
		toggler.leverOn = go.AddComponent<AudioSource>();
		toggler.leverOff = Child(go, "LeverOff", Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
		GameObject player = Standing(Vector3.zero);
		Pull(player, toggler);
		Run(0.9f);
		Assert.True(toggler.activated);
		Run(0.4f);
		Assert.False(toggler.activated);
		Assert.True(toggler.leverOff.isPlaying);

		SwitchActivator timed = Lever(new Vector3(10, 0, 0));
		SwitchOnTimer timer = timed.gameObject.AddComponent<SwitchOnTimer>();
		timer.finishTime = 2;
		timer.timerAudio = timed.gameObject.AddComponent<AudioSource>();
		Pull(player, timed);
		Run(1.8f);
		Assert.True(timed.activated);
		Assert.True(timer.timerAudio.isPlaying);
		Run(0.4f);
		Assert.False(timed.activated);
		Assert.False(timer.timerAudio.isPlaying);
		Assert.Empty(Simulation.Errors);
	}

	/// <summary>A floor button: a trigger with PushGroundButton, its sprite and its two clicks.</summary>
	static PushGroundButton Button(Vector3 at)
	{
		GameObject go = Trigger("Button", at, new Vector2(1, 0.5f), typeof(SpriteRenderer), typeof(AudioSource), typeof(PushGroundButton));
		PushGroundButton pgb = go.GetComponent<PushGroundButton>();
		pgb.activated = Sound("Click", 0.2f);
		pgb.deactivated = Sound("Unclick", 0.2f);
		return pgb;
	}

	/// <summary>A body that stays where the host puts it, with a tag.</summary>
	static GameObject Held(string tag, Vector3 at, bool trigger = false)
	{
		GameObject go = Make(tag, at, typeof(Rigidbody2D));
		go.tag = tag;
		go.GetComponent<Rigidbody2D>().isKinematic = true;
		go.AddComponent<BoxCollider2D>().isTrigger = trigger;
		return go;
	}

	[Fact]
	public void FloorButtonsOpenDoorsWhileABodyRestsOnThemAndTheDestroyerCarriesThePlayer()
	{
		PushGroundButton pgb = Button(Vector3.zero);
		ButtonDoor door = Make("Door", new Vector3(3, 0, 0), typeof(ButtonDoor)).GetComponent<ButtonDoor>();
		door.groundSwitch = pgb.gameObject;
		door.offset = new Vector3(0, 3, 0);
		door.upSpeed = door.downSpeed = 10;
		GameObject wall = Make("Wall", new Vector3(6, 0, 0), typeof(EdgeCollider2D), typeof(ACTIISecretRoomDoorway));
		wall.GetComponent<ACTIISecretRoomDoorway>().pressurePad = pgb;
		AudioSource click = pgb.GetComponent<AudioSource>();

		// Neither a trigger nor a Fluffball presses it.
		GameObject fluffball = Held("Fluffball", new Vector3(0, 5, 0));
		GameObject sensor = Held("Box", new Vector3(0, 5, 0), true);
		Run(0.2f);
		fluffball.transform.position = sensor.transform.position = Vector3.zero;
		Run(1f);
		Assert.False(pgb.pushed);
		Assert.False(click.isPlaying);

		GameObject box = Held("Box", new Vector3(0, 5, 0));
		Run(0.2f);
		box.transform.position = Vector3.zero;
		Run(2f);
		Assert.True(pgb.pushed);
		Assert.Equal(pgb.activated, click.clip);
		Assert.Equal(new Color(0, 1, 107 / 255f), pgb.GetComponent<SpriteRenderer>().color);
		Assert.Equal(3f, door.transform.position.y, 1);
		Assert.False(wall.GetComponent<EdgeCollider2D>().enabled);

		box.transform.position = new Vector3(0, 5, 0);
		Run(2f);
		Assert.False(pgb.pushed);
		Assert.Equal(pgb.deactivated, click.clip);
		Assert.Equal(Color.white, pgb.GetComponent<SpriteRenderer>().color);
		Assert.Equal(0f, door.transform.position.y, 1);
		Assert.True(wall.GetComponent<EdgeCollider2D>().enabled);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void LeverDoorFollowsItsLeverAndTheDestroyerCarriesThePlayerWithItsGrindOnlyWhileMoving()
	{
		// The level's CoroutineManager is there before the door, so ButtonDoorOnSwitch's Update
		// runs after the door's own end/start timer and has the last word on toEnd.
		Assert.NotNull(CoroutineManager.Core);
		SwitchActivator swa = Lever(Vector3.zero);
		GameObject go = Make("Destroyer", new Vector3(5, 0, 0), typeof(ButtonDoor), typeof(ButtonDoorOnSwitch));
		go.AddComponent<BoxCollider2D>().size = new Vector2(3, 1);
		ButtonDoor door = go.GetComponent<ButtonDoor>();
		door.noNeedForButton = true;
		door.offset = new Vector3(4, 0, 0);
		door.upSpeed = door.downSpeed = 50;
		go.GetComponent<ButtonDoorOnSwitch>().swa = swa;
		DestroyerPlatformingSound grind = Make("Grind", Vector3.zero, typeof(AudioSource), typeof(DestroyerPlatformingSound)).GetComponent<DestroyerPlatformingSound>();
		grind.buttonDoor = go;
		AudioSource sound = grind.GetComponent<AudioSource>();
		GameObject rider = PlayerBody(new Vector3(5, 1.5f, 0));
		GameObject player = Standing(new Vector3(0, 5, 0));
		Run(1f);
		Assert.False(sound.isPlaying);

		Pull(player, swa);
		Run(0.5f);
		Assert.True(sound.isPlaying);
		Assert.Equal(go.transform, rider.transform.parent);
		Run(4f);
		Assert.Equal(9f, go.transform.position.x, 1);
		Assert.Equal(9f, rider.transform.position.x, 1);
		Assert.False(sound.isPlaying);

		Tap(KeyCode.E);
		Run(4f);
		Assert.Equal(5f, go.transform.position.x, 1);
		Assert.Empty(Simulation.Errors);
	}

	/// <summary>A platform that PlatformTweener moves by offset and back, one second a leg.</summary>
	static PlatformTweener Tweened(Vector3 at, Vector3 offset)
	{
		PlatformTweener pt = Make("Platform", at, typeof(PlatformTweener)).GetComponent<PlatformTweener>();
		pt.offset = offset;
		pt.timeOne = pt.timeTwo = 1;
		pt.koristiEasing = true;
		pt.easeType = iTween.EaseType.linear;
		return pt;
	}

	[Fact]
	public void LeverShuttlesAPlatformAndTurnsACogThatStopWhenOffAndGoOnWhenOnAgain()
	{
		SwitchActivator swa = Lever(Vector3.zero);
		PlatformTweener pt = Tweened(new Vector3(5, 0, 0), new Vector3(0, 2, 0));
		int gone = 0;
		pt.GoneDown += () => gone++;
		pt.GoneUp += () => gone += 10;
		ConstantlyRotate cog = Make("Cog", Vector3.zero, typeof(ConstantlyRotate)).GetComponent<ConstantlyRotate>();
		ConstantlyRotate gear = Make("Gear", Vector3.zero, typeof(ConstantlyRotate)).GetComponent<ConstantlyRotate>();
		cog.speed = gear.speed = 90;
		gear.enabled = false;
		ActivateOnSwitch aos = Make("Activator", Vector3.zero, typeof(ActivateOnSwitch)).GetComponent<ActivateOnSwitch>();
		aos.platformTween = pt;
		aos.rotate = cog;
		aos.rotateArray = new[] { gear };
		aos.swa = swa;
		GameObject player = Standing(new Vector3(0, 5, 0));
		Run(1f);
		Assert.Equal(0f, pt.transform.position.y);
		Assert.Equal(0f, cog.transform.eulerAngles.z);

		// Up in its time (the tween's oncomplete starts the way down), then halfway down.
		Pull(player, swa);
		float top = 0;
		for (int i = 0; i < 90; i++) { Simulation.Step(); top = Math.Max(top, pt.transform.position.y); }
		Assert.Equal(2f, top, 2);
		Assert.Equal(1f, pt.transform.position.y, 1);
		Assert.Equal(1, gone);
		Assert.NotEqual(0f, cog.transform.eulerAngles.z);

		Tap(KeyCode.E);
		float y = pt.transform.position.y, cogAngle = cog.transform.eulerAngles.z, gearAngle = gear.transform.eulerAngles.z;
		Run(1f);
		Assert.Equal(y, pt.transform.position.y);
		Assert.Equal(cogAngle, cog.transform.eulerAngles.z);
		Assert.NotEqual(gearAngle, gear.transform.eulerAngles.z);

		Tap(KeyCode.E);
		Run(1f);
		Assert.Equal(11, gone);
		Assert.Equal(1f, pt.transform.position.y, 1);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void EnteringAZoneStartsItsPlatformsRotatorsAndSound()
	{
		PlatformTweener pt = Tweened(new Vector3(5, 0, 0), new Vector3(2, 0, 0));
		ConstantlyRotate cog = Make("Cog", Vector3.zero, typeof(ConstantlyRotate)).GetComponent<ConstantlyRotate>();
		cog.speed = 90;
		cog.enabled = false;
		ActivateOnTrigger zone = Trigger("Zone", Vector3.zero, new Vector2(2, 2), typeof(AudioSource), typeof(SetAudioVolumeFromOptions), typeof(ActivateOnTrigger)).GetComponent<ActivateOnTrigger>();
		zone.pt = pt;
		zone.cr = new[] { cog };
		zone.audio = zone.GetComponent<AudioSource>();
		GameObject player = Standing(new Vector3(0, 5, 0));
		Run(1f);
		Assert.Equal(5f, pt.transform.position.x);
		Assert.False(zone.audio.isPlaying);

		player.transform.position = Vector3.zero;
		Run(0.6f);
		Assert.True(cog.enabled);
		Assert.InRange(pt.transform.position.x, 5.8f, 6.5f);
		Assert.True(zone.audio.isPlaying);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void SwitchDoorRisesWithItsSoundAndTheDroppedObjectGoes()
	{
		SwitchActivator swa = Lever(Vector3.zero);
		GameObject door = Make("Door", new Vector3(5, 0, 0));
		DoorAndLanterns dal = Make("DoorAndLanterns", Vector3.zero, typeof(AudioSource), typeof(DoorAndLanterns)).GetComponent<DoorAndLanterns>();
		dal.door = door;
		dal.switchMechanic = swa.gameObject;
		dal.GetComponent<AudioSource>().clip = Sound("Door", 4f);
		GameObject dropped = Make("Dropped", Vector3.zero, typeof(DropOnSwitch));
		dropped.GetComponent<DropOnSwitch>().lever = swa;
		GameObject player = Standing(new Vector3(0, 5, 0));
		Run(0.5f);
		Pull(player, swa);
		Run(1f);
		Assert.False(dropped.activeSelf);
		Assert.True(dal.GetComponent<AudioSource>().isPlaying);
		Assert.InRange(door.transform.position.y, 0.5f, 1.2f);
		Run(2.5f);
		Assert.Equal(1.2f, door.transform.position.y, 3);
		Assert.True(dal != null);
		Run(1f);
		Assert.True(dal == null);
		Assert.Empty(Simulation.Errors);
	}

	static JapaneseGate Gate(Vector3 at, SwitchActivator swa, bool invert)
	{
		JapaneseGate gate = Make("Gate", at, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(JapaneseGate)).GetComponent<JapaneseGate>();
		gate.swa = swa;
		gate.speed = 5;
		gate.invertUsage = invert;
		return gate;
	}

	static MoveOnSwitch Wall(SwitchActivator trueLever, SwitchActivator fakeLever)
	{
		MoveOnSwitch wall = Make("Wall", new Vector3(15, 0, 0), typeof(MoveOnSwitch)).GetComponent<MoveOnSwitch>();
		wall.trueSwitch = trueLever.gameObject;
		wall.fakeSwitch = fakeLever.gameObject;
		wall.trueOffset = new Vector3(0, 3, 0);
		wall.fakeOffset = new Vector3(0, -3, 0);
		wall.moveTime = 1;
		return wall;
	}

	[Fact]
	public void GatesClearOrCloseAndTheWallGoesToTheTrueOrFakeOffsetAndStartsAtTheTrueOneWhenSaved()
	{
		SwitchActivator gateLever = Lever(Vector3.zero), trueLever = Lever(new Vector3(10, 0, 0)), fakeLever = Lever(new Vector3(20, 0, 0));
		JapaneseGate gate = Gate(new Vector3(3, 0, 0), gateLever, false), inverted = Gate(new Vector3(4, 0, 0), gateLever, true);
		MoveOnSwitch wall = Wall(trueLever, fakeLever);
		GameObject player = Standing(new Vector3(0, 5, 0));
		Run(1f);
		Assert.True(gate.GetComponent<BoxCollider2D>().enabled);
		Assert.False(inverted.GetComponent<BoxCollider2D>().enabled);
		Pull(player, gateLever);
		Run(2f);
		Assert.False(gate.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(0f, gate.GetComponent<SpriteRenderer>().color.a, 2);
		Assert.True(inverted.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(1f, inverted.GetComponent<SpriteRenderer>().color.a, 2);

		Pull(player, fakeLever);
		Run(1.5f);
		Assert.Equal(-3f, wall.transform.position.y, 2);
		Pull(player, trueLever);
		Run(1.5f);
		Assert.Equal(3f, wall.transform.position.y, 2);

		// The special checkpoint snaps an idle platform to its end and locks the lever.
		PlatformTweener pt = Tweened(new Vector3(30, 0, 0), new Vector3(0, 4, 0));
		Otherworld3_specialCheckpoint1 cp = Trigger("Checkpoint", new Vector3(40, 0, 0), new Vector2(2, 2), typeof(Otherworld3_specialCheckpoint1)).GetComponent<Otherworld3_specialCheckpoint1>();
		cp.pt = pt;
		cp.swa = trueLever;
		Run(0.5f);
		player.transform.position = cp.transform.position;
		Run(0.5f);
		Assert.Equal(4f, pt.transform.position.y);
		Assert.False(trueLever.canUseSwitch);

		PlayerPrefs.SetFloat("PomeriMovingWall", 1);
		wall = Wall(Lever(new Vector3(50, 0, 0)), Lever(new Vector3(60, 0, 0)));
		Run(0.5f);
		Assert.Equal(3f, wall.transform.position.y);
		Assert.Empty(Simulation.Errors);
	}

	/// <summary>The colour puzzle: balls 1-6, red, blue and yellow buttons, the three checkers,
	/// the lights and the door. Returns the buttons; the lights and door come back through out.</summary>
	static PushGroundButton[] ColourPuzzle(out ColorPuzzleCompleted lights, out Transform door, out SpriteRenderer firstBall)
	{
		GameObject listener = Make("Balls", Vector3.zero, typeof(ColorBallsListener));
		ColorBallBehaviour[] balls = new ColorBallBehaviour[7];
		for (int i = 1; i <= 6; i++)
		{
			balls[i] = Child(listener, "Ball" + i, new Vector3(i, 5, 0), typeof(SpriteRenderer), typeof(ColorBallBehaviour)).GetComponent<ColorBallBehaviour>();
			balls[i].index = i;
		}
		for (int i = 0; i < 3; i++)
		{
			ColorPuzzleChecker checker = Child(listener, "Checker", Vector3.zero, typeof(ColorPuzzleChecker)).GetComponent<ColorPuzzleChecker>();
			checker.purple = i == 0; checker.green = i == 1; checker.orange = i == 2;
			checker.colorBallOne = balls[2 * i + 1];
			checker.colorBallTwo = balls[2 * i + 2];
		}
		lights = Make("Lights", Vector3.zero, typeof(ColorPuzzleCompleted)).GetComponent<ColorPuzzleCompleted>();
		Child(lights.gameObject, "Light", Vector3.zero, typeof(SpriteRenderer));
		door = Make("Door", new Vector3(20, 0, 0), typeof(ColorPuzzleDoor)).transform;
		door.GetComponent<ColorPuzzleDoor>().cpc = lights;
		door.GetComponent<ColorPuzzleDoor>().yOffset = 2;
		firstBall = balls[1].GetComponent<SpriteRenderer>();
		Color[] colours = { new Color(1, 0, 0), new Color(0, 0, 1), new Color(1, 1, 0) };
		PushGroundButton[] buttons = new PushGroundButton[3];
		for (int i = 0; i < 3; i++)
		{
			buttons[i] = Button(new Vector3(-10 - 3 * i, 0, 0));
			buttons[i].overrideColor = colours[i];
			buttons[i].gameObject.AddComponent<ColorButtonSwitch>();
		}
		return buttons;
	}

	/// <summary>Steps on the buttons in the order given (0 red, 1 blue, 2 yellow), then waits.</summary>
	static void StepOn(GameObject player, PushGroundButton[] buttons, params int[] order)
	{
		foreach (int b in order)
		{
			player.transform.position = buttons[b].transform.position;
			Run(0.1f);
			player.transform.position = new Vector3(0, -10, 0);
			Run(0.1f);
		}
		Run(2f);
	}

	[Fact]
	public void ColourPuzzlePaintsABallAStepAndOpensOnTheRightMixesOnlyAlsoAfterAReload()
	{
		ColorPuzzleCompleted lights;
		Transform door;
		SpriteRenderer ball;
		PushGroundButton[] buttons = ColourPuzzle(out lights, out door, out ball);
		GameObject player = Standing(new Vector3(0, -10, 0));
		Run(0.5f);
		StepOn(player, buttons, 0, 1, 0);
		Assert.Equal(Color.red, ball.color);
		Assert.Equal(3, ColorBallsListener.times);

		// Wrong mixes: the balls are wiped and the count starts again.
		StepOn(player, buttons, 0, 0, 1, 1, 2, 2);
		Assert.Equal(Color.white, ball.color);
		Assert.Equal(0, ColorBallsListener.times);
		Assert.False(lights.completedPuzzle);

		StepOn(player, buttons, 0, 1, 1, 2, 0, 2);
		Assert.True(lights.completedPuzzle);
		Assert.Equal(Color.green, lights.GetComponentInChildren<SpriteRenderer>().color);
		Assert.InRange(door.position.y, 1.5f, 2f);

		// After a reload, a wrong answer is still wrong and the right one still opens.
		SceneManager.LoadScene(4);
		Simulation.Step();
		buttons = ColourPuzzle(out lights, out door, out ball);
		player = Standing(new Vector3(0, -10, 0));
		Run(0.5f);
		StepOn(player, buttons, 0, 0, 1, 1, 2, 2);
		Assert.False(lights.completedPuzzle);
		StepOn(player, buttons, 1, 0, 2, 1, 2, 0);
		Assert.True(lights.completedPuzzle);
		SceneManager.LoadScene(4);
		Simulation.Step();
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void ComboOpensOnTheRightLettersAndAWrongLetterClearsIt()
	{
		ComboPuzzleController combo = Make("Combo", Vector3.zero, typeof(AudioSource), typeof(ComboPuzzleController)).GetComponent<ComboPuzzleController>();
		combo.desiredCombo = "ABC";
		combo.lamp = Make("Lamp", Vector3.zero, typeof(SpriteRenderer));
		combo.door = Make("Door", new Vector3(20, 0, 0));
		GameObject box = Held("Box", new Vector3(30, 0, 0));
		box.AddComponent<SpriteRenderer>();
		combo.boxDestroy = box.AddComponent<PickableObject>().gameObject;
		ComboPuzzleSwitches[] switches = new ComboPuzzleSwitches[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject go = Trigger("Switch", new Vector3(3 * i - 10, 0, 0), new Vector2(1, 1), typeof(SpriteRenderer), typeof(AudioSource), typeof(ComboPuzzleSwitches));
			go.transform.parent = combo.transform;
			go.GetComponent<SpriteRenderer>().color = Color.green;
			switches[i] = go.GetComponent<ComboPuzzleSwitches>();
			switches[i].comboAdd = "ABC"[i];
			switches[i].puzzleController = combo.gameObject;
			switches[i].activate = Sound("On", 0.5f);
		}
		GameObject player = Standing(new Vector3(0, -10, 0));
		Run(0.5f);
		Action<int> step = i => { player.transform.position = switches[i].transform.position; Run(0.2f); player.transform.position = new Vector3(0, -10, 0); Run(0.2f); };
		step(0);
		step(2);
		Assert.Equal(new Color(1, 0, 0), combo.lamp.GetComponent<SpriteRenderer>().color);
		Assert.Equal("", ComboPuzzleController.comboString);
		Assert.False(switches[0].lerpColor);

		step(0); step(1);
		Assert.True(switches[1].lerpColor);
		Assert.Equal(switches[1].activate, switches[1].GetComponent<AudioSource>().clip);
		step(2);
		Run(3f);
		Assert.Equal(Color.green, combo.lamp.GetComponent<SpriteRenderer>().color);
		Assert.True(combo.GetComponent<AudioSource>().isPlaying);
		Assert.InRange(combo.door.transform.position.y, 0.9f, 1f);
		Assert.True(box == null);
		Assert.Null(GameObject.Find("Box(Clone)"));
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void SequencedLasersFireInTurnEveryHalfSecondEachLitForItsDuration()
	{
		LaserController[] lasers = new LaserController[3];
		Transform[] beams = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject laser = Make("Laser", new Vector3(i, 0, 0));
			GameObject body = Child(laser, "Body", Vector3.zero, typeof(SpriteRenderer));
			beams[i] = Child(body, "Beam", Vector3.zero, typeof(SpriteRenderer)).transform;
			Child(body, "Ball", Vector3.zero, typeof(SpriteRenderer));
			lasers[i] = laser.AddComponent<LaserController>();
			lasers[i].duration = 1;
		}
		SequenceLasers sequence = Make("Sequence", Vector3.zero, typeof(SequenceLasers)).GetComponent<SequenceLasers>();
		sequence.lasers = lasers;
		sequence.delayBetween = 0.5f;
		string lit = "";
		for (int t = 0; t < 4; t++)
		{
			Run(t == 0 ? 0.75f : 0.5f);
			foreach (Transform beam in beams) lit += beam.localScale.x > 0.9f ? "1" : "0";
			lit += " ";
		}
		Assert.Equal("100 110 011 101 ", lit);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void ABlockedBeamLightsTheReceiverThatOpensTheLaserDoorUntilTheBlockerLeaves()
	{
		GameObject beam = Trigger("Beam", Vector3.zero, new Vector2(4, 0.2f), typeof(SpriteRenderer), typeof(ChangeLaserBeam));
		SpriteRenderer final = Make("FinalBeam", new Vector3(0, 3, 0), typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		final.enabled = false;
		beam.GetComponent<ChangeLaserBeam>().changeLaser = final;
		FinalLaserLit receiver = Make("Receiver", new Vector3(5, 3, 0), typeof(SpriteRenderer), typeof(FinalLaserLit)).GetComponent<FinalLaserLit>();
		receiver.finalLaser = final;
		LazerDoor door = Make("Door", new Vector3(10, 0, 0), typeof(LazerDoor)).GetComponent<LazerDoor>();
		door.fll = receiver;
		door.yOffset = 2;
		GameObject blocker = Held("LaserBlocker", new Vector3(0, 5, 0));
		Run(0.5f);
		blocker.transform.position = Vector3.zero;
		Run(0.25f);
		Assert.True(beam.GetComponent<SpriteRenderer>().enabled);
		Run(0.1f);
		Assert.False(beam.GetComponent<SpriteRenderer>().enabled);
		Assert.True(final.enabled);
		Run(3f);
		Assert.InRange(receiver.GetComponent<SpriteRenderer>().color.r, 0f, 0.01f);
		Assert.Equal(2f, door.transform.position.y, 1);

		blocker.transform.position = new Vector3(0, 5, 0);
		Run(3f);
		Assert.True(beam.GetComponent<SpriteRenderer>().enabled);
		Assert.False(final.enabled);
		Assert.Equal(0f, door.transform.position.y, 1);
		Assert.Empty(Simulation.Errors);
	}

	/// <summary>WoodenElevatorUpdated (offset (0,5), 2 s) on a trigger, with its motor sound, a
	/// cog and its lever as children.</summary>
	static WoodenElevatorUpdated Elevator(Vector3 at, params Type[] more)
	{
		GameObject go = Trigger("Elevator", at, new Vector2(4, 2), typeof(AudioSource), typeof(SetAudioVolumeFromOptions), typeof(WoodenElevatorUpdated));
		Lever(at).transform.parent = go.transform;
		Child(go, "Cog", Vector3.zero, typeof(ConstantlyRotate));
		WoodenElevatorUpdated weu = go.GetComponent<WoodenElevatorUpdated>();
		weu.offset = new Vector3(0, 5, 0);
		weu.timeTakenDuringLerp = 2;
		foreach (Type t in more) go.AddComponent(t);
		return weu;
	}

	[Fact]
	public void UnpoweredElevatorLeverFlashesTheGeneratorAndResetsAndAPoweredOneRuns()
	{
		PushGroundButton pgb = Button(new Vector3(-10, 0, 0));
		ElectricGeneratorController egc = Make("Generator", new Vector3(-20, 0, 0), typeof(SpriteRenderer), typeof(AudioSource), typeof(ElectricGeneratorController)).GetComponent<ElectricGeneratorController>();
		egc.pgb = pgb;
		LineRenderer lightning = Child(egc.gameObject, "Lightning", Vector3.zero, typeof(LineRenderer), typeof(ProceduralLightning)).GetComponent<LineRenderer>();
		WoodenElevatorUpdated weu = Elevator(Vector3.zero, typeof(NeedForElectricPower));
		NeedForElectricPower power = weu.GetComponent<NeedForElectricPower>();
		power.egc = egc;
		power.elevator = true;
		GameObject player = Standing(new Vector3(0, -10, 0));
		Run(0.5f);
		Pull(player, weu);
		Run(0.15f);
		Assert.True(egc.tryPower);
		Assert.True(lightning.enabled);
		Assert.True(egc.GetComponent<SpriteRenderer>().color.b < 0.95f);
		Run(0.3f);
		Assert.False(egc.tryPower);
		Assert.False(lightning.enabled);
		Assert.True(weu.swa.activated);
		Run(0.3f);
		Assert.False(weu.swa.activated);
		Assert.Equal(0f, weu.transform.position.y);

		GameObject box = Held("Box", pgb.transform.position);
		Run(3f);
		Assert.True(lightning.enabled);
		Assert.True(egc.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0.5f, egc.GetComponent<SpriteRenderer>().color.r, 1);
		Tap(KeyCode.E);
		Run(2.5f);
		Assert.Equal(5f, weu.transform.position.y, 2);
		Assert.Equal(5f, player.transform.position.y, 2);
		Assert.Empty(Simulation.Errors);
	}

	/// <summary>A wind turbine 6 wide, with its propeller, leaves, wind and kill zone.</summary>
	static WindTurbine Turbine(Vector3 at, SwitchActivator lever)
	{
		GameObject go = Trigger("Turbine", at, Vector2.one, typeof(AudioSource), typeof(SetAudioVolumeFromOptions), typeof(WindTurbine));
		go.transform.localScale = new Vector3(6, 2, 1);
		string[] tags = { "TurbinePropeller", "TurbineLeaves", "TurbineWind", "Untagged" };
		Type[] parts = { typeof(Rotate3D), typeof(ParticleSystem), typeof(ParticleSystem), typeof(DeathTouch) };
		for (int i = 0; i < 4; i++) Child(go, tags[i], Vector3.zero, parts[i]).tag = tags[i];
		go.GetComponentInChildren<Rotate3D>().speed = 100;
		go.GetComponent<WindTurbine>().lever = lever == null ? null : lever.gameObject;
		return go.GetComponent<WindTurbine>();
	}

	[Fact]
	public void TurbineBlowsThePlayerWhileItsLeverIsOnAndShutsDownWhenOff()
	{
		SwitchActivator lever = Lever(new Vector3(-10, 0, 0));
		WindTurbine turbine = Turbine(Vector3.zero, lever);
		Ground(new Vector3(0, -1.5f, 0), new Vector2(30, 1));
		GameObject puller = Standing(new Vector3(-10, 5, 0));
		GameObject player = Player(new Vector3(-2, 0, 0));
		Run(3f);
		Assert.False(turbine.enabled);
		Assert.False(turbine.transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(-2f, player.transform.position.x, 1);
		Pull(puller, lever);
		Run(1f);
		Assert.True(WindTurbine.insideTurbine);
		Assert.True(player.transform.position.x > -1.98f && player.GetComponent<Rigidbody2D>().velocity.x > 0);
		player.transform.position = new Vector3(6, 0, 0);
		Run(0.2f);
		Assert.False(WindTurbine.insideTurbine);

		Tap(KeyCode.E);
		GameObject leaves = turbine.transform.GetChild(1).gameObject;
		Assert.Equal(0f, turbine.GetComponentInChildren<Rotate3D>().speed);
		Assert.False(turbine.transform.GetChild(2).gameObject.activeSelf);
		Assert.False(turbine.transform.GetChild(3).gameObject.activeSelf);
		Run(2f);
		Assert.True(leaves.activeSelf);
		Run(1f);
		Assert.False(leaves.activeSelf);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void TimedTurbineFlipsEverySecondAndLiftsItsPlatformWhileOn()
	{
		WindTurbine turbine = Turbine(Vector3.zero, null);
		TurbinesOnOff onOff = turbine.gameObject.AddComponent<TurbinesOnOff>();
		onOff.turnOnDelay = onOff.turnOffDelay = 1;
		LiftablePlatform lift = Make("Lift", new Vector3(0, 2, 0), typeof(Rigidbody2D), typeof(LiftablePlatform)).GetComponent<LiftablePlatform>();
		lift.propeller = turbine.gameObject;
		lift.offset = 3;
		lift.speed = 4;
		Run(0.95f);
		Assert.True(turbine.enabled);
		Assert.Equal(5f, lift.transform.position.y, 1);
		Run(0.5f);
		Assert.False(turbine.enabled);
		Assert.True(lift.transform.position.y < 4.9f);
		Run(1f);
		Assert.True(turbine.enabled);
		Assert.Empty(Simulation.Errors);
	}

	static WoodenElevator OldElevator(string name, Vector3 at)
	{
		GameObject go = Make(name, at, typeof(AudioSource), typeof(SetAudioVolumeFromOptions), typeof(WoodenElevator));
		Lever(at).transform.parent = go.transform;
		Child(go, "Cog", Vector3.zero, typeof(ConstantlyRotate));
		go.GetComponent<WoodenElevator>().offset = new Vector3(0, 5, 0);
		go.GetComponent<WoodenElevator>().upSpeed = go.GetComponent<WoodenElevator>().downSpeed = 20;
		return go.GetComponent<WoodenElevator>();
	}

	[Fact]
	public void WoodenElevatorsRiseOnTheirLeverAndTheUpdatedOneIsSentHomeSmoothlyAndPushedOnce()
	{
		WoodenElevator old = OldElevator("WoodenElevator", new Vector3(-20, 0, 0));
		WoodenElevatorUpdated weu = Elevator(Vector3.zero);
		ResetWoodenElevator reset = Trigger("Reset", new Vector3(10, 0, 0), new Vector2(2, 2), typeof(ResetWoodenElevator)).GetComponent<ResetWoodenElevator>();
		reset.weu = weu;
		GameObject pzl2 = Trigger("AfterFakeSwitch", new Vector3(20, 0, 0), new Vector2(2, 2), typeof(pzl2_afterFakeSwitch));
		pzl2.GetComponent<pzl2_afterFakeSwitch>().woodenElevetaor = weu.gameObject;
		GameObject player = Standing(new Vector3(0, -10, 0));
		Run(0.5f);
		Pull(player, old);
		Run(2f);
		Assert.Equal(5f, old.transform.position.y, 1);
		Assert.True(old.GetComponentInChildren<ConstantlyRotate>().enabled);
		Pull(player, old.swa);
		Run(2f);
		Assert.Equal(0f, old.transform.position.y, 1);
		Assert.False(old.GetComponentInChildren<ConstantlyRotate>().enabled);

		Pull(player, weu);
		Run(0.2f);
		Assert.InRange(weu.transform.position.y, 1f, 4f);
		Run(1.9f);
		Assert.Equal(5f, weu.transform.position.y, 3);
		Assert.Equal(5f, player.transform.position.y, 3);

		// Reset turns the lever off and brings it home over its time, not in one step.
		player.transform.position = reset.transform.position;
		Run(0.2f);
		Assert.False(weu.swa.activated);
		Assert.InRange(weu.transform.position.y, 1f, 4f);
		Run(2f);
		Assert.Equal(0f, weu.transform.position.y, 3);

		player.transform.position = pzl2.transform.position;
		Run(0.2f);
		Assert.Equal(1f, PlayerPrefs.GetFloat("PomeriMovingWall"));
		Assert.Equal(5f, weu.transform.position.y, 3);
		Assert.False(weu.enabled);

		// The trick elevator starts raised, its lever on, once the wall has been moved.
		WoodenElevator trick = OldElevator("WoodenElevatorTrickSwitch", new Vector3(-40, 0, 0));
		Run(0.2f);
		Assert.Equal(5f, trick.transform.position.y, 1);
		Assert.True(trick.swa.activated);
		Assert.Empty(Simulation.Errors);
	}
}
