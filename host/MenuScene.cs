// The MainMenu scene as the engine would load it: its objects with the game's real components and
// the serialized fields the code looks up or binds. Art is a blank placeholder. The window groups
// are built in files of their own (MenuScene.<Part>.cs); the roots stay inactive until every
// group is built and linked, then wake in order, as the engine wakes a loaded scene.
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using static SceneFile;

static partial class MenuScene
{
    /// <summary>The scene's roots, in the order they wake.</summary>
    public static readonly List<GameObject> Roots = new List<GameObject>();
    /// <summary>
    /// Set by BuildCore, which BuildMainMenu runs before any group builder, so every later Window
    /// call gets this camera. It keeps pointing at the last build's camera until BuildMainMenu runs
    /// again.
    /// </summary>
    public static Camera Camera;

    /// <summary>
    /// Builds every window group first and links them only afterwards, because the links Find
    /// windows across groups. For example, LinkCore hands Home the ChestWindow and
    /// VoucherCodesWindow made by BuildSocialWindows. The roots wake only after both passes, so no
    /// component wakes with an unbound field.
    /// </summary>
    public static void BuildMainMenu()
    {
        // Forgets the roots of an earlier build, so Find and the waking loop below see only the
        // objects made in this call.
        Roots.Clear();
        BuildCore();
        BuildHeroWindows();
        BuildProfileWindows();
        BuildSocialWindows();
        BuildSettingsWindows();
        // The links must follow all the builds. LinkCore fills the fields that BuildCore left
        // null, and PreloadOnStart (reached from LinkSocialWindows) appends to the actionConfig
        // array that BuildCore set on the MenuUIManager.
        LinkCore();
        LinkHeroWindows();
        LinkProfileWindows();
        LinkSocialWindows();
        LinkSettingsWindows();
        // Roots wake in the order they were added to Roots. The camera is the first root BuildCore
        // adds after the clear, so it wakes first.
        foreach (GameObject root in Roots) root.SetActive(true);
    }

    /// <summary>The first component of that type under the scene's roots, active or not.</summary>
    public static T Find<T>() where T : Component
    {
        // Searches root by root in list order and returns the first hit. It also searches inactive
        // children, which matters because every root is still inactive while the scene is being
        // built and linked.
        foreach (GameObject root in Roots)
        {
            T found = root.GetComponentInChildren<T>(true);
            if (found != null) return found;
        }
        // Null when no root holds the type yet. Find<CommonElementsWindow>(), for instance, would
        // give null if it were called before BuildHeader.
        return null;
    }

