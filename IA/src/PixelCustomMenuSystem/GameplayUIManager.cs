/*
 * Adds no members to GenericUIManager, so it behaves exactly as that base class does.
 */
namespace PixelCustomMenuSystem
{
    public class GameplayUIManager : GenericUIManager
    {
    }
}
