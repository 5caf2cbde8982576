// The settings windows (MainMenu's, and an arena's for the pause window's Options): the settings
// panel with its tabs (general, audio, video, the controls remap screen, chat phrases), each tab a
// window on a canvas of its own that stays off until shown; the phrases asset the chat tab and the
// match chat share; and the match chat (BuildChat) for the arena scenes to place. Just the objects
// and fields the code looks up or binds; art is blank.
using System;
using System.Collections.Generic;
using Crosstales.BWF;
using Crosstales.BWF.Filter;
using Crosstales.BWF.Model;
using I2.Loc;
using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using static SceneFile;

static partial class MenuScene
{
    /// <summary>
    /// Cache for Phrases(): the first call builds the asset and later calls hand back the same one,
    /// so the settings chat tab and every match chat built in this run share a single phrases
    /// asset.
    /// </summary>
    static ScriptablePhrases phrases;

    /// <summary>The chat phrases of each slot row (ScriptablePhrases.Phrase names) with their
    /// texts, made-up; the word the bad-word filter masks is in one of them.</summary>
    static readonly string[][] PhraseTexts =
    {
        new[] { "Phrase001", "Pass me the ball!", "Phrase002", "Cover the goal!", "Phrase003", "Nice pass!" },
        new[] { "Phrase010", "Good luck, have fun!", "Phrase011", "What a shot!", "Phrase012", "Darn, so close!" },
        new[] { "Phrase020", "Good game!", "Phrase021", "Well played!" },
    };

    /// <summary>
    /// Adds the difficulty, chat and phrase terms to the scene's language source, then builds the
    /// panel among the menu's own roots, seen through the menu camera.
    /// </summary>
    static partial void BuildSettingsWindows()
    {
        AddSettingsTerms();
        BuildSettingsPanel(Roots, Camera);
    }

    /// <summary>The settings panel with its tabs among a scene's roots, seen through its camera: the
    /// main menu's, and the arena's that the pause window's Options opens.</summary>
    public static SettingsPanelWindow BuildSettingsPanel(List<GameObject> roots, Camera camera)
    {
        // Only the panel itself sits on this canvas; each tab window below gets a canvas of its
        // own through WindowOnCanvas.
        RectTransform canvas = WindowCanvas("SettingsCanvas", roots);
        SettingsPanelWindow panel = HiddenWindow<SettingsPanelWindow>("SettingsWindow", canvas.gameObject);
        GameObject panelObject = panel.gameObject;
        // The five tab names are in the same order as the five windows set at the end of this
        // method: general, audio, video, controls, chat.
        string[] tabNames = { "General", "Audio", "Video", "Controls", "Chat" };
        VisualElementController[] tabs = new VisualElementController[tabNames.Length];
        for (int i = 0; i < tabs.Length; i++)
            tabs[i] = Element<TabVisualElementController>(Child("Tab" + tabNames[i], panelObject));
        // The back button is the only element given to the panel's Window call; the tabs are bound
        // through the tabs field instead.
        VisualElementController back = Element<VisualElementController>(Child("SettingsBack", panelObject));
        Window(panel, canvas, camera, back);
        Set(panel, "backButton", back);
        BackOnPad(panel);
        Set(panel, "tabs", tabs);
        // The panel goes to BuildChatTab because the chat window keeps it as its
        // settingsTabWindow.
        Set(panel, "windows", new WindowController[] { BuildGeneral(roots, camera), BuildAudio(roots, camera), BuildVideo(roots, camera), BuildControls(roots, camera), BuildChatTab(panel, roots, camera) });
        return panel;
    }

    /// <summary>
    /// Three elements down one column at y 300, 180 and 60, 120 apart; the dropdown also takes the
    /// canvas and camera, since its list template is a window of its own.
    /// </summary>
    static WindowController BuildGeneral(List<GameObject> roots, Camera camera)
    {
        SettingsGeneralWindow general = WindowOnCanvas<SettingsGeneralWindow>("SettingsGeneral", roots, out RectTransform canvas);
        GameObject window = general.gameObject;
        NavegableCheckBox filter = CheckBox("BadWordFilter", window, 300f);
        NavegableDropdown difficulty = Dropdown("IADifficulty", window, canvas, camera, 0f, 180f);
        NavegableCheckBox crossplay = CheckBox("DisableCrossplay", window, 60f);
        Window(general, canvas, camera, filter, difficulty, crossplay);
        Set(general, "badWordFilterComponent", filter);
        Set(general, "iaDifficultyDropdown", difficulty);
        Set(general, "disableCrossplay", crossplay);
        return general;
    }

