// Stand-in for the Unity engine's Input (plain replacement, not the real engine): one finger and the keys the host sets; mouse button 0 mirrors the finger.
using System.Collections.Generic;

namespace UnityEngine {

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27 }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input {
		static bool down, beginPending, liftPending;
		static Vector2 hostPosition, lastPosition;
		static Touch[] current = new Touch[0];
		static readonly HashSet<KeyCode> keysPending = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		public static bool multiTouchEnabled { get; set; } = true;
		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static Touch GetTouch(int index) { return current[index]; }

		public static Vector3 mousePosition { get { return current.Length > 0 ? current[0].position : lastPosition; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Ended; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		// Host: the finger goes down at (or moves to) pixel x,y, origin bottom left.
		public static void SetTouch(float x, float y) {
			if (!down || liftPending) {
				down = true;
				beginPending = true;
				liftPending = false;
			}
			hostPosition = new Vector2(x, y);
		}

		// Host: the finger leaves the screen (Ended on the next frame, then no touch).
		public static void LiftTouch() {
			if (down)
				liftPending = true;
		}

		// Host: the key is released; GetKeyUp answers true for the next frame only.
		public static void PressKeyUp(KeyCode key) { keysPending.Add(key); }

		// Engine.Reset: no finger, no keys.
		public static void Clear() {
			down = beginPending = liftPending = false;
			current = new Touch[0];
			keysPending.Clear();
			keysUp.Clear();
		}

		// Engine.Step calls this at the start of each frame.
		public static void NextFrame() {
			keysUp.Clear();
			keysUp.UnionWith(keysPending);
			keysPending.Clear();
			Touch t = new Touch { fingerId = 0, tapCount = 1, position = hostPosition };
			if (beginPending) {
				beginPending = false;
				t.phase = TouchPhase.Began;
			} else if (down && liftPending) {
				down = liftPending = false;
				t.phase = TouchPhase.Ended;
			} else if (down) {
				t.phase = hostPosition != lastPosition ? TouchPhase.Moved : TouchPhase.Stationary;
			} else {
				current = new Touch[0];
				return;
			}
			lastPosition = t.position;
			current = new Touch[] { t };
		}
	}
}
