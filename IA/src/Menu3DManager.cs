/*
 * Builds the 3D menu at startup. It spawns hero models from a pool for the hero window and for
 * every character-selection slot, then passes those models, the chest controllers and the cameras
 * to sibling components on the same GameObject. It also shows or hides a lateral smoke object in
 * response to menu events. Awake must fetch the sibling components before LoadMenu3DReferences
 * runs, because that method passes data into each of them.
 */
using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;
using UnityEngine;

public class Menu3DManager : MonoBehaviour
{
    #region Variables
    [SerializeField]
    GameObject[] menu3DCameras;
    [SerializeField]
    Transform heroWindowSpawnTransform;
    [SerializeField]
    Transform[] characterSelectionSpawnTransforms;
    [SerializeField]
    ChestController[] chestModelControllers;
    [SerializeField]
    GameObject[] characterPrefabs;
    [SerializeField]
    ParticleSystem heroScreenTransitionParticles;
    [SerializeField]
    ParticleSystem[] characterSelectionScreenTransitionParticles;
    [SerializeField]
    GameObject[] characterSelectionPickParticleGOs;
    [SerializeField]
    GameObject lateralBlackSmoke;
    /// <summary>
    /// Pool taken from this GameObject; every hero model in the menu is spawned from it.
    /// </summary>
    PathologicalGames.SpawnPool spawnPool;

    //HeroWindow references
    GameObject[] heroScreenInstantiatedHeroes;
    //CharacterSelectionWindow references
    GameObject[,] characterSelectionModels;
    Transform[] characterModelsTransforms;
    Transform characterModelsParent;
    Transform[] heroesPositions1vs1;
    Transform[] heroesPositions2vs2;

    #region ComponentReferences
    Menu3DCharacterSelection menu3DCharacterSelection;
    Menu3DHeroWindow menu3DHeroWindow;
    Menu3DChestController menu3DChest;
    Menu3DCamera menu3DCamera;
    #endregion
    #endregion
    #region InitializationMethods
    private void Awake()
    {
        menu3DCharacterSelection = GetComponent<Menu3DCharacterSelection>();
        spawnPool = GetComponent<PathologicalGames.SpawnPool>();
        menu3DHeroWindow = GetComponent<Menu3DHeroWindow>();
        menu3DChest = GetComponent<Menu3DChestController>();
        menu3DCamera = GetComponent<Menu3DCamera>();

        // Runs after all the GetComponent lookups, because it calls into the components fetched
        // above.
        LoadMenu3DReferences();

        // The smoke hides when character selection starts or the chest window opens, and reappears
        // when the chest window hides or the player leaves selection.
        GameAction.onStartCharacterSelection.AddListener(DisableLateralSmoke);
        GameAction.onOpenChestWindow.AddListener(DisableLateralSmoke);
        GameAction.onHideChestWindow.AddListener(EnableLateralSmoke);
        GameAction.onLeaveCharacterSelection.AddListener(EnableLateralSmoke);
    }

    private void OnDestroy()
    {
        GameAction.onStartCharacterSelection.RemoveListener(DisableLateralSmoke);
        GameAction.onOpenChestWindow.RemoveListener(DisableLateralSmoke);
        GameAction.onHideChestWindow.RemoveListener(EnableLateralSmoke);
        GameAction.onLeaveCharacterSelection.RemoveListener(EnableLateralSmoke);
    }

    /// <summary>
    /// The models are spawned first so the arrays passed below are already filled; menu3DCameras
    /// needs at least three entries, which go to Menu3DCamera in index order.
    /// </summary>
    void LoadMenu3DReferences()
    {
        InitializeCameras();
        InitializeHeroScreenModels();
        InitializeCharacterSelectionModels();

        //HeroWindow
        menu3DHeroWindow.SetModelReferences(heroScreenInstantiatedHeroes, heroScreenTransitionParticles);
        //Character selection window
        menu3DCharacterSelection.Initialize(characterSelectionModels, characterSelectionScreenTransitionParticles, characterSelectionPickParticleGOs);
        //Chest references
        menu3DChest.SetChestControllerReferences(chestModelControllers);
        //Camera references
        menu3DCamera.InitializeCameras(menu3DCameras[0], menu3DCameras[1], menu3DCameras[2]);
    }

    void InitializeCameras()
    {
        Camera[] cams = new Camera[menu3DCameras.Length];
        for (int i = 0; i < cams.Length; i++)
        {
            cams[i] = menu3DCameras[i].GetComponent<Camera>();
        }
    }

