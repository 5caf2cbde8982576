// The MainMenu's hero and profile windows, as the scene file holds them: the hero carousel with the
// hero tab window and its tabs (general, skills, talents, skins by piece and by set, poses,
// rewards), the profile tab window with its tabs (summary, avatar, frame, leagues, rewards), the
// skins of the menu's 3D hero models, and the terms these windows show. Each window sits
// on a canvas of its own and stays off until shown. Art is blank.
using System;
using System.Linq;
using I2.Loc;
using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;
using UnityEngine;
using UnityEngine.UI;

using static SceneFile;

static partial class MenuScene
{
    // The heroes the menus show (Menu3DManager spawns seven) and every hero the data holds.
    static readonly string[] menuHeroes = Enumerable.Range(0, 7).Select(i => HeroNames.GetHeroByIndex(i).ToString()).ToArray();
    static readonly string[] allHeroes = Enumerable.Range(0, 8).Select(i => HeroNames.GetHeroByIndex(i).ToString()).ToArray();

    /// <summary>A menu hero model's skin: its pieces in SkinType order, each with its sets (a set
    /// object under the model and a blank sprite) and the sets' names.</summary>
    public static void AddHeroSkin(GameObject model, string hero)
    {
        HeroSkinning skinning = model.GetComponent<HeroSkinning>();
        skinning.HeroSetNames = Enumerable.Range(0, FirstScene.SkinSets).Select(set => hero + "Set" + set).ToArray();
        skinning.Pieces = ((HeroSkinning.SkinType[])Enum.GetValues(typeof(HeroSkinning.SkinType))).Select(type => new HeroSkinning.SkinPiece
        {
            type = type,
            PieceName = hero + type,
            Sets = Enumerable.Range(0, FirstScene.SkinSets).Select(set =>
            {
                GameObject setObject = new GameObject(type + "Set" + set);
                setObject.transform.SetParent(model.transform, false);
                return new HeroSkinning.SkinSet { SetSprite = new Sprite { name = hero + type + set }, SetObject = setObject };
            }).ToList()
        }).ToArray();
    }

