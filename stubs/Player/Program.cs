// Stands in for the Unity player: it builds the first scene (a GameObject carrying the game's
// Main component), runs frames, plays an input script and prints the text dump.
//
//     Player [--frames <n>] [--input <file>] [--hosts <file>] [--dump]
//
// --frames  how many frames to run (default 600). A frame is Runtime.DeltaTime (1/30 s) of game
//           time and waits 10 ms of real time, so that network answers come in between frames.
// --input   the input script, one action a line ('#' starts a comment), in order:
//               <frame> click <path>           SendMessage("OnClick") to the GameObject
//               <frame> type <path> <text>     set the UIInput.value of the GameObject
//               <frame> dump [<path>]          print the text dump
//           An action runs at its frame (Time.frameCount), or later once its GameObject (path as
//           GameObject.Find takes it: names joined by '/') is active; later actions wait for it.
// --hosts   the host table, "from-host:port to-host:port" a line, into Runtime.Hosts
//           (default hosts.txt beside the program).
// --dump    print the text dump after the last frame.
// Debug.Log goes to standard output, warnings and errors to standard error. The player stops
// early when the game calls Application.Quit.
using System;
using System.Collections.Generic;
using System.IO;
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
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--frames": frames = int.Parse(args[++i]); break;
					case "--input": input = args[++i]; break;
					case "--hosts": hosts = args[++i]; break;
					case "--dump": dump = true; break;
					default:
						Console.Error.WriteLine("usage: Player [--frames <n>] [--input <file>] [--hosts <file>] [--dump]");
						return 2;
				}
			}
			if (File.Exists(hosts))
				LoadHosts(File.ReadAllText(hosts));
			StartScene();
			Run(frames, input == null ? "" : File.ReadAllText(input), Console.Out);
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
					actions.Enqueue(trimmed.Split(new[] { ' ', '\t' }, 4, StringSplitOptions.RemoveEmptyEntries));
			}
			for (int i = 0; i < frames && !Runtime.QuitRequested; i++)
			{
				Runtime.Frame();
				while (actions.Count > 0 && int.Parse(actions.Peek()[0]) <= Time.frameCount && Act(actions.Peek(), output))
					actions.Dequeue();
				Thread.Sleep(10);
			}
		}

		/// <summary>Plays one action; false while its GameObject is not there.</summary>
		private static bool Act(string[] a, TextWriter output)
		{
			GameObject go = a.Length > 2 ? GameObject.Find(a[2]) : null;
			if (a.Length > 2 && go == null)
				return false;
			if (a[1] == "dump")
				output.Write(Runtime.Dump());
			else if (a[1] == "click")
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			else if (a[1] == "type")
				go.GetComponent<UIInput>().value = a.Length > 3 ? a[3] : "";
			return true;
		}
	}
}
