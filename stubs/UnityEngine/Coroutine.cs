// Stand-in for the Unity engine's coroutines and yield instructions (plain replacement, not the real
// engine): a routine resumes after the frame's Updates once what it yielded is over.
using System;
using System.Collections;

namespace UnityEngine {

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction {
		public abstract bool keepWaiting { get; }
	}

	public sealed class WaitUntil : CustomYieldInstruction {
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		object waitFor;
		Coroutine waiter;
		int frame;
		double until;

		// null and other objects wait for the next frame, WaitForSeconds for scaled time.
		internal bool Ready(bool endOfFrame) {
			if (waitFor is WaitForEndOfFrame) return endOfFrame && Engine.frame >= frame;
			if (endOfFrame) return false;
			if (waitFor is Coroutine c) return c.done;
			if (waitFor is CustomYieldInstruction y) return !y.keepWaiting;
			if (waitFor is WWW w) return w.isDone;
			return Engine.frame > frame && (!(waitFor is WaitForSeconds) || Engine.time >= until - 1e-6);
		}

		// Runs the routine up to a yield that has to wait.
		internal void Resume() {
			while (!done) {
				if (owner.destroyed || !owner.gameObject.activeInHierarchy) { Stop(); return; }
				bool more;
				try {
					more = routine.MoveNext();
				} catch (Exception e) {
					Engine.LogException(e, owner, methodName ?? "coroutine");
					more = false;
				}
				if (done) return;
				if (!more) {
					Stop();
					if (waiter != null && !waiter.done && waiter.waitFor == this) waiter.Resume();
					return;
				}
				waitFor = routine.Current;
				frame = Engine.frame + (waitFor is WaitForEndOfFrame && Engine.endPass ? 1 : 0);
				if (waitFor is WaitForSeconds s) until = Engine.time + s.seconds;
				if (waitFor is IEnumerator r) waitFor = owner.StartCoroutine(r);
				if (waitFor is Coroutine c) c.waiter = this;
				if (!(waitFor is Coroutine || waitFor is CustomYieldInstruction || waitFor is WWW) || !Ready(false)) return;
			}
		}

		internal void Stop() {
			done = true;
			Engine.coroutines.Remove(this);
		}
	}
}