    static partial void BuildHeroWindows()
    {
        AddHeroTerms(UnityEngine.Object.FindObjectOfType<LanguageSource>());

        // The hero screen (home opens it): the carousel of heroes, one tab a hero, with a back
        // button; the tab window of the hero's six windows is shown with it.
        HeroPanelWindowController panel = WindowOnCanvas<HeroPanelWindowController>("HeroPanelWindow", Roots, out _);
        VisualElementController back = HeroParts.BackButton("HeroBackButton", panel.gameObject);
        HeroParts.Window(panel, back);
        Set(panel, "tabs", menuHeroes.Select(h => (VisualElementController)HeroParts.Tab("Hero" + h, panel.gameObject)).ToArray());
        Set(panel, "heroName", Label("HeroName", panel.gameObject));
        Set(panel, "heroSubtitle", Label("HeroSubtitle", panel.gameObject));
        Set(panel, "heroPantheon", Label("HeroPantheon", panel.gameObject));
        Set(panel, "heroBar", HeroParts.Image("HeroBar", panel.gameObject));
        Set(panel, "heroLevel", Label("HeroLevel", panel.gameObject));
        Set(panel, "backButton", back);
        BackOnPad(panel);

        // The tabs switch with the secondary panel input.
        HeroTabWindow tabWindow = WindowOnCanvas<HeroTabWindow>("HeroTabWindow", Roots, out _);
        string[] tabNames = { "General", "Skills", "Talents", "Skins", "Poses", "Rewards" };
        Set(tabWindow, "tabs", tabNames.Select(t => (VisualElementController)HeroParts.Tab("HeroTab" + t, tabWindow.gameObject)).ToArray());
        Set(tabWindow, "eventToRightTabs", InputAction.InputActionTypes.OnRightSecondaryPanel);
        Set(tabWindow, "eventToLeftTabs", InputAction.InputActionTypes.OnLeftSecondaryPanel);
        HeroParts.Window(tabWindow);
        Set(panel, "otherWindowsToShow", new WindowController[] { tabWindow });

        HeroGeneralWindow general = WindowOnCanvas<HeroGeneralWindow>("HeroGeneralWindow", Roots, out _);
        Set(general, "storyText", Label("StoryText", general.gameObject));
        foreach (string bar in new[] { "difficultyBar", "strenghtBar", "agilityBar", "intellectBar", "enduranceBar" })
            Set(general, bar, HeroParts.Image(char.ToUpper(bar[0]) + bar.Substring(1), general.gameObject));
        HeroParts.Window(general);

        // Skill buttons in the order of SkillInfoScriptable.SkillTypes.
        HeroSkillsWindow skills = WindowOnCanvas<HeroSkillsWindow>("HeroSkillsWindow", Roots, out _);
        NavegableButtonVisualElementController[] skillButtons = Enum.GetNames(typeof(SkillInfoScriptable.SkillTypes)).Select((s, i) => Button("Skill" + s, skills.gameObject, -300f + 200f * i, 200f, 100f)).ToArray();
        Set(skills, "skillButtons", skillButtons.Cast<VisualElementController>().ToArray());
        Set(skills, "currentSkillImage", HeroParts.Image("CurrentSkillImage", skills.gameObject));
        foreach (string text in new[] { "offensiveSkill1Title", "offensiveSkill2Title", "defensiveSkill1Title", "defensiveSkill2Title", "currentSkillDesc", "infoColumn1", "infoColumn2" })
            Set(skills, text, Label(char.ToUpper(text[0]) + text.Substring(1), skills.gameObject));
        Set(skills, "skillInfo", Resources.Load("SkillInfo", typeof(SkillInfoScriptable)));
        HeroParts.Window(skills, skillButtons);

        // Ten talents: the window maps its slots to the talent data's indexes.
        HeroTalentsWindow talents = WindowOnCanvas<HeroTalentsWindow>("HeroTalentsWindow", Roots, out _);
        NavegableButtonVisualElementController[] talentButtons = Enumerable.Range(0, 10).Select(i => Button("Talent" + i, talents.gameObject, -400f + 200f * (i % 5), 200f - 150f * (i / 5), 100f)).ToArray();
        Set(talents, "talentButtons", talentButtons.Cast<VisualElementController>().ToArray());
        Set(talents, "talentData", Resources.Load("TalentData", typeof(TalentData)));
        Set(talents, "talentDescr", Label("TalentDescription", talents.gameObject));
        Set(talents, "talentIconImages", talentButtons.Select(b => HeroParts.Image("Icon", b.gameObject)).ToArray());
        Set(talents, "talentNameText", talentButtons.Select(b => Label("Name", b.gameObject)).ToArray());
        HeroParts.Window(talents, talentButtons);

        // Skins: one button a piece (in SkinType order), and the window of one piece's sets.
        HeroSkinsPiecesWindow pieces = WindowOnCanvas<HeroSkinsPiecesWindow>("HeroSkinsPiecesWindow", Roots, out _);
        NavegableButtonVisualElementController[] pieceButtons = Enum.GetNames(typeof(HeroSkinning.SkinType)).Select((t, i) => Button("SkinPiece" + t, pieces.gameObject, -500f + 200f * i, 200f, 100f)).ToArray();
        Set(pieces, "pieces", pieceButtons.Select(b => HeroParts.SpawnedElement(b.gameObject)).ToArray());
        Set(pieces, "visualElements", pieceButtons.Cast<VisualElementController>().ToArray());
        HeroParts.Window(pieces, pieceButtons);

        HeroSkinsSetsWindow sets = WindowOnCanvas<HeroSkinsSetsWindow>("HeroSkinsSetsWindow", Roots, out _);
        NavegableButtonVisualElementController[] setButtons = Enumerable.Range(0, FirstScene.SkinSets).Select(i => Button("SkinSet" + i, sets.gameObject, -200f + 200f * i, 200f, 100f)).ToArray();
        Set(sets, "pieces", setButtons.Select(b => HeroParts.SpawnedElement(b.gameObject)).ToArray());
        Set(sets, "visualElements", setButtons.Cast<VisualElementController>().ToArray());
        Set(sets, "piecesWindow", pieces);
        Set(sets, "parentBackButton", back);
        GameObject price = Child("Price", sets.gameObject);
        price.SetActive(false);
        Set(sets, "showPriceGameObject", price);
        Set(sets, "priceText", Label("PriceText", price));
        Set(sets, "heroTabWindow", tabWindow);
        BackOnPad(sets);
        HeroParts.Window(sets, setButtons);
        Set(pieces, "setsWindow", sets);

        // Poses: the window spawns a pose element a pose under its panel.
        HeroPosesWindow poses = WindowOnCanvas<HeroPosesWindow>("HeroPosesWindow", Roots, out _);
        Set(poses, "heroPoses", Resources.Load("HeroPoses", typeof(HeroPosesScriptable)));
        Set(poses, "elementSpawner", Component<ElementSpawner>(poses.gameObject));
        GameObject poseElement = EngineLoop.CreatePrefab("PoseElement");
        poseElement.AddComponent<RectTransform>();
        HeroParts.SpawnedElement(poseElement);
        Set(poses, "elementPrefab", poseElement);
        Set(poses, "parentPanel", (RectTransform)Child("Poses", poses.gameObject).transform);
        HeroParts.Window(poses);

        HeroRewardsWindow rewards = WindowOnCanvas<HeroRewardsWindow>("HeroRewardsWindow", Roots, out _);
        Set(rewards, "levelText", Label("LevelText", rewards.gameObject));
        Set(rewards, "levelBar", HeroParts.Image("LevelBar", rewards.gameObject));
        HeroParts.Window(rewards);

        Set(tabWindow, "windows", new WindowController[] { general, skills, talents, pieces, poses, rewards });
        // Leaving the skins tab also closes the sets window opened from it.
        HeroParts.HideWithTab(tabWindow, 3, sets);
    }