    /// <summary>
    /// Each volume slider runs from 0 to 10 in steps of 1, which gives eleven positions.
    /// </summary>
    static WindowController BuildAudio(List<GameObject> roots, Camera camera)
    {
        SettingsAudioWindow audio = WindowOnCanvas<SettingsAudioWindow>("SettingsAudio", roots, out RectTransform canvas);
        GameObject window = audio.gameObject;
        NavegableSlider music = NumberSlider("MusicVolume", window, 300f, 0, 10, 1);
        NavegableSlider fx = NumberSlider("FXVolume", window, 180f, 0, 10, 1);
        NavegableSlider referee = NumberSlider("RefereeVolume", window, 60f, 0, 10, 1);
        Window(audio, canvas, camera, music, fx, referee);
        Set(audio, "musicComponent", music);
        Set(audio, "fxComponent", fx);
        Set(audio, "refereeComponent", referee);
        return audio;
    }

    /// <summary>
    /// Seven elements from y 300 down to -420, 120 apart; the FPS slider runs from 30 to 240 in
    /// steps of 30, giving the eight values 30, 60, 90, 120, 150, 180, 210 and 240.
    /// </summary>
    static WindowController BuildVideo(List<GameObject> roots, Camera camera)
    {
        SettingsVideoWindow video = WindowOnCanvas<SettingsVideoWindow>("SettingsVideo", roots, out RectTransform canvas);
        GameObject window = video.gameObject;
        NavegableDropdown resolution = Dropdown("Resolution", window, canvas, camera, 0f, 300f);
        NavegableCheckBox fullScreen = CheckBox("FullScreen", window, 180f);
        NavegableCheckBox anisotropic = CheckBox("Anisotropic", window, 60f);
        NavegableCheckBox shadows = CheckBox("Shadows", window, -60f);
        NavegableCheckBox ambientOcclusion = CheckBox("AmbientOcclusion", window, -180f);
        NavegableCheckBox vsync = CheckBox("Vsync", window, -300f);
        NavegableSlider fps = NumberSlider("FPSLimit", window, -420f, 30, 240, 30);
        Window(video, canvas, camera, resolution, fullScreen, anisotropic, shadows, ambientOcclusion, vsync, fps);
        Set(video, "resolutionComponent", resolution);
        Set(video, "fullScreenComponent", fullScreen);
        Set(video, "anisotropicComponent", anisotropic);
        Set(video, "shadowComponent", shadows);
        Set(video, "ambienOcclusionComponent", ambientOcclusion);
        Set(video, "vsyncComponent", vsync);
        Set(video, "fpsLimit", fps);
        return video;
    }

