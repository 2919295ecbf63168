/*
 * Xunit tests that build small scenes of decor and effect components, advance them a frame at a
 * time with Simulation.Step or over a span with Run, and assert on colours, transforms, volumes
 * and static flags. Small helpers build sprites, background layers and a sound zone, and compare
 * colours or layer visibility. The canvases, lit and walker fields carry objects from LayersScene
 * into the layer test that reads them. Several tests read or set static state such as
 * CanvasesController.currentCanvas, SetPlyFall.stop, ThunderBehaviour.strike and PauseGame.paused,
 * and several end by asserting that Simulation.Errors is empty.
 */
using System.Collections.Generic;
using GAF.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Vignette = UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration;

// I. Decor and effects: rotators, wiggles, lights, background layers, vignette, thunder, slow
// motion, clean-up, random clips and sound zones.
public class DecorTests : Host
{
	/// <summary>
	/// Adds the given scripts in order after the SpriteRenderer exists, so a script that looks up
	/// the renderer in Awake finds it, and returns the renderer rather than the object.
	/// </summary>
	static SpriteRenderer Sprite(string name, Vector3 at, params System.Type[] scripts)
	{
		GameObject go = Make(name, at, typeof(SpriteRenderer));
		foreach (System.Type t in scripts) go.AddComponent(t);
		return go.GetComponent<SpriteRenderer>();
	}

	static void Near(Color want, Color got)
	{
		// Passes when the four channel differences sum to under 0.03: three channels each off by
		// 0.009 (sum 0.027) pass, while one channel off by 0.03 fails.
		Assert.True(System.Math.Abs(want.r - got.r) + System.Math.Abs(want.g - got.g) + System.Math.Abs(want.b - got.b) + System.Math.Abs(want.a - got.a) < 0.03f, want + " != " + got);
	}

	[Fact]
	public void FlickeringLightsAlternateOncePerWaitAndASpriteFadesIn()
	{
		SpriteRenderer normal = Sprite("Light", Vector3.zero);
		LightFlicker n = normal.gameObject.AddComponent<LightFlicker>();
		n.timeDelayMin = 0.5f; n.timeDelayMax = 1f;
		n.normalFlickerSpeedMin = n.normalFlickerSpeedMax = 1f;
		n.alphaTo = 0.2f;
		SpriteRenderer smooth = Sprite("SmoothLight", Vector3.zero);
		LightFlicker s = smooth.gameObject.AddComponent<LightFlicker>();
		s.timeDelayMin = 0.5f; s.timeDelayMax = 1f;
		s.smoothFlicker = true;
		s.smoothTime = 1f;
		s.smoothSpeed = 5f;
		s.alphaTo = 0.2f;
		SpriteRenderer fade = Sprite("FadeIn", Vector3.zero, typeof(LerpColorOnAwake));
		// One step after creation the fade-in sprite is still almost transparent, so
		// LerpColorOnAwake starts low rather than at its final alpha.
		Simulation.Step();
		Assert.True(fade.color.a < 0.1f);

		int changes = 0;
		float last = normal.color.a, min = 1, max = 0;
		for (int i = 0; i < 600; i++)
		{
			Simulation.Step();
			// The plain flicker never shows an in-between alpha, only full or its alphaTo of 0.2.
			Assert.True(normal.color.a == 1f || normal.color.a == 0.2f);
			if (normal.color.a != last) changes++;
			last = normal.color.a;
			// The smooth light is sampled only over the last 300 steps, after its first flicker
			// has had time to begin.
			if (i < 300) continue;
			min = System.Math.Min(min, smooth.color.a);
			max = System.Math.Max(max, smooth.color.a);
		}
		// With waits drawn between 0.5 and 1 second, the 600 steps allow only 8 to 10 switches.
		Assert.InRange(changes, 8, 10);
		Assert.True(min < 0.25f && max > 0.95f);
		Assert.True(fade.color.a > 0.99f);
	}

	// A scene with 3 background canvases, two sprites a LightChange recolours, a LightChangeFix
	// that expects canvas 1, a SetCanvas(2) zone, and the player walking along the ground.
	GameObject[] canvases = new GameObject[3];
	/// <summary>
	/// Index 0 starts white and should turn red; index 1 starts mid grey and should turn black.
	/// </summary>
	SpriteRenderer[] lit = new SpriteRenderer[2];
	Rigidbody2D walker;

