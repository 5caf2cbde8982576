// The MainMenu's social, chest and voucher windows: the social panel with its friend list,
// requests and party windows (the friend rows are made from their prefabs by the lists'
// FriendListManager), the chest window and the voucher window; and the Menu3D scene's chests with
// their reward card (AddMenu3DChests, called where Menu3D is built). Just the objects and the
// serialized fields the code looks up or binds; windows stay off until shown; art is blank.
using System.Collections.Generic;
using I2.Loc;
using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using static SceneFile;

static partial class MenuScene
{
    static partial void BuildSocialWindows()
    {
        AddSocialTerms();
        BuildSocialPanel();
        BuildChestWindow();
        BuildVoucherWindow();
    }

    // The friend lists are filled before they first show, as the menu's UI manager does for the
    // windows it preloads when it starts.
    static partial void LinkSocialWindows()
    {
        PreloadOnStart(Find<SocialFriendListWindow>(), Find<SocialRequestsWindow>());
    }

    /// <summary>The social panel: a tab for the friend list and one for the requests, the party
    /// shown beside them, and a back button.</summary>
    static void BuildSocialPanel()
    {
        RectTransform canvas = WindowCanvas("SocialCanvas", Roots);
        SocialPanelWindowController panel = HiddenWindow<SocialPanelWindowController>("SocialPanel", canvas.gameObject);
        GameObject panelObject = panel.gameObject;
        TabVisualElementController friendsTab = Element<TabVisualElementController>(Child("FriendsTab", panelObject));
        TabVisualElementController requestsTab = Element<TabVisualElementController>(Child("RequestsTab", panelObject));
        VisualElementController back = BackButton("SocialBackButton", panelObject);

        // The friend list: its rows, the count of friends online.
        SocialFriendListWindow list = HiddenWindow<SocialFriendListWindow>("SocialFriendList", panelObject);
        GameObject listObject = list.gameObject;
        FriendListManager accepted = SocialList(listObject, SaveData.FriendTag.ACCEPTED, "FriendRow");
        FriendsCounter counter = Component<FriendsCounter>(listObject);
        Set(counter, "friendList", accepted);
        Set(counter, "counterText", Label("OnlineFriends", listObject, "0"));
        Set(list, "acceptedConnectedFriendsCounter", counter);
        Window(list, canvas, Camera);

        // The requests: the platform and name a new request goes to, the add button, the rows.
        SocialRequestsWindow requests = HiddenWindow<SocialRequestsWindow>("SocialRequests", panelObject);
        GameObject requestsObject = requests.gameObject;
        SocialList(requestsObject, SaveData.FriendTag.RECEIVED, "RequestRow");
        TMP_Dropdown platform = Component<TMP_Dropdown>(Child("PlatformDropdown", requestsObject));
        platform.AddOptions(new List<string> { "PS4", "PC" });
        platform.value = 1;
        NavegableInput nameInput = SocialInput("FriendNameInput", requestsObject, 0f, 200f);
        NavegableButtonVisualElementController addFriend = Button("AddFriendButton", requestsObject, 0f, 100f);
        Set(requests, "platformDropdown", platform);
        Set(requests, "friendName", Field(nameInput, "input").GetValue(nameInput));
        Set(requests, "addFriendBtn", addFriend);
        Window(requests, canvas, Camera, nameInput, addFriend);

        // The party: a slot a member and the leave button.
        SocialPartyWindow party = HiddenWindow<SocialPartyWindow>("SocialParty", panelObject);
        GameObject partyObject = party.gameObject;
        GameObject[] members = new GameObject[4];
        for (int i = 0; i < members.Length; i++)
        {
            members[i] = Child("PartyMember" + (i + 1), partyObject);
            PartyMember member = Component<PartyMember>(members[i]);
            member.FriendName = Label("Name", members[i]);
            member.FriendAvatar = Component<Image>(Child("Avatar", members[i]));
            member.FriendFrame = Component<Image>(Child("Frame", members[i]));
            member.Platform = Component<Image>(Child("Platform", members[i]));
        }
        // Clicked only: the arrows and the pad's action stay with the list beside it.
        VisualElementController leave = Element<VisualElementController>(Placed("LeavePartyButton", partyObject, 600f, -400f));
        Set(party, "partyMembersGameObjects", members);
        Set(party, "profileInfo", Resources.Load("ProfileInfo", typeof(ProfileInfoScriptable)));
        Set(party, "platformInfo", Resources.Load("PlatformInfo", typeof(PlatformInfoScriptable)));
        Set(party, "leavePartyGameObject", leave.gameObject);
        Set(party, "genericFrame", new Sprite { name = "GenericFrame" });
        Window(party, canvas, Camera, leave);

        Window(panel, canvas, Camera, back);
        Set(panel, "backButton", back);
        Set(panel, "tabs", new VisualElementController[] { friendsTab, requestsTab });
        Set(panel, "windows", new WindowController[] { list, requests });
        Set(panel, "otherWindowsToShow", new WindowController[] { party });
    }

