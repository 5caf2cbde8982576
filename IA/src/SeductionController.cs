/*
 * Attaches the Seduction effect to the affected player's hero visual. On the affected hero's local
 * client only, Initialize enables confusion for the skill's duration. Under talent 1 it subscribes
 * DebuffShots to that hero's launch event, and under talent 2 it enables a slow. FinishAction
 * removes the subscription under the same checks, and FinishVisualEffect returns the object to the
 * pool.
 */
using UnityEngine;

public class SeductionController : SkillsNature, HeroSkills.IController
{
    private HeroCharacter heroAffected;
    private SeductionSettings settings;

    public void Initialize(SkillData skillData, HeroCharacter heroCharacter, SeductionSettings settings, SoundManager soundManager, PathologicalGames.SpawnPool spawnPool)
    {
        this.Initialize(skillData, heroCharacter, soundManager, spawnPool);
        this.settings = settings;

        this.heroAffected = this.match.GetPlayer(skillData.playerAffected);

        // Parented to the affected hero's visual with a zero local offset, so the effect follows
        // that hero.
        this.myTransform.SetParent(this.heroAffected.heroVisual.myTransform);
        this.transform.localPosition = Vector3.zero;

        if (this.heroAffected.heroNetwork.isLocalPlayer)
        {
            this.heroAffected.heroCondition.StateManager.EnableConfused(true, true, settings.duration);

            if (this.talentManager.build1UltimateDefensive)
            {
                // FinishAction removes this handler only when the same local-player and talent 1
                // checks pass there.
                this.heroAffected.OnHeroInitLaunch += this.DebuffShots;
            }

            if (this.talentManager.build2UltimateDefensive)
            {
                this.heroAffected.heroCondition.StateManager.EnableSlow(true, true, settings.slowModificatorCoef, settings.duration);
            }
        }
    }

    public void StartEffect(SkillData skillData)
    {
        if (this.soundManager != null)
        {
            this.soundManager.PlayOneShotSound(SoundManager.SoundType.DarceySeductionTerror, this.myTransform.position, string.Empty, string.Empty);
        }
    }

    public void FinishAction(SkillData skillData)
    {
        if (this.heroAffected.heroNetwork.isLocalPlayer)
        {
            if (this.talentManager.build1UltimateDefensive)
            {
                this.heroAffected.OnHeroInitLaunch -= this.DebuffShots;
            }
        }
    }

    public void FinishVisualEffect(SkillData skillData)
    {
        this.spawnPool.Despawn(this.myTransform);
    }

    private void DebuffShots(HeroLaunchData launchData)
    {
        // Negates both coefficients for each launched shot. For example, a coefficient of 0.3
        // passes -0.3 to the modifier.
        launchData.EnableDamageModifier(-this.settings.damageModificatorCoef);
        launchData.EnableSpeedModifier(-this.settings.speedModificatorCoef);
    }

    public void Accept(HeroSkills.IControllerVisitor iControllerVisitor, SkillData skillData)
    {
        // Double dispatch: the visitor's Visit overload for SeductionController is the one chosen.
        iControllerVisitor.Visit(this, skillData);
    }
}