	/// <summary>
	/// Gives a camera, three background sprites and a CanvasesController that owns them; the layer,
	/// next-layer and slow-down tests all start from it.
	/// </summary>
	void Canvases()
	{
		MainCamera(new Vector3(0, 0, -10));
		for (int i = 0; i < 3; i++) canvases[i] = Sprite("Canvas" + i, Vector3.zero).gameObject;
		Make("Canvases", Vector3.zero, typeof(CanvasesController)).GetComponent<CanvasesController>().canvases = canvases;
	}

	void LayersScene()
	{
		Canvases();
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		LightChange change = Trigger("LightChange", new Vector3(3, 0, 0), new Vector2(1, 2), typeof(LightChange)).GetComponent<LightChange>();
		lit[0] = Sprite("Tree", Vector3.zero);
		lit[1] = Sprite("Rock", Vector3.zero);
		lit[1].color = new Color(0.5f, 0.5f, 0.5f, 1);
		change.spritesToColor = new[] { lit[0].gameObject, lit[1].gameObject };
		change.colorsToColorTo = new[] { Color.red, Color.black };
		change.nextCanvasFix = Make("NextFix", Vector3.zero);
		change.prevCanvasFix = Make("PrevFix", Vector3.zero);
		LightChangeFix fix = Trigger("Fix", new Vector3(-3, 0, 0), new Vector2(1, 2), typeof(LightChangeFix)).GetComponent<LightChangeFix>();
		fix.expectedCanvas = 1;
		fix.nextCanvas = true;
		Trigger("SetCanvas", new Vector3(-7, 0, 0), new Vector2(1, 2), typeof(SetCanvas)).GetComponent<SetCanvas>().canvasIndex = 2;
		walker = PlayerBody(Vector3.zero).GetComponent<Rigidbody2D>();
	}

	/// <summary>
	/// True only when the given canvas is active and the other two are not, so it fails
	/// mid-transition while two layers are shown together.
	/// </summary>
	bool Only(int canvas)
	{
		for (int i = 0; i < 3; i++) if (canvases[i].activeSelf != (i == canvas)) return false;
		return true;
	}

