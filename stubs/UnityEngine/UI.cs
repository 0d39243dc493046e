// Stand-in for the Unity engine's UnityEngine.UI namespace (plain replacement, not the real engine): the scripts import it but use none of its types.
namespace UnityEngine.UI {
}