    // A social list beside its window: the content its rows go in and the row prefab (a button
    // with the friend's name and state icon).
    static FriendListManager SocialList(GameObject window, SaveData.FriendTag tag, string rowName)
    {
        GameObject row = EngineLoop.CreatePrefab(rowName);
        row.AddComponent<RectTransform>().sizeDelta = new Vector2(160f, 80f);
        Pressed(Element<NavegableButtonVisualElementController>(row));
        Friend friend = Component<Friend>(row);
        Set(friend, "friendName", Label("Name", row));
        Set(friend, "stateIcon", Component<Image>(Child("State", row)));
        Set(friend, "stateColors", new[] { Color.black, Color.green, Color.yellow });

        FriendListManager list = Component<FriendListManager>(window);
        Set(list, "friendsTag", tag);
        Set(list, "friendPrefab", row);
        GameObject content = Placed("Content", window, 0f, -100f);
        Set(list, "friendsContent", content.transform);
        return list;
    }

    /// <summary>The chest window: how many chests to buy and their price, the chests held, the buy
    /// and open buttons. The chest itself is the Menu3D scene's.</summary>
    static void BuildChestWindow()
    {
        RectTransform canvas = WindowCanvas("ChestCanvas", Roots);
        ChestWindow window = HiddenWindow<ChestWindow>("ChestWindow", canvas.gameObject);
        GameObject windowObject = window.gameObject;

        GameObject sliderObject = Placed("ChestAmount", windowObject, 0f, 0f);
        NavegableSlider slider = Element<NavegableSlider>(sliderObject);
        NavegableButtonVisualElementController more = Button("ChestMoreButton", sliderObject, 200f, 0f);
        NavegableButtonVisualElementController less = Button("ChestLessButton", sliderObject, -200f, 0f);
        Set(slider, "text", Label("Amount", sliderObject, "1"));
        Set(slider, "falseSlider", true);
        Set(slider, "incrementButton", more);
        Set(slider, "decrementButton", less);
        Set(slider, "numeric", true);
        Set(slider, "minValue", 1);
        Set(slider, "maxValue", 10);
        Set(slider, "increment", 1);

        NavegableButtonVisualElementController buy = Button("BuyChestButton", windowObject, 0f, -100f);
        NavegableButtonVisualElementController open = Button("OpenChestButton", windowObject, 0f, -200f);
        VisualElementController back = BackButton("ChestBackButton", windowObject);
        Set(window, "numberOfChestToBuy", slider);
        Set(window, "priceText", Label("Price", windowObject));
        Set(window, "currentChestsQuantity", Label("ChestsHeld", windowObject, "0"));
        Set(window, "buyNumberParticle", Component<ParticleSystem>(Child("BuyParticle", windowObject)));
        Set(window, "buyButton", buy);
        Set(window, "openButton", open);
        Window(window, canvas, Camera, less, slider, more, buy, open, back);
        Set(window, "backButton", back);
    }

    /// <summary>The voucher window: the code's input, the redeem button and the answer's panel.</summary>
    static void BuildVoucherWindow()
    {
        RectTransform canvas = WindowCanvas("VoucherCanvas", Roots);
        VoucherCodesWindow window = HiddenWindow<VoucherCodesWindow>("VoucherWindow", canvas.gameObject);
        GameObject windowObject = window.gameObject;
        NavegableInput input = SocialInput("VoucherInput", windowObject, 0f, 100f);
        NavegableButtonVisualElementController redeem = Button("RedeemButton", windowObject, 0f, 0f);
        VisualElementController back = BackButton("VoucherBackButton", windowObject);
        GameObject infoPanel = Child("InfoPanel", windowObject);
        infoPanel.SetActive(false);
        Set(window, "redeemButton", redeem);
        Set(window, "input", input);
        Set(window, "infoPanel", infoPanel);
        Set(window, "infoText", Label("InfoText", infoPanel));
        Set(window, "errorColor", Color.red);
        Set(window, "successColor", Color.green);
        Window(window, canvas, Camera, input, redeem, back);
        Set(window, "backButton", back);
    }

