/*
 * Drives one player's talent-pick panel through three rounds, writing each pick into the hero's
 * talentManager build flags and announcing when a round's picks are complete. InitializePanels
 * runs once per player to bind the buttons to that player's pad and reset the talent offset.
 * AssignRoundValues then fills the buttons, names, sprites and previous-pick slots for one tier,
 * and Show binds the hover and press handlers and clears the button states. Hovering calls
 * HighlightTalent to show a description, and pressing calls SelectTalent, which counts down the
 * remaining picks and raises onPlayerTalentsSelected through TalentsSelected. The tier, hero, pick
 * count and first-pick flag are shared state set by AssignRoundValues and read by the other
 * methods, and BlockWindow freezes selection until the next Show.
 */
using DG.Tweening;
using PixelCustomMenuSystem;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One panel per player. Each round shows one tier (Basics, then Ultimates, then Special) and
/// raises onPlayerTalentsSelected once that tier's picks are complete: two picks for Basics and
/// Ultimates, one for Special.
/// </summary>
public class PanelTalentSelector : GenericWindowController
{
	/// <summary>
	/// Supplies the per-hero titles, sprites and descriptions; GetTalentByIndex maps a flat index,
	/// shifted by roundOffset, to a talent name.
	/// </summary>
	[SerializeField] private TalentData talentData;
	/// <summary>
	/// Six buttons in TalentButtonTypes order: indices 0 to 3 serve Basics and Ultimates, 4 and 5
	/// serve Special. InitializePanels rebuilds each one's press action.
	/// </summary>
	[SerializeField] private VisualElementController[] talentButtons;
	[SerializeField] private TextMeshProUGUI playerName;
	/// <summary>
	/// Indexed in step with talentButtons, so AssignRoundValues assumes both arrays cover the same
	/// six slots.
	/// </summary>
	[SerializeField] private GameObject[] talentGameObjects;
	[SerializeField] private Image[] talentImages;
	[SerializeField] private TextMeshProUGUI[] talentNames;
	/// <summary>
	/// Slots 0 to 3 show the defensive basic, offensive basic, defensive ultimate and offensive
	/// ultimate already picked, in that order.
	/// </summary>
	[SerializeField] private GameObject[] prevSelectedTalentGameObjects;
	[SerializeField] private Image[] prevSelectedTalentImages;
	[SerializeField] private GameObject prevSelectedTalentPanel;
	[SerializeField] private TextMeshProUGUI selectedTalentDescription;
	[SerializeField] private TextMeshProUGUI remainingTalents;
	/// <summary>
	/// Entries 0 and 1 are lit for the two-pick tiers, and entry 2 alone for the Special tier.
	/// </summary>
	[SerializeField] private GameObject[] currentTalentsBackground;
	[SerializeField] private GameObject remainingTalentsArrow;

	/// <summary>
	/// Subscribers receive the player number of the hero whose round has just been completed.
	/// </summary>
	public delegate void PlayerTalentsSelected(int playerNumber);
	public event PlayerTalentsSelected onPlayerTalentsSelected;

	/// <summary>
	/// The order matches the talentButtons indices 0 to 5, which Show binds by position.
	/// </summary>
	public enum TalentButtonTypes
	{
		Offensive1, 
		Offensive2,
		Defensive1,
		Defensive2,
		Special1, 
		Special2
	}

	private int currentPlayerNumber = 0;
	/// <summary>
	/// Set by the first pick of a two-pick round and cleared by AssignRoundValues; a press made
	/// while it is true completes the round.
	/// </summary>
	private bool hasOtherTalentSelected = false;
	/// <summary>
	/// Offset into talentData.GetTalentByIndex. It is reset in InitializePanels and grows by 4 for
	/// each Basics or Ultimates round, so Basics reads indices 0 to 3 and Ultimates reads 4 to 7.
	/// </summary>
	private int roundOffset = 0;