    /// <summary>
    /// Spawns one model per hero and parents it under heroWindowSpawnTransform with zero local
    /// position, identity rotation and unit scale. Each model is left inactive with its saved skin
    /// applied; characterPrefabs needs at least NumCharacters entries.
    /// </summary>
    void InitializeHeroScreenModels()
    {
        heroScreenInstantiatedHeroes = new GameObject[HeroNames.NumCharacters];
        characterModelsTransforms = new Transform[HeroNames.NumCharacters];
        characterModelsParent = heroWindowSpawnTransform;

        for (int i = 0; i < HeroNames.NumCharacters; i++)
        {
            characterModelsTransforms[i] = spawnPool.Spawn(characterPrefabs[i]);
            characterModelsTransforms[i].SetParent(characterModelsParent);
            characterModelsTransforms[i].localPosition = Vector3.zero;
            characterModelsTransforms[i].localRotation = Quaternion.identity;
            characterModelsTransforms[i].localScale = Vector3.one;
            heroScreenInstantiatedHeroes[i] = characterModelsTransforms[i].gameObject;
            heroScreenInstantiatedHeroes[i].SetActive(false);
            heroScreenInstantiatedHeroes[i].GetComponent<HeroSkinning>().SetSavedSkin();
        }
    }

    void InitializeCharacterSelectionModels()
    {
        // Spawn transforms 0–1 become the two 1v1 slots and 2–5 the four 2v2 slots, so
        // characterSelectionSpawnTransforms needs at least six entries.
        Transform[] modelSlot1v1 = new Transform[2];
        Transform[] modelSlot2v2 = new Transform[4];

        // Six rows, one per slot; column j holds hero j and column NumCharacters holds the
        // random-hero model.
        characterSelectionModels = new GameObject[6, 8];

        for (int i = 0; i < 2; i++)
        {
            modelSlot1v1[i] = characterSelectionSpawnTransforms[i];
        }

        for (int i = 0; i < 4; i++)
        {
            modelSlot2v2[i] = characterSelectionSpawnTransforms[i + 2];
        }

        // Running row index shared by both loops: the 1v1 loop fills rows 0 and 1, and the 2v2
        // loop continues with rows 2 to 5.
        int detector = 0;
        for (int i = 0; i < modelSlot1v1.Length; i++)
        {
            for (int j = 0; j < HeroNames.NumCharacters; j++)
            {
                Transform w = spawnPool.Spawn(characterPrefabs[j]);
                w.SetParent(modelSlot1v1[i]);
                w.localPosition = Vector3.zero;
                w.localRotation = Quaternion.identity;
                w.localScale = Vector3.one;
                w.gameObject.SetActive(false);
                characterSelectionModels[detector, j] = w.gameObject;
            }
            // The last characterPrefabs entry serves as the random-hero model, so each slot spawns
            // NumCharacters + 1 inactive models, and the six slots spawn 6 × (NumCharacters + 1)
            // in all.
            var randomHeroTransform = spawnPool.Spawn(characterPrefabs[characterPrefabs.Length - 1]);
            randomHeroTransform.SetParent(modelSlot1v1[i]);
            randomHeroTransform.localPosition = Vector3.zero;
            randomHeroTransform.localRotation = Quaternion.identity;
            randomHeroTransform.localScale = Vector3.one;
            randomHeroTransform.gameObject.SetActive(false);
            characterSelectionModels[detector, HeroNames.NumCharacters] = randomHeroTransform.gameObject;

            ++detector;
        }

        for (int i = 0; i < modelSlot2v2.Length; i++)
        {
            for (int j = 0; j < HeroNames.NumCharacters; j++)
            {
                Transform w = spawnPool.Spawn(characterPrefabs[j]);
                w.SetParent(modelSlot2v2[i]);
                w.localPosition = Vector3.zero;
                w.localRotation = Quaternion.identity;
                w.localScale = Vector3.one;
                w.gameObject.SetActive(false);
                characterSelectionModels[detector, j] = w.gameObject;
            }
            var rndT = spawnPool.Spawn(characterPrefabs[characterPrefabs.Length - 1]);
            rndT.SetParent(modelSlot2v2[i]);
            rndT.localPosition = Vector3.zero;
            rndT.localRotation = Quaternion.identity;
            rndT.localScale = Vector3.one;
            rndT.gameObject.SetActive(false);
            characterSelectionModels[detector, HeroNames.NumCharacters] = rndT.gameObject;
            ++detector;
        }
    }

    #region
    /// <summary>
    /// Parameterless overload for events that carry no payload.
    /// </summary>
    private void DisableLateralSmoke()
    {
        lateralBlackSmoke.SetActive(false);
    }


    /// <summary>
    /// Overload with an ignored argument so that events passing a value can subscribe the same
    /// handler; C# picks the overload that matches the event's delegate type.
    /// </summary>
    private void DisableLateralSmoke(object dummyObject)
    {
        lateralBlackSmoke.SetActive(false);
    }

    private void EnableLateralSmoke()
    {
        lateralBlackSmoke.SetActive(true);
    }

    #endregion
    #endregion
}
