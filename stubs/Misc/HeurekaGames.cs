// Stand-in for the HeurekaGames utilities: the enum flag test the menu's WindowController uses
// to know which controllers a window listens to.
using System;

namespace HeurekaGames
{
    public static class EnumExtensions
    {
        public static bool Has<T>(this Enum flags, T value)
        {
            long bits = Convert.ToInt64(value);
            return (Convert.ToInt64(flags) & bits) == bits;
        }
    }
}
