// Stand-in for the namespace UnityEngine.Networking: game files name it in a using but call nothing from it,
// so it only has to exist.
namespace UnityEngine.Networking
{
    internal static class NamespaceMarker { }
}
