/*
 * Carries out the ball launch step of a skill, including multishot volleys where several balls
 * leave in turn. SkillController calls NextAction, which numbers the shot through ManageMultishot
 * and calls SendLaunch. SendLaunch lets the skill fill the launch data, prepares the hero's launch
 * and broadcasts a Launch event; for a multishot it also schedules the next shot after the skill's
 * rate time. Launch events come back through ManageEvents to ConfirmLaunch, which turns volley
 * balls into fakes, copies the timing into the launch data and confirms the launch on the hero.
 * EndLaunch, subscribed to the hero's finish-launch event, ends the skill once the volley is over
 * or for a single launch.
 */
using System.Collections;
using HeroSkills;
using UnityEngine;

public class LaunchSkill {
    private ILaunch iLaunch;
    private IMultiShot iMultishot;
    private HeroNetwork heroNetwork;
    private HeroCharacter heroCharacter;
    private ManageBall manageBall;
    private ManageMultishot manageMultishot;
    private SkillController skillController;
    private SkillVisual skillVisual;

    /// <summary>
    /// Streak computed for the first ball of a volley and reused by the later balls.
    /// </summary>
    private int currentStreak;
    
    /// <summary>
    /// The pending next-shot coroutine, or null once it has fired or been stopped.
    /// </summary>
    private Coroutine multishotRoutine;

    /// <summary>
    /// Set when a stop arrives mid-launch, so that EndLaunch animates the next priority state once.
    /// </summary>
    private bool refreshStateAnimation;

    public LaunchSkill(ISkill skill, SkillVisual skillVisual, HeroCharacter heroCharacter, HeroNetwork heroNetwork, 
                       ManageBall manageBall, SkillController skillController) 
    {
        this.skillVisual = skillVisual;
        this.heroCharacter = heroCharacter;
        this.heroNetwork = heroNetwork;
        this.manageBall = manageBall;
        this.skillController = skillController;

        iLaunch = skill as ILaunch;
        iMultishot = skill as IMultiShot;

        // ManageMultishot exists only for multishot skills, which is why code that uses it first
        // checks iMultishot or tests it for null.
        if (iMultishot != null) {
            manageMultishot = new ManageMultishot(iMultishot.LaunchsNumber());
        }
    }

    /// <summary>
    /// ConfirmLaunch lowers this flag again when a launch arrives no longer channeling, which
    /// happens on the last volley ball.
    /// </summary>
    public void ActiveMoreFakeToLaunch() {
        manageBall.MoreFakeToLaunch = true;
    }

    public bool IsMultiShot() {
        return iMultishot != null;
    }

    string DescriptionMessage {
        get { return "El " + "LaunchSkill" + " de la " + skillController.type + " del heroe " + heroCharacter.
        	GetCharacterName() + " "; }
    }

    public void ManageEvents(SkillData skillData) {
        switch (skillData.eventType) {
            case SkillData.EventType.Launch:
                ConfirmLaunch(skillData);
                break;
        }
    }

    /// <summary>
    /// For a multishot, restarts the counter and takes launch number 1, marking the data as
    /// channeling so receivers treat it as part of a volley.
    /// </summary>
    public void NextAction(SkillData skillData) {
        if (iMultishot != null) {
            manageMultishot.Initialize();
            manageMultishot.LoadSkillData(skillData);
            skillData.index = manageMultishot.GetCurrentLaunchNumber();

            skillData.channeling = true;
        }
        SendLaunch(skillData);
    }
    
