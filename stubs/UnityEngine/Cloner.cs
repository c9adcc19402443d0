// Stand-in for the engine (UnityEngine): Object.Instantiate. The whole hierarchy is copied; each
// component is a new instance (field initialisers run) whose public and [SerializeField] fields are
// copied: arrays, lists and [Serializable] class values deeply, references into the copied hierarchy
// pointing to their copies. Not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Copies a GameObject hierarchy with its components' serialized fields. Unlike Unity, only a
	/// GameObject or Component can be cloned: any other Object fails the cast to GameObject.
	/// </summary>
	static class Cloner
	{
		internal static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var comp = original as Component;
			GameObject src = comp != null ? comp.gameObject : (GameObject)original;
			bool template = Engine.BuildingTemplate;
			var map = new Dictionary<Object, Object>();
			var order = new List<GameObject>();
			GameObject copy = CopyTree(src, null, template, map, order);
			foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			if (!template)
			{
				Engine.AddRoot(copy.transform);
				foreach (GameObject go in order)
					foreach (Component c in go.components) Engine.Register(c);
				Engine.Refresh(copy);
			}
			return comp != null ? map[comp] : copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, bool template, Dictionary<Object, Object> map, List<GameObject> order)
		{
			// The copy keeps the original's name, while Unity appends "(Clone)" to the
			// instantiated root's name.
			var go = new GameObject(src.m_name, true);
			go.template = template;
			go.m_active = src.m_active;
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			order.Add(go);
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.m_gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			go.transform.m_parent = parent;
			if (parent != null) parent.children.Add(go.transform);
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, go.transform, template, map, order);
			return go;
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType))
						yield return f;
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Plain(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Plain(t.GetGenericArguments()[0]);
			return Plain(t);
		}

		static bool Plain(Type t)
		{
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null);
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Value(f.GetValue(from), map));
		}

		static object Value(object v, Dictionary<Object, Object> map)
		{
			// A null field stays null here, while Unity gives a [Serializable] class field a new
			// instance instead of null.
			if (v == null) return null;
			var o = v as Object;
			if (o != null) { Object c; return map.TryGetValue(o, out c) ? c : o; }
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			var arr = v as Array;
			if (arr != null)
			{
				Array n = Array.CreateInstance(t.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) n.SetValue(Value(arr.GetValue(i), map), i);
				return n;
			}
			var list = v as IList;
			if (list != null)
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (object e in list) n.Add(Value(e, map));
				return n;
			}
			object copy = Activator.CreateInstance(t);
			CopyFields(v, copy, map);
			return copy;
		}
	}
}