    /// <summary>
    /// The Menu3D scene's chests, on the object that holds its Menu3DManager: the chest controller
    /// the chest window's events drive, its light and particle colors, and the four chests (green,
    /// blue, purple, orange) with their reward card. Sets the manager's chestModelControllers when
    /// the object has one. Call it while the scene is built, before its roots wake.
    /// </summary>
    public static ChestController[] AddMenu3DChests(GameObject manager, Camera camera)
    {
        GameObject effects = Child("ChestEffects", manager);
        ChestParticleEffectController effect = Component<ChestParticleEffectController>(effects);
        Set(effect, "particleSystems", new[] { Component<ParticleSystem>(Child("Particles", effects)) });
        Set(effect, "purple", new[] { Color.magenta });
        Set(effect, "green", new[] { Color.green });
        Set(effect, "orange", new[] { new Color(1f, 0.5f, 0f) });
        Set(effect, "blue", new[] { Color.blue });
        Set(effect, "shaderGradient", new Material(Shader.Find("Blank")));
        Set(effect, "shaderColor", new[] { Color.magenta, Color.green, new Color(1f, 0.5f, 0f), Color.blue });
        Set(effect, "lightComponent", Component<Light>(Child("ChestLight", effects)));
        Set(effect, "lightColor", new[] { Color.magenta, Color.green, new Color(1f, 0.5f, 0f), Color.blue });
        Set(effect, "volumetricLightMat", new Material(Shader.Find("Blank")));
        Menu3DChestController chestController = manager.GetComponent<Menu3DChestController>() ?? Component<Menu3DChestController>(manager);
        Set(chestController, "chestParticleEffectContrl", effect);

        GameObject card = ChestCard();
        GameObject chestsObject = Child("Chests", manager);
        string[] names = { "greenChest", "blueChest", "purpleChest", "orangeChest" };
        ChestController[] chests = new ChestController[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            GameObject chestObject = Child(names[i], chestsObject);
            Animation animation = Component<Animation>(chestObject);
            AnimationClip openClip = ChestClips(animation, "Idle", "Open", "Close")[1];
            Component<HoloController>(chestObject);
            Component<MeshRenderer>(Child("Mesh", chestObject));
            GameObject openParticles = Child("OpenParticles", chestObject);
            openParticles.SetActive(false);
            chests[i] = Component<ChestController>(chestObject);
            Set(chests[i], "holoParticleShow", Component<ParticleSystem>(Child("HoloShow", chestObject)));
            Set(chests[i], "holoParticleHide", Component<ParticleSystem>(Child("HoloHide", chestObject)));
            Set(chests[i], "openParticles", openParticles);
            Set(chests[i], "cardPrefab", card);
            Set(chests[i], "cameraShake", camera);
            Set(chests[i], "openClip", openClip);
        }
        Menu3DManager menu3D = manager.GetComponent<Menu3DManager>();
        if (menu3D != null) Set(menu3D, "chestModelControllers", chests);
        return chests;
    }

    /// <summary>The texts on the reward cards a chest has dealt, for the start to show with the
    /// windows' texts (the cards are the Menu3D scene's, under no window).</summary>
    public static List<TMP_Text> ChestCardTexts()
    {
        List<TMP_Text> texts = new List<TMP_Text>();
        foreach (CardController card in Object.FindObjectsOfType<CardController>())
            texts.AddRange(card.GetComponentsInChildren<TMP_Text>());
        return texts;
    }

