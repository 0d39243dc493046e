// Stand-in for the Unity engine's Object base class (plain replacement, not the real engine): names,
// destruction at the end of the frame, copies of whole hierarchies, lookups of scene objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal string objName = "";
		internal bool destroyed;

		public string name {
			get { return this is Component c ? c.gameObject.objName : objName; }
			set { if (this is Component c) c.gameObject.objName = value; else objName = value; }
		}

		// A destroyed object (or a missing one) equals null, as in the engine.
		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			if (Dead(a) || Dead(b)) return Dead(a) && Dead(b) && (ReferenceEquals(a, null) || ReferenceEquals(b, null) || ReferenceEquals(a, b));
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Takes effect at the end of the frame: OnDisable and OnDestroy run then.
		public static void Destroy(Object obj) {
			if (!Dead(obj)) Engine.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object {
			return Copy(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return Copy(original, position, rotation);
		}

		static T Copy<T>(T original, Vector3? position, Quaternion? rotation) where T : Object {
			GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
			if (src == null) throw new ArgumentException("The Object to instantiate is null or not a GameObject or Component.");
			var map = new Dictionary<Object, Object>();
			GameObject copy;
			Engine.holdMessages++;
			try {
				copy = CopyObject(src, map);
				foreach (var pair in map)
					if (pair.Key is Component a && !(a is Transform)) CopyFields(a, (Component)pair.Value, map);
				copy.objName = src.objName + "(Clone)";
				copy.transform.position = position ?? src.transform.position;
				copy.transform.rotation = rotation ?? src.transform.rotation;
			} finally {
				Engine.holdMessages--;
			}
			Engine.Refresh(copy);
			return (T)map[original];
		}

		static GameObject CopyObject(GameObject src, Dictionary<Object, Object> map) {
			var go = new GameObject(src.objName) { tag = src.tag, layer = src.layer, activeSelfValue = src.activeSelfValue };
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed) {
					Component n = go.AddComponent(c.GetType());
					if (c is Behaviour b) ((Behaviour)n).enabledValue = b.enabledValue;
					map[c] = n;
				}
			foreach (Transform child in st.children.ToArray())
				CopyObject(child.gameObject, map).transform.SetParent(t, false);
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		// Scripts: their public and [SerializeField] fields; engine parts: all their own fields.
		// Delegates, [NonSerialized] and readonly fields are left as the constructor made them.
		static FieldInfo[] Fields(Type type) {
			if (fieldCache.TryGetValue(type, out FieldInfo[] list)) return list;
			var found = new List<FieldInfo>();
			bool script = typeof(MonoBehaviour).IsAssignableFrom(type);
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !Fresh(f.FieldType)
						&& (!script || f.IsPublic || f.IsDefined(typeof(SerializeField))))
						found.Add(f);
			return fieldCache[type] = found.ToArray();
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in Fields(from.GetType()))
				f.SetValue(to, Remap(f.GetValue(from), map));
		}

		// Collections other than lists are not copied: the copy keeps the one its constructor made.
		static bool Fresh(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() != typeof(List<>) && !t.IsValueType; }

		static bool Serializable(Type t) { return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly == typeof(Object).Assembly && !t.IsGenericType; }

		// Arrays and lists are copied; references into the copied hierarchy point at the copies.
		static object Remap(object v, Dictionary<Object, Object> map) {
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
			if (v is Array a) {
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Remap(a.GetValue(i), map), i);
				return r;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) r.Add(Remap(e, map));
				return r;
			}
			if (Serializable(t)) {
				object r = Activator.CreateInstance(t, true);
				CopyFields(v, r, map);
				return r;
			}
			return v;
		}

		public static Object FindObjectOfType(Type type) {
			return Engine.Live(type).FirstOrDefault();
		}

		public static T FindObjectOfType<T>() where T : Object {
			return (T)FindObjectOfType(typeof(T));
		}

		// The array's element type is the type asked for, so the caller may cast it.
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = Engine.Live(type).ToList();
			Array r = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) r.SetValue(found[i], i);
			return (Object[])r;
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Engine.Live(typeof(T)).Cast<T>().ToArray();
		}
	}
}
