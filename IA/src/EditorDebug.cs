using UnityEngine;

namespace EditorTools
{
    /// <summary>
    /// The game's development log: messages go to the engine's console through Debug.
    /// </summary>
    public static class EditorDebug
    {
        public static void Log(object message)
        {
            Debug.Log(message);
        }

        public static void LogError(object message)
        {
            Debug.LogError(message);
        }
    }
}
