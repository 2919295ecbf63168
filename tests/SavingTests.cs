/*
 * Drives game scripts through simulated frames and key taps and checks what they persist: SaveGame
 * text files, PlayerPrefs keys, static player flags and Steam achievements. Each test builds its
 * own objects with the inherited helpers (Make, Trigger, PlayerBody, UI, Run, Tap) and the small
 * builders here. Tests that reload a level register a SceneManager.sceneLoaded handler, which
 * rebuilds the level on every load, including reloads caused by death or debug keys. That handler
 * reassigns captured locals such as ply, and Reloaded watches that same variable through a ref to
 * notice the rebuild.
 */
using System.IO;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// B. Saving, checkpoints and progress.
public class SavingTests : Host
{
	/// <summary>
	/// Steamworks reports the unlock state through the out argument. The call's own return value is
	/// discarded, so only got decides the result.
	/// </summary>
	static bool Achieved(string id)
	{
		bool got;
		SteamUserStats.GetAchievement(id, out got);
		return got;
	}

	/// <summary>
	/// Compares positions with a 0.05 unit tolerance, because positions that pass through physics
	/// can drift slightly from the exact target. The failure message shows both vectors.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.05f, "expected " + expected + ", was " + actual);
	}

	// Runs until the scene's player has been built again and started (at most 5 s).
	static void Reloaded(ref GameObject ply)
	{
		// Because ply is passed by ref, the loop sees it the moment the sceneLoaded handler
		// assigns the rebuilt player to the captured variable. It fails if that takes more than
		// 300 steps. The extra step lets the new player run its first update before the test reads
		// it.
		GameObject old = ply;
		for (int i = 0; i < 300 && ply == old; i++) Simulation.Step();
		Assert.True(ply != old);
		Simulation.Step();
	}

	/// <summary>
	/// Deactivates and returns the same object so it can be chained inside an expression.
	/// </summary>
	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	[Fact]
	public void SaveFileRewritesAKeyInPlaceAndTheDebugKeyWritesItsKeys()
	{
		string dir = Application.persistentDataPath + "/";
		SaveGame.SetInt("melon", 555);
		SaveGame.SetInt("a", 4);
		// Rewriting melon keeps it on the first line instead of appending a second entry. No
		// temp.txt is left behind afterwards.
		SaveGame.SetInt("melon", 999);
		Assert.Equal(new[] { "melon 999", "a 4" }, File.ReadAllLines(dir + "savefile.txt"));
		Assert.False(File.Exists(dir + "temp.txt"));
		Assert.Equal(999, SaveGame.GetInt("melon"));
		// A key that was never set reads as 0.
		Assert.Equal(0, SaveGame.GetInt("x"));

		// Setting the same progress twice leaves a single line, not a duplicate.
		SaveGame.Achievement_SetProgress("Paper1", 1);
		SaveGame.Achievement_SetProgress("Paper1", 1);
		Assert.Equal(new[] { "Paper1 1" }, File.ReadAllLines(dir + "achievementProgress.txt"));
		Assert.False(File.Exists(dir + "achTemp.txt"));

		// WeaselTest needs both switches, both texts and the dialogue assigned before it runs. The
		// switches start inactive.
		WeaselTest weasel = Make("Weasel", Vector3.zero, typeof(AudioSource), typeof(WeaselTest)).GetComponent<WeaselTest>();
		weasel.agreeSwitch = Inactive(Make("Agree", Vector3.zero, typeof(SwitchActivator))).GetComponent<SwitchActivator>();
		weasel.disagreeSwitch = Inactive(Make("Disagree", Vector3.zero, typeof(SwitchActivator))).GetComponent<SwitchActivator>();
		weasel.agreeText = Make("AgreeText", Vector3.zero);
		weasel.disagreeText = Make("DisagreeText", Vector3.zero);
		weasel.roomLeavingDialogue = Make("RoomLeaving", Vector3.zero);
		// The M key appends two more keys after the existing ones and leaves the earlier lines and
		// their order as they were.
		Tap(KeyCode.M);
		Assert.Equal(new[] { "melon 999", "a 4", "lololololol 222", "mamamamamamamam 666" }, File.ReadAllLines(dir + "savefile.txt"));
	}

	// A note on a trigger, with its icon, the shared note GUI and the level fade.
	static PaperInteract Paper(int note, GameObject ply, Image gui, Text guiText, Image fade)
	{
		// Note n sits at x = n * 10, so five notes lie at 10, 20, ... 50 and their 2x2 triggers
		// never overlap. The reflected bool field (note3 for n = 3) chooses which note's text the
		// localisation shows in the shared Text.
		GameObject paper = Trigger("Paper" + note, new Vector3(note * 10, 0, 0), new Vector2(2, 2), typeof(PaperInteract), typeof(LocalisationForNotes));
		PaperInteract interact = paper.GetComponent<PaperInteract>();
		interact.interactIcon = Make("Icon" + note, Vector3.zero);
		interact.paperGUI = gui.gameObject;
		interact.paperGUIText = guiText.gameObject;
		interact.LevelFade = fade;
		interact.ply = ply;
		LocalisationForNotes loc = paper.GetComponent<LocalisationForNotes>();
		typeof(LocalisationForNotes).GetField("note" + note).SetValue(loc, true);
		loc.textCanvas = guiText;
		return interact;
	}

	[Fact]
	public void ANoteOpensInTheSavedLanguageFreezesThePlayerAndFiveNotesUnlockALifeStory()
	{
		// The language is stored before any note is built, so the localisation reads German.
		PlayerPrefs.SetString("Language", "German");
		GameObject ply = PlayerBody(Vector3.zero);
		ply.GetComponent<Rigidbody2D>().gravityScale = 0;
		// The note GUI and its text start inactive, so any later activeSelf check shows that a
		// note opened them.
		Image gui = Inactive(UI<Image>("PaperGUI", Vector3.zero).gameObject).GetComponent<Image>();
		Text text = Inactive(UI<Text>("PaperGUIText", Vector3.zero).gameObject).GetComponent<Text>();
		Image fade = UI<Image>("LevelFade", Vector3.zero);
		PaperInteract[] papers = new PaperInteract[5];
		for (int i = 0; i < 5; i++) papers[i] = Paper(i + 1, ply, gui, text, fade);
		// The player is at the origin, outside every note trigger. Pressing E there opens nothing
		// and records no progress, even with a pause menu present.
		MenusTests.PauseMenu();
		Simulation.Step();
		Tap(KeyCode.E);
		Assert.False(gui.gameObject.activeSelf);
		Assert.Equal(0, SaveGame.Achievement_GetProgress("Paper1"));

		for (int i = 0; i < 5; i++)
		{
			Assert.False(Achieved("A_LIFE_STORY"));
			// Standing on a note for 1.1 s lets its icon grow to full scale before E is pressed.
			ply.transform.position = papers[i].transform.position;
			Run(1.1f);
			Assert.Equal(1f, papers[i].interactIcon.transform.localScale.x, 3);
			Tap(KeyCode.E);
			Assert.True(gui.gameObject.activeSelf);
			// While a note is open, movement is blocked and the body is kinematic.
			Assert.False(PlayerBehaviour.canPlyMove);
			Assert.True(ply.GetComponent<Rigidbody2D>().isKinematic);
			Run(1f);
			// Only the first note's German text is checked against a known opening.
			if (i == 0) Assert.StartsWith("Mama hat heute", text.text);
			Assert.Equal(1, SaveGame.Achievement_GetProgress("Paper" + (i + 1)));
			Tap(i == 4 ? KeyCode.Escape : KeyCode.E);	// Escape closes a note too, without pausing
			Assert.True(PlayerBehaviour.canPlyMove);
			Assert.False(PauseGame.paused);
			// After closing, 1.2 s lets the GUI hide. The player is then moved to x = -10, outside
			// every trigger, so the next note is entered fresh.
			Run(1.2f);
			Assert.False(gui.gameObject.activeSelf);
			ply.transform.position = new Vector3(-10, 0, 0);
			Run(0.2f);
		}
		// Each of the five notes has now recorded progress 1, and only then is the achievement
		// set.
		Assert.True(Achieved("A_LIFE_STORY"));
		Assert.Empty(Simulation.Errors);
	}

	// A player that can die: PlayerBehaviour with its death particles and flare.
	static GameObject MortalPlayer(Vector3 position)
	{
		// Dying needs a death particle system on the player and a DeathFlare child with a
		// LensFlare.
		GameObject ply = Player(position);
		ply.GetComponent<PlayerBehaviour>().deathParticles = ply.AddComponent<ParticleSystem>();
		Child(ply, "DeathFlare", Vector3.zero, typeof(LensFlare));
		return ply;
	}

	[Fact]
	public void ACheckpointSavesItsPositionAndTheReloadedLevelStartsThereWithTheSavedGravity()
	{
		// Both prefs are written before the load, so the rebuilt player starts with gravity -1.
		PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
		Checkpoint.SetGravityInPrefs(-1);
		GameObject ply = null;
		Camera cam = null;
		// The handler runs on every load, including the reload after death, and assigns fresh
		// objects to the captured ply and cam.
		SceneManager.sceneLoaded += (s, m) =>
		{
			ply = MortalPlayer(new Vector3(-3, 0, 0));
			ply.GetComponent<PlayerBehaviour>().listenCheckpoints = true;
			ply.GetComponent<PlayerBehaviour>().canInvertGravity = true;
			cam = MainCamera(new Vector3(-3, 0, -10));
			cam.gameObject.AddComponent<EdgeCollider2D>().offset = new Vector2(-9, 0);
			cam.gameObject.AddComponent<CameraFollowPlayer>().Player = ply;
			OnTriggerKinematic cp = Trigger("CheckpointTrigger", new Vector3(5, 0, 0), new Vector2(1, 2), typeof(OnTriggerKinematic)).GetComponent<OnTriggerKinematic>();
			cp.checkpointToActivate = Inactive(Make("Checkpoint", new Vector3(5, 2, 0)));
			Trigger("Spikes", new Vector3(10, 0, 0), new Vector2(1, 2), typeof(DeathTouch)).GetComponent<DeathTouch>().blankDeath = true;
		};
		SceneManager.LoadScene(4);
		Simulation.Step();
		Simulation.Step();
		// The player built at x = -3 ends up at the origin. The camera follows x and y but keeps z
		// = -10, giving (0, 0, -10).
		Near(Vector3.zero, ply.transform.position);
		Assert.Equal(new Vector3(0, 0, -10), cam.transform.position);
		Assert.Equal(-1f, ply.GetComponent<Rigidbody2D>().gravityScale);
		// Gravity is reset to 1 so that a -1 after the reload can only come from the saved pref.
		ply.GetComponent<Rigidbody2D>().gravityScale = 1;

		// Entering the trigger at x = 5 stores the checkpoint object's position (5, 2, 0), not the
		// trigger's or the player's.
		ply.transform.position = new Vector3(5, 0, 0);
		Run(0.1f);
		Assert.Equal(new Vector3(5, 2, 0), new Vector3(PlayerPrefs.GetFloat("checkpointX"), PlayerPrefs.GetFloat("checkpointY"), PlayerPrefs.GetFloat("checkpointZ")));
		// The spikes at x = 10 have blankDeath set; touching them sets the static dead flag.
		ply.transform.position = new Vector3(10, 0, 0);
		Run(0.1f);
		Assert.True(PlayerBehaviour.dead);
		Reloaded(ref ply);
		// The rebuilt player starts at the checkpoint, and the camera follows to (5, 2, -10).
		Near(new Vector3(5, 2, 0), ply.transform.position);
		Assert.Equal(new Vector3(5, 2, -10), cam.transform.position);
		Assert.Equal(-1f, ply.GetComponent<Rigidbody2D>().gravityScale);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void AnOtherworldCheckpointSavesFacingAndGravityOnlyForAGravityPlayerAndF1SkipsToTheNext()
	{
		PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1);
		GameObject ply = null;
		AudioSource song = null;
		// The handler reads canInvert on each load, so the player built after the reload gets
		// whatever value the test set last.
		bool canInvert = false;
		SceneManager.sceneLoaded += (s, m) =>
		{
			ply = MortalPlayer(new Vector3(-3, 0, 0));
			ply.GetComponent<PlayerBehaviour>().listenCheckpoints = true;
			ply.GetComponent<PlayerBehaviour>().canInvertGravity = canInvert;
			song = Make("Song", Vector3.zero, typeof(AudioSource), typeof(SetAudioVolumeFromOptions)).GetComponent<AudioSource>();
			CheckpointOtherworld cp = Trigger("Checkpoint", new Vector3(5, 2, 0), new Vector2(1, 2), typeof(CheckpointOtherworld)).GetComponent<CheckpointOtherworld>();
			cp.songToPlay = song;
			cp.startGravity = -1;
			cp.sideFacing = -1;
			cp.nextCheckpoint = Make("Next", new Vector3(20, 3, 0));
			Trigger("Spikes", new Vector3(10, 0, 0), new Vector2(1, 2), typeof(DeathTouch)).GetComponent<DeathTouch>().blankDeath = true;
		};
		SceneManager.LoadScene(5);
		Simulation.Step();
		Run(0.1f);
		ply.transform.position = new Vector3(5, 2, 0);
		Run(0.1f);
		// The checkpoint stores its own position and sideFacing -1. No gravity key is written
		// while the player cannot invert gravity.
		Assert.Equal(new Vector3(5, 2, 0), CheckpointsGeneralOtherworld.GetPositionFromPrefsOtherworld());
		Assert.Equal(-1f, CheckpointsGeneralOtherworld.GetFacingSideFromPrefsOtherworld());
		Assert.False(PlayerPrefs.HasKey("checkpointGravityOtherworld"));
		Assert.True(song.isPlaying);

		// Leaving to (0, 5) and re-entering with inversion enabled fires the checkpoint again, and
		// it now stores gravity -1.
		ply.transform.position = new Vector3(0, 5, 0);
		Run(0.1f);
		ply.GetComponent<PlayerBehaviour>().canInvertGravity = canInvert = true;
		ply.transform.position = new Vector3(5, 2, 0);
		Run(0.1f);
		Assert.Equal(-1f, CheckpointsGeneralOtherworld.GetGravityFromPrefsOtherworld());
		ply.transform.position = new Vector3(10, 0, 0);
		Reloaded(ref ply);
		Near(new Vector3(5, 2, 0), ply.transform.position);
		Assert.Equal(-1f, ply.GetComponent<PlayerBehaviour>().sideFacing);
		Assert.Equal(-1f, ply.GetComponent<Rigidbody2D>().gravityScale);
		// The reloaded player gets the saved facing and gravity, and the static invertedGravity
		// flag is set.
		Assert.True(PlayerBehaviour.invertedGravity);

		Run(1.1f);
		// After the 1.1 s wait, F1 reloads the level with the player at nextCheckpoint, (20, 3,
		// 0).
		Tap(KeyCode.F1);
		Reloaded(ref ply);
		Near(new Vector3(20, 3, 0), ply.transform.position);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void ALevelSavesItselfAsTheResumePointAndItsWhiteFadeClearsAndGoesAt8Seconds()
	{
		SceneManager.LoadScene(8);
		Simulation.Step();
		// Level3Start in scene 8 stores 8 as the float levelToLoad.
		Make("Level3Start", Vector3.zero, typeof(Level3Start));
		Simulation.Step();
		Assert.Equal(8f, PlayerPrefs.GetFloat("levelToLoad"));

		SceneManager.LoadScene(6);
		Simulation.Step();
		// This intro is created before the seen flag exists and stays active. The one created
		// after the flag is set is gone within 4 s.
		GameObject firstVisit = Make("Intro", Vector3.zero, typeof(ACT2Intro));
		Image fade = UI<Image>("Fade", Vector3.zero);
		fade.color = Color.clear;
		// The fade starts clear and its own Image is the faded target. One step later it is opaque
		// white (r = 1, a > 0.95).
		fade.gameObject.AddComponent<LevelFade>().blackFade = fade;
		Simulation.Step();
		Assert.Equal(6f, PlayerPrefs.GetFloat("levelToLoad"));
		Assert.True(firstVisit.activeSelf);
		Assert.True(fade.color.a > 0.95f && fade.color.r == 1f);
		PlayerPrefs.SetFloat("NePustajIntroAnimacijuLevel2", 1);
		GameObject seen = Make("Intro", Vector3.zero, typeof(ACT2Intro));
		Run(4f);
		Assert.False(seen.activeSelf);
		Assert.True(fade.color.a < 0.05f);
		// The fade is cleared by 4 s and still exists at 7.8 s. It is destroyed by 8.1 s, on
		// either side of the 8 s mark.
		Run(3.8f);
		Assert.True(fade != null);
		Run(0.3f);
		Assert.True(fade == null);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void SeenFlagsSkipTheIntrosOnReloadAndDebugModeSetsFlagsLoadsScenesAndWipesPrefs()
	{
		SceneManager.LoadScene(4);
		Simulation.Step();
		// The DisableIntroAnimation flags are all true. Entering the trigger writes 1 to each of
		// the six keys and turns on listenCheckpoints.
		DisableIntroAnimation seen = Trigger("Seen", new Vector3(5, 0, 0), new Vector2(1, 2), typeof(DisableIntroAnimation)).GetComponent<DisableIntroAnimation>();
		seen.iskakanjeIzPodaAnimacija = seen.introAnimacija = seen.introAnimacijaLevel2 = true;
		seen.otherworldLevel1Start = seen.otherworldLevel2Start = seen.otherworldLevel3Start = true;
		GameObject ply = Player(new Vector3(0, 0, 0));
		Simulation.Step();
		ply.transform.position = new Vector3(5, 0, 0);
		Run(0.1f);
		foreach (string key in new[] { "NePustajIskakanjeVise", "NePustajIntroAnimaciju", "NePustajIntroAnimacijuLevel2", "NePustajIntroAnimacijuOtherworldLevel1", "NePustajIntroAnimacijuOtherworldLevel2", "NePustajIntroAnimacijuOtherworldLevel3" })
			Assert.Equal(1f, PlayerPrefs.GetFloat(key));
		Assert.True(ply.GetComponent<PlayerBehaviour>().listenCheckpoints);

		SceneManager.LoadScene(4);
		Simulation.Step();
		// Ground lies under the rebuilt player. A player created with listenCheckpoints true keeps
		// it after starting, and canGlide turns true.
		Ground(new Vector3(0, -1, 0), new Vector2(4, 1));
		ply = Player(new Vector3(0, 0, 0));
		ply.GetComponent<PlayerBehaviour>().listenCheckpoints = true;
		Simulation.Step();
		Assert.True(ply.GetComponent<PlayerBehaviour>().listenCheckpoints);
		Assert.True(PlayerBehaviour.canGlide);

		Make("Debug", Vector3.zero, typeof(DebugMode));
		// With DebugMode present, Delete removes the stored intro flags.
		Tap(KeyCode.Delete);
		Assert.False(PlayerPrefs.HasKey("NePustajIntroAnimaciju"));

		SceneManager.LoadScene(3);
		Simulation.Step();
		// The actI_nePustajIskakanje option writes only its own key on the first step. F2 then
		// leaves scene 3 for scene 4 within 1.1 s.
		Make("Debug", Vector3.zero, typeof(DebugMode)).GetComponent<DebugMode>().actI_nePustajIskakanje = true;
		Simulation.Step();
		Assert.Equal(1f, PlayerPrefs.GetFloat("NePustajIskakanjeVise"));
		Assert.False(PlayerPrefs.HasKey("NePustajIntroAnimaciju"));
		Tap(KeyCode.F2);
		Run(1.1f);
		Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
		Assert.Empty(Simulation.Errors);
	}

	// A player standing still in a trigger that runs the given script.
	static T Entered<T>(Vector3 at) where T : Component
	{
		PlayerBody(at).GetComponent<Rigidbody2D>().gravityScale = 0;
		return Trigger(typeof(T).Name, at, new Vector2(1, 2), typeof(T)).GetComponent<T>();
	}

	[Fact]
	public void TheActEndClearsCheckpointsAndTheDemoExitsSaveAStartOrReturnToTheMenu()
	{
		SceneManager.sceneLoaded += (s, m) =>
		{
			// Only the LoadingScene gets a LevelLoader, with a fresh fade image.
			if (s.name == "LoadingScene") Make("Loader", Vector3.zero, typeof(LevelLoader)).GetComponent<LevelLoader>().fadeToBlack = UI<Image>("Fade", Vector3.zero);
		};
		SceneManager.LoadScene(4);
		Simulation.Step();
		// The checkpoint stored at (1, 2, 3) is deleted in the same step the player is found
		// inside EndActI. Scene 6 is active 1.2 s later.
		Checkpoint.SetPositionInPrefs(1, 2, 3);
		Entered<EndActI>(Vector3.zero);
		Simulation.Step();
		Assert.False(PlayerPrefs.HasKey("checkpointX"));
		Run(1.2f);
		Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
		Run(1f);

		// Both demo texts show at once. The checkpoint is written between 2.9 s and 3.1 s, and
		// scene 4 is active by 4.2 s.
		DemoTransporterToEnd demo = Entered<DemoTransporterToEnd>(Vector3.zero);
		demo.demo1 = UI<Text>("Demo1", Vector3.zero);
		demo.demo2 = UI<Text>("Demo2", Vector3.zero);
		demo.checkpointTo = Make("DemoStart", new Vector3(7, 1, 0));
		Simulation.Step();
		Assert.True(demo.demo1.enabled && demo.demo2.enabled);
		Run(2.9f);
		Assert.False(PlayerPrefs.HasKey("checkpointX"));
		Run(0.2f);
		Assert.Equal(new Vector3(7, 1, 0), CheckpointsGeneral.GetPositionFromPrefs());
		Run(1.1f);
		Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
		Run(1f);

		EndOfDemo end = Entered<EndOfDemo>(Vector3.zero);
		end.demoBlackImage = UI<Image>("Black", Vector3.zero);
		end.demoText = UI<Text>("DemoText", Vector3.zero);
		end.soullessText = UI<Text>("SoullessText", Vector3.zero);
		end.demoText.color = end.soullessText.color = end.demoBlackImage.color = Color.clear;
		end.pauseObject = Make("Pause", Vector3.zero);
		Simulation.Step();
		// The pause object is hidden on the first step.
		Assert.False(end.pauseObject.activeSelf);
		Run(6.8f);
		// At 6.8 s the texts and black image are nearly opaque. AutoFade.cube appears between 6.8
		// s and 7.1 s, and the main menu is active by 10.2 s.
		Assert.True(end.demoText.color.a > 0.95f && end.soullessText.color.a > 0.85f && end.demoBlackImage.color.a > 0.95f);
		Assert.True(AutoFade.cube == null);
		Run(0.3f);
		Assert.True(AutoFade.cube != null);
		Run(3.1f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void TheDarkCornerUnlocksOnEntryAndTheSessionScriptsSetTheirFlags()
	{
		// The player starts at x = 5, outside the 1x2 secret trigger at the origin, so nothing
		// unlocks until it enters.
		GameObject ply = PlayerBody(new Vector3(5, 0, 0));
		ply.GetComponent<Rigidbody2D>().gravityScale = 0;
		Trigger("Secret", Vector3.zero, new Vector2(1, 2), typeof(DarkCornersOfTheMind_Unlock));
		Run(0.1f);
		Assert.False(Achieved("DARK_CORNERS_OF_THE_MIND"));
		// The second pass re-enters after the unlock, and the achievement stays set.
		for (int i = 0; i < 2; i++)
		{
			ply.transform.position = new Vector3(0, 0, 0);
			Run(0.1f);
			Assert.True(Achieved("DARK_CORNERS_OF_THE_MIND"));
			ply.transform.position = new Vector3(5, 0, 0);
			Run(0.1f);
		}

		PlayerPrefs.SetInt("PlayerDied", 1);
		// GITGUD_START clears PlayerDied and sets FirstSession to 1. SET_NO_BREAKS, run
		// afterwards, sets FirstSession back to 0.
		Make("GitGud", Vector3.zero, typeof(GITGUD_START));
		Simulation.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerDied"));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstSession"));
		Make("NoBreaks", Vector3.zero, typeof(SET_NO_BREAKS));
		Simulation.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("FirstSession"));
	}

	// A caged hope piece: the trigger with FreeHopePiece, its prompt and its cage.
	static GameObject HopePiece(string name)
	{
		// The piece trigger holds a Cage child whose breaker gets front, base and back parts, a
		// Light with a Heart sprite under it, and a Prompt one unit up that is linked to the
		// breaker.
		GameObject piece = Trigger(name, Vector3.zero, new Vector2(2, 2), typeof(FreeHopePiece));
		GameObject cage = Child(piece, "Cage", Vector3.zero);
		FreeHopeBreakCage breaker = cage.AddComponent<FreeHopeBreakCage>();
		breaker.frontCage = Child(cage, "Front", Vector3.zero);
		breaker.baseCage = Child(cage, "Base", Vector3.zero);
		breaker.backCage = Child(cage, "Back", Vector3.zero);
		breaker.hopePiece = Child(cage, "Light", Vector3.zero, typeof(LensFlare));
		breaker.hopeHeart = Child(breaker.hopePiece, "Heart", Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		Child(piece, "Prompt", new Vector3(0, 1, 0), typeof(SpriteRenderer), typeof(FreeHopeText)).GetComponent<FreeHopeText>().breakCage = breaker;
		return piece;
	}

	[Fact]
	public void FreeingAHopePieceSavesItBreaksTheCageThanksThePlayerAndTheFifthUnlocksLiberator()
	{
		Text subtitles = Subtitles().subsTextObj;
		GameObject ply = PlayerBody(new Vector3(5, 0, 0));
		ply.GetComponent<Rigidbody2D>().gravityScale = 0;
		GameObject piece = HopePiece("HopePiece1");
		FreeHopeBreakCage cage = piece.GetComponentInChildren<FreeHopeBreakCage>();
		Transform prompt = piece.GetComponentInChildren<FreeHopeText>().transform, front = cage.frontCage.transform, light = cage.hopePiece.transform;
		// Five units away, the prompt stays near scale 0. Once inside the trigger it grows to
		// about 1.
		Run(1f);
		Assert.True(prompt.localScale.x < 0.05f);
		ply.transform.position = Vector3.zero;
		Run(1f);
		Assert.True(prompt.localScale.x > 0.95f);
		// E is pressed twice, yet the total is 1, so a second press on the same piece adds
		// nothing.
		Tap(KeyCode.E);
		Tap(KeyCode.E);
		Assert.Equal(1f, PlayerPrefs.GetFloat("HopePiece1"));
		Assert.Equal(1, PlayerPrefs.GetInt("HopePiecesTotal"));
		Run(1.5f);
		// Within 1.5 s the front cage slides left, the light rises and the prompt shrinks. One of
		// the four thank-you lines appears in the subtitles.
		Assert.True(front.position.x < -0.1f && light.position.y > 0.5f && prompt.localScale.x < 0.05f);
		Assert.Contains(subtitles.text, new[] { "That was one of my kind, thank you!", "Thank you for helping, Elin!", "You truly are wonderful, thanks!", "Thanks for saving her!" });
		// The piece still exists 9.5 s after freeing and is destroyed by 10.5 s.
		Run(8f);
		Assert.True(piece != null);
		Run(1f);
		Assert.True(piece == null);
		Assert.False(Achieved("LIBERATOR"));

		SceneManager.LoadScene(4);
		Simulation.Step();
		// The saved HopePiece1 key makes a newly built piece with that name deactivate on its
		// first step.
		piece = HopePiece("HopePiece1");
		Simulation.Step();
		Assert.False(piece.activeSelf);

		// Starting from a total of 4, freeing a fifth piece raises it to 5 and unlocks LIBERATOR.
		PlayerPrefs.SetInt("HopePiecesTotal", 4);
		PlayerBody(Vector3.zero).GetComponent<Rigidbody2D>().gravityScale = 0;
		HopePiece("HopePiece2");
		Run(0.5f);
		Tap(KeyCode.E);
		Assert.Equal(5, PlayerPrefs.GetInt("HopePiecesTotal"));
		Assert.True(Achieved("LIBERATOR"));
		Assert.Empty(Simulation.Errors);
	}
}
