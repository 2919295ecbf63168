// Stand-in for the Unity engine (UnityEngine): components that only hold data in a headless run
// (renderers, camera, animator, audio, particles, flares, text meshes) and the assets they use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingLayerID;

		// A sprite is one unit square, scaled by the transform.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// Rotation and the sprite's own size are left out here, while Unity's bounds is
				// the world box around what is drawn.
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
		public bool flipX, flipY;
	}

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> positions = new List<Vector3>();

		public void SetPosition(int index, Vector3 position)
		{
			while (positions.Count <= index) positions.Add(Vector3.zero);
			positions[index] = position;
		}

		public Vector3 GetPosition(int index) { return index < positions.Count ? positions[index] : Vector3.zero; }
		internal override void AfterCopy() { positions.Clear(); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Simulation.Objects)
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
		public int shortNameHash { get { return Animator.StringToHash(state ?? ""); } }
	}

	/// <summary>Holds its parameters and the state last played or cross-faded.</summary>
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state = "";
		public float speed = 1f;

		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				return h;
			}
		}

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		/// <summary>
		/// Layer and normalizedTime are ignored, and nothing here moves the state from the
		/// parameters, where in Unity the controller's transitions do.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
		public void Play(string stateName) { state = stateName; }
		/// <summary>
		/// The state switches at once here, with no blend over transitionDuration as Unity makes.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
		internal override void AfterCopy() { parameters = new Dictionary<string, object>(parameters); }
	}

	/// <summary>Play sets isPlaying until Stop, or until a clip that doesn't loop has run its length.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		bool playing;
		double startedAt;

		public bool isPlaying
		{
			get
			{
				if (!playing) return false;
				if (clip != null && !loop && Time.realtimeD - startedAt >= clip.length) playing = false;
				return playing;
			}
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.realtimeD;
		}

		public void Stop() { playing = false; }

		internal override void OnEnabled()
		{
			if (playOnAwake && clip != null && !playing) Play();
		}
	}

	public class AudioListener : Behaviour
	{
		/// <summary>
		/// Nothing reads this flag here, while in Unity setting it pauses all audio.
		/// </summary>
		public static bool pause;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public float startSize = 1f;
		public bool loop = true;
		public float gravityModifier;
		public bool isPlaying { get; private set; }

		/// <summary>Particles emitted since the last Clear.</summary>
		public int particleCount { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { particleCount = 0; }
		public void Emit(int count) { particleCount += count; }
	}

	public class LensFlare : Behaviour
	{
		public Color color = Color.white;
		public float brightness = 1f;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
