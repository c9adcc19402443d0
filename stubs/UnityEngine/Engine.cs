// Stand-in for the engine's player (UnityEngine): the loaded scene, the frame loop (FixedUpdate
// with physics, Update, coroutines, LateUpdate, destruction, level loading) and what host/ needs to
// drive it: scene builders, prefab templates, input and the objects on screen. Not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives the scene one frame at a time: messages, fixed steps with physics, coroutines,
	/// deferred destruction and pending level loads.
	/// </summary>
	public static class Engine
	{
		internal static List<Transform> roots = new List<Transform>();
		internal static List<Component> registry = new List<Component>();
		static List<Object> toDestroy = new List<Object>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingLevel;
		static int building;
		static bool loading;
		static double fixedClock, clock;
		static Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		/// <summary>Raised once a frame after the coroutines, before LateUpdate (tweens hook here).</summary>
		public static event Action OnFrame;

		internal static bool BuildingTemplate { get { return building > 0; } }

		/// <summary>Builds a prefab: objects made inside are templates, outside the scene and never woken.</summary>
		public static GameObject Template(Func<GameObject> build)
		{
			building++;
			try { return build(); }
			finally { building--; }
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void LoadScene(string name)
		{
			foreach (Transform t in roots.ToArray()) DestroyNow(t.m_gameObject);
			roots.Clear();
			loading = true;
			try { scenes[name](); }
			finally { loading = false; }
			foreach (Transform t in roots.ToArray()) Refresh(t.m_gameObject);
		}

		internal static void RequestLevel(string name)
		{
			if (!scenes.ContainsKey(name)) throw new ArgumentException("no scene named " + name);
			pendingLevel = name;
		}

		internal static void AddRoot(Transform t) { roots.Add(t); }
		internal static void RemoveRoot(Transform t) { roots.Remove(t); }
		internal static void Register(Component c) { registry.Add(c); }

		/// <summary>Every object of the scene, depth first in scene order.</summary>
		public static IEnumerable<GameObject> SceneObjects()
		{
			var stack = new Stack<Transform>();
			for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i]);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				yield return t.m_gameObject;
				for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
			}
		}

		/// <summary>The names from the scene root down to this object, joined by '/'.</summary>
		public static string PathOf(GameObject go)
		{
			string path = go.name;
			for (Transform t = go.transform.m_parent; t != null; t = t.m_parent) path = t.m_gameObject.name + "/" + path;
			return path;
		}

		internal static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		// Wakes, enables and disables the behaviours below go as its active state says.
		internal static void Refresh(GameObject go)
		{
			if (loading || go.template || go.destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				var b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (active && !b.awoken)
				{
					b.awoken = true;
					Message(b, "Awake");
					if (!go.activeInHierarchy) return;
				}
				bool on = active && b.m_enabled;
				if (on && !b.isOn) { b.isOn = true; Message(b, "OnEnable"); }
				else if (!on && b.isOn) { b.isOn = false; Message(b, "OnDisable"); }
				if (!active && b is MonoBehaviour) ((MonoBehaviour)b).coroutines.Clear();
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.m_gameObject);
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		/// <summary>
		/// No OnDestroy message is sent, whether a GameObject's behaviours or a single component
		/// are destroyed. Unity calls OnDestroy on each destroyed behaviour that had been awakened.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				go.m_active = false;
				Refresh(go);
				if (go.transform.m_parent != null) go.transform.m_parent.children.Remove(go.transform);
				else roots.Remove(go.transform);
				MarkDestroyed(go);
			}
			else
			{
				var c = (Component)obj;
				var b = c as Behaviour;
				if (b != null && b.isOn) { b.isOn = false; Message(b, "OnDisable"); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				registry.Remove(c);
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) { c.destroyed = true; registry.Remove(c); }
			foreach (Transform child in go.transform.children) MarkDestroyed(child.m_gameObject);
		}

		internal static MethodInfo MessageMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> map;
			if (!messages.TryGetValue(type, out map)) messages[type] = map = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (!map.TryGetValue(name, out m)) map[name] = m = Messages.Find(type, name, 0);
			return m;
		}

		internal static void Message(Component c, string name)
		{
			if (!(c is MonoBehaviour)) return;
			MethodInfo m = MessageMethod(c.GetType(), name);
			if (m != null) Call(c, m, null);
		}

		/// <summary>Calls a script method; an exception is logged and the frame goes on, as in the engine.</summary>
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		internal static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var co = new Coroutine { routine = routine, methodName = name };
			// An inactive owner gets a coroutine that never runs, and nothing is logged. Unity
			// logs an error and does not start it.
			if (!owner.gameObject.activeInHierarchy) return co;
			owner.coroutines.Add(co);
			Resume(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			bool more = false;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); }
			if (!more) { co.done = true; return; }
			object y = co.routine.Current;
			co.waitingFor = y as Coroutine;
			var w = y as WaitForSeconds;
			co.resumeAt = w != null ? Time.time + w.seconds : -1;
		}

		static void RunCoroutines()
		{
			foreach (Component c in registry.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || mb.coroutines.Count == 0) continue;
				foreach (Coroutine co in mb.coroutines.ToArray())
				{
					if (co.done || !mb.coroutines.Contains(co)) continue;
					if (co.waitingFor != null && !co.waitingFor.done) continue;
					if (co.resumeAt > Time.time + 1e-6f) continue;
					Resume(co);
				}
				mb.coroutines.RemoveAll(co => co.done);
			}
		}

		static void StartPending()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (Component c in registry.ToArray())
				{
					var b = c as MonoBehaviour;
					if (b != null && b.isOn && !b.started && !b.destroyed) { b.started = true; Message(b, "Start"); any = true; }
				}
			}
		}

		static void Phase(string name)
		{
			foreach (Component c in registry.ToArray())
			{
				var b = c as MonoBehaviour;
				if (b == null || !b.isOn || b.destroyed) continue;
				if (!b.started) { b.started = true; Message(b, "Start"); if (!b.isOn) continue; }
				Message(b, name);
			}
		}

		/// <summary>Runs one frame of 1/60 s.</summary>
		public static void Step()
		{
			// Every frame advances game time by exactly 1/60 s, however long it really takes.
			// Unity measures the real frame time for Time.deltaTime.
			const float frame = 1f / 60f;
			Time.time = (float)clock;
			StartPending();
			double target = clock + 1.0 / 60;
			while (fixedClock + Time.fixedDeltaTime <= target + 1e-9)
			{
				fixedClock += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Phase("FixedUpdate");
				Physics2D.Step();
			}
			clock = target;
			Time.time = (float)target;
			Time.deltaTime = frame;
			Phase("Update");
			RunCoroutines();
			if (OnFrame != null) Guard(OnFrame);
			Phase("LateUpdate");
			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			Input.EndFrame();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}
	}
}