    /// <summary>
    /// Builds in dependency order: camera and input roots, the popup, the header, Home, the play
    /// windows, hero selection, and last the MenuUIManager. The manager's fields Find the header,
    /// selection and Home windows, so those must already exist.
    /// </summary>
    static void BuildCore()
    {
        // The camera holds the SettingsApplicator that writes the stored (or default) volumes.
        GameObject cameraObject = Root("Main Camera", Roots);
        // Every Window call for the core windows and the later groups takes this camera.
        Camera = Component<Camera>(cameraObject);
        // The windows' canvases are seen through it as the screen: a canvas unit a pixel.
        Camera.orthographic = true;
        // An orthographic size is half the visible height, so 540 shows 1080 units top to bottom.
        // On a 1080-pixel-high screen that makes one canvas unit one pixel.
        Camera.orthographicSize = 540f;
        Component<SettingsApplicator>(cameraObject).general = true;
        Component<EventSystem>(Root("EventSystem", Roots));
        Component<Menu3DLoader>(Root("Menu3DLoader", Roots));
        // The found match's start of the hero selection runs on the scene's MatchNetwork.
        Component<PhotonView>(Root("MatchNetwork", Roots)).gameObject.AddComponent<MatchNetwork>();
        AddCoreTerms();

        // The alerts (a panel that fades in and out) and the accept/cancel popup.
        GameObject popupObject = Root("PopupManager", Roots, typeof(RectTransform));
        Component<Canvas>(popupObject);
        GameObject alert = Child("Alert", popupObject);
        // The alert starts fully transparent, so nothing shows until the PopupManager fades it in.
        Component<CanvasGroup>(alert).alpha = 0f;
        // The popup window gets a canvas root of its own, handed back through the out parameter
        // for the Window call.
        PopupDisplayWindow popup = WindowOnCanvas<PopupDisplayWindow>("PopUpDisplayWindow", Roots, out RectTransform popupCanvas);
        VisualElementController accept = Button("AcceptButton", popup.gameObject, -150f, -200f);
        VisualElementController cancel = Button("CancelButton", popup.gameObject, 150f, -200f);
        // Accept and cancel sit side by side at x -150 and 150, both at y -200.
        Window(popup, popupCanvas, Camera, accept, cancel);
        Set(popup, "acceptButton", accept);
        Set(popup, "acceptText", Label("Text", accept.gameObject));
        Set(popup, "cancelButton", cancel);
        Set(popup, "cancelText", Label("Text", cancel.gameObject));
        Set(popup, "textDisplay", Label("PopupText", popup.gameObject));
        // The PopupManager lives on the PopupManager root, but its displayWindow is the popup
        // window on its own separate canvas root.
        PopupManager popups = Component<PopupManager>(popupObject);
        Set(popups, "alertGo", alert);
        Set(popups, "textAlertText", Label("AlertText", alert));
        Set(popups, "displayWindow", popup);

        // The order of these calls is the order their roots join Roots, and so the order in which
        // they wake.
        BuildHeader();
        BuildHome();
        BuildPlayWindows();
        BuildCharacterSelection();

        // The menu's UI manager shows the header when it wakes and the home window on the first
        // frame; it wakes last, once every window is built and linked.
        GameObject managerObject = Root("MenuUIManager", Roots);
        MenuUIManager manager = Component<MenuUIManager>(managerObject);
        // GameNetworkManager.Instance must already exist when BuildMainMenu runs, since its
        // gameObject is read here.
        Set(manager, "networkManager", GameNetworkManager.Instance.gameObject);
        // These Finds succeed because BuildHeader and BuildCharacterSelection ran just above.
        Set(manager, "commonWindow", Find<CommonElementsWindow>());
        Set(manager, "characterSelectionWindow", Find<PlayCharacterSelectionWindow>());
        // No input actions and only the OnStart trigger, so this ShowWindow fires once, when the
        // manager starts, rather than on any button.
        ActionArray onStart = new ActionArray { inputAction = new InputAction.InputActionTypes[0], triggerAction = new[] { TriggerAction.TriggerActionTypes.OnStart } };
        // The array starts with this single entry. PreloadOnStart later rebuilds it with its own
        // entries appended after this one.
        Set(manager, "actionConfig", new[] { new UIManager.ActionConfig { action = new[] { UIManager.UIManagerAction.ShowWindow }, window = Find<HomeWindow>(), actionArray = onStart } });
    }

