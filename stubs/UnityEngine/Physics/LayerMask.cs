// Stand-in for UnityEngine.LayerMask: a 32-bit layer mask plus the project's table of layer names.
namespace UnityEngine
{
    [System.Serializable]
    public struct LayerMask
    {
        // The layers the game names, in a fixed order. 0-5 are the engine's built-in layers;
        // the game's own start at 8. Goal, Skill and BlockGoal are not named in the code (it
        // holds LayerMask fields for them); they are placed so that Wall 10, Player 13, Goal 17
        // and Skill 19 make up the ball's path mask (664576) in BallController.
        static readonly string[] s_Names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Ball", "BallOnline", "Wall", "WallGoal", "Floor", "Player", "PlayerBody", "PlayerVisual",
            "MidWall", "Goal", "OnlyGoal", "Skill", "BlockGoal", "MouseReference", "", "",
            "", "", "", "", "", "", "", "",
        };

        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask mask; mask.m_Mask = intVal; return mask; }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return System.Array.IndexOf(s_Names, layerName);
        }
    }
}
