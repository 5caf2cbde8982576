// Stand-in for UnityEngine.Assertions. The game only opens the namespace; a failed
// assertion throws.
using System;

namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition) { if (!condition) throw new Exception("Assertion failed: value was False"); }
    }
}
