// Stand-in for the iTween plug-in: a small replacement written from the game's calls. Each tween
// is a component on the tweened object that does its work over time in Update, then calls its
// callbacks by name on their target object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutExpo, linear, easeInOutQuad, easeInOutCubic, easeOutBounce, easeOutBack }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, Scale, Rotate, Color, Value, Shake }

	Kind kind;
	Hashtable args;
	string method;
	float duration, delay, elapsed;
	EaseType ease;
	LoopType loop;
	bool unscaled, begun, paused, forward = true;
	object from, to;
	Vector3[] path;
	Vector3 shakeAmount, shakeOrigin;
	List<KeyValuePair<Component, Color>> colorTargets;
	bool alphaOnly;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd count of arguments silently drops the last key in this stub, whereas iTween.Hash
		// logs an error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// Move
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, "to"); }
	public static void MoveBy(GameObject target, Vector3 amount, float time) { MoveBy(target, Hash("amount", amount, "time", time)); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, "by"); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, "by"); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, "from"); }

	// Scale
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, "to"); }
	public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, "by"); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, "from"); }

	// Rotate
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, Hash("rotation", rotation, "time", time), Kind.Rotate, "to"); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, "from"); }

	// Colour and alpha of the object's and its children's sprites, images and texts
	public static void ColorTo(GameObject target, Color color, float time) { ColorTo(target, Hash("color", color, "time", time)); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color, "to"); }
	public static void ColorFrom(GameObject target, Color color, float time) { Launch(target, Hash("color", color, "time", time), Kind.Color, "from"); }
	public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color, "to"); }
	public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Color, "from"); }

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, "to"); }

	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, Hash("amount", amount, "time", time), Kind.Shake, "to"); }

	/// <summary>Pauses the tweens of a type ("move", "moveby", ...) on the object.</summary>
	public static void Pause(GameObject target, string type)
	{
		foreach (iTween t in target.GetComponents<iTween>()) { if (OfType(t, type)) t.paused = true; }
	}

	/// <summary>Continues the paused tweens of a type ("move", "moveby", ...) on the object.</summary>
	public static void Resume(GameObject target, string type)
	{
		foreach (iTween t in target.GetComponents<iTween>()) { if (OfType(t, type)) t.paused = false; }
	}

	static bool OfType(iTween t, string type)
	{
		return (t.kind.ToString() + t.method).StartsWith(type, StringComparison.OrdinalIgnoreCase);
	}

	static void Launch(GameObject target, Hashtable args, Kind kind, string method)
	{
		// A new tween of a kind replaces the one running on the object, unless it is the same
		// tween asked again (a call made every frame), which iTween drops; values run side by side.
		if (kind != Kind.Value)
		{
			foreach (iTween old in target.GetComponents<iTween>())
			{
				if (old.kind != kind || old.paused || !old.enabled) continue;
				if (old.method == method && Same(old.args, args)) return;
				old.enabled = false; Destroy(old);
			}
		}
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.method = method;
		t.args = args;
		t.delay = Number(args["delay"], 0f);
		t.unscaled = args["ignoretimescale"] is bool && (bool)args["ignoretimescale"];
		// Only six ease types exist in this stub, so a name that iTween knows, such as easeInQuad,
		// falls back to easeOutExpo here.
		t.ease = args["easetype"] is EaseType ? (EaseType)args["easetype"] : ParseEase(args["easetype"] as string);
		t.loop = args["looptype"] is LoopType ? (LoopType)args["looptype"] : LoopType.none;
		t.Prepare(method);
		if (t.delay <= 0f) t.Begin();
	}

	static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a) { if (!b.Contains(e.Key) || !Equals(e.Value, b[e.Key])) return false; }
		return true;
	}

	static EaseType ParseEase(string name)
	{
		EaseType e;
		return name != null && Enum.TryParse(name, out e) ? e : EaseType.easeOutExpo;
	}

	static float Number(object o, float fallback)
	{
		if (o is float) return (float)o;
		if (o is int) return (int)o;
		if (o is double) return (float)(double)o;
		return fallback;
	}

	static Vector3 Vec(object o) { return o is Vector2 ? (Vector3)(Vector2)o : (Vector3)o; }

	// Ints count as floats where a value is meant.
	static object Widen(object o) { return o is int || o is double ? (object)Number(o, 0f) : o; }

	Vector3 Current(Kind k)
	{
		// Moves always work on the world position in this stub; an "islocal" key, which iTween's
		// MoveTo honours, is ignored.
		if (k == Kind.Move) return transform.position;
		if (k == Kind.Scale) return transform.localScale;
		return transform.eulerAngles;
	}

	void Apply(Kind k, Vector3 v)
	{
		if (k == Kind.Move) transform.position = v;
		else if (k == Kind.Scale) transform.localScale = v;
		else transform.eulerAngles = v;
	}

	// Works out the end values. "from" tweens jump to the given value at once.
	void Prepare(string method)
	{
		if (kind == Kind.Value) { from = Widen(args["from"]); to = Widen(args["to"]); return; }
		if (kind == Kind.Shake) { shakeAmount = Vec(args["amount"]); return; }
		if (kind == Kind.Color) { PrepareColor(method); return; }
		path = args["path"] as Vector3[];
		if (path != null) return;
		Vector3 now = Current(kind);
		Vector3 given;
		string key = kind == Kind.Move ? "position" : kind == Kind.Scale ? "scale" : "rotation";
		if (method == "by" && args.Contains("amount")) given = Vec(args["amount"]);
		else if (args[key] is Transform)
		{
			Transform tr = (Transform)args[key];
			given = kind == Kind.Move ? tr.position : kind == Kind.Scale ? tr.localScale : tr.eulerAngles;
		}
		else if (args.Contains(key)) given = Vec(args[key]);
		else if (method == "by") given = new Vector3(Number(args["x"], 0f), Number(args["y"], 0f), Number(args["z"], 0f));
		else given = new Vector3(Number(args["x"], now.x), Number(args["y"], now.y), Number(args["z"], now.z));
		// "by" amounts are added in world axes here; iTween's MoveBy defaults to local space and
		// reads a "space" key, which this stub ignores.
		if (method == "by") given = kind == Kind.Scale ? Vector3.Scale(now, given) : now + given;
		if (method == "from") { Apply(kind, given); from = given; to = now; }
		else to = given;
	}

	void PrepareColor(string method)
	{
		colorTargets = new List<KeyValuePair<Component, Color>>();
		// Children are always included in this stub; iTween leaves them out when "includechildren"
		// is false.
		foreach (Component c in gameObject.GetComponentsInChildren<Component>())
		{
			if (c is SpriteRenderer || c is Graphic) colorTargets.Add(new KeyValuePair<Component, Color>(c, GetColor(c)));
		}
		alphaOnly = !args.Contains("color") && !args.Contains("r") && !args.Contains("g") && !args.Contains("b");
		Color given = args["color"] is Color32 ? (Color)(Color32)args["color"] : args["color"] is Color ? (Color)args["color"] : Color.white;
		float alpha = Number(args.Contains("alpha") ? args["alpha"] : args.Contains("amount") ? args["amount"] : args["a"], given.a);
		given = new Color(Number(args["r"], given.r), Number(args["g"], given.g), Number(args["b"], given.b), alpha);
		to = given;
		if (method == "from")
		{
			for (int i = 0; i < colorTargets.Count; i++)
			{
				Component c = colorTargets[i].Key;
				Color end = colorTargets[i].Value;
				SetColor(c, Mix(end, given));
				colorTargets[i] = new KeyValuePair<Component, Color>(c, end);
			}
			from = given;
		}
	}

	Color Mix(Color basis, Color given) { return alphaOnly ? new Color(basis.r, basis.g, basis.b, given.a) : given; }

	static Color GetColor(Component c) { return c is SpriteRenderer ? ((SpriteRenderer)c).color : ((Graphic)c).color; }

	static void SetColor(Component c, Color col)
	{
		if (c is SpriteRenderer) ((SpriteRenderer)c).color = col;
		else ((Graphic)c).color = col;
	}

	// Captures the start once any delay is over, and fixes the duration from time or speed.
	void Begin()
	{
		begun = true;
		if (kind == Kind.Move || kind == Kind.Scale || kind == Kind.Rotate)
		{
			if (from == null || path != null) from = Current(kind);
			if (path != null) to = path[path.Length - 1];
		}
		if (kind == Kind.Shake) shakeOrigin = transform.position;
		if (kind == Kind.Color && from == null)
		{
			for (int i = 0; i < colorTargets.Count; i++)
			{
				Component c = colorTargets[i].Key;
				colorTargets[i] = new KeyValuePair<Component, Color>(c, GetColor(c));
			}
		}
		duration = Number(args["time"], 1f);
		if (args.Contains("speed") && !args.Contains("time"))
		{
			float distance = Distance();
			duration = distance / Math.Max(0.0001f, Number(args["speed"], 1f));
		}
		Call("onstart", null);
	}

	float Distance()
	{
		if (from is Vector3 && to is Vector3) return ((Vector3)to - (Vector3)from).magnitude;
		if (from is float && to is float) return Math.Abs((float)to - (float)from);
		if (from is Vector2 && to is Vector2) return ((Vector2)to - (Vector2)from).magnitude;
		return 1f;
	}

	void Update()
	{
		if (paused) return;
		float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!begun)
		{
			delay -= dt;
			if (delay > 0f) return;
			Begin();
			dt = 0f;
		}
		elapsed += dt;
		float p = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
		Show(forward ? p : 1f - p);
		if (p < 1f) return;
		if (loop == LoopType.none)
		{
			if (kind == Kind.Shake) transform.position = shakeOrigin;
			Destroy(this);
			enabled = false;
			Call("oncomplete", args["oncompleteparams"]);
			return;
		}
		elapsed = 0f;
		if (loop == LoopType.pingPong) forward = !forward;
	}

	void Show(float p)
	{
		float e = Ease(ease, p);
		switch (kind)
		{
			case Kind.Move:
			case Kind.Scale:
			case Kind.Rotate:
				if (path != null) Apply(kind, OnPath(e));
				else if (kind == Kind.Rotate) Apply(kind, LerpAngles((Vector3)from, (Vector3)to, e));
				else Apply(kind, LerpUnclamped((Vector3)from, (Vector3)to, e));
				break;
			case Kind.Color:
				foreach (KeyValuePair<Component, Color> t in colorTargets)
				{
					if (t.Key == null) continue;
					Color a = from is Color ? Mix(t.Value, (Color)from) : t.Value;
					Color b = from is Color ? t.Value : Mix(t.Value, (Color)to);
					SetColor(t.Key, new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e));
				}
				break;
			case Kind.Value:
				Call("onupdate", Value(e));
				break;
			case Kind.Shake:
				Vector3 r = UnityEngine.Random.insideUnitSphere;
				float left = 1f - p;
				transform.position = shakeOrigin + new Vector3(r.x * shakeAmount.x, r.y * shakeAmount.y, r.z * shakeAmount.z) * left;
				break;
		}
	}

	object Value(float e)
	{
		if (from is float) return (float)from + ((float)to - (float)from) * e;
		if (from is Vector2) return (Vector2)from + ((Vector2)to - (Vector2)from) * e;
		if (from is Vector3) return LerpUnclamped((Vector3)from, (Vector3)to, e);
		if (from is Color) return Color.Lerp((Color)from, (Color)to, e);
		return to;
	}

	Vector3 OnPath(float e)
	{
		// The path is walked as straight segments between the nodes, where iTween moves along a
		// Catmull-Rom curve through them.
		List<Vector3> points = new List<Vector3> { (Vector3)from };
		points.AddRange(path);
		float pos = Mathf.Clamp01(e) * (points.Count - 1);
		int i = Math.Min((int)pos, points.Count - 2);
		return LerpUnclamped(points[i], points[i + 1], pos - i);
	}

	static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

	// Each angle takes the short way round.
	static Vector3 LerpAngles(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(a.x + Delta(a.x, b.x) * t, a.y + Delta(a.y, b.y) * t, a.z + Delta(a.z, b.z) * t);
	}

	static float Delta(float a, float b)
	{
		float d = (b - a) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	void Call(string callback, object value)
	{
		string method = args[callback] as string;
		if (method == null) return;
		GameObject target = args[callback + "target"] as GameObject;
		if (target == null) target = gameObject;
		target.SendMessage(method, value);
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.linear: return t;
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeOutBack:
				float s = 1.70158f, u = t - 1f;
				return 1f + u * u * ((s + 1f) * u + s);
			case EaseType.easeOutBounce:
				if (t < 1f / 2.75f) return 7.5625f * t * t;
				if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default:
				return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
		}
	}
}

/// <summary>Stand-in for iTween's path component: paths the host registers by name.</summary>
public class iTweenPath : MonoBehaviour
{
	static readonly Dictionary<string, Vector3[]> paths = new Dictionary<string, Vector3[]>();

	public static void Register(string name, Vector3[] nodes) { paths[name] = nodes; }

	public static Vector3[] GetPath(string requestedName)
	{
		Vector3[] nodes;
		// Names match case-sensitively in this stub; iTweenPath lowercases them, and it logs a
		// message before returning null for an unknown name.
		return paths.TryGetValue(requestedName, out nodes) ? (Vector3[])nodes.Clone() : null;
	}
}
