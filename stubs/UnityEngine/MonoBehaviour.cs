// Stand-in for the Unity engine's MonoBehaviour (plain replacement, not the real engine): scripts whose
// messages (Awake, Start, Update, ...) the Engine calls by name, with coroutines and delayed calls.
using System.Collections;
using System.Linq;

namespace UnityEngine {

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, on;

		// The first step runs at once; an inactive object can't start one.
		public Coroutine StartCoroutine(IEnumerator routine) {
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null) {
			var routine = Engine.Invoke(this, methodName, new object[] { value }) as IEnumerator;
			return routine == null ? null : StartCoroutine(routine, methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName) {
			if (!gameObject.activeInHierarchy || destroyed) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine, methodName = methodName };
			Engine.coroutines.Add(c);
			c.Resume();
			return c;
		}

		// By name it stops only the coroutines started by that name.
		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.methodName == methodName).ToArray()) c.Stop();
		}

		public void StopCoroutine(Coroutine routine) {
			if (routine != null && routine.owner == this) routine.Stop();
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this).ToArray()) c.Stop();
		}

		// Delays run on scaled time.
		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, at = Engine.time + time });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, at = Engine.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			Engine.invokes.RemoveAll(i => i.owner == this && i.name == methodName);
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}
}