	/// <summary>
	/// The hero whose talentManager flags are written. It is set per round by AssignRoundValues, so
	/// SelectTalent and HighlightTalent need that call first.
	/// </summary>
	private HeroCharacter currentHero;
	private TalentsToShow currentTalents;
	/// <summary>
	/// SelectTalent and HighlightTalent only test for Basics, so for buttons 0 to 3 both Ultimates
	/// and Special take the Ultimate branch.
	/// </summary>
	public enum TalentsToShow
	{
		Basics,
		Ultimates,
		Special
	}

	/// <summary>
	/// Four paired buttons (two offensive, two defensive) serve Basics and Ultimates, and the two
	/// special buttons follow them at indices 4 and 5.
	/// </summary>
	private const int NORMAL_BUTTONS_LENGTH = 4;
	private const int SPECIAL_BUTTONS_LENGTH = 2;

	/// <summary>
	/// Picks left this round. AssignRoundValues sets it to 2 or 1, each accepted press lowers it by
	/// one, and remainingTalents shows it; at 0 the arrow is hidden.
	/// </summary>
	private int remainingTalentsIndex;
	/// <summary>
	/// Cleared by Show and set by BlockWindow; while it is true SelectTalent ignores presses.
	/// </summary>
	private bool isTalentSelectionOver = false;

	public override void Show(UIManager uiManager)
	{
		base.Show(uiManager);

		// Each binding is stored in the base class's subscribedEvents list, with hover mapped to
		// HighlightTalent and press to SelectTalent for the button's enum value.
		EventActionListHelper.AddAndBindToAction(subscribedEvents, () => {
			HighlightTalent(TalentButtonTypes.Offensive1);
		}, talentButtons[0].onHoverEvent);
		EventActionListHelper.AddAndBindToAction(subscribedEvents, () => {
			SelectTalent(TalentButtonTypes.Offensive1);
		}, talentButtons[0].onPressEvent);

		EventActionListHelper.AddAndBindToAction(subscribedEvents, () => {
			HighlightTalent(TalentButtonTypes.Offensive2);
		}, talentButtons[1].onHoverEvent);
		EventActionListHelper.AddAndBindToAction(subscribedEvents, () => {
			SelectTalent(TalentButtonTypes.Offensive2);
		}, talentButtons[1].onPressEvent);

		EventActionListHelper.AddAndBindToAction(subscribedEvents, () => {
			HighlightTalent(TalentButtonTypes.Defensive1);
		}, talentButtons[2].onHoverEvent);
		EventActionListHelper.AddAndBindToAction(subscribedEvents, () => {
			SelectTalent(TalentButtonTypes.Defensive1);
		}, talentButtons[2].onPressEvent);

		EventActionListHelper.AddAndBindToAction(subscribedEvents, () => {
			HighlightTalent(TalentButtonTypes.Defensive2);
		}, talentButtons[3].onHoverEvent);
		EventActionListHelper.AddAndBindToAction(subscribedEvents, () => {
			SelectTalent(TalentButtonTypes.Defensive2);
		}, talentButtons[3].onPressEvent);

		EventActionListHelper.AddAndBindToAction(subscribedEvents, () => {
			HighlightTalent(TalentButtonTypes.Special1);
		}, talentButtons[4].onHoverEvent);
		EventActionListHelper.AddAndBindToAction(subscribedEvents, () => {
			SelectTalent(TalentButtonTypes.Special1);
		}, talentButtons[4].onPressEvent);

		EventActionListHelper.AddAndBindToAction(subscribedEvents, () => {
			HighlightTalent(TalentButtonTypes.Special2);
		}, talentButtons[5].onHoverEvent);
		EventActionListHelper.AddAndBindToAction(subscribedEvents, () => {
			SelectTalent(TalentButtonTypes.Special2);
		}, talentButtons[5].onPressEvent);

		// Starts on the first visible button of the tier so a description shows at once, since
		// AssignRoundValues cleared the text.
		if (currentTalents == TalentsToShow.Basics || currentTalents == TalentsToShow.Ultimates)
		{
			HighlightTalent(TalentButtonTypes.Offensive1);
		}
		else
		{
			HighlightTalent(TalentButtonTypes.Special1);
		}

		// Clears the block and equipped state left on the buttons by the previous round's picks.
		foreach (VisualElementController button in talentButtons)
		{
			button.ChangeBlockState(false);
			button.ChangeEquippedState(false);
		}

		// Reopens selection after a BlockWindow call from the previous round.
		isTalentSelectionOver = false;
	}

