/*
 * Shows one hero model at a time in the 3D hero window, switching models when the selected hero
 * changes and letting input rotate the shown hero within a yaw limit. The model array and the
 * selected index are static, so the static skinning getters can read them once SetModelReferences
 * has run. A hero change hides the old model, shows the new one, plays the transition particles
 * and a sound, and re-enables the new model's Cloth components after a short delay.
 */
using UnityEngine;
using System.Collections;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class Menu3DHeroWindow : MonoBehaviour
    {
        [SerializeField]
        Transform baseDecoration;
        [SerializeField, Range(0, 179)]
        [Tooltip("0 is not limit rotation")]
        int limitRotation = 30;
        [SerializeField]
        float rotationSpeed = 110.0f;
        /// <summary>
        /// Static, so it is shared by every instance and read by the static getters; it is null
        /// until SetModelReferences is called.
        /// </summary>
        static GameObject[] heroModelReferences;
        CharacterTransitionEffectController[] transitionEffectControllers;
        ParticleSystem transitionParticleSystem;
        static int currentSelectedIndex;
        bool isFirst;

        #region Initialization
        public void SetModelReferences(GameObject[] heroModelRefs, ParticleSystem particleTransition)
        {
            heroModelReferences = heroModelRefs;
            transitionParticleSystem = particleTransition;
            // One transition controller per model, taken from the same index so that both arrays
            // stay aligned.
            transitionEffectControllers = new CharacterTransitionEffectController[heroModelReferences.Length];

            for (int i = 0; i < transitionEffectControllers.Length; i++)
            {
                transitionEffectControllers[i] = heroModelReferences[i].GetComponent<CharacterTransitionEffectController>();
            }
        }

        void Awake()
        {
            WindowAction.onChangeHeroAtHeroWindow.AddListener(OnChangeHero);
            InputAction.onRotateLeft.AddListener(RotateLeft);
            InputAction.onRotateRight.AddListener(RotateRight);

            GameAction.onDisableHeroWindowModel.AddListener(DisableCurrentHero);
        }

        void OnDestroy()
        {
            WindowAction.onChangeHeroAtHeroWindow.RemoveListener(OnChangeHero);
            InputAction.onRotateLeft.RemoveListener(RotateLeft);
            InputAction.onRotateRight.RemoveListener(RotateRight);

            GameAction.onDisableHeroWindowModel.RemoveListener(DisableCurrentHero);
        }

        void DisableCurrentHero()
        {
            // Uses the index from HeroPanelWindowController, not currentSelectedIndex.
            heroModelReferences[HeroPanelWindowController.GetCurrentHeroIndex()].SetActive(false);
        }
        #endregion

        #region LogicMethods
        private void OnChangeHero()
        {

            int heroIndex = HeroPanelWindowController.GetCurrentHeroIndex();
            // The old model is switched off before the new one is switched on, so when heroIndex
            // equals currentSelectedIndex the model ends up active.
            transitionEffectControllers[currentSelectedIndex].SetTransition(false);
            heroModelReferences[currentSelectedIndex].SetActive(false);
            heroModelReferences[heroIndex].SetActive(true);
            transitionEffectControllers[heroIndex].SetTransition(true);
            currentSelectedIndex = heroIndex;
            ResetCloth(heroIndex);
            transitionParticleSystem.Play();

            SoundManager.Instance.PlayOneShotSound(SoundManager.SoundType.MenuChangeEffect, string.Empty, string.Empty);
        }

        void ResetCloth(int newHeroIndex)
        {
            int checkedIndex = WoRTools.CustomMod(newHeroIndex, 8);
            Cloth[] cloths = heroModelReferences[checkedIndex].GetComponentsInChildren<Cloth>();

            for (int i = 0; i < cloths.Length; i++)
            {
                cloths[i].enabled = false;
            }

            // The cloths stay disabled for 0.1 s of scaled time; the coroutine runs on this
            // component, so deactivating its GameObject before then stops the coroutine and leaves
            // the cloths disabled.
            StartCoroutine(DelayCloth(cloths));
        }

        IEnumerator DelayCloth(Cloth[] cloths)
        {
            yield return new WaitForSeconds(0.1f);

            for (int i = 0; i < cloths.Length; i++)
            {
                cloths[i].enabled = true;
            }
        }

        public static HeroSkinning GetCurrentHeroSkinning()
        {
            return heroModelReferences[currentSelectedIndex].GetComponent<HeroSkinning>();
        }

        public static HeroSkinning GetHeroSkinningByIndex(int index)
        {
            return heroModelReferences[index].GetComponent<HeroSkinning>();
        }
        #endregion

        #region Rotation
        void RotateLeft()
        {
            RotateCharacter(true);
        }
        void RotateRight()
        {
            RotateCharacter(false);
        }

        void RotateCharacter(bool left)
        {
            if (GameNetworkManager.Instance.FlowManager.currentFlowState != FlowManager.FlowState.MainMenu)
            {
                return;
            }

            // A left turn rotates by +rotationSpeed × deltaTime degrees around local Y and a right
            // turn by the negative of that; at a speed of 110 and a 0.02 s frame that is 2.2
            // degrees per frame.
            float invert = -1;
            if (left)
                invert = 1;

            Transform heroTransform = heroModelReferences[currentSelectedIndex].transform;

            heroTransform.Rotate(0, rotationSpeed * invert * Time.deltaTime, 0);

            // localEulerAngles.y lies in the range 0–360, so with a limit of 30 any yaw above 30
            // and below 330 is out of bounds; a left turn is clamped to 30 and a right turn to
            // -30, which reads back as 330.
            if (limitRotation != 0)
            {
                // Rotation limit
                if (heroTransform.localEulerAngles.y > limitRotation && heroTransform.localEulerAngles.y < (360 - limitRotation))
                {
                    if (left)
                        heroTransform.localEulerAngles = new Vector3(0, limitRotation, 0);
                    else
                        heroTransform.localEulerAngles = new Vector3(0, -limitRotation, 0);
                    // Returning here skips the base decoration's turn, so the base rotates only
                    // while the hero stays inside the limit.
                    return;
                }
            }
            baseDecoration.Rotate(0, rotationSpeed * invert * Time.deltaTime, 0);
        }
        #endregion
    }
}