    // The header over the menus: user name, currencies, experience, avatar and frame, the social
    // button (Triangle / Y), the search panel with its cancel button (Square / X), the connection
    // panels and the match-found panel. It takes no arrows: the window under it does.
    static void BuildHeader()
    {
        // Like every core window, the header gets its own canvas root.
        CommonElementsWindow header = WindowOnCanvas<CommonElementsWindow>("CommonElementsWindow", Roots, out RectTransform canvas);
        GameObject go = header.gameObject;
        Set(header, "activeControllers", (WindowController.ControllerNumber)0);
        // The social button also answers the pad's Triangle, besides a click.
        VisualElementController social = Pressed(Element<VisualElementController>(Placed("OpenSocialButton", go, 800f, 480f)), InputAction.InputActionTypes.OnController1Triangle);
        GameObject search = Child("SearchGamePanel", go);
        VisualElementController cancel = Pressed(Element<VisualElementController>(Placed("CancelMatchmakingButton", search, 600f, 480f)), InputAction.InputActionTypes.OnController1Square);
        Window(header, canvas, Camera, social, cancel);
        // Left null here because the MenuUIManager is created later in BuildCore; LinkCore fills
        // it in.
        Set(header, "menuUIManager", null);
        Set(header, "persisentElements", new[] { Child("UserPanel", go), Child("Currencies", go), social.gameObject, search });
        Set(header, "searchGamePanelGameObject", search);
        Set(header, "cancelMatchmakingButtonGameObject", cancel.gameObject);
        Set(header, "connectionPanels", new[] { Child("Connected", go), Child("Connecting", go) });
        Set(header, "openFriendPanelButtonGo", social.gameObject);
        Set(header, "openSocialPanelBtn", social);
        Set(header, "cancelMatchmakingBtn", cancel);
        Set(header, "friendInvitationGameObject", Child("FriendInvitation", go));
        Set(header, "userNameText", Label("UserName", go));
        Set(header, "goldCounter", Label("Gold", go));
        Set(header, "diamondCounter", Label("Diamonds", go));
        Set(header, "experienceBar", Component<Image>(Child("ExperienceBar", go)));
        Set(header, "experiencePercentage", Label("ExperiencePercentage", go));
        Set(header, "levelText", Label("Level", go));
        Set(header, "avatar", Component<Image>(Child("Avatar", go)));
        Set(header, "frame", Component<Image>(Child("Frame", go)));
        Set(header, "profileData", Resources.Load("ProfileInfo", typeof(ProfileInfoScriptable)));
        Set(header, "versionText", Label("Version", go));
        // The version asset is loaded from the path that ScriptableVersionInfo itself declares.
        Set(header, "versionInfo", Resources.Load(ScriptableVersionInfo.path, typeof(ScriptableVersionInfo)));

        // The match-found panel: a slot a player with the in-room mark, avatar, frame, platform.
        MatchFoundPanel found = WindowOnCanvas<MatchFoundPanel>("MatchFoundPanel", Roots, out RectTransform foundCanvas);
        // The match-found panel has its own canvas root and is registered with no navigable
        // elements.
        Window(found, foundCanvas, Camera);
        GameObject[] slots = new GameObject[4];
        Image[] marks = new Image[4], frames = new Image[4], avatars = new Image[4], platforms = new Image[4];
        // Slot i is named Player(i+1). Its in-room mark, frame, avatar and platform images land at
        // index i of the four arrays, so the arrays stay aligned by player.
        for (int i = 0; i < 4; i++)
        {
            slots[i] = Child("Player" + (i + 1), found.gameObject);
            marks[i] = Component<Image>(Child("InRoom", slots[i]));
            frames[i] = Component<Image>(Child("Frame", slots[i]));
            avatars[i] = Component<Image>(Child("Avatar", slots[i]));
            platforms[i] = Component<Image>(Child("Platform", slots[i]));
        }
        Set(found, "_playerGO", slots);
        Set(found, "_playerInRoomCheckImg", marks);
        Set(found, "_playerFrames", frames);
        Set(found, "_playerAvatars", avatars);
        Set(found, "_playerPlatforms", platforms);
        Set(found, "_profileInfoContainer", Resources.Load("ProfileInfo", typeof(ProfileInfoScriptable)));
        Set(found, "platformInfo", Resources.Load("PlatformInfo", typeof(PlatformInfoScriptable)));
        // Bound only after the panel's arrays are filled.
        Set(header, "matchFoundPanel", found);
    }

    // Home: six buttons down the left (play, chests, heroes, voucher codes, profile, settings),
    // the three tutorial panels on the right, the exit button.
    static void BuildHome()
    {
        HomeWindow home = WindowOnCanvas<HomeWindow>("HomeWindow", Roots, out RectTransform canvas);
        GameObject go = home.gameObject;
        string[] names = { "PlayButton", "ChestsButton", "HeroesButton", "VoucherButton", "ProfileButton", "SettingsButton" };
        List<VisualElementController> elements = new List<VisualElementController>();
        VisualElementController[] buttons = new VisualElementController[names.Length];
        // Buttons go down the left at x -700, 120 apart: y = 300 - 120·i gives 300, 180, 60, -60,
        // -180 and -300 for play through settings.
        for (int i = 0; i < names.Length; i++)
            elements.Add(buttons[i] = Button(names[i], go, -700f, 300f - 120f * i));
        VisualElementController[] tutorials = new VisualElementController[3];
        // The tutorial panels sit at x 500 and y 300, 100 and -100, that is 200 apart.
        for (int i = 0; i < 3; i++)
            elements.Add(tutorials[i] = Button("Tutorial" + (i + 1), go, 500f, 300f - 200f * i));
        VisualElementController exit = Button("ExitButton", go, -700f, -450f);
        elements.Add(exit);
        // Elements reach Window in this order: the six buttons, the three tutorials, then exit.
        Window(home, canvas, Camera, elements.ToArray());
        // Empty arrays are bound instead of leaving these fields null.
        Set(home, "newsPanels", new VisualElementController[0]);
        Set(home, "tutorialsPanels", tutorials);
        Set(home, "socialNetworks", new VisualElementController[0]);
        // Index i of buttons matches index i of the windows array LinkCore binds: play panel,
        // chests, heroes, voucher, profile, settings. Reordering one without the other sends a
        // button to the wrong window.
        Set(home, "buttons", buttons);
        Set(home, "exitButton", exit);
        GameObject chests = Child("ChestNumbers", go);
        Set(home, "chestNumbersElement", chests);
        Set(home, "chestNumbers", Label("Count", chests));
        GameObject overlay = Child("Tutorials", go);
        Set(home, "tutorialCommon", overlay);
        Set(home, "tutorial1", Child("Tutorial1Guide", overlay));
        Set(home, "tutorial2", Child("Tutorial2Guide", overlay));
        Set(home, "tutorial3", Child("Tutorial3Guide", overlay));
    }

