// The engine's part: the objects that the game's own scripts need in each scene the start reaches,
// built by code with their fields set as the scene would set them. Tests use the same builders.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The title screen's objects.</summary>
public class TitleScreen
{
	public GameObject menu, list, optionsMenu, areYouSure;
	public MainMenuControls controls;
	public OptionsMenuActivate options;
	/// <summary>Continue, New game, Load checkpoint, Exit.</summary>
	public ButtonControls[] buttons;
	public Image yes, no;
}

public static class Scenes
{
	/// <summary>Builds the scenes below as each one loads.</summary>
	public static void Hook()
	{
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			switch (scene.name)
			{
				case "Logo": Obj("Logo", null, 0, 0, typeof(SpriteRenderer), typeof(ElsaRoLogo), typeof(ScriptInsteadOfLogo)); break;
				case "Splash": Obj("Splash", null, 0, 0, typeof(SpriteRenderer), typeof(ScriptInsteadOfLogo)); break;
				case "MainMenu": Title(); break;
				case "LoadingScene": Loading(); break;
				case "ACT I - Interphase": Interphase(); break;
			}
		};
	}

	/// <summary>An object under a parent (or at the root) at a position, with components added in order.</summary>
	public static GameObject Obj(string name, GameObject parent, float x, float y, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, 0);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>A key as the engine's input settings give it: arrows and WASD also move the axes.</summary>
	public static void Key(KeyCode key)
	{
		string axis = key == KeyCode.UpArrow || key == KeyCode.W || key == KeyCode.DownArrow || key == KeyCode.S ? "Vertical"
			: key == KeyCode.LeftArrow || key == KeyCode.A || key == KeyCode.RightArrow || key == KeyCode.D ? "Horizontal" : null;
		float value = key == KeyCode.UpArrow || key == KeyCode.W || key == KeyCode.RightArrow || key == KeyCode.D ? 1 : -1;
		if (axis != null) Input.SetAxis(axis, value);
		Input.PressKey(key);
		Simulation.Step();
		Input.ReleaseKey(key);
		if (axis != null) Input.SetAxis(axis, 0);
		Simulation.Step();
	}

	/// <summary>The title screen: the list of entries, the rotating options button, the options
	/// screen and the new-game dialog.</summary>
	public static TitleScreen Title()
	{
		TitleScreen t = new TitleScreen();
		t.menu = Obj("MainMenu", null, 960, 540, typeof(MouseSettings));
		t.list = Obj("Buttons", t.menu, 960, 540);
		t.optionsMenu = Obj("OptionsMenu", null, 960, 540);
		t.optionsMenu.SetActive(false);
		t.areYouSure = Obj("AreYouSure", null, 960, 540);
		t.areYouSure.SetActive(false);
		GameObject optionsButton = Obj("OptionsButton", null, 1700, 100, typeof(Image), typeof(ConstantlyRotate));
		t.options = optionsButton.AddComponent<OptionsMenuActivate>();
		t.options.overColor = new Color(1f, 0.8f, 0.4f, 1f);
		t.options.optionsMenu = t.optionsMenu;
		t.options.mainMenuControls = t.list;
		t.options.mainMenu = t.menu;

		string[] names = { "Continue", "NewGame", "LoadCheckpoint", "Exit" };
		t.buttons = new ButtonControls[names.Length];
		GameObject[] elements = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			elements[i] = Obj(names[i], t.list, 960, 600 - 100 * i, typeof(Image));
			t.buttons[i] = elements[i].AddComponent<ButtonControls>();
			t.buttons[i].oma = t.options;
		}
		t.buttons[0].continueGame = true;
		t.buttons[0].continueText = Obj("Label", elements[0], 960, 600, typeof(Text)).GetComponent<Text>();
		t.buttons[1].newGame = true;
		t.buttons[1].confirmNewGameObj = t.areYouSure;
		t.buttons[2].loadCheckpoint = true;
		t.buttons[3].exit = true;

		t.yes = Obj("Yes", t.areYouSure, 860, 400, typeof(Image)).GetComponent<Image>();
		t.no = Obj("No", t.areYouSure, 1060, 400, typeof(Image)).GetComponent<Image>();
		t.yes.gameObject.AddComponent<Options_discardApply>().other = t.no;
		t.no.gameObject.AddComponent<Options_discardApply>().other = t.yes;
		t.yes.GetComponent<Options_discardApply>().newGame = t.no.GetComponent<Options_discardApply>().newGame = true;

		t.controls = t.list.AddComponent<MainMenuControls>();
		t.controls.elements = elements;
		t.controls.oma = t.options;
		t.controls.optionsMenu = t.optionsMenu;
		t.controls.areYouSure = t.areYouSure;
		DumbFreakingFade dialog = t.areYouSure.AddComponent<DumbFreakingFade>();
		dialog.yes = t.yes;
		dialog.no = t.no;
		dialog.bc = t.buttons;
		dialog.mmc = t.controls;
		return t;
	}

	/// <summary>LoadingScene: the loader with its fade image, the wandering hope light and a quote.</summary>
	public static LevelLoader Loading()
	{
		LevelLoader loader = Obj("LevelLoader", null, 0, 0, typeof(LevelLoader)).GetComponent<LevelLoader>();
		loader.fadeToBlack = Obj("FadeToBlack", null, 960, 540, typeof(Image)).GetComponent<Image>();
		loader.fadeToBlack.color = Color.black;
		LoadingHopeRandomMovement hope = Obj("Hope", null, 0, 0, typeof(SpriteRenderer), typeof(LoadingHopeRandomMovement)).GetComponent<LoadingHopeRandomMovement>();
		hope.min = new Vector3(-6, -3, 0);
		hope.max = new Vector3(6, 3, 0);
		QuotesManager quotes = Obj("Quotes", null, 0, 0, typeof(QuotesManager)).GetComponent<QuotesManager>();
		quotes.quote = Obj("Quote", null, 960, 300, typeof(Text)).GetComponent<Text>();
		quotes.author = Obj("Author", null, 960, 200, typeof(Text)).GetComponent<Text>();
		return loader;
	}

	/// <summary>The first level's intro: a dark background and two quotes.</summary>
	public static IntroBehaviour Interphase()
	{
		IntroBehaviour intro = Obj("Intro", null, 0, 0, typeof(IntroBehaviour)).GetComponent<IntroBehaviour>();
		intro.bg = Obj("Background", null, 960, 540, typeof(Image)).GetComponent<Image>();
		intro.quote1 = Obj("Quote1", null, 960, 600, typeof(Image)).GetComponent<Image>();
		intro.quote2 = Obj("Quote2", null, 960, 400, typeof(Image)).GetComponent<Image>();
		return intro;
	}

	/// <summary>The start: a player with an earlier save waits on the logo and the splash, moves
	/// down the title list to New game, confirms, and lands in the first level. Prints each scene
	/// reached and what each key did.</summary>
	public static void Walk(TextWriter log)
	{
		PlayerPrefs.SetFloat("poceo", 1);
		PlayerPrefs.SetFloat("levelToLoad", 6);
		PlayerPrefs.SetString("Language", "German");
		string prefs = Prefs();
		log.WriteLine("saved by an earlier session: " + prefs);
		SceneManager.sceneLoaded += (scene, mode) => log.WriteLine("scene " + scene.buildIndex + ": " + scene.name);
		Hook();
		SceneManager.LoadScene(0);
		Simulation.Run(12f);
		foreach (KeyCode key in new[] { KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.LeftArrow, KeyCode.Return })
		{
			Key(key);
			string said = "";
			foreach (Transform entry in GameObject.Find("Buttons").transform)
				if (entry.GetComponent<ButtonControls>().selected) said += ", " + entry.name + " highlighted";
			if (GameObject.Find("AreYouSure") != null) said += ", are-you-sure shown, " + (GameObject.Find("Yes").GetComponent<Image>().enabled ? "Yes" : "No") + " chosen";
			if (Prefs() != prefs) said += ", prefs now " + (prefs = Prefs());
			log.WriteLine("key " + key + said);
		}
		Simulation.Run(4f);
		if (Prefs() != prefs) log.WriteLine("prefs now " + Prefs());
	}

	static string Prefs()
	{
		string text = "";
		foreach (string key in new[] { "poceo", "levelToLoad" })
			if (PlayerPrefs.HasKey(key)) text += key + "=" + PlayerPrefs.GetFloat(key) + " ";
		return text + "Language=" + PlayerPrefs.GetString("Language");
	}
}
