// Stand-in for the Unity engine's Camera (plain replacement, not the real engine): an orthographic view over the whole screen, placed by its transform.
namespace UnityEngine {

	public class Camera : Behaviour {
		public bool orthographic = true;
		public float orthographicSize = 5f;
		const float nearClipPlane = 0.3f;

		// Pixel (origin bottom left) to world; z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * orthographicSize * Screen.width / Screen.height, (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 p) {
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.rotation * Vector3.forward);
		}
	}
}
