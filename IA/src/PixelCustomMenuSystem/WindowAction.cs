/*
 * Static events that code anywhere can raise or subscribe to without a WindowAction instance.
 */
using UnityEngine.Events;

namespace PixelCustomMenuSystem
{
    public class WindowAction
    {
        public static UnityEvent onChangeHeroAtHeroWindow = new UnityEvent();

        public static UnityObjectEvent onBlockWindow = new UnityObjectEvent();

        public static UnityEvent onChangeAvatarOrFrame = new UnityEvent();
    }
}
