// Stand-in for the Unity engine: views (.prefab JSON) read into template GameObjects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using LitJson;

namespace UnityEngine
{
	// A view is JSON: { "name", "active", "tag", "layer", "localPosition", "localEulerAngles",
	// "localScale", "components": { "<Class>": { "<field>": value, ... } }, "children": [ ... ] }.
	// A node with "prefab": "<Resources path>" is a copy of that view with the node's values on top.
	// A field of a ScriptableObject type may take an inline JSON object: a new instance
	// (ScriptableObject.CreateInstance) filled like a component. A TextAsset field given a string
	// takes the TextAsset of that name in the view's bundle, else the one at that Resources path.
	// The result is a template: not in any scene, nothing on it runs; Instantiate copies it.
	public static class PrefabLoader
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		sealed class Pending
		{
			public object target;
			public MemberInfo member;
			public Type type;
			public JsonData value;
			public string where;
		}

		sealed class Context
		{
			public GameObject root;
			public string source;
			public AssetBundle bundle;
			public readonly List<Pending> refs = new List<Pending>();
		}

		// Reads a view file into a template GameObject (named after the file unless the JSON names it).
		public static GameObject LoadFile(string file)
		{
			string json = File.ReadAllText(file);
			return Load(json, Path.GetFileNameWithoutExtension(file), file);
		}

		// Reads view JSON into a template GameObject. AssetBundle stand-ins may call this too.
		// bundle: the bundle the view comes from, whose assets its fields may name.
		public static GameObject Load(string json, string defaultName, string source = null, AssetBundle bundle = null)
		{
			JsonData data = JsonMapper.ToObject(json);
			Context ctx = new Context();
			ctx.source = source ?? defaultName;
			ctx.bundle = bundle;
			bool old = EngineHost.s_AssetMode;
			EngineHost.s_AssetMode = true;
			try
			{
				ctx.root = Build(data, null, defaultName, ctx);
				// By index: an inline ScriptableObject resolved here may add references of its own.
				for (int i = 0; i < ctx.refs.Count; i++)
					ResolveReference(ctx.refs[i], ctx);
			}
			finally
			{
				EngineHost.s_AssetMode = old;
			}
			return ctx.root;
		}

		// ---- Objects -------------------------------------------------------------------------

		static GameObject Build(JsonData data, Transform parent, string defaultName, Context ctx)
		{
			string name = Str(data, "name");
			GameObject go;
			JsonData v;
			string nested = Str(data, "prefab");
			if (nested != null)
			{
				// A copy of another view in place, then this node's values on top.
				GameObject template = Resources.Load(nested.TrimStart('@'), typeof(GameObject)) as GameObject;
				if (template == null) throw new FormatException("view " + ctx.source + ": no view at \"" + nested + "\"");
				go = Cloner.CopyAsTemplate(template, parent);
				if (name != null) go.name = name;
			}
			else
			{
				go = new GameObject(name ?? defaultName ?? "GameObject");
				go.m_IsAsset = true;
				if (parent != null)
				{
					go.m_Transform.m_Parent = parent;
					parent.m_Children.Add(go.m_Transform);
				}
			}
			if (TryGet(data, "active", out v)) go.m_ActiveSelf = (bool)Convert(v, typeof(bool), null, ctx, "active");
			if (TryGet(data, "tag", out v)) go.tag = (string)v;
			if (TryGet(data, "layer", out v))
			{
				if (v.IsString) go.layer = LayerByName((string)v);
				else go.layer = (int)Convert(v, typeof(int), null, ctx, "layer");
			}
			Transform t = go.m_Transform;
			if (TryGet(data, "localPosition", out v) || TryGet(data, "position", out v)) t.m_LocalPosition = (Vector3)Convert(v, typeof(Vector3), null, ctx, "localPosition");
			if (TryGet(data, "localScale", out v) || TryGet(data, "scale", out v))
			{
				if (v.IsDouble || v.IsInt || v.IsLong) { float s = (float)Convert(v, typeof(float), null, ctx, "localScale"); t.m_LocalScale = new Vector3(s, s, s); }
				else t.m_LocalScale = (Vector3)Convert(v, typeof(Vector3), null, ctx, "localScale");
			}
			if (TryGet(data, "localEulerAngles", out v) || TryGet(data, "rotation", out v)) t.m_LocalRotation = Quaternion.Euler((Vector3)Convert(v, typeof(Vector3), null, ctx, "localEulerAngles"));
			if (TryGet(data, "localRotation", out v)) t.m_LocalRotation = (Quaternion)Convert(v, typeof(Quaternion), null, ctx, "localRotation");

			// Components first (all of them, so fields can refer to any), then children.
			List<KeyValuePair<Component, JsonData>> fills = new List<KeyValuePair<Component, JsonData>>();
			if (TryGet(data, "components", out v) && v != null)
			{
				if (v.IsObject)
				{
					foreach (string key in v.Keys)
						AddComponent(go, key, v[key], fills, ctx);
				}
				else if (v.IsArray)
				{
					for (int i = 0; i < v.Count; i++)
					{
						JsonData c = v[i];
						if (c.IsString) AddComponent(go, (string)c, null, fills, ctx);
						else AddComponent(go, Str(c, "type") ?? Str(c, "class"), c, fills, ctx);
					}
				}
			}
			foreach (KeyValuePair<Component, JsonData> f in fills)
				Fill(f.Key, f.Value, ctx, go.name + "/" + f.Key.GetType().Name);
			foreach (Component c in go.GetComponents<Component>())
				EmptySerializedArrays(c);

			if (TryGet(data, "children", out v) && v != null && v.IsArray)
			{
				for (int i = 0; i < v.Count; i++)
					Build(v[i], t, "GameObject", ctx);
			}
			return go;
		}

