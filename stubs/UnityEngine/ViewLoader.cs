// Stands in for the Unity engine's asset loading: Resources.Load reads views (JSON object trees, as templates) and text tables.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		string m_Text;

		public TextAsset(string text)
		{
			m_Text = text;
		}

		public string text { get { return m_Text; } }

		public override string ToString()
		{
			return m_Text;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Unlike Unity, which loads from the Resources folders packed into the build and reads
		/// other text extensions such as .xml, .bytes or .yaml as a TextAsset, this stub looks only
		/// in a Resources folder beside the running program and only for .json, .txt and .csv
		/// files, so a path that has only another extension gives null here.
		/// </summary>
		public static Object Load(string path)
		{
			return ViewLoader.Load(path);
		}
	}

	// Reads Resources/<path>.json as a template object tree, other files as TextAsset.
	static class ViewLoader
	{
		internal static bool s_Building;
		internal static Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static string Folder
		{
			get { return System.IO.Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		internal static Object Load(string path)
		{
			Object o;
			if (s_Cache.TryGetValue(path, out o))
			{
				return o;
			}
			string file = System.IO.Path.Combine(Folder, path);
			if (File.Exists(file + ".json"))
			{
				string text = File.ReadAllText(file + ".json");
				using (JsonDocument doc = JsonDocument.Parse(text, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
				{
					JsonElement root = doc.RootElement;
					if (root.ValueKind == JsonValueKind.Object && (root.TryGetProperty("components", out _) || root.TryGetProperty("children", out _)))
					{
						return Build(path, root);
					}
				}
				o = new TextAsset(text);
			}
			else if (File.Exists(file + ".txt"))
			{
				o = new TextAsset(File.ReadAllText(file + ".txt"));
			}
			else if (File.Exists(file + ".csv"))
			{
				o = new TextAsset(File.ReadAllText(file + ".csv"));
			}
			else
			{
				return null;
			}
			o.name = System.IO.Path.GetFileName(path);
			s_Cache[path] = o;
			return o;
		}

		// Objects and components first (no messages: templates are not in the scene), then every field of the tree.
		static GameObject Build(string path, JsonElement json)
		{
			List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();
			bool outer = s_Building;
			s_Building = true;
			GameObject root;
			try
			{
				root = MakeObject(path, json, null, fields);
			}
			finally
			{
				s_Building = outer;
			}
			s_Cache[path] = root;
			foreach (KeyValuePair<Component, JsonElement> f in fields)
			{
				SetFields(f.Key, f.Value, root, path);
			}
			return root;
		}

		static GameObject MakeObject(string path, JsonElement json, Transform parent, List<KeyValuePair<Component, JsonElement>> fields)
		{
			JsonElement v;
			// A view's root can take its name from the JSON "name" property here, whereas a prefab
			// root loaded through Unity carries the name of its asset file.
			GameObject go = new GameObject(json.TryGetProperty("name", out v) ? v.GetString() : System.IO.Path.GetFileName(path));
			go.m_ActiveSelf = !json.TryGetProperty("active", out v) || v.GetBoolean();
			Transform t = go.transform;
			if (parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			if (json.TryGetProperty("pos", out v))
			{
				t.localPosition = (Vector3)Value(typeof(Vector3), v, null, path);
			}
			if (json.TryGetProperty("scale", out v))
			{
				t.localScale = (Vector3)Value(typeof(Vector3), v, null, path);
			}
			if (json.TryGetProperty("rot", out v))
			{
				t.localEulerAngles = (Vector3)Value(typeof(Vector3), v, null, path);
			}
			if (json.TryGetProperty("components", out v))
			{
				foreach (JsonElement c in v.EnumerateArray())
				{
					Type type = FindType(c.GetProperty("type").GetString(), path);
					Component comp = type == typeof(Transform) ? t : go.NewComponent(type);
					JsonElement e;
					if (c.TryGetProperty("enabled", out e) && comp is Behaviour)
					{
						((Behaviour)comp).m_Enabled = e.GetBoolean();
					}
					if (c.TryGetProperty("fields", out e))
					{
						fields.Add(new KeyValuePair<Component, JsonElement>(comp, e));
					}
				}
				foreach (Component c in go.m_Components.ToArray())
				{
					go.AddRequired(c.GetType());
				}
			}
			if (json.TryGetProperty("children", out v))
			{
				foreach (JsonElement c in v.EnumerateArray())
				{
					MakeObject(path, c, t, fields);
				}
			}
			return go;
		}

		// Component classes by simple name, from every assembly built on the engine (assemblies loaded since are looked at on a miss).
		static Type FindType(string name, string path)
		{
			Type found;
			if (!s_Types.TryGetValue(name, out found))
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					foreach (AssemblyName r in a.GetReferencedAssemblies())
					{
						if (r.Name == "UnityEngine" || r.Name == "NGUI" || r.Name == "Assembly-CSharp")
						{
							Assembly.Load(r);
						}
					}
				}
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (a == typeof(Component).Assembly || Array.Exists(a.GetReferencedAssemblies(), r => r.Name == "UnityEngine"))
					{
						foreach (Type t in a.GetTypes())
						{
							if (typeof(Component).IsAssignableFrom(t))
							{
								s_Types[t.Name] = t;
							}
						}
					}
				}
				if (!s_Types.TryGetValue(name, out found))
				{
					throw new InvalidOperationException("View " + path + ": unknown component type '" + name + "'");
				}
			}
			return found;
		}

		static FieldInfo FindField(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Fields);
				if (f != null)
				{
					return f;
				}
			}
			return null;
		}

		static void SetFields(object target, JsonElement fields, GameObject root, string path)
		{
			foreach (JsonProperty p in fields.EnumerateObject())
			{
				FieldInfo f = FindField(target.GetType(), p.Name);
				if (f == null)
				{
					throw new InvalidOperationException("View " + path + ": " + target.GetType().Name + " has no field '" + p.Name + "'");
				}
				object current = p.Value.ValueKind == JsonValueKind.Object && !f.FieldType.IsValueType ? f.GetValue(target) : null;
				f.SetValue(target, Value(f.FieldType, p.Value, root, path, current));
			}
		}

		static object Value(Type type, JsonElement v, GameObject root, string path, object current = null)
		{
			if (v.ValueKind == JsonValueKind.Null)
			{
				return null;
			}
			if (v.ValueKind == JsonValueKind.Object && (v.TryGetProperty("ref", out _) || v.TryGetProperty("asset", out _)))
			{
				return Reference(type, v, root, path);
			}
			if (type == typeof(object))
			{
				type = v.ValueKind == JsonValueKind.String ? typeof(string) : v.ValueKind == JsonValueKind.Number ? typeof(double) : typeof(bool);
			}
			if (type.IsEnum)
			{
				return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt64());
			}
			if (type == typeof(string))
			{
				return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			}
			if (type == typeof(bool))
			{
				return v.GetBoolean();
			}
			if (type.IsPrimitive || type == typeof(decimal))
			{
				return Convert.ChangeType(v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText(), type, System.Globalization.CultureInfo.InvariantCulture);
			}
			if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color) || type == typeof(Quaternion))
			{
				float[] n = new float[4];
				n[3] = 1f;
				int i = 0;
				foreach (JsonElement e in v.EnumerateArray())
				{
					n[i++] = e.GetSingle();
				}
				if (type == typeof(Vector2))
				{
					return new Vector2(n[0], n[1]);
				}
				if (type == typeof(Vector3))
				{
					return new Vector3(n[0], n[1], n[2]);
				}
				return type == typeof(Color) ? (object)new Color(n[0], n[1], n[2], n[3]) : i == 3 ? Quaternion.Euler(n[0], n[1], n[2]) : new Quaternion(n[0], n[1], n[2], n[3]);
			}
			if (type.IsArray)
			{
				List<object> items = new List<object>();
				foreach (JsonElement e in v.EnumerateArray())
				{
					items.Add(Value(type.GetElementType(), e, root, path));
				}
				Array a = Array.CreateInstance(type.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++)
				{
					a.SetValue(items[i], i);
				}
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement e in v.EnumerateArray())
				{
					list.Add(Value(type.GetGenericArguments()[0], e, root, path));
				}
				return list;
			}
			// A plain class (or struct): its own fields, over its initial values.
			object plain = current ?? Activator.CreateInstance(type, true);
			SetFields(plain, v, root, path);
			return plain;
		}

		// { "ref": "A/B", "component": "T" } inside the view, or { "asset": "Path" } (another view or a table).
		static Object Reference(Type type, JsonElement v, GameObject root, string path)
		{
			JsonElement e;
			Object target;
			string what;
			if (v.TryGetProperty("asset", out e))
			{
				what = "asset '" + e.GetString() + "'";
				target = Load(e.GetString());
			}
			else
			{
				string at = v.GetProperty("ref").GetString();
				what = "ref '" + at + "'";
				Transform t = at == "" ? root.transform : root.transform.Find(at);
				target = t == null ? null : t.gameObject;
			}
			if (target == null)
			{
				throw new InvalidOperationException("View " + path + ": " + what + " not found");
			}
			if (target is GameObject)
			{
				GameObject go = (GameObject)target;
				if (v.TryGetProperty("component", out e))
				{
					target = go.GetComponent(FindType(e.GetString(), path));
				}
				else if (type == typeof(Transform))
				{
					target = go.transform;
				}
				else if (type != typeof(GameObject) && type != typeof(Object) && type != typeof(object))
				{
					target = go.GetComponent(type);
				}
			}
			if (target == null || !type.IsInstanceOfType(target))
			{
				throw new InvalidOperationException("View " + path + ": " + what + " has no " + type.Name);
			}
			return target;
		}
	}
}