    static partial void LinkHeroWindows()
    {
    }

    static partial void BuildProfileWindows()
    {
        ProfileInfoScriptable profileInfo = (ProfileInfoScriptable)Resources.Load("ProfileInfo", typeof(ProfileInfoScriptable));
        HeroInfoScriptable heroInfo = (HeroInfoScriptable)Resources.Load("HeroInfo", typeof(HeroInfoScriptable));

        ProfileTabWindow tabWindow = WindowOnCanvas<ProfileTabWindow>("ProfileTabWindow", Roots, out _);
        string[] tabNames = { "Summary", "Avatar", "Frame", "Leagues", "Rewards" };
        TabVisualElementController[] tabs = tabNames.Select(t => HeroParts.Tab("ProfileTab" + t, tabWindow.gameObject)).ToArray();
        VisualElementController back = HeroParts.BackButton("ProfileBackButton", tabWindow.gameObject);
        HeroParts.Window(tabWindow, back);
        Set(tabWindow, "tabs", tabs);
        Set(tabWindow, "backButton", back);
        BackOnPad(tabWindow);

        ProfileSummaryWindow summary = WindowOnCanvas<ProfileSummaryWindow>("ProfileSummaryWindow", Roots, out _);
        foreach (string n in new[] { "1", "2" })
        {
            GameObject hero = Child("Hero" + n, summary.gameObject);
            Set(summary, "hero" + n + "GameObject", hero);
            Set(summary, "totalHero" + n, Label("Total", hero));
            Set(summary, "ratioHero" + n, Label("Ratio", hero));
            Set(summary, "nameHero" + n, Label("Name", hero));
            Set(summary, "heroImage" + n, HeroParts.Image("Image", hero));
        }
        Set(summary, "heroImages", heroInfo.HeroPortraits);
        foreach (string text in new[] { "totalText", "winText", "loseText", "abandonedText", "percentageText" })
            Set(summary, text, Label(char.ToUpper(text[0]) + text.Substring(1), summary.gameObject));
        Set(summary, "percentageImage", HeroParts.Image("PercentageImage", summary.gameObject));
        HeroParts.Window(summary);

        // Avatars and frames: a tile a sprite, made by the window under its grid.
        ProfileAvatarWindow avatars = WindowOnCanvas<ProfileAvatarWindow>("ProfileAvatarWindow", Roots, out _);
        HeroParts.Picker(avatars, "avatarElement", "AvatarElement", profileInfo, tabWindow);
        HeroParts.Window(avatars);
        ProfileFrameWindow frames = WindowOnCanvas<ProfileFrameWindow>("ProfileFrameWindow", Roots, out _);
        HeroParts.Picker(frames, "frameElement", "FrameElement", profileInfo, tabWindow);
        HeroParts.Window(frames);

        // Leagues: the figures of each mode, a shield a league, and the ranking rows around the player.
        ProfileLeaguesWindow leagues = WindowOnCanvas<ProfileLeaguesWindow>("ProfileLeaguesWindow", Roots, out _);
        foreach (string mode in new[] { "1vs1", "2vs2" })
        {
            GameObject info = Child("League" + mode, leagues.gameObject);
            foreach (string text in new[] { "actualELO", "bestELO", "win", "lose", "total", "leagueName" })
                Set(leagues, text + mode, Label(char.ToUpper(text[0]) + text.Substring(1), info));
            Set(leagues, "shields" + mode, Enum.GetNames(typeof(WoRTools.LeagueName)).Select(league =>
            {
                GameObject shield = Child("Shield" + league, info);
                shield.SetActive(false);
                shield.AddComponent<Animation>().AddClip(new AnimationClip { name = "Start", length = 1f }, "Start");
                return shield;
            }).ToArray());
            GameObject loading = Child("Loading", info);
            Set(leagues, "loadingYours" + mode, loading);
            GameObject rows = Child("Ranking", info);
            for (int i = 0; i < 12; i++)
            {
                GameObject row = Child("Row" + i, rows);
                Label("Position", row);
                Label("Name", row);
                Label("Rating", row);
                Child("Image", row).SetActive(false);
            }
            Set(leagues, "panelYours" + mode, rows.transform);
        }
        Set(leagues, "shieldSpeed", 1f);
        foreach (string league in new[] { "bronze", "silver", "gold", "platinum", "diamond", "demigod", "god" })
            Set(leagues, league + "ELOText", Label(char.ToUpper(league[0]) + league.Substring(1) + "ELO", leagues.gameObject));
        HeroParts.Window(leagues);

        ProfileRewardsWindow profileRewards = WindowOnCanvas<ProfileRewardsWindow>("ProfileRewardsWindow", Roots, out _);
        Set(profileRewards, "level", Label("Level", profileRewards.gameObject));
        Set(profileRewards, "levelBar", HeroParts.Image("LevelBar", profileRewards.gameObject));
        Set(profileRewards, "levels", Enumerable.Range(0, 8).Select(i => Label("LevelReward" + i, profileRewards.gameObject)).ToArray());
        Set(profileRewards, "coindRewards", Enumerable.Range(0, 8).Select(i => (100 * (i + 1)).ToString()).ToArray());
        HeroParts.Window(profileRewards);

        Set(tabWindow, "windows", new WindowController[] { summary, avatars, frames, leagues, profileRewards });
    }

