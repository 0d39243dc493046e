// Stand-in for the Unity engine's GameObject (plain replacement, not the real engine): components, active
// state with OnEnable/OnDisable, tags, lookups and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true, isAsset, keepOnLoad;
		internal readonly int order;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components) {
			objName = name;
			isAsset = Engine.prefabDepth > 0;
			order = Engine.Register(this);
			AddComponent(typeof(Transform));
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy {
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (activeSelfValue == value) return;
			activeSelfValue = value;
			Engine.Refresh(this);
		}

		// Required parts come first; Awake and OnEnable run at once when the object is active (later
		// when it is built in a scene).
		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour m) Engine.scripts.Add(m);
			if (c is Collider k) Engine.colliders.Add(k);
			Engine.Refresh(this, false);
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		internal IEnumerable<Component> Live { get { return components.Where(c => !c.destroyed); } }

		public Component GetComponent(Type type) {
			return Live.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>() {
			return Live.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return Live.OfType<T>().ToArray();
		}

		// This object and its children, depth first; inactive ones only when asked for.
		internal IEnumerable<GameObject> Tree(bool includeInactive) {
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Tree(includeInactive)) yield return g;
		}

		public T GetComponentInChildren<T>() {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			return Tree(includeInactive).SelectMany(g => g.Live.OfType<T>()).ToArray();
		}

		// The first active object of the scene with this name.
		public static GameObject Find(string name) {
			return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.objName == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}

		// Calls the method on every script of an active object; a coroutine method is started.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool received = false;
			if (activeInHierarchy)
				foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
					if (Engine.Has(m, methodName)) {
						received = true;
						Engine.Call(m, methodName, new object[] { value });
					}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}
	}
}
