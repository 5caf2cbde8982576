/*
 * Runs one Sakara cleanse once it is spawned. Initialize stores its references and starts
 * LaunchSkill. Depending on the caster's talents, LaunchSkill grants an acceleration, or temporary
 * immunity to five crowd-control states, or both. It then waits out the rest of
 * settings.despawnTime and returns the object to the pool. For example, with despawnTime 1 and
 * inmunityDuration 0.4, the immunity lasts 0.4s and the object despawns 0.6s later.
 */
using UnityEngine;
using System.Collections;

public class CleanseController : SkillsNature
{
    HeroCondition hero;
    private CleanseSettings settings;

    public void Initialize(CleanseSettings settings, SkillData data, HeroCondition hero, TalentManager talentManagerParam, bool isLocal, PathologicalGames.SpawnPool pool)
    {
        // A pooled instance can be reused while an earlier LaunchSkill is still waiting. Stopping
        // it keeps that run from clearing immunities or despawning this new cast early.
        this.StopAllCoroutines();
        this.spawnPool = pool;
        this.hero = hero;
        this.talentManager = talentManagerParam;
        this.settings = settings;

        StartCoroutine(LaunchSkill(settings.despawnTime));
    }

    IEnumerator LaunchSkill(float despawnTime)
    {
        if (talentManager.build2BasicDefensive)
        {
            // This is independent of the immunity branch, so a hero with both talents gets both
            // effects.
            hero.StateManager.EnableAccelerate(false, true, settings.accelerationCoef, settings.accelerationDuration, false);
        }

        if (talentManager.build1BasicDefensive)
        {
            hero.StateManager.SetInmune(StateData.Type.Drunk, true, false);
            hero.StateManager.SetInmune(StateData.Type.Fear, true, false);
            hero.StateManager.SetInmune(StateData.Type.Root, true, false);
            hero.StateManager.SetInmune(StateData.Type.Slow, true, false);
            hero.StateManager.SetInmune(StateData.Type.Stun, true, false);

            // With zero or less, the immunities are set and removed in the same frame.
            if (settings.inmunityDuration > 0)
            {
                yield return SyncClock.Instance.WaitForRealSeconds(settings.inmunityDuration);
            }
           
            hero.StateManager.SetInmune(StateData.Type.Drunk, false, false);
            hero.StateManager.SetInmune(StateData.Type.Fear, false, false);
            hero.StateManager.SetInmune(StateData.Type.Root, false, false);
            hero.StateManager.SetInmune(StateData.Type.Slow, false, false);
            hero.StateManager.SetInmune(StateData.Type.Stun, false, false);

            // If inmunityDuration exceeds despawnTime, this wait is skipped and the object lives
            // inmunityDuration in total.
            if (settings.despawnTime - settings.inmunityDuration > 0)
            {
                yield return SyncClock.Instance.WaitForRealSeconds(settings.despawnTime - settings.inmunityDuration);
            }
        }
        else
        {
            yield return SyncClock.Instance.WaitForRealSeconds(settings.despawnTime);
        }

        if(spawnPool != null)
        {
            // LaunchCleanse parents the object under cleanseReference, so it is moved back under
            // the pool before despawning.
            myTransform.SetParent(spawnPool.transform);
            spawnPool.Despawn(myTransform);
        }
    }
}
