using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ball's skill nature: the conditions a launch puts on the ball (pierce, unblockable, stun,
/// unstoppable, critic, frost, slow, life steal and the speed and damage modifiers), which heroes,
/// goals and skills read when the ball reaches them. Decoy balls are marked fake here.
/// </summary>
public class BallCondition : SkillsNature
{
    private bool stun;
    private bool unstoppable;
    private bool critic;
    private FrostStateData frostState;
    private List<SkillsNatureStackState> slowModifier;
    private List<SkillsNatureStackState> lifeStealModifier;
    private List<SkillsNatureStackState> damageModifier;

    /// <summary>
    /// A ball starts neutral (team and player 0) and real; CreateFakeBall marks decoys after this.
    /// </summary>
    public void Initialize(ManageBall manageBall, Match match, GameSettings gameSettings, SoundManager soundManager)
    {
        Init();

        this.match = match;
        this.gameSettings = gameSettings;
        this.soundManager = soundManager;

        ballController = GetComponent<BallController>();
        ballNetwork = GetComponent<BallNetwork>();

        skillNatureParameters.team = 0;
        skillNatureParameters.player = 0;
        skillNatureParameters.fake = false;
        skillNatureParameters.ethereal = false;
    }

    /// <summary>
    /// Clears every condition the last launch gave the ball. Team, player and the decoy flags stay.
    /// </summary>
    public void ResetBall()
    {
        skillNatureParameters.pierce = false;
        skillNatureParameters.unblockable = false;
        stun = false;
        unstoppable = false;
        critic = false;
        frostState = null;
        slowModifier = new List<SkillsNatureStackState>();
        lifeStealModifier = new List<SkillsNatureStackState>();
        damageModifier = new List<SkillsNatureStackState>();
        SetSpeedModifier(new List<SkillsNatureStackState>());
    }

    /// <summary>
    /// Takes the launch's conditions and modifiers, records its combo type on the ball and starts
    /// the ball's launch from the ball's current position.
    /// </summary>
    public void Launch(HeroLaunchData launchData)
    {
        skillNatureParameters.pierce = launchData.pierce;
        skillNatureParameters.unblockable = launchData.unblockable;
        stun = launchData.stun;
        unstoppable = launchData.unstoppable;
        critic = launchData.isCritic;
        frostState = launchData.frostState;
        slowModifier = launchData.listSlowSkill;
        lifeStealModifier = launchData.listLifeStealSkill;
        damageModifier = launchData.listDamageModificatorSkill;
        SetSpeedModifier(launchData.listSpeedModificatorSkill);

        ballController.ballControllerParameters.bonusType = launchData.bonusType;

        StartCoroutine(ballController.Launch(launchData));
    }

    /// <summary>
    /// The last decoy left becomes the real ball.
    /// </summary>
    public void TransformFakeInReal()
    {
        skillNatureParameters.fake = false;
        skillNatureParameters.ethereal = false;
    }

    /// <summary>
    /// A decoy ends on what it reached (SkillsNature.CheckFake); at a goal of the other team a
    /// scorer decoy still deals its hit. It ends once: it may reach two things in one physics step.
    /// </summary>
    public override void DestroyObject(GameObject impactedObject = null, Vector3 position = default)
    {
        if (ballController.ballReferenceRemove)
            return;
        Goal goal = impactedObject.GetComponent<Goal>();
        ModifierData modifierData = new ModifierData();
        modifierData.idBall = ballController.idBall;
        modifierData.position = myTransform.position;
        modifierData.destroyType = goal != null ? ModifierData.DestroyType.Goal : ModifierData.DestroyType.Reception;
        modifierData.isNextToLastBall = match.manageBall.IsNextToLastBall();
        if (goal != null)
            modifierData.goalData = goal.LoadGoalData(ballController);
        ballController.ConfirmDestroy(modifierData);
    }

    public void SetDamageModifier(List<SkillsNatureStackState> listDamageModification)
    {
        damageModifier = listDamageModification;
    }

    public List<SkillsNatureStackState> GetDamageModifier()
    {
        return damageModifier;
    }

    /// <summary>
    /// The coefficients add up: +0.2 and +0.1 give 0.3.
    /// </summary>
    public float GetDamageModifierCoef()
    {
        return SumCoef(damageModifier);
    }

    public float GetLifeStealCoef()
    {
        return SumCoef(lifeStealModifier);
    }

    public bool IsCritic()
    {
        return critic;
    }

    public bool IsStun()
    {
        return stun;
    }

    public bool IsUnstoppable()
    {
        return unstoppable;
    }

    public bool IsPierce()
    {
        return skillNatureParameters.pierce;
    }

    public bool IsSlow()
    {
        return slowModifier != null && slowModifier.Count > 0;
    }

    public bool IsFrosted()
    {
        return frostState != null && frostState.applyStacks > 0;
    }

    /// <summary>
    /// Each slow the ball carries becomes a slow state on the hero, with its coefficient and time.
    /// </summary>
    public void ApplySlowHero(HeroCondition heroCondition)
    {
        for (int i = 0; i < slowModifier.Count; i++)
        {
            heroCondition.StateManager.EnableSlow(false, slowModifier[i].removable, slowModifier[i].coef, slowModifier[i].time);
        }
    }

    public void ApplyFrostHero(HeroCondition heroCondition)
    {
        heroCondition.StateManager.EnableFrost(frostState.slowDuration, frostState.rootDuration, frostState.slowSpeedReduction, frostState.applyStacks, frostState.maxStacks);
    }

    private float SumCoef(List<SkillsNatureStackState> stack)
    {
        float total = 0f;
        if (stack != null)
            for (int i = 0; i < stack.Count; i++)
                total += stack[i].coef;

        return total;
    }
}
