using System;
using System.IO;
using UnityEngine;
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
	}

	/// <summary>An object at a position with the given components, in the order given.</summary>
	public static GameObject Make(string name, Vector3 position, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		foreach (Type t in components) go.AddComponent(t);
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