	/// <summary>
	/// playerNumber is 1-based, because CurrentHeroSelections is read at playerNumber - 1. A
	/// padIndex outside 1 to 4 leaves activeControllers and the button input unchanged.
	/// </summary>
	public void InitializePanels(int playerNumber, GameSettings gameSettings)
	{
		// Resetting here makes each newly initialised player start again from Basics indices 0 to
		// 3.
		roundOffset = 0;

		for (int i = 0; i < talentGameObjects.Length; i++)
		{
			talentGameObjects[i].SetActive(false);
		}

		// playerNumber 0 or one past the selections list indexes out of range and throws before
		// anything else is set.
		playerName.text = SaveData.GetCleanUserName(GameNetworkManager.Instance.CurrentHeroSelections[playerNumber - 1].playerName);

		switch (GameNetworkManager.Instance.CurrentHeroSelections[playerNumber - 1].padIndex)
		{
			case 1: activeControllers = WindowController.ControllerNumber.One; break;
			case 2: activeControllers = WindowController.ControllerNumber.Two; break;
			case 3: activeControllers = WindowController.ControllerNumber.Three; break;
			case 4: activeControllers = WindowController.ControllerNumber.Four; break;
		}

		// Each button is rebuilt with a single Pressed action bound to this player's pad default
		// action, so another pad cannot press it. Only pad 1 also takes the mouse.
		for (int i = 0; i < talentButtons.Length; i++)
		{
			// Replaces whatever action config the button had from the scene, so the same panel can
			// be reused for another player.
			talentButtons[i].actionConfig = new VisualElementController.ActionConfig[1]
			{
				new VisualElementController.ActionConfig()
				{
					stateToGo = VisualElementController.States.Pressed,
					actionArray = new ActionArray()
					{
						inputAction = new InputAction.InputActionTypes[1]
					}
				}
			};

			// Same padIndex switch as above; a value outside 1 to 4 leaves the input entry at its
			// default value and bindMouse unchanged.
			switch (GameNetworkManager.Instance.CurrentHeroSelections[playerNumber - 1].padIndex)
			{
				case 1: talentButtons[i].actionConfig[0].actionArray.inputAction[0] = InputAction.InputActionTypes.OnController1DefaultAction; bindMouse = true; break;
				case 2: talentButtons[i].actionConfig[0].actionArray.inputAction[0] = InputAction.InputActionTypes.OnController2DefaultAction; bindMouse = false; break;
				case 3: talentButtons[i].actionConfig[0].actionArray.inputAction[0] = InputAction.InputActionTypes.OnController3DefaultAction; bindMouse = false; break;
				case 4: talentButtons[i].actionConfig[0].actionArray.inputAction[0] = InputAction.InputActionTypes.OnController4DefaultAction; bindMouse = false; break;
			}

			talentButtons[i].actionConfig[0].actionArray.triggerAction =new TriggerAction.TriggerActionTypes[0];
		}

		// Stored for this panel only; TalentsSelected does not read it.
		currentPlayerNumber = playerNumber;
	}

