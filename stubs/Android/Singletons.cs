// Stand-in for the Android/iOS native plug-ins' component singletons SA_Singleton and ISN_Singleton (plain replacement).
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	static T _instance;

	// The scene's one, or a new one on its own object that outlives scene loads.
	public static T Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(T)) as T;
				if (_instance == null) {
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	public static T instance {
		get { return Instance; }
	}

	// True when no live instance is held (never made, or destroyed).
	public static bool IsDestroyed {
		get { return _instance == null; }
	}
}

public abstract class ISN_Singleton<T> : SA_Singleton<T> where T : MonoBehaviour {
}
