// Stand-in for 2D Toolkit's tk2dTextMesh (plain replacement, not the real toolkit): keeps the text and its looks, draws nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public TextAnchor anchor;
}
