using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GAF.Core;
using GAFInternal.Data;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part in every test: a clean engine, objects built by code as a scene would hold
/// them, input, and frames run with the stand-in loop.
/// </summary>
public abstract class Host
{
	protected Host()
	{
		string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
		Simulation.Reset();
		// Each test is a fresh launch of the game: the scripts' statics start from the values
		// they had before the first test.
		if (launchValues == null)
		{
			launchValues = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(PlayerBehaviour).Assembly.GetTypes())
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly && !t.IsGenericTypeDefinition) launchValues[f] = Fresh(f.GetValue(null));
		}
		foreach (KeyValuePair<FieldInfo, object> v in launchValues) v.Key.SetValue(null, Fresh(v.Value));
	}

	static Dictionary<FieldInfo, object> launchValues;

	// A new copy of a collection, so that what one test adds is gone in the next.
	static object Fresh(object value)
	{
		if (value is Array) return ((Array)value).Clone();
		if (value is ICollection && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	/// <summary>An object at a position with the given components, in the order given.</summary>
	public static GameObject Make(string name, Vector3 position, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>A child object at a position relative to its parent.</summary>
	public static GameObject Child(GameObject parent, string name, Vector3 localPosition, params Type[] components)
	{
		GameObject go = Make(name, parent.transform.position + localPosition, components);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>A trigger zone of the given size with the given scripts.</summary>
	public static GameObject Trigger(string name, Vector3 position, Vector2 size, params Type[] scripts)
	{
		GameObject go = Make(name, position);
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = size;
		box.isTrigger = true;
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	/// <summary>A loose box (PickableObject) that doesn't respawn.</summary>
	public static GameObject Box(Vector3 position)
	{
		GameObject box = Make("Box", position, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(AudioSource), typeof(BoxCollider2D));
		box.tag = "Box";
		box.AddComponent<PickableObject>().dontRespawn = true;
		return box;
	}

	/// <summary>Solid ground: a box collider with no body.</summary>
	public static GameObject Ground(Vector3 position, Vector2 size, string tag = "Untagged")
	{
		GameObject go = Make("Ground", position);
		go.tag = tag;
		go.AddComponent<BoxCollider2D>().size = size;
		return go;
	}

	/// <summary>The body the player's scripts expect, named and tagged Player.</summary>
	public static GameObject PlayerBody(Vector3 position)
	{
		GameObject go = Make("Player", position, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource));
		go.tag = "Player";
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 1f);
		return go;
	}

	/// <summary>The game's player: the body, PlayerBehaviour (moveSpeed 300) and a LedgeChecker
	/// trigger at its hands.</summary>
	public static GameObject Player(Vector3 position)
	{
		GameObject go = PlayerBody(position);
		GameObject hands = Child(go, "LedgeChecker", new Vector3(0.3f, 0.45f, 0));
		BoxCollider2D box = hands.AddComponent<BoxCollider2D>();
		box.size = new Vector2(0.2f, 0.2f);
		box.isTrigger = true;
		hands.AddComponent<LedgeChecker>();
		go.AddComponent<PlayerBehaviour>().moveSpeed = 300;
		return go;
	}

	/// <summary>A lever (SwitchActivator) on a 2x2 trigger, with its handle and sound.</summary>
	public static SwitchActivator Lever(Vector3 at)
	{
		GameObject lever = Trigger("Lever", at, new Vector2(2, 2), typeof(AudioSource));
		SwitchActivator swa = lever.AddComponent<SwitchActivator>();
		swa.handle = Child(lever, "Handle", Vector3.zero).transform;
		swa.leverOn = swa.leverOff = lever.GetComponent<AudioSource>();
		return swa;
	}

	/// <summary>Moves the player onto a lever (or any E-operated zone) and presses E.</summary>
	public static void Pull(GameObject player, Component lever)
	{
		player.transform.position = lever.transform.position;
		Run(0.3f);
		Tap(KeyCode.E);
	}

	/// <summary>Camera.main: a camera tagged MainCamera.</summary>
	public static Camera MainCamera(Vector3 position)
	{
		GameObject go = Make("Main Camera", position);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	/// <summary>A UI graphic (Image or Text) on its own object.</summary>
	public static T UI<T>(string name, Vector3 position) where T : Graphic
	{
		return Make(name, position, typeof(T)).GetComponent<T>();
	}

	/// <summary>The subtitle box: CutsceneDialog and DialogChangeLanguage on a Text, with its
	/// background and prompt Images.</summary>
	public static CutsceneDialog Subtitles()
	{
		Text text = UI<Text>("Subtitles", Vector3.zero);
		CutsceneDialog box = text.gameObject.AddComponent<CutsceneDialog>();
		box.subsTextObj = text;
		box.backgroundObj = UI<Image>("SubtitlesBackground", Vector3.zero);
		box.spaceObj = UI<Image>("SubtitlesPrompt", Vector3.zero);
		text.gameObject.AddComponent<DialogChangeLanguage>();
		return box;
	}

	/// <summary>Presses E at each subtitle prompt until the talk is done (or the time is up).</summary>
	public static void StepLines(float maxSeconds = 60f)
	{
		for (float t = 0; t < maxSeconds && !CutsceneDialog.doneTalking; t += 0.5f)
		{
			Run(0.5f);
			Tap(KeyCode.E);
		}
	}

	/// <summary>A GAF clip with its sequences, each given as name, first frame, last frame.</summary>
	public static T Clip<T>(GameObject go, params object[] sequences) where T : GAFInternal.Core.GAFBaseClip
	{
		T clip = go.AddComponent<T>();
		for (int i = 0; i + 2 < sequences.Length; i += 3)
			clip.sequences.Add(new GAFSequenceData((string)sequences[i], Convert.ToUInt32(sequences[i + 1]), Convert.ToUInt32(sequences[i + 2])));
		return clip;
	}

	/// <summary>A sound of the given length.</summary>
	public static AudioClip Sound(string name, float seconds)
	{
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	/// <summary>Presses a key for one frame.</summary>
	public static void Tap(KeyCode key)
	{
		Input.PressKey(key);
		Simulation.Step();
		Input.ReleaseKey(key);
		Simulation.Step();
	}

	public static void Run(float seconds) { Simulation.Run(seconds); }
}
