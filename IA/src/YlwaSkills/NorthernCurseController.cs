/*
 * Active controller of the Northern Curse skill. Initialize subscribes to the hero's
 * OnHeroInitLaunch and to the static BallVisual.OnAnyBallLaunched. With the build2BasicOffensive
 * talent on the local player, it also makes the hero immune to slow. While subscribed, each hero
 * launch gets a frost modifier, and each ball last played by this player gets a curse effect
 * attached. FinishAction removes both subscriptions and the immunity. StartEffect and
 * FinishVisualEffect add and remove a hand particle effect.
 */
using UnityEngine;

namespace YlwaSkills
{
    public class NorthernCurseController : SkillsNature, HeroSkills.IController
    {
        private YlwaSettings settings;
        private HeroCharacter heroCharacter;
        private HeroVisual heroVisual;
        private ParticleSystem northernCurseHand;


        public void Initialize(
            SkillData skillData,
            HeroCharacter heroCharacter,
            YlwaSettings settings,
            SoundManager soundManager,
            PathologicalGames.SpawnPool spawnPool)
        {
            Initialize(
            skillData,
            heroCharacter,
            soundManager,
            spawnPool);
            this.heroCharacter = heroCharacter;
            this.heroVisual = heroCharacter.heroVisual;
            this.settings = settings;
            // Both subscriptions must be undone in FinishAction. The static event would otherwise
            // keep calling this pooled controller for every ball in the game.
            heroCharacter.OnHeroInitLaunch += ActiveCurse;
            BallVisual.OnAnyBallLaunched += EnableBallCurseEffect;
            if (talentManager.build2BasicOffensive && heroNetwork.isLocalPlayer)
            {
                // Immunity is set only on the local player's copy.
                heroCharacter.heroCondition.StateManager.SetInmune(StateData.Type.Slow, true);
            }
        }

        public void StartEffect(SkillData skillData)
        {
            northernCurseHand = heroVisual.spawnPool.Spawn(settings.northernCurseSettings.handEffectPrefab).GetComponent<ParticleSystem>();
            northernCurseHand.transform.position = heroVisual.hands.transform.position;
            northernCurseHand.transform.SetParent(heroVisual.hands.transform);
            northernCurseHand.Play();
        }

        public void FinishAction(SkillData skillData)
        {
            heroCharacter.OnHeroInitLaunch -= ActiveCurse;
            BallVisual.OnAnyBallLaunched -= EnableBallCurseEffect;
            if (talentManager.build2BasicOffensive)
            {
                // This release is gated only by the talent, not by isLocalPlayer.
                heroCharacter.heroCondition.StateManager.SetInmune(StateData.Type.Slow, false);
            }
        }

        public void FinishVisualEffect(SkillData skillData)
        {
            northernCurseHand.Stop();
            // Despawned after 1.2 seconds and reparented to the pool transform, so the hand effect
            // no longer follows the hero.
            heroVisual.spawnPool.Despawn(northernCurseHand.transform, 1.2f, heroVisual.spawnPool.transform);
        }

        private void ActiveCurse(HeroLaunchData launchData)
        {
            // Frost values come from the shared frost settings. applyStacks stays as constructed
            // unless the talent below replaces it.
            FrostStateData frostEffect = new FrostStateData(
            1,
            settings.frostSettings.slowCurseDuration,
            settings.frostSettings.rootCurseDuration,
            settings.frostSettings.slowCurseSpeedReduction,
            settings.frostSettings.rootCurseMaxStacks);
            if (talentManager.build1BasicOffensive)
            {
                // With build1BasicOffensive on, launches apply stacksTB1 frost stacks.
                frostEffect.applyStacks = settings.northernCurseSettings.stacksTB1;
            }
            launchData.EnableFrostModificator(frostEffect);
        }

        private void EnableBallCurseEffect(BallVisual ball)
        {
            // OnAnyBallLaunched is raised for every ball, so balls whose last player is not this
            // controller's player are ignored.
            if (ball.ballController.GetLastPlayer() != skillNatureParameters.player)
            {
                return;
            }
            // Taken from the controller's own pool and passed along, so the effect later despawns
            // back into that pool.
            NorthernCurseBallEffectController northernCurseBallEffect = spawnPool.Spawn(settings.northernCurseSettings.ballEffectPrefab).GetComponent<NorthernCurseBallEffectController>();
            ball.EnableCustomEffect(northernCurseBallEffect, spawnPool);
        }

        public void Accept(HeroSkills.IControllerVisitor iControllerVisitor, SkillData skillData)
        {
            // Double dispatch: the visitor receives this concrete controller type.
            iControllerVisitor.Visit(this, skillData);
        }
    }
}
