/*
 * VisualElementView subclass that adds no members or overrides of its own.
 */
namespace PixelCustomMenuSystem
{
    public class GenericVisualElementView : VisualElementView
    {
        #region MonobehaviourMethod
        #endregion

        #region Implementations  
        #endregion
    }
}
