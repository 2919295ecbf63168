// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): time, input set by the
// host, scenes, PlayerPrefs, Resources, screen and application settings. Headless.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD, realtimeD, fixedTimeD, levelStartD;
		static bool inFixed;
		static float scale = 1f;

		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		/// <summary>
		/// Each frame here lasts exactly Simulation.FrameTime, whereas Unity measures each frame's
		/// real length.
		/// </summary>
		public static float unscaledDeltaTime { get { return frameCount > 0 ? Simulation.FrameTime : 0f; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : unscaledDeltaTime * scale; } }
		public static float time { get { return (float)(inFixed ? fixedTimeD : timeD); } }
		/// <summary>
		/// Advances only by simulated frames, so it follows the simulation rather than the wall
		/// clock as it does in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)realtimeD; } }
		public static float timeSinceLevelLoad { get { return (float)(timeD - levelStartD); } }

		internal static void BeginFrame()
		{
			frameCount++;
			realtimeD += Simulation.FrameTime;
			timeD += Simulation.FrameTime * scale;
		}

		// The fixed step runs as many times as it takes to catch up with game time.
		internal static bool NextFixedStep()
		{
			if (fixedTimeD + fixedDeltaTime > timeD + 1e-9) return false;
			fixedTimeD += fixedDeltaTime;
			inFixed = true;
			return true;
		}

		internal static void EndFixedStep() { inFixed = false; }
		internal static void LevelLoaded() { levelStartD = timeD; }

		internal static void Reset()
		{
			timeD = realtimeD = fixedTimeD = levelStartD = 0;
			frameCount = 0;
			scale = 1f;
			fixedDeltaTime = 0.02f;
			inFixed = false;
		}
	}

	/// <summary>Input as the host sets it between frames: a key pressed before a frame is down
	/// in that frame and held until released.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> toPress = new HashSet<KeyCode>(), toRelease = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly bool[] mouseDown = new bool[3], mouseToPress = new bool[3];
		static string[] joysticks = new string[0];

		// The pointer starts off the screen, so it hovers nothing until the host moves it.
		public static Vector3 mousePosition { get; private set; }

		// Host side.
		public static void PressKey(KeyCode key) { toPress.Add(key); }
		public static void ReleaseKey(KeyCode key) { toRelease.Add(key); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetMousePosition(Vector3 position) { mousePosition = position; }
		/// <summary>A click: the button is down in the next frame.</summary>
		public static void PressMouseButton(int button) { mouseToPress[button] = true; }
		public static void SetJoystickNames(params string[] names) { joysticks = names; }

		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			foreach (KeyCode k in toPress) { if (held.Add(k)) down.Add(k); }
			foreach (KeyCode k in toRelease) { if (held.Remove(k)) up.Add(k); }
			toPress.Clear(); toRelease.Clear();
			for (int i = 0; i < 3; i++)
			{
				mouseDown[i] = mouseToPress[i];
				mouseToPress[i] = false;
			}
		}

		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); toPress.Clear(); toRelease.Clear(); axes.Clear();
			for (int i = 0; i < 3; i++) mouseDown[i] = mouseToPress[i] = false;
			joysticks = new string[0];
			mousePosition = new Vector3(-10000, -10000, 0);
		}

		static Input() { Reset(); }

		// Game side.
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKeyDown(string name) { return down.Contains(KeyFromName(name)); }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		/// <summary>
		/// Gives the host's value at once and 0 for an axis never set; Unity smooths keyboard axes
		/// toward the key's value and throws for an axis its input settings lack.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static string[] GetJoystickNames() { return (string[])joysticks.Clone(); }
		public static bool anyKeyDown { get { return down.Count > 0 || mouseDown[0] || mouseDown[1] || mouseDown[2]; } }

		static KeyCode KeyFromName(string name)
		{
			switch (name)
			{
				case "enter": return KeyCode.KeypadEnter;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
			}
			return (KeyCode)Enum.Parse(typeof(KeyCode), name.Replace(" ", ""), true);
		}
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod, KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7,
		Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3
	}

	public static class Application
	{
		static string dataPath;

		/// <summary>A real folder; the UNITY_PERSISTENT_DATA_PATH environment variable chooses it.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					if (dataPath == null) dataPath = Path.Combine(Path.GetTempPath(), "unity-standin-data");
					path = dataPath;
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		[Obsolete("Use SceneManager.GetActiveScene().buildIndex")]
		public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
		[Obsolete("Use SceneManager.GetActiveScene().name")]
		public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }

		[Obsolete("Use SceneManager.LoadSceneAsync")]
		public static AsyncOperation LoadLevelAsync(int index) { return SceneManager.LoadSceneAsync(index); }

		public static void Quit()
		{
			// Only raises a flag for the host to read; a Unity player would shut down.
			Simulation.QuitRequested = true;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int framesLeft = 2;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Does nothing, so values live only in this process's memory, unlike Unity, which writes
		/// them to disk.
		/// </summary>
		public static void Save() { }

		// A key of another type reads as the default, as in the engine.
		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Host side: what Resources.Load returns for this path.</summary>
		public static void Register(string path, Object asset) { assets[path] = asset; }

		public static Object Load(string path) { return Load<Object>(path); }

		// Missing art is a blank placeholder of that name.
		public static T Load<T>(string path) where T : Object
		{
			Object found;
			// Unity returns null for a path it cannot find; here a lookup never fails and a named
			// blank is cached in its place.
			if (assets.TryGetValue(path, out found) && found is T) return (T)found;
			Object blank;
			if (typeof(T) == typeof(Sprite)) blank = new Sprite();
			else if (typeof(T) == typeof(AudioClip)) blank = new AudioClip();
			else blank = Simulation.MakePrefab(new GameObject());
			blank.name = path;
			assets[path] = blank;
			return (T)blank;
		}

		internal static void Reset() { assets.Clear(); }
	}

	public static class Screen
	{
		static Resolution[] list;
		public static Resolution currentResolution { get; private set; }
		public static bool fullScreen { get; set; }
		public static int width { get { return currentResolution.width; } }
		public static int height { get { return currentResolution.height; } }

		/// <summary>The monitor's modes; the host may replace them.</summary>
		public static Resolution[] resolutions { get { return list; } set { list = value; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			currentResolution = new Resolution { width = width, height = height, refreshRate = 60 };
			fullScreen = fullscreen;
		}

		internal static void Reset()
		{
			list = new[] { new Resolution { width = 1280, height = 720, refreshRate = 60 }, new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
			SetResolution(1920, 1080, true);
		}

		static Screen() { Reset(); }
	}

	public class Display
	{
		/// <summary>One display unless the host adds more.</summary>
		public static Display[] displays = { new Display() };
	}

	public static class Cursor
	{
		public static bool visible = true;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene active = new Scene { name = "", buildIndex = -1 };
		static Scene? pending;
		static AsyncOperation pendingOp;
		static List<string> buildOrder;

		public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(int buildIndex) { pending = ByIndex(buildIndex); }
		public static void LoadScene(string sceneName) { pending = ByName(sceneName); }

		public static AsyncOperation LoadSceneAsync(int buildIndex)
		{
			Scene s = ByIndex(buildIndex);
			pendingOp = new AsyncOperation();
			pending = null;
			asyncScene = s;
			return pendingOp;
		}

		static Scene asyncScene;

		/// <summary>The scenes of the build, in order, from ProjectSettings/BuildScenes.txt.</summary>
		internal static IList<string> BuildOrder
		{
			get
			{
				if (buildOrder == null)
				{
					string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "BuildScenes.txt");
					buildOrder = new List<string>();
					foreach (string line in File.ReadAllLines(file))
					{
						if (line.Trim() != "") buildOrder.Add(line.Trim());
					}
				}
				return buildOrder;
			}
		}

		static Scene ByIndex(int i)
		{
			if (i < 0 || i >= BuildOrder.Count) throw new ArgumentException("Scene with build index " + i + " couldn't be loaded because it is not in the build settings.");
			return new Scene { name = BuildOrder[i], buildIndex = i };
		}

		static Scene ByName(string name)
		{
			int i = BuildOrder.IndexOf(name);
			if (i < 0) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return new Scene { name = name, buildIndex = i };
		}

		// Loads happen at the end of the frame; an async load reports progress one frame first.
		internal static void EndOfFrame()
		{
			if (pendingOp != null && --pendingOp.framesLeft > 0)
			{
				pendingOp.progress = 0.9f;
			}
			else if (pendingOp != null)
			{
				AsyncOperation op = pendingOp;
				pendingOp = null;
				Load(asyncScene);
				op.progress = 1f;
				op.isDone = true;
			}
			if (pending != null)
			{
				Scene s = pending.Value;
				pending = null;
				Load(s);
			}
		}

		static void Load(Scene s)
		{
			Simulation.ClearScene();
			active = s;
			Time.LevelLoaded();
			if (sceneLoaded != null) sceneLoaded(s, LoadSceneMode.Single);
		}

		internal static void Reset()
		{
			active = new Scene { name = "", buildIndex = -1 };
			pending = null;
			pendingOp = null;
			sceneLoaded = null;
		}
	}
}
