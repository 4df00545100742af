// Stands in for the Unity engine: UnityEngine.GameObject, a named node of the scene carrying components.
// A GameObject made by Resources.Load or an asset bundle is an asset (a template): it is not in the
// scene, is never active in the hierarchy and its components are not awakened; Instantiate makes live copies.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool keepOnLoad;
		private bool selfActive = true;
		private string objectTag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			var tr = new Transform();
			tr.owner = this;
			components.Add(tr);
			Runtime.AddRoot(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>
		/// Any int is stored here. Unity accepts only layers 0 to 31 and reports an error for any
		/// other value.
		/// </summary>
		public int layer { get; set; }

		public string tag
		{
			get { return objectTag; }
			// Any string is stored, including a tag that is not defined. Unity throws for a tag
			// that is not defined.
			set { objectTag = value; }
		}

		public bool activeSelf
		{
			get { return selfActive; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isAsset || !selfActive)
					return false;
				Transform p = transform.parent;
				return ReferenceEquals(p, null) || p.gameObject.activeInHierarchy;
			}
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public void SetActive(bool value)
		{
			if (selfActive == value)
				return;
			bool before = activeInHierarchy;
			selfActive = value;
			Runtime.ActivationChanged(this, before);
		}

		/// <summary>Sets activeSelf without life-cycle calls (while building a clone or a view).</summary>
		internal void SetSelfActive(bool value)
		{
			selfActive = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.owner = this;
			components.Add(c);
			Runtime.ComponentAdded(c);
			return c;
		}

		public Component AddComponent(string className)
		{
			Type t = TypeFinder.Find(className);
			return t == null ? null : AddComponent(t);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			CollectInChildren(this, includeInactive, list);
			return list.ToArray();
		}

		private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.selfActive)
				return;
			foreach (Component c in go.components)
				if (c is T && !c.destroyed)
					list.Add((T)(object)c);
			foreach (Transform child in go.transform.children.ToArray())
				CollectInChildren(child.gameObject, includeInactive, list);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		public void BroadcastMessage(string methodName)
		{
			BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object value)
		{
			BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Broadcast(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver on " + name);
		}

		private static bool Broadcast(GameObject go, string methodName, object value)
		{
			bool received = Messages.Send(go, methodName, value);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeInHierarchy)
					received |= Broadcast(child.gameObject, methodName, value);
			return received;
		}

		/// <summary>Finds an active GameObject by name, or by a path of names such as "A/B/C" ("/A/B" starts at a root).</summary>
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			bool fromRoot = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Runtime.AllGameObjects())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1])
					continue;
				Transform t = go.transform;
				int i = parts.Length - 2;
				while (i >= 0 && !ReferenceEquals(t.parent, null) && t.parent.name == parts[i])
				{
					t = t.parent;
					i--;
				}
				if (i < 0 && (!fromRoot || ReferenceEquals(t.parent, null)))
					return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in Runtime.AllGameObjects())
				if (go.activeInHierarchy && go.objectTag == tag)
					list.Add(go);
			return list.ToArray();
		}
	}
}
