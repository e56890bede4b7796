// Stand-in for the Unity engine's Instantiate (UnityEngine.Object): copies an object tree with its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// Copies as Unity does: the object, its children and components; serialized field values
	/// (public or [SerializeField]; every field of the stand-ins' own classes) are copied, arrays,
	/// Lists and [Serializable] classes deeply; references into the copied tree point to the copies.
	internal static class Cloner
	{
		static readonly object Skip = new object();

		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (src == null)
			{
				Object o = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, o, map);
				o.name = original.name + "(Clone)";
				return o;
			}
			var pairs = new List<(Component, Component)>();
			GameObject copy = CopyTree(src, map, pairs);
			foreach (var (a, b) in pairs) CopyFields(a, b, map);
			copy.name = src.name + "(Clone)";
			Transform t = copy.transform;
			if (parent != null) t.AttachAsset(parent);
			if (position.HasValue) t.position = position.Value;
			if (rotation.HasValue) t.rotation = rotation.Value;
			if (parent == null || !parent.gameObject.asset) Engine.Spawn(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			GameObject dst = new GameObject(src.name, true) { tag = src.tag, layer = src.layer };
			dst.SetActiveRaw(src.activeSelf);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components.Skip(1))
			{
				if (c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = dst;
				dst.components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in src.transform.children.ToArray())
				if (!child.destroyed) CopyTree(child.gameObject, map, pairs).transform.AttachAsset(dst.transform);
			return dst;
		}

		static bool Ours(Type t) => t.Assembly == typeof(Object).Assembly;
		internal static bool Serialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
			&& (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

		/// The fields a copy takes: for the engine's base classes none (handled apart), for the stand-ins' classes all, else the serialized ones.
		internal static IEnumerable<FieldInfo> Fields(Type type, bool all)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (all ? !f.IsInitOnly && !f.IsLiteral : Serialized(f)) yield return f;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map, int depth = 0)
		{
			if (from is Behaviour b) ((Behaviour)to).SetEnabledRaw(b.enabled);
			if (from is Object o && !(from is Component)) ((Object)to).name = o.name;
			foreach (FieldInfo f in Fields(from.GetType(), true))
			{
				// Inside a [Serializable] class, every instance field is copied, private fields
				// without [SerializeField] too, whereas Unity copies only that class's serialized
				// fields.
				if (!Ours(f.DeclaringType) && !Serialized(f) && !(depth > 0 && !f.IsStatic)) continue;
				object v = CopyValue(f.GetValue(from), map, depth);
				if (v != Skip) f.SetValue(to, v);
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			// A null value stays null, even for a field of a [Serializable] class, which Unity's
			// serializer fills with a new instance.
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object r) ? r : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (depth > 8 || v is Delegate) return Skip;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), map, depth + 1); n.SetValue(e == Skip ? null : e, i); }
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) { object x = CopyValue(e, map, depth + 1); n.Add(x == Skip ? null : x); }
				return n;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"))
			{
				// An instance that two fields share gets one shared copy here, while Unity's
				// default serializer copies custom classes by value, so each field gets its own.
				if (map.TryGetValue(v, out object done)) return done;
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				map[v] = n;
				CopyFields(v, n, map, depth + 1);
				return n;
			}
			return Skip;
		}
	}
}
