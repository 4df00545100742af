// Stands in for the Unity engine: the player loop. Runs frames the way Unity does:
// Awake (and OnEnable) when a component is added to an active GameObject or its GameObject first becomes
// active; Start before its first update; then each frame FixedUpdate, Update, the resumed coroutines and
// due Invokes, LateUpdate; objects passed to Destroy go at the end of the frame (with OnDisable, OnDestroy).
// Exceptions thrown by these methods are logged and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine.StandIn
{
	public static class Runtime
	{
		private sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
			public float repeat;
		}

		private sealed class PendingDestroy
		{
			public Object target;
			public float at;
		}

		private static readonly List<GameObject> roots = new List<GameObject>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		private static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		private static readonly HashSet<Component> live = new HashSet<Component>();
		private static string pendingLevel;
		private static string persistentPath;

		internal static float time;
		internal static float realtime;
		internal static float timeScale = 1f;
		internal static float fixedDeltaTime = 0.02f;
		internal static int frameCount;
		internal static string levelName = "";

		/// <summary>Simulated seconds per frame (default 1/30).</summary>
		public static float DeltaTime { get; set; } = 1f / 30f;

		/// <summary>Application.persistentDataPath (default the folder "PersistentData" beside the program).</summary>
		public static string PersistentDataPath
		{
			get { return persistentPath ?? Path.Combine(AppContext.BaseDirectory, "PersistentData"); }
			set { persistentPath = value; }
		}

		/// <summary>
		/// The player's host table: "host:port" named in a URL mapped to the "host:port" that WWW
		/// really asks, so an address that the code names can be pointed at this machine.
		/// </summary>
		public static readonly Dictionary<string, string> Hosts = new Dictionary<string, string>();

		/// <summary>True once Application.Quit has been called.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Destroys every object and forgets time, frames, coroutines, invokes and loaded resources.</summary>
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray())
				DestroyNow(go);
			roots.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			live.Clear();
			pendingLevel = null;
			time = 0f;
			realtime = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
			levelName = "";
			QuitRequested = false;
			Resources.ClearCache();
			Random.Reseed();
			PlayerPrefs.Forget();
			InputDriver.Reset();
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				Frame();
		}

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			frameCount++;
			time += DeltaTime * timeScale;
			// Both clocks are simulated: every frame adds the fixed DeltaTime, so at the default
			// 1/30 thirty frames make one second whatever the wall clock says, whereas in Unity
			// deltaTime is measured and realtimeSinceStartup follows the real clock.
			realtime += DeltaTime;
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (Component c in AllComponents())
				if (c is MonoBehaviour)
					scripts.Add((MonoBehaviour)c);
			foreach (MonoBehaviour mb in scripts)
				EnsureStarted(mb);
			// FixedUpdate runs exactly once a frame and fixedDeltaTime is never consulted, unlike
			// Unity, which runs it as many times (zero or more) as fixed steps fit into the
			// elapsed time.
			RunAll(scripts, "FixedUpdate");
			RunAll(scripts, "Update");
			RunCoroutines(false);
			RunInvokes();
			RunAll(scripts, "LateUpdate");
			RunCoroutines(true);
			RunDestroys();
			if (pendingLevel != null)
			{
				foreach (GameObject go in roots.ToArray())
					if (!go.keepOnLoad)
						DestroyNow(go);
				levelName = pendingLevel;
				pendingLevel = null;
				// The level's own objects: the view Resources/Scene/<name>.unity, where there is one.
				string scene = Path.Combine(Application.dataPath, "Resources", "Scene", levelName + ".unity");
				// A level name with no such file still unloads the old objects and leaves an empty
				// level, whereas Unity logs an error for a level that is not in the build and
				// loads nothing.
				if (File.Exists(scene))
					Object.Instantiate(ViewReader.Read(File.ReadAllText(scene), levelName + ".unity"));
			}
		}

		/// <summary>Each active root GameObject and its active children, indented by two spaces a level:
		/// the name, then " [info]" for each component whose DumpInfo() is not null.</summary>
		public static string Dump()
		{
			var sb = new System.Text.StringBuilder();
			foreach (GameObject go in roots.ToArray())
				DumpObject(go, 0, sb);
			return sb.ToString();
		}

		private static void DumpObject(GameObject go, int depth, System.Text.StringBuilder sb)
		{
			if (!go.activeInHierarchy)
				return;
			sb.Append(' ', depth * 2).Append(go.name);
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed)
					continue;
				string info = c.DumpInfo();
				if (info != null)
					sb.Append(" [").Append(info).Append(']');
			}
			sb.Append('\n');
			foreach (Transform child in go.transform.children.ToArray())
				DumpObject(child.gameObject, depth + 1, sb);
		}

		// ---- scene ----

		internal static void AddRoot(GameObject go)
		{
			if (!go.isAsset && !roots.Contains(go))
				roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			roots.Remove(go);
		}

		public static List<GameObject> AllGameObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject go in roots.ToArray())
				Collect(go, list);
			return list;
		}

		private static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children.ToArray())
				Collect(child.gameObject, list);
		}

		internal static List<Component> AllComponents()
		{
			var list = new List<Component>();
			foreach (GameObject go in AllGameObjects())
				list.AddRange(go.components);
			return list;
		}

		internal static void LoadLevel(string name)
		{
			pendingLevel = name;
		}

		// ---- life cycle ----

		internal static void ComponentAdded(Component c)
		{
			Refresh(c);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.owner != null)
				Refresh(b);
		}

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			if (go.activeInHierarchy == wasActive)
				return;
			var list = new List<GameObject>();
			Collect(go, list);
			foreach (GameObject g in list)
				foreach (Component c in g.components.ToArray())
					Refresh(c);
		}

		/// <summary>Brings a component's Awake, OnEnable and OnDisable up to date with its GameObject's state.</summary>
		private static void Refresh(Component c)
		{
			if (c.destroyed)
				return;
			bool active = c.gameObject.activeInHierarchy;
			if (active && !c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
				if (c.destroyed)
					return;
				active = c.gameObject.activeInHierarchy;
			}
			var b = c as Behaviour;
			bool shouldLive = active && (b == null || b.enabled);
			if (shouldLive && !live.Contains(c))
			{
				live.Add(c);
				Call(c, "OnEnable");
			}
			else if (!shouldLive && live.Contains(c))
			{
				live.Remove(c);
				Call(c, "OnDisable");
			}
			if (!active && c is MonoBehaviour)
				StopCoroutines((MonoBehaviour)c, null, null);
		}

		private static void EnsureStarted(MonoBehaviour mb)
		{
			if (mb.started || mb.destroyed || !live.Contains(mb))
				return;
			mb.started = true;
			object r = Call(mb, "Start");
			if (r is IEnumerator)
				StartCoroutine(mb, (IEnumerator)r, "Start");
		}

		private static void RunAll(List<MonoBehaviour> scripts, string method)
		{
			foreach (MonoBehaviour mb in scripts)
			{
				if (mb.destroyed || !live.Contains(mb))
					continue;
				EnsureStarted(mb);
				if (!mb.destroyed && live.Contains(mb))
					Call(mb, method);
			}
		}

		private static object Call(Component c, string method)
		{
			MethodInfo m = Messages.Find(c.GetType(), method, 0);
			return m == null ? null : Messages.Invoke(c, m, null);
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroys.Add(new PendingDestroy { target = obj, at = time + delay });
		}

		private static void RunDestroys()
		{
			foreach (PendingDestroy d in destroys.ToArray())
				if (d.at <= time)
				{
					destroys.Remove(d);
					DestroyNow(d.target);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed)
				return;
			var go = obj as GameObject;
			var comp = obj as Component;
			if (go != null)
			{
				var list = new List<GameObject>();
				Collect(go, list);
				foreach (GameObject g in list)
					foreach (Component c in g.components.ToArray())
						Disable(c);
				foreach (GameObject g in list)
					foreach (Component c in g.components.ToArray())
						Finish(c);
				foreach (GameObject g in list)
					g.destroyed = true;
				Transform p = go.transform.parent;
				if (!ReferenceEquals(p, null))
					p.children.Remove(go.transform);
				roots.Remove(go);
			}
			else if (comp != null)
			{
				if (comp is Transform)
				{
					Debug.LogError("Can't destroy the Transform of " + comp.name);
					return;
				}
				Disable(comp);
				Finish(comp);
				comp.owner.components.Remove(comp);
			}
			else
				obj.destroyed = true;
		}

		private static void Disable(Component c)
		{
			if (live.Remove(c))
				Call(c, "OnDisable");
		}

		private static void Finish(Component c)
		{
			if (c.destroyed)
				return;
			if (c.awoken)
				Call(c, "OnDestroy");
			c.destroyed = true;
			var mb = c as MonoBehaviour;
			if (mb != null)
			{
				StopCoroutines(mb, null, null);
				invokes.RemoveAll(e => e.owner == (object)mb);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		/// <summary>Stops the owner's coroutines: all of them, or those started by name, or that routine.</summary>
		internal static void StopCoroutines(MonoBehaviour owner, string methodName, IEnumerator routine)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)owner && (methodName == null && routine == null || methodName != null && co.methodName == methodName
					|| routine != null && co.routine == routine))
					co.done = true;
		}

		/// <summary>Runs a coroutine to its next yield and notes what it waits for.</summary>
		private static void Step(Coroutine co)
		{
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || co.done)
			{
				co.done = true;
				return;
			}
			object y = co.routine.Current;
			co.resumeFrame = frameCount + 1;
			co.resumeTime = 0f;
			co.waitWWW = null;
			co.waitCoroutine = null;
			co.endOfFrame = false;
			if (y is WaitForSeconds)
				co.resumeTime = time + ((WaitForSeconds)y).seconds;
			else if (y is WWW)
				co.waitWWW = (WWW)y;
			else if (y is Coroutine)
				co.waitCoroutine = (Coroutine)y;
			else if (y is IEnumerator)
				co.waitCoroutine = StartCoroutine(co.owner, (IEnumerator)y, null);
			else if (y is WaitForEndOfFrame)
				co.endOfFrame = true;
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.endOfFrame != endOfFrame)
					continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
				{
					co.done = true;
					continue;
				}
				bool ready = endOfFrame || frameCount >= co.resumeFrame && time >= co.resumeTime
					&& (co.waitWWW == null || co.waitWWW.isDone)
					&& (co.waitCoroutine == null || co.waitCoroutine.done);
				if (ready)
					Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- invokes ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, at = time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Exists(e => e.owner == (object)owner && (method == null || e.method == method));
		}

		private static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e) || e.at > time)
					continue;
				if (e.repeat >= 0f)
					e.at += Math.Max(e.repeat, DeltaTime);
				else
					invokes.Remove(e);
				if (e.owner.destroyed)
				{
					invokes.Remove(e);
					continue;
				}
				MethodInfo m = Messages.Find(e.owner.GetType(), e.method, 0);
				if (m == null)
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
				else
					Messages.Invoke(e.owner, m, null);
			}
		}
	}
}
