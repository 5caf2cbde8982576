/*
 * Drives the wings effect shown while the skill is cast. StartEffect attaches the pooled object to
 * a chest transform and starts a fade in two phases, which Update advances each frame. During the
 * first half of the given duration the cutoff falls from 1 to 0, revealing the wings, and then the
 * particle system starts. During the second half the cutoff climbs back to 1, after which Update
 * does nothing. Despawn hides the wings at once and hands the object back to the pool.
 */
using PathologicalGames;
using UnityEngine;

namespace DarceySkills
{
    public class VampiricStrikesCast : MonoBehaviour
    {
        public SkinnedMeshRenderer[] wingsMesh;
        public Animator anim;
        public ParticleSystem particle;
        public new Light light;

        /// <summary>
        /// True while the cutoff is falling toward 0. It flips to false once 0 is reached, so
        /// Update starts raising the cutoff again.
        /// </summary>
        private bool fadeIn = true;
        private float cutOff;
        private float fadeDuration;
        /// <summary>
        /// Gates Update. StartEffect sets it, and it is cleared when the fade-out finishes or when
        /// Despawn runs.
        /// </summary>
        private bool init = true;
        private Color wingsColor;

        private Transform myTransform;


        public void StartEffect(Transform chestReference, float durationTime)
        {
            myTransform = transform;
            myTransform.SetParent(chestReference);
            myTransform.localPosition = Vector3.zero;
            myTransform.localEulerAngles = Vector3.zero;

            // Each phase takes half the duration. For example, a duration of 2 gives fadeDuration
            // 1, so the cutoff moves 1 unit per second in each direction.
            fadeDuration = durationTime / 2f;
            fadeIn = true;
            init = true;

            anim.Play("Open");
            light.enabled = true;
            cutOff = 1;
            // The base tint is read from the first renderer's second material, and every renderer
            // then receives this colour with only its alpha changed.
            wingsColor = wingsMesh[0].materials[1].GetColor("_TintColor");
            SetCutOff();
        }

        void Update()
        {
            if (!init)
            {
                return;
            }

            if (fadeIn)
            {
                if (cutOff > 0)
                {
                    cutOff -= (1f / fadeDuration) * Time.deltaTime;
                    if (cutOff <= 0)
                    {
                        cutOff = 0;
                        SetCutOff();
                        particle.Play();
                        fadeIn = false;
                    }
                    SetCutOff();
                }
            }
            else
            {
                if (cutOff < 1)
                {
                    cutOff += (1f / fadeDuration) * Time.deltaTime;
                    if (cutOff >= 1)
                    {
                        cutOff = 1;
                        SetCutOff();

                        init = false;
                    }
                    SetCutOff();

                }
            }


        }

        void SetCutOff()
        {
            for (int i = 0; i < wingsMesh.Length; i++)
            {
                wingsMesh[i].materials[0].SetFloat("_Cutoff", cutOff);

                // The tint alpha is the inverse of the cutoff: a cutoff of 0.25 gives an alpha of
                // 0.75, so the tint appears as the wings are revealed.
                wingsColor.a = 1 - cutOff;
                wingsMesh[i].materials[1].SetColor("_TintColor", wingsColor);
            }
        }

        public void Despawn(SpawnPool spawnPool)
        {
            myTransform.SetParent(null);
            light.enabled = false;
            init = false;
            cutOff = 1;
            SetCutOff();

            // PoolManager's Despawn with a delay returns the transform to the pool after 2
            // seconds, while the wings are already fully cut off.
            spawnPool.Despawn(myTransform, 2f);

        }
    }
}