    // The avatar, frame and leagues windows are filled once when the menu starts (the menu
    // manager's preload on start), before they are first shown.
    static partial void LinkProfileWindows()
    {
        PreloadOnStart(Find<ProfileAvatarWindow>(), Find<ProfileFrameWindow>(), Find<ProfileLeaguesWindow>());
    }

    // The terms the hero and profile windows show (made-up texts); skill and talent texts read the
    // hero's settings through their {asset.member} parameters.
    static void AddHeroTerms(LanguageSource source)
    {
        string[] skillCodes = { "Of1", "Of2", "Def1", "Def2" };
        string[] energies = { "energyBasicOffensiveSkill", "energyUltimateOffensiveSkill", "energyBasicDefensiveSkill", "energyUltimateDefensiveSkill" };
        string[] skillKinds = { "Offensive basic", "Offensive ultimate", "Defensive basic", "Defensive ultimate" };
        string[] talents = { "OffensiveBasic", "DefensiveBasic", "OffensiveUltimate", "DefensiveUltimate", "Special" };
        foreach (string hero in allHeroes)
        {
            string settings = "{Hero/" + hero + "Settings.initSettings.";
            Term(source, "HeroDescription/" + hero + "Description", hero + ", hero of the arena");
            Term(source, "HeroDescription/" + hero + "DescriptionPantheon", hero + "'s pantheon");
            Term(source, "HeroDescription/" + hero + "DescriptionLarge", "The story of " + hero + ".");
            for (int i = 0; i < skillCodes.Length; i++)
            {
                string key = "HeroSkills/" + hero + skillCodes[i];
                Term(source, key + "Title", hero + " " + skillKinds[i].ToLower() + " skill");
                Term(source, key + "Desc", skillKinds[i] + " skill of " + hero + ".");
                Term(source, key + "Column1", "Energy " + settings + energies[i] + "}");
                Term(source, key + "Column2", skillKinds[i]);
            }
            foreach (string talent in talents)
                for (int build = 1; build <= 2; build++)
                {
                    string key = "HeroTalents/" + hero + talent + "Build" + build;
                    Term(source, key, hero + " " + talent + " talent " + build);
                    Term(source, key + "Desc", "Talent " + build + " of " + hero + "'s " + talent + " skill; strength " + settings + "strength}.");
                }
            foreach (HeroSkinning.SkinType type in Enum.GetValues(typeof(HeroSkinning.SkinType)))
                Term(source, "HeroSkins/" + hero + type, hero + " " + type.ToString().ToLower());
            for (int set = 0; set < FirstScene.SkinSets; set++)
                Term(source, "HeroSkins/" + hero + "Set" + set, hero + " set " + set);
        }
        Term(source, "Chest/Buy", "Buy");
        Term(source, "Popups/BuyMessage", "Buy this item?");
        Term(source, "Popups/BuyError", "The purchase could not be made");
        Term(source, "UIButtons/GeneralAccept", "Accept");
        Term(source, "UIButtons/GeneralCancel", "Cancel");
        Term(source, "Profile/RewardsAllLevels", "Level");
        foreach (string league in Enum.GetNames(typeof(WoRTools.LeagueName)))
            Term(source, "Profile/League" + league, league + " league");
    }
}

