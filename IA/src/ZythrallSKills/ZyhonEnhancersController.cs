/*
 * Runs the Zyhon Enhancers skill through its towers and shield. Initialize places each tower at
 * the controller's x and y, with z near the upper wall for index 0 and near the lower wall for the
 * others. It raises the shield by 1 and initializes each part. StartEffect starts the sounds, the
 * shield (aimed at tower 0) and the towers. The two finish methods pass the call on to every part,
 * and the visual one also stops the idle sound and despawns after 5 seconds. Interact events are
 * routed to a tower by targetID. TowerDestroyed broadcasts a despawn once every flag is set.
 */
using HeroSkills;
using PathologicalGames;
using UnityEngine;

namespace ZythrallSKills
{
    public class ZyhonEnhancersController : SkillsNature, IController, ICustomEvent
    {
        public ZyhonEnhancersTower[] zyhonEnhancersTowers;
        public ZyhonEnhancersShield zyhonEnhancersShield;

        /// <summary>
        /// There is one flag per tower, for two towers. TowerDestroyed indexes it directly, so
        /// tower numbers must be 0 or 1.
        /// </summary>
        bool[] towerDestroy;

        ZyhonEnhancersSettings settings;

        FMOD.Studio.EventInstance zyhonIdleSound;

        public void Initialize(SkillData skillData, HeroCharacter heroCharacter, ZyhonEnhancersSettings settings, SoundManager soundManager, PathologicalGames.SpawnPool spawnPool)
        {
            Initialize(skillData, heroCharacter, soundManager, spawnPool);

        this.settings = settings;

            towerDestroy = new bool[2];

            for (int i = 0; i < zyhonEnhancersTowers.Length; ++i)
            {            
                Vector3 towerPosition = myTransform.position;

                if (i == 0)
                {
                    // With WallUp.z at 8 and a zOffset of 1.5, tower 0 stands at z 6.5. Tower 1,
                    // with WallDown.z at -8, stands at -6.5.
                    towerPosition.z = match.WallUp.z - settings.zOffset;
                }
                else {
                    towerPosition.z = match.WallDown.z + settings.zOffset;
                }

                zyhonEnhancersTowers[i].transform.position = towerPosition;

                // Each tower receives its index and this controller along with the shared
                // settings.
                zyhonEnhancersTowers[i].Initialize(i, this, skillData, heroCharacter, settings, soundManager, spawnPool);
            }

            {
                // The shield sits 1 unit above the controller's position.
                Vector3 shieldPosition = myTransform.position;
                shieldPosition.y += 1;
                zyhonEnhancersShield.transform.position = shieldPosition;

                zyhonEnhancersShield.Initialize(settings, heroCharacter, match, spawnPool);
            }
        }

        public void StartEffect(SkillData skillData)
        {

            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.ZythrallZyhonEnhancersAppear, myTransform.position);
                zyhonIdleSound = soundManager.PlayEvent(SoundManager.SoundType.ZythrallZyhonEnhancersIdle, myTransform.position);
            }
            zyhonEnhancersShield.StartEffect(zyhonEnhancersTowers[0].transform.position);

            for (int i = 0; i < zyhonEnhancersTowers.Length; ++i)
            {
                zyhonEnhancersTowers[i].StartEffect();           
            }       
        }

        public void FinishAction(SkillData skillData)
        {
            zyhonEnhancersShield.FinishAction();

            for (int i = 0; i < zyhonEnhancersTowers.Length; ++i)
            {
                zyhonEnhancersTowers[i].FinishAction();
            }
        }

        public void FinishVisualEffect(SkillData skillData)
        {
            zyhonEnhancersShield.FinishVisualEffect();

            for (int i = 0; i < zyhonEnhancersTowers.Length; ++i)
            {
                zyhonEnhancersTowers[i].FinishVisual();
            }

            if (soundManager != null)
            {
                soundManager.StopEvent(zyhonIdleSound, true);
            }

            spawnPool.Despawn(myTransform, 5);

        }

        public void ManageEvent(SkillData skillData) {

            switch (skillData.eventType) {
                case SkillData.EventType.Interact:
                    HeroImpact(skillData);
                    break;
                default:
                    break;
            }
        }

        public void HeroImpact(SkillData skillData) {

            // The event's targetID chooses the tower, and the affected player is passed on to it.
            zyhonEnhancersTowers[skillData.targetID].HeroImpactConfirm(skillData.playerAffected);

        }

        public void TowerDestroyed(int towerNumber)
        {
            towerDestroy[towerNumber] = true;

            int i;
            // The method returns as soon as a tower is still standing. The flags [true, false]
            // stop here, and only the second report reaches the broadcast.
            for (i = 0; i < towerDestroy.Length; ++i)
            {
                if (!towerDestroy[i])
                {
                    return;
                }
            }

            // The despawn event carries this controller's index and goes through the server to
            // every client.
            SkillData cdata = new SkillData(SkillData.SkillType.BasicOffensive, SkillData.EventType.Despawn);
            cdata.groupIndex.Add(skillNatureParameters.index);

            heroNetwork.SendSkillEvent(cdata, PhotonTargets.AllViaServer);
        }

        public void Accept(IControllerVisitor iControllerVisitor, SkillData skillData)
        {
            iControllerVisitor.Visit((IController)this, skillData);
        }
    }
}