    // The reward card a chest deals: a currency side (amount, coin or diamond) and a reward side
    // (type, item, extra text), its clips and the canvas groups it fades.
    static GameObject ChestCard()
    {
        GameObject card = EngineLoop.CreatePrefab("RewardCard");
        card.AddComponent<RectTransform>();
        Animation animation = Component<Animation>(card);
        HoloController holo = Component<HoloController>(card);
        CardController controller = Component<CardController>(card);
        GameObject currency = Child("CurrencyPanel", card);
        GameObject reward = Child("RewardPanel", card);
        GameObject repeated = Child("RepeatedParticle", card);
        repeated.SetActive(false);
        Set(controller, "currencyPanel", currency);
        Set(controller, "rewardPanel", reward);
        Set(controller, "animations", ChestClips(animation, "currency", "rewardFirst", "currencyAfterReward", "rewardOnly", "currencyWithReward"));
        ChestClips(animation, "change");
        Set(controller, "animationComponent", animation);
        Set(controller, "holo", holo);
        Set(controller, "canvas", new[] { Component<CanvasGroup>(currency), Component<CanvasGroup>(reward) });
        Set(controller, "profileInfo", Resources.Load("ProfileInfo", typeof(ProfileInfoScriptable)));
        Set(controller, "coin3D", Child("Coin3D", currency));
        Set(controller, "diamond3D", Child("Diamond3D", currency));
        Set(controller, "amount", Label("Amount", currency));
        Set(controller, "typeIcon", Component<Image>(Child("TypeIcon", reward)));
        Set(controller, "typeSprites", BlankSprites("Avatar", "Frame", "Chat", "Pose", "Skin"));
        Set(controller, "triangle", Component<Image>(Child("Triangle", reward)));
        Set(controller, "triangleColors", new[] { Color.green, Color.blue, Color.magenta, new Color(1f, 0.5f, 0f) });
        Set(controller, "itemImage", Component<Image>(Child("Item", reward)));
        Set(controller, "genericPhraseSprite", new Sprite { name = "Phrase" });
        Set(controller, "characterSprites", BlankSprites("Korban", "Ryunosuke", "Mendelae", "Pryckon", "Ylwa", "Zythrall", "Darcey", "Sakara"));
        Set(controller, "repeatedParticle", repeated);
        Set(controller, "txtType", Label("Type", reward));
        Set(controller, "txtExtra", Label("Extra", reward));
        return card;
    }

    static AnimationClip[] ChestClips(Animation animation, params string[] names)
    {
        AnimationClip[] clips = new AnimationClip[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            clips[i] = new AnimationClip { name = names[i], length = 1f };
            animation.AddClip(clips[i], names[i]);
        }
        return clips;
    }

    static Sprite[] BlankSprites(params string[] names)
    {
        return System.Array.ConvertAll(names, name => new Sprite { name = name });
    }

    // A back button the mouse clicks (the pad and the keyboard go back with Back / Escape); the
    // window it sits on takes Back too.
    static VisualElementController BackButton(string name, GameObject window)
    {
        BackOnPad(window.GetComponent<GenericWindowController>());
        return Element<VisualElementController>(Placed(name, window, -800f, -450f));
    }

    // An input the player presses to write in (as the name panel's): its field and the mark it
    // shows while editing.
    static NavegableInput SocialInput(string name, GameObject parent, float x, float y)
    {
        GameObject go = Placed(name, parent, x, y);
        NavegableInput input = Pressed(Element<NavegableInput>(go));
        GameObject equipped = Child("Equipped", go);
        equipped.SetActive(false);
        Set(Component<GenericVisualElementView>(go), "equippedGameObject", equipped);
        TMP_InputField field = Component<TMP_InputField>(go);
        field.textComponent = Component<TextMeshProUGUI>(Child("Text", go));
        Set(input, "input", field);
        return input;
    }

    // The texts these windows show, on the term table InitReduced made.
    static void AddSocialTerms()
    {
        LanguageSource source = Object.FindObjectOfType<LanguageSource>();
        Term(source, "Popups/FriendAlready", "[name] is already your friend");
        Term(source, "Popups/FriendAdded", "Friend request sent to [name]");
        Term(source, "Popups/FriendRequest", "[name] sent you a friend request");
        Term(source, "Popups/FriendRequestQuestion", "Accept [name] as a friend?");
        Term(source, "Popups/FriendAccepted", "[name] is now your friend");
        Term(source, "Popups/FriendDeclined", "You declined [name]'s request");
        Term(source, "Popups/UnknowError", "Unknown error");
        Term(source, "Popups/CantOpenChestMatchmaking", "Chests can't be opened or bought while searching a match");
        Term(source, "Popups/BuyChest", "Buy [number] chest**s**?");
        Term(source, "Popups/BuyError", "The purchase failed");
        Term(source, "Profile/VoucherSuccess", "Code redeemed");
        Term(source, "Profile/VoucherError", "That code is not valid");
        foreach (string type in new[] { "Avatar", "Frame", "Pose", "Chat", "Skin" })
            Term(source, "Chest/" + type, type);
        for (int hero = 0; hero < 8; hero++)
            for (int pose = 0; pose < FirstScene.Poses; pose++)
                Term(source, "Poses/" + HeroNames.GetHeroByIndex(hero) + "Pose" + pose.ToString("D3"), HeroNames.GetHeroByIndex(hero) + " pose " + (pose + 1));
    }
}