	/// <summary>
	/// Hides every button and then shows only this tier's subset. Call it before Show, because Show
	/// reads currentTalents.
	/// </summary>
	public void AssignRoundValues(HeroCharacter hero, TalentsToShow talents)
	{
		// Reset so the first pick of the new round is not counted as the second pick of the old
		// one.
		hasOtherTalentSelected = false;
		currentTalents = talents;
		currentHero = hero;

		for (int i = 0; i < talentGameObjects.Length; i++)
		{
			talentGameObjects[i].SetActive(false);
		}

		// Hiding every button first means a Special round after Ultimates shows only buttons 4 and
		// 5.
		for (int i = 0; i < talentButtons.Length; i++)
		{
			talentButtons[i].gameObject.SetActive(false);
		}

		switch (talents)
		{
			case TalentsToShow.Basics:
				// This yields 4 only when talentGameObjects holds six entries, matching the six
				// buttons.
				for (int i = 0; i < talentGameObjects.Length - SPECIAL_BUTTONS_LENGTH; i++)
				{
					talentButtons[i].gameObject.SetActive(true);
					talentGameObjects[i].SetActive(true);
				}

				for (int i = 0; i < prevSelectedTalentGameObjects.Length; i++)
				{
					prevSelectedTalentGameObjects[i].SetActive(false);
				}

				// Only slots 0 to 3 get names and sprites; with roundOffset 0 this reads indices 0
				// to 3.
				for (int i = 0; i < NORMAL_BUTTONS_LENGTH; i++)
				{
					talentNames[i].text = talentData.GetTalentTitle(currentHero.GetCharacterName(), talentData.GetTalentByIndex(i + roundOffset));
					talentImages[i].sprite = talentData.GetTalentSprite(currentHero.GetCharacterName(), talentData.GetTalentByIndex(i + roundOffset));
				}

				// Calling this again for a tier without InitializePanels shifts the talents shown
				// by another 4.
				roundOffset += NORMAL_BUTTONS_LENGTH;
				prevSelectedTalentPanel.SetActive(false);

				// Two picks: one from the offensive pair and one from the defensive pair.
				remainingTalentsIndex = 2;
				remainingTalents.text = remainingTalentsIndex.ToString();

				currentTalentsBackground[0].SetActive(true);
				currentTalentsBackground[1].SetActive(true);
				currentTalentsBackground[2].SetActive(false);

			break;
			case TalentsToShow.Ultimates:
				for (int i = 0; i < talentGameObjects.Length - SPECIAL_BUTTONS_LENGTH; i++)
				{
					talentGameObjects[i].SetActive(true);
					talentButtons[i].gameObject.SetActive(true);
				}

				// A previous-pick slot is shown when either build flag is set. Its sprite uses
				// build 1 if set and build 2 otherwise.
				prevSelectedTalentGameObjects[0].gameObject.SetActive(currentHero.talentManager.build1BasicDefensive || currentHero.talentManager.build2BasicDefensive);
				prevSelectedTalentImages[0].sprite = talentData.GetTalentSprite(currentHero.GetCharacterName(), currentHero.talentManager.build1BasicDefensive ? TalentData.TalentName.DefensiveBasic1 : TalentData.TalentName.DefensiveBasic2);

				prevSelectedTalentGameObjects[1].gameObject.SetActive(currentHero.talentManager.build1BasicOffensive || currentHero.talentManager.build2BasicOffensive);
				prevSelectedTalentImages[1].sprite = talentData.GetTalentSprite(currentHero.GetCharacterName(), currentHero.talentManager.build1BasicOffensive ? TalentData.TalentName.OffensiveBasic1 : TalentData.TalentName.OffensiveBasic2);

				// The ultimate slots stay hidden in this tier; only the Basics picks are shown.
				prevSelectedTalentGameObjects[2].gameObject.SetActive(false);
				prevSelectedTalentGameObjects[3].gameObject.SetActive(false);

				prevSelectedTalentPanel.SetActive(true);

				// After a Basics round roundOffset is 4, so this reads indices 4 to 7 and leaves
				// the offset at 8.
				for (int i = 0; i < NORMAL_BUTTONS_LENGTH; i++)
				{
					talentNames[i].text = talentData.GetTalentTitle(currentHero.GetCharacterName(), talentData.GetTalentByIndex(i + roundOffset));
					talentImages[i].sprite = talentData.GetTalentSprite(currentHero.GetCharacterName(), talentData.GetTalentByIndex(i + roundOffset));
				}

				roundOffset += NORMAL_BUTTONS_LENGTH;

				remainingTalentsIndex = 2;
				remainingTalents.text = remainingTalentsIndex.ToString();

				currentTalentsBackground[0].SetActive(true);
				currentTalentsBackground[1].SetActive(true);
				currentTalentsBackground[2].SetActive(false);

			break;
			case TalentsToShow.Special:
				// Starting at index 4 shows only the two special buttons and their objects.
				for (int i = NORMAL_BUTTONS_LENGTH; i < talentGameObjects.Length; i++)
				{
					talentGameObjects[i].SetActive(true);
					talentButtons[i].gameObject.SetActive(true);
				}

				prevSelectedTalentGameObjects[0].gameObject.SetActive(currentHero.talentManager.build1BasicDefensive || currentHero.talentManager.build2BasicDefensive);
				prevSelectedTalentImages[0].sprite = talentData.GetTalentSprite(currentHero.GetCharacterName(), currentHero.talentManager.build1BasicDefensive ? TalentData.TalentName.DefensiveBasic1 : TalentData.TalentName.DefensiveBasic2);

				prevSelectedTalentGameObjects[1].gameObject.SetActive(currentHero.talentManager.build1BasicOffensive || currentHero.talentManager.build2BasicOffensive);
				prevSelectedTalentImages[1].sprite = talentData.GetTalentSprite(currentHero.GetCharacterName(), currentHero.talentManager.build1BasicOffensive ? TalentData.TalentName.OffensiveBasic1 : TalentData.TalentName.OffensiveBasic2);

				// Slots 2 and 3 add the ultimates picked in the previous round, using the same
				// build-1-first rule for the sprite.
				prevSelectedTalentGameObjects[2].gameObject.SetActive(currentHero.talentManager.build1UltimateDefensive || currentHero.talentManager.build2UltimateDefensive);
				prevSelectedTalentImages[2].sprite = talentData.GetTalentSprite(currentHero.GetCharacterName(), currentHero.talentManager.build1UltimateDefensive ? TalentData.TalentName.DefensiveUltimate1 : TalentData.TalentName.DefensiveUltimate2);

				prevSelectedTalentGameObjects[3].gameObject.SetActive(currentHero.talentManager.build1UltimateOffensive || currentHero.talentManager.build2UltimateOffensive);
				prevSelectedTalentImages[3].sprite = talentData.GetTalentSprite(currentHero.GetCharacterName(), currentHero.talentManager.build1UltimateOffensive ? TalentData.TalentName.OffensiveUltimate1 : TalentData.TalentName.OffensiveUltimate2);

				prevSelectedTalentPanel.SetActive(true);

				for (int i = NORMAL_BUTTONS_LENGTH; i < talentNames.Length; i++)
				{
					// This does not use roundOffset. For i = 4 and 5 it reads indices 8 and 9.
					talentNames[i].text = talentData.GetTalentTitle(currentHero.GetCharacterName(), talentData.GetTalentByIndex(i + NORMAL_BUTTONS_LENGTH));
				}

				for (int i = NORMAL_BUTTONS_LENGTH; i < talentImages.Length; i++)
				{
					talentImages[i].sprite = talentData.GetTalentSprite(currentHero.GetCharacterName(), talentData.GetTalentByIndex(i + NORMAL_BUTTONS_LENGTH));
				}

				// Special takes one pick, so the single press raises the event straight away.
				remainingTalentsIndex = 1;
				remainingTalents.text = remainingTalentsIndex.ToString();

				currentTalentsBackground[0].SetActive(false);
				currentTalentsBackground[1].SetActive(false);
				currentTalentsBackground[2].SetActive(true);
			break;
		}

		// Show refills this with the highlighted button's description.
		selectedTalentDescription.text = string.Empty;

		remainingTalentsArrow.SetActive(true);

		// Clears the equipped mark on each view, including hidden buttons; Show separately clears
		// the controller's equipped and block states.
		foreach (VisualElementController button in talentButtons)
		{
			button.GetComponent<VisualElementView>().ChangeEquippedState(false);
		}
	}