	[Fact]
	public void LightChangeSwapsLayersAndColoursBothWaysTheFixAndZoneSetTheLayerAndAReloadStartsAtTheFirst()
	{
		// The handler stays subscribed, so LayersScene rebuilds the objects on the first load and
		// again on the reload near the end of the test.
		SceneManager.sceneLoaded += (scene, mode) => LayersScene();
		SceneManager.LoadScene(4);
		Run(0.5f);
		Assert.True(Only(0));
		Color[] start = { lit[0].color, lit[1].color };

		// Walking right from x 0 at 3 units a second carries the player through the LightChange
		// trigger at x 3.
		walker.velocity = new Vector2(3, 0);
		Run(1.5f);
		walker.velocity = Vector2.zero;
		Assert.Equal(1, CanvasesController.currentCanvas);
		// Just after the switch both the old and new layers are still active, since the change has
		// not finished.
		Assert.True(canvases[0].activeSelf && canvases[1].activeSelf);
		Run(2f);
		Assert.True(Only(1));
		Near(Color.red, lit[0].color);
		Near(Color.black, lit[1].color);

		// Walking back left through the same trigger returns to layer 0 and brings both sprites
		// back to their starting colours.
		walker.velocity = new Vector2(-3, 0);
		Run(1f);
		walker.velocity = Vector2.zero;
		Assert.Equal(0, CanvasesController.currentCanvas);
		Run(2.5f);
		Assert.True(Only(0) && canvases[0].GetComponent<SpriteRenderer>().color.a == 1f);
		Near(start[0], lit[0].color);
		Near(start[1], lit[1].color);

		// Walking on left passes the Fix trigger at x -3 and later the SetCanvas trigger at x -7;
		// the loop waits for layer 1 before measuring its scale.
		walker.velocity = new Vector2(-3, 0);
		while (CanvasesController.currentCanvas != 1) Simulation.Step();
		// The growth is checked against five thirds of the starting scale: from 1 the target is
		// about 1.667 and the midpoint 1.333, which the scale must not pass after 0.8 seconds.
		float from = canvases[1].transform.localScale.x, to = from * 5 / 3f;
		Run(0.8f);
		Assert.InRange(canvases[1].transform.localScale.x, from, (from + to) / 2);
		Run(2f);
		Assert.True(Only(2));

		// Reloading the scene must bring the static currentCanvas back to 0, even though it ended
		// at 2.
		SceneManager.LoadScene(4);
		Run(0.5f);
		Assert.Equal(0, CanvasesController.currentCanvas);
		Assert.True(Only(0));
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void NextLayerAtTheLastLayerKeepsItShown()
	{
		Canvases();
		Simulation.Step();
		CanvasesController.SetCanvas(2);
		// Asking for the next layer while the last one is shown must leave layer 2 alone and fully
		// opaque.
		CanvasesController.NextCanvas();
		Run(2.5f);
		Assert.True(Only(2) && canvases[2].GetComponent<SpriteRenderer>().color.a == 1f);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void RotatorsTurnNinetyDegreesASecondOnTheirAxisAndWay()
	{
		ConstantlyRotate right = Make("Gear", Vector3.zero, typeof(ConstantlyRotate)).GetComponent<ConstantlyRotate>();
		right.speed = 90;
		ConstantlyRotate left = Make("GearLeft", Vector3.zero, typeof(ConstantlyRotate)).GetComponent<ConstantlyRotate>();
		left.speed = 90;
		left.left = true;
		Make("Fan", Vector3.zero, typeof(RotateAnything)).GetComponent<RotateAnything>().speed = 90;
		Rotate3D coin = Make("Coin", Vector3.zero, typeof(Rotate3D)).GetComponent<Rotate3D>();
		coin.axis = 'y';
		coin.speed = 90;
		Run(1f);
		// After one second at 90 degrees a second the default turn lands at 270, that is minus 90,
		// while left turns to plus 90; the last argument compares to whole degrees.
		Assert.Equal(270f, right.transform.eulerAngles.z, 0);
		Assert.Equal(90f, left.transform.eulerAngles.z, 0);
		Assert.Equal(90f, GameObject.Find("Fan").transform.eulerAngles.z, 0);
		// A coin set to axis 'y' turns only about y and leaves z at 0.
		Assert.Equal(90f, coin.transform.eulerAngles.y, 0);
		Assert.Equal(0f, coin.transform.eulerAngles.z, 0);
	}

	[Fact]
	public void GrassMushroomAndTentacleGiveWayToThePlayerAndComeBackWhileFloatersStayInRange()
	{
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		string[] names = { "Grass", "Tentacle", "Shroom" };
		Transform[] plants = new Transform[3];
		for (int i = 0; i < 3; i++)
			plants[i] = Trigger(names[i], new Vector3(2 + 2 * i, 0, 0), new Vector2(1, 2), i == 2 ? typeof(ShroomWiggle) : typeof(GrassWiggle)).transform;
		plants[1].GetComponent<GrassWiggle>().tentacle = true;
		FloatUpDown floater = Make("Floater", new Vector3(0, 3, 0), typeof(FloatUpDown)).GetComponent<FloatUpDown>();
		floater.amplitude = 1;
		floater.speed = 90;
		Hover hover = Make("Hover", new Vector3(0, 6, 0), typeof(Hover)).GetComponent<Hover>();
		hover.amplitude = 1;
		hover.period = 0.5f;
		DoorDecorMovement decor = Make("Decor", new Vector3(0, 9, 0)).AddComponent<DoorDecorMovement>();
		decor.tweenPosition = true;
		decor.minimumOffsetX = decor.maximumOffsetX = 1;
		decor.positionSpeed = 1;
		// The player runs right at 3 units a second through all three plants.
		PlayerBody(Vector3.zero).GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);

		float[] most = new float[3];
		float[] low = { 9, 9, 9 }, high = { -9, -9, -9 };
		for (int f = 0; f < 360; f++)
		{
			Simulation.Step();
			// Records for each plant the largest distance its scale reaches from one, showing how
			// far it squashed.
			for (int i = 0; i < 3; i++) most[i] = System.Math.Max(most[i], (plants[i].localScale - Vector3.one).magnitude);
			// Offsets are taken from each object's start: the floater from y 3, the hover from y
			// 6, and the decor from x 0.
			float[] y = { floater.transform.position.y - 3, hover.transform.position.y - 6, decor.transform.position.x };
			for (int i = 0; i < 3; i++) { low[i] = System.Math.Min(low[i], y[i]); high[i] = System.Math.Max(high[i], y[i]); }
		}
		Assert.True(most[0] > 0.05f && most[1] > 0.008f && most[2] > 0.03f);
		// Once the player has passed, every plant's scale must be exactly back at one.
		foreach (Transform plant in plants) Assert.Equal(Vector3.one, plant.localScale);
		// The floater stays between its start and one unit above it, while the hover swings a full
		// unit both up and down.
		Assert.True(low[0] > -0.01f && low[0] < 0.05f && high[0] > 0.95f && high[0] < 1.01f);
		Assert.True(low[1] < -0.95f && high[1] > 0.95f);
		Assert.True(low[2] < 0.05f && high[2] > 0.95f);
		Assert.Empty(Simulation.Errors);
	}

	// With both on one camera VignetteBeat pulls the intensity back to its start every frame, so
	// the zone's camera and the beating one are two cameras here.
	[Fact]
	public void VignetteZoneDeepensTheVignetteAndABeatPulsesItTwiceToThreeTimes()
	{
		Vignette mood = MainCamera(new Vector3(0, 0, -10)).gameObject.AddComponent<Vignette>();
		mood.intensity = 0.2f;
		Vignette beat = Make("EndingCamera", Vector3.zero, typeof(Vignette)).GetComponent<Vignette>();
		beat.intensity = 0.2f;
		beat.gameObject.AddComponent<VignetteBeat>();
		ChangeVignetting zone = Trigger("Mood", Vector3.zero, new Vector2(2, 2), typeof(ChangeVignetting)).GetComponent<ChangeVignetting>();
		zone.targetIntensity = 0.5f;
		zone.mainCam = mood.gameObject;
		// With no gravity the player stays inside the vignette zone at the origin for the whole
		// run.
		PlayerBody(Vector3.zero).GetComponent<Rigidbody2D>().gravityScale = 0;
		Simulation.Step();
		// The pulse counting below expects this call to give two pulses peaking between 0.55 and
		// 0.6.
		VignetteBeat.Beat(2, 5, 5);

		int beats = 0;
		float peak = 0, last = beat.intensity;
		for (int f = 0; f < 300; f++)
		{
			Simulation.Step();
			// A pulse is counted each time the intensity crosses upward through 0.5.
			if (last < 0.5f && beat.intensity >= 0.5f) beats++;
			last = beat.intensity;
			peak = System.Math.Max(peak, beat.intensity);
		}
		Assert.Equal(2, beats);
		Assert.InRange(peak, 0.55f, 0.6f);
		// After the pulses the beating camera settles back to its starting 0.2, while the zone has
		// moved the main camera to its target of 0.5.
		Assert.Equal(0.2f, beat.intensity, 2);
		Assert.Equal(0.5f, mood.intensity, 1);
	}

	[Fact]
	public void ThunderFlashesTwiceEveryTwoToThreeSecondsAndLightningJittersUnlessPaused()
	{
		// Only this thunder strikes on its own, with a 2 to 3 second cooldown; the second one
		// keeps its defaults and waits for the static flag.
		SpriteRenderer sky = Sprite("Thunder", Vector3.zero, typeof(AudioSource), typeof(ThunderBehaviour));
		ThunderBehaviour thunder = sky.GetComponent<ThunderBehaviour>();
		thunder.randomlyStrike = true;
		thunder.cooldownTimeMin = 2;
		thunder.cooldownTimeMax = 3;
		SpriteRenderer once = Sprite("Flash", Vector3.zero, typeof(AudioSource), typeof(ThunderBehaviour));
		List<float> flashes = new List<float>();
		float last = 0;
		for (int f = 0; f < 600; f++)
		{
			Simulation.Step();
			// A flash is counted when alpha rises by more than 0.3 in a single step.
			if (sky.color.a > last + 0.3f) flashes.Add(Time.time);
			last = sky.color.a;
		}
		Assert.InRange(flashes.Count, 8, 10);
		// Flashes come in pairs: odd gaps are the short one inside a pair, even gaps the cooldown
		// between pairs; for flashes at 1.0, 1.42, 3.5 and 3.93 the gaps 0.42, 2.08 and 0.43 all
		// pass.
		for (int i = 1; i < flashes.Count; i++) Assert.InRange(flashes[i] - flashes[i - 1], i % 2 == 1 ? 0.4f : 1.6f, i % 2 == 1 ? 0.45f : 2.65f);
		Assert.True(sky.GetComponent<AudioSource>().isPlaying && once.color.a == 0f);
		// Setting the shared strike flag must flash the idle thunder within one step and be
		// cleared again.
		ThunderBehaviour.strike = true;
		Simulation.Step();
		Assert.True(once.color.a > 0.9f && !ThunderBehaviour.strike);

		LineRenderer line = Make("Lightning", Vector3.zero, typeof(LineRenderer), typeof(ProceduralLightning)).GetComponent<LineRenderer>();
		// Nine points along the x axis at y 0, which the lightning should displace only
		// vertically.
		for (int i = 0; i < 9; i++) line.SetPosition(i, new Vector3(i, 0, 0));
		line.GetComponent<ProceduralLightning>().enabled = true;
		Run(1f);
		// Every point but the first moves off zero in y, stays within 5.5 of it and keeps its x.
		for (int i = 1; i < 9; i++) Assert.True(line.GetPosition(i).y != 0 && System.Math.Abs(line.GetPosition(i).y) <= 5.5f && line.GetPosition(i).x == i);
		Assert.Equal(Vector3.zero, line.GetPosition(0));
		// While paused the lightning must not redraw, so a point read at the start of the pause is
		// unchanged after it.
		PauseGame.paused = true;
		Vector3 frozen = line.GetPosition(1);
		Run(0.5f);
		PauseGame.paused = false;
		Assert.Equal(frozen, line.GetPosition(1));
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void SlowDownZoneStopsTheFallForTwoSecondsOnTheNextLayerThenGivesItBack()
	{
		Canvases();
		// The slow-down trigger is 4 wide and sits 2 below the player, so the fall reaches it.
		Trigger("SlowDown", new Vector3(0, -2, 0), new Vector2(4, 1), typeof(TimeSlowDown)).GetComponent<TimeSlowDown>().fixedDuration = 2;
		GameObject player = PlayerBody(Vector3.zero);
		player.AddComponent<SetPlyFall>().fallSpeed = 5;
		Rigidbody2D body = player.GetComponent<Rigidbody2D>();
		body.velocity = new Vector2(3, -5);
		Animator anim = player.GetComponent<Animator>();
		while (!SetPlyFall.stop) Simulation.Step();
		Assert.Equal(1, CanvasesController.currentCanvas);
		Assert.True(anim.GetBool("timeSlowed"));
		Run(0.5f);
		// Half a second in the velocity is dropping but not yet zero; by one second it is near
		// zero.
		Assert.InRange(body.velocity.magnitude, 0.01f, 5.8f);
		Run(0.5f);
		Assert.True(body.velocity.magnitude < 0.1f);
		// At 1.9 seconds the stop still holds and by 2.1 it has ended, matching fixedDuration of
		// 2.
		Run(0.9f);
		Assert.True(SetPlyFall.stop && anim.GetBool("timeSlowed"));
		Run(0.2f);
		Assert.False(SetPlyFall.stop || anim.GetBool("timeSlowed"));
		Assert.Equal(0, CanvasesController.currentCanvas);
		// On release the layer returns to 0 and the fall resumes at the set fallSpeed of 5
		// downward.
		Assert.Equal(-5f, body.velocity.y, 0);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void CleanUpScriptsRemoveTheirObjectsOnTimeOrPastTheLine()
	{
		// Debris should go after 2 seconds, the rock once it passes x 10 moving right at 4 units a
		// second, and the smoke after fading.
		Make("Debris", Vector3.zero, typeof(SelfDestruct)).GetComponent<SelfDestruct>().time = 2;
		GameObject rock = Make("Rock", Vector3.zero, typeof(Rigidbody2D), typeof(DestroySelfWorldPosition));
		rock.GetComponent<Rigidbody2D>().gravityScale = 0;
		rock.GetComponent<Rigidbody2D>().velocity = new Vector2(4, 0);
		rock.GetComponent<DestroySelfWorldPosition>().right = true;
		rock.GetComponent<DestroySelfWorldPosition>().worldPosition = new Vector3(10, 0, 0);
		SpriteRenderer smoke = Sprite("Smoke", Vector3.zero, typeof(FadeOutAfterTime));
		smoke.GetComponent<FadeOutAfterTime>().time = 1;
		Run(1.1f);
		Assert.InRange(smoke.color.a, 0.05f, 0.95f);
		Run(0.8f);
		// These null checks use Unity's overloaded comparison, so a destroyed object compares
		// equal to null.
		Assert.True(GameObject.Find("Debris") != null && smoke != null && rock != null);
		Run(0.2f);
		Assert.True(GameObject.Find("Debris") == null && smoke == null);
		// At 2.1 seconds the rock has only reached about x 8.4; by 2.7 seconds it is near 10.8 and
		// past the line.
		Assert.True(rock != null && rock.transform.position.x <= 10);
		Run(0.6f);
		Assert.True(rock == null);
	}

	[Fact]
	public void EachRandomFrameClipStartsPlayingSomewhereInItsFortyFrames()
	{
		List<GAFMovieClip> clips = new List<GAFMovieClip>();
		for (int i = 0; i < 3; i++)
		{
			GameObject go = Make("Bush" + i, Vector3.zero);
			// Each clip spans frames 0 to 39, the forty frames the start frame is drawn from.
			clips.Add(Clip<GAFMovieClip>(go, "Sway", 0, 39));
			go.AddComponent<PlayOnRandomFrame>();
		}
		Simulation.Step();
		Assert.All(clips, c => Assert.True(c.isPlaying() && c.currentFrameNumber < 40));
		// Passes unless all three clips landed on the same frame, since distinct frames are not
		// guaranteed.
		Assert.True(clips[0].currentFrameNumber != clips[1].currentFrameNumber || clips[1].currentFrameNumber != clips[2].currentFrameNumber);
	}

	[Fact]
	public void SongChangerCrossFadesAndASoundGetsLouderStepByStepAsThePlayerNears()
	{
		AudioSource[] songs = new AudioSource[2];
		for (int i = 0; i < 2; i++) songs[i] = Make("Song" + i, Vector3.zero, typeof(AudioSource), typeof(SetAudioVolumeFromOptions)).GetComponent<AudioSource>();
		songs[0].Play();
		songs[1].clip = Sound("Song1", 4);
		SongChanger changer = Trigger("SongChanger", new Vector3(2, 0, 0), new Vector2(1, 2), typeof(SongChanger)).GetComponent<SongChanger>();
		changer.songToStop = songs[0];
		changer.nextSong = songs[1];
		changer.fadeOutTime = changer.fadeInTime = 1;
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		GameObject player = PlayerBody(Vector3.zero);
		SoundEffectFades effect = Waterfall(new Vector3(12, 6.5f, 0), player);
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
		// The player reaches the changer at x 2 mid-way, backs out and re-enters; the crossfade
		// must still end with only the second song playing.
		Run(0.8f);
		Assert.True(songs[0].volume < 0.9f && songs[1].isPlaying && songs[1].volume < 0.9f);
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(-3, 0);
		Run(0.7f);
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
		Run(1f);
		Assert.True(!songs[0].isPlaying && songs[1].isPlaying);

		List<float> steps = new List<float>();
		// Records each new volume of the waterfall as the player keeps walking toward it at x 12,
		// stopping at full volume or after 200 steps.
		for (int f = 0; f < 200 && effect.soundToPlay.volume < 1f; f++)
		{
			Simulation.Step();
			if (steps.Count == 0 || steps[steps.Count - 1] != effect.soundToPlay.volume) steps.Add(effect.soundToPlay.volume);
		}
		// Volumes are rounded to two places so float error does not break the expected steps of
		// 0.2.
		Assert.Equal(new[] { 0f, 0.2f, 0.4f, 0.6f, 0.8f, 1f }, steps.ConvertAll(v => (float)System.Math.Round(v, 2)));
		while (Time.time < 5.5f) Simulation.Step();
		Assert.False(songs[1].isPlaying);
		Assert.Empty(Simulation.Errors);
	}

	// A sound zone 1 by 2 in size: full volume within 0.5 of it, 0.2 less each unit further.
	static SoundEffectFades Waterfall(Vector3 position, GameObject player)
	{
		SoundEffectFades effect = Trigger("Waterfall", position, new Vector2(1, 2), typeof(AudioSource), typeof(SoundEffectFades)).GetComponent<SoundEffectFades>();
		effect.player = player;
		effect.soundToPlay = effect.GetComponent<AudioSource>();
		effect.minimalDistance = 0.5f;
		effect.distanceStep = 1;
		effect.maxVolume = 1;
		effect.volumeStep = 0.2f;
		return effect;
	}

	[Fact]
	public void ASoundBesideItsZoneAndWithinItsHeightGoesByTheSideDistance()
	{
		// This player has no body and is moved only by setting its position between steps.
		GameObject player = Make("Player", new Vector3(10, 0, 0));
		SoundEffectFades effect = Waterfall(Vector3.zero, player);
		Simulation.Step();
		Assert.Equal(0f, effect.soundToPlay.volume);
		player.transform.position = new Vector3(3, 0, 0);
		Simulation.Step();
		// Three units to the side within the zone's height gives 0.6, two steps of 0.2 below full;
		// ten units above gives nothing.
		Assert.Equal(0.6f, effect.soundToPlay.volume, 2);
		player.transform.position = new Vector3(0, 10, 0);
		Simulation.Step();
		Assert.Equal(0f, effect.soundToPlay.volume);
	}
}
