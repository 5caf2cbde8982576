// The first scene (InitReduced) as the engine would load it: its objects with the game's real
// components, their serialized fields set as the scene file holds them, and the assets the game
// loads through Resources. Nothing here plays the game; the components do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using I2.Loc;
using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

using static SceneFile;

static partial class FirstScene
{
    // What the host watches and drives once the scene is built.
    public static StartGame StartGame;
    public static UsernamePanelWindow UsernamePanel;
    public static ServerPanelWindow ServersWindow;

    /// <summary>The settings assets of the Resources folders, with their plainest working values.</summary>
    public static void AddResources()
    {
        GameSettings gameSettings = Asset<GameSettings>();
        gameSettings.GameNetworkSettings.clientDisconnectTimeoutMS = 10000;
        SetMenuSettings(gameSettings);
        SetPlaySettings(gameSettings);
        AddMenuAssets();
        EngineLoop.AddResource(GameSettings.gameSettingsFile, gameSettings);

        ScriptableVersionInfo versionInfo = Asset<ScriptableVersionInfo>();
        versionInfo.versionMajor = 1;
        versionInfo.versionMinor = 0;
        EngineLoop.AddResource(ScriptableVersionInfo.path, versionInfo);
    }

    // The values the menu jobs read (matchmaking, sync clock, ...) and those play reads (hero, ball,
    // match, rounds, end of game, score, computer), in files of their own.
    static partial void SetMenuSettings(GameSettings gameSettings);
    static partial void SetPlaySettings(GameSettings gameSettings);
    // The data assets the menu windows read (catalogs, profile, skill, talent, hero and pose data).
    static partial void AddMenuAssets();

    /// <summary>InitReduced. Roots are built inactive and woken in order once their fields are set,
    /// as the engine wakes a scene after reading it.</summary>
    public static void BuildInitReduced()
    {
        List<GameObject> roots = new List<GameObject>();

        // The term table (the game's I2 languages asset); it lasts for the run, as an asset does.
        GameObject languages = Root("I2Languages", roots);
        UnityEngine.Object.DontDestroyOnLoad(languages);
        LanguageSource source = languages.AddComponent<LanguageSource>();
        source.AddLanguage("English");
        Term(source, "Important/Servers", "{\"Local 1\": \"127.0.0.1\", \"Local 2\": \"127.0.0.1\"}");
        Term(source, "Init/Syncing", "Syncing...");
        Term(source, "Init/Logging", "Logging in...");
        Term(source, "Init/UserInvalidParams", "Write a name");
        Term(source, "Init/UserNotAvailable", "That name is taken");
        Term(source, "UIButtons/Loading", "Loading...");
        Term(source, "UIButtons/LoadingResources", "Loading resources...");

        Component<SoundManager>(Root("SoundManager", roots));
        Component<GameNetworkManager>(Root("GameNetworkManager", roots));
        Component<EventSystem>(Root("EventSystem", roots));
        Camera camera = Component<Camera>(Root("Main Camera", roots));

        GameObject canvasObject = Root("Canvas", roots, typeof(RectTransform));
        Component<Canvas>(canvasObject);
        RectTransform canvas = (RectTransform)canvasObject.transform;
        canvas.sizeDelta = new Vector2(1920f, 1080f);

        // The name panel: the input, the create button and the error box. Each window sits on a
        // canvas of its own that stays off until the window is shown.
        RectTransform panelCanvas = WindowCanvas("UsernameCanvas", roots);
        GameObject panelObject = Child("UsernamePanel", panelCanvas.gameObject);
        UsernamePanel = Component<UsernamePanelWindow>(panelObject);
        GameObject inputObject = Child("Input", panelObject);
        NavegableInput input = Element<NavegableInput>(inputObject);
        GameObject equipped = Child("Equipped", inputObject);
        equipped.SetActive(false);
        Set(Component<GenericVisualElementView>(inputObject), "equippedGameObject", equipped);
        TMP_InputField field = Component<TMP_InputField>(inputObject);
        field.textComponent = Component<TextMeshProUGUI>(Child("Text", inputObject));
        Set(input, "input", field);
        NavegableButtonVisualElementController createButton = Element<NavegableButtonVisualElementController>(Child("CreateButton", panelObject));
        GameObject errorBox = Child("ErrorBox", panelObject);
        errorBox.SetActive(false);
        TextMeshProUGUI txtError = Component<TextMeshProUGUI>(Child("TxtError", errorBox));
        Window(UsernamePanel, panelCanvas, camera, input, createButton);
        Set(UsernamePanel, "createButton", createButton);
        Set(UsernamePanel, "input", input);
        Set(UsernamePanel, "errorBox", errorBox);
        Set(UsernamePanel, "txtError", txtError);

        // The server window: a content panel the server buttons are made in, from the prefab.
        RectTransform serversCanvas = WindowCanvas("ServersCanvas", roots);
        GameObject serversObject = Child("ServersWindow", serversCanvas.gameObject);
        ServersWindow = Component<ServerPanelWindow>(serversObject);
        GameObject content = Child("Content", serversObject);
        GameObject serverButton = EngineLoop.CreatePrefab("ServerButton");
        serverButton.AddComponent<RectTransform>();
        Element<NavegableButtonVisualElementController>(serverButton);
        GameObject label = Child("Label", serverButton);
        Component<TextMeshProUGUI>(label);
        Component<Localize>(label);
        Window(ServersWindow, serversCanvas, camera);
        Set(ServersWindow, "serversContentPanel", content);
        Set(ServersWindow, "serverButton", serverButton);

        GameObject startObject = Root("StartGame", roots);
        StartGame = Component<StartGame>(startObject);
        TextMeshProUGUI messages = Component<TextMeshProUGUI>(Child("Messages", canvasObject));
        Set(StartGame, "messages", messages);
        Set(StartGame, "usernamePanel", UsernamePanel);
        Set(StartGame, "serversWindow", ServersWindow);
        Set(StartGame, "serverSettings", Asset<ServerSettings>());

        foreach (GameObject root in roots) root.SetActive(true);
    }
}
