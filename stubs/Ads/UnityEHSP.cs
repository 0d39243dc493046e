// Stand-in for the UnityEHSP plug-in's namespace: the scripts import it but use none of its types.
namespace UnityEHSP {
}