    // The play panel: tabs for local, online public and friendly play (bumpers or a click), each a
    // window of its own.
    static void BuildPlayWindows()
    {
        PanelWindowController panel = WindowOnCanvas<PanelWindowController>("PlayPanel", Roots, out RectTransform canvas);
        string[] tabNames = { "LocalTab", "OnlineTab", "FriendlyTab" };
        VisualElementController[] tabs = new VisualElementController[3];
        // The three tabs run across the top at y 400, with x at -300, 0 and 300.
        for (int i = 0; i < 3; i++) tabs[i] = Element<TabVisualElementController>(Placed(tabNames[i], panel.gameObject, -300f + 300f * i, 400f));
        VisualElementController back = Element<VisualElementController>(Placed("PlayBackButton", panel.gameObject, -800f, -450f));
        // Only the back button is registered with the panel's Window. The tabs reach the panel
        // through the tabs field bound at the end.
        Window(panel, canvas, Camera, back);
        // Lets the pad's back action close the play panel as well as the clicked back button.
        BackOnPad(panel);

        PlayLocalModesWindow local = WindowOnCanvas<PlayLocalModesWindow>("PlayLocalModesWindow", Roots, out RectTransform localCanvas);
        VisualElementController[] localModes = CoreModeButtons("Local", local.gameObject);
        Window(local, localCanvas, Camera, localModes);
        Set(local, "modeButtons", localModes);
        // Stays null until LinkCore points it at the hero selection window.
        Set(local, "characterSelectionWindow", null);

        PlayOnlinePublicModesWindow online = WindowOnCanvas<PlayOnlinePublicModesWindow>("PlayOnlinePublicModesWindow", Roots, out RectTransform publicCanvas);
        NavegableCheckBox[] boxes = new NavegableCheckBox[2];
        for (int i = 0; i < 2; i++)
        {
            // Index 0 is the 1v1 box at x -200 and index 1 the 2v2 box at x 200, both at y 100.
            boxes[i] = Pressed(Element<NavegableCheckBox>(Placed(i == 0 ? "OneVsOneCheckBox" : "TwoVsTwoCheckBox", online.gameObject, -200f + 400f * i, 100f)));
            GameObject mark = Child("Mark", boxes[i].gameObject);
            // The tick mark starts hidden, so both boxes begin unchecked.
            mark.SetActive(false);
            Set(boxes[i], "checkboxMark", mark);
        }
        VisualElementController searchButton = Button("SearchButton", online.gameObject, 0f, -200f);
        Window(online, publicCanvas, Camera, boxes[0], boxes[1], searchButton);
        Set(online, "modeCheckBoxes", boxes);
        Set(online, "searchButton", searchButton);

        PlayFriendlyModesWindow friendly = WindowOnCanvas<PlayFriendlyModesWindow>("PlayFriendlyModesWindow", Roots, out RectTransform friendlyCanvas);
        VisualElementController[] friendlyModes = CoreModeButtons("Friendly", friendly.gameObject);
        Window(friendly, friendlyCanvas, Camera, friendlyModes);
        Set(friendly, "modeButtons", friendlyModes);

        // Tabs and windows pair by index: LocalTab with local, OnlineTab with online, FriendlyTab
        // with friendly.
        Set(panel, "tabs", tabs);
        Set(panel, "windows", new WindowController[] { local, online, friendly });
    }