    /// <summary>
    /// Of the three launch kinds, only the first with isSkill set, checked as normal, effect, then
    /// parabolic, is prepared. Before that, isSend is cleared and the streak rule is applied.
    /// </summary>
    public void SendLaunch(SkillData skillData) {
        iLaunch.SendLaunch(skillData);

        if (skillData.normalLaunchData.isSkill) {
            skillData.normalLaunchData.isSend = false;
            ApplyMultiShotStreakRestriction(skillData.normalLaunchData);
            heroCharacter.PrepareLaunch(skillData.normalLaunchData);
        } else if (skillData.effectLaunchData.isSkill) {
            skillData.effectLaunchData.isSend = false;
            ApplyMultiShotStreakRestriction(skillData.effectLaunchData);
            heroCharacter.PrepareLaunch(skillData.effectLaunchData);
        } else if (skillData.parabolicLaunchData.isSkill) {
            skillData.parabolicLaunchData.isSend = false;
            ApplyMultiShotStreakRestriction(skillData.parabolicLaunchData);
            heroCharacter.PrepareLaunch(skillData.parabolicLaunchData);
        }

        skillData.eventType = SkillData.EventType.Launch;
        heroNetwork.SendSkillEvent(skillData, PhotonTargets.AllViaServer);

        // While balls remain and no stop is set, the next shot is scheduled through
        // MultishotExecution.
        if (iMultishot != null && manageMultishot.IsLaunching()) {
            multishotRoutine = SyncClock.Instance.StartCoroutine(MultishotExecution(skillData.CloneSerialized()));
        }
    }

    /// <summary>
    /// A launch seen at number 1 computes the new streak and caches it. Any other launch keeps
    /// increaseStreak off and reuses the cached streak, so balls of one volley share it.
    /// </summary>
    private void ApplyMultiShotStreakRestriction(HeroLaunchData launchData) {
        if (iMultishot != null) {
            if (manageMultishot.GetCurrentLaunchNumber() == 1) {
                launchData.increaseStreak = true;
                currentStreak = launchData.CalcNewStreak(heroCharacter.ballController.GetCurrentStreak(), 
                                                         heroCharacter.gameSettings.BallSettings.maxStreakSpeed);
            } else {
                launchData.increaseStreak = false;
            }
            launchData.currentStreak = currentStreak;
        }
    }

    /// <summary>
    /// EndLaunch is subscribed here and unsubscribes itself when the hero reports the launch
    /// finished. The skill's pre-launch hook runs before the hero confirms the launch, and its
    /// post-launch hook runs after.
    /// </summary>
    public void ConfirmLaunch(SkillData skillData) {
        heroCharacter.OnHeroFinishLaunch += EndLaunch;

        if (skillData.channeling) {
            MultiShotConfirm(skillData);
        }

        if (manageBall.MoreFakeToLaunch) {
            manageBall.MoreFakeToLaunch = skillData.channeling;
        }

        skillData.idBall = heroCharacter.ballController.idBall;
        if (skillVisual != null) {
            skillVisual.BeginLaunch(skillData);
        }

        iLaunch.ConfirmPreLaunch(skillData);

        if (skillData.parabolicLaunchData.isSkill) {
            AssignDataLaunch(skillData, skillData.parabolicLaunchData);
            heroCharacter.ConfirmLaunch(skillData.parabolicLaunchData);
            if (skillData.parabolicLaunchData.withAnimation) {
                heroCharacter.heroVisual.InitLaunch(skillData.parabolicLaunchData);
            }
        } else if (skillData.effectLaunchData.isSkill) {
            AssignDataLaunch(skillData, skillData.effectLaunchData);
            heroCharacter.ConfirmLaunch(skillData.effectLaunchData);
            if (skillData.effectLaunchData.withAnimation) {
                heroCharacter.heroVisual.InitLaunch(skillData.effectLaunchData);
            }
        } else if (skillData.normalLaunchData.isSkill) {
            AssignDataLaunch(skillData, skillData.normalLaunchData);
            heroCharacter.ConfirmLaunch(skillData.normalLaunchData);
            if (skillData.normalLaunchData.withAnimation) {
                heroCharacter.heroVisual.InitLaunch(skillData.normalLaunchData);
            }
        }

        iLaunch.ConfirmPostLaunch(skillData);

    }

    /// <summary>
    /// Copies the event's ball id, clocks, delays, trip time and delay compensation onto the chosen
    /// launch data, so the hero's launch uses the event's network timing.
    /// </summary>
    public void AssignDataLaunch(SkillData skillData, HeroLaunchData launchData) {
        launchData.idBall 			= skillData.idBall;
        launchData.localClock 		= skillData.localClock;
        launchData.localDelay 		= skillData.localDelay;
        launchData.isLocal 			= skillData.isLocal;
        launchData.remoteClock 		= skillData.remoteClock;
        launchData.remoteDelay 		= skillData.remoteDelay;
        launchData.tripTime 		= skillData.tripTime;
        launchData.delayCompensation = skillData.delayCompensation;
    }