    // The remap screen of player 1 (pad 1 and the keyboard); the panel is laid out for the number
    // of pads. Each remap button holds its pad label first, then the keyboard label where it has one.
    static WindowController BuildControls(List<GameObject> roots, Camera camera)
    {
        // No navigable elements are passed to Window here; the remap screen works through plain
        // Unity Button and Toggle components.
        GenericWindowController controls = WindowOnCanvas<GenericWindowController>("SettingsControls", roots, out RectTransform canvas);
        GameObject window = controls.gameObject;
        Window(controls, canvas, camera);
        ControlsSizeAndPosition layout = Component<ControlsSizeAndPosition>(window);
        // All four layout sizes are set to 1.
        layout.size1 = layout.size2 = layout.size3 = layout.size4 = 1f;

        // numPlayer is 1, so this screen remaps the first player only.
        GameObject screen = Child("Player1Controls", window);
        ChangeControlSettings remap = Component<ChangeControlSettings>(screen);
        remap.numPlayer = 1;
        remap.buttonDefaultControls = Component<Button>(Child("ButtonDefaultControls", screen));
        remap.toogleMouse = Component<Toggle>(Child("ToggleMouse", screen));
        // Directions, parabolic pass and modifier get a pad label only; the actions from normal
        // launch onward also fill the matching keyboard label field through the out parameter.
        remap.buttonUp = RemapButton("ButtonUp", screen);
        remap.buttonDown = RemapButton("ButtonDown", screen);
        remap.buttonRight = RemapButton("ButtonRight", screen);
        remap.buttonLeft = RemapButton("ButtonLeft", screen);
        remap.buttonParabolicPass = RemapButton("ButtonParabolicPass", screen);
        remap.buttonModifier = RemapButton("ButtonModifier", screen);
        remap.buttonNormalLaunch = RemapButton("ButtonNormalLaunch", screen, out remap.normalLaunchKeyboard);
        remap.buttonEffectLaunch = RemapButton("ButtonEffectLaunch", screen, out remap.effectLaunchKeyboard);
        remap.buttonParabolicLaunch = RemapButton("ButtonParabolicLaunch", screen, out remap.parabolicLaunchKeyboard);
        remap.buttonPass = RemapButton("ButtonPass", screen, out remap.passKeyboard);
        remap.buttonJump = RemapButton("ButtonJump", screen, out remap.jumpKeyboard);
        remap.buttonBlock = RemapButton("ButtonBlock", screen, out remap.blockKeyboard);
        remap.buttonDash = RemapButton("ButtonDash", screen, out remap.dashKeyboard);
        remap.buttonGodBlessing = RemapButton("ButtonGodBlessing", screen, out remap.godBlessingKeyboard);
        remap.buttonBasic = RemapButton("ButtonBasic", screen, out remap.basiSkillKeyboard);
        remap.buttonUltimate = RemapButton("ButtonUltimate", screen, out remap.ultimateSkillKeyboard);
        return controls;
    }

