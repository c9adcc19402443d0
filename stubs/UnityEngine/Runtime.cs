// Stand-in for the engine (UnityEngine): time, input, screen, cameras, sound, particles,
// preferences, application, resources and the log. Input, network and data folder are set by
// host/. Not the engine's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Read-only and fixed at 0.02 in this stub; Unity lets the fixed timestep be set, with
		/// 0.02 as its default.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	public enum KeyCode { None, Escape, LeftArrow, RightArrow, UpArrow, DownArrow, Space, Return }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static bool mouseHeld, mouseDown, mouseUp;
		static List<Touch> touches = new List<Touch>();

		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		/// <summary>
		/// Only button 0 is tracked here, so buttons 1 and 2 always give false; Unity reports them.
		/// </summary>
		public static bool GetMouseButton(int b) { return b == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && mouseUp; }
		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }

		/// <summary>host/: a key goes down (true) or up (false) in the next frame.</summary>
		public static void SetKey(KeyCode k, bool pressed)
		{
			if (pressed && held.Add(k)) down.Add(k);
			if (!pressed && held.Remove(k)) up.Add(k);
		}

		/// <summary>host/: mouse button 0 goes down or up at a screen point in the next frame.</summary>
		public static void SetMouse(Vector3 position, bool pressed)
		{
			mousePosition = position;
			if (pressed && !mouseHeld) mouseDown = true;
			if (!pressed && mouseHeld) mouseUp = true;
			mouseHeld = pressed;
		}

		/// <summary>host/: one finger on the screen at a point, or none.</summary>
		public static void SetTouch(Vector2? position)
		{
			touches.Clear();
			if (position.HasValue) touches.Add(new Touch { fingerId = 0, position = position.Value });
		}

		internal static void EndFrame() { down.Clear(); up.Clear(); mouseDown = mouseUp = false; }

		/// <summary>host/: a device just started: no key, button or finger down.</summary>
		public static void Reset() { EndFrame(); held.Clear(); touches.Clear(); mouseHeld = false; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub; Unity gives the actual screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.registry)
				{
					var cam = c as Camera;
					if (cam != null && cam.isOn && cam.tag == "MainCamera") return cam;
				}
				return null;
			}
		}

		[Obsolete("use Camera.main")]
		public static Camera mainCamera { get { return main; } }

		public static Camera[] allCameras
		{
			get
			{
				var list = new List<Camera>();
				foreach (Component c in Engine.registry) if (c is Camera && ((Camera)c).isOn) list.Add((Camera)c);
				return list.ToArray();
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		/// <summary>
		/// Uses orthographic math whatever orthographic holds, and ignores the camera's rotation;
		/// Unity projects through the camera's real projection and rotation.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * HalfWidth, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2 * HalfWidth) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}

	public class Renderer : Component
	{
		[SerializeField] internal bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
	}

	public class MeshRenderer : Renderer { }

	// A source plays silence for its length (1 s unless host/ says otherwise).
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool loop;
		public float length = 1;
		bool playing;
		float startedAt;

		public void Play() { playing = true; startedAt = Time.time - time; }
		public void Stop() { playing = false; time = 0; }

		public float time { get; set; }

		public bool isPlaying
		{
			get
			{
				if (playing && !loop && Time.time - startedAt >= length) { playing = false; time = 0; }
				return playing;
			}
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class ParticleSystem : Component
	{
		public float duration = 1;
		float startedAt = float.NegativeInfinity;

		public void Play() { startedAt = Time.time; }
		public bool isPlaying { get { return Time.time - startedAt < duration; } }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// A settable relative folder here; in Unity it is read-only and set by the platform.
		/// </summary>
		public static string persistentDataPath = "data";
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>Set by Quit; host/ ends the program.</summary>
		public static bool QuitRequested { get; private set; }

		public static void Quit() { QuitRequested = true; }

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
	}

	public static class Resources
	{
		static Dictionary<string, Object> registry = new Dictionary<string, Object>();

		/// <summary>host/: registers a prefab under the path the code asks for.</summary>
		public static void Register(string path, Object prefab) { registry[path] = prefab; }

		public static Object Load(string path, Type type)
		{
			Object o;
			return registry.TryGetValue(path, out o) && type.IsInstanceOfType(o) ? o : null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		/// <summary>
		/// Kept in a text file of key=value lines in the data folder; Unity stores preferences in a
		/// platform store.
		/// </summary>
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int i = line.IndexOf('=');
							if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
						}
				}
				return values;
			}
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			string v;
			return Values.TryGetValue(key, out v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			var lines = new List<string>();
			foreach (var kv in Values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
		/// <summary>
		/// Does nothing here; Unity draws the ray in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
