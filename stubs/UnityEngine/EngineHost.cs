// Stand-in for the Unity engine: the player loop (EngineHost, the host's API) and the object registry it runs.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class EngineHost
	{
		public class DrawnControl
		{
			public string Kind;
			public string Text;
			public Rect Rect;
		}

		class InputStep
		{
			public Touch[] Touches;
			public Vector2? Click;
		}

		static readonly Queue<InputStep> steps = new Queue<InputStep>();
		static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();

		// Builds a level's objects, as its scene file would.
		public static Action<int> LevelBuilder;
		// Unscaled seconds per frame.
		public static float FrameStep = 1f / 30f;
		// What the last OnGUI pass drew, in drawing order.
		public static readonly List<DrawnControl> Drawn = new List<DrawnControl>();
		// Clip name and volume of each AudioSource play.
		public static readonly List<KeyValuePair<string, float>> PlayedSounds = new List<KeyValuePair<string, float>>();

		// Destroys every object and clears the stand-in's state; PlayerPrefs.FilePath and Screen stay.
		public static void Reset()
		{
			Engine.Unload(true);
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
			steps.Clear(); nextKeys.Clear();
			Input.current = new Touch[0]; Input.keysDown.Clear();
			Drawn.Clear(); PlayedSounds.Clear();
			GUI.Reset(); Social.Reset(); Resources.Reset(); Random.Reset();
			Application.loadedLevel = 0; Application.pendingLevel = null;
		}

		// Unloads every object and builds the level right away.
		public static void LoadLevel(int level)
		{
			Engine.Unload(false);
			Application.loadedLevel = level;
			if (LevelBuilder != null) LevelBuilder(level);
		}

		// One frame: input step, Start, Update, LateUpdate, triggers, OnGUI, destroys, then a pending level load.
		public static void Frame()
		{
			InputStep step = steps.Count > 0 ? steps.Dequeue() : null;
			Input.current = step != null ? step.Touches : new Touch[0];
			Input.keysDown.Clear(); Input.keysDown.UnionWith(nextKeys); nextKeys.Clear();
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Engine.inFrame = true;
			try
			{
				Engine.StartNew();
				Engine.CallRunning("Update");
				Engine.CallRunning("LateUpdate");
				Engine.CheckTriggers();
				Drawn.Clear();
				GUI.click = step != null ? step.Click : null;
				Engine.CallRunning("OnGUI");
			}
			finally
			{
				Engine.inFrame = false;
				GUI.click = null;
			}
			Engine.DestroyPending();
			if (Application.pendingLevel != null)
			{
				try { LoadLevel(Application.pendingLevel.Value); }
				finally { Application.pendingLevel = null; }
			}
		}

		// Runs frames for that many unscaled seconds, at least one.
		public static void Wait(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameStep - 1e-4));
			for (int i = 0; i < frames; i++) Frame();
		}

		static Vector2 TouchPoint(float x, float y) { return new Vector2(x, Screen.height - y); }

		// GUI pixels, origin top-left: a frame with the touch Began, then one with it Ended and the GUI click.
		public static void Tap(float x, float y)
		{
			steps.Enqueue(new InputStep { Touches = new[] { new Touch(TouchPoint(x, y), Vector2.zero, TouchPhase.Began) } });
			steps.Enqueue(new InputStep { Touches = new[] { new Touch(TouchPoint(x, y), Vector2.zero, TouchPhase.Ended) }, Click = new Vector2(x, y) });
		}

		// Began at (x, y), six frames Moved, then Ended at (x + dx, y + dy) with a GUI click there.
		public static void Drag(float x, float y, float dx, float dy)
		{
			steps.Enqueue(new InputStep { Touches = new[] { new Touch(TouchPoint(x, y), Vector2.zero, TouchPhase.Began) } });
			for (int i = 1; i <= 6; i++)
				steps.Enqueue(new InputStep { Touches = new[] { new Touch(TouchPoint(x + dx * i / 6, y + dy * i / 6), new Vector2(dx / 6, -dy / 6), TouchPhase.Moved) } });
			steps.Enqueue(new InputStep { Touches = new[] { new Touch(TouchPoint(x + dx, y + dy), Vector2.zero, TouchPhase.Ended) }, Click = new Vector2(x + dx, y + dy) });
		}

		// Input.GetKeyDown(key) is true in the next frame.
		public static void Key(KeyCode key) { nextKeys.Add(key); }

		// Every enabled GUITexture and GUIText on an object active in the hierarchy.
		public static List<Behaviour> Shown()
		{
			var shown = new List<Behaviour>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if ((c is GUITexture || c is GUIText) && !c.destroyed && ((Behaviour)c).enabled) shown.Add((Behaviour)c);
			return shown;
		}
	}

	// The engine's side: every live object, the lifecycle calls by name, destruction and triggers.
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Collider> colliders = new List<Collider>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static HashSet<KeyValuePair<Collider, Collider>> overlapping = new HashSet<KeyValuePair<Collider, Collider>>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		internal static bool inFrame;
		static bool quiet;

		internal static List<GameObject> Subtree(GameObject root)
		{
			var list = new List<GameObject>();
			var stack = new Stack<Transform>();
			stack.Push(root.transform);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				list.Add(t.go);
				for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
			}
			return list;
		}

		static MethodInfo Method(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			int args = name == "OnTriggerEnter" ? 1 : 0;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
			return methods[key] = found;
		}

		static void Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return;
			try { m.Invoke(mb, args); }
			catch (TargetInvocationException e)
			{
				if (quiet) return;
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static void Added(Component c)
		{
			if (c is Collider) colliders.Add((Collider)c);
			if (c is MonoBehaviour) { behaviours.Add((MonoBehaviour)c); SyncBehaviour((MonoBehaviour)c); }
		}

		// Brings each behaviour under root in line with its object's state: Awake once when first active,
		// OnEnable / OnDisable when it starts or stops being active and enabled.
		internal static void Sync(GameObject root)
		{
			foreach (GameObject go in Subtree(root))
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour) SyncBehaviour((MonoBehaviour)c);
		}

		internal static void SyncBehaviour(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			if (!mb.awoken && mb.go.activeInHierarchy) { mb.awoken = true; Call(mb, "Awake"); }
			bool shouldRun = !mb.destroyed && mb.awoken && mb.enabled && mb.go.activeInHierarchy;
			if (shouldRun && !mb.enableCalled) { mb.enableCalled = true; Call(mb, "OnEnable"); }
			else if (!shouldRun && mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
		}

		static bool Running(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.go.activeInHierarchy; }

		// Start before a behaviour's first Update, also for those that Start calls bring to life.
		internal static void StartNew()
		{
			for (bool again = true; again; )
			{
				again = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (!mb.started && Running(mb)) { mb.started = true; again = true; Call(mb, "Start"); }
			}
		}

		internal static void CallRunning(string name)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && Running(mb))
				{
					if (name == "OnGUI") GUI.BeginOnGUI();
					Call(mb, name);
				}
		}

		// OnTriggerEnter on both objects when two colliders' world boxes start to overlap.
		internal static void CheckTriggers()
		{
			var live = new List<Collider>();
			var mins = new List<Vector3>();
			var maxs = new List<Vector3>();
			foreach (Collider c in colliders)
				if (!c.destroyed && c.go.activeInHierarchy)
				{
					Vector3 min, max;
					c.WorldBox(out min, out max);
					live.Add(c); mins.Add(min); maxs.Add(max);
				}
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			var entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					if (live[i].go == live[j].go || !Overlap(mins[i], maxs[i], mins[j], maxs[j])) continue;
					var pair = new KeyValuePair<Collider, Collider>(live[i], live[j]);
					now.Add(pair);
					if (!overlapping.Contains(pair)) entered.Add(pair);
				}
			overlapping = now;
			foreach (var pair in entered)
			{
				SendTrigger(pair.Key.go, pair.Value);
				SendTrigger(pair.Value.go, pair.Key);
			}
		}

		static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax)
		{
			return aMin.x <= bMax.x && aMax.x >= bMin.x && aMin.y <= bMax.y && aMax.y >= bMin.y && aMin.z <= bMax.z && aMax.z >= bMin.z;
		}

		// Sent to every script of the object, disabled ones too, as Unity does.
		static void SendTrigger(GameObject go, Collider other)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && go.activeInHierarchy) Call((MonoBehaviour)c, "OnTriggerEnter", other);
		}

		internal static void Destroy(Object obj)
		{
			if (!Object.Alive(obj)) return;
			if (inFrame) { if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj); }
			else DestroyNow(obj);
		}

		internal static void DestroyPending()
		{
			Object[] due = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (Object o in due) DestroyNow(o);
		}

		static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj) || obj is Transform) return;
			var go = obj as GameObject;
			if (go == null && !(obj is Component)) { obj.destroyed = true; return; }
			var gos = go != null ? Subtree(go) : new List<GameObject>();
			var parts = new List<Component>();
			if (go != null) foreach (GameObject g in gos) parts.AddRange(g.components);
			else parts.Add((Component)obj);
			foreach (Component c in parts)
			{
				var mb = c as MonoBehaviour;
				if (mb != null && mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
			}
			foreach (Component c in parts)
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy");
			foreach (Component c in parts)
			{
				c.destroyed = true;
				if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
				if (c is Collider) colliders.Remove((Collider)c);
				if (go == null) c.go.components.Remove(c);
			}
			foreach (GameObject g in gos) { g.destroyed = true; objects.Remove(g); }
			if (go != null && go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
		}

		// Destroys every object, calling OnDisable and OnDestroy (quietly: their exceptions are dropped),
		// also those that these calls make.
		internal static void Unload(bool quietly)
		{
			quiet = quietly;
			try
			{
				for (int pass = 0; pass < 3 && objects.Count > 0; pass++)
					foreach (GameObject go in objects.ToArray())
						if (!go.destroyed && go.transform.parentTransform == null) DestroyNow(go);
			}
			finally { quiet = false; }
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear(); behaviours.Clear(); colliders.Clear(); pendingDestroy.Clear(); overlapping.Clear();
		}
	}
}
