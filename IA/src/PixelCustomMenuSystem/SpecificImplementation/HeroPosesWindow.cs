/*
 * On the first Show, spawns one set of pose elements per hero, sized by that hero's animation
 * count in heroPoses. Each Show then activates only the current hero's set, and Hide deactivates
 * every set. The current hero index is updated only by the hero-change listener added in Awake, so
 * it stays 0 until that event first fires.
 */
using UnityEngine;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class HeroPosesWindow : GenericWindowController
    {
        #region Attributes

        [SerializeField] private HeroPosesScriptable heroPoses;
        [SerializeField] private ElementSpawner elementSpawner;
        [SerializeField] private GameObject elementPrefab;
        [SerializeField] private RectTransform parentPanel;

        private GameObject[][] spawnedPoses;
        private bool initialized;

        private int currentHeroIndex;

        #endregion

        private void Awake()
        {
            initialized = false;
            // Subscribed in Awake rather than Show, so the index follows hero changes even while
            // this window is hidden.
            WindowAction.onChangeHeroAtHeroWindow.AddListener(OnChangeHero);
        }
        
        private void OnChangeHero()
        {
            currentHeroIndex = HeroPanelWindowController.GetCurrentHeroIndex();
        }

        public override void Show(UIManager uiManager) {
            base.Show(uiManager);
            
            if (!initialized)
            {
                // Expects heroPoses.Heroes to hold at least NumCharacters entries, in the same
                // order as the HeroNames indices.
                spawnedPoses = new GameObject[HeroNames.NumCharacters][];
                for (int i = 0; i < HeroNames.NumCharacters; i++)
                {
                    spawnedPoses[i] = elementSpawner.SpawnElements(elementPrefab, parentPanel, heroPoses.Heroes[i].Animations.Length);
                }

                initialized = true;
            }

            for (int i = 0; i < spawnedPoses[currentHeroIndex].Length; i++)
            {
                spawnedPoses[currentHeroIndex][i].SetActive(true);
            }
        }

        public override void Hide(bool disableCanvas = true)
        {
            base.Hide(disableCanvas);
            
            for (int i = 0; i < spawnedPoses.Length; i++)
            {
                for (int j = 0; j < spawnedPoses[i].Length; j++)
                {
                    spawnedPoses[i][j].SetActive(false);
                }
            }
        }
    }
}