		static void AddComponent(GameObject go, string key, JsonData fields, List<KeyValuePair<Component, JsonData>> fills, Context ctx)
		{
			if (string.IsNullOrEmpty(key)) return;
			string className = key;
			int hash = className.IndexOf('#');
			if (hash >= 0) className = className.Substring(0, hash);
			className = className.Trim();
			Component c;
			if (className == "Transform") c = go.m_Transform;
			else
			{
				Type type = TypeFinder.FindComponentType(className);
				if (type == null)
				{
					Debug.LogWarning("View " + ctx.source + ": no component class \"" + className + "\" (on " + go.name + ").");
					return;
				}
				// One component of a class unless the key says "Class#n": a component that is there
				// already (from [RequireComponent] or a copied view) takes the values.
				c = hash < 0 ? go.GetComponent(type) : null;
				if (c != null && c.GetType() != type) c = null;
				if (c == null) c = EngineHost.AddComponent(go, type);
				if (c == null) return;
			}
			if (fields != null && fields.IsObject) fills.Add(new KeyValuePair<Component, JsonData>(c, fields));
		}

		// The engine leaves no serialized array or list of a view null: one the view doesn't set is empty.
		static void EmptySerializedArrays(Component c)
		{
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
					if (f.GetValue(c) != null) continue;
					if (f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
			}
		}

		static int LayerByName(string name)
		{
			int n;
			if (int.TryParse(name, out n)) return n;
			return LayerMask.NameToLayer(name);
		}

		// ---- Fields --------------------------------------------------------------------------

		// Sets the fields (or settable properties) named in the JSON object on target.
		static void Fill(object target, JsonData fields, Context ctx, string where)
		{
			foreach (string key in fields.Keys)
			{
				if (key == "type" || key == "class") continue;
				JsonData value = fields[key];
				if (key == "enabled" && target is Behaviour)
				{
					((Behaviour)target).m_Enabled = value != null && (bool)Convert(value, typeof(bool), null, ctx, where);
					continue;
				}
				MemberInfo member = FindMember(target.GetType(), key);
				if (member == null)
				{
					Debug.LogWarning("View " + ctx.source + ": " + where + " has no field \"" + key + "\".");
					continue;
				}
				Type mt = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
				if (NeedsObjects(mt))
				{
					Pending p = new Pending();
					p.target = target;
					p.member = member;
					p.type = mt;
					p.value = value;
					p.where = where + "." + key;
					ctx.refs.Add(p);
					continue;
				}
				try
				{
					SetMember(target, member, Convert(value, mt, null, ctx, where + "." + key));
				}
				catch (Exception e)
				{
					Debug.LogWarning("View " + ctx.source + ": " + where + "." + key + ": " + e.Message);
				}
			}
		}