	/// <summary>
	/// From here until the next Show, SelectTalent returns without changing anything.
	/// </summary>
	public void BlockWindow()
	{
		isTalentSelectionOver = true;
	}

	/// <summary>
	/// The buttons of a pair are 0-1 (offensive), 2-3 (defensive) and 4-5 (special). Picking one
	/// sets its build flag, clears the other's, and blocks both. Any tier other than Basics writes
	/// the Ultimate flags.
	/// </summary>
	public void SelectTalent(TalentButtonTypes talentButtonType)
	{
		if (isTalentSelectionOver)
		{
			return;
		}

		// Counts every accepted press, so in a two-pick round the value goes 2, 1, 0 and reaches 0
		// on the pick that raises the event.
		remainingTalentsIndex--;

		remainingTalents.text = remainingTalentsIndex.ToString();

		if (remainingTalentsIndex == 0)
		{
			remainingTalentsArrow.SetActive(false);
		}

		// Each case sets one flag of its pair true and the other false, so for that slot only one
		// of build 1 and build 2 is ever set by a pick.
		switch (talentButtonType)
		{
			case TalentButtonTypes.Offensive1: 
				
				if (currentTalents == TalentsToShow.Basics) 
				{ 
					currentHero.talentManager.build1BasicOffensive = true;
					currentHero.talentManager.build2BasicOffensive = false;
				} 
				else
				{ 
					currentHero.talentManager.build1UltimateOffensive = true;
					currentHero.talentManager.build2UltimateOffensive = false;
				} 

				// This case blocks the pair before raising the event; the other five cases raise
				// it first, so a handler runs while their pair is still unblocked.
				talentButtons[0].ChangeBlockState(true);
				talentButtons[1].ChangeBlockState(true);
				talentButtons[0].GetComponent<VisualElementView>().ChangeEquippedState(true);
				
				// The first pick only marks hasOtherTalentSelected. The second pick of the round
				// raises the event.
				if (hasOtherTalentSelected)
				{
					TalentsSelected();
				}
				else
				{
					hasOtherTalentSelected = true;
				}

			break;
			case TalentButtonTypes.Offensive2:
				
				if (currentTalents == TalentsToShow.Basics) 
				{ 
					currentHero.talentManager.build2BasicOffensive = true;
					currentHero.talentManager.build1BasicOffensive = false;
				} 
				else
				{ 
					currentHero.talentManager.build2UltimateOffensive = true;
					currentHero.talentManager.build1UltimateOffensive = false;
				} 

				// For example Defensive1 then Offensive2: the first press sets
				// hasOtherTalentSelected and this second press raises the event with
				// remainingTalentsIndex at 0.
				if (hasOtherTalentSelected)
				{
					TalentsSelected();
				}
				else
				{
					hasOtherTalentSelected = true;
				}

				talentButtons[0].ChangeBlockState(true);
				talentButtons[1].ChangeBlockState(true);
				talentButtons[1].GetComponent<VisualElementView>().ChangeEquippedState(true);
				
				break;
			case TalentButtonTypes.Defensive1:

				if (currentTalents == TalentsToShow.Basics) 
				{ 
					currentHero.talentManager.build1BasicDefensive = true;
					currentHero.talentManager.build2BasicDefensive = false;
				} 
				else
				{ 
					currentHero.talentManager.build1UltimateDefensive = true;
					currentHero.talentManager.build2UltimateDefensive = false;
				} 

				if (hasOtherTalentSelected)
				{
					TalentsSelected();
				}
				else
				{
					hasOtherTalentSelected = true;
				}

				talentButtons[2].ChangeBlockState(true);
				talentButtons[3].ChangeBlockState(true);
				talentButtons[2].GetComponent<VisualElementView>().ChangeEquippedState(true);

				break;
			case TalentButtonTypes.Defensive2:
				
				if (currentTalents == TalentsToShow.Basics) 
				{ 
					currentHero.talentManager.build2BasicDefensive = true;
					currentHero.talentManager.build1BasicDefensive = false;
				} 
				else
				{ 
					currentHero.talentManager.build2UltimateDefensive = true;
					currentHero.talentManager.build1UltimateDefensive = false;
				} 

				if (hasOtherTalentSelected)
				{
					TalentsSelected();
				}
				else
				{
					hasOtherTalentSelected = true;
				}

				talentButtons[2].ChangeBlockState(true);
				talentButtons[3].ChangeBlockState(true);
				talentButtons[3].GetComponent<VisualElementView>().ChangeEquippedState(true);
			
				break;
			case TalentButtonTypes.Special1:

				// A Special round has one pick, so hasOtherTalentSelected is not consulted and the
				// event fires on this press.
				currentHero.talentManager.build1Special = true;
				currentHero.talentManager.build2Special = false;

				TalentsSelected();

				talentButtons[4].ChangeBlockState(true);
				talentButtons[5].ChangeBlockState(true);
				talentButtons[4].GetComponent<VisualElementView>().ChangeEquippedState(true);

				break;
			case TalentButtonTypes.Special2:

				currentHero.talentManager.build2Special = true;
				currentHero.talentManager.build1Special = false;

				TalentsSelected();

				talentButtons[4].ChangeBlockState(true);
				talentButtons[5].ChangeBlockState(true);
				talentButtons[5].GetComponent<VisualElementView>().ChangeEquippedState(true);

				break;
		}
	}

