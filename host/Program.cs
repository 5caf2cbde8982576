// The start: does the engine's part for the game. It registers the assets, the backend's title data
// and the scenes, loads the first scene (InitReduced) and runs frames on the engine stand-in's
// loop. What the person gives (a name, a server) comes from --name / --server or, when a window
// asks and no argument is left, from a line of standard input. It prints the game's log and a
// "[host]" line for each step it sees. Once the MainMenu scene is loaded with the flow in MainMenu
// it takes the player's input from standard input (Input.cs) and stops at its end or when the game
// quits; it stops with 1 when the main menu isn't reached within a bounded time of game time.
using System;
using System.Collections.Generic;
using PixelCustomMenuSystem;
using PlayFab;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

static partial class Program
{
    const float FrameTime = 0.02f;

    static string nameArg;
    static string serverArg;
    static float maxSeconds = 60f;
    static int seed = 2;
    static bool stdinClosed;
    static bool nameTyped;
    static bool errorShown;

    static int Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--name") nameArg = args[++i];
            else if (args[i] == "--server") serverArg = args[++i];
            else if (args[i] == "--seconds") maxSeconds = float.Parse(args[++i]);
            else if (args[i] == "--seed") seed = int.Parse(args[++i]);
        }
        // The engine's random numbers start from a fixed seed (--seed), so a run starts its match the
        // same way each time (the game's own clock-seeded rolls still vary).
        UnityEngine.Random.InitState(seed);

        RegisterTitleData();
        FirstScene.AddResources();
        StartMetricsService();
        AddHeroResources();
        EngineLoop.AddScene("InitReduced", FirstScene.BuildInitReduced);
        EngineLoop.AddScene("MainMenu", MenuScene.BuildMainMenu);
        EngineLoop.AddScene("Menu3D", MenuScene.BuildMenu3D);
        EngineLoop.AddScene("TransitionScene", MenuScene.BuildTransitionScene);
        AddArenaScenes();

        string loaded = null;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (mode == LoadSceneMode.Single) loaded = scene.name;
            Say("scene loaded: " + scene.name);
        };
        SceneManager.LoadScene("InitReduced");

        bool panelShown = false, serversShown = false, askName = false, askServer = false;
        string message = null;
        FlowManager.FlowState? state = null;

        while (Time.realtimeSinceStartup < maxSeconds)
        {
            EngineLoop.Step(FrameTime);

            FlowManager flow = GameNetworkManager.Instance != null ? GameNetworkManager.Instance.FlowManager : null;
            if (flow != null && flow.currentFlowState != state)
            {
                state = flow.currentFlowState;
                Say("flow state: " + state);
            }
            if (loaded == "MainMenu" && state == FlowManager.FlowState.MainMenu)
            {
                ServerSettings server = Field<ServerSettings>(FirstScene.StartGame, "serverSettings");
                Say("main menu reached after " + Time.realtimeSinceStartup.ToString("0.00") + " s of game time; user " + SaveDataManager.Data.UserName
                    + ", server " + server.ServerAddress + ":" + server.ServerPort + ", Photon " + PhotonNetwork.connectionState);
                return RunInput();
            }
            if (loaded != "InitReduced") continue;

            TextMeshProUGUI messages = Field<TextMeshProUGUI>(FirstScene.StartGame, "messages");
            string shownMessage = messages.gameObject.activeSelf ? messages.text : null;
            if (shownMessage != message)
            {
                message = shownMessage;
                if (message != null) Say("message shown: " + message);
            }

            if (Shown(FirstScene.UsernamePanel) != panelShown)
            {
                panelShown = !panelShown;
                Say((panelShown ? "window shown: " : "window hidden: ") + "UsernamePanel");
                askName = panelShown;
            }
            GameObject errorBox = Field<GameObject>(FirstScene.UsernamePanel, "errorBox");
            if (errorBox.activeInHierarchy != errorShown)
            {
                errorShown = !errorShown;
                if (errorShown)
                {
                    Say("error shown in UsernamePanel: " + Field<TextMeshProUGUI>(FirstScene.UsernamePanel, "txtError").text);
                    askName = true;
                }
            }
            if (Shown(FirstScene.ServersWindow) != serversShown)
            {
                serversShown = !serversShown;
                Say((serversShown ? "window shown: " : "window hidden: ") + "ServersWindow");
                askServer = serversShown;
                if (serversShown)
                {
                    List<VisualElementController> buttons = ServerButtons();
                    for (int i = 0; i < buttons.Count; i++)
                        Say("server " + (i + 1) + ": " + buttons[i].GetComponentInChildren<TextMeshProUGUI>().text);
                }
            }

            // The person answers what is on screen; the game sees it from the next frame on.
            if (askName && panelShown)
            {
                askName = false;
                TypeName();
            }
            else if (askServer && serversShown)
                askServer = !PickServer();
        }

        Say("stopped after " + maxSeconds + " s of game time; flow state " + state + ", scene " + loaded);
        return 1;
    }

    // Parts of the start kept in files of their own (Program.<Part>.cs).
    internal static partial void RegisterTitleData();
    static partial void StartMetricsService();
    internal static partial void AddHeroResources();
    internal static partial void AddArenaScenes();

    // The name goes into the panel's input field and the create button is pressed.
    static void TypeName()
    {
        string name = nameArg;
        nameArg = null;
        if (name == null) name = Ask("name");
        if (name == null)
        {
            // Standard input is closed: an empty name, once; after that nobody types.
            if (nameTyped) { Say("no more input: the panel waits"); return; }
            name = "";
        }
        nameTyped = true;

        NavegableInput input = Field<NavegableInput>(FirstScene.UsernamePanel, "input");
        Field<TMP_InputField>(input, "input").text = name;
        Say("typed name \"" + name + "\" and pressed the create button");
        errorShown = false;   // the press hides the error box; a refusal shows it again
        Field<VisualElementController>(FirstScene.UsernamePanel, "createButton").onPressEvent.Invoke();
    }

    // The server buttons are the content panel's children, in the order the window made them.
    static List<VisualElementController> ServerButtons()
    {
        List<VisualElementController> buttons = new List<VisualElementController>();
        foreach (Transform child in Field<GameObject>(FirstScene.ServersWindow, "serversContentPanel").transform)
            buttons.Add(child.GetComponent<VisualElementController>());
        return buttons;
    }

    // Answers whether the asking is over (false: the answer named no server, ask again).
    static bool PickServer()
    {
        List<VisualElementController> buttons = ServerButtons();

        string answer = serverArg;
        serverArg = null;
        if (answer == null) answer = Ask("server (1-" + buttons.Count + ")");
        if (answer == null) { Say("no server picked: the window waits"); return true; }

        int number;
        if (!int.TryParse(answer.Trim(), out number) || number < 1 || number > buttons.Count)
        {
            Say("no server " + answer);
            return false;
        }
        Say("picked server " + number + " and pressed its button");
        buttons[number - 1].onPressEvent.Invoke();
        return true;
    }

    // A window is on screen while it is active and its canvas is on.
    static bool Shown(WindowController window)
    {
        Canvas canvas = window.GetComponentInParent<Canvas>();
        return window.gameObject.activeInHierarchy && (canvas == null || canvas.enabled);
    }

    static string Ask(string what)
    {
        if (stdinClosed) return null;
        Say(what + "? (a line of standard input)");
        string line = Console.In.ReadLine();
        if (line == null) stdinClosed = true;
        return line;
    }

    static void Say(string text)
    {
        Console.WriteLine("[host] " + text);
    }

    static T Field<T>(object target, string name)
    {
        return (T)SceneFile.Field(target, name).GetValue(target);
    }
}
