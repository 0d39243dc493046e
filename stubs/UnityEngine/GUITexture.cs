// Stand-in for the Unity engine's GUIElement and GUITexture (plain replacement, not the real engine): a screen rectangle in pixels, nothing is drawn.
namespace UnityEngine {

	public class GUIElement : Behaviour {
		// The transform's x,y are screen fractions (0..1).
		public virtual Rect GetScreenRect() {
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width, p.y * Screen.height, 0, 0);
		}

		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUITexture : GUIElement {
		public Rect pixelInset;

		public override Rect GetScreenRect() {
			Rect r = base.GetScreenRect();
			return new Rect(r.x + pixelInset.x, r.y + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}
}
