/*
 * Shows and hides 3D hero models for character selection when GameAction events arrive, using a
 * grid indexed by [player row, hero index]. Initialize must run before any event; it caches
 * transition and pick effect controllers for every column except the last, the Random slot at
 * HeroNames.NumCharacters. EnableModel opens a one-second transition window for each player. A
 * pick that arrives inside that window is deferred by a coroutine that polls every 0.1 s until the
 * window ends. The disable, pick and skin handlers move the player index down by GetOffset: 0 rows
 * for two-player selections and 2 otherwise.
 */
using EditorTools;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class Menu3DCharacterSelection : MonoBehaviour
{
    /// <summary>
    /// The number of rows comes from Initialize, but the per-player flags and coroutines are sized
    /// for six rows in Awake.
    /// </summary>
    private GameObject[,] characterSelectionModels;
    private CharacterTransitionEffectController[,] transitionEffectControllers;
    private CharacterPickedEffectController[,] pickedEffectControllers;
    private ParticleSystem[] transitionParticleSystems;
    private GameObject[] pickParticleGameObjects;

    private Coroutine[] transitionCoroutine;
    private Coroutine[] pickEffectCoroutine;

    bool[] isTransitionEffectActive;
    bool[] isPickEffectApplied;

    /// <summary>
    /// OnDestroy removes exactly these listeners, so a destroyed instance no longer receives the
    /// events.
    /// </summary>
    private void Awake()
    {
        PixelCustomMenuSystem.GameAction.onEnableHeroModelCharSelect.AddListener(EnableModel);
        PixelCustomMenuSystem.GameAction.onDisableHeroModelCharSelect.AddListener(DisableModel);
        PixelCustomMenuSystem.GameAction.onLeaveCharacterSelection.AddListener(DisableAllModels);
        PixelCustomMenuSystem.GameAction.onInitializeOfflineSkins.AddListener(InitializeOfflineSkinSets);
        PixelCustomMenuSystem.GameAction.onMatchFoundOnMenu.AddListener(InitializeOnlineCharacterSelectionSkins);
        PixelCustomMenuSystem.GameAction.onPickHero.AddListener(PickHeroEffect);
        PixelCustomMenuSystem.GameAction.onUnPickHero.AddListener(DisablePickHeroEffect);

        isTransitionEffectActive = new bool[6];
        isPickEffectApplied = new bool[6];
        transitionCoroutine = new Coroutine[6];
        pickEffectCoroutine = new Coroutine[6];
    }

    private void OnDestroy()
    {
        PixelCustomMenuSystem.GameAction.onEnableHeroModelCharSelect.RemoveListener(EnableModel);
        PixelCustomMenuSystem.GameAction.onDisableHeroModelCharSelect.RemoveListener(DisableModel);
        PixelCustomMenuSystem.GameAction.onLeaveCharacterSelection.RemoveListener(DisableAllModels);
        PixelCustomMenuSystem.GameAction.onInitializeOfflineSkins.RemoveListener(InitializeOfflineSkinSets);
        PixelCustomMenuSystem.GameAction.onMatchFoundOnMenu.RemoveListener(InitializeOnlineCharacterSelectionSkins);
        PixelCustomMenuSystem.GameAction.onPickHero.RemoveListener(PickHeroEffect);
        PixelCustomMenuSystem.GameAction.onUnPickHero.RemoveListener(DisablePickHeroEffect);
    }

    /// <summary>
    /// Both controller grids have one column fewer than the model grid, so the Random column has no
    /// controllers.
    /// </summary>
    public void Initialize(GameObject[,] characterSelectionModels, ParticleSystem[] transitionParticleSystems, GameObject[] pickParticleRefs)
    {
        this.characterSelectionModels = characterSelectionModels;
        transitionEffectControllers = new CharacterTransitionEffectController[characterSelectionModels.GetLength(0), characterSelectionModels.GetLength(1)-1];
        this.transitionParticleSystems = transitionParticleSystems;
        pickedEffectControllers = new CharacterPickedEffectController[characterSelectionModels.GetLength(0), characterSelectionModels.GetLength(1)-1];
        this.pickParticleGameObjects = pickParticleRefs;

        for (int currentRow = 0; currentRow < characterSelectionModels.GetLength(0); currentRow++)
        {
            for(int currentCol = 0; currentCol < characterSelectionModels.GetLength(1)-1; currentCol++)
            {
                transitionEffectControllers[currentRow, currentCol] = characterSelectionModels[currentRow, currentCol].GetComponent<CharacterTransitionEffectController>();
                pickedEffectControllers[currentRow, currentCol] = characterSelectionModels[currentRow, currentCol].GetComponent<CharacterPickedEffectController>();
            }
        }
    }

    /// <summary>
    /// The row is player as given, not shifted by GetOffset. An already active model returns early,
    /// with no sound and no restart of the window.
    /// </summary>
    private void EnableModel(int player, int heroIndex, bool isFromFinalSelection)
    {
        if (characterSelectionModels[player, heroIndex].activeSelf)
            return;

        characterSelectionModels[player, heroIndex].SetActive(true);

        Cloth[] clothComponents = characterSelectionModels[player, heroIndex].GetComponentsInChildren<Cloth>();
        // DelayCloth turns the cloth components on 0.1 s after the model is activated.
        StartCoroutine(DelayCloth(clothComponents));

        // A final selection only shows the model, with no sound, transition or window.
        if (isFromFinalSelection)
            return;

        SoundManager.Instance.PlayOneShotSound(SoundManager.SoundType.MenuChangeEffect);

        if(heroIndex != HeroNames.NumCharacters) // random character does not have transition effect
            transitionEffectControllers[player, heroIndex].SetTransition(true);

        // Restarting the coroutine resets the full second on every change. For example, switching
        // heroes at 0 s and again at 0.6 s keeps the flag true until 1.6 s.
        isTransitionEffectActive[player] = true;
        if(transitionCoroutine[player] != null)
        {
            StopCoroutine(transitionCoroutine[player]);
        }
        transitionCoroutine[player] = StartCoroutine(TransitionEffect(player));
        transitionParticleSystems[player].Play();
    }

    IEnumerator TransitionEffect(int player)
    {
        yield return new WaitForSeconds(1);
        isTransitionEffectActive[player] = false;
    }

    /// <summary>
    /// Hides the model and ends its transition, but leaves the window flag and its coroutine
    /// running.
    /// </summary>
    private void DisableModel(int player, int heroIndex, bool isFromFinalSelection)
    {
        int numberOfPlayers = GameNetworkManager.Instance.CurrentGlobalSelection.numberOfPlayers;
        int offset = GetOffset(numberOfPlayers);
        characterSelectionModels[player + offset, heroIndex].SetActive(false);

        if (isFromFinalSelection)
            return;

        if (heroIndex != HeroNames.NumCharacters) // random character does not have transition effect
            transitionEffectControllers[player + offset, heroIndex].SetTransition(false);
    }

    /// <summary>
    /// isPickEffectApplied blocks repeated picks until DisablePickHeroEffect clears it. A heroIndex
    /// of -2 skips the hero controller but still shows the pick particles.
    /// </summary>
    private void PickHeroEffect(int player, int heroIndex)
    {
        EditorTools.EditorDebug.Log("Player: " + player + " picked hero: " + heroIndex);

        int numberOfPlayers = GameNetworkManager.Instance.CurrentGlobalSelection.numberOfPlayers;
        int offset = GetOffset(numberOfPlayers);

        player += offset;

        if (isPickEffectApplied[player])
            return;

        isPickEffectApplied[player] = true;
        if(!isTransitionEffectActive[player])
        {
            if(heroIndex != -2)
            {
                pickedEffectControllers[player, heroIndex].SetPick();
            }
            pickParticleGameObjects[player].SetActive(true);
        }
        else
        {
            pickEffectCoroutine[player] = StartCoroutine(PickHeroEffectCoroutine(player, heroIndex));
        }
        
    }

    /// <summary>
    /// Stopping the deferred coroutine keeps a pick effect from appearing after the unpick.
    /// </summary>
    private void DisablePickHeroEffect(int player)
    {
        int numberOfPlayers = GameNetworkManager.Instance.CurrentGlobalSelection.numberOfPlayers;
        int offset = GetOffset(numberOfPlayers);

        pickParticleGameObjects[player + offset].SetActive(false);
        isPickEffectApplied[player + offset] = false;
        if(pickEffectCoroutine[player + offset] != null)
        {
            StopCoroutine(pickEffectCoroutine[player + offset]);
        }
    }

    /// <summary>
    /// Because it polls every 0.1 s, the effect can appear up to 0.1 s after the window ends.
    /// </summary>
    IEnumerator PickHeroEffectCoroutine(int player, int heroIndex)
    {
        while(isTransitionEffectActive[player])
        {
            yield return new WaitForSeconds(0.1f);
        }
        if(heroIndex != -2)
        {
            pickedEffectControllers[player, heroIndex].SetPick();
        }
        pickParticleGameObjects[player].SetActive(true);
    }

    /// <summary>
    /// Turns off every model in the grid and every pick particle object.
    /// </summary>
    private void DisableAllModels()
    {
        foreach(GameObject actualModel in characterSelectionModels)
        {
            actualModel.SetActive(false);
        }
        foreach(GameObject pickedParticleGo in pickParticleGameObjects)
        {
            pickedParticleGo.SetActive(false);
        }
    }

    IEnumerator DelayCloth(Cloth[] cloths)
    {
        yield return new WaitForSeconds(0.1f);
        for(int i = 0; i< cloths.Length; i++)
        {
            cloths[i].enabled = true;
        }
    }
    
    /// <summary>
    /// For each player row, applies the saved skin to every hero model except Random.
    /// </summary>
    private void InitializeOfflineSkinSets()
    {
        int numberOfPlayers = GameNetworkManager.Instance.CurrentGlobalSelection.numberOfPlayers;
        int offset = GetOffset(numberOfPlayers);
        
        for (int currentPlayer = 0; currentPlayer < numberOfPlayers; currentPlayer++)
        {
            // Stops before the Random slot (NumCharacters), so that entry gets no skin.
            for (int currentIndex = 0; currentIndex < HeroNames.NumCharacters; currentIndex++)
            {
                characterSelectionModels[currentPlayer + offset, currentIndex].GetComponent<HeroSkinning>().SetSavedSkin();
            }
        }
    }

    /// <summary>
    /// The selection index is unshifted while the model row is shifted; for example, with 4
    /// players, CurrentHeroSelections[0] skins row 2.
    /// </summary>
    private void InitializeOnlineCharacterSelectionSkins()
    {
        int numberOfPlayers = GameNetworkManager.Instance.CurrentGlobalSelection.numberOfPlayers;
        int offset = GetOffset(numberOfPlayers);

        for (int currentPlayer = 0; currentPlayer < numberOfPlayers; currentPlayer++)
        {
            for (int currentIndex = 0; currentIndex < HeroNames.NumCharacters; currentIndex++)
            {
                characterSelectionModels[currentPlayer + offset, currentIndex].GetComponent<HeroSkinning>().SetSkin(
                    GameNetworkManager.Instance.CurrentHeroSelections[currentPlayer].skinData[currentIndex]);
            }
        }
    }

    /// <summary>
    /// With 2 players, rows 0 and 1 are used; with any other count, rows start at 2, so 4 players
    /// fill rows 2 to 5 of the six slots.
    /// </summary>
    int GetOffset(int numPlayers)
    {
        return (numPlayers == 2 ? 0 : 2);
    }
}