		static MemberInfo FindMember(Type type, string name)
		{
			for (int pass = 0; pass < 2; pass++)
			{
				StringComparison cmp = pass == 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly && string.Equals(f.Name, name, cmp)) return f;
				}
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (PropertyInfo p in t.GetProperties(Members | BindingFlags.DeclaredOnly))
						if (p.GetIndexParameters().Length == 0 && p.GetSetMethod(true) != null && string.Equals(p.Name, name, cmp)) return p;
				}
			}
			return null;
		}

		static void SetMember(object target, MemberInfo member, object value)
		{
			Component c = target as Component;
			if (c != null) Cloner.RememberMember(c, member);
			FieldInfo f = member as FieldInfo;
			if (f != null) f.SetValue(target, value);
			else ((PropertyInfo)member).SetValue(target, value, null);
		}

		// Whether a value of this type may hold objects of the view (resolved once all exist).
		// Looks through arrays, lists and the fields of plain classes and structs, at any depth.
		static bool NeedsObjects(Type t)
		{
			return NeedsObjects(t, new HashSet<Type>());
		}

		static bool NeedsObjects(Type t, HashSet<Type> visited)
		{
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (!visited.Add(t)) return false;
			if (t.IsArray) return NeedsObjects(t.GetElementType(), visited);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return NeedsObjects(t.GetGenericArguments()[0], visited);
			if ((t.IsClass || (t.IsValueType && !t.IsPrimitive && !t.IsEnum)) && t != typeof(string) && !typeof(IEnumerable).IsAssignableFrom(t) && t.Namespace != "System")
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (NeedsObjects(f.FieldType, visited)) return true;
			}
			return false;
		}

		static void ResolveReference(Pending p, Context ctx)
		{
			try
			{
				SetMember(p.target, p.member, Convert(p.value, p.type, ctx.root, ctx, p.where));
			}
			catch (Exception e)
			{
				Debug.LogWarning("View " + ctx.source + ": " + p.where + ": " + e.Message);
			}
		}

		// ---- Values --------------------------------------------------------------------------

		// JSON to a value of type t. root is the view's root (for object paths), null while the
		// tree is still being built.
		static object Convert(JsonData v, Type t, GameObject root, Context ctx, string where)
		{
			if (v == null)
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			Type nullable = Nullable.GetUnderlyingType(t);
			if (nullable != null) t = nullable;

			if (t == typeof(string))
				return v.IsString ? (string)v : v.IsObject || v.IsArray ? v.ToJson() : v.ToString();
			if (t == typeof(bool))
			{
				if (v.IsBoolean) return (bool)v;
				if (v.IsString) return bool.Parse((string)v);
				return System.Convert.ToDouble(Scalar(v), CultureInfo.InvariantCulture) != 0.0;
			}
			if (t.IsEnum)
			{
				if (v.IsString) return Enum.Parse(t, ((string)v).Replace('|', ','), true);
				return Enum.ToObject(t, System.Convert.ToInt64(Scalar(v), CultureInfo.InvariantCulture));
			}
			if (t.IsPrimitive || t == typeof(decimal))
			{
				object s = Scalar(v);
				if (s is string) return System.Convert.ChangeType(double.Parse((string)s, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
				if (s is bool) return System.Convert.ChangeType((bool)s ? 1 : 0, t, CultureInfo.InvariantCulture);
				return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
			}
			if (t == typeof(object)) return Scalar(v);
			if (typeof(ScriptableObject).IsAssignableFrom(t) && v.IsObject)
			{
				// An inline asset: a new instance filled like a component (its object fields are
				// resolved with the view's other references).
				ScriptableObject so = ScriptableObject.CreateInstance(t);
				if (so == null) throw new FormatException("cannot create a " + t.Name);
				Fill(so, v, ctx, where);
				return so;
			}
			if (typeof(Object).IsAssignableFrom(t)) return ObjectValue(v, t, root, ctx, where);
			if (t.IsArray)
			{
				Type e = t.GetElementType();
				if (!v.IsArray)
				{
					Array one = Array.CreateInstance(e, 1);
					one.SetValue(Convert(v, e, root, ctx, where), 0);
					return one;
				}
				Array a = Array.CreateInstance(e, v.Count);
				for (int i = 0; i < v.Count; i++) a.SetValue(Convert(v[i], e, root, ctx, where + "[" + i + "]"), i);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type e = t.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(t);
				if (!v.IsArray) list.Add(Convert(v, e, root, ctx, where));
				else for (int i = 0; i < v.Count; i++) list.Add(Convert(v[i], e, root, ctx, where + "[" + i + "]"));
				return list;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>) && v.IsObject)
			{
				Type[] ka = t.GetGenericArguments();
				IDictionary d = (IDictionary)Activator.CreateInstance(t);
				foreach (string key in v.Keys)
				{
					object k = ka[0] == typeof(string) ? key : ka[0].IsEnum ? Enum.Parse(ka[0], key, true) : System.Convert.ChangeType(key, ka[0], CultureInfo.InvariantCulture);
					d[k] = Convert(v[key], ka[1], root, ctx, where + "." + key);
				}
				return d;
			}
			if (v.IsArray && t.IsValueType) return StructFromArray(v, t, root, ctx, where);
			if (v.IsObject)
			{
				object o = t.IsValueType ? Activator.CreateInstance(t) : Instance(t);
				if (t == typeof(Color)) o = new Color(0f, 0f, 0f, 1f);
				else if (t == typeof(Color32)) o = new Color32(0, 0, 0, 255);
				else if (t == typeof(Quaternion)) o = Quaternion.identity;
				foreach (string key in v.Keys)
				{
					MemberInfo m = FindMember(t, key);
					if (m == null)
					{
						Debug.LogWarning("View " + ctx.source + ": " + where + ": " + t.Name + " has no field \"" + key + "\".");
						continue;
					}
					Type mt = m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
					SetMember(o, m, Convert(v[key], mt, root, ctx, where + "." + key));
				}
				return o;
			}
			if (v.IsString && t == typeof(Color))
			{
				Color c;
				if (TryParseHtmlColor((string)v, out c)) return c;
			}
			throw new FormatException("cannot read " + v.ToJson() + " as " + t.Name);
		}

		static object Instance(Type t)
		{
			ConstructorInfo ctor = t.GetConstructor(Members, null, Type.EmptyTypes, null);
			if (ctor != null) return ctor.Invoke(null);
			return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}

		// [x, y, z] for Vector3, [r, g, b(, a)] for Color and so on: the struct's fields in order.
		// Three numbers for a Quaternion are Euler angles.
		static object StructFromArray(JsonData v, Type t, GameObject root, Context ctx, string where)
		{
			if (t == typeof(Quaternion))
			{
				if (v.Count == 3) return Quaternion.Euler((Vector3)StructFromArray(v, typeof(Vector3), root, ctx, where));
				return new Quaternion(F(v, 0), F(v, 1), F(v, 2), F(v, 3));
			}
			if (t == typeof(Vector2)) return new Vector2(F(v, 0), F(v, 1));
			if (t == typeof(Vector3)) return new Vector3(F(v, 0), F(v, 1), F(v, 2));
			if (t == typeof(Vector4)) return new Vector4(F(v, 0), F(v, 1), F(v, 2), F(v, 3));
			if (t == typeof(Color)) return new Color(F(v, 0), F(v, 1), F(v, 2), v.Count > 3 ? F(v, 3) : 1f);
			if (t == typeof(Color32)) return new Color32((byte)F(v, 0), (byte)F(v, 1), (byte)F(v, 2), v.Count > 3 ? (byte)F(v, 3) : (byte)255);
			if (t == typeof(Rect)) return new Rect(F(v, 0), F(v, 1), F(v, 2), F(v, 3));
			object o = Activator.CreateInstance(t);
			FieldInfo[] fields = t.GetFields(BindingFlags.Instance | BindingFlags.Public);
			for (int i = 0; i < fields.Length && i < v.Count; i++)
				fields[i].SetValue(o, Convert(v[i], fields[i].FieldType, root, ctx, where + "[" + i + "]"));
			return o;
		}

		static float F(JsonData v, int i)
		{
			if (i >= v.Count) return 0f;
			return (float)System.Convert.ToDouble(Scalar(v[i]), CultureInfo.InvariantCulture);
		}

		static object Scalar(JsonData v)
		{
			if (v == null) return null;
			if (v.IsInt) return (int)v;
			if (v.IsLong) return (long)v;
			if (v.IsDouble) return (double)v;
			if (v.IsBoolean) return (bool)v;
			if (v.IsString) return (string)v;
			return v.ToJson();
		}

		static bool TryParseHtmlColor(string s, out Color c)
		{
			c = new Color(0f, 0f, 0f, 1f);
			s = s.Trim().TrimStart('#');
			uint n;
			if ((s.Length != 6 && s.Length != 8) || !uint.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out n)) return false;
			if (s.Length == 6) n = (n << 8) | 0xFF;
			c = new Color(((n >> 24) & 0xFF) / 255f, ((n >> 16) & 0xFF) / 255f, ((n >> 8) & 0xFF) / 255f, (n & 0xFF) / 255f);
			return true;
		}

		// An object reference: a path inside the view ("" = root, "a/b", optionally ":Class" to pick
		// a component), "@<Resources path>" for another view or asset, or a name for placeholder art.
		static object ObjectValue(JsonData v, Type t, GameObject root, Context ctx, string where)
		{
			if (!v.IsString) throw new FormatException("an object reference must be a string path");
			string s = (string)v;
			if (s.StartsWith("@"))
			{
				string path = s.Substring(1);
				string pick = null;
				int colon = path.LastIndexOf(':');
				if (colon > 0) { pick = path.Substring(colon + 1); path = path.Substring(0, colon); }
				bool wantsObject = t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
				Object asset = Resources.Load(path, wantsObject ? typeof(GameObject) : t);
				if (asset == null && !wantsObject && t != typeof(Object))
				{
					// Art that has no file: a blank placeholder of the type.
					asset = Resources.Placeholder(t);
					if (asset != null) asset.name = path.Substring(path.LastIndexOf('/') + 1);
				}
				if (asset == null) throw new FormatException("nothing at Resources path \"" + path + "\"");
				return FromGameObject(asset as GameObject, asset, t, pick);
			}
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || t == typeof(Object))
			{
				if (root == null) throw new InvalidOperationException("object paths are resolved after the view is built");
				string path = s, pick = null;
				int colon = path.LastIndexOf(':');
				if (colon >= 0) { pick = path.Substring(colon + 1); path = path.Substring(0, colon); }
				Transform found = path.Length == 0 ? root.m_Transform : root.m_Transform.Find(path);
				if (found == null && path.StartsWith(root.name))
				{
					string rest = path.Substring(root.name.Length).TrimStart('/');
					found = rest.Length == 0 ? root.m_Transform : root.m_Transform.Find(rest);
				}
				if (found == null) throw new FormatException("no object at path \"" + path + "\" in the view");
				return FromGameObject(found.gameObject, found.gameObject, t, pick);
			}
			if (t == typeof(TextAsset))
			{
				// Text: the bundle's TextAsset of that name, else the Resources file.
				Object text = ctx.bundle != null ? ctx.bundle.Load(s, typeof(TextAsset)) : null;
				if (text == null) text = Resources.Load(s, typeof(TextAsset));
				if (text == null) throw new FormatException("no TextAsset \"" + s + "\"");
				return text;
			}
			// Art (textures, atlases, fonts, sounds, materials) named by the view: a blank placeholder.
			Object art = Resources.Load(s, t) ?? Resources.Placeholder(t);
			if (art != null && string.IsNullOrEmpty(art.name)) art.name = s.Substring(s.LastIndexOf('/') + 1);
			return art;
		}

		static object FromGameObject(GameObject go, Object asset, Type t, string pick)
		{
			if (go == null) return t.IsInstanceOfType(asset) ? asset : null;
			if (pick != null)
			{
				Component c = go.GetComponent(pick);
				if (c == null) throw new FormatException(go.name + " has no component " + pick);
				if (!t.IsInstanceOfType(c)) throw new FormatException(pick + " is not a " + t.Name);
				return c;
			}
			if (t == typeof(GameObject) || t == typeof(Object)) return go;
			Component comp = go.GetComponent(t);
			if (comp == null) throw new FormatException(go.name + " has no " + t.Name);
			return comp;
		}

		// ---- JSON helpers --------------------------------------------------------------------

		static bool TryGet(JsonData data, string key, out JsonData value)
		{
			value = null;
			if (data == null || !data.IsObject) return false;
			if (!((IDictionary)data).Contains(key)) return false;
			value = data[key];
			return true;
		}

		static string Str(JsonData data, string key)
		{
			JsonData v;
			if (!TryGet(data, key, out v) || v == null) return null;
			return v.IsString ? (string)v : v.ToString();
		}
	}
}