/// <summary>The hero and profile windows' parts: the windows' elements, images, tabs and the tiles
/// of the avatar and frame pickers.</summary>
static class HeroParts
{
    public static void Window(WindowController window, params VisualElementController[] elements)
    {
        SceneFile.Window(window, (RectTransform)window.transform.parent, MenuScene.Camera, elements);
    }

    public static Image Image(string name, GameObject parent)
    {
        return Component<Image>(Child(name, parent));
    }

    // A back button: the mouse presses it, the pad goes back through the window's back input.
    public static VisualElementController BackButton(string name, GameObject parent)
    {
        return Element<VisualElementController>(Child(name, parent));
    }

    public static TabVisualElementController Tab(string name, GameObject parent)
    {
        return Element<TabVisualElementController>(Child(name, parent));
    }

    // A listed item: its image, name, lock and selection marks.
    public static MenuSpawnedElement SpawnedElement(GameObject go)
    {
        MenuSpawnedElement element = Component<MenuSpawnedElement>(go);
        Set(element, "elementImage", Image("Image", go));
        Set(element, "elementName", Label("Name", go));
        GameObject blocked = Child("Blocked", go);
        blocked.SetActive(false);
        Set(element, "blockedGameObject", blocked);
        GameObject selected = Child("Selected", go);
        selected.SetActive(false);
        Set(element, "selectedItem", selected);
        return element;
    }

    // A window the panel hides with its tab (PanelWindowController's additionalWindowsToHide).
    public static void HideWithTab(PanelWindowController panel, int tab, WindowController window)
    {
        System.Reflection.FieldInfo field = Field(panel, "additionalWindowsToHide");
        Type pairType = field.FieldType.GetElementType();
        object pair = Activator.CreateInstance(pairType);
        pairType.GetField("index").SetValue(pair, tab);
        pairType.GetField("window").SetValue(pair, window);
        Array pairs = Array.CreateInstance(pairType, 1);
        pairs.SetValue(pair, 0);
        field.SetValue(panel, pairs);
    }

    // The avatar or frame picker: the tile prefab (a button with its image, lock and selection
    // marks), the grid it is made under, the sprites, the scroll bar and the profile tab window.
    public static void Picker(GenericWindowController window, string elementField, string elementName, ProfileInfoScriptable profileInfo, ProfileTabWindow tabWindow)
    {
        const int perRow = 6;
        GameObject element = EngineLoop.CreatePrefab(elementName);
        element.AddComponent<RectTransform>().sizeDelta = new Vector2(100f, 100f);
        Pressed(Element<NavegableButtonVisualElementController>(element));
        ElementLoader loader = Component<ElementLoader>(element);
        Set(loader, "image", Image("Image", element));
        Set(loader, "lockGameObject", Child("Lock", element));
        Set(loader, "selectedGameObject", Child("Selected", element));
        Set(window, elementField, element);

        GameObject grid = Child("Grid", window.gameObject);
        Component<GridLayout>(grid).columns = perRow;
        Set(window, "elementsParent", grid.transform);
        Set(window, "profileAssetsContainer", profileInfo);
        Set(window, "scroll", Component<Scrollbar>(Child("Scrollbar", window.gameObject)));
        Set(window, "elementsPerRow", perRow);
        Set(window, "profileTabWindow", tabWindow);
    }
}

/// <summary>The engine's grid layout group: lays its children out in rows of cells, left to right
/// and top to bottom, as the children come and go.</summary>
sealed class GridLayout : MonoBehaviour
{
    public int columns = 1;
    public Vector2 cell = new Vector2(110f, 110f);

    void LateUpdate()
    {
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).localPosition = new Vector3(i % columns * cell.x, -(i / columns) * cell.y, 0f);
    }
}