    // Divine 1v1, Divine 2v2, Volcano 1v1, Volcano 2v2 in a square.
    static VisualElementController[] CoreModeButtons(string prefix, GameObject parent)
    {
        // i < 2 picks the left column and even i the upper row. So Divine1vs1 goes to (-200, 100),
        // Divine2vs2 to (-200, -100), Volcano1vs1 to (200, 100) and Volcano2vs2 to (200, -100).
        string[] names = { "Divine1vs1", "Divine2vs2", "Volcano1vs1", "Volcano2vs2" };
        VisualElementController[] buttons = new VisualElementController[4];
        for (int i = 0; i < 4; i++)
            buttons[i] = Button(prefix + names[i], parent, i < 2 ? -200f : 200f, i % 2 == 0 ? 100f : -100f);
        return buttons;
    }

    // Hero selection: the hero grid (named by hero, the mouse highlights by name), four player
    // slots with their names, hero names, ready marks, join and add-computer buttons, a panel of
    // four computer difficulties a slot, the timer; the picks, the network side, and the back button.
    static void BuildCharacterSelection()
    {
        PlayCharacterSelectionWindow window = WindowOnCanvas<PlayCharacterSelectionWindow>("PlayCharacterSelectionWindow", Roots, out RectTransform canvas);
        GameObject go = window.gameObject;
        // The selection manager, its network component and a PhotonView share the window's object.
        CharacterSelectionManager manager = Component<CharacterSelectionManager>(go);
        Component<CharacterSelectionNetwork>(go);
        Component<PhotonView>(go);

        GameObject grid = Child("CharacterList", go);
        VisualElementController[] heroButtons = new VisualElementController[8];
        Transform[] heroTransforms = new Transform[8];
        // The eight hero buttons run along y -400 at x = -700 + 200·i, from -700 up to 700. Each
        // is named by HeroNames for index i.
        for (int i = 0; i < 8; i++)
        {
            heroButtons[i] = Element<VisualElementController>(Placed(HeroNames.GetHeroNameWithRandomAtEnd(i), grid, -700f + 200f * i, -400f));
            heroTransforms[i] = heroButtons[i].transform;
        }

        // Every array here is indexed by player slot 0 to 3, so entry i of each belongs to
        // Player(i+1).
        GameObject[] marks = new GameObject[4], ready = new GameObject[4], joins = new GameObject[4], addIA = new GameObject[4];
        Image[] markBg = new Image[4], markBgTop = new Image[4], arrowBg = new Image[4];
        RectTransform[] topInfo = new RectTransform[4], slots = new RectTransform[4], selectors = new RectTransform[4];
        TextMeshProUGUI[] userNames = new TextMeshProUGUI[4], heroNames = new TextMeshProUGUI[4];
        // Difficulties holds four levels for each of four slots, at index slot·4 + level. Player3
        // Hard, for example, is 2·4 + 2 = 10.
        VisualElementController[] joinButtons = new VisualElementController[4], addIAButtons = new VisualElementController[4], difficulties = new VisualElementController[16];
        GenericWindowController[] iaPanels = new GenericWindowController[4];
        string[] levels = { "Easy", "Medium", "Hard", "Infernal" };
        // The selection's elements start with the hero buttons; each slot then adds its join and
        // add-computer buttons, and back comes last.
        List<VisualElementController> elements = new List<VisualElementController>(heroButtons);
        for (int i = 0; i < 4; i++)
        {
            string player = "Player" + (i + 1);
            marks[i] = Child(player + "Mark", grid);
            markBg[i] = Component<Image>(marks[i]);
            GameObject top = Child(player + "TopInfo", go);
            topInfo[i] = (RectTransform)top.transform;
            markBgTop[i] = Component<Image>(top);
            userNames[i] = Label("UserName", top);
            heroNames[i] = Label("HeroName", top);
            ready[i] = Child("Ready", top);
            GameObject slot = Child(player + "Slot", go);
            slots[i] = (RectTransform)slot.transform;
            joinButtons[i] = Element<VisualElementController>(Placed(player + "Join", slot, 0f, 0f));
            joins[i] = joinButtons[i].gameObject;
            arrowBg[i] = Component<Image>(Child("Arrow", joins[i]));
            // Adding a computer player also answers the pad's Square.
            addIAButtons[i] = Pressed(Element<VisualElementController>(Placed(player + "AddIA", slot, 0f, -100f)), InputAction.InputActionTypes.OnController1Square);
            addIA[i] = addIAButtons[i].gameObject;
            elements.Add(joinButtons[i]);
            elements.Add(addIAButtons[i]);

            // The difficulty panel shows inside the slot's selector, on the selection's canvas.
            GameObject selector = Child(player + "IASelector", go);
            selectors[i] = (RectTransform)selector.transform;
            // Each difficulty panel is a hidden window parented to its slot's selector.
            iaPanels[i] = HiddenWindow<GenericWindowController>(player + "IAPanel", selector);
            GameObject panelObject = iaPanels[i].gameObject;
            VisualElementController[] buttons = new VisualElementController[4];
            for (int d = 0; d < 4; d++)
                difficulties[i * 4 + d] = buttons[d] = Button(player + levels[d], panelObject, 0f, 150f - 100f * d);
            // Each difficulty panel is registered as its own window with its four buttons. Those
            // buttons are not added to the selection window's elements.
            Window(iaPanels[i], canvas, Camera, buttons);
        }
        VisualElementController back = Element<VisualElementController>(Placed("CharacterSelectionBackButton", go, -800f, 450f));
        elements.Add(back);
        Window(window, canvas, Camera, elements.ToArray());
        Set(window, "heroButtons", heroButtons);
        Set(window, "joinElementsBtns", joinButtons);
        Set(window, "addIAButtons", addIAButtons);
        Set(window, "difficultyIAButtons", difficulties);
        Set(window, "backButtonRef", back);

        // Six top-row positions, all at y 300.
        Vector3[] layout = { new Vector3(-400f, 300f), new Vector3(400f, 300f), new Vector3(-600f, 300f), new Vector3(-200f, 300f), new Vector3(200f, 300f), new Vector3(600f, 300f) };
        Set(manager, "topInfoPositions", layout);
        // The middle positions keep each x and drop y to 0; (-400, 300), for example, becomes
        // (-400, 0).
        Set(manager, "middleInfoPositions", Array.ConvertAll(layout, p => new Vector3(p.x, 0f)));
        Set(manager, "_playerTopInfoTransforms", topInfo);
        Set(manager, "_playerUserNames", userNames);
        Set(manager, "_selectedHeroNameText", heroNames);
        Set(manager, "_heroesTransforms", heroTransforms);
        Set(manager, "_heroNameLayout", (RectTransform)Child("HeroNameLayout", go).transform);
        Set(manager, "_readyArray", ready);
        Set(manager, "playerMarkBgTop", markBgTop);
        Set(manager, "_slotSelectionArray", slots);
        Set(manager, "_arenaSelectedName", Label("ArenaName", go));
        Set(manager, "_joinElements", joins);
        Set(manager, "_addIAElements", addIA);
        Set(manager, "_IADropdownSelector", selectors);
        Set(manager, "IAPanelsWindows", iaPanels);
        Set(manager, "_timerText", Label("Timer", go));
        Set(manager, "infiniteImage", Child("Infinite", go));
        Set(manager, "playerJoinArrowBg", arrowBg);
        Set(manager, "_characterListParent", grid.transform);
        Set(manager, "_playerMark", marks);
        Set(manager, "playerMarkBg", markBg);
    }

