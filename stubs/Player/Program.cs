// Stands in for the Unity player: it builds the first scene (a GameObject carrying the game's
// Main component), runs frames, plays an input script and prints the text dump.
//
//     Player [--frames <n>] [--input <file>] [--hosts <file>] [--data <folder>] [--dumps <file>] [--dump]
//
// --frames  how many frames to run (default 600). A frame is Runtime.DeltaTime (1/30 s) of game
//           time and waits 10 ms of real time, so that network answers come in between frames.
// --input   the input script, one action a line ('#' starts a comment), in order:
//               <frame> click <path>           SendMessage("OnClick") to the GameObject
//               <frame> type <path> <text>     set the UIInput.value of the GameObject
//               <frame> dump [<path>]          print the text dump
//               <frame> joystick <path> <x> <y> <n>
//                                              hold the EasyJoystick of the GameObject in the
//                                              direction (x, y), each from -1 to 1, for n frames,
//                                              then release it
//               <frame> tap <x> <y>            the pointer (mouse button 0, touch 0) goes down at
//                                              the screen point (pixels, y up from the bottom) and
//                                              comes up a frame later, for the code that reads Input
//               <frame> tapon <path>           tap at the screen point where the GameObject is
//                                              seen, through the enabled camera of the highest depth
//                                              whose culling mask holds its layer
//               <frame> press <path> <n>       OnPress(true) to the GameObject, hold n frames (the
//                                              pointer down at its screen point), OnPress(false)
//               <frame> drag <path> <dx> <dy> <n>
//                                              press the GameObject, send OnDrag with (dx, dy)/n
//                                              each frame for n frames (the pointer moving with
//                                              it), then release
//               <frame> key <KeyCode>          the key goes down for one frame (Input.GetKeyDown)
//               <frame> where <path>           print "<path> at (x, y, z)": where the GameObject
//                                              stands in the world
//           An action runs at its frame (Time.frameCount), or later once its GameObject (path as
//           GameObject.Find takes it: names joined by '/'; a name in double quotes may hold a '/',
//           as "UI/ReconnectWindow"; name[n] is the n-th, from 0, of the active children of
//           that name) is active; later actions wait for it
//           and for the frames that an action holds.
// --hosts   the host table, "from-host:port to-host:port" a line, into Runtime.Hosts
//           (default hosts.txt beside the program).
// --data    the persistent data folder (PlayerPrefs; default PersistentData beside the program).
// --dumps   write what the input's dumps and wheres print to this file (default: standard output).
// --dump    print the text dump after the last frame.
// Debug.Log goes to standard output, warnings and errors to standard error. The player stops
// early when the game calls Application.Quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int frames = 600;
			string input = null;
			string hosts = Path.Combine(AppContext.BaseDirectory, "hosts.txt");
			bool dump = false;
			string dumps = null;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--frames": frames = int.Parse(args[++i]); break;
					case "--input": input = args[++i]; break;
					case "--hosts": hosts = args[++i]; break;
					case "--data": Runtime.PersistentDataPath = args[++i]; break;
					case "--dumps": dumps = args[++i]; break;
					case "--dump": dump = true; break;
					default:
						Console.Error.WriteLine("usage: Player [--frames <n>] [--input <file>] [--hosts <file>] [--data <folder>] [--dumps <file>] [--dump]");
						return 2;
				}
			}
			if (File.Exists(hosts))
				LoadHosts(File.ReadAllText(hosts));
			StartScene();
			using (TextWriter output = dumps == null ? null : new StreamWriter(dumps))
			{
				Run(frames, input == null ? "" : File.ReadAllText(input), output ?? Console.Out);
			}
			if (dump)
				Console.Out.Write(Runtime.Dump());
			return 0;
		}

		/// <summary>Fills Runtime.Hosts from "from-host:port to-host:port" lines.</summary>
		public static void LoadHosts(string text)
		{
			foreach (string line in text.Split('\n'))
			{
				string[] parts = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 2 && !parts[0].StartsWith("#"))
					Runtime.Hosts[parts[0]] = parts[1];
			}
		}

		/// <summary>The first scene: a fresh runtime and a GameObject carrying Main.</summary>
		public static void StartScene()
		{
			Runtime.Reset();
			new GameObject("Main").AddComponent<Main>();
		}

		/// <summary>Runs frames and plays the input script (see the top of this file); dumps go to output.</summary>
		public static void Run(int frames, string script, TextWriter output)
		{
			var actions = new Queue<string[]>();
			foreach (string line in script.Split('\n'))
			{
				string trimmed = line.Trim();
				if (trimmed.Length > 0 && trimmed[0] != '#')
					actions.Enqueue(Split(trimmed));
			}
			var held = new Queue<Action>();
			for (int i = 0; i < frames && !Runtime.QuitRequested; i++)
			{
				Runtime.Frame();
				if (held.Count > 0)
					held.Dequeue()();
				while (held.Count == 0 && actions.Count > 0 && int.Parse(actions.Peek()[0]) <= Time.frameCount && Act(actions.Peek(), output, held))
					actions.Dequeue();
				Thread.Sleep(10);
			}
		}

		// The frame and verb, then the path for the verbs that take one (it may hold spaces; the
		// numbers that follow it are the last words, the text of type is all after its first word).
		private static string[] Split(string line)
		{
			char[] space = { ' ', '\t' };
			string[] head = line.Split(space, 3, StringSplitOptions.RemoveEmptyEntries);
			int verb = head.Length > 1 ? Array.IndexOf(PathVerbs, head[1]) : -1;
			if (head.Length < 3 || verb < 0)
				return line.Split(space, StringSplitOptions.RemoveEmptyEntries);
			var all = new List<string> { head[0], head[1] };
			if (head[1] == "type")
			{
				all.AddRange(head[2].Split(space, 2, StringSplitOptions.RemoveEmptyEntries));
				return all.ToArray();
			}
			string[] words = head[2].Split(space, StringSplitOptions.RemoveEmptyEntries);
			int path = Math.Max(1, words.Length - PathVerbNumbers[verb]);
			all.Add(string.Join(" ", words, 0, path));
			all.AddRange(words.Skip(path));
			return all.ToArray();
		}

		private static readonly string[] PathVerbs = { "click", "type", "dump", "joystick", "tapon", "press", "drag", "where" };
		private static readonly int[] PathVerbNumbers = { 0, 0, 0, 3, 0, 1, 3, 0 };

		/// <summary>Plays one action; false while its GameObject is not there. What it holds for later frames goes into held, one step a frame.</summary>
		private static bool Act(string[] a, TextWriter output, Queue<Action> held)
		{
			bool hasPath = Array.IndexOf(PathVerbs, a[1]) >= 0 && a.Length > 2;
			GameObject go = hasPath ? Find(a[2]) : null;
			if (hasPath && go == null)
				return false;
			switch (a[1])
			{
				case "dump":
					output.Write(Runtime.Dump());
					break;
				case "click":
					go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
					break;
				case "type":
					go.GetComponent<UIInput>().value = a.Length > 3 ? a[3] : "";
					break;
				case "joystick":
					EasyJoystick stick = go.GetComponent<EasyJoystick>();
					stick.JoystickAxis = new Vector2(Number(a[3]), Number(a[4]));
					Hold(held, int.Parse(a[5]), null);
					held.Enqueue(() => stick.JoystickAxis = Vector2.zero);
					break;
				case "tap":
					Tap(new Vector2(Number(a[2]), Number(a[3])), held);
					break;
				case "tapon":
					Tap(ScreenPoint(go), held);
					break;
				case "press":
					InputDriver.Down(ScreenPoint(go));
					go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
					Hold(held, int.Parse(a[3]), null);
					held.Enqueue(() => Release(go));
					break;
				case "drag":
					Vector2 from = ScreenPoint(go);
					int n = Math.Max(1, int.Parse(a[5]));
					Vector2 step = new Vector2(Number(a[3]), Number(a[4])) / n;
					InputDriver.Down(from);
					go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
					for (int k = 1; k <= n; k++)
					{
						Vector2 at = from + step * k;
						held.Enqueue(() =>
						{
							InputDriver.Move(at);
							go.SendMessage("OnDrag", step, SendMessageOptions.DontRequireReceiver);
						});
					}
					held.Enqueue(() => Release(go));
					break;
				case "where":
					Vector3 p = go.transform.position;
					output.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} at ({1:0.##}, {2:0.##}, {3:0.##})", a[2], p.x, p.y, p.z));
					break;
				case "key":
					InputDriver.Key((KeyCode)Enum.Parse(typeof(KeyCode), a[2]));
					break;
				default:
					throw new FormatException("unknown input action '" + a[1] + "'");
			}
			return true;
		}

		/// <summary>
		/// GameObject.Find, where a name in double quotes may hold a '/' (a window's root such as
		/// "UI/ReconnectWindow") and a name ending in [n] is the n-th (from 0) active child of that
		/// name of its parent (rows that the code names alike).
		/// </summary>
		private static GameObject Find(string path)
		{
			if (path.IndexOf('"') < 0 && !path.EndsWith("]") && path.IndexOf("]/") < 0)
				return GameObject.Find(path);
			var names = new List<string> { "" };
			bool quoted = false;
			foreach (char c in path)
			{
				if (c == '"')
					quoted = !quoted;
				else if (c == '/' && !quoted)
					names.Add("");
				else
					names[names.Count - 1] += c;
			}
			foreach (GameObject go in Runtime.AllGameObjects())
			{
				Transform t = go.transform;
				int i = names.Count - 1;
				while (i >= 0 && t != null && t.gameObject.activeInHierarchy && Matches(t, names[i]))
				{
					t = t.parent;
					i--;
				}
				if (i < 0)
					return go;
			}
			return null;
		}

		private static bool Matches(Transform t, string name)
		{
			int open = name.LastIndexOf('[');
			int n;
			if (open < 0 || !name.EndsWith("]") || !int.TryParse(name.Substring(open + 1, name.Length - open - 2), out n))
				return t.name == name;
			name = name.Substring(0, open);
			if (t.name != name || t.parent == null)
				return false;
			foreach (Transform sibling in t.parent)
			{
				if (sibling.name == name && sibling.gameObject.activeInHierarchy && n-- == 0)
					return sibling == t;
			}
			return false;
		}

		private static void Hold(Queue<Action> held, int frames, Action each)
		{
			for (int k = 1; k < frames; k++)
				held.Enqueue(each ?? (() => { }));
		}

		private static void Tap(Vector2 at, Queue<Action> held)
		{
			InputDriver.Down(at);
			held.Enqueue(InputDriver.Up);
		}

		private static void Release(GameObject go)
		{
			InputDriver.Up();
			if (go != null)
				go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Where the GameObject is seen: through the enabled camera of the highest depth whose culling mask holds its layer.</summary>
		private static Vector2 ScreenPoint(GameObject go)
		{
			Camera best = null;
			foreach (GameObject c in Runtime.AllGameObjects())
			{
				Camera cam = c.activeInHierarchy ? c.GetComponent<Camera>() : null;
				if (cam != null && cam.enabled && (cam.cullingMask & (1 << go.layer)) != 0 && (best == null || cam.depth > best.depth))
					best = cam;
			}
			Vector3 p = best == null ? Vector3.zero : best.WorldToScreenPoint(go.transform.position);
			return new Vector2(p.x, p.y);
		}

		private static float Number(string text)
		{
			return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
