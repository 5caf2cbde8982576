/*
 * Summons zurgs, and moves the energy balls that drain attributes toward their owner. ZurgManager
 * picks how many zurgs to spawn and fills the skill data with a start point and a random
 * enemy-side target for each one. It then spawns each pooled zurg and hands it its own pair.
 * ZurgRushAttributeDrainController moves a spawned ball toward a hero every frame, then attaches
 * it and returns it to the pool after a delay.
 */
using System.Collections;
using MendelaeSkills;
using PathologicalGames;
using UnityEngine;

namespace HeroSkills
{
    public class ZurgManager : IControllable, IControllableSimpleSpawn, IControllableEvent, IControllableUnlimit, ISkill
    {
        private ZurgRushSettings settings;
        private HeroCharacter heroCharacter;
        private SpawnPool spawnPool;
        private SoundManager soundManager;

        public ZurgManager(ZurgRushSettings settings, HeroCharacter heroCharacter, SpawnPool spawnPool, SoundManager soundManager)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }

        /// <summary>
        /// A talent-triggered zurg (customTalent) always spawns alone. Otherwise the count is
        /// bonusNumber while the ultimate offensive skill is active and normalNumber when it is
        /// not.
        /// </summary>
        public int NumberControllersSpawn(SkillData skillData)
        {
            if (skillData.customTalent)
            {
                return 1;
            }
            bool activated = heroCharacter.IsSkillActive(SkillData.SkillType.UltimateOffensive);
            return !activated ? settings.normalNumber : settings.bonusNumber;
        }

        public void CustomSend(SkillData skillData)
        {
            int number = skillData.groupIndex.Count;
            
            // Talent zurgs all start at the skill's own source position and never use the bonus
            // look. Regular zurgs start at random points on the owner's side and take the bonus
            // flag from the ultimate offensive state.
            if (skillData.customTalent)
            {
                skillData.customActivated = false;
                Vector3[] aux = new Vector3[number];

                for (int i = 0; i < number; i++)
                {
                    aux[i] = skillData.sourcePosition;
                }

                skillData.groupPositions = aux;
            }
            else
            {
                skillData.customActivated = heroCharacter.IsSkillActive(SkillData.SkillType.UltimateOffensive);
                skillData.groupPositions = heroCharacter.match.GetRandomPositionsByTeam(skillData.teamOwner, number, 3f);
            }

            Vector3[] auxTarget = new Vector3[number];

            for (int i = 0; i < number; i++)
            {
                auxTarget[i] = heroCharacter.match.GetRandomPositionByEnemyTeam(skillData.teamOwner);
            }

            skillData.groupTargetsPositions = auxTarget;
        }

        public bool IsAInstantSkill()
        {
            return false;
        }

        public IController InitializeController(SkillData skillData, int index)
        {
            Transform zurg = spawnPool.Spawn(settings.zurgPrefab, skillData.groupPositions[index], Quaternion.identity);
            ZurgController controller = zurg.GetComponentInChildren<ZurgController>();
            // sourcePosition and targetPosition are overwritten for each index before Initialize
            // reads them to aim the zurg; e.g. start (0,0,0) and target (3,0,4) give direction
            // (0.6,0,0.8).
            skillData.sourcePosition = skillData.groupPositions[index];
            skillData.targetPosition = skillData.groupTargetsPositions[index];            
            controller.Initialize(skillData, heroCharacter, settings, soundManager, spawnPool);
            return controller;
        }
    }
}

/// <summary>
/// Energy ball spawned by ZurgController; it flies to a hero and then stays attached while its
/// absorb effect plays.
/// </summary>
public class ZurgRushAttributeDrainController : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem energyBall;
    [SerializeField]
    private ParticleSystem absorb;
    [SerializeField]
    private float ballSpeed;
    private SpawnPool spawnPool;

    private Transform hero;
    private Transform myTransfom;

    /// <summary>
    /// Enable must run before the coroutine starts, because FindHero reads the cached transform,
    /// hero and pool.
    /// </summary>
    public void Enable(Transform hero, SpawnPool spawnPool)
    {
        absorb.Stop();
        energyBall.Play();
        myTransfom = transform;
        this.hero = hero;
        this.spawnPool = spawnPool;
        StartCoroutine(FindHero());
    }

    private IEnumerator FindHero()
    {
        while (Vector3.Distance(myTransfom.position, hero.position) > 0.5f)
        {
            // Moves ballSpeed units per second toward the hero's current position, so it follows a
            // moving hero. For example, ballSpeed 10 at 0.02 s per frame covers 0.2 units a frame.
            // It stops once within 0.5 units.
            myTransfom.position += (hero.position - myTransfom.position).normalized * (ballSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        Absorb();
    }

    private void Absorb()
    {
        absorb.Play();
        energyBall.Stop();
        myTransfom.position = hero.position;
        myTransfom.SetParent(hero);
        // The ball is despawned after 2.5 seconds, which lets the absorb particles play while
        // parented to the hero.
        spawnPool.Despawn(myTransfom, 2.5f, spawnPool.transform);
    }
}
