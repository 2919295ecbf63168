/*
 * Exercises the title, pause, options, loading and checkpoint flows in a simulated Unity runtime.
 * Each test either loads a scene by build index or builds objects with the Host and Scenes
 * helpers. It then feeds keys, axes, joystick names and mouse input, advances time with Run or
 * Simulation.Step, and asserts on component state, PlayerPrefs and the recorded order of loaded
 * scene names. The static loads list is shared state: InBuild fills it through a sceneLoaded
 * handler, and later loads in the same test keep appending to it. Options, PauseMenu, Fullscreen,
 * CheckpointRoom, Door and Dialog build object trees that several tests reuse. Most tests finish
 * by requiring Simulation.Errors to be empty.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// A. Menus, options and loading.
public class MenusTests : Host
{
	/// <summary>
	/// Holds scene names in load order. InBuild replaces the list, so the expected sequences begin
	/// with the scene InBuild itself loaded, e.g. "Logo" for index 0.
	/// </summary>
	static List<string> loads;

	/// <summary>
	/// Starts a fresh record, hooks sceneLoaded, loads the build index and steps one frame, so the
	/// load has completed before the test adds its own objects.
	/// </summary>
	static void InBuild(int index)
	{
		loads = new List<string>();
		// The handler reads the static field each time it runs, so it appends to whatever list
		// loads holds at that moment.
		SceneManager.sceneLoaded += (s, m) => loads.Add(s.name);
		SceneManager.LoadScene(index);
		// Without this step the first recorded name would not be in place before the test starts
		// asserting on loads.
		Simulation.Step();
	}

	[Fact]
	public void LogoFadesInThenSplashLoadsOnceAfterFourSecondsOrAKey()
	{
		InBuild(0);
		// The logo is built after the load, so it belongs to the Logo scene; its renderer's alpha
		// is what the fade assertions read.
		SpriteRenderer logo = Make("Logo", Vector3.zero, typeof(SpriteRenderer), typeof(ElsaRoLogo), typeof(ScriptInsteadOfLogo)).GetComponent<SpriteRenderer>();
		// At 0.05 s the logo is partly in (alpha between 0.01 and 0.9). By 1.55 s it is opaque,
		// and at 4.05 s the active scene is still Logo.
		Run(0.05f);
		Assert.InRange(logo.color.a, 0.01f, 0.9f);
		Run(1.5f);
		Assert.Equal(1f, logo.color.a, 2);
		Run(2.5f);
		Assert.Equal("Logo", SceneManager.GetActiveScene().name);
		AutoFade.LoadLevel(5, 1, 1, Color.black);	// a second load during the fade is ignored
		// After 1.2 s exactly one Splash load is recorded, so the LoadLevel call to index 5 added
		// none, and the fade cube still exists.
		Run(1.2f);
		Assert.Equal(new[] { "Logo", "Splash" }, loads);
		Assert.True(AutoFade.cube != null);

		// This is the Splash scene's own object. With it present, the cube is gone within a
		// second, and a Space tap then records MainMenu within another second.
		Make("Splash", Vector3.zero, typeof(ScriptInsteadOfLogo));
		Run(1f);
		Assert.True(AutoFade.cube == null);
		Tap(KeyCode.Space);
		Run(1f);
		Assert.Equal(new[] { "Logo", "Splash", "MainMenu" }, loads);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void MainMenuKeysMoveTheHighlightAndOpenOptionsUntilTheMouseTakesFocus()
	{
		InBuild(2);
		// Scenes.Title supplies the title screen's four list buttons (Continue first), the options
		// button and the panels.
		TitleScreen t = Scenes.Title();
		Run(0.1f);
		Assert.False(Cursor.visible);
		Assert.False(t.buttons[0].gameObject.activeSelf);	// no save: Continue hidden
		// The first arrow press only highlights the first shown entry, here buttons[1] since
		// Continue is hidden; S then moves one entry down to buttons[2].
		Scenes.Key(KeyCode.DownArrow);
		Assert.True(t.buttons[1].selected);
		Scenes.Key(KeyCode.S);
		// After a second, the new entry's image has faded to almost full alpha and the old one's
		// to almost none.
		Run(1f);
		Assert.Equal(new[] { false, false, true, false }, Array.ConvertAll(t.buttons, b => b.selected));
		Assert.True(t.buttons[2].GetComponent<Image>().color.a > 0.9f);
		Assert.True(t.buttons[1].GetComponent<Image>().color.a < 0.1f);

		// Right moves focus from the list to the options button, which grows to scale 1.2 and
		// leaves no list entry selected. Return swaps the menu for the options screen, and Escape
		// brings back both menu and list.
		Scenes.Key(KeyCode.RightArrow);
		Run(0.5f);
		Assert.True(t.options.isOver);
		Assert.Equal(1.2f, t.options.transform.localScale.x, 2);
		Assert.All(t.buttons, b => Assert.False(b.selected));
		Tap(KeyCode.Return);
		Assert.True(t.optionsMenu.activeSelf);
		Assert.False(t.menu.activeSelf);
		Tap(KeyCode.Escape);
		Assert.False(t.optionsMenu.activeSelf);
		Assert.True(t.menu.activeSelf && t.list.activeSelf);

		Input.SetMousePosition(t.buttons[3].transform.position);	// the mouse takes focus
		Run(1f);
		// Hovering a list entry takes focus back from the options button and lights that entry.
		Assert.False(t.options.isOver);
		Assert.True(t.buttons[3].GetComponent<Image>().color.a > 0.9f);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void AFirstPadPushOnTheTitleScreenHighlightsTheFirstShownEntryOnly()
	{
		InBuild(2);
		TitleScreen t = Scenes.Title();
		// With the pad flag set, the vertical axis drives the menu; it is held at -1 for one frame
		// only.
		GamepadChecker.GamepadConnected = true;
		Run(0.1f);
		Input.SetAxis("Vertical", -1);
		Simulation.Step();
		Input.SetAxis("Vertical", 0);
		Run(0.1f);
		// A downward first push lands on the first shown entry, buttons[1], rather than moving
		// past it.
		Assert.Equal(new[] { false, true, false, false }, Array.ConvertAll(t.buttons, b => b.selected));
	}

	// The options screen on an inactive object: rows "Row i" (Image, OptionsMenuOneControl i),
	// the last two Accept and Cancel.
	static OptionsMainController Options(GameObject screen, bool pause, GameObject menuElements, int rows)
	{
		// The controller and rows are added while the screen object is inactive; the pause value
		// is also copied into every row below.
		OptionsMainController omc = screen.AddComponent<OptionsMainController>();
		omc.pauseMenu = pause;
		omc.menuElements = menuElements;
		omc.elements = new GameObject[rows];
		for (int i = 0; i < rows; i++)
		{
			// Rows stack down from y 800 in steps of 100, so four rows sit at 800, 700, 600 and
			// 500.
			omc.elements[i] = Scenes.Obj("Row " + i, screen, 960, 800 - 100 * i, typeof(Image));
			OptionsMenuOneControl row = omc.elements[i].AddComponent<OptionsMenuOneControl>();
			row.index = i;
			row.pauseMenu = pause;
			// With four rows, row 2 is Accept and row 3 is Cancel; with five rows, rows 3 and 4
			// are.
			row.accept = i == rows - 2;
			row.cancel = i == rows - 1;
		}
		return omc;
	}

	// A level's pause menu: MainMenuControls and PauseGame on one object; entries Resume, Options,
	// Reload, MainMenu under the hidden elements; an options screen of four rows.
	internal static PauseGame PauseMenu()
	{
		GameObject go = Scenes.Obj("PauseMenu", null, 960, 540);
		GameObject elements = Scenes.Obj("Elements", go, 960, 540);
		// The elements stay hidden until a pause shows them; the tests expect Escape to activate
		// them.
		elements.SetActive(false);
		GameObject screen = Scenes.Obj("PauseOptions", null, 960, 540);
		screen.SetActive(false);
		ButtonControls[] b = new ButtonControls[4];
		GameObject[] entries = new GameObject[4];
		// Entries sit at y 600, 500, 400 and 300. The flags below make them Resume, Options,
		// Reload and MainMenu, so from Resume one S reaches Options, two reach Reload and three
		// reach MainMenu.
		for (int i = 0; i < 4; i++)
		{
			entries[i] = Scenes.Obj("Entry " + i, elements, 960, 600 - 100 * i, typeof(Image));
			b[i] = entries[i].AddComponent<ButtonControls>();
			b[i].pauseMenuControls = true;
		}
		b[0].continueGamePause = true;
		b[1].options = true;
		b[1].optionsMenu = screen;
		b[2].reloadCheckpoint = true;
		b[3].mainMenu = true;
		MainMenuControls mmc = go.AddComponent<MainMenuControls>();
		mmc.pauseMenu = true;
		mmc.elements = entries;
		mmc.optionsMenu = screen;
		PauseGame pause = go.AddComponent<PauseGame>();
		pause.elements = elements;
		pause.optionsMenu = screen;
		Options(screen, true, elements, 4);	// updated after PauseGame, which leaves it Escape
		return pause;
	}

	[Fact]
	public void MenuButtonsStartContinueReloadAndLeaveThroughTheLoadingScene()
	{
		Scenes.Hook();
		// These prefs show what a new game does to settings: AudioVolume is expected to be removed
		// and Language kept.
		PlayerPrefs.SetString("Language", "French");
		PlayerPrefs.SetInt("AudioVolume", 3);
		InBuild(2);
		Run(0.1f);
		// Without a save, the first Down highlights New game (buttons[1]) and Return starts it
		// with build index 3 queued.
		Scenes.Key(KeyCode.DownArrow);
		Tap(KeyCode.Return);	// New game without a save
		Assert.False(PlayerPrefs.HasKey("AudioVolume"));
		Assert.Equal("French", PlayerPrefs.GetString("Language"));
		Assert.Equal(3, LevelLoader.indexToLoad);
		// 2.5 s covers the trip through LoadingScene into index 3, which is recorded as ACT I -
		// Interphase.
		Run(2.5f);
		Assert.Equal(new[] { "MainMenu", "LoadingScene", "ACT I - Interphase" }, loads);

		// A save points at index 6. The main menu is loaded without InBuild, so loads keeps
		// growing instead of being reset.
		PlayerPrefs.SetFloat("levelToLoad", 6);
		SceneManager.LoadScene(2);
		Run(0.2f);
		// With a save, Continue is shown, so the first Down highlights it instead of New game.
		Scenes.Key(KeyCode.DownArrow);
		Tap(KeyCode.Return);	// Continue
		Run(2.5f);
		Assert.Equal("ACT II - Level I", loads[loads.Count - 1]);

		// A fresh pause menu in the new level: Escape opens it on Resume, and two S presses reach
		// Reload.
		PauseMenu();
		Run(0.1f);
		Tap(KeyCode.Escape);
		Scenes.Key(KeyCode.S);
		Scenes.Key(KeyCode.S);
		Tap(KeyCode.Return);	// Reload
		// The pause flag is cleared before the reload; the level then loads again, which leaves
		// the same name twice at the end of the record.
		Assert.False(PauseGame.paused);
		Run(2.5f);
		Assert.Equal(new[] { "ACT II - Level I", "ACT II - Level I" }, loads.GetRange(loads.Count - 2, 2));

		PauseMenu();
		Run(0.1f);
		Tap(KeyCode.Escape);
		// Three presses from Resume reach MainMenu, and timeScale is already back to 1 when Return
		// is handled.
		for (int i = 0; i < 3; i++) Scenes.Key(KeyCode.S);
		Tap(KeyCode.Return);	// Main menu
		Assert.Equal(1f, Time.timeScale);
		Run(2.5f);
		// Back on the title with the save still present, Down highlights Continue and two S
		// presses reach buttons[2]. That entry records LoadCheckpoint straight after MainMenu,
		// with no LoadingScene between them.
		Scenes.Key(KeyCode.DownArrow);
		Scenes.Key(KeyCode.S);
		Scenes.Key(KeyCode.S);
		Tap(KeyCode.Return);	// Load checkpoint
		Run(1.2f);
		Assert.Equal(new[] { "LoadingScene", "MainMenu", "LoadCheckpoint" }, loads.GetRange(loads.Count - 3, 3));
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void NewGameConfirmTurnsTheMenuOffNoRestoresItAClickedYesKeepsOnlyTheLanguage()
	{
		// A save exists (levelToLoad 6), so Continue shows and New game asks for confirmation
		// first.
		PlayerPrefs.SetFloat("poceo", 1);
		PlayerPrefs.SetFloat("levelToLoad", 6);
		PlayerPrefs.SetString("Language", "German");
		InBuild(2);
		TitleScreen t = Scenes.Title();
		Scenes.Hook();
		Run(0.1f);
		// Down highlights Continue and S moves to New game; Return opens the dialog and disables
		// the title controls.
		Scenes.Key(KeyCode.DownArrow);
		Scenes.Key(KeyCode.S);
		Tap(KeyCode.Return);
		Assert.True(t.areYouSure.activeSelf);
		Assert.False(t.controls.enabled);
		// Right moves to No. Answering No closes the dialog, re-enables the controls and leaves
		// levelToLoad at 6.
		Scenes.Key(KeyCode.RightArrow);
		Tap(KeyCode.Return);	// No
		Assert.False(t.areYouSure.activeSelf);
		Assert.True(t.controls.enabled);
		Assert.Equal(6f, PlayerPrefs.GetFloat("levelToLoad"));
		Assert.Empty(Simulation.Errors);

		Scenes.Key(KeyCode.DownArrow);
		Scenes.Key(KeyCode.S);
		Tap(KeyCode.Return);	// each showing turns the menu off
		Assert.False(t.controls.enabled);
		// The same No is given with the mouse: a hover, a frame later a click.
		Input.SetMousePosition(t.no.transform.position);
		Run(0.1f);
		Input.PressMouseButton(0);
		Run(0.1f);
		Assert.False(t.areYouSure.activeSelf);
		Assert.True(t.controls.enabled);

		// Hovering New game selects it, so Return opens the dialog again. Clicking Yes then
		// deletes levelToLoad, keeps Language and starts ACT I - Interphase.
		Input.SetMousePosition(t.buttons[1].transform.position);
		Run(0.1f);
		Tap(KeyCode.Return);
		Input.SetMousePosition(t.yes.transform.position);
		Run(0.1f);
		Input.PressMouseButton(0);
		Run(0.1f);
		Assert.False(PlayerPrefs.HasKey("levelToLoad"));
		Assert.Equal("German", PlayerPrefs.GetString("Language"));
		Run(2.5f);
		Assert.Equal("ACT I - Interphase", SceneManager.GetActiveScene().name);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void EscapePausesAndResumesButIsLeftToAnOpenOptionsScreen()
	{
		PauseGame pause = PauseMenu();
		// A timeScale other than 1 shows that resuming restores the earlier value, 0.5, rather
		// than 1.
		Time.timeScale = 0.5f;
		Run(0.1f);
		Tap(KeyCode.Escape);
		// Pausing sets the static flag, pauses the audio listener, shows the entries and stops
		// time.
		Assert.True(PauseGame.paused && AudioListener.pause && pause.elements.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Tap(KeyCode.Escape);
		Assert.False(PauseGame.paused || AudioListener.pause || pause.elements.activeSelf);
		Assert.Equal(0.5f, Time.timeScale);

		// The pause opens on Resume, so Return alone resumes.
		Tap(KeyCode.Escape);
		Tap(KeyCode.Return);	// Resume
		Assert.False(PauseGame.paused);
		Assert.Equal(0.5f, Time.timeScale);

		Tap(KeyCode.Escape);
		Scenes.Key(KeyCode.S);
		Tap(KeyCode.Return);	// Options
		Assert.True(pause.optionsMenu.activeSelf);
		Assert.False(pause.elements.activeSelf);
		// While the options screen is open, Escape closes it and returns to the still-paused list
		// instead of resuming.
		Tap(KeyCode.Escape);
		Assert.False(pause.optionsMenu.activeSelf);
		Assert.True(PauseGame.paused && pause.elements.activeSelf);
		GamepadChecker.GamepadConnected = true;
		foreach (float v in new[] { 1f, 1f, -1f })	// the pad pushed up past the first entry, then down
		{
			Input.SetAxis("Vertical", v);
			Simulation.Step();
			Input.SetAxis("Vertical", 0);
			Run(0.3f);
		}
		// Starting from Options (entry 1), the pushes up, up, down end on entry 1, so the second
		// up stays on entry 0 instead of wrapping.
		Assert.True(pause.GetComponent<MainMenuControls>().elements[1].GetComponent<ButtonControls>().selected);
		Assert.Empty(Simulation.Errors);
	}

	// A fullscreen row: the label with Options_Fullscreen, and its right arrow beside the row.
	static Text Fullscreen(GameObject row)
	{
		// The label sits at the row's position, and its arrow at x 1100 on the row's height, e.g.
		// (1100, 800) for row 0.
		Text label = Scenes.Obj("Fullscreen", row, row.transform.position.x, row.transform.position.y, typeof(Text)).GetComponent<Text>();
		label.gameObject.AddComponent<Options_Fullscreen>().omoc = row.GetComponent<OptionsMenuOneControl>();
		Scenes.Obj("Arrow", label.gameObject, 1100, row.transform.position.y, typeof(Image), typeof(OptionsMenu_arrows)).GetComponent<OptionsMenu_arrows>().fullscreen = true;
		return label;
	}

	[Fact]
	public void OptionsRowsStepAcceptClosesAfterItsWaitEvenWhilePausedCancelAtOnce()
	{
		InBuild(2);
		TitleScreen t = Scenes.Title();
		// The title's options screen gets four rows: row 0 is fullscreen, row 2 Accept and row 3
		// Cancel.
		OptionsMainController omc = Options(t.optionsMenu, false, t.menu, 4);
		Text label = Fullscreen(omc.elements[0]);
		Run(0.1f);
		// Right and Return open the options with row 0 current, so D steps fullscreen to Windowed
		// without any move.
		Scenes.Key(KeyCode.RightArrow);
		Tap(KeyCode.Return);
		Tap(KeyCode.D);
		Assert.Equal("Windowed", label.text);
		// Two S presses reach Accept. The setting applies at once, but the screen stays open until
		// the 0.15 s run has passed.
		Scenes.Key(KeyCode.S);
		Scenes.Key(KeyCode.S);
		Assert.True(omc.elements[2].GetComponent<OptionsMenuOneControl>().selected);
		Assert.False(omc.elements[0].GetComponent<OptionsMenuOneControl>().selected);
		Tap(KeyCode.Return);	// Accept
		Assert.False(Screen.fullScreen);
		Assert.True(t.optionsMenu.activeSelf);
		Run(0.15f);
		Assert.False(t.optionsMenu.activeSelf);
		// Return reopens the options, and three presses reach Cancel, which closes the screen in
		// the same frame.
		Tap(KeyCode.Return);
		for (int i = 0; i < 3; i++) Scenes.Key(KeyCode.S);
		Tap(KeyCode.Return);	// Cancel
		Assert.False(t.optionsMenu.activeSelf);

		// Inside a level (index 6), the pause menu's own options screen is used instead.
		SceneManager.LoadScene(6);
		Simulation.Step();
		GameObject screen = PauseMenu().optionsMenu;
		label = Fullscreen(screen.GetComponent<OptionsMainController>().elements[0]);
		Run(0.1f);
		Tap(KeyCode.Escape);
		Scenes.Key(KeyCode.S);
		Tap(KeyCode.Return);
		// Row 0 sits at y 800 and its arrow at x 1100, so this click steps the setting back to
		// Fullscreen.
		Input.SetMousePosition(new Vector3(1100, 800, 0));
		Run(0.1f);
		Input.PressMouseButton(0);
		Run(0.1f);
		Assert.Equal("Fullscreen", label.text);
		Scenes.Key(KeyCode.S);
		Scenes.Key(KeyCode.S);
		Tap(KeyCode.Return);	// Accept while paused
		// The pause holds timeScale at 0, yet the screen is open 0.2 s after Accept and gone by
		// 0.3 s, so its wait does not use scaled time.
		Run(0.2f);
		Assert.True(screen.activeSelf);
		Run(0.1f);
		Assert.False(screen.activeSelf);
		Assert.True(Screen.fullScreen && PauseGame.paused);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void AudioRowStepsAndClampsTheVolumeLanguageAcceptRelabelsTheMenu()
	{
		// A stored volume of 9 gives the music 9 × 0.05 = 0.45 after the first frames, replacing
		// its own 0.5.
		PlayerPrefs.SetInt("AudioVolume", 9);
		AudioSource music = Make("Music", Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
		music.volume = 0.5f;
		music.gameObject.AddComponent<SetAudioVolumeFromOptions>();
		Text label = UI<Text>("Continue", Vector3.zero);
		label.gameObject.AddComponent<MainMenuUILanguageChanger>().txtContinue = true;
		GameObject screen = Make("Options", Vector3.zero);
		screen.SetActive(false);
		OptionsMainController omc = Options(screen, false, Make("Menu", Vector3.zero), 4);
		Text volume = Scenes.Obj("Volume", omc.elements[0], 960, 800, typeof(Text)).GetComponent<Text>();
		volume.gameObject.AddComponent<Options_audio>().omoc = omc.elements[0].GetComponent<OptionsMenuOneControl>();
		Options_language language = Scenes.Obj("Language", omc.elements[1], 960, 700, typeof(Text)).AddComponent<Options_language>();
		language.omoc = omc.elements[1].GetComponent<OptionsMenuOneControl>();
		language.languages = new[] { "English", "Simplified Chinese", "French", "German", "Russian", "Spanish" };
		screen.SetActive(true);
		Run(0.1f);
		Assert.Equal(0.45f, music.volume, 3);
		// A lowers the volume to 8, two D presses raise it to 9 and 10, and a further D stays at
		// 10. The text, the pref and the music volume (0.05 per step) follow each press.
		foreach (int expected in new[] { 8, 9, 10, 10 })
		{
			Tap(expected == 8 ? KeyCode.A : KeyCode.D);
			Assert.Equal(expected.ToString(), volume.text);
			Assert.Equal(expected, PlayerPrefs.GetInt("AudioVolume"));
			Assert.Equal(0.05f * expected, music.volume, 3);
		}
		// The language takes effect only on Accept. S moves to row 1, D steps English to the next
		// list entry, Simplified Chinese, and a second S reaches Accept at row 2.
		Assert.Equal("Continue", label.text);
		Scenes.Key(KeyCode.S);
		Tap(KeyCode.D);
		Scenes.Key(KeyCode.S);
		Tap(KeyCode.Return);	// Accept
		Assert.Equal("Simplified Chinese", PlayerPrefs.GetString("Language"));
		Assert.Equal("继续", label.text);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void DisplayRowsStepAndThePromptAppliesThemOnYesOrClosesOptionsOnNo()
	{
		// Two displays give the display row a second entry to step to.
		Display.displays = new[] { new Display(), new Display() };
		InBuild(2);
		TitleScreen t = Scenes.Title();
		// Five rows: fullscreen, resolution and display, then Accept at row 3 and Cancel at row 4.
		OptionsMainController omc = Options(t.optionsMenu, false, t.menu, 5);
		Text fullscreen = Fullscreen(omc.elements[0]);
		Options_resolution resolution = Scenes.Obj("Resolution", omc.elements[1], 960, 700, typeof(Text)).AddComponent<Options_resolution>();
		resolution.omoc = omc.elements[1].GetComponent<OptionsMenuOneControl>();
		Options_display display = Scenes.Obj("Display", omc.elements[2], 960, 600, typeof(Text)).AddComponent<Options_display>();
		display.omoc = omc.elements[2].GetComponent<OptionsMenuOneControl>();
		GameObject prompt = Scenes.Obj("Prompt", t.optionsMenu, 960, 540);
		prompt.SetActive(false);
		OptionsMenu_AcceptChanges accept = prompt.AddComponent<OptionsMenu_AcceptChanges>();
		accept.yes = Scenes.Obj("Yes", prompt, 860, 400, typeof(Image)).GetComponent<Image>();
		accept.no = Scenes.Obj("No", prompt, 1060, 400, typeof(Image)).GetComponent<Image>();
		accept.omoc = Array.ConvertAll(omc.elements, e => e.GetComponent<OptionsMenuOneControl>());
		accept.resolution = resolution;
		accept.fullscreen = fullscreen.GetComponent<Options_Fullscreen>();
		accept.display = display;
		Run(0.1f);
		Scenes.Key(KeyCode.RightArrow);
		Tap(KeyCode.Return);
		// Each round steps the current row with D and moves down with S, so rows 0 to 2 each
		// change once.
		for (int i = 0; i < 3; i++)
		{
			Tap(KeyCode.D);
			Tap(KeyCode.S);
		}
		Assert.Equal(new[] { "Windowed", "1280x720", "Display 2" }, new[] { fullscreen.text, resolution.GetComponent<Text>().text, display.GetComponent<Text>().text });

		prompt.SetActive(true);	// nothing in the game shows it
		Run(0.1f);
		// Yes sits left of No, so Left then Return answers Yes. The 1280 width and the zero-based
		// monitor pref (1 for Display 2) are applied, and the prompt closes with the options list
		// still enabled.
		Scenes.Key(KeyCode.LeftArrow);
		Tap(KeyCode.Return);	// Yes
		Assert.Equal(1280, Screen.width);
		Assert.Equal(1, PlayerPrefs.GetInt("UnitySelectMonitor"));
		Assert.False(prompt.activeSelf);
		Assert.True(omc.enabled && t.optionsMenu.activeSelf);

		prompt.SetActive(true);
		Simulation.Step();
		Assert.False(omc.enabled || accept.omoc[0].enabled);	// each showing turns the list off
		// No closes the whole options screen and clears the static options flag.
		Scenes.Key(KeyCode.RightArrow);
		Tap(KeyCode.Return);	// No
		Assert.False(OptionsMenuActivate.optionsActive);
		Assert.False(t.optionsMenu.activeSelf);
		Assert.Empty(Simulation.Errors);
	}

	// The checkpoint room: the player at the act I door, its picker of pictures
	// actI_cp0..2 (positions x = 10, 55, 90) and the are-you-sure dialog.
	static GameObject[] CheckpointRoom(GameObject player)
	{
		Ground(new Vector3(0, -1, 0), new Vector2(20, 1));
		LoadCheckpoint_areyousure sure = Dialog();
		CheckpointController cc = Make("Checkpoints", Vector3.zero, typeof(CheckpointController)).GetComponent<CheckpointController>();
		cc.ply = player;
		cc.areYouSure = sure;
		// One object stands in for all three of these fields.
		cc.background = cc.selectArea = cc.overshadow = Make("Shade", Vector3.zero);
		cc.act1 = Make("ACT_I", Vector3.zero);
		cc.act2 = Make("ACT_II", Vector3.zero);
		// Another single object fills the act III field and both the act II and act III checkpoint
		// fields.
		cc.act3 = cc.act2checkpoints = cc.act3checkpoints = Make("ACT_III", Vector3.zero);
		cc.act1checkpoints = Make("ACT_I positions", Vector3.zero);
		GameObject[] pictures = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			pictures[i] = Scenes.Obj("actI_cp" + i, cc.act1, 450 * i, 0, typeof(Image), typeof(CheckpointPositionHolder));
			pictures[i].SetActive(false);
			pictures[i].GetComponent<CheckpointPositionHolder>().act1cps = cc.act1;
			// The target positions: i = 0, 1, 2 gives (10, 7), (55, 7) and (100, 7).
			Child(cc.act1checkpoints, "p" + i, new Vector3(10 + 45 * i, 7, 0));
		}
		// The door trigger covers the player's start, so E works without walking.
		LoadDoorBehaviour door = Trigger("Door_ACTI", player.transform.position, new Vector2(2, 3)).AddComponent<LoadDoorBehaviour>();
		door.cc = cc;
		door.areyousure = sure;
		door.e = Make("E", Vector3.zero, typeof(SpriteRenderer));
		door.keyhole = Make("Keyhole", Vector3.zero, typeof(SpriteRenderer));
		return pictures;
	}

	[Fact]
	public void CheckpointPickerWritesTheChosenCheckpointAndTheActStartsThere()
	{
		// Only actI_cp1 is unlocked; actI_cp2 has no pref, so choosing it opens no dialog.
		PlayerPrefs.SetFloat("actI_cp1", 1);
		InBuild(11);
		Scenes.Hook();
		GameObject player = PlayerBody(Vector3.zero);
		GameObject[] pictures = CheckpointRoom(player);
		CheckpointPositionHolder cp1 = pictures[1].GetComponent<CheckpointPositionHolder>();
		cp1.disableAnimacijuIskakanja = cp1.failedTests = true;
		pictures[0].transform.parent.position = new Vector3(0, 20, 0);	// the row sits above the origin
		Run(0.2f);
		// E at the door opens the picker, which freezes the player: its body becomes kinematic and
		// canPlyMove is cleared.
		Tap(KeyCode.E);
		Run(0.2f);
		Assert.True(player.GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(PlayerBehaviour.canPlyMove);
		// One D slides the row left by one picture width, so picture 0 goes from x 0 to -450 and
		// keeps the row's y of 20.
		Tap(KeyCode.D);
		Run(0.2f);
		Assert.Equal(-450f, pictures[0].transform.position.x, 1);
		Assert.Equal(20f, pictures[0].transform.position.y, 1);
		Tap(KeyCode.D);
		Run(0.2f);
		Tap(KeyCode.E);	// actI_cp2 is locked
		GameObject dialog = GameObject.Find("Checkpoints").GetComponent<CheckpointController>().areYouSure.gameObject;
		Assert.False(dialog.activeSelf);
		// Back on actI_cp1, E opens the dialog; Left then E answers Yes.
		Tap(KeyCode.A);
		Run(0.2f);
		Tap(KeyCode.E);
		Assert.True(dialog.activeSelf && dialog.GetComponent<LoadCheckpoint_areyousure>().no.enabled);
		Tap(KeyCode.LeftArrow);
		Tap(KeyCode.E);	// Yes
		Run(0.1f);
		// checkpointX 55 and checkpointY 7 are position p1 from CheckpointRoom; the three flags
		// before them are set to 1 alongside.
		Assert.Equal(new[] { 1f, 1f, 1f, 55f, 7f }, Array.ConvertAll(new[] { "NePustajIskakanjeVise", "actI_cp0", "poceo", "checkpointX", "checkpointY" }, PlayerPrefs.GetFloat));
		Assert.Equal(1, SaveGame.Achievement_GetProgress("loadedFromCP"));
		Run(2.5f);
		Assert.Equal("ACT I - Level I", SceneManager.GetActiveScene().name);
		// A player listening for checkpoints is moved to the stored (55, 7) on its first frame.
		GameObject ply = Player(Vector3.zero);
		ply.GetComponent<PlayerBehaviour>().listenCheckpoints = true;
		Simulation.Step();
		Assert.Equal(55f, ply.transform.position.x, 2);
		Assert.Equal(7f, ply.transform.position.y, 1);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void CheckpointRoomEscapeLeavesForTheMainMenu()
	{
		InBuild(11);
		CheckpointRoom(PlayerBody(Vector3.zero));
		Run(0.1f);
		// Escape records MainMenu directly after LoadCheckpoint, with no LoadingScene between.
		Tap(KeyCode.Escape);
		Run(1.1f);
		Assert.Equal(new[] { "LoadCheckpoint", "MainMenu" }, loads);
	}

	// A hub door that asks first; the dialog is added after the doors, which update first.
	static LoadDoorBehaviour Door(string name, float x)
	{
		LoadDoorBehaviour door = Trigger(name, new Vector3(x, 0, 0), new Vector2(2, 3)).AddComponent<LoadDoorBehaviour>();
		door.e = Make("E", Vector3.zero, typeof(SpriteRenderer));
		door.keyhole = Make("Keyhole", Vector3.zero, typeof(SpriteRenderer));
		// A name starting with Door_OtherWorld makes an otherworld door; any other name, e.g.
		// Door_Interphase, makes an interphase door.
		door.otherworld = name.StartsWith("Door_OtherWorld");
		door.interphase = !door.otherworld;
		return door;
	}

	static LoadCheckpoint_areyousure Dialog()
	{
		GameObject dialog = Make("AreYouSure", Vector3.zero);
		dialog.SetActive(false);
		LoadCheckpoint_areyousure sure = dialog.AddComponent<LoadCheckpoint_areyousure>();
		// Yes at x 860 lies left of No at 1060, which is why Left or A moves to Yes.
		sure.yes = Scenes.Obj("Yes", dialog, 860, 400, typeof(Image)).GetComponent<Image>();
		sure.no = Scenes.Obj("No", dialog, 1060, 400, typeof(Image)).GetComponent<Image>();
		return sure;
	}

	[Fact]
	public void HubDoorsAskThenRebuildTheFlagsAndLoadTheirScene()
	{
		// checkpointXOtherworld is expected to be gone after the Yes answer.
		PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1);
		PlayerPrefs.SetFloat("checkpointXOtherworld", 40);
		InBuild(11);
		Scenes.Hook();
		GameObject player = PlayerBody(new Vector3(-10, 0, 0));
		// The act II door at -10 is the locked one. With the player on it, E opens no dialog and
		// its keyhole shows at full alpha.
		LoadDoorBehaviour locked = Door("Door_OtherWorldACTII", -10);
		LoadDoorBehaviour door = Door("Door_OtherWorldACTI", 0);
		door.act1 = Make("ACT_I", Vector3.zero);
		// Fifteen picture children actI_cp0 to actI_cp14; after Yes, actI_cp13 is expected to be
		// set and actI_cp14 absent.
		for (int i = 0; i < 15; i++) Child(door.act1, "actI_cp" + i, Vector3.zero);
		locked.areyousure = door.areyousure = Dialog();
		GameObject dialog = door.areyousure.gameObject;
		Run(0.1f);
		Tap(KeyCode.E);
		Assert.False(dialog.activeSelf);
		Assert.Equal(1f, locked.keyhole.GetComponent<SpriteRenderer>().color.a);

		player.transform.position = Vector3.zero;
		Run(0.1f);
		Tap(KeyCode.E);
		Assert.True(dialog.activeSelf);
		Assert.False(PlayerBehaviour.canPlyMove);
		Tap(KeyCode.RightArrow);
		Tap(KeyCode.E);	// No
		Assert.False(dialog.activeSelf);
		Assert.True(PlayerBehaviour.canPlyMove);
		Assert.Null(typeof(LoadCheckpoint_areyousure).GetField("ClickedYes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(door.areyousure));	// the E that answered added no handler
		// The dialog is reopened and the pad flag set; a single Right tilt gets 0.3 s before the
		// keys take over, and Left then E answers Yes.
		Tap(KeyCode.E);
		GamepadChecker.GamepadConnected = true;
		Scenes.Key(KeyCode.RightArrow);	// the pad tilted once, then the keys
		Run(0.3f);
		Tap(KeyCode.LeftArrow);
		Tap(KeyCode.E);	// Yes
		Assert.Equal(1f, PlayerPrefs.GetFloat("actI_cp13"));
		Assert.False(PlayerPrefs.HasKey("actI_cp14") || PlayerPrefs.HasKey("checkpointXOtherworld"));
		Assert.Equal(new[] { 1f, 1f, 1f }, Array.ConvertAll(new[] { "NePustajIskakanjeVise", "RocksFallenAlready", "poceo" }, PlayerPrefs.GetFloat));
		Run(2.5f);
		Assert.Equal("ACT I - Otherworld", SceneManager.GetActiveScene().name);

		// Back in the hub (index 11) with an interphase door, A moves to Yes.
		SceneManager.LoadScene(11);
		Simulation.Step();
		player = PlayerBody(Vector3.zero);
		Door("Door_Interphase", 0).areyousure = Dialog();
		Run(0.1f);
		Tap(KeyCode.E);
		Tap(KeyCode.A);
		Tap(KeyCode.E);
		Run(2.5f);
		Assert.Equal("ACT I - Interphase", SceneManager.GetActiveScene().name);

		LoadCheckpoint_areyousure sure = Dialog();	// with pointer buttons: one click answers once
		// Each pointer button refers to the other one.
		sure.yes.gameObject.AddComponent<Options_discardApply>().other = sure.no;
		sure.no.gameObject.AddComponent<Options_discardApply>().other = sure.yes;
		int yeses = 0;
		sure.ClickedYes += () => yeses++;
		sure.gameObject.SetActive(true);
		Input.SetMousePosition(sure.yes.transform.position);
		Run(0.1f);
		Input.PressMouseButton(0);
		Run(0.1f);
		Assert.Equal(1, yeses);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void LoadGoesThroughTheLoadingSceneToTheNextSceneAfterTheFades()
	{
		// The handler reads delay whenever LoadingScene loads, so changing it later affects the
		// next load.
		bool delay = false;
		InBuild(4);
		LevelLoader loader = null;
		SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "LoadingScene") (loader = Scenes.Loading()).delay = delay; };
		// Load(4) queues index 5, one past the given index, and the trip passes through
		// LoadingScene.
		LevelLoader.Load(4);
		Assert.Equal(5, LevelLoader.indexToLoad);
		Run(1.2f);
		Assert.Equal(new[] { "ACT I - Level I", "LoadingScene", "ACT I - Otherworld" }, loads);
		Assert.True(loader.fadeToBlack.color.r > 0.05f);	// whitening once progress passed 0.85
		Assert.True(AutoFade.cube != null);
		Run(1f);
		Assert.True(AutoFade.cube == null);

		delay = true;
		LevelLoader.Load(4);
		while (SceneManager.GetActiveScene().name != "LoadingScene") Simulation.Step();
		// One more frame after the loading scene becomes active, so its objects can be found.
		Simulation.Step();
		Transform hope = GameObject.Find("Hope").transform;
		QuotesManager quotes = GameObject.Find("Quotes").GetComponent<QuotesManager>();
		Func<string, string[]> list = f => (string[])typeof(QuotesManager).GetField(f, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(quotes);
		// The shown quote and author come from the same index of their private lists.
		Assert.Equal(Array.IndexOf(list("quoteList"), quotes.quote.text), Array.IndexOf(list("authorList"), quotes.author.text));
		// Hope gains iTween components as it moves. The first of each three newly seen ones counts
		// as one retarget, and the scene's start time is the first entry.
		HashSet<iTween> seen = new HashSet<iTween>();
		List<float> retargets = new List<float> { Time.time };
		// Until 2.95 s, Hope stays within x ±6 and y ±3 and retargets two to four times, 0.8 to
		// 1.52 s apart; the next scene is active by 3.05 s.
		while (Time.timeSinceLevelLoad < 2.95f)
		{
			Simulation.Step();
			Assert.InRange(hope.position.x, -6f, 6f);
			Assert.InRange(hope.position.y, -3f, 3f);
			foreach (iTween tween in hope.GetComponents<iTween>()) if (seen.Add(tween) && seen.Count % 3 == 1) retargets.Add(Time.time);
		}
		Assert.InRange(retargets.Count, 2, 4);
		for (int i = 1; i < retargets.Count; i++) Assert.InRange(retargets[i] - retargets[i - 1], 0.8f, 1.52f);
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
		Run(0.1f);
		Assert.Equal("ACT I - Otherworld", SceneManager.GetActiveScene().name);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void GamepadPluggedOrPulledShowsWithinTwoSecondsAndAHeldStickRepeatsWhilePaused()
	{
		Make("GamepadChecker", Vector3.zero, typeof(GamepadChecker));
		EscapeOrBackButton prompt = UI<Image>("Prompt", Vector3.zero).gameObject.AddComponent<EscapeOrBackButton>();
		prompt.escape = new Sprite();
		prompt.back = new Sprite();
		// With no joystick name, the prompt shows the escape sprite; a named joystick sets the
		// flag and swaps the sprite within 2.5 s.
		Run(1f);
		Assert.Same(prompt.escape, prompt.GetComponent<Image>().sprite);
		Input.SetJoystickNames("Controller (Xbox One For Windows)");
		Run(2.5f);
		Assert.True(GamepadChecker.GamepadConnected);
		Assert.Same(prompt.back, prompt.GetComponent<Image>().sprite);
		Input.SetJoystickNames("");	// an unplugged slot keeps an empty name
		Run(2.5f);
		Assert.False(GamepadChecker.GamepadConnected);

		Input.SetJoystickNames("Controller (Xbox One For Windows)");
		Run(2.5f);
		GameObject screen = Make("Options", Vector3.zero);
		screen.SetActive(false);
		// Options screen in pause mode. With timeScale 0, a held-down stick still steps from row 0
		// to row 2 within 0.3 s.
		OptionsMainController omc = Options(screen, true, Make("Menu", Vector3.zero), 4);
		screen.SetActive(true);
		Time.timeScale = 0;
		Input.SetAxis("Vertical", -1);
		Run(0.3f);
		Assert.True(omc.elements[2].GetComponent<OptionsMenuOneControl>().selected);
		Run(0.5f);	// held on the last row, then pushed up once
		Input.SetAxis("Vertical", 0);
		Run(0.3f);
		Input.SetAxis("Vertical", 1);
		Simulation.Step();
		Input.SetAxis("Vertical", 0);
		Run(0.1f);
		// After holding on to the last row and one upward push, row 2 is selected, one above
		// Cancel.
		Assert.True(omc.elements[2].GetComponent<OptionsMenuOneControl>().selected);
		Assert.Empty(Simulation.Errors);
	}

	[Fact]
	public void TheStartWalksFromTheLogoThroughNewGameIntoTheFirstLevel()
	{
		System.IO.StringWriter log = new System.IO.StringWriter();
		// Scenes.Walk plays the start from the logo and writes its steps to the log.
		Scenes.Walk(log);
		Assert.Contains("NewGame highlighted", log.ToString());
		Assert.Equal("ACT I - Interphase", SceneManager.GetActiveScene().name);
		Assert.Equal(new[] { 1f, 3f }, new[] { PlayerPrefs.GetFloat("poceo"), PlayerPrefs.GetFloat("levelToLoad") });
		Assert.Equal("German", PlayerPrefs.GetString("Language"));
		Assert.Empty(Simulation.Errors);
	}
}