    /// <summary>
    /// Fills in the references BuildCore left null. It only works once every group is built, since
    /// it Finds windows from the social, hero, profile and settings groups.
    /// </summary>
    static void LinkCore()
    {
        MenuUIManager manager = Find<MenuUIManager>();
        Set(Find<CommonElementsWindow>(), "menuUIManager", manager);
        Set(Find<PlayCharacterSelectionWindow>(), "menuUIManager", manager);
        Set(Find<PlayLocalModesWindow>(), "characterSelectionWindow", Find<PlayCharacterSelectionWindow>());
        // The header's social button opens the panel made by BuildSocialWindows. Home's window
        // list below follows the same order as its buttons.
        Set(Find<CommonElementsWindow>(), "socialPanelWindow", Find<SocialPanelWindowController>());

        // Home's buttons open the other groups' windows.
        Set(Find<HomeWindow>(), "windows", new WindowController[] { Find<PanelWindowController>(), Find<ChestWindow>(), Find<HeroPanelWindowController>(), Find<VoucherCodesWindow>(), Find<ProfileTabWindow>(), Find<SettingsPanelWindow>() });
    }

    /// <summary>Menu3D, loaded over the MainMenu: the 3D heroes of the hero window and of hero
    /// selection (spawned from the hero models by the manager), the chests, the three cameras.</summary>
    public static void BuildMenu3D()
    {
        // The roots go into a local list, not Roots, so Find and BuildMainMenu's waking loop never
        // see this scene.
        List<GameObject> roots = new List<GameObject>();
        GameObject go = Root("Menu3DManager", roots);
        Component<PathologicalGames.SpawnPool>(go);
        Component<Menu3DCharacterSelection>(go);
        Set(Component<Menu3DHeroWindow>(go), "baseDecoration", Child("BaseDecoration", go).transform);
        Component<Menu3DCamera>(go);
        Menu3DManager manager = Component<Menu3DManager>(go);
        // Index 0 is the main 3D camera, 1 the selection camera and 2 the chest camera. Only the
        // main camera starts active.
        GameObject[] cameras = { Child("MainCamera3D", go), Child("CharacterSelectionCamera", go), Child("ChestCamera", go) };
        foreach (GameObject camera in cameras) Component<Camera>(camera);
        cameras[1].SetActive(false);
        cameras[2].SetActive(false);
        Set(manager, "menu3DCameras", cameras);
        Set(manager, "heroWindowSpawnTransform", Child("HeroWindowSpawn", go).transform);
        // The six selection spawns are numbered from 0, unlike the Player1 to Player4 objects.
        // Each spawn carries its own transition particles and a hidden pick effect.
        Transform[] spawns = new Transform[6];
        ParticleSystem[] transitions = new ParticleSystem[6];
        GameObject[] picks = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            spawns[i] = Child("CharacterSelectionSpawn" + i, go).transform;
            transitions[i] = Component<ParticleSystem>(Child("TransitionParticles", spawns[i].gameObject));
            picks[i] = Child("PickParticles", spawns[i].gameObject);
            picks[i].SetActive(false);
        }
        Set(manager, "characterSelectionSpawnTransforms", spawns);
        Set(manager, "characterSelectionScreenTransitionParticles", transitions);
        Set(manager, "characterSelectionPickParticleGOs", picks);
        Set(manager, "heroScreenTransitionParticles", Component<ParticleSystem>(Child("HeroTransitionParticles", go)));
        Set(manager, "lateralBlackSmoke", Child("LateralBlackSmoke", go));
        // One menu model for each hero index 0 to 7, built from the same HeroNames call that names
        // the hero grid's buttons.
        Set(manager, "characterPrefabs", Enumerable.Range(0, 8).Select(i => MenuHeroModel(HeroNames.GetHeroNameWithRandomAtEnd(i))).ToArray());
        // The chest camera is the one each chest gets as its cameraShake.
        AddMenu3DChests(go, cameras[2].GetComponent<Camera>());
        // The roots wake only after the chests are added, so each component wakes with its fields
        // bound.
        foreach (GameObject root in roots) root.SetActive(true);
    }

    // A hero's menu model: its skin (pieces and sets: AddHeroSkin) and the dissolve and pick effects.
    static GameObject MenuHeroModel(string hero)
    {
        // The model is a prefab, so it sits in no scene root, and the manager spawns its copies.
        GameObject model = EngineLoop.CreatePrefab(hero + "Menu");
        HeroSkinning skin = model.AddComponent<HeroSkinning>();
        HeroNames.Names name;
        // When the name does not parse to a HeroNames.Names value, the skin's hero field is left
        // unset.
        if (Enum.TryParse(hero, out name)) Set(skin, "hero", name);
        // Both effect components use a field named CharacterMenuTransition, but they get separate
        // materials, told apart by their names.
        Set(model.AddComponent<CharacterTransitionEffectController>(), "CharacterMenuTransition", new Material(Shader.Find("Blank")) { name = "CharacterMenuTransition" });
        Set(model.AddComponent<CharacterPickedEffectController>(), "CharacterMenuTransition", new Material(Shader.Find("Blank")) { name = "CharacterMenuPick" });
        AddHeroSkin(model, hero);
        return model;
    }

    /// <summary>TransitionScene: its screen loads the scene named in PlayerPrefs.</summary>
    public static void BuildTransitionScene()
    {
        // Like Menu3D, this scene keeps a local root list and wakes it at the end.
        List<GameObject> roots = new List<GameObject>();
        Component<Camera>(Root("Main Camera", roots));
        Component<TransitionScreen>(Root("TransitionScreen", roots));
        foreach (GameObject root in roots) root.SetActive(true);
    }

    // The windows the menu's UI manager fills once when it starts, before they are first shown.
    static void PreloadOnStart(params WindowController[] windows)
    {
        // Must run after BuildCore, because it reads the MenuUIManager's existing actionConfig and
        // copies it. Entries already there keep their order, and the new ones go after them.
        MenuUIManager manager = Find<MenuUIManager>();
        List<UIManager.ActionConfig> configs = new List<UIManager.ActionConfig>((UIManager.ActionConfig[])Field(manager, "actionConfig").GetValue(manager));
        foreach (WindowController window in windows)
        {
            // Each window gets its own OnStart trigger, and with it its own config entry.
            ActionArray onStart = new ActionArray { inputAction = new InputAction.InputActionTypes[0], triggerAction = new[] { TriggerAction.TriggerActionTypes.OnStart } };
            configs.Add(new UIManager.ActionConfig { action = new[] { UIManager.UIManagerAction.PreloadInfoOnWindow }, window = window, actionArray = onStart });
        }
        // The field gets a new, longer array. If LinkSocialWindows is the first caller, its two
        // windows take the array from one entry (Home's ShowWindow) to three.
        Set(manager, "actionConfig", configs.ToArray());
    }

    // The terms the core windows show.
    static void AddCoreTerms()
    {
        // Terms go on the first LanguageSource found in the loaded scenes.
        LanguageSource source = UnityEngine.Object.FindObjectOfType<LanguageSource>();
        string[,] terms =
        {
            { "Popups/StartingMatchmaking", "Searching for a match..." }, { "Popups/GameFound", "Match found!" },
            { "Popups/LeaveCharacterSelection", "Leave?" }, { "Popups/CharacterAlreadySelected", "[name] is already taken" },
            { "Popups/DefaultAccount", "Playing with a local account" }, { "Popups/TryReconect", "Not connected. Try again?" },
            { "Popups/GameLeft", "[name] left the game" }, { "Popups/LeftGameLoading", "A player left while loading" },
            { "Popups/YouHaveDisconnected", "You have disconnected" },
            { "Play/Divine", "Divine" }, { "Play/Volcano", "Volcano" }, { "Play/IA", "Computer" }, { "Play/SelectionEnded", "Selection ended" },
            { "Play/Player1", "Player 1" }, { "Play/Player2", "Player 2" }, { "Play/Player3", "Player 3" }, { "Play/Player4", "Player 4" },
            { "UIButtons/GeneralAccept", "Accept" }, { "UIButtons/GeneralCancel", "Cancel" },
        };
        // GetLength(0) counts the table's 19 rows. Column 0 of each row is the term's key and
        // column 1 its text.
        for (int i = 0; i < terms.GetLength(0); i++)
            Term(source, terms[i, 0], terms[i, 1]);
    }

    // The window groups: the hero and profile windows; the social, chest and voucher windows; the
    // settings windows.
    static partial void BuildHeroWindows();
    /// <summary>
    /// A partial void that no part of the class implements is removed by the compiler, together
    /// with every call to it.
    /// </summary>
    static partial void BuildProfileWindows();
    static partial void BuildSocialWindows();
    static partial void BuildSettingsWindows();
    static partial void LinkHeroWindows();
    static partial void LinkProfileWindows();
    static partial void LinkSocialWindows();
    static partial void LinkSettingsWindows();
}
