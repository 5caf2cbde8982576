/*
 * Both tests fill the scripts' serialized fields by hand on inactive objects, then activate them
 * so their start-up code sees everything set. The chat test resolves one I2 phrase term, routes it
 * through a one-word BadWordFilter and calls the private RPC by reflection. The remap test
 * attaches an InControl pad and fakes every button the screen references, then clicks jump and
 * presses Y.
 */
using System.Collections.Generic;
using System.Reflection;
using Crosstales.BWF;
using Crosstales.BWF.Filter;
using Crosstales.BWF.Model;
using I2.Loc;
using InControl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The settings jobs with no test elsewhere: the chat's bad-word filter on a fresh install and
    // the controls remap screen saving a rebound pad button.
    public class SettingsMenuTests
    {
        /// <summary>
        /// Starts each test from an empty frame loop.
        /// </summary>
        public SettingsMenuTests() { EngineLoop.Reset(); }

        [Fact]
        public void ShortChatMessageIsFilteredOnAFreshInstall()
        {
            LanguageSource source = new GameObject("I2").AddComponent<LanguageSource>();
            source.AddLanguage("English");
            // The phrase key Phrase012 resolves to this English text.
            source.AddTerm("Phrase/Phrase012").Languages[0] = "Darn, so close!";
            // The word list is keyed by source name, the same "english" given as testSources
            // below. A match is replaced by stars of the same length, so "Darn" becomes "****"
            // despite its capital.
            BWFManager.BadWordFilter = new BadWordFilter(new Dictionary<string, string[]> { { "english", new[] { "darn" } } });
            GameObject go = new GameObject("Chat");
            // Kept inactive so Awake and OnEnable wait until the private fields below are filled.
            go.SetActive(false);
            ChatSystemManager chat = go.AddComponent<ChatSystemManager>();
            ScriptablePhrases phrases = ScriptableObject.CreateInstance<ScriptablePhrases>();
            phrases.phrasesTeamGameplay = phrases.phrasesAllGameplay = phrases.phrasesAllEndGame = new[] { ScriptablePhrases.Phrase.Phrase012 };
            TextMeshProUGUI[] texts = { new GameObject("Line1").AddComponent<TextMeshProUGUI>(), new GameObject("Line2").AddComponent<TextMeshProUGUI>() };
            ArenaFixture.Set(chat, "scriptablePhrases", phrases);
            ArenaFixture.Set(chat, "badWordFilterPrefab", EngineLoop.CreatePrefab("BWF"));
            ArenaFixture.Set(chat, "group", new GameObject("Group").AddComponent<CanvasGroup>());
            ArenaFixture.Set(chat, "managers", new[] { ManagerMask.BadWord });
            ArenaFixture.Set(chat, "testSources", new[] { "english" });
            ArenaFixture.Set(chat, "texts", texts);
            go.SetActive(true);

            // The RPC's text lands in the first line, with the sender's name coloured ahead of it.
            typeof(ChatSystemManager).GetMethod("Rpc025SendChatMessage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(chat, new object[] { -1, "Bob", "Phrase012" });

            Assert.Equal("<#FFA41D>Bob</color> ****, so close!", texts[0].text);
        }

        [Fact]
        public void RemappedPadButtonIsSavedAndTheKeyboardKeepsItsKey()
        {
            InputDevice pad = new InputDevice("Pad");
            pad.AddControl(InputControlType.Action1, "A");
            pad.AddControl(InputControlType.Action4, "Y");
            InputManager.AttachDevice(pad);
            try
            {
                ControlSettings.Instance.Initialize(null);
                GameObject go = new GameObject("Controls");
                go.SetActive(false);
                ChangeControlSettings remap = go.AddComponent<ChangeControlSettings>();
                remap.numPlayer = 1;
                // Every public Button or PADButtonTextToImage field gets its own child object. A
                // Button carries two labels, ControlText and ControlTextKeyboard, and the other
                // kind carries one Label; each label has text, an image and a
                // PADButtonTextToImage.
                foreach (FieldInfo field in typeof(ChangeControlSettings).GetFields())
                {
                    if (field.FieldType != typeof(Button) && field.FieldType != typeof(PADButtonTextToImage)) continue;
                    GameObject button = new GameObject(field.Name);
                    button.transform.SetParent(go.transform, false);
                    foreach (string label in field.FieldType == typeof(Button) ? new[] { "ControlText", "ControlTextKeyboard" } : new[] { "Label" })
                    {
                        GameObject text = new GameObject(label, typeof(TextMeshProUGUI), typeof(Image), typeof(PADButtonTextToImage));
                        text.transform.SetParent(button.transform, false);
                    }
                    field.SetValue(remap, field.FieldType == typeof(Button) ? (object)button.AddComponent<Button>() : button.GetComponentInChildren<PADButtonTextToImage>());
                }
                go.SetActive(true);
                // 10 frames of 0.02 s make 0.2 s, twice the delay.
                EngineLoop.RunFrames(10, 0.02f);   // DelayedStart after 0.1 s

                remap.buttonJump.onClick.Invoke();
                Assert.Equal("Waiting button", remap.buttonJump.GetComponentInChildren<TextMeshProUGUI>().text);
                EngineLoop.RunFrames(2, 0.02f);
                // Y is held for two frames and then released, giving the waiting screen a press to
                // bind.
                pad.UpdateWithValue(InputControlType.Action4, 1f);
                EngineLoop.RunFrames(2, 0.02f);
                pad.UpdateWithValue(InputControlType.Action4, 0f);
                EngineLoop.RunFrames(2, 0.02f);

                Assert.Equal("Space", ControlSettings.Instance.Players[0].PlayerActions.Jump.Bindings[0].Name);
                // A player built afresh on the same pad reads the saved bindings, so its jump now
                // shows Y.
                MatchPlayer reloaded = new MatchPlayer(pad, ControlTypes.Pad, 1);
                Assert.Equal("Y", reloaded.PlayerActions.Jump.Bindings[0].Name);
                reloaded.PlayerActions.Destroy();
            }
            finally
            {
                // Detached even when an assert fails, so the pad stays out of later tests.
                InputManager.DetachDevice(pad);
            }
        }
    }
}
