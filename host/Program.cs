// The start of the program: plays the engine player's part on a phone. It builds the scenes and
// prefabs, runs the frames and feeds the player's taps, keys and touches from a script (or standard
// input), and prints the screen as text. See README.md for the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		/// <summary>
		/// "--data dir" sets the save folder (default "data" in the working directory); any other
		/// argument is the script path, and the last one wins. With no script, commands come from
		/// standard input. Each line is cut at '#', and blank lines are skipped. A failing command
		/// prints to standard error and returns 2; end of input or a quit request returns 0.
		/// </summary>
		public static int Main(string[] args)
		{
			string data = "data", script = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
				else script = args[i];
			}
			Application.persistentDataPath = Path.GetFullPath(data);
			Directory.CreateDirectory(Application.persistentDataPath);
			Start();
			TextReader input = script == null ? Console.In : new StreamReader(script);
			string line;
			while ((line = input.ReadLine()) != null)
			{
				int hash = line.IndexOf('#');
				if (hash >= 0) line = line.Substring(0, hash);
				line = line.Trim();
				if (line.Length == 0) continue;
				try { Do(line); }
				catch (CommandException e)
				{
					Console.Error.WriteLine("host: " + line + ": " + e.Message);
					return 2;
				}
				if (Application.QuitRequested) return 0;
			}
			return 0;
		}

		/// <summary>Registers the prefabs and scenes and loads the first scene, as the engine does.</summary>
		public static void Start()
		{
			Input.Reset();
			Prefabs.Register();
			Scenes.Register();
			Engine.LoadScene("Splash");
		}

		public class CommandException : Exception
		{
			public CommandException(string message) : base(message) { }
		}

		static void Frames(int n)
		{
			// Stops early once quit is requested, so the rest of n is not stepped.
			for (int i = 0; i < n && !Application.QuitRequested; i++) Engine.Step();
		}

		static float Number(string s)
		{
			float f;
			// Numbers are read with the invariant culture, so "0.5" means the same under every
			// locale.
			if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) throw new CommandException("not a number: " + s);
			return f;
		}

		static KeyCode Key(string s)
		{
			KeyCode k;
			// Names must match KeyCode member names, such as "Space" or "A"; Enum.TryParse also
			// accepts a number.
			if (!Enum.TryParse(s, out k)) throw new CommandException("no key " + s);
			return k;
		}

		// The first active object in scene order whose name (and ancestors' names) fit the path.
		public static GameObject Find(string path)
		{
			// For example, "ShopDialog/Close" finds an active Close with some ancestor named
			// ShopDialog. The earlier parts must appear among the ancestors in order, nearest
			// first, but other ancestors may lie between them.
			string[] parts = path.Split('/');
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
				int p = parts.Length - 2;
				for (Transform t = go.transform.parent; t != null && p >= 0; t = t.parent)
					if (t.name == parts[p]) p--;
				if (p < 0) return go;
			}
			throw new CommandException("no active object " + path);
		}

		// The screen point over the centre of the object's collider, through the camera that draws its layer.
		static Vector3 ScreenPoint(GameObject go)
		{
			Vector3 centre;
			var box = go.GetComponent<BoxCollider>();
			var box2D = go.GetComponent<BoxCollider2D>();
			// A 3D box wins over a 2D one. For a 2D box only its offset counts as the centre, and
			// the final z is dropped.
			if (box != null) centre = go.transform.TransformPoint(box.center);
			else if (box2D != null) centre = go.transform.TransformPoint(new Vector3(box2D.offset.x, box2D.offset.y, 0));
			else throw new CommandException(go.name + " has no collider");
			Vector3? p = Through(go, centre);
			if (p == null) throw new CommandException("no camera draws " + go.name);
			if (!OnScreen(p.Value)) throw new CommandException(go.name + " is off the screen, at " + p.Value.x + " " + p.Value.y);
			return new Vector3(p.Value.x, p.Value.y, 0);
		}

		// Where the camera that draws the object's layer shows the world point, or null when none draws it.
		static Vector3? Through(GameObject go, Vector3 world)
		{
			// Uses the first camera whose culling mask has the layer's bit (layer 5 needs bit 32).
			// Any later camera drawing the same layer is never consulted.
			foreach (Camera cam in Camera.allCameras)
				if ((cam.cullingMask & (1 << go.layer)) != 0) return cam.WorldToScreenPoint(world);
			return null;
		}

		static bool OnScreen(Vector3 p)
		{
			return p.x >= 0 && p.x <= UnityEngine.Screen.width && p.y >= 0 && p.y <= UnityEngine.Screen.height;
		}

		public static void Do(string line)
		{
			// A null separator splits on any white space, and empty entries are dropped. Only
			// screen and untouch run without an argument.
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			string arg = w.Length > 1 ? w[1] : null;
			if (w.Length < 2 && w[0] != "screen" && w[0] != "untouch") throw new CommandException("missing argument");
			switch (w[0])
			{
				// Seconds become frames at 60 a second, rounded, so "wait 0.5" steps 30 frames.
				case "wait": Frames((int)Math.Round(Number(arg) * 60)); break;
				case "tap":
					// A tap is a press held for one frame and a release for one more, at the
					// collider's screen centre.
					Vector3 p = ScreenPoint(Find(arg));
					Input.SetMouse(p, true); Frames(1);
					Input.SetMouse(p, false); Frames(1);
					break;
				case "key": Input.SetKey(Key(arg), true); Frames(1); Input.SetKey(Key(arg), false); Frames(1); break;
				case "press": Input.SetKey(Key(arg), true); Frames(1); break;
				case "release": Input.SetKey(Key(arg), false); Frames(1); break;
				case "touch":
					// With two numbers, the touch goes to those screen coordinates; with one word,
					// it goes to that object's collider centre.
					Input.SetTouch(w.Length > 2 ? new Vector2(Number(w[1]), Number(w[2])) : (Vector2)ScreenPoint(Find(arg)));
					Frames(1);
					break;
				case "untouch": Input.SetTouch(null); Frames(1); break;
				case "scroll":
					if (w.Length < 3) throw new CommandException("missing value");
					GameObject s = Find(arg);
					var bar = s.GetComponent<tk2dUIScrollbar>();
					var area = s.GetComponent<tk2dUIScrollableArea>();
					if (bar != null) bar.Value = Number(w[2]);
					else if (area != null) area.Value = Number(w[2]);
					else throw new CommandException(arg + " does not scroll");
					break;
				case "type":
					var text = Find(arg).GetComponent<tk2dTextMesh>();
					if (text == null) throw new CommandException(arg + " is no text");
					// Keeps everything after the object's path, spaces included, so "type
					// NicknameBox/Nick A B" sets the text to "A B".
					text.text = line.Substring(line.IndexOf(arg, StringComparison.Ordinal) + arg.Length).Trim();
					break;
				case "load":
					// An unknown level's ArgumentException becomes a command error, which ends the
					// run with 2.
					try { Application.LoadLevel(arg); }
					catch (ArgumentException e) { throw new CommandException(e.Message); }
					Frames(1);
					break;
				case "network":
					if (arg != "on" && arg != "off") throw new CommandException("network on or off");
					Application.internetReachability = arg == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
					break;
				// The listing ends with an empty line, which separates successive screens.
				case "screen": foreach (string l in Screen()) Console.WriteLine(l); Console.WriteLine(); break;
				default: throw new CommandException("unknown command");
			}
		}

		/// <summary>
		/// An item counts as shown when it is active, its colour is not fully transparent, and it
		/// has no renderer or an enabled one.
		/// </summary>
		static bool Shown(GameObject go, Color c)
		{
			var r = go.GetComponent<Renderer>();
			return go.activeInHierarchy && c.a > 0 && (r == null || r.enabled);
		}

		/// <summary>What the screen shows, one line an item.</summary>
		public static List<string> Screen()
		{
			// An object is listed only when its position, through the camera for its layer, lands
			// on the screen. It can then give several lines: its text with line breaks written as
			// \n, its sprite, a scrollbar's value to two decimals, and, for the player, gold and
			// monsters with their body collider on, its world x and y.
			var lines = new List<string>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				Vector3? at = go.activeInHierarchy ? Through(go, go.transform.position) : null;
				if (at == null || !OnScreen(at.Value)) continue;
				string path = Engine.PathOf(go);
				var text = go.GetComponent<tk2dTextMesh>();
				var sprite = go.GetComponent<tk2dBaseSprite>();
				if (text != null && Shown(go, text.color)) lines.Add("text " + path + ": " + text.text.Replace("\n", "\\n"));
				if (sprite != null && Shown(go, sprite.color)) lines.Add("sprite " + path);
				if (go.GetComponent<tk2dUIScrollbar>() != null) lines.Add("bar " + path + " " + go.GetComponent<tk2dUIScrollbar>().Value.ToString("0.00", CultureInfo.InvariantCulture));
				var monster = go.GetComponent<Monster>();
				if (go.GetComponent<Player>() != null || (monster != null && monster.EnableBodyCollider) || go.GetComponent<Gold>() != null)
				{
					Vector3 p = go.transform.position;
					lines.Add("object " + path + " " + p.x.ToString("0.00", CultureInfo.InvariantCulture) + " " + p.y.ToString("0.00", CultureInfo.InvariantCulture));
				}
			}
			return lines;
		}
	}
}
