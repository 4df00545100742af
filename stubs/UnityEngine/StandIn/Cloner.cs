// Stands in for the Unity engine: Instantiate. A GameObject is cloned deeply with its children and
// components; each component's instance fields (public or private, except [NonSerialized] and delegates)
// are copied when they hold a value type, a string, an engine Object (a reference into the cloned tree
// points at its clone), or an array or List<> of those; other fields keep the clone's constructor values.
// The clone (named "<name>(Clone)") is a scene root, and its components are awakened if it is active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (source == null && original is Component)
				source = ((Component)original).gameObject;
			if (source == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, map);
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component && !(kv.Key is Transform))
					CopyFields(kv.Key, kv.Value, map);
			clone.name = source.name + "(Clone)";
			if (position.HasValue)
				clone.transform.localPosition = position.Value;
			if (rotation.HasValue)
				clone.transform.localRotation = rotation.Value;
			else if (source.transform.parent != null)
				clone.transform.localRotation = source.transform.rotation;
			if (!position.HasValue && source.transform.parent != null)
				clone.transform.localPosition = source.transform.position;
			// The tree was built as an asset; now it joins the scene.
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Value is GameObject)
					((GameObject)kv.Value).isAsset = false;
			Runtime.AddRoot(clone);
			Runtime.ActivationChanged(clone, false);
			return map[original];
		}

		private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, true);
			go.layer = source.layer;
			go.tag = source.tag;
			go.SetSelfActive(source.activeSelf);
			map[source] = go;
			Transform st = source.transform, ct = go.transform;
			map[st] = ct;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.owner = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.AttachTo(ct);
			}
			return go;
		}

		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			var b = from as Behaviour;
			if (b != null)
				((Behaviour)to).SetEnabledSilently(b.enabled);
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					object value = f.GetValue(from);
					object copied;
					if (TryCopy(value, f.FieldType, map, out copied))
						f.SetValue(to, copied);
				}
		}

		private static bool Plain(Type t)
		{
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			return o != null && map.TryGetValue(o, out mapped) ? mapped : value;
		}

		private static bool TryCopy(object value, Type fieldType, Dictionary<Object, Object> map, out object copied)
		{
			copied = null;
			if (value == null)
				return Plain(fieldType) || fieldType.IsArray && Plain(fieldType.GetElementType())
					|| fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>) && Plain(fieldType.GetGenericArguments()[0]);
			Type t = value.GetType();
			if (Plain(t))
			{
				copied = Remap(value, map);
				return true;
			}
			if (t.IsArray && Plain(t.GetElementType()))
			{
				var src = (Array)value;
				Array arr = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
					arr.SetValue(Remap(src.GetValue(i), map), i);
				copied = arr;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Plain(t.GetGenericArguments()[0]))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
					list.Add(Remap(item, map));
				copied = list;
				return true;
			}
			return false;
		}
	}
}
