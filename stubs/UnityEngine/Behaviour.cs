// Stand-in for the Unity engine's Behaviour (plain replacement, not the real engine): a component that
// can be switched on and off; switching a script runs its OnEnable/OnDisable.
namespace UnityEngine {

	public class Behaviour : Component {
		internal bool enabledValue = true;

		public bool enabled {
			get { return enabledValue; }
			set {
				if (enabledValue == value) return;
				enabledValue = value;
				Engine.Refresh(go, false);
			}
		}
	}
}
