/*
 * Runs a networked quick-chat as a scene singleton. A hotkey first fills a panel with four
 * localized preset phrases, and a second hotkey sends the chosen phrase's key to the other clients
 * through a Photon RPC while showing it locally. Receivers show a message only if it is addressed
 * to everyone (team -1) or to their own team, after optional bad-word filtering, in a stack of
 * text lines. A counter with delayed decrements limits sending, and a coroutine fades the chat out
 * after each message. SetTeam must be called for team messages to match.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using I2.Loc;
using DG.Tweening;
using Crosstales.BWF.Model;
using Crosstales.BWF.Filter;

public class ChatSystemManager : Photon.MonoBehaviour
{
	public enum Positions {
		Rounds,
		Gameplay,
		End
	}

	/// <summary>
	/// Set by the first Awake. Later duplicates destroy themselves and leave this unchanged.
	/// </summary>
	private static ChatSystemManager instance;
	public static ChatSystemManager Instance {
		get {
			return instance;
		}
	}

	[Header("Bad Word Filter")]
	[SerializeField]
	private GameObject badWordFilterPrefab;
	[SerializeField]
	private ManagerMask[] managers;
	[SerializeField]
	private string[] testSources;
	private BadWordFilter bwf;
	private DomainFilter df;
	private CapitalizationFilter cf;
	private PunctuationFilter pf;
	[SerializeField]
	private GameObject pauseCanvas;

	[Header("Chat System")]

	[SerializeField]
	private ScriptablePhrases scriptablePhrases;
	[SerializeField]
	private Color groupColor = Color.green;
	[SerializeField]
	private Color allColor = Color.blue;
	[SerializeField]
	private Color errorColor = Color.red;
	[SerializeField]
	private CanvasGroup group;
	private RectTransform canvasTransform;
	[SerializeField]
	private float timeToCheck = 5f;
	[SerializeField]
	private float timetoHide;
	[SerializeField]
	private TextMeshProUGUI[] texts;
	[SerializeField]
	private TextMeshProUGUI typeLabel;
	[SerializeField]
	private TextMeshProUGUI[] phrases;
	/// <summary>
	/// Holds the untranslated phrase keys behind the four panel texts. The key is what goes over
	/// the network, so each receiver localizes it in its own language.
	/// </summary>
	private string[] phrasesIndex;
	[SerializeField]
	private GameObject phrasesPanel;
	private Coroutine co;
	private string userName;
	private bool isWriting;
	private bool writingAll;
	private int savedTeam;
	[SerializeField]
	private int messagesPenaltyCounter = 0;
	[SerializeField]
	private float penaltyTime = 30f;
	/// <summary>
	/// True while the penalty wait started by a blocked send is running.
	/// </summary>
	private bool reseting;
	private bool sendAllPhrase;

	private SavedPhrases savedPhrases = new SavedPhrases();

	void Awake ()
	{
		//Evitamos que se instancien mas de un chat
		if (instance != null && instance != this)
		{
			DestroyObject (this.gameObject);
		}
		else
		{
			instance = this;
			Init ();
		}
	}

	void Init ()
	{
		savedPhrases.Load (scriptablePhrases);
		phrasesIndex = new string[phrases.Length];

		//Hidden chat at the start
		group.alpha = 0;

		// Cached once, so a later name change is not seen by this chat.
		userName = SaveDataManager.Data.UserName;

		//Instantiate BadWordFilters
		Instantiate (badWordFilterPrefab);

		// Used only for its RectTransform; the stored value is not read again in this class.
		canvasTransform = group.GetComponent<RectTransform>();
	}

	public void SetTeam(int team) {
		savedTeam = team;
	}

	#region Chat Methods

	public void ChangeLocalPosition (Positions position) {
		
	}

	/// <summary>
	/// Works in two steps. While the panel is hidden, the key picks a phrase set and shows it.
	/// While the panel is shown, keys 1 to 4 send the matching phrase. Nothing happens while the
	/// pause canvas is visible.
	/// </summary>
	public void SendHotKey(int hotKeyNumber) {
		if (pauseCanvas.activeSelf)
			return;

		//Check message counter
		if (messagesPenaltyCounter >= 6 || reseting) {
			// Only the first blocked press schedules the reset. Later presses during the penalty
			// show the warning but do not extend the wait. For example, with the defaults, a
			// seventh send inside 5 s is refused for 30 s.
			if (!reseting) {
				reseting = true;
				Invoke ("ResetMessages", penaltyTime);
			}
			ShowNewText (ScriptLocalization.Gameplay.ChatTooManyMessages, ScriptLocalization.Gameplay.ChatPleaseWait.Replace ("[sec]", penaltyTime.ToString ()), errorColor);

			if (co != null) {
				StopCoroutine (co);
			}

			co = StartCoroutine (HideChat ());
		} else {
		
			if (phrasesPanel.activeSelf) {
				// Other key numbers leave the open panel as it is.
				if (hotKeyNumber >= 1 && hotKeyNumber <= 4) {
					string text = string.Empty;
					string index = string.Empty;
					switch (hotKeyNumber) {
					case 1:
						text = phrases [0].text;
						index = phrasesIndex [0];
						break;
					case 2:
						text = phrases [1].text;
						index = phrasesIndex [1];
						break;
					case 3:
						text = phrases [2].text;
						index = phrasesIndex [2];
						break;
					case 4:
						text = phrases [3].text;
						index = phrasesIndex [3];
						break;
					}

					Color colorToSay = groupColor;
					int teamToSay = savedTeam;

					if (sendAllPhrase) {
						colorToSay = allColor;
						// -1 addresses every player, as Rpc025SendChatMessage checks.
						teamToSay = -1;
					}

					photonView.RPC ("Rpc025SendChatMessage", PhotonTargets.Others, new object[]{teamToSay, userName, index});
					// Flushes the RPC now instead of waiting for Photon's next regular send.
					PhotonNetwork.SendOutgoingCommands ();
					ShowNewText (userName, text, colorToSay);

					//Count messages for penalty
					messagesPenaltyCounter += 1;
					// Gives a sliding window: each message stops counting timeToCheck seconds
					// after it was sent.
					Invoke ("DecreaseMessages", timeToCheck);

					phrasesPanel.SetActive (false);

					co = StartCoroutine (HideChat ());
				}
			} else {
				//Fade the chat
				group.DOKill();
				group.DOFade (1, 0.2f);

				// After the match ends, phrase set 4 is always shown, whatever key was pressed,
				// and it goes to everyone.
				if (Match.Instance.CurrentGameState == Match.GameState.Ended) {
					//Phrases for end menu
					phrases [0].text = ScriptLocalization.Get (ScriptablePhrases.prefix + savedPhrases.phrases [4] [0]);
					phrasesIndex [0] = savedPhrases.phrases [4] [0];
					phrases [1].text = ScriptLocalization.Get (ScriptablePhrases.prefix + savedPhrases.phrases [4] [1]);
					phrasesIndex [1] = savedPhrases.phrases [4] [1];
					phrases [2].text = ScriptLocalization.Get (ScriptablePhrases.prefix + savedPhrases.phrases [4] [2]);
					phrasesIndex [2] = savedPhrases.phrases [4] [2];
					phrases [3].text = ScriptLocalization.Get (ScriptablePhrases.prefix + savedPhrases.phrases [4] [3]);
					phrasesIndex [3] = savedPhrases.phrases [4] [3];

					//We need to change to send AllMessage
					sendAllPhrase = true;
				} else {
					//Set phrases
					phrases [0].text = ScriptLocalization.Get (ScriptablePhrases.prefix + savedPhrases.phrases [hotKeyNumber - 1] [0]);
					phrasesIndex [0] = savedPhrases.phrases [hotKeyNumber - 1] [0];
					phrases [1].text = ScriptLocalization.Get (ScriptablePhrases.prefix + savedPhrases.phrases [hotKeyNumber - 1] [1]);
					phrasesIndex [1] = savedPhrases.phrases [hotKeyNumber - 1] [1];
					phrases [2].text = ScriptLocalization.Get (ScriptablePhrases.prefix + savedPhrases.phrases [hotKeyNumber - 1] [2]);
					phrasesIndex [2] = savedPhrases.phrases [hotKeyNumber - 1] [2];
					phrases [3].text = ScriptLocalization.Get (ScriptablePhrases.prefix + savedPhrases.phrases [hotKeyNumber - 1] [3]);
					phrasesIndex [3] = savedPhrases.phrases [hotKeyNumber - 1] [3];

					// Key numbers map to rows one lower (key 3 loads row 2). Sets from keys 1 and
					// 2 go to the team, and those from keys 3 and 4 go to all players.
					if (hotKeyNumber == 1 || hotKeyNumber == 2) {
						sendAllPhrase = false;
					} else {
						sendAllPhrase = true;
					}
				}
				phrasesPanel.SetActive (true);

				// Stops a pending hide, so the chat stays visible while a choice is open.
				if (co != null) {
					StopCoroutine (co);
				}
			}
		}
	}

	/// <summary>
	/// Waits timetoHide seconds, then fades the chat out over one second. Callers stop the previous
	/// coroutine before starting a new one, so only the latest timer hides the chat.
	/// </summary>
	IEnumerator HideChat ()
	{
		yield return new WaitForSeconds (timetoHide);
		group.DOFade (0, 1f);
	}

	void ShowNewText (string username, string newText, Color color)
	{
		//Check for bad words
		string lastText = newText;
		// The filter is on unless the preference is stored as 0.
		if (System.Convert.ToBoolean(PlayerPrefs.GetInt("BadWordFilter", 1))) {
			for (int i = 0; i < managers.Length; i++) {
				// Each manager filters the output of the previous one.
				lastText = Crosstales.BWF.BWFManager.ReplaceAll (lastText, managers [i], testSources);
			}
		}

		// The wrapping color tags and the space add 18 characters, so the 55-character check below
		// triggers once the clean name and text together reach 37.
		string fullMessage = "<#FFA41D>" + SaveData.GetCleanUserName (username) + "</color> " + lastText;

		//Move old texts up.
		for (int i = texts.Length - 2; i >= 0; --i) {
			texts [i + 1].text = texts [i].text;
			texts [i + 1].color = texts [i].color;
		}

		//Check if we need two texts for one
		if (fullMessage.Length >= 55) {
			for (int i = texts.Length - 2; i >= 0; --i) {
				texts [i + 1].text = texts [i].text;
				texts [i + 1].color = texts [i].color;
			}
		}

		//Set text
		if (fullMessage.Length >= 55) {
			texts [0].text = lastText;
			texts [0].color = color;
			texts [1].text = SaveData.GetCleanUserName (username) + ":";
			texts [1].color = color;
		} else {
			texts [0].text = fullMessage;
			texts [0].color = color;
		}

	}

	#endregion

	#region Setters - Getters

	public bool IsWriting () {
		return isWriting;
	}

	#endregion

	#region MessagePenalty

	void ResetMessages () {
		messagesPenaltyCounter = 0;
		reseting = false;
	}

	void DecreaseMessages () {
		messagesPenaltyCounter -= 1;
	}

	#endregion

	#region Photon RPCs

	[PunRPC]
	protected void Rpc025SendChatMessage (int team, string name, string text)
	{	
		// Messages for another team are dropped without showing or fading anything.
		if (team == -1 || team == savedTeam) {
			//Fade the chat
			this.group.DOKill();
			this.group.DOFade(1, 0.2f);

			if (team == -1) {
				ShowNewText (name, ScriptLocalization.Get (ScriptablePhrases.prefix + text), allColor);
			}
			else if (team == savedTeam) {
				ShowNewText (name, ScriptLocalization.Get (ScriptablePhrases.prefix + text), groupColor);
			}

			//Check if we are writing
			if (!isWriting) {

				if (this.co != null)
				{
					StopCoroutine (this.co);
				}

				this.co = StartCoroutine (this.HideChat ());
			}
		}
	}

	#endregion
}