    /// <summary>
    /// For a multishot, the skill ends only when the finish comes after the last counted shot with
    /// no stop set; a stopped volley is ended by SkillController's stop handling instead. A single
    /// launch ends on its finish.
    /// </summary>
    public void EndLaunch() {
        heroCharacter.OnHeroFinishLaunch -= EndLaunch;

        if (refreshStateAnimation) {
            heroCharacter.heroCondition.StateManager.AnimateNextPriorityState();
            refreshStateAnimation = false;
        }

        iLaunch.EndLaunch();

        if (manageMultishot == null || manageMultishot.IsFinish()) {
            if (skillVisual != null) {
                skillVisual.EndLaunch();
            }

            skillController.EndSkill();
        }
    }

    /// <summary>
    /// With 3 launches, NextAction sends index 1, and this coroutine then sends index 2 and index
    /// 3. Index 3 is flagged as the last ball because 3 - 3 == 0, and IsLaunching turns false, so
    /// nothing more is scheduled.
    /// </summary>
    private IEnumerator MultishotExecution(SkillData skillData) {
        yield return SyncClock.Instance.WaitForRealSeconds(iMultishot.RateTime());
        multishotRoutine = null;

        manageBall.LoadLocalSkillData(skillData);
        manageMultishot.LoadSkillData(skillData);
        skillData.index = manageMultishot.GetCurrentLaunchNumber();
        skillData.isLastBallToLaunch = manageMultishot.IsLastBallToLaunch();

        SendLaunch(skillData);
    }

    /// <summary>
    /// Ball 1 turns the hero's real ball into a fake, and later balls are new fakes handed to the
    /// hero. On the last ball the final fake is transformed and channeling ends.
    /// </summary>
    private void MultiShotConfirm(SkillData skillData) {
        BallController newBall;
        //sólo hay una bola es la real y se transforma
        if (skillData.index == 1) {
            newBall = heroCharacter.ballController;
            manageBall.ChangeParametersRealToFake(newBall.ballCondition, skillData.skillType, true);
        } else {
            newBall = manageBall.CreateFakeBall(skillData, true, null, null);
            heroCharacter.AssignNewFakeBall(newBall);
        }

        iMultishot.CustomNewBall(skillData, newBall);

        if (skillData.isLastBallToLaunch) {
            manageBall.TransformLastFakeBall();
            skillData.channeling = false;
        }
    }

    /// <summary>
    /// Records whether a ball must be created, which is when ManageBall holds no references, along
    /// with the current ball id. A multishot halts its counter, while a single launch releases the
    /// ball only if the hero is not already launching.
    /// </summary>
    public void SendStopSkill(SkillData skillData) {
        skillData.channeling = false;
        skillData.needCreateBall = manageBall.BallReferenceCount() == 0;
        skillData.idBall = manageBall.GetCurrentIDBall();

        if (iMultishot != null) {
            manageMultishot.SetStopSkill();
        } else {
            skillData.fromState.releaseBall = !heroCharacter.IsLauching();
        }
    }

    /// <summary>
    /// For a multishot, no more fakes are made and any pending shot is cancelled. A ball resolved
    /// from the stop data becomes the hero's. If none resolves and the hero's ball still has a
    /// parent, release depends on whether the hero is launching.
    /// </summary>
    public void ConfirmStopSkill(SkillData skillData) {
        if (iMultishot != null) {
            manageBall.MoreFakeToLaunch = false;

            if (multishotRoutine != null) {
                SyncClock.Instance.StopCoroutine(multishotRoutine);
                multishotRoutine = null;
            }

            BallController ball = manageBall.ResolveBall(skillData);
            if (ball != null) {
                heroCharacter.AssignNewFakeBall(ball);
            } else if (heroCharacter.ballController.myTransform.parent != null) {
                skillData.fromState.releaseBall = !heroCharacter.IsLauching();
            }
        }
    }

    public void ActiveRefreshStateAnimationAfterLaunch() {
        refreshStateAnimation = true;
    }
}
