/*
 * On initialisation, hands its inspector-assigned ActionConfig array to the base UIManager's Init
 * overload.
 */
namespace PixelCustomMenuSystem
{
    using UnityEngine;

    public class GenericUIManager : UIManager
    {
        [SerializeField] ActionConfig[] actionConfig;

        protected override void Init()
        {
            Init(actionConfig);
        }
    }
}
