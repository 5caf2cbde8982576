// The MainMenu scene as the engine would load it: its objects with the game's real components and
// the serialized fields the code looks up or binds. Art is a blank placeholder. The window groups
// are built in files of their own (MenuScene.<Part>.cs); the roots stay inactive until every
// group is built and linked, then wake in order, as the engine wakes a loaded scene.
using System.Collections.Generic;
using UnityEngine;

static partial class MenuScene
{
    /// <summary>The scene's roots, in the order they wake.</summary>
    public static readonly List<GameObject> Roots = new List<GameObject>();
    public static Camera Camera;

    public static void BuildMainMenu()
    {
        Roots.Clear();
        BuildCore();
        BuildHeroWindows();
        BuildProfileWindows();
        BuildSocialWindows();
        BuildSettingsWindows();
        LinkCore();
        LinkHeroWindows();
        LinkProfileWindows();
        LinkSocialWindows();
        LinkSettingsWindows();
        foreach (GameObject root in Roots) root.SetActive(true);
    }

    /// <summary>The first component of that type under the scene's roots, active or not.</summary>
    public static T Find<T>() where T : Component
    {
        foreach (GameObject root in Roots)
        {
            T found = root.GetComponentInChildren<T>(true);
            if (found != null) return found;
        }
        return null;
    }

    static void BuildCore()
    {
        Camera = SceneFile.Component<Camera>(SceneFile.Root("Main Camera", Roots));
    }

    static void LinkCore()
    {
    }

    // The window groups: the hero and profile windows; the social, chest and voucher windows; the
    // settings windows.
    static partial void BuildHeroWindows();
    static partial void BuildProfileWindows();
    static partial void BuildSocialWindows();
    static partial void BuildSettingsWindows();
    static partial void LinkHeroWindows();
    static partial void LinkProfileWindows();
    static partial void LinkSocialWindows();
    static partial void LinkSettingsWindows();
}
