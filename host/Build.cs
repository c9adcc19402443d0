// The engine player's part: small helpers that build scene and prefab objects in code, with only
// the objects and field values the scripts read.
using UnityEngine;

namespace Host
{
	static class B
	{
		public static GameObject O(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			var go = new GameObject(name);
			if (parent != null)
			{
				go.transform.parent = parent.transform;
				go.layer = parent.layer;
			}
			go.transform.localPosition = new Vector3(x, y, z);
			go.transform.localScale = Vector3.one;
			return go;
		}

		public static GameObject Off(GameObject go) { go.SetActive(false); return go; }

		public static T C<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

		public static tk2dTextMesh Text(string name, GameObject parent, string text, float x = 0, float y = 0)
		{
			var t = C<tk2dTextMesh>(O(name, parent, x, y));
			t.text = text;
			return t;
		}

		public static tk2dSprite Sprite(string name, GameObject parent, float x = 0, float y = 0)
		{
			return C<tk2dSprite>(O(name, parent, x, y));
		}

		public static tk2dSlicedSprite Sliced(string name, GameObject parent, float x = 0, float y = 0)
		{
			return C<tk2dSlicedSprite>(O(name, parent, x, y));
		}

		public static AudioSource Sound(string name, GameObject parent, bool loop = false, float length = 1)
		{
			var a = C<AudioSource>(O(name, parent));
			a.loop = loop;
			a.length = length;
			return a;
		}

		// A button that sends its handler to target when tapped; in front of its parent.
		public static GameObject Button(string name, GameObject parent, GameObject target, string handler, float x = 0, float y = 0, float w = 3, float h = 1.2f)
		{
			GameObject go = O(name, parent, x, y, -1);
			C<BoxCollider>(go).size = new Vector3(w, h, 0.2f);
			C<tk2dSlicedSprite>(go);
			var b = C<ButtonMessage>(go);
			b.target = target;
			b.onClick = handler;
			b.isUI = go.layer == 5;
			return go;
		}

		// A dialog's backing: its board, which also keeps taps from what lies behind.
		public static GameObject Board(GameObject dialog, float w = 16, float h = 10)
		{
			GameObject go = O("Board", dialog, 0, 0, -0.5f);
			C<tk2dSlicedSprite>(go).dimensions = new Vector2(w * 20, h * 20);
			C<BoxCollider>(go).size = new Vector3(w, h, 0.1f);
			return go;
		}

		// A vertical scrollable area over content, length long, of which visible shows at once.
		public static tk2dUIScrollableArea Scroll(GameObject parent, GameObject content, float length, float visible)
		{
			var area = C<tk2dUIScrollableArea>(O("Scroll", parent, 0, 0, -1));
			area.contentContainer = content;
			area.ContentLength = length;
			area.VisibleAreaLength = visible;
			return area;
		}

		public static BoxCollider2D Box2D(GameObject go, float w, float h, float ox = 0, float oy = 0, bool trigger = false)
		{
			var c = C<BoxCollider2D>(go);
			c.size = new Vector2(w, h);
			c.offset = new Vector2(ox, oy);
			c.isTrigger = trigger;
			return c;
		}

		public static GameObject Prefab(string path, System.Func<GameObject> build)
		{
			GameObject go = Engine.Template(build);
			Resources.Register(path, go);
			return go;
		}
	}
}
