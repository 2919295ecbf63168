// Stand-in for the Unity engine (UnityEngine): the frame loop that the host drives, the
// messages it sends to scripts, coroutines and the destruction queue. Headless: nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>The engine's player loop, driven by the host: Step() runs one frame of 1/60 s.</summary>
	public static class Simulation
	{
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider2D> Colliders = new List<Collider2D>();
		internal static readonly List<Rigidbody2D> Bodies = new List<Rigidbody2D>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();

		/// <summary>Every exception a script threw, as logged to stderr.</summary>
		public static readonly List<string> Errors = new List<string>();

		/// <summary>Set when the game calls Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			RunStarts();
			while (Time.NextFixedStep())
			{
				CallAll("FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
				Coroutines.Resume(Coroutines.Phase.Fixed);
				Time.EndFixedStep();
			}
			RunStarts();
			Pointer.Update();
			CallAll("Update");
			Coroutines.Resume(Coroutines.Phase.Update);
			CallAll("LateUpdate");
			Coroutines.Resume(Coroutines.Phase.EndOfFrame);
			ProcessDestroyQueue();
			SceneManager.EndOfFrame();
		}

		/// <summary>Runs frames for this many seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>Takes an object (and its children) out of the scene: it becomes an asset, such
		/// as a prefab, that gets no messages and is only copied with Instantiate.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			Unregister(go);
			return go;
		}

		/// <summary>Clears the whole engine: objects, time, input, prefs and the loaded scene.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Objects.ToArray())
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			Objects.Clear(); Behaviours.Clear(); Colliders.Clear(); Bodies.Clear();
			pendingStart.Clear(); destroyQueue.Clear(); Errors.Clear();
			QuitRequested = false;
			Coroutines.Clear();
			Physics2D.Reset();
			Pointer.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Resources.Reset();
			SceneManager.Reset();
			Screen.Reset();
			Display.displays = new[] { new Display() };
			AudioListener.pause = false;
			Cursor.visible = true;
			Random.seed = 1;
			Steamworks.SteamUserStats.Reset();
		}

		internal static void Log(Exception e, object where)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string text = where + ": " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
			Errors.Add(text);
			Console.Error.WriteLine(text);
		}

		// Only scripts enabled when the pass begins get the message: one enabled during it waits
		// for the next pass.
		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in Behaviours.FindAll(Live))
			{
				if (Live(mb)) Messages.Invoke(mb, message, null);
			}
		}

		static bool Live(MonoBehaviour mb) { return mb.started && !mb.destroyed && mb.isActiveAndEnabled && mb.go.inScene; }

		static void RunStarts()
		{
			while (pendingStart.Count > 0)
			{
				MonoBehaviour[] batch = pendingStart.ToArray();
				pendingStart.Clear();
				foreach (MonoBehaviour mb in batch)
				{
					if (mb.started || mb.destroyed || !mb.isActiveAndEnabled || !mb.go.inScene) continue;
					mb.started = true;
					Messages.Invoke(mb, "Start", null);
				}
			}
		}

		// Registration: only objects in the scene get messages.
		internal static void Register(GameObject go)
		{
			go.inScene = true;
			Objects.Add(go);
		}

		internal static void Unregister(GameObject go)
		{
			go.inScene = false;
			go.isAsset = true;
			Objects.Remove(go);
			foreach (Component c in go.components) Unlist(c);
			foreach (Transform t in go.transform.children) Unregister(t.gameObject);
		}

		static void List(Component c)
		{
			if (c is MonoBehaviour) Behaviours.Add((MonoBehaviour)c);
			if (c is Collider2D) Colliders.Add((Collider2D)c);
			if (c is Rigidbody2D) Bodies.Add((Rigidbody2D)c);
		}

		static void Unlist(Component c)
		{
			if (c is MonoBehaviour) { Behaviours.Remove((MonoBehaviour)c); pendingStart.Remove((MonoBehaviour)c); }
			if (c is Collider2D) Colliders.Remove((Collider2D)c);
			if (c is Rigidbody2D) Bodies.Remove((Rigidbody2D)c);
		}

		// Puts a copied hierarchy into the scene and wakes its scripts.
		internal static void Adopt(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			Collect(root, all);
			foreach (GameObject go in all)
			{
				go.inScene = true;
				go.isAsset = false;
				Objects.Add(go);
				foreach (Component c in go.components) List(c);
			}
			foreach (GameObject go in all)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) Wake(c);
			}
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform t in go.transform.children) Collect(t.gameObject, all);
		}

		internal static void ComponentAdded(Component c)
		{
			if (!c.go.inScene) return;
			List(c);
			if (c.go.activeInHierarchy) Wake(c);
		}

		// Awake, OnEnable, and Start queued for the next Update phase.
		static void Wake(Component c)
		{
			if (c is Behaviour && !(c is MonoBehaviour) && ((Behaviour)c).enabledFlag) ((Behaviour)c).OnEnabled();
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Messages.Invoke(mb, "Awake", null);
			}
			if (mb.enabledFlag && !mb.destroyed)
			{
				Messages.Invoke(mb, "OnEnable", null);
				if (!mb.started) pendingStart.Add(mb);
			}
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (!go.inScene) return;
			foreach (Component c in go.components.ToArray())
			{
				if (nowActive) { Wake(c); continue; }
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				Coroutines.StopAll(mb);
				if (mb.enabledFlag && mb.awoken) Messages.Invoke(mb, "OnDisable", null);
			}
			foreach (Transform t in go.transform.children.ToArray())
			{
				if (t.gameObject.activeSelfFlag) ActivationChanged(t.gameObject, nowActive);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.go.inScene || !b.go.activeInHierarchy) return;
			if (b.enabledFlag) b.OnEnabled();
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.awoken) return;
			if (mb.enabledFlag)
			{
				Messages.Invoke(mb, "OnEnable", null);
				if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
			}
			else
			{
				Messages.Invoke(mb, "OnDisable", null);
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeD + delay));
		}

		static void ProcessDestroyQueue()
		{
			KeyValuePair<Object, double>[] due = destroyQueue.FindAll(p => p.Value <= Time.timeD + 1e-9).ToArray();
			destroyQueue.RemoveAll(p => p.Value <= Time.timeD + 1e-9);
			foreach (KeyValuePair<Object, double> p in due) DestroyNow(p.Key);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				DestroyTree(go);
				return;
			}
			Component c = obj as Component;
			// Destroying a Transform only marks it destroyed here. Unity instead refuses with an
			// error and leaves the Transform in place.
			if (c == null || c is Transform) { obj.destroyed = true; return; }
			DestroyComponent(c);
			c.go.components.Remove(c);
		}

		// Every script of the tree gets OnDisable and OnDestroy while its siblings still exist.
		static void DestroyTree(GameObject go)
		{
			List<GameObject> all = new List<GameObject>();
			Collect(go, all);
			foreach (GameObject g in all) foreach (Component c in g.components.ToArray()) Notify(c);
			foreach (GameObject g in all)
			{
				foreach (Component c in g.components.ToArray()) { c.destroyed = true; Unlist(c); }
				g.destroyed = true;
				Objects.Remove(g);
			}
		}

		static void DestroyComponent(Component c)
		{
			Notify(c);
			c.destroyed = true;
			Unlist(c);
		}

		static void Notify(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.go.inScene)
			{
				Coroutines.StopAll(mb);
				if (mb.enabledFlag && mb.awoken && mb.go.activeInHierarchy) Messages.Invoke(mb, "OnDisable", null);
				if (mb.awoken) Messages.Invoke(mb, "OnDestroy", null);
			}
		}

		// Destroys every object that was not kept with DontDestroyOnLoad (a scene change).
		internal static void ClearScene()
		{
			foreach (GameObject go in Objects.ToArray())
			{
				if (go.destroyed || go.transform.parent != null || go.keptOnLoad) continue;
				DestroyTree(go);
			}
			destroyQueue.Clear();
			Physics2D.Reset();
			Pointer.Reset();
		}
	}

	// Messages are found by name on the script, private and static ones too; a script that throws is logged
	// and the frame goes on.
	static class Messages
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		public static MethodInfo Find(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!cache.TryGetValue(type, out byName)) cache[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (byName.TryGetValue(name, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; break; }
				}
				if (m != null) break;
			}
			byName[name] = m;
			return m;
		}

		public static bool Invoke(Component target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
				// A message declared as IEnumerator runs as a coroutine, as in the engine.
				IEnumerator routine = result as IEnumerator;
				if (routine != null) ((MonoBehaviour)target).StartCoroutine(routine);
			}
			catch (Exception e)
			{
				Simulation.Log(e, target.GetType().Name + "." + name);
			}
			return true;
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		/// <summary>The wait in seconds of scaled game time.</summary>
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime : YieldInstruction
	{
		/// <summary>The wait in seconds of unscaled time.</summary>
		internal readonly float waitTime;
		public WaitForSecondsRealtime(float time) { waitTime = time; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal Coroutines.Phase phase;
		internal double resumeAt;
		internal bool realtime;
		internal object waitOn;
	}

	// The coroutines of MonoBehaviour.StartCoroutine.
	static class Coroutines
	{
		internal enum Phase { Update, Fixed, EndOfFrame }
		static readonly List<Coroutine> running = new List<Coroutine>();

		public static void Clear() { running.Clear(); }

		public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.go.activeInHierarchy)
			{
				Simulation.Log(new InvalidOperationException("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"), owner.GetType().Name);
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			running.Add(co);
			Advance(co);
			return co;
		}

		public static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (co.owner == (object)owner) { co.done = true; running.Remove(co); }
			}
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Simulation.Log(e, co.owner.GetType().Name + " coroutine"); more = false; }
			if (!more || co.done) { co.done = true; running.Remove(co); return; }
			object y = co.routine.Current;
			co.phase = Phase.Update;
			co.waitOn = null;
			co.realtime = false;
			co.resumeAt = 0;
			if (y is WaitForSeconds) co.resumeAt = Time.timeD + ((WaitForSeconds)y).seconds;
			else if (y is WaitForSecondsRealtime) { co.realtime = true; co.resumeAt = Time.realtimeD + ((WaitForSecondsRealtime)y).waitTime; }
			else if (y is WaitForFixedUpdate) co.phase = Phase.Fixed;
			else if (y is WaitForEndOfFrame) co.phase = Phase.EndOfFrame;
			else if (y is Coroutine || y is AsyncOperation) co.waitOn = y;
			else if (y is IEnumerator) co.waitOn = Start(co.owner, (IEnumerator)y);
			// Anything else (null included) waits one frame.
			if (co.phase == Phase.Update && co.waitOn == null && co.resumeAt == 0) co.resumeAt = -Time.frameCount - 1;
		}

		public static void Resume(Phase phase)
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (co.done || co.phase != phase) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; running.Remove(co); continue; }
				if (co.waitOn is Coroutine && !((Coroutine)co.waitOn).done) continue;
				if (co.waitOn is AsyncOperation && !((AsyncOperation)co.waitOn).isDone) continue;
				if (co.resumeAt < 0 && Time.frameCount < -co.resumeAt) continue;
				if (co.resumeAt > 0 && (co.realtime ? Time.realtimeD : Time.timeD) < co.resumeAt - 1e-9) continue;
				Advance(co);
			}
		}
	}

	// Pointer enter and exit for UI scripts, from the mouse position over their rectangles.
	static class Pointer
	{
		static readonly HashSet<MonoBehaviour> hovered = new HashSet<MonoBehaviour>();

		public static void Reset() { hovered.Clear(); }

		public static void Update()
		{
			foreach (MonoBehaviour mb in Simulation.Behaviours.ToArray())
			{
				if (!(mb is EventSystems.IPointerEnterHandler || mb is EventSystems.IPointerExitHandler)) continue;
				RectTransform rt = mb.transform as RectTransform;
				// Every handler whose own rectangle contains the mouse is hovered, even one
				// covered by another element, and no event system or raycaster is needed. In
				// Unity, the event system's raycast picks the top-most hit, so covered elements
				// get no enter.
				bool over = rt != null && mb.isActiveAndEnabled && Contains(rt, Input.mousePosition);
				if (over && hovered.Add(mb) && mb is EventSystems.IPointerEnterHandler)
					Call(() => ((EventSystems.IPointerEnterHandler)mb).OnPointerEnter(new EventSystems.PointerEventData()), mb);
				else if (!over && hovered.Remove(mb) && mb is EventSystems.IPointerExitHandler)
					Call(() => ((EventSystems.IPointerExitHandler)mb).OnPointerExit(new EventSystems.PointerEventData()), mb);
			}
		}

		static void Call(Action a, MonoBehaviour mb)
		{
			try { a(); } catch (Exception e) { Simulation.Log(e, mb.GetType().Name + ".OnPointer"); }
		}

		internal static bool Contains(RectTransform rt, Vector3 p)
		{
			Vector3[] c = new Vector3[4];
			rt.GetWorldCorners(c);
			return p.x >= c[0].x && p.x <= c[2].x && p.y >= c[0].y && p.y <= c[2].y;
		}
	}
}
