/*
 * Runs the active part of the vampiric strikes skill for one hero. Initialize subscribes to the
 * hero's launch-setup event, where each launch by this hero is given a lifesteal coefficient. It
 * also subscribes to a static event raised for any ball launch, where balls last thrown by this
 * hero get a spawned visual effect and a launch sound. On the local player's side, these launches
 * are counted, and when the count reaches the allowed number of strikes, a Despawn skill event is
 * sent through the hero's network component. FinishAction removes both subscriptions, which
 * matters for the static event because it would otherwise keep calling this controller.
 */
namespace DarceySkills
{
    using PathologicalGames;
    using UnityEngine;
    using UnityEngine.UI;

    public class VampiricStrikesController : SkillsNature, HeroSkills.IController
    {
        private VampiricStrikesSettings settings;
        private HeroCharacter heroCharacter;

        /// <summary>
        /// Counts launches on the local player's side. It is reset to 0 on each Initialize, so a
        /// pooled controller starts a fresh count.
        /// </summary>
        private int numLaunch;

        public void Initialize(SkillData skillData, HeroCharacter heroCharacter, VampiricStrikesSettings settings, SoundManager soundManager, SpawnPool spawnPool)
        {
            Initialize(skillData, heroCharacter, soundManager, spawnPool);
            this.heroCharacter = heroCharacter;
            this.settings = settings;
            this.soundManager = soundManager;
            this.spawnPool = spawnPool;
            heroCharacter.OnHeroInitLaunch += SetLifeStealShot;
            BallVisual.OnAnyBallLaunched += ApplyVampiricEffect;
            numLaunch = 0;
        }

        public void StartEffect(SkillData skillData)
        {
            
        }


        public void FinishAction(SkillData skillData)
        {
            heroCharacter.OnHeroInitLaunch -= SetLifeStealShot;
            BallVisual.OnAnyBallLaunched -= ApplyVampiricEffect;
        }

        public void FinishVisualEffect(SkillData skillData)
        {

        }

        private void SetLifeStealShot(HeroLaunchData launchData)
        {
            float lifeStealCoef = settings.lifeStealCoef;
            // The talent adds an increment on top of the base coefficient: a coefficient of 0.2
            // with an increment of 0.1 gives 0.3.
            if(talentManager.build2BasicOffensive)
            {
                lifeStealCoef += settings.lifeStealIncrement;
            }
            launchData.EnableLifesteal(lifeStealCoef);
            launchData.haveEffect = true;
        }


        private void ApplyVampiricEffect(BallVisual ball)
        {
            // The static event fires for every ball in the match, so launches last touched by
            // another player are ignored.
            if (ball.ballController.GetLastPlayer() != heroCharacter.GetPlayerNumber())
            {
                return;
            }
            VampiricStrikesBallEffect ballEffectParticles = spawnPool.Spawn(settings.ballEffectPrefab).GetComponent<VampiricStrikesBallEffect>();
            ball.EnableCustomEffect(ballEffectParticles, spawnPool);

            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.DarceyVampiricStrikesLaunch, myTransform.position);
            }

            if (heroCharacter.heroNetwork.isLocalPlayer)
            {
                numLaunch++;

                int maxLauch = settings.numberOfStrikes;

                if(talentManager.build1BasicOffensive)
                {
                    maxLauch += settings.extraShots;
                }

                // This is an equality check. With numberOfStrikes 3 and the talent's extraShots 2,
                // the request goes out on exactly the fifth counted launch.
                if (numLaunch == maxLauch)
                {
                    NotififyDespawn();
                }
            }
        }

        /// <summary>
        /// Builds a Despawn event for this skill's type, tagged with its own index in groupIndex,
        /// and sends it through the network component instead of despawning locally.
        /// </summary>
        public void NotififyDespawn()
        {
            SkillData skillData = new SkillData(skillNatureParameters.type, SkillData.EventType.Despawn);
            skillData.groupIndex.Add(skillNatureParameters.index);
            heroNetwork.SendSkillEvent(skillData);
        }

        public void Accept(HeroSkills.IControllerVisitor iControllerVisitor, SkillData skillData)
        {
            iControllerVisitor.Visit(this, skillData);
        }
    }

}
