/*
 * Empty MonoBehaviour marker types in two levels: a base attach type, hero and skill subtypes of
 * it, and one per-hero subtype under the hero type. They have no members, so adding one to a
 * GameObject only gives it that type identity.
 */
using UnityEngine;
	namespace EditorHelper
	{
		public class EditorInspectorHelperAttach : MonoBehaviour {

		}
	}

namespace EditorHelper
{
	public class EditorInspectorHeroHelperAttach :  EditorInspectorHelperAttach
    {
    }
}
namespace EditorHelper
{
	public class EditorInspectorSkillHelperAttach : EditorInspectorHelperAttach {

	}
}

namespace EditorHelper
{
	/// <summary>
	/// Each per-hero type derives from the hero type, so a GetComponent lookup for
	/// EditorInspectorHeroHelperAttach or the base type also finds it.
	/// </summary>
	public class EditorInspectorHeroHelperDarceyAttach : EditorInspectorHeroHelperAttach
    {
    }
}

namespace EditorHelper
{
	public class EditorInspectorHeroHelperKorbanAttach : EditorInspectorHeroHelperAttach
    {
    }
}
namespace EditorHelper
{
	public class EditorInspectorHeroHelperMendelaeAttach : EditorInspectorHeroHelperAttach
    {
    }
}
namespace EditorHelper
{
	public class EditorInspectorHeroHelperPryckonAttach : EditorInspectorHeroHelperAttach
    {
    }
}
namespace EditorHelper
{
	public class EditorInspectorHeroHelperRyunosukeAttach : EditorInspectorHeroHelperAttach
    {
    }
}
namespace EditorHelper
{
	public class EditorInspectorHeroHelperSakaraAttach : EditorInspectorHeroHelperAttach
    {
    }
}
namespace EditorHelper
{
	public class EditorInspectorHeroHelperYlwaAttach : EditorInspectorHeroHelperAttach
    {
    }
}
namespace EditorHelper
{
	public class EditorInspectorHeroHelperZythrallAttach : EditorInspectorHeroHelperAttach
    {
    }
}
