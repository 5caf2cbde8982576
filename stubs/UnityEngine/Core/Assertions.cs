// Stand-in for the namespace UnityEngine.Assertions: game files name it in a using but call nothing
// from it, so it only has to exist.
namespace UnityEngine.Assertions
{
    internal static class NamespaceMarker { }
}
