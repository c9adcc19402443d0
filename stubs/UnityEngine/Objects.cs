// Stand-in for the engine (UnityEngine): objects, components, behaviours and transforms, with the
// engine's life cycle (Awake, OnEnable, Start, OnDisable), destruction at the end of the frame and
// SendMessage. Not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Object
	{
		internal bool destroyed;
		internal string m_name = "";

		internal virtual bool IsDead { get { return destroyed; } }

		public string name
		{
			get { var c = this as Component; return c != null ? c.gameObject.m_name : m_name; }
			set { var c = this as Component; if (c != null) c.gameObject.m_name = value; else m_name = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.IsDead, bn = ReferenceEquals(b, null) || b.IsDead;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.IsDead; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsDead); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Uses the short type name, giving "Player (Transform)", unlike Unity, which shows the
		/// namespace-qualified name, as in "Player (UnityEngine.Transform)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original); }
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DestroyObject(Object obj) { Engine.Destroy(obj); }
		public static Object FindObjectOfType(Type type) { return Engine.FindObjectOfType(type); }
	}

	public sealed class GameObject : Object
	{
		internal Transform m_transform;
		internal List<Component> components = new List<Component>();
		internal bool m_active = true;
		internal bool template;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, Engine.BuildingTemplate) { }

		internal GameObject(string name, bool template)
		{
			m_name = name;
			this.template = template;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			components.Add(m_transform);
			if (!template) Engine.AddRoot(m_transform);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_active; } }

		// Only objects of the loaded scene are ever active: prefabs are templates.
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || template) return false;
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.m_gameObject.m_active) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_active == value) return;
			m_active = value;
			Engine.Refresh(this);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			for (int i = 0; i < components.Count; i++)
				if (type.IsInstanceOfType(components[i]) && !components[i].destroyed) return components[i];
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.type) == null) AddComponent(req.type);
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (!template) Engine.Refresh(this);
			return c;
		}

		internal void Attach(Component c)
		{
			c.m_gameObject = this;
			components.Add(c);
			if (!template) Engine.Register(c);
		}

		/// <summary>
		/// A message that no MonoBehaviour handles is dropped silently here, unlike Unity, whose
		/// default RequireReceiver option logs an error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName, object value = null) { Messages.Send(this, methodName, value); }

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		internal override bool IsDead { get { return destroyed || m_gameObject == null || m_gameObject.destroyed; } }

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.m_transform; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public void SendMessage(string methodName, object value = null) { Messages.Send(m_gameObject, methodName, value); }

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool m_enabled = true;
		internal bool awoken, isOn, started;

		public bool enabled
		{
			get { return m_enabled; }
			set { if (m_enabled == value) return; m_enabled = value; if (!m_gameObject.template) Engine.Refresh(m_gameObject); }
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal string methodName;
		internal float resumeAt;
		internal Coroutine waitingFor;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, 0);
			return m == null ? null : Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		// Stops only the coroutines started by that method name as a string.
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines)
				if (c.methodName == methodName) c.done = true;
		}

		public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.done = true; }
	}

	public class Transform : Component
	{
		internal Transform m_parent;
		internal List<Transform> children = new List<Transform>();
		[SerializeField] internal Vector3 lp;
		[SerializeField] internal Quaternion lr = Quaternion.identity;
		[SerializeField] internal Vector3 le;
		[SerializeField] internal Vector3 ls = Vector3.one;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; le = value.eulerAngles; } }

		// Reads back what was last set, each angle wrapped to [0, 360).
		public Vector3 localEulerAngles
		{
			get { return le; }
			set { le = new Vector3(Mathf.WrapAngle(value.x), Mathf.WrapAngle(value.y), Mathf.WrapAngle(value.z)); lr = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return m_parent == null ? lp : m_parent.TransformPoint(lp); }
			set { lp = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? lr : m_parent.rotation * lr; }
			set { localRotation = m_parent == null ? value : m_parent.rotation.Inverse() * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>
		/// Multiplies the scales axis by axis and ignores every rotation, unlike Unity, which takes
		/// lossy scale from the world matrix, so a rotated child of a non-uniformly scaled parent
		/// reads a different value there.
		/// </summary>
		public Vector3 lossyScale { get { return m_parent == null ? ls : Vector3.Scale(m_parent.lossyScale, ls); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = lp + lr * Vector3.Scale(ls, p);
			return m_parent == null ? q : m_parent.TransformPoint(q);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = m_parent == null ? p : m_parent.InverseTransformPoint(p);
			q = lr.Inverse() * (q - lp);
			return new Vector3(q.x / ls.x, q.y / ls.y, q.z / ls.z);
		}

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (value == m_parent) return;
				Vector3 wp = position, ws = lossyScale;
				Quaternion wr = rotation;
				if (m_parent != null) m_parent.children.Remove(this);
				else if (!m_gameObject.template) Engine.RemoveRoot(this);
				m_parent = value;
				if (value != null) value.children.Add(this);
				else if (!m_gameObject.template) Engine.AddRoot(this);
				position = wp;
				rotation = wr;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				ls = new Vector3(ws.x / ps.x, ws.y / ps.y, ws.z / ps.z);
				if (!m_gameObject.template) Engine.Refresh(m_gameObject);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	// SendMessage: every method of that name, of any access, on the object's MonoBehaviours.
	static class Messages
	{
		static Dictionary<string, List<MethodInfo>> cache = new Dictionary<string, List<MethodInfo>>();

		internal static List<MethodInfo> All(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			List<MethodInfo> list;
			if (cache.TryGetValue(key, out list)) return list;
			list = new List<MethodInfo>();
			var seen = new HashSet<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.GetParameters().Length > 1 || m.IsAbstract) continue;
					MethodInfo b = m.GetBaseDefinition();
					if (seen.Add(b)) list.Add(m);
				}
			cache[key] = list;
			return list;
		}

		// The most derived method of that name and parameter count (the engine's messages).
		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			foreach (MethodInfo m in All(type, name))
				if (m.GetParameters().Length == parameters) return m;
			return null;
		}

		internal static void Send(GameObject go, string name, object value)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				foreach (MethodInfo m in All(c.GetType(), name))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) Engine.Call(c, m, null);
					else if (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))
						Engine.Call(c, m, new object[] { value });
				}
			}
		}
	}
}
