// Stand-in for the Unity engine: Object.Instantiate's copy (a GameObject tree with its components' serialized fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	// Copies a GameObject tree the way Instantiate does: every object, every component, and the
	// fields the engine serializes (public ones and [SerializeField] ones, not [NonSerialized],
	// not delegates; for the engine's own component types all fields). References to objects and
	// components inside the copied tree point at their copies; other references are kept.
	internal static class Cloner
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly object Skip = new object();
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		// Members a view set on a template component that the serialization rule above would not copy
		// (a private field, a property): copies take them too, so a view's values survive Instantiate.
		static readonly ConditionalWeakTable<Component, List<MemberInfo>> s_Extra = new ConditionalWeakTable<Component, List<MemberInfo>>();

		internal static void RememberMember(Component c, MemberInfo m)
		{
			FieldInfo f = m as FieldInfo;
			if (f != null && Array.IndexOf(FieldsOf(c.GetType()), f) >= 0) return;
			List<MemberInfo> list = s_Extra.GetValue(c, k => new List<MemberInfo>());
			if (!list.Contains(m)) list.Add(m);
		}

		static void CopyExtra(Component src, Component dst, Dictionary<object, object> map)
		{
			List<MemberInfo> list;
			if (!s_Extra.TryGetValue(src, out list)) return;
			foreach (MemberInfo m in list)
			{
				try
				{
					FieldInfo f = m as FieldInfo;
					PropertyInfo p = m as PropertyInfo;
					object v = CopyValue(f != null ? f.GetValue(src) : p.GetValue(src, null), map, 0);
					if (ReferenceEquals(v, Skip)) continue;
					if (f != null) f.SetValue(dst, v);
					else p.SetValue(dst, v, null);
				}
				catch (Exception) { }
			}
			s_Extra.AddOrUpdate(dst, new List<MemberInfo>(list));
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp != null) go = comp.gameObject;
			if (go == null) return CloneAsset(original);

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyWhole(go, null, false, map);
			copy.name = go.name + "(Clone)";
			// The copy is a root: it takes the original's world position and rotation.
			copy.m_Transform.m_LocalPosition = position.HasValue ? position.Value : go.m_Transform.position;
			copy.m_Transform.m_LocalRotation = rotation.HasValue ? rotation.Value : go.m_Transform.rotation;
			if (copy.activeInHierarchy) EngineHost.ActivateTree(copy);
			if (comp != null)
			{
				object c;
				return map.TryGetValue(comp, out c) ? (Object)c : null;
			}
			return copy;
		}

		// A copy of a view as part of another view (a template too: nothing on it runs).
		internal static GameObject CopyAsTemplate(GameObject src, Transform parent)
		{
			return CopyWhole(src, parent, true, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
		}

		// Copies the tree (as a template or a live object), then the fields of each component; map
		// gets each original's copy.
		static GameObject CopyWhole(GameObject src, Transform parent, bool asTemplate, Dictionary<object, object> map)
		{
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			bool assetMode = EngineHost.s_AssetMode;
			EngineHost.s_AssetMode = asTemplate;
			GameObject copy;
			try
			{
				copy = CopyTree(src, parent, map, pairs);
			}
			finally
			{
				EngineHost.s_AssetMode = assetMode;
			}
			foreach (KeyValuePair<Component, Component> p in pairs)
			{
				CopyFields(p.Key, p.Value, map, 0);
				CopyExtra(p.Key, p.Value, map);
			}
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name);
			map[src] = dst;
			map[src.m_Transform] = dst.m_Transform;
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.isStatic = src.isStatic;
			Transform st = src.m_Transform, dt = dst.m_Transform;
			dt.m_LocalPosition = st.m_LocalPosition;
			dt.m_LocalRotation = st.m_LocalRotation;
			dt.m_LocalScale = st.m_LocalScale;
			if (parent != null)
			{
				dt.m_Parent = parent;
				parent.m_Children.Add(dt);
			}
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || Object.IsNull(c)) continue;
				Component n;
				try
				{
					n = (Component)Activator.CreateInstance(c.GetType(), true);
				}
				catch (Exception e)
				{
					Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
					continue;
				}
				n.m_GameObject = dst;
				dst.m_Components.Add(n);
				Behaviour b = c as Behaviour;
				if (b != null) ((Behaviour)n).m_Enabled = b.m_Enabled;
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in st.m_Children.ToArray())
			{
				if (Object.IsNull(child)) continue;
				CopyTree(child.m_GameObject, dt, map, pairs);
			}
			return dst;
		}

		// ---- Fields --------------------------------------------------------------------------

		static bool IsEngineBase(Type t)
		{
			return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component)
				|| t == typeof(Object) || t == typeof(ScriptableObject) || t == typeof(object);
		}

		// The fields a copy takes, for the whole class chain below the engine's base classes.
		static FieldInfo[] FieldsOf(Type type)
		{
			FieldInfo[] fields;
			lock (s_Fields)
			{
				if (s_Fields.TryGetValue(type, out fields)) return fields;
			}
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (f.IsLiteral || f.IsInitOnly) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (f.IsNotSerialized) continue;
					if (!engineType && !IsSerialized(f)) continue;
					list.Add(f);
				}
			}
			fields = list.ToArray();
			lock (s_Fields) s_Fields[type] = fields;
			return fields;
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsPublic) return true;
			foreach (object a in f.GetCustomAttributes(true))
				if (a.GetType().Name == "SerializeField") return true;
			// The hidden field of an auto-property ({ get; set; }): kept too, so a stand-in that holds
			// its state in auto-properties survives a copy.
			return f.Name.EndsWith(">k__BackingField") && f.IsDefined(typeof(CompilerGeneratedAttribute), false);
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in FieldsOf(src.GetType()))
			{
				object v;
				try { v = CopyValue(f.GetValue(src), map, depth); }
				catch (Exception) { continue; }
				if (ReferenceEquals(v, Skip)) continue;
				try { f.SetValue(dst, v); }
				catch (Exception) { }
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null) return null;
			Object uo = value as Object;
			if (!ReferenceEquals(uo, null))
			{
				object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : uo;
			}
			Type vt = value.GetType();
			if (vt.IsPrimitive || vt.IsEnum || value is string || value is decimal) return value;
			if (value is Delegate) return Skip;
			if (vt.IsValueType)
			{
				if (vt.Assembly == typeof(Object).Assembly || vt.Namespace == "System") return value;
				if (depth > 16) return value;
				object boxed = RuntimeHelpers.GetObjectValue(value);
				CopyFields(value, boxed, map, depth + 1);
				return boxed;
			}
			if (depth > 16) return value;
			object done;
			if (map.TryGetValue(value, out done)) return done;
			if (vt.IsArray)
			{
				Array a = (Array)value;
				if (a.Rank != 1) return a.Clone();
				Array b = Array.CreateInstance(vt.GetElementType(), a.Length);
				map[value] = b;
				for (int i = 0; i < a.Length; i++)
				{
					object e = CopyValue(a.GetValue(i), map, depth + 1);
					if (!ReferenceEquals(e, Skip)) b.SetValue(e, i);
				}
				return b;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)value;
				IList dst = (IList)Activator.CreateInstance(vt);
				map[value] = dst;
				foreach (object o in src)
				{
					object e = CopyValue(o, map, depth + 1);
					dst.Add(ReferenceEquals(e, Skip) ? null : e);
				}
				return dst;
			}
			// Dictionaries, sets, streams and the like are not serialized: the copy keeps its own.
			if (value is IEnumerable || vt.Namespace != null && vt.Namespace.StartsWith("System")) return Skip;
			object copy;
			try { copy = Activator.CreateInstance(vt, true); }
			catch (Exception) { copy = RuntimeHelpers.GetUninitializedObject(vt); }
			map[value] = copy;
			CopyFields(value, copy, map, depth + 1);
			return copy;
		}

		// Instantiate of something that is not a GameObject or Component: a copy of its fields.
		static Object CloneAsset(Object original)
		{
			Type t = original.GetType();
			Object copy;
			if (original is ScriptableObject)
			{
				copy = (Object)Activator.CreateInstance(t, true);
				CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), 0);
				copy.name = original.name + "(Clone)";
				ScriptableObject.Loaded((ScriptableObject)copy);
				return copy;
			}
			copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
			copy.AssignNewInstanceID();
			for (Type bt = t; bt != null && bt != typeof(Object); bt = bt.BaseType)
			{
				foreach (FieldInfo f in bt.GetFields(Declared))
				{
					if (f.IsLiteral || f.IsInitOnly) continue;
					object v = f.GetValue(copy);
					if (v == null) continue;
					Array a = v as Array;
					if (a != null) { f.SetValue(copy, a.Clone()); continue; }
					Type ft = v.GetType();
					if (ft.IsGenericType && (ft.GetGenericTypeDefinition() == typeof(List<>) || ft.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
					{
						try { f.SetValue(copy, Activator.CreateInstance(ft, v)); } catch (Exception) { }
					}
				}
			}
			copy.name = original.name + "(Clone)";
			return copy;
		}
	}
}
