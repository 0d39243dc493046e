// Stand-in for the Unity engine's Time (plain replacement, not the real engine): the Engine's clock of
// fixed 1/60 s frames, scaled by timeScale.
namespace UnityEngine {

	public static class Time {
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float unscaledDeltaTime { get { return Engine.unscaledDeltaTime; } }
		public static float time { get { return (float)Engine.time; } }
		public static float unscaledTime { get { return (float)Engine.unscaledTime; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
	}
}
