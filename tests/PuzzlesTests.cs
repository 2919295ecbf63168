/*
 * Builds small puzzle, switch and machine rigs in code and checks how the game's components behave
 * as simulated time runs, keys are tapped and bodies are moved. The static helpers assemble the
 * common rigs: togglers, floor buttons, tweened platforms, gates, walls, elevators, turbines and
 * the colour puzzle. Each test wires its rig to the component under test through public fields,
 * then asserts on positions, flags, colours and audio. Bodies made by Held are kinematic, so tests
 * stage presses and zone entries by setting their positions. Every test ends by asserting that
 * Simulation.Errors is empty, so any error recorded during the run fails it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// E. Puzzles, switches and machines.
public class PuzzlesTests : Host
{
	/// <summary>
	/// Shorthand for a point on the z = 0 plane; y defaults to 0, so V(5) is (5, 0, 0).
	/// </summary>
	static Vector3 V(float x, float y = 0) { return new Vector3(x, y, 0); }

	// An object with the given components, then T (returned).
	static T Add<T>(string name, Vector3 at, params Type[] before) where T : Component
	{
		// T is added last, so the other component types already exist on the object when Unity
		// runs T's Awake inside AddComponent.
		return Make(name, at, before).AddComponent<T>();
	}

	// A 2x2 trigger with the given components, then T (returned).
	static T Zone<T>(string name, Vector3 at, params Type[] before) where T : Component
	{
		// The zone is always 2 by 2; tests make a body overlap it by moving a Held body to the
		// zone's position.
		return Trigger(name, at, new Vector2(2, 2), before).AddComponent<T>();
	}

	// A tagged body with a box, that stays where the host puts it.
	static GameObject Held(string tag, Vector3 at, bool trigger = false)
	{
		GameObject go = Make(tag, at, typeof(Rigidbody2D));
		// The tag is set separately from the name; the components under test tell bodies apart by
		// tag, such as Player, Box, Fluffball and LaserBlocker.
		go.tag = tag;
		// Kinematic, so gravity and forces leave it where the test places it; moving it means
		// assigning transform.position.
		go.GetComponent<Rigidbody2D>().isKinematic = true;
		// Passing trigger = true makes a non-solid sensor; the floor-button test uses one to check
		// that a trigger collider does not press the pad.
		go.AddComponent<BoxCollider2D>().isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// The handle is a child at the toggler's origin, and the on and off sounds are two separate
	/// AudioSources, so a test can tell which one is playing.
	/// </summary>
	static SwitchToggler Toggler(Vector3 at)
	{
		SwitchToggler toggler = Zone<SwitchToggler>("Toggler", at);
		toggler.handle = Child(toggler.gameObject, "Handle", Vector3.zero).transform;
		toggler.leverOn = Add<AudioSource>("LeverOn", at);
		toggler.leverOff = Add<AudioSource>("LeverOff", at);
		return toggler;
	}

	[Fact]
	public void LeverTogglesOnEAndOneTimeLeverLocks()
	{
		SwitchActivator swa = Lever(Vector3.zero);
		Transform icon = Child(swa.gameObject, "E", Vector3.up, typeof(SpriteRenderer), typeof(PickableE)).transform;
		// Each event bumps its own counter; after one pull and one E tap the expected pair is {1,
		// 1}, one raise of each.
		int on = 0, off = 0;
		swa.SwitchActivated += () => on++;
		swa.SwitchDisabled += () => off++;
		GameObject player = Held("Player", V(5));
		// With the player 5 units away, the lever's E icon is expected to stay at scale 0.
		Run(0.5f);
		Assert.Equal(0f, icon.localScale.x, 2);

		Pull(player, swa);
		Run(3f);
		// Once on, the handle is expected to sit at x +0.7 and the icon at full size, because the
		// player is now close.
		Assert.True(swa.activated && swa.leverOn.isPlaying);
		Assert.Equal(0.7f, swa.handle.localPosition.x, 1);
		Assert.Equal(1f, icon.localScale.x, 2);
		// A second E near the lever turns it off: the handle goes to -0.7 and the off sound plays.
		Tap(KeyCode.E);
		Run(3f);
		Assert.False(swa.activated);
		Assert.True(swa.leverOff.isPlaying);
		Assert.Equal(-0.7f, swa.handle.localPosition.x, 1);
		Assert.Equal(new[] { 1, 1 }, new[] { on, off });

		// A one-time lever locks after one pull and hides its icon.
		SwitchActivator once = Lever(V(10));
		// Set before the pull, so the lock already applies to this lever's first use.
		once.oneTimeLever = true;
		icon = Child(once.gameObject, "E", Vector3.up, typeof(SpriteRenderer), typeof(PickableE)).transform;
		Pull(player, once);
		Run(1f);
		// On a normal lever this E would switch it off; the one-time lever stays on, canUseSwitch
		// goes false and the icon shrinks back to 0.
		Tap(KeyCode.E);
		Run(1f);
		Assert.True(once.activated);
		Assert.False(once.canUseSwitch);
		Assert.Equal(0f, icon.localScale.x, 2);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void TogglerSpringsBackAndTimedLeverTurnsOff()
	{
		SwitchToggler toggler = Toggler(Vector3.zero);
		GameObject player = Held("Player", Vector3.zero);
		// The toggler springs back: it is expected to be on at 0.9 s and off again by 1.3 s, with
		// the off sound playing.
		Pull(player, toggler);
		Run(0.9f);
		Assert.True(toggler.activated);
		Run(0.4f);
		Assert.False(toggler.activated);
		Assert.True(toggler.leverOff.isPlaying);

		SwitchActivator timed = Lever(V(10));
		SwitchOnTimer timer = timed.gameObject.AddComponent<SwitchOnTimer>();
		// finishTime = 2: the lever and its timer audio are expected to still be on at 1.8 s and
		// both off by 2.2 s.
		timer.finishTime = 2;
		timer.timerAudio = timed.gameObject.AddComponent<AudioSource>();
		Pull(player, timed);
		Run(1.8f);
		Assert.True(timed.activated && timer.timerAudio.isPlaying);
		Run(0.4f);
		Assert.False(timed.activated || timer.timerAudio.isPlaying);
		Assert.Empty(Simulation.Errors);
	}

	// A floor button with its sprite and its clicks.
	static PushGroundButton Button(Vector3 at)
	{
		// A 1 by 0.5 trigger pad; the SpriteRenderer shows the pressed tint and the AudioSource
		// plays the press and release clicks.
		PushGroundButton pgb = Trigger("Button", at, new Vector2(1, 0.5f), typeof(SpriteRenderer), typeof(AudioSource)).AddComponent<PushGroundButton>();
		// These are the two clips; after each press or release the test checks which clip is
		// loaded on the pad's AudioSource.
		pgb.activated = Sound("Click", 0.2f);
		pgb.deactivated = Sound("Unclick", 0.2f);
		return pgb;
	}

	[Fact]
	public void FloorButtonOpensDoorAndWallWhileABodyRestsOnIt()
	{
		PushGroundButton pgb = Button(Vector3.zero);
		ButtonDoor door = Add<ButtonDoor>("Door", V(3));
		door.groundSwitch = pgb.gameObject;
		// The door travels by (0, 3) at speed 10 each way, so it reaches y 3 well within the 2 s
		// the test waits.
		door.offset = V(0, 3);
		door.upSpeed = door.downSpeed = 10;
		// The edge collider of this wall is switched by the pad: the test expects it disabled
		// while the pad is pushed and enabled again after release.
		EdgeCollider2D wall = Add<ACTIISecretRoomDoorway>("Wall", V(6), typeof(EdgeCollider2D)).GetComponent<EdgeCollider2D>();
		wall.GetComponent<ACTIISecretRoomDoorway>().pressurePad = pgb;
		AudioSource click = pgb.GetComponent<AudioSource>();
		SpriteRenderer sr = pgb.GetComponent<SpriteRenderer>();

		// Neither a trigger nor a Fluffball presses it.
		GameObject fluffball = Held("Fluffball", V(0, 5)), sensor = Held("Box", V(0, 5), true);
		// The bodies start 5 units above and are moved onto the pad after 0.2 s, so they arrive
		// during the run rather than existing inside it.
		Run(0.2f);
		fluffball.transform.position = sensor.transform.position = Vector3.zero;
		Run(1f);
		// Neither a trigger collider nor a body tagged Fluffball may push the pad or start the
		// click.
		Assert.False(pgb.pushed || click.isPlaying);

		GameObject box = Held("Box", V(0, 5));
		Run(0.2f);
		// A solid body tagged Box on the pad pushes it: the activated clip is loaded, the tint
		// becomes (0, 1, 107/255), the door reaches y 3 and the wall opens.
		box.transform.position = Vector3.zero;
		Run(2f);
		Assert.True(pgb.pushed);
		Assert.Equal(pgb.activated, click.clip);
		Assert.Equal(new Color(0, 1, 107 / 255f), sr.color);
		Assert.Equal(3f, door.transform.position.y, 1);
		Assert.False(wall.enabled);

		// Lifting the box releases the pad, so every effect above is expected to reverse.
		box.transform.position = V(0, 5);
		Run(2f);
		Assert.False(pgb.pushed);
		Assert.Equal(pgb.deactivated, click.clip);
		Assert.Equal(Color.white, sr.color);
		Assert.Equal(0f, door.transform.position.y, 1);
		Assert.True(wall.enabled);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void DestroyerDoorFollowsItsLeverAndCarriesThePlayer()
	{
		// The level's CoroutineManager comes first, so ButtonDoorOnSwitch's Update runs after the
		// door's own end/start timer and has the last word on toEnd.
		Assert.NotNull(CoroutineManager.Core);
		SwitchActivator swa = Lever(Vector3.zero);
		ButtonDoor door = Add<ButtonDoor>("Destroyer", V(5), typeof(ButtonDoorOnSwitch));
		// A 3 by 1 collider for the rider to stand on while the door slides.
		door.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(3, 1);
		// This door has no groundSwitch; the lever reaches it through ButtonDoorOnSwitch.swa.
		door.noNeedForButton = true;
		// Offset (4, 0) from x 5 puts the far end at x 9, where both the door and the rider are
		// expected after 4 s.
		door.offset = V(4);
		door.upSpeed = door.downSpeed = 50;
		door.GetComponent<ButtonDoorOnSwitch>().swa = swa;
		DestroyerPlatformingSound grind = Add<DestroyerPlatformingSound>("Grind", Vector3.zero, typeof(AudioSource));
		grind.buttonDoor = door.gameObject;
		AudioSource sound = grind.GetComponent<AudioSource>();
		// The rider starts on top of the door at y 1.5 and is expected to become its child once
		// the door moves, so it travels along.
		GameObject rider = PlayerBody(V(5, 1.5f)), player = Held("Player", V(0, 5));
		Run(1f);
		Assert.False(sound.isPlaying);

		Pull(player, swa);
		Run(0.5f);
		// The grinding sound is expected only while the door is travelling: on 0.5 s after the
		// pull, off once it has stopped at x 9.
		Assert.True(sound.isPlaying);
		Assert.Equal(door.transform, rider.transform.parent);
		Run(4f);
		Assert.Equal(9f, door.transform.position.x, 1);
		Assert.Equal(9f, rider.transform.position.x, 1);
		Assert.False(sound.isPlaying);

		// The E tap switches the lever off, and the door returns to x 5.
		Tap(KeyCode.E);
		Run(4f);
		Assert.Equal(5f, door.transform.position.x, 1);
		Assert.Empty(Simulation.Errors);
	}

	// A platform tweened by offset and back, one second a leg.
	static PlatformTweener Tweened(Vector3 at, Vector3 offset)
	{
		PlatformTweener pt = Add<PlatformTweener>("Platform", at);
		pt.offset = offset;
		// Each leg takes one second, and linear easing makes progress proportional to time, so
		// half a second means halfway along a leg.
		pt.timeOne = pt.timeTwo = 1;
		pt.koristiEasing = true;
		pt.easeType = iTween.EaseType.linear;
		return pt;
	}

	[Fact]
	public void LeverShuttlesAPlatformAndTurnsACog()
	{
		SwitchActivator swa = Lever(Vector3.zero);
		PlatformTweener pt = Tweened(V(5), V(0, 2));
		int gone = 0;
		// The two events are weighted 1 and 10, so one int counts both: 1 means one GoneDown and
		// 11 means one of each.
		pt.GoneDown += () => gone++;
		pt.GoneUp += () => gone += 10;
		ConstantlyRotate cog = Add<ConstantlyRotate>("Cog", Vector3.zero), gear = Add<ConstantlyRotate>("Gear", Vector3.zero);
		cog.speed = gear.speed = 90;
		// The gear starts disabled; the test expects it to turn only while the lever is off, the
		// opposite of the cog.
		gear.enabled = false;
		ActivateOnSwitch aos = Add<ActivateOnSwitch>("Activator", Vector3.zero);
		aos.platformTween = pt;
		aos.rotate = cog;
		aos.rotateArray = new[] { gear };
		aos.swa = swa;
		GameObject player = Held("Player", V(0, 5));
		Run(1f);
		Assert.Equal(0f, pt.transform.position.y);
		Assert.Equal(0f, cog.transform.eulerAngles.z);

		// Up in its time (the tween's oncomplete starts the way down), then halfway down.
		Pull(player, swa);
		float top = 0;
		// The peak is tracked on every step because the tween's oncomplete sends the platform back
		// down; after 90 steps it should have reached 2 and returned halfway to y 1.
		for (int i = 0; i < 90; i++) { Simulation.Step(); top = Math.Max(top, pt.transform.position.y); }
		Assert.Equal(2f, top, 2);
		Assert.Equal(1f, pt.transform.position.y, 1);
		Assert.Equal(1, gone);
		Assert.NotEqual(0f, cog.transform.eulerAngles.z);

		// Switching the lever off freezes the platform and the cog where they are, while the gear
		// in rotateArray starts turning.
		Tap(KeyCode.E);
		float y = pt.transform.position.y, cogAngle = cog.transform.eulerAngles.z, gearAngle = gear.transform.eulerAngles.z;
		Run(1f);
		Assert.Equal(y, pt.transform.position.y);
		Assert.Equal(cogAngle, cog.transform.eulerAngles.z);
		Assert.NotEqual(gearAngle, gear.transform.eulerAngles.z);

		// Switching it back on resumes the platform; GoneUp fires once, taking gone from 1 to 11.
		Tap(KeyCode.E);
		Run(1f);
		Assert.Equal(11, gone);
		Assert.Equal(1f, pt.transform.position.y, 1);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void ZoneStartsPlatformsRotatorsAndSound()
	{
		PlatformTweener pt = Tweened(V(5), V(2));
		ConstantlyRotate cog = Add<ConstantlyRotate>("Cog", Vector3.zero);
		// The cog starts disabled; the zone is expected to enable it.
		cog.enabled = false;
		ActivateOnTrigger zone = Zone<ActivateOnTrigger>("Zone", Vector3.zero, typeof(AudioSource), typeof(SetAudioVolumeFromOptions));
		zone.pt = pt;
		zone.cr = new[] { cog };
		zone.audio = zone.GetComponent<AudioSource>();
		GameObject player = Held("Player", V(0, 5));
		Run(1f);
		Assert.Equal(5f, pt.transform.position.x);
		Assert.False(zone.audio.isPlaying);

		// Moving the player into the zone starts everything: after 0.6 s of a one-second linear
		// leg with offset (2, 0), x is expected between 5.8 and 6.5.
		player.transform.position = Vector3.zero;
		Run(0.6f);
		Assert.True(cog.enabled && zone.audio.isPlaying);
		Assert.InRange(pt.transform.position.x, 5.8f, 6.5f);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void SwitchDoorRisesAndDroppedObjectGoes()
	{
		SwitchActivator swa = Lever(Vector3.zero);
		GameObject door = Make("Door", V(5));
		DoorAndLanterns dal = Add<DoorAndLanterns>("DoorAndLanterns", Vector3.zero, typeof(AudioSource));
		dal.door = door;
		dal.switchMechanic = swa.gameObject;
		dal.GetComponent<AudioSource>().clip = Sound("Door", 4f);
		GameObject dropped = Add<DropOnSwitch>("Dropped", Vector3.zero).gameObject;
		dropped.GetComponent<DropOnSwitch>().lever = swa;
		Run(0.5f);
		Pull(Held("Player", V(0, 5)), swa);
		Run(1f);
		// The DropOnSwitch object is expected to be deactivated within a second of the pull.
		Assert.False(dropped.activeSelf);
		Assert.True(dal.GetComponent<AudioSource>().isPlaying);
		Assert.InRange(door.transform.position.y, 0.5f, 1.2f);
		Run(2.5f);
		// The door rises to y 1.2, and the 4 s door clip keeps playing while it moves.
		Assert.Equal(1.2f, door.transform.position.y, 3);
		// Unity's overloaded == reports a destroyed component as null; the DoorAndLanterns is
		// expected to survive 3.5 s after the pull and be gone by 4.5 s.
		Assert.True(dal != null);
		Run(1f);
		Assert.True(dal == null);
		Assert.Empty(Simulation.Errors);
	}

	static JapaneseGate Gate(Vector3 at, SwitchActivator swa, bool invert)
	{
		JapaneseGate gate = Add<JapaneseGate>("Gate", at, typeof(SpriteRenderer), typeof(BoxCollider2D));
		gate.swa = swa;
		gate.speed = 5;
		// With invertUsage the gate works the other way round: its collider starts disabled and is
		// enabled by the pull, while the normal gate opens and fades to alpha 0.
		gate.invertUsage = invert;
		return gate;
	}

	static MoveOnSwitch Wall(SwitchActivator trueLever, SwitchActivator fakeLever)
	{
		MoveOnSwitch wall = Add<MoveOnSwitch>("Wall", V(15));
		wall.trueSwitch = trueLever.gameObject;
		wall.fakeSwitch = fakeLever.gameObject;
		wall.trueOffset = V(0, 3);
		// The two levers send the wall opposite ways: the true lever to y +3 and the fake lever to
		// y -3, each over one second.
		wall.fakeOffset = V(0, -3);
		wall.moveTime = 1;
		return wall;
	}

	[Fact]
	public void GatesAndMovingWalls()
	{
		SwitchActivator gateLever = Lever(Vector3.zero), trueLever = Lever(V(10)), fakeLever = Lever(V(20));
		JapaneseGate gate = Gate(V(3), gateLever, false), inverted = Gate(V(4), gateLever, true);
		MoveOnSwitch wall = Wall(trueLever, fakeLever);
		GameObject player = Held("Player", V(0, 5));
		Run(1f);
		Assert.True(gate.GetComponent<BoxCollider2D>().enabled);
		Assert.False(inverted.GetComponent<BoxCollider2D>().enabled);
		Pull(player, gateLever);
		Run(2f);
		Assert.False(gate.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(0f, gate.GetComponent<SpriteRenderer>().color.a, 2);
		Assert.True(inverted.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(1f, inverted.GetComponent<SpriteRenderer>().color.a, 2);

		// The fake lever first drops the wall to -3, then the true lever raises it to +3.
		Pull(player, fakeLever);
		Run(1.5f);
		Assert.Equal(-3f, wall.transform.position.y, 2);
		Pull(player, trueLever);
		Run(1.5f);
		Assert.Equal(3f, wall.transform.position.y, 2);
		// With no fake lever, a wall saved as moved starts at its true end.
		PlayerPrefs.SetFloat("PomeriMovingWall", 1);
		MoveOnSwitch lone = Wall(trueLever, fakeLever);
		// fakeSwitch is cleared before the next Run, so when the component starts on the next
		// frame it already has no fake lever.
		lone.fakeSwitch = null;
		Run(0.1f);
		Assert.Equal(3f, lone.transform.position.y, 2);

		// The special checkpoint snaps an idle platform to its end and locks the lever.
		PlatformTweener pt = Tweened(V(30), V(0, 4));
		Otherworld3_specialCheckpoint1 cp = Zone<Otherworld3_specialCheckpoint1>("Checkpoint", V(40));
		cp.pt = pt;
		cp.swa = trueLever;
		Run(0.5f);
		player.transform.position = cp.transform.position;
		Run(0.5f);
		// The player is moved into the checkpoint zone only after the platform has idled; the
		// platform is expected to snap straight to y 4 and the true lever to lock.
		Assert.Equal(4f, pt.transform.position.y);
		Assert.False(trueLever.canUseSwitch);

		// With the saved flag set, a wall with two fresh levers is also expected to start at its
		// true end, y 3.
		PlayerPrefs.SetFloat("PomeriMovingWall", 1);
		wall = Wall(Lever(V(50)), Lever(V(60)));
		Run(0.5f);
		Assert.Equal(3f, wall.transform.position.y);
		Assert.Empty(Simulation.Errors);
	}

	// Balls 1-6, the three checkers, the lights, the door; returns the red, blue, yellow buttons.
	static PushGroundButton[] ColourPuzzle(out ColorPuzzleCompleted lights, out Transform door)
	{
		GameObject listener = Make("Balls", Vector3.zero, typeof(ColorBallsListener));
		// Seven slots so the balls can be indexed 1 to 6 as their index field says; slot 0 stays
		// empty.
		ColorBallBehaviour[] balls = new ColorBallBehaviour[7];
		for (int i = 1; i <= 6; i++)
		{
			balls[i] = Child(listener, "Ball" + i, V(i, 5), typeof(SpriteRenderer), typeof(ColorBallBehaviour)).GetComponent<ColorBallBehaviour>();
			balls[i].index = i;
		}
		for (int i = 0; i < 3; i++)
		{
			ColorPuzzleChecker checker = Child(listener, "Checker", Vector3.zero, typeof(ColorPuzzleChecker)).GetComponent<ColorPuzzleChecker>();
			checker.purple = i == 0; checker.green = i == 1; checker.orange = i == 2;
			// Checker i gets balls 2i + 1 and 2i + 2: purple checks balls 1 and 2, green checks 3
			// and 4, orange checks 5 and 6.
			checker.colorBallOne = balls[2 * i + 1];
			checker.colorBallTwo = balls[2 * i + 2];
		}
		lights = Add<ColorPuzzleCompleted>("Lights", Vector3.zero);
		Child(lights.gameObject, "Light", Vector3.zero, typeof(SpriteRenderer));
		ColorPuzzleDoor cpd = Add<ColorPuzzleDoor>("Door", V(20));
		cpd.cpc = lights;
		cpd.yOffset = 2;
		door = cpd.transform;
		// Red, blue and yellow, in the order the buttons are returned.
		Color[] colours = { new Color(1, 0, 0), new Color(0, 0, 1), new Color(1, 1, 0) };
		PushGroundButton[] buttons = new PushGroundButton[3];
		for (int i = 0; i < 3; i++)
		{
			// The buttons sit at x -10, -13 and -16, far from the player's parking spot at (0,
			// -10).
			buttons[i] = Button(V(-10 - 3 * i));
			buttons[i].overrideColor = colours[i];
			buttons[i].gameObject.AddComponent<ColorButtonSwitch>();
		}
		return buttons;
	}

	// Steps on the buttons in the order given, then waits.
	static void StepOn(GameObject player, PushGroundButton[] buttons, params int[] order)
	{
		foreach (int b in order)
		{
			// Each press is a separate entry and exit: 0.1 s on the button, then 0.1 s back at the
			// parking spot.
			player.transform.position = buttons[b].transform.position;
			Run(0.1f);
			player.transform.position = V(0, -10);
			Run(0.1f);
		}
		// A final 2 s lets colours, lights and the door settle before the caller checks them.
		Run(2f);
	}

	[Fact]
	public void ColourPuzzleOpensOnRightMixesOnlyAlsoAfterAReload()
	{
		ColorPuzzleCompleted lights;
		Transform door;
		PushGroundButton[] buttons = ColourPuzzle(out lights, out door);
		SpriteRenderer ball = GameObject.Find("Ball1").GetComponent<SpriteRenderer>();
		GameObject player = Held("Player", V(0, -10));
		Run(0.5f);
		// Red, blue, red: ball 1 is expected to show red and the static press count to be 3.
		StepOn(player, buttons, 0, 1, 0);
		Assert.Equal(Color.red, ball.color);
		Assert.Equal(3, ColorBallsListener.times);

		// Wrong mixes: the balls are wiped and the count starts again.
		StepOn(player, buttons, 0, 0, 1, 1, 2, 2);
		Assert.Equal(Color.white, ball.color);
		Assert.Equal(0, ColorBallsListener.times);
		Assert.False(lights.completedPuzzle);

		// The pairs mix red + blue = purple, blue + yellow = green and red + yellow = orange,
		// matching the three checkers in order, so the puzzle completes, the light turns green and
		// the door rises by yOffset 2.
		StepOn(player, buttons, 0, 1, 1, 2, 0, 2);
		Assert.True(lights.completedPuzzle);
		Assert.Equal(Color.green, lights.GetComponentInChildren<SpriteRenderer>().color);
		Assert.InRange(door.position.y, 1.5f, 2f);

		// After a reload: a wrong answer fails, the right one opens.
		SceneManager.LoadScene(4);
		Simulation.Step();
		buttons = ColourPuzzle(out lights, out door);
		player = Held("Player", V(0, -10));
		Run(0.5f);
		StepOn(player, buttons, 0, 0, 1, 1, 2, 2);
		Assert.False(lights.completedPuzzle);
		// The same three mixes with each pair's order swapped (blue + red, yellow + blue, yellow +
		// red) are also expected to complete it.
		StepOn(player, buttons, 1, 0, 2, 1, 2, 0);
		Assert.True(lights.completedPuzzle);
		SceneManager.LoadScene(4);
		Simulation.Step();
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void ComboOpensOnRightLettersAndWrongOneClearsIt()
	{
		ComboPuzzleController combo = Add<ComboPuzzleController>("Combo", Vector3.zero, typeof(AudioSource));
		combo.desiredCombo = "ABC";
		SpriteRenderer lamp = Add<SpriteRenderer>("Lamp", Vector3.zero);
		combo.lamp = lamp.gameObject;
		combo.door = Make("Door", V(20));
		GameObject box = Held("Box", V(30));
		box.AddComponent<SpriteRenderer>();
		combo.boxDestroy = box.AddComponent<PickableObject>().gameObject;
		ComboPuzzleSwitches[] switches = new ComboPuzzleSwitches[3];
		for (int i = 0; i < 3; i++)
		{
			switches[i] = Zone<ComboPuzzleSwitches>("Switch", V(3 * i - 10), typeof(SpriteRenderer), typeof(AudioSource));
			switches[i].transform.parent = combo.transform;
			switches[i].GetComponent<SpriteRenderer>().color = Color.green;
			// The switches add 'A', 'B' and 'C' and stand at x -10, -7 and -4.
			switches[i].comboAdd = "ABC"[i];
			switches[i].puzzleController = combo.gameObject;
			switches[i].activate = Sound("On", 0.5f);
		}
		GameObject player = Held("Player", V(0, -10));
		Run(0.5f);
		// Each step visits one switch for 0.2 s and then returns to the parking spot, so each
		// visit is a separate entry.
		Action<int> step = i => { player.transform.position = switches[i].transform.position; Run(0.2f); player.transform.position = V(0, -10); Run(0.2f); };
		// A then C does not match ABC: the lamp turns red, comboString is cleared to "" and the
		// first switch's lerpColor is reset.
		step(0);
		step(2);
		Assert.Equal(new Color(1, 0, 0), lamp.color);
		Assert.Equal("", ComboPuzzleController.comboString);
		Assert.False(switches[0].lerpColor);

		// A, B, C in order: the pressed switch lerps and loads its activate clip; after C the lamp
		// turns green, the door rises towards y 1 and the box is destroyed without a clone left
		// behind.
		step(0);
		step(1);
		Assert.True(switches[1].lerpColor);
		Assert.Equal(switches[1].activate, switches[1].GetComponent<AudioSource>().clip);
		step(2);
		Run(3f);
		Assert.Equal(Color.green, lamp.color);
		Assert.True(combo.GetComponent<AudioSource>().isPlaying);
		Assert.InRange(combo.door.transform.position.y, 0.9f, 1f);
		Assert.True(box == null);
		Assert.Null(GameObject.Find("Box(Clone)"));
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void SequencedLasersFireInTurn()
	{
		LaserController[] lasers = new LaserController[3];
		Transform[] beams = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject laser = Make("Laser", V(i));
			GameObject body = Child(laser, "Body", Vector3.zero, typeof(SpriteRenderer));
			beams[i] = Child(body, "Beam", Vector3.zero, typeof(SpriteRenderer)).transform;
			Child(body, "Ball", Vector3.zero, typeof(SpriteRenderer));
			lasers[i] = laser.AddComponent<LaserController>();
			// Each laser stays on for one second, and the sequence staggers them by 0.5 s.
			lasers[i].duration = 1;
		}
		SequenceLasers sequence = Add<SequenceLasers>("Sequence", Vector3.zero);
		sequence.lasers = lasers;
		sequence.delayBetween = 0.5f;
		string lit = "";
		// Samples are taken at 0.75, 1.25, 1.75 and 2.25 s, giving one three-digit group per
		// sample, with laser 0 first.
		for (int t = 0; t < 4; t++)
		{
			Run(t == 0 ? 0.75f : 0.5f);
			// A beam counts as lit once its x scale is above 0.9.
			foreach (Transform beam in beams) lit += beam.localScale.x > 0.9f ? "1" : "0";
			lit += " ";
		}
		// Each sample sees the newest laser together with the one before it: 0 alone, then 0 and
		// 1, then 1 and 2, then 2 together with 0 starting again.
		Assert.Equal("100 110 011 101 ", lit);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void BlockedBeamOpensTheLaserDoorUntilTheBlockerLeaves()
	{
		// A thin 4 by 0.2 trigger; the blocker breaking it hands the light over to the final beam.
		SpriteRenderer beam = Trigger("Beam", Vector3.zero, new Vector2(4, 0.2f), typeof(SpriteRenderer), typeof(ChangeLaserBeam)).GetComponent<SpriteRenderer>();
		SpriteRenderer final = Add<SpriteRenderer>("FinalBeam", V(0, 3));
		final.enabled = false;
		beam.GetComponent<ChangeLaserBeam>().changeLaser = final;
		FinalLaserLit receiver = Add<FinalLaserLit>("Receiver", V(5, 3), typeof(SpriteRenderer));
		receiver.finalLaser = final;
		LazerDoor door = Add<LazerDoor>("Door", V(10));
		door.fll = receiver;
		door.yOffset = 2;
		GameObject blocker = Held("LaserBlocker", V(0, 5));
		Run(0.5f);
		blocker.transform.position = Vector3.zero;
		// The switch is not instant: the beam is still on 0.25 s after the blocker arrives and off
		// by 0.35 s.
		Run(0.25f);
		Assert.True(beam.enabled);
		Run(0.1f);
		Assert.False(beam.enabled);
		Assert.True(final.enabled);
		Run(3f);
		// Once lit, the receiver's red channel fades to about 0 and the door rises by its yOffset
		// of 2.
		Assert.InRange(receiver.GetComponent<SpriteRenderer>().color.r, 0f, 0.01f);
		Assert.Equal(2f, door.transform.position.y, 1);

		// Removing the blocker reverses everything: the beam comes back, the final beam goes off
		// and the door returns to y 0.
		blocker.transform.position = V(0, 5);
		Run(3f);
		Assert.True(beam.enabled);
		Assert.False(final.enabled);
		Assert.Equal(0f, door.transform.position.y, 1);
		Assert.Empty(Simulation.Errors);
	}

	// WoodenElevatorUpdated (offset (0,5), 2 s) with its sound, and a cog and lever as children.
	static WoodenElevatorUpdated Elevator(Vector3 at)
	{
		// A 4 by 2 trigger carrying the elevator's sound; the lever and the cog are made its
		// children so they move with it.
		WoodenElevatorUpdated weu = Trigger("Elevator", at, new Vector2(4, 2), typeof(AudioSource), typeof(SetAudioVolumeFromOptions)).AddComponent<WoodenElevatorUpdated>();
		Lever(at).transform.parent = weu.transform;
		Child(weu.gameObject, "Cog", Vector3.zero, typeof(ConstantlyRotate));
		weu.offset = V(0, 5);
		weu.timeTakenDuringLerp = 2;
		return weu;
	}

	[Fact]
	public void UnpoweredElevatorFlashesGeneratorAndPoweredOneRuns()
	{
		PushGroundButton pgb = Button(V(-10));
		ElectricGeneratorController egc = Add<ElectricGeneratorController>("Generator", V(-20), typeof(SpriteRenderer), typeof(AudioSource));
		egc.pgb = pgb;
		LineRenderer lightning = Child(egc.gameObject, "Lightning", Vector3.zero, typeof(LineRenderer), typeof(ProceduralLightning)).GetComponent<LineRenderer>();
		WoodenElevatorUpdated weu = Elevator(Vector3.zero);
		NeedForElectricPower power = weu.gameObject.AddComponent<NeedForElectricPower>();
		power.egc = egc;
		power.elevator = true;
		GameObject player = Held("Player", V(0, -10));
		Run(0.5f);
		// Unpowered, the pull only makes the generator try: lightning and a blue-reduced tint show
		// briefly, and the lever flips back off by 0.75 s while the elevator stays at y 0.
		Pull(player, weu);
		Run(0.15f);
		Assert.True(egc.tryPower && lightning.enabled);
		Assert.True(egc.GetComponent<SpriteRenderer>().color.b < 0.95f);
		Run(0.3f);
		Assert.False(egc.tryPower || lightning.enabled);
		Assert.True(weu.swa.activated);
		Run(0.3f);
		Assert.False(weu.swa.activated);
		Assert.Equal(0f, weu.transform.position.y);

		// A box resting on the generator's button powers it: the lightning and sound stay on and
		// the red channel settles at 0.5.
		Held("Box", pgb.transform.position);
		Run(3f);
		Assert.True(lightning.enabled && egc.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0.5f, egc.GetComponent<SpriteRenderer>().color.r, 1);
		// Powered, the E tap raises the elevator the full 5 units in its 2 s, carrying the player
		// with it.
		Tap(KeyCode.E);
		Run(2.5f);
		Assert.Equal(5f, weu.transform.position.y, 2);
		Assert.Equal(5f, player.transform.position.y, 2);
		Assert.Empty(Simulation.Errors);
	}

	// A turbine 6 wide, with its propeller, leaves, wind and kill zone.
	static WindTurbine Turbine(Vector3 at, SwitchActivator lever)
	{
		GameObject go = Trigger("Turbine", at, Vector2.one, typeof(AudioSource), typeof(SetAudioVolumeFromOptions), typeof(WindTurbine));
		// The collider is made 1 by 1 and the scale makes it 6 by 2, so the turbine spans x -3 to
		// 3 around its position.
		go.transform.localScale = new Vector3(6, 2, 1);
		string[] tags = { "TurbinePropeller", "TurbineLeaves", "TurbineWind", "Untagged" };
		Type[] parts = { typeof(Rotate3D), typeof(ParticleSystem), typeof(ParticleSystem), typeof(DeathTouch) };
		// Children keep this order: GetChild(0) is the propeller, 1 the leaves, 2 the wind and 3
		// the DeathTouch kill zone.
		for (int i = 0; i < 4; i++) Child(go, tags[i], Vector3.zero, parts[i]).tag = tags[i];
		go.GetComponentInChildren<Rotate3D>().speed = 100;
		// A null lever leaves the field null, for turbines driven by something else.
		go.GetComponent<WindTurbine>().lever = lever == null ? null : lever.gameObject;
		return go.GetComponent<WindTurbine>();
	}

	[Fact]
	public void TurbineBlowsWhileItsLeverIsOnAndShutsDownWhenOff()
	{
		SwitchActivator lever = Lever(V(-10));
		WindTurbine turbine = Turbine(Vector3.zero, lever);
		Transform parts = turbine.transform;
		Ground(V(0, -1.5f), new Vector2(30, 1));
		// A separate kinematic puller works the lever, so the real player at x -2 is moved only by
		// the wind.
		GameObject puller = Held("Player", V(-10, 5)), player = Player(V(-2));
		Run(3f);
		// Before the pull the turbine is disabled, the leaves are inactive and the player is still
		// at x -2.
		Assert.False(turbine.enabled || parts.GetChild(1).gameObject.activeSelf);
		Assert.Equal(-2f, player.transform.position.x, 1);
		Pull(puller, lever);
		Run(1f);
		Assert.True(WindTurbine.insideTurbine);
		Assert.True(player.transform.position.x > -1.98f && player.GetComponent<Rigidbody2D>().velocity.x > 0);
		// x 6 is past the turbine's edge at x 3, so insideTurbine is expected to clear.
		player.transform.position = V(6);
		Run(0.2f);
		Assert.False(WindTurbine.insideTurbine);

		// Switching off stops the propeller and hides the wind and kill zone at once; the leaves
		// then show up to about 2 s later and are gone a second after that.
		Tap(KeyCode.E);
		Assert.Equal(0f, parts.GetComponentInChildren<Rotate3D>().speed);
		Assert.False(parts.GetChild(2).gameObject.activeSelf || parts.GetChild(3).gameObject.activeSelf);
		Run(2f);
		Assert.True(parts.GetChild(1).gameObject.activeSelf);
		Run(1f);
		Assert.False(parts.GetChild(1).gameObject.activeSelf);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void TimedTurbineFlipsAndLiftsItsPlatformWhileOn()
	{
		WindTurbine turbine = Turbine(Vector3.zero, null);
		TurbinesOnOff onOff = turbine.gameObject.AddComponent<TurbinesOnOff>();
		// On and off for one second each: on at 0.95 s, off by 1.45 s, on again by 2.45 s.
		onOff.turnOnDelay = onOff.turnOffDelay = 1;
		LiftablePlatform lift = Add<LiftablePlatform>("Lift", V(0, 2), typeof(Rigidbody2D));
		lift.propeller = turbine.gameObject;
		lift.offset = 3;
		lift.speed = 4;
		Run(0.95f);
		Assert.True(turbine.enabled);
		// While the turbine runs, the lift sits at its start y 2 plus offset 3, which is 5; once
		// it stops, the lift sinks below 4.9.
		Assert.Equal(5f, lift.transform.position.y, 1);
		Run(0.5f);
		Assert.False(turbine.enabled);
		Assert.True(lift.transform.position.y < 4.9f);
		Run(1f);
		Assert.True(turbine.enabled);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void TurbineTurnedUpBlowsThePlayerUp()
	{
		WindTurbine turbine = Turbine(Vector3.zero, null);
		turbine.Horizontal = false;
		// Turned to 90, as a scene may store it.
		turbine.transform.rotation = Quaternion.Euler(0, 0, 89.99f);
		GameObject player = Player(Vector3.zero);
		// With gravity off, only the upward wind can move the player, so any rise above y 0.1
		// comes from the turbine.
		player.GetComponent<Rigidbody2D>().gravityScale = 0;
		Run(0.5f);
		Assert.True(player.transform.position.y > 0.1f);
		Assert.Empty(Simulation.Errors);
	}

	static WoodenElevator OldElevator(string name, Vector3 at)
	{
		// The name is a parameter because the test builds one elevator named
		// WoodenElevatorTrickSwitch, and that one starts raised once the saved flag is set.
		WoodenElevator we = Add<WoodenElevator>(name, at, typeof(AudioSource), typeof(SetAudioVolumeFromOptions));
		Lever(at).transform.parent = we.transform;
		Child(we.gameObject, "Cog", Vector3.zero, typeof(ConstantlyRotate));
		we.offset = V(0, 5);
		we.upSpeed = we.downSpeed = 20;
		return we;
	}

	[Fact]
	public void WoodenElevatorsRiseAndResetGoesHomeOverItsTime()
	{
		WoodenElevator old = OldElevator("WoodenElevator", V(-20));
		WoodenElevatorUpdated weu = Elevator(Vector3.zero);
		ResetWoodenElevator reset = Zone<ResetWoodenElevator>("Reset", V(10));
		reset.weu = weu;
		pzl2_afterFakeSwitch pzl2 = Zone<pzl2_afterFakeSwitch>("AfterFakeSwitch", V(20));
		pzl2.woodenElevetaor = weu.gameObject;
		GameObject player = Held("Player", V(0, -10));
		Run(0.5f);
		// Pulling the old elevator's lever raises it 5 units with its cog turning; pulling again
		// lowers it and stops the cog.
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
		// Partway up after 0.2 s, and at y 5 with the player on board by the end of its 2 s.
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

		// This zone stores PomeriMovingWall = 1, raises the updated elevator to y 5 and disables
		// that component.
		player.transform.position = pzl2.transform.position;
		Run(0.2f);
		Assert.Equal(1f, PlayerPrefs.GetFloat("PomeriMovingWall"));
		Assert.Equal(5f, weu.transform.position.y, 3);
		Assert.False(weu.enabled);

		// The wall moved, the trick elevator starts raised, its lever on.
		WoodenElevator trick = OldElevator("WoodenElevatorTrickSwitch", V(-40));
		Run(0.2f);
		Assert.Equal(5f, trick.transform.position.y, 1);
		Assert.True(trick.swa.activated);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void LeverPlatformRisesAndResetZoneHoldsItsLeverOff()
	{
		SwitchActivator swa = Lever(Vector3.zero);
		UpPlatform up = Add<UpPlatform>("Platform", V(5), typeof(Rigidbody2D));
		up.GetComponent<Rigidbody2D>().isKinematic = true;
		up.swa = swa;
		// Speed 2 and howHigh 3: the platform is expected to reach about y 3 within 2 s, and the
		// DeathTouch object is active only while it is raised.
		up.speed = 2;
		up.howHigh = 3;
		GameObject killer = Make("DeathTouch", Vector3.zero);
		up.gameObject.AddComponent<pzl1_activateDeathTouch>().deathTouch = killer;
		Zone<ResetPlatformUp>("ResetZone", V(10)).platform = up.gameObject;
		GameObject player = Held("Player", V(0, -10));
		Run(0.5f);
		Assert.False(killer.activeSelf);
		Pull(player, swa);
		Run(2f);
		Assert.InRange(up.transform.position.y, 3f, 3.1f);
		Assert.True(killer.activeSelf);
		Tap(KeyCode.E);
		Run(2f);
		Assert.InRange(up.transform.position.y, -0.1f, 0f);
		Assert.False(killer.activeSelf);

		// The player pulls and then stands in the reset zone at x 10: the lever is held off, and
		// pulling again still turns it on.
		Pull(player, swa);
		player.transform.position = V(10);
		Run(0.5f);
		Assert.False(swa.activated);
		Pull(player, swa);
		Run(0.5f);
		Assert.True(swa.activated);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void BoatsCarryTheirRiderAndPushOnceAPull()
	{
		SwitchToggler there = Toggler(V(-10)), back = Toggler(V(-20)), oar = Toggler(V(-30));
		PatrolOnSwitch boat = Add<PatrolOnSwitch>("Boat", Vector3.zero, typeof(Rigidbody2D), typeof(AudioSource), typeof(SetAudioVolumeFromOptions));
		boat.GetComponent<Rigidbody2D>().isKinematic = true;
		boat.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(3, 1);
		boat.switch1 = there.gameObject;
		boat.switch2 = back.gameObject;
		boat.speed = 2;
		// The boat patrols 5 units along x at speed 2; the first toggler sends it out and the
		// second brings it back, carrying the rider both ways.
		boat.offsetX = 5;
		GameObject rider = PlayerBody(V(0, 1)), player = Held("Player", V(0, -10));
		RowingBoat rowing = Add<RowingBoat>("RowingBoat", V(0, 20), typeof(Rigidbody2D));
		Rigidbody2D rb = rowing.GetComponent<Rigidbody2D>();
		// With no gravity, the rowing boat's velocity changes only through the oar's pushes.
		rb.gravityScale = 0;
		rowing.swt = oar;
		rowing.force = new Vector2(2, 0);
		Run(0.5f);
		Pull(player, there);
		Run(3f);
		Assert.Equal(5f, boat.transform.position.x, 1);
		Assert.Equal(5f, rider.transform.position.x, 1);
		Pull(player, back);
		Run(3f);
		Assert.Equal(0f, boat.transform.position.x, 1);
		Assert.Equal(0f, rider.transform.position.x, 1);

		// Each use of the oar adds the force once: velocity 2 after the pull and 4 after the later
		// E tap.
		Pull(player, oar);
		Run(1f);
		Assert.Equal(2f, rb.velocity.x);
		Run(1f);
		Tap(KeyCode.E);
		Run(0.5f);
		Assert.Equal(4f, rb.velocity.x);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void AutonomousPlatformsShuttleAndTouchedOnesArrive()
	{
		PlatformRandomMovement prm = Add<PlatformRandomMovement>("Shuttle", Vector3.zero, typeof(Rigidbody2D));
		prm.movingY = true;
		prm.offset = 3;
		prm.speed = 2;
		UpDownPlatform udp = Add<UpDownPlatform>("UpDown", V(10), typeof(Rigidbody2D));
		// lowY and speed are both 2, and the platform waits 1.5 s at each end.
		udp.lowY = udp.speed = 2;
		udp.waitForUp = udp.waitForDown = 1.5f;
		udp.start = true;
		Transform[] moving = { prm.transform, udp.transform };
		foreach (Transform t in moving) t.GetComponent<Rigidbody2D>().isKinematic = true;
		TwoWayPatrol patrol = Add<TwoWayPatrol>("Patrol", V(20));
		patrol.Spot1 = Make("Spot1", V(23));
		patrol.Spot2 = Make("Spot2", V(20));
		patrol.speed = 3;
		GameObject next = Make("Next", V(40, -5)), ramp = Make("Ramp", V(50));
		RisingPlatform rising = Zone<RisingPlatform>("Rising", V(30));
		rising.nextPlatform = next;
		rising.yOffset = 2;
		RampUp rampUp = Zone<RampUp>("RampUp", V(30));
		rampUp.ramp = ramp;
		rampUp.pos = V(50, 4);
		rampUp.speed = 20;
		Held("Player", V(30));
		// Each end counts only once the other end has been reached.
		float[] low = { 3, 0 }, high = { 0, -2 };
		int spots = 0;
		for (int i = 0; i < 600; i++)
		{
			Simulation.Step();
			for (int p = 0; p < 2; p++)
			{
				float y = moving[p].position.y;
				// The shuttle's low is recorded only after its high has passed 3, and the up-down
				// platform's high only after its low has gone below -2.
				if (p == 1 || high[0] > 3) low[p] = Math.Min(low[p], y);
				if (p == 0 || low[1] < -2) high[p] = Math.Max(high[p], y);
			}
			// Bit 1 is set at Spot1 (x 23), and bit 2 only after that at Spot2 (x 20), so 3 means
			// the patrol went out and came back.
			if (patrol.transform.position == patrol.Spot1.transform.position) spots |= 1;
			if (spots == 1 && patrol.transform.position == patrol.Spot2.transform.position) spots |= 2;
		}
		Assert.Equal(new float[] { 0, -2, 3, 0 }, new[] { low[0], low[1], high[0], high[1] }, (a, b) => Math.Abs(a - b) < 0.1f);
		Assert.Equal(3, spots);
		Assert.Equal(2f, next.transform.position.y, 2);
		// The player standing in both zones at x 30 is expected to lift the next platform to y 2
		// and the ramp to its pos y of 4.
		Assert.Equal(4f, ramp.transform.position.y, 2);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void SpikesSoundAndTouchedPlatformMovesAfterItsTime()
	{
		AudioSource sound = Add<AudioSource>("Spikes", Vector3.zero);
		sound.clip = Sound("Spikes", 0.2f);
		sound.gameObject.AddComponent<OutOfGroundSpikesSoundEffect>();
		PlatformTweener spike = Tweened(Vector3.zero, Vector3.up);
		spike.transform.parent = sound.transform;
		// The spikes move up one unit over 0.5 s legs, and the parent's spike sound is expected to
		// start between 0.9 s and 1.1 s.
		spike.timeOne = spike.timeTwo = 0.5f;
		spike.shouldMove = true;
		PlatformTweener pt = Tweened(V(10), Vector3.down);
		BoxCollider2D box = pt.gameObject.AddComponent<BoxCollider2D>();
		box.size = new Vector2(3, 1);
		box.isTrigger = true;
		// The rider stands on this trigger; its fall waits the one-second time, so the platform
		// stays at y 0 at 0.9 s and is below -0.1 by 1.5 s.
		pt.gameObject.AddComponent<Otherworld_fallCombination>().time = 1;
		AudioSource killer = Add<KillerPlatformHitGround>("Killer", Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
		PlayerBody(V(10, 0.5f));
		Run(0.9f);
		Assert.False(sound.isPlaying);
		Assert.Equal(0f, pt.transform.position.y);
		Run(0.2f);
		Assert.True(sound.isPlaying);
		Run(0.4f);
		Assert.True(pt.transform.position.y < -0.1f);

		// SendMessage calls PlayAudio by name on the object's components; the killer's AudioSource
		// is expected to be playing immediately afterwards.
		killer.gameObject.SendMessage("PlayAudio");
		Assert.True(killer.isPlaying);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void RingSlotsMoveRenamedAndCarryTheirRider()
	{
		GameObject ring = Make("Ring", Vector3.zero, typeof(CircleSvastikasBehaviour));
		for (int i = 0; i < 8; i++)
		{
			// Eight slots on a radius-4 circle, 45 degrees apart: child 0 at (4, 0), child 1 at
			// (2.83, 2.83), child 7 at (2.83, -2.83).
			double a = i * Math.PI / 4;
			Child(ring, i.ToString(), V(4 * (float)Math.Cos(a), 4 * (float)Math.Sin(a)), typeof(CircleSvastikas)).AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 0.5f);
		}
		Transform first = ring.transform.GetChild(0), last = ring.transform.GetChild(7);
		GameObject rider = PlayerBody(V(4, 0.75f));
		Run(0.45f);
		// The names are expected to shift between 0.45 s and 0.55 s: the first child becomes "1"
		// and the last becomes "0".
		Assert.Equal("0", first.name);
		Run(0.1f);
		Assert.Equal(new[] { "1", "0" }, new[] { first.name, last.name });
		Run(4f);
		Assert.Equal(new[] { "2", "1" }, new[] { first.name, last.name });
		// Four seconds later the names have shifted again, and the slots have moved a step: child
		// 7 is at x 4 where child 0 started, and child 0 is at 4 cos 45, about 2.83, with the
		// rider carried along.
		Assert.Equal(4f, last.position.x, 1);
		Assert.Equal(2.83f, first.position.x, 1);
		Assert.Equal(2.83f, rider.transform.position.x, 1);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void CrumblingGroundFallsOnceAndDropsAHangingPlayer()
	{
		GroundWillFall gwf = Add<GroundWillFall>("Crumbling", Vector3.zero, typeof(Rigidbody2D), typeof(ParticleSystem), typeof(BoxCollider2D));
		gwf.GetComponent<BoxCollider2D>().size = new Vector2(3, 0.5f);
		// The fall comes 2 s after it is triggered; the particles start as soon as the player
		// stands on it.
		gwf.fallDelay = 2;
		Rigidbody2D rb = gwf.GetComponent<Rigidbody2D>();
		BoxCollider2D ledge = Child(gwf.gameObject, "Climbable", V(1.7f, -0.2f), typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
		ledge.size = new Vector2(0.2f, 0.2f);
		ledge.isTrigger = true;
		GameObject player = Player(V(0, 1));
		Run(0.5f);
		Assert.True(gwf.GetComponent<ParticleSystem>().isPlaying);

		// A hop and a second landing, then the player hangs from the ledge.
		Tap(KeyCode.Space);
		Run(0.8f);
		// The player is placed 0.3 left of and 0.45 below the ledge so that it grabs it; while
		// hanging, the ground is kinematic and still at y 0.
		player.transform.position = ledge.transform.position - V(0.3f, 0.45f);
		Run(0.5f);
		Assert.True(LedgeChecker.grabbedLedge && rb.isKinematic);
		Assert.Equal(0f, gwf.transform.position.y, 1);
		Run(0.5f);
		// Once the fall starts, the body stops being kinematic and the collider turns off; by 0.3
		// s later the player has let go and is falling.
		Assert.False(rb.isKinematic || gwf.GetComponent<BoxCollider2D>().enabled);
		Run(0.3f);
		Assert.False(LedgeChecker.grabbedLedge);
		Assert.True(player.GetComponent<Rigidbody2D>().velocity.y < 0);
		Assert.True(gwf.transform.position.y < -0.5f);
		// The second landing queued no second fall.
		Assert.False(CoroutineManager.Core.hasCoroutines());
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void TutorialFreezesAndSilencesThePlayerUntilE()
	{
		Image image = UI<Image>("ShiftTutorial", Vector3.zero);
		TutorialEventManager tutorial = image.gameObject.AddComponent<TutorialEventManager>();
		tutorial.pauseObj = Make("Pause", Vector3.zero);
		ACTITutorials zone = Zone<ACTITutorials>("Tutorials", V(5));
		zone.showShift = true;
		zone.shift = tutorial;
		Ground(V(0, -1), new Vector2(20, 1));
		GameObject player = Player(Vector3.zero);
		AudioSource voice = player.GetComponent<AudioSource>();
		Run(0.5f);
		// Entering the zone shows the Shift tutorial, hides the pause object, blocks movement and
		// disables the player's AudioSource.
		player.transform.position = zone.transform.position;
		Run(0.2f);
		Assert.True(image.enabled);
		Assert.False(tutorial.pauseObj.activeSelf || PlayerBehaviour.canPlyMove || voice.enabled);
		// Held right input should not move the frozen player, who stays at x 5.
		Input.SetAxis("Horizontal", 1);
		Run(0.5f);
		Assert.Equal(5f, player.transform.position.x, 2);

		// E closes the tutorial and brings back the pause object and the voice; the same held
		// input then carries the player past x 5.5.
		Tap(KeyCode.E);
		Assert.False(tutorial.gameObject.activeSelf);
		Assert.True(tutorial.pauseObj.activeSelf && voice.enabled);
		Run(0.5f);
		Assert.True(player.transform.position.x > 5.5f);
		Assert.Empty(Simulation.Errors);
	}
}
