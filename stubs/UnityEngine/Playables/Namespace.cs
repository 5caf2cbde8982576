// Stand-in for the namespace UnityEngine.Playables: game files name it in a using but call nothing from it,
// so it only has to exist.
namespace UnityEngine.Playables
{
    internal static class NamespaceMarker { }
}
