// Stands in for the Unity engine: prefabs. A prefab (a view) is plain text, read by Resources.Load
// ("<path>.prefab" under Resources/), by the asset-bundle stand-in (the bundle's bytes) and, for a
// level's own objects, by Application.LoadLevel ("Scene/<name>.unity" under Resources/):
//
//   One GameObject per line. Tab indentation gives the depth: the first line is the root (depth 0),
//   a child is one tab deeper than its parent. A line is
//       [!]Name[ : Component, Component(field=value; field=value)]
//   A leading '!' makes the GameObject inactive. Components are found by class name (the simple name,
//   searched over the loaded assemblies, so engine, NGUI and game classes all work; every GameObject
//   already has its Transform). Fields and properties are set by name from the text: string, int,
//   float, bool, enums (by name or number), other numbers and vectors ("x,y" or "x,y,z", e.g.
//   Transform(localPosition=-400,-200,0)); GameObject(layer=12) sets the GameObject's own. The value
//   is trimmed. Blank lines and lines starting with '#' are skipped. A name in double quotes keeps its
//   spaces (" page"). Example:
//
//       EnterWindow : UIPanel
//       	!PageLogin
//       		Account : UIInput, BoxCollider
//       		Title : UILabel(text=Sign in)
//
// The result is a GameObject template: an asset, not in the scene, whose components are not awakened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine.StandIn
{
	internal static class ViewReader
	{
		/// <summary>Reads a view; a line it can't read throws FormatException, an unknown component or field is logged and skipped.</summary>
		internal static GameObject Read(string text, string source)
		{
			return Parse(text, source, false);
		}

		/// <summary>Reads the bytes as a view, or gives null when they are not one.</summary>
		internal static GameObject TryRead(byte[] bytes, string source)
		{
			string text;
			try
			{
				text = new UTF8Encoding(false, true).GetString(bytes);
			}
			catch (ArgumentException)
			{
				return null;
			}
			try
			{
				return Parse(text, source, true);
			}
			catch (FormatException)
			{
				return null;
			}
		}

		private static GameObject Parse(string text, string source, bool strict)
		{
			var stack = new List<GameObject>();
			GameObject root = null;
			string[] lines = text.Split('\n');
			for (int n = 0; n < lines.Length; n++)
			{
				string line = lines[n].TrimEnd('\r', ' ');
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
					continue;
				string where = source + " line " + (n + 1);
				int depth = 0;
				while (depth < line.Length && line[depth] == '\t')
					depth++;
				string rest = line.Substring(depth).Trim();
				foreach (char ch in rest)
					if (char.IsControl(ch))
						throw new FormatException(where + ": control character in the line");
				if (root == null ? depth != 0 : depth < 1 || depth > stack.Count)
					throw new FormatException(where + ": wrong indentation");
				bool inactive = rest.StartsWith("!");
				if (inactive)
					rest = rest.Substring(1);
				int colon = rest.IndexOf(':');
				string name = (colon < 0 ? rest : rest.Substring(0, colon)).Trim();
				if (name.Length > 1 && name[0] == '"' && name[name.Length - 1] == '"')
					name = name.Substring(1, name.Length - 2);
				var go = new GameObject(name, true);
				if (inactive)
					go.SetSelfActive(false);
				if (root == null)
					root = go;
				else
					go.transform.AttachTo(stack[depth - 1].transform);
				stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(go);
				if (colon >= 0)
					foreach (string spec in SplitTop(rest.Substring(colon + 1), ','))
						AddComponent(go, spec.Trim(), where, strict);
			}
			if (root == null)
				throw new FormatException(source + ": empty view");
			return root;
		}

		/// <summary>Splits at the separator outside parentheses.</summary>
		private static List<string> SplitTop(string s, char separator)
		{
			var parts = new List<string>();
			int level = 0, start = 0;
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '(')
					level++;
				else if (s[i] == ')')
					level--;
				else if (s[i] == separator && level == 0)
				{
					parts.Add(s.Substring(start, i - start));
					start = i + 1;
				}
			}
			parts.Add(s.Substring(start));
			return parts;
		}

		private static void AddComponent(GameObject go, string spec, string where, bool strict)
		{
			if (spec.Length == 0)
				return;
			string typeName = spec, fields = null;
			int open = spec.IndexOf('(');
			if (open >= 0)
			{
				if (!spec.EndsWith(")"))
					throw new FormatException(where + ": missing ')' in " + spec);
				typeName = spec.Substring(0, open).Trim();
				fields = spec.Substring(open + 1, spec.Length - open - 2);
			}
			Type type = typeName == "GameObject" ? typeof(GameObject) : TypeFinder.Find(typeName);
			if (type == null)
			{
				if (strict)
					throw new FormatException(where + ": no component class " + typeName);
				Debug.LogError(where + ": no component class " + typeName);
				return;
			}
			object c = type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : (object)go.AddComponent(type);
			if (fields == null)
				return;
			foreach (string assignment in fields.Split(';'))
			{
				if (assignment.Trim().Length == 0)
					continue;
				int eq = assignment.IndexOf('=');
				if (eq < 0)
					throw new FormatException(where + ": expected field=value in " + assignment);
				Set(c, assignment.Substring(0, eq).Trim(), assignment.Substring(eq + 1).Trim(), where);
			}
		}

		private static void Set(object c, string member, string text, string where)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(member, flags);
				if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
				{
					p.SetValue(c, Convert(text, p.PropertyType, where));
					return;
				}
				FieldInfo f = t.GetField(member, flags);
				if (f != null)
				{
					f.SetValue(c, Convert(text, f.FieldType, where));
					return;
				}
			}
			Debug.LogError(where + ": " + c.GetType().Name + " has no field " + member);
		}

		private static object Convert(string text, Type type, string where)
		{
			try
			{
				if (type == typeof(string))
					return text;
				if (type.IsEnum)
					return Enum.Parse(type, text, true);
				if (type == typeof(bool))
					return text == "1" || bool.Parse(text);
				if (type == typeof(Vector3) || type == typeof(Vector2))
				{
					string[] xyz = text.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
					var v = new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture), xyz.Length > 2 ? float.Parse(xyz[2], CultureInfo.InvariantCulture) : 0f);
					return type == typeof(Vector3) ? (object)v : new Vector2(v.x, v.y);
				}
				return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			}
			catch (Exception e)
			{
				throw new FormatException(where + ": can't read '" + text + "' as " + type.Name, e);
			}
		}
	}
}
