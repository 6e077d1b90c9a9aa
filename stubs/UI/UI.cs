// Stand-in for Unity's UI namespace (UnityEngine.UI): the game only names it in a using directive. A
// namespace reaches another assembly only through a type in it, hence the one empty marker type.
namespace UnityEngine.UI {
	internal static class Namespace {}
}
