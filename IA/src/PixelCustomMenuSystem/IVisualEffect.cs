namespace PixelCustomMenuSystem
{
    /// <summary>
    /// One effect in a view's show, hide or state list; Init runs once before the
    /// first Start or End.
    /// </summary>
    public interface IVisualEffect
    {
        void Init();

        void Start();

        void End();
    }
}
