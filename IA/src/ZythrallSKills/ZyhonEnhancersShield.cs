/*
 * Drives a shield placed by the Zyhon Enhancers skill: while it is active it buffs goals against
 * the enemy team and shows a growing shield mesh. Initialize must come first, because it stores
 * the settings the animation reads; it also enables the trigger and, only on the local player's
 * copy, registers goal modifiers and keeps their IDs. FinishAction disables the trigger and
 * removes those same IDs, and FinishVisualEffect plays the animation in reverse. Any ball that
 * enters the trigger spawns a short impact effect.
 */
using System.Collections;
using UnityEngine;

namespace ZythrallSKills
{
    public class ZyhonEnhancersShield : MonoBehaviour
    {
        /// <summary>
        /// Efecto del Shield
        /// </summary>
        [Tooltip("Efecto del Shield (MeshRenderer)")]
        public Transform shieldEffect;

        public BoxCollider boxCollider;

        private HeroCharacter heroCharacter;

        private Match match;

        private ZyhonEnhancersSettings settings;

        private PathologicalGames.SpawnPool spawnPool;

        private Vector3 initialPosition;

        private Coroutine fadeRoutine;

        /// <summary>
        /// Handle returned by AddModifier, needed for RemoveModifier; it is only set on the local
        /// player's copy.
        /// </summary>
        private int damageID;

        private int lifeStealID;

        public void Initialize(ZyhonEnhancersSettings settings, HeroCharacter heroCharacter, Match match, PathologicalGames.SpawnPool spawnPool)
        {
            this.heroCharacter = heroCharacter;

            this.match = match;

            this.settings = settings;

            this.spawnPool = spawnPool;

            boxCollider.enabled = true;

            // Remote copies of the shield neither add nor remove modifiers, so the modifiers are
            // registered once, from the local player.
            if (heroCharacter.heroNetwork.isLocalPlayer)
            {
                damageID = match.goalManager.AddModifier(GoalManager.GoalModifierData.ModifierType.Damage, settings.damageIncrementCoef, heroCharacter.GetEnemyTeam());

                if (heroCharacter.talentManager.build2BasicOffensive)
                {
                    lifeStealID = match.goalManager.AddModifier(GoalManager.GoalModifierData.ModifierType.LifeSteal, settings.lifeStealCoef, heroCharacter.GetEnemyTeam());
                }
            }
        }

        public void StartEffect(Vector3 initialPosition)
        {
            this.initialPosition = initialPosition;

            // Keeps x and y and moves only the depth of the effect to the start point; the x scale
            // of 0 lets the shield grow from nothing.
            shieldEffect.position = new Vector3(shieldEffect.position.x, shieldEffect.position.y, initialPosition.z);

            shieldEffect.localScale = new Vector3(0, shieldEffect.localScale.y, shieldEffect.localScale.z);

            fadeRoutine = StartCoroutine(ShieldResize(true));
        }

        public void FinishAction()
        {
            boxCollider.enabled = false;

            if (heroCharacter.heroNetwork.isLocalPlayer)
            {
                match.goalManager.RemoveModifier(damageID);

                if (heroCharacter.talentManager.build2BasicOffensive)
                {
                    match.goalManager.RemoveModifier(lifeStealID);
                }
            }
        }

        public void FinishVisualEffect()
        {
            // Stops a fade-in that is still running, so the two coroutines do not move the same
            // transform in opposite directions.
            if (fadeRoutine != null)
            {
                StopCoroutine(fadeRoutine);

                fadeRoutine = null;
            }

            StartCoroutine(ShieldResize(false));
        }

        private IEnumerator ShieldResize(bool fadeIn)
        {
            int sense = fadeIn ? 1 : -1;

            float time = settings.timeEffect;

            // Rates are chosen so the motion lasts timeEffect seconds; for example, with z = 6 and
            // timeEffect = 0.5, z moves at 12 units/s and the x scale at 1.8/s, so fade-in goes
            // from z 6 to 0 and from scale 0 to 0.9. With timeEffect 0 the loop is skipped and
            // only the final snap runs.
            float speedMoving = initialPosition.z / time;

            float speedScaling = 0.9f / time;

            Vector3 newPosition;

            Vector3 newScale;

            while (time > 0)
            {
                newPosition = shieldEffect.position;

                newPosition.z -= Time.deltaTime * speedMoving * sense;

                shieldEffect.position = newPosition;

                newScale = shieldEffect.localScale;

                newScale.x += Time.deltaTime * speedScaling * sense;

                shieldEffect.localScale = newScale;

                time -= Time.deltaTime;

                yield return new WaitForEndOfFrame();
            }

            // Frame steps rarely land exactly on the end value, so the position and scale are set
            // directly to their targets: z 0 and scale 0.9 when showing, the start z and scale 0
            // when hiding.
            newPosition = shieldEffect.position;

            newPosition.z = fadeIn ? 0 : initialPosition.z;

            shieldEffect.position = newPosition;

            newScale = shieldEffect.localScale;

            newScale.x = fadeIn ? 0.9f : 0;

            shieldEffect.localScale = newScale;

            fadeRoutine = null;
        }

        private void OnTriggerEnter(Collider collider)
        {
            BallController ball = collider.transform.GetComponent<BallController>();

            if (ball != null)
            {
                // The effect is placed at the ball, turned 90 degrees about y and returned to the
                // pool after 1.5 seconds.
                Transform impact = spawnPool.Spawn(settings.shieldImpactPrefab);

                impact.transform.position = collider.transform.position;

                impact.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));

                spawnPool.Despawn(impact, 1.5f);
            }
        }
    }
}
