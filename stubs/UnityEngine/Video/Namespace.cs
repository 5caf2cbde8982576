// Stand-in for the namespace UnityEngine.Video: game files name it in a using but call nothing from it,
// so it only has to exist.
namespace UnityEngine.Video
{
    internal static class NamespaceMarker { }
}