    /// <summary>
    /// A grid of dropdowns shaped like a fresh SavedPhrases: one row per slot row and one dropdown
    /// per slot, with 1-based names. Row 2, slot 3 (i = 1, j = 2) becomes "Phrase2-3" at x = -450 +
    /// 600 = 150, y = 300 - 120 = 180.
    /// </summary>
    static WindowController BuildChatTab(SettingsPanelWindow panel, List<GameObject> roots, Camera camera)
    {
        SettingsChatWindow chat = WindowOnCanvas<SettingsChatWindow>("SettingsChat", roots, out RectTransform canvas);
        GameObject window = chat.gameObject;
        // This instance is read only for its shape, the lengths of its phrases arrays.
        SavedPhrases slots = new SavedPhrases();
        SettingsChatWindow.DropDownList[] rows = new SettingsChatWindow.DropDownList[slots.phrases.Length];
        List<VisualElementController> elements = new List<VisualElementController>();
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i] = new SettingsChatWindow.DropDownList { row = new NavegableDropdown[slots.phrases[i].Length] };
            for (int j = 0; j < rows[i].row.Length; j++)
                elements.Add(rows[i].row[j] = Dropdown("Phrase" + (i + 1) + "-" + (j + 1), window, canvas, camera, -450f + 300f * j, 300f - 120f * i));
        }
        // Elements are listed row by row, left to right, matching the order of the loops above.
        Window(chat, canvas, camera, elements.ToArray());
        Set(chat, "phrases", Phrases());
        Set(chat, "rows", rows);
        Set(chat, "settingsTabWindow", panel);
        return chat;
    }

    /// <summary>The phrases asset: team gameplay, all gameplay and end game phrases.</summary>
    static ScriptablePhrases Phrases()
    {
        // Returns the cached asset when there is one, so the asset is filled only once.
        if (phrases != null) return phrases;
        phrases = Asset<ScriptablePhrases>();
        // PhraseTexts row 0 fills the team gameplay list, row 1 the all gameplay list and row 2
        // the end game list.
        phrases.phrasesTeamGameplay = PhraseIds(PhraseTexts[0]);
        phrases.phrasesAllGameplay = PhraseIds(PhraseTexts[1]);
        phrases.phrasesAllEndGame = PhraseIds(PhraseTexts[2]);
        return phrases;
    }

    static ScriptablePhrases.Phrase[] PhraseIds(string[] idsAndTexts)
    {
        // The input alternates id and text, so only the even entries are parsed: six entries give
        // three phrases, and an odd trailing entry is dropped by the integer division. Enum.Parse
        // throws if an id is not a Phrase member name.
        ScriptablePhrases.Phrase[] ids = new ScriptablePhrases.Phrase[idsAndTexts.Length / 2];
        for (int i = 0; i < ids.Length; i++)
            ids[i] = (ScriptablePhrases.Phrase)System.Enum.Parse(typeof(ScriptablePhrases.Phrase), idsAndTexts[2 * i]);
        return ids;
    }

    static void AddSettingsTerms()
    {
        // FindObjectOfType returns the first LanguageSource found among the loaded scenes.
        LanguageSource source = UnityEngine.Object.FindObjectOfType<LanguageSource>();
        Term(source, "Play/AIEasy", "Easy");
        Term(source, "Play/AIMedium", "Medium");
        Term(source, "Play/AIHard", "Hard");
        Term(source, "Play/AIInfernal", "Infernal");
        Term(source, "Gameplay/ChatTooManyMessages", "Too many messages.");
        Term(source, "Gameplay/ChatPleaseWait", "Wait [sec] seconds.");
        // Each id gets a term under ScriptablePhrases.prefix holding its text, from the same pairs
        // PhraseIds reads, so every phrase in the asset has a term.
        foreach (string[] row in PhraseTexts)
            for (int i = 0; i < row.Length; i += 2)
                Term(source, ScriptablePhrases.prefix + row[i], row[i + 1]);
    }

    /// <summary>The match chat as an arena scene holds it, among that scene's roots: the message
    /// lines, the phrases panel the hot keys open, the pause menu's canvas it checks and the bad-word
    /// filter over a made-up word list.</summary>
    public static void BuildChat(List<GameObject> roots, GameObject pauseCanvas)
    {
        // This replaces the global filter with one whose only source is "english" holding a single
        // word; testSources below names the same source, and the word appears in a PhraseTexts
        // phrase.
        BWFManager.BadWordFilter = new BadWordFilter(new Dictionary<string, string[]> { { "english", new[] { "darn" } } });
        // The PhotonView and the ChatSystemManager sit on the same root object.
        GameObject chatObject = Root("ChatSystem", roots);
        Component<PhotonView>(chatObject);
        ChatSystemManager chat = Component<ChatSystemManager>(chatObject);
        RectTransform canvas = WindowCanvas("ChatCanvas", roots);
        // The chat canvas is turned on at once, so the message lines can show without any window
        // opening them.
        canvas.GetComponent<Canvas>().enabled = true;
        GameObject group = Child("ChatGroup", canvas.gameObject);
        // Six message lines, ChatLine1 to ChatLine6, in child order under the group.
        TextMeshProUGUI[] texts = new TextMeshProUGUI[6];
        for (int i = 0; i < texts.Length; i++)
            texts[i] = Component<TextMeshProUGUI>(Child("ChatLine" + (i + 1), group));
        GameObject phrasesPanel = Child("ChatPhrases", group);
        // The phrases panel starts hidden, with its four texts ChatPhrase1 to ChatPhrase4 under
        // it.
        phrasesPanel.SetActive(false);
        TextMeshProUGUI[] phraseTexts = new TextMeshProUGUI[4];
        for (int i = 0; i < phraseTexts.Length; i++)
            phraseTexts[i] = Component<TextMeshProUGUI>(Child("ChatPhrase" + (i + 1), phrasesPanel));
        Set(chat, "badWordFilterPrefab", EngineLoop.CreatePrefab("BadWordFilter"));
        Set(chat, "managers", new[] { ManagerMask.BadWord });
        Set(chat, "testSources", new[] { "english" });
        Set(chat, "pauseCanvas", pauseCanvas);
        // Phrases() hands back the cached asset when the settings panel has already built it.
        Set(chat, "scriptablePhrases", Phrases());
        Set(chat, "group", Component<CanvasGroup>(group));
        Set(chat, "timetoHide", 5f);
        Set(chat, "texts", texts);
        Set(chat, "typeLabel", Component<TextMeshProUGUI>(Child("ChatType", group)));
        Set(chat, "phrases", phraseTexts);
        Set(chat, "phrasesPanel", phrasesPanel);
    }

    // The settings' elements (240 wide) go down a column (rows of a grid for the phrases), so the
    // keys and the pad move between them; the one hovered takes the default action.
    static T Setting<T>(string name, GameObject parent, float x, float y) where T : VisualElementController
    {
        // Every setting is placed 240 wide at the given point, made an element and marked pressed.
        return Pressed(Element<T>(Placed(name, parent, x, y, 240f)));
    }

    static NavegableCheckBox CheckBox(string name, GameObject parent, float y)
    {
        // Check boxes always sit at x 0; only their height varies.
        NavegableCheckBox box = Setting<NavegableCheckBox>(name, parent, 0f, y);
        GameObject go = box.gameObject;
        GameObject mark = Child("Mark", go);
        // The Mark child is what the check box field points at.
        Set(box, "checkboxMark", mark);
        return box;
    }

    static NavegableSlider NumberSlider(string name, GameObject parent, float y, int min, int max, int increment)
    {
        NavegableSlider slider = Setting<NavegableSlider>(name, parent, 0f, y);
        GameObject go = slider.gameObject;
        // The slider shows its value in the Value text; numeric is set to true, and min, max and
        // increment come from the caller.
        Set(slider, "text", Component<TextMeshProUGUI>(Child("Value", go)));
        Set(slider, "slider", Component<Slider>(Child("Slider", go)));
        Set(slider, "numeric", true);
        Set(slider, "minValue", min);
        Set(slider, "maxValue", max);
        Set(slider, "increment", increment);
        return slider;
    }

    // A dropdown with its list template: the template is a window of its own (inactive) holding
    // the item every option is copied from, a check box named DropdownItem.
    static NavegableDropdown Dropdown(string name, GameObject parent, RectTransform canvas, Camera camera, float x, float y)
    {
        // The dropdown is placed like any other setting, at the x and y it is given.
        NavegableDropdown dropdown = Setting<NavegableDropdown>(name, parent, x, y);
        GameObject go = dropdown.gameObject;
        TMP_Dropdown tmp = Component<TMP_Dropdown>(go);
        tmp.captionText = Component<TextMeshProUGUI>(Child("Label", go));
        // The template is a hidden window under the dropdown, holding one item check box at 0, 0.
        DropdownWindowController list = HiddenWindow<DropdownWindowController>("Template", go);
        GameObject template = list.gameObject;
        NavegableCheckBox itemBox = Setting<NavegableCheckBox>("DropdownItem", template, 0f, 0f);
        GameObject item = itemBox.gameObject;
        // TMP_Dropdown builds its options from a template item that has a Toggle, so the item gets
        // one next to its check box.
        Component<Toggle>(item);
        Set(itemBox, "checkboxMark", Child("Mark", item));
        Component<TextMeshProUGUI>(Child("ItemLabel", item));
        // The template window is registered on the tab's canvas and camera, with the item as its
        // only element.
        Window(list, canvas, camera, itemBox);
        // The template is assigned to TMP_Dropdown only after its item has been built.
        tmp.template = (RectTransform)template.transform;
        Set(dropdown, "dropdown", tmp);
        return dropdown;
    }

    /// <summary>
    /// The pad label child is made before the Button component is added.
    /// </summary>
    static Button RemapButton(string name, GameObject parent)
    {
        GameObject go = Child(name, parent);
        ControlLabel("ControlText", go, false);
        return Component<Button>(go);
    }

    static Button RemapButton(string name, GameObject parent, out PADButtonTextToImage keyboard)
    {
        // The keyboard label is a second child of the same button, so the pad label stays first.
        Button button = RemapButton(name, parent);
        keyboard = ControlLabel("ControlTextKeyboard", button.gameObject, true);
        return button;
    }

    /// <summary>
    /// Each label is a TextMeshPro text with an Icon image child; isKeyboard marks whether it shows
    /// a keyboard binding or a pad binding.
    /// </summary>
    static PADButtonTextToImage ControlLabel(string name, GameObject parent, bool isKeyboard)
    {
        GameObject go = Child(name, parent);
        Component<TextMeshProUGUI>(go);
        Component<Image>(Child("Icon", go));
        PADButtonTextToImage label = Component<PADButtonTextToImage>(go);
        label.isKeyboard = isKeyboard;
        return label;
    }
}