	/// <summary>
	/// Only shows the description. For buttons 0 to 3, any tier other than Basics maps to the
	/// Ultimate talent names.
	/// </summary>
	public void HighlightTalent(TalentButtonTypes talentButtonType)
	{
		// None remains only if the value matches no case, and the description is then looked up
		// for None.
		TalentData.TalentName talentNameToHightlight = TalentData.TalentName.None;

		switch (talentButtonType)
		{
			case TalentButtonTypes.Offensive1:

				if (currentTalents == TalentsToShow.Basics)
				{
					talentNameToHightlight = TalentData.TalentName.OffensiveBasic1;
				}

				else
				{
					talentNameToHightlight = TalentData.TalentName.OffensiveUltimate1;
				}
				break;
			case TalentButtonTypes.Offensive2:

				if (currentTalents == TalentsToShow.Basics)
				{
					talentNameToHightlight = TalentData.TalentName.OffensiveBasic2;
				}

				else
				{
					talentNameToHightlight = TalentData.TalentName.OffensiveUltimate2;
				}
				break;
			case TalentButtonTypes.Defensive1:

				if (currentTalents == TalentsToShow.Basics)
				{
					talentNameToHightlight = TalentData.TalentName.DefensiveBasic1;
				}

				else
				{
					talentNameToHightlight = TalentData.TalentName.DefensiveUltimate1;
				}

				break;
			case TalentButtonTypes.Defensive2:

				if (currentTalents == TalentsToShow.Basics)
				{
					talentNameToHightlight = TalentData.TalentName.DefensiveBasic2;
				}

				else
				{
					talentNameToHightlight = TalentData.TalentName.DefensiveUltimate2;
				}
				break;
			case TalentButtonTypes.Special1:
				talentNameToHightlight = TalentData.TalentName.Special1;
				break;
			case TalentButtonTypes.Special2:
				talentNameToHightlight = TalentData.TalentName.Special2;
				break;
		}

		// Reads currentHero, so a hover before AssignRoundValues has run has no hero to look up.
		selectedTalentDescription.text = talentData.GetTalentDescription(currentHero.GetCharacterName(), talentNameToHightlight);
	}

	/// <summary>
	/// Passes the hero's own player number, not currentPlayerNumber.
	/// </summary>
	void TalentsSelected()
	{
		// With no subscribers the completed round is reported nowhere, but the build flags are
		// already written.
		if (onPlayerTalentsSelected != null)
		{
			onPlayerTalentsSelected(currentHero.GetPlayerNumber());
		}
	}
}
