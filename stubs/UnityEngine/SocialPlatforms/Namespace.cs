// Stand-in for the namespace UnityEngine.SocialPlatforms: game files name it in a using but call nothing from it,
// so it only has to exist.
namespace UnityEngine.SocialPlatforms
{
    internal static class NamespaceMarker { }
}
