/*
 * Base MonoBehaviour for skill objects, including ball objects, that decides what a contact does
 * and manages speed modifiers. Subclasses call Initialize to copy type, index, team and player
 * from the skill data and owning hero. Trigger events then go through CheckNatureInteractions,
 * which filters out friendly or irrelevant contacts and runs the handlers chosen by the nature
 * flags. Those handlers destroy, reflect or slow the other object. Slows go through
 * EnableSpeedModifier, which either sends the change over the network in online mode or applies it
 * locally to a ball or to this skill's velocity. DestroyObject and Reflect are virtual hooks for
 * subclasses.
 */
using System;
using System.Collections.Generic;
using EditorTools;
using PathologicalGames;
using UnityEngine;

public abstract class SkillsNature : MonoBehaviour
{
    /// <summary>
    /// Initialize fills index, team and player (and type from the skill data), while the booleans
    /// are set in the Inspector. The booleans decide which handlers run in CheckNatureInteractions
    /// and how those handlers treat the other object.
    /// </summary>
    [Serializable]
    public class SkillNatureParameters
    {
        [HideInInspector] public int index;

        [HideInInspector] public int team;

        [HideInInspector] public int player;

        [HideInInspector] public SkillData.SkillType type;


        [Header("Skill's Nature")] public bool pierce;

        public bool reflect;
        public bool armored;
        public bool destructible;
        public bool ethereal;
        public bool fake;
        public bool unblockable;
        public bool hardy;
        public bool scorer;
        public bool slows;
    }

    public SkillNatureParameters skillNatureParameters;
    private Rigidbody MyRigidbody;
    private Transform MyTransform;

    protected BallNetwork ballNetwork;

    [HideInInspector] public HeroNetwork heroNetwork;

    [HideInInspector] public SpawnPool spawnPool;

    protected GameSettings gameSettings;
    protected SoundManager soundManager;

    [HideInInspector] public Match match;

    protected TalentManager talentManager;

    [HideInInspector] public int appliedDelay;

    /// <summary>
    /// Positive amount that CheckSlows subtracts as a speed increment when this skill slows a ball
    /// or an enemy skill.
    /// </summary>
    [HideInInspector] public float appliedSlow;

    /// <summary>
    /// Stack of speed coefficients for this skill, summed by GetSpeedCoef; Init creates it, so it
    /// is null before Init runs.
    /// </summary>
    protected List<SkillsNatureStackState> speedModifier;
    /// <summary>
    /// Baseline speed captured on the first recalculation with a nonzero velocity; negative
    /// infinity means no baseline has been captured yet.
    /// </summary>
    private float savedSpeed;

    [HideInInspector] public List<Collider> collidersManager;

    /// <summary>
    /// Looked up lazily and cached, so the property works even before or without Initialize.
    /// </summary>
    public Rigidbody myRigidbody
    {
        get
        {
            if (MyRigidbody == null)
                MyRigidbody = GetComponent<Rigidbody>();
            return MyRigidbody;
        }
    }

    public Transform myTransform
    {
        get
        {
            if (MyTransform == null)
                MyTransform = GetComponent<Transform>();

            return MyTransform;
        }
    }

    /// <summary>
    /// Initialize assigns it from the same object; a non-null value makes speed changes go to the
    /// ball instead of this skill's own velocity.
    /// </summary>
    public BallController ballController { get; protected set; }

    /// <summary>
    /// Must run before EnableSpeedModifier(float) adds states; calling it again discards the
    /// previous stack and the speed baseline.
    /// </summary>
    protected void Init()
    {
        speedModifier = new List<SkillsNatureStackState>();

        savedSpeed = float.NegativeInfinity;
    }

    /// <summary>
    /// Without a hero, team and player become 0 and talentManager, heroNetwork, gameSettings and
    /// match are not assigned here, so paths that test gameSettings for online mode take the
    /// offline branch.
    /// </summary>
    protected void Initialize(SkillData skillData, HeroCharacter heroCharacter, SoundManager soundManager,
        SpawnPool spawPool)
    {
        MyTransform = transform;
        Init();
        ballController = GetComponent<BallController>();
        ballNetwork = GetComponent<BallNetwork>();
        skillNatureParameters.type = skillData.skillType;
        skillNatureParameters.index = skillData.index;

        if (heroCharacter != null)
        {
            skillNatureParameters.team = heroCharacter.GetTeam();
            skillNatureParameters.player = heroCharacter.GetPlayerNumber();
            talentManager = heroCharacter.talentManager;
            heroNetwork = heroCharacter.heroNetwork;
            gameSettings = heroCharacter.gameSettings;
            match = heroCharacter.match;
        }
        else
        {
            skillNatureParameters.team = 0;
            skillNatureParameters.player = 0;
        }

        this.soundManager = soundManager;
        spawnPool = spawPool;
    }

    public void CheckNatureInteractions(GameObject go)
    {
        // These overloads discard the slow result; the out overloads return it to callers that
        // need it to undo the slow later.
        SlowObject slowObject;
        CheckNatureInteractions(go, out slowObject);
    }

    public void CheckNatureInteractions(Collider coll)
    {
        SlowObject slowObject;
        CheckNatureInteractions(coll.gameObject, out slowObject);
    }

    public void CheckNatureInteractions(Collision coll)
    {
        SlowObject slowObject;
        CheckNatureInteractions(coll.gameObject, out slowObject);
    }

    public void CheckNatureInteractions(Collider coll, out SlowObject slowGO)
    {
        CheckNatureInteractions(coll.gameObject, out slowGO);
    }

    public void CheckNatureInteractions(Collision coll, out SlowObject slowGO)
    {
        CheckNatureInteractions(coll.gameObject, out slowGO);
    }

    /// <summary>
    /// Returns early, leaving slowGO null, for contacts that must not interact: a hero that is
    /// remote or on this skill's team, a ball last touched by this team unless
    /// CanReflectSameTeamBalls allows it, in online play a goal other than the local team's when
    /// this skill is on the local team, WallRight for team 2 or WallLeft for team 1, and another
    /// skill of the same team or the same positive player number.
    /// </summary>
    private void CheckNatureInteractions(GameObject GO, out SlowObject slowGO)
    {
        slowGO = null;
        var hero = GO.GetComponent<HeroCharacter>();
        // Hero contacts are processed only on the instance where that hero is the local player.
        if (hero != null)
            if (!hero.heroNetwork.isLocalPlayer || hero.GetTeam() == skillNatureParameters.team)
                return;

        var ball = GO.GetComponent<BallController>();
        if (ball != null && ball.GetLastTeam() == skillNatureParameters.team && !CanReflectSameTeamBalls())
            return;

        var goal = GO.GetComponent<Goal>();

        // The goal filter needs online settings and a match; without a match it only logs and lets
        // the contact through.
        if (goal != null && gameSettings != null && gameSettings.isOnline)
        {
            if (match == null)
            {
                EditorDebug.Log("Match en skill " + name + " no asignado, no podrá impactar con porterias");
            }
            else
            {
                var localTeam = match.GetLocalTeam();

                if (goal.goalNumber != localTeam && localTeam == skillNatureParameters.team)
                    return;
            }
        }

        if (GO.CompareTag("WallRight") && skillNatureParameters.team == 2 ||
            GO.CompareTag("WallLeft") && skillNatureParameters.team == 1)
            return;

        // The other skill can be found on the object itself, on its parent, or through a
        // ColliderPrediction that points to it.
        var otherSkill = GO.GetComponent<SkillsNature>();
        if (otherSkill == null && GO.transform.parent != null)
            otherSkill = GO.transform.parent.GetComponent<SkillsNature>();

        var colliderPrediction = GO.GetComponent<ColliderPrediction>();
        if (otherSkill == null && colliderPrediction != null)
            otherSkill = colliderPrediction.mySkill;

        if (otherSkill != null)
        {
            if (otherSkill.skillNatureParameters.team == skillNatureParameters.team)
                return;

            if (otherSkill.skillNatureParameters.player > 0 &&
                otherSkill.skillNatureParameters.player == skillNatureParameters.player)
                return;
        }

        // Handlers run in this fixed order and can all act on the same object; reflect is skipped
        // for fake skills even when its flag is set.
        if (skillNatureParameters.scorer)
            CheckScorer(GO);

        if (skillNatureParameters.fake)
            CheckFake(GO);

        if (skillNatureParameters.slows)
            slowGO = CheckSlows(GO);

        if (skillNatureParameters.destructible)
            CheckDestructible(GO);

        if (skillNatureParameters.hardy)
            CheckHardy(GO);

        if (skillNatureParameters.reflect && !skillNatureParameters.fake)
            CheckReflect(GO);
    }

    /// <summary>
    /// Returns false for walls this projectile ignores, given the sign from
    /// GetProjectileDirectionSign. A sign of 0 ignores WallUp and WallDown, 1 ignores WallDown, and
    /// -1 ignores WallUp. Every other object, and any other sign, gives true.
    /// </summary>
    public bool CheckProjectileWallCollision(GameObject other, int projectileDirection)
    {
        if (projectileDirection == 0)
            if (other.CompareTag("WallUp") || other.CompareTag("WallDown"))
                return false;

        if (projectileDirection == 1 && other.CompareTag("WallDown"))
            return false;

        if (projectileDirection == -1 && other.CompareTag("WallUp"))
            return false;

        return true;
    }

    private void CheckScorer(GameObject GO)
    {
        var goal = GO.GetComponent<Goal>();
        if (goal == null)
            return;
    }

    /// <summary>
    /// Returns false when the ball's x direction is positive for team 1 or negative for team 2, and
    /// true otherwise, including when x is 0.
    /// </summary>
    private bool CheckReflectDirection(BallController ballController)
    {
        var direction = ballController.GetDirection();
        if (direction.x > 0f && skillNatureParameters.team == 1 ||
            ballController.GetDirection().x < 0f && skillNatureParameters.team == 2)
            return false;

        return true;
    }

    /// <summary>
    /// Slows a free enemy ball, or an enemy skill that is not ethereal. It builds a ModifierData
    /// from the target's current speed stack, adds -appliedSlow, and applies it through the
    /// target's EnableSpeedModifier. The returned SlowObject keeps the increment id and target so
    /// DisableSpeedModifier can later remove that increment. Null means nothing was slowed.
    /// </summary>
    private SlowObject CheckSlows(GameObject GO)
    {
        var ball = GO.GetComponent<BallController>();
        var otherSkill = GO.GetComponent<SkillsNature>();
        var colliderPrediction = GO.GetComponent<ColliderPrediction>();
        if (otherSkill == null && colliderPrediction != null)
            otherSkill = colliderPrediction.mySkill;

        SlowObject result;
        // A ball is slowed only when it is not fake, not parented to another transform, last
        // touched by the other team and not unstoppable.
        if (ball != null && !ball.ballCondition.skillNatureParameters.fake)
        {
            if (ball.transform.parent == null && ball.GetLastTeam() != skillNatureParameters.team &&
                !ball.GetComponent<BallCondition>().IsUnstoppable())
            {
                ModifierData modifierData = new ModifierData(skillNatureParameters.player, skillNatureParameters.team,
                    skillNatureParameters.type, skillNatureParameters.index, ball.ballCondition.speedModifier,
                    ball.ballCondition.GetDamageModifier());
                var id = modifierData.AddSpeedIncrement(-appliedSlow);
                otherSkill.EnableSpeedModifier(modifierData);
                SlowObject slowObject = new SlowObject(id, GO);
                result = slowObject;
            }
            else
            {
                result = null;
            }
        }
        else if (otherSkill != null &&
                 otherSkill.skillNatureParameters.team != skillNatureParameters.team &&
                 !otherSkill.skillNatureParameters.ethereal)
        {
            ModifierData modifierData2 = new ModifierData(skillNatureParameters.player, skillNatureParameters.team,
                otherSkill.skillNatureParameters.type, otherSkill.skillNatureParameters.index, otherSkill.GetSpeedModifier());
            var id2 = modifierData2.AddSpeedIncrement(-appliedSlow);
            // Position and velocity are snapshots of the target skill at the moment of the slow,
            // and direction is that velocity normalized.
            modifierData2.position = otherSkill.myTransform.position;
            modifierData2.velocity = otherSkill.myRigidbody.velocity;
            modifierData2.direction = modifierData2.velocity.normalized;
            otherSkill.EnableSpeedModifier(modifierData2);
            SlowObject slowObject2 = new SlowObject(id2, GO);
            result = slowObject2;
        }
        else
        {
            result = null;
        }

        return result;
    }

    /// <summary>
    /// Pass balls and normal balls follow different rules. A pass is reflected when
    /// CanReflectSameTeamBalls allows it, or when neither the last pass team nor the ball's last
    /// team is this team; lastTeamPass then becomes this team. With no match, passes are never
    /// reflected. A normal ball must not be fake or destructible, must be unparented and last
    /// touched by the enemy, and if unstoppable is reflected only by an armored skill.
    /// </summary>
    private void CheckReflect(GameObject GO)
    {
        var ball = GO.GetComponent<BallController>();
        if (ball != null)
        {
            ModifierData ballData = new ModifierData(skillNatureParameters.player, skillNatureParameters.team,
                skillNatureParameters.type, skillNatureParameters.index, ball.ballCondition.speedModifier,
                ball.ballCondition.GetDamageModifier());

            if (ball.ballBaseParameters.isPass)
            {
                if (match != null)
                    if (CanReflectSameTeamBalls() || (match.lastTeamPass != skillNatureParameters.team &&
                                                      ball.GetLastTeam() != skillNatureParameters.team))
                    {
                        match.lastTeamPass = skillNatureParameters.team;
                        Reflect(ball, ballData);
                    }
            }
            else if (!ball.ballCondition.skillNatureParameters.fake &&
                     !ball.ballCondition.skillNatureParameters.destructible &&
                     ball.transform.parent == null && ball.GetLastTeam() != skillNatureParameters.team)
            {
                if (!ball.GetComponent<BallCondition>().IsUnstoppable() ||
                    (ball.GetComponent<BallCondition>().IsUnstoppable() && skillNatureParameters.armored))
                    Reflect(ball, ballData);
            }
        }
    }

    /// <summary>
    /// Calls DestroyObject with the other object when it is on a fake-collision layer and is either
    /// an enemy non-ethereal skill or the enemy goal. An enemy hero on this client who is not
    /// felled also counts, but only if CheckBodyActivation and the match's caught-ball rules both
    /// accept the hit.
    /// </summary>
    private bool CheckFake(GameObject GO)
    {
        // mask == (mask | 1 << layer) holds only when the object's layer bit is already in the
        // mask; for layer 8 the mask must contain the value 256.
        if ((int) gameSettings.HeroSettings.whatCollidesWithFake ==
            ((int) gameSettings.HeroSettings.whatCollidesWithFake | 1 << GO.layer))
        {
            var hero = GO.GetComponent<HeroCharacter>();
            var otherSkill = GO.GetComponent<SkillsNature>();
            var colliderPrediction = GO.GetComponent<ColliderPrediction>();
            if (otherSkill == null && colliderPrediction != null)
                otherSkill = colliderPrediction.mySkill;

            if (otherSkill != null && otherSkill.skillNatureParameters.team != skillNatureParameters.team &&
                !otherSkill.skillNatureParameters.ethereal)
            {
                DestroyObject(GO);
                return true;
            }

            // The hero branch applies to non-piercing skills, or to a blocking hero when the skill
            // is not unblockable. If the body or catch checks fail it returns false without
            // destroying anything.
            if (hero != null && hero.heroNetwork.isLocalPlayer)
                if (!skillNatureParameters.pierce || hero.IsBlocking() && !skillNatureParameters.unblockable)
                {
                    if (hero.GetTeam() != skillNatureParameters.team &&
                        !hero.heroCondition.StateManager.IsActive(StateData.Type.Felled))
                    {
                        if (hero.CheckBodyActivation(GO.transform.position) && match != null &&
                            match.CheckCaughtBallRules(hero.transform, skillNatureParameters.team))
                        {
                            DestroyObject(GO);
                            return true;
                        }

                        return false;
                    }
                }

            var goal = GO.GetComponent<Goal>();
            if (goal != null && goal.goalNumber != skillNatureParameters.team)
                DestroyObject(GO);

            // Any other object on a matching layer also returns true, even when nothing was
            // destroyed.
            return true;
        }

        return false;
    }

    /// <summary>
    /// Calls DestroyObject on objects in the destructible collision layers: a free ball that is an
    /// enemy non-ethereal skill or has no SkillsNature, an enemy non-ethereal skill, a child of an
    /// enemy hero without a SkillsNature, or an object that is neither a hero child, a skill nor a
    /// ball. A ball parented under another transform never triggers it, and without gameSettings
    /// the method returns false.
    /// </summary>
    private bool CheckDestructible(GameObject GO)
    {
        if (gameSettings != null && (int) gameSettings.HeroSettings.whatCollidesWithDestructible ==
            ((int) gameSettings.HeroSettings.whatCollidesWithDestructible | 1 << GO.layer))
        {
            HeroCharacter heroCharacter = null;
            var otherSkill = GO.GetComponent<SkillsNature>();
            var colliderPrediction = GO.GetComponent<ColliderPrediction>();
            if (otherSkill == null && colliderPrediction != null)
                otherSkill = colliderPrediction.mySkill;

            var ball = GO.GetComponent<BallController>();
            if (GO.transform.parent != null)
                heroCharacter = GO.transform.parent.GetComponent<HeroCharacter>();

            if (ball != null)
            {
                if (ball.transform.parent == null)
                {
                    if (otherSkill != null && otherSkill.skillNatureParameters.team != skillNatureParameters.team &&
                        !otherSkill.skillNatureParameters.ethereal)
                    {
                        DestroyObject(GO);
                        return true;
                    }

                    if (otherSkill == null)
                    {
                        DestroyObject(GO);
                        return true;
                    }
                }
            }
            else
            {
                if (otherSkill != null && otherSkill.skillNatureParameters.team != skillNatureParameters.team &&
                    !otherSkill.skillNatureParameters.ethereal)
                {
                    DestroyObject(GO);
                    return true;
                }

                if (heroCharacter != null && heroCharacter.GetTeam() != skillNatureParameters.team)
                {
                    if (otherSkill != null && otherSkill.skillNatureParameters.team != skillNatureParameters.team &&
                        !otherSkill.skillNatureParameters.ethereal)
                    {
                        DestroyObject(GO);
                        return true;
                    }

                    if (otherSkill == null)
                    {
                        DestroyObject(GO);
                        return true;
                    }
                }
                else if (heroCharacter == null && otherSkill == null && ball == null)
                {
                    DestroyObject(GO);
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Calls DestroyObject only on unstoppable balls that are in the hardy collision layers.
    /// </summary>
    private void CheckHardy(GameObject GO)
    {
        if (gameSettings.HeroSettings != null &&
            (int) gameSettings.HeroSettings.whatCollidesWithHardy ==
            ((int) gameSettings.HeroSettings.whatCollidesWithHardy | 1 << GO.layer))
        {
            var ballCondition = GO.GetComponent<BallCondition>();
            if (ballCondition != null && ballCondition.IsUnstoppable())
                DestroyObject(GO);
        }
    }

    /// <summary>
    /// The base version only logs; subclasses perform the destruction, with impactedObject as the
    /// object hit and position defaulting to the zero vector.
    /// </summary>
    public virtual void DestroyObject(GameObject impactedObject = null, Vector3 position = default)
    {
        EditorDebug.Log("DestroyObject");
    }

    /// <summary>
    /// Passes the reflect data to the ball; subclasses can override this to change how the
    /// reflection happens.
    /// </summary>
    protected virtual void Reflect(BallController ballController, ModifierData data)
    {
        ballController.Reflect(data);
    }

    /// <summary>
    /// Appends a new state, lasting 9999 s by default, and returns its id so the entry can be
    /// referred to later.
    /// </summary>
    protected int CreateNewState(ref List<SkillsNatureStackState> stackState, float time = 9999f,
        bool stackeable = false,
        bool removable = false, float coef = 0f)
    {
        SkillsNatureStackState skillsNatureStackState = new SkillsNatureStackState(time, stackeable, removable, coef);
        stackState.Add(skillsNatureStackState);
        return skillsNatureStackState.id;
    }

    /// <summary>
    /// Moves the transform along the current rigidbody velocity by whole fixed steps and leaves the
    /// velocity unchanged. For example, velocity (5, 0, 0) with a 0.02 step over 3 frames moves it
    /// 0.3 along x. Zero or negative counts move nothing.
    /// </summary>
    public void AdvanceFrames(int numFrames)
    {
        if (numFrames < 0)
            return;

        for (int i = 0; i < numFrames; i++)
        {
            myTransform.position += myRigidbody.velocity * Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// Copies this skill's index and the ball's velocity, position, direction, angles, gravity and
    /// launch delay into the modifier before it is applied or sent.
    /// </summary>
    private void LoadBallModifiyData(ModifierData data)
    {
        data.index = skillNatureParameters.index;
        data.velocity = ballController.myRigidbody.velocity;
        data.position = ballController.myTransform.position;
        data.isBallUp = ballController.ballControllerParameters.isBallUp;
        data.direction = ballController.GetDirection();
        data.currentAngleMove = ballController.ballBaseParameters.currentAngleMove;
        data.decreasingAngle = ballController.GetDecreasingAngle();
        data.gravity = ballController.ballBaseParameters.gravity;
        data.launchApplyFrameDelay = ballController.ballControllerParameters.launchApplyFrameDelay;
    }

    /// <summary>
    /// Does the same as the add case, but also records the ball's last player and last team as the
    /// owners of the removal.
    /// </summary>
    private void LoadRemoveBallSpeedModificator(ModifierData data)
    {
        data.playerOwner = ballController.GetLastPlayer();
        data.teamOwner = ballController.GetLastTeam();
        data.index = skillNatureParameters.index;
        data.velocity = ballController.myRigidbody.velocity;
        data.position = ballController.myTransform.position;
        data.isBallUp = ballController.ballControllerParameters.isBallUp;
        data.direction = ballController.GetDirection();
        data.currentAngleMove = ballController.ballBaseParameters.currentAngleMove;
        data.decreasingAngle = ballController.GetDecreasingAngle();
        data.gravity = ballController.ballBaseParameters.gravity;
        data.launchApplyFrameDelay = ballController.ballControllerParameters.launchApplyFrameDelay;
    }

    /// <summary>
    /// Does nothing when the modifier holds no speed coefficients. On a non-fake ball it loads the
    /// ball's motion into the data, then sends it through BallNetwork in online mode or applies it
    /// with ModifySpeed offline. Otherwise it sends it through HeroNetwork online, or offline
    /// recomputes this skill's speed from its own stack.
    /// </summary>
    public void EnableSpeedModifier(ModifierData data, float time = 9999f)
    {
        if (data.listSpeedCoefModification != null && data.listSpeedCoefModification.Count > 0)
        {
            data.index = skillNatureParameters.index;
            data.skillType = skillNatureParameters.type;
            if (ballController != null && !ballController.ballCondition.skillNatureParameters.fake)
            {
                LoadBallModifiyData(data);
                if (gameSettings != null && gameSettings.GameNetworkSettings.onlineMode)
                    ballNetwork.SendBallSpeedModification(data);
                else
                    ballController.ModifySpeed(data);
            }
            else
            {
                if (gameSettings != null && gameSettings.GameNetworkSettings.onlineMode)
                    heroNetwork.SendAddSpeedModification(data);
                else
                    RecalculateSkillSpeed();
            }
        }
    }

    /// <summary>
    /// Pushes a non-stackable, non-removable coefficient onto this skill's stack and returns its
    /// id; the velocity does not change until RecalculateSkillSpeed runs.
    /// </summary>
    public int EnableSpeedModifier(float coef)
    {
        List<SkillsNatureStackState> stackState = speedModifier;
        var id = CreateNewState(ref stackState, 9999f, false, false, coef);
        return id;
    }

    /// <summary>
    /// Removes the increment id from the modifier, then routes it like EnableSpeedModifier (ball or
    /// skill, online or offline), except that a fake ball still takes the ball route.
    /// </summary>
    public void DisableSpeedModifier(int id, ModifierData modifierData)
    {
        modifierData.RemoveSpeedIncrement(id);
        if (ballController != null)
        {
            LoadRemoveBallSpeedModificator(modifierData);
            if (gameSettings != null && gameSettings.GameNetworkSettings.onlineMode)
                ballNetwork.SendBallSpeedModification(modifierData);
            else
                ballController.ModifySpeed(modifierData);
        }
        else
        {
            if (gameSettings != null && gameSettings.GameNetworkSettings.onlineMode)
                heroNetwork.SendRemoveSpeedModification(modifierData);
            else
                RecalculateSkillSpeed();
        }
    }

    public float GetSpeedCoef()
    {
        return GetStackCoef(speedModifier);
    }

    /// <summary>
    /// Adds up the coefficients, so -0.3 and 0.1 give -0.2; a null stack gives 0.
    /// </summary>
    private float GetStackCoef(List<SkillsNatureStackState> stack)
    {
        float total = 0f;
        if (stack != null)
            for (int i = 0; i < stack.Count; i++)
                total += stack[i].coef;

        return total;
    }

    /// <summary>
    /// Stores the given list itself, so later changes made through either reference affect this
    /// skill.
    /// </summary>
    public void SetSpeedModifier(List<SkillsNatureStackState> listSpeedModification)
    {
        speedModifier = listSpeedModification;
    }

    public List<SkillsNatureStackState> GetSpeedModifier()
    {
        return speedModifier;
    }

    /// <summary>
    /// Caps the speed relative to the baseline. A saved speed of 10 and a total coefficient of -0.3
    /// give a cap of 10 + 10 × -0.3 = 7. Multiplying the velocity by 1000 before ClampMagnitude
    /// makes its length exceed the cap unless the speed is below one thousandth of it, so the
    /// result keeps its direction at the cap length. A body at rest is left alone and does not set
    /// the baseline.
    /// </summary>
    private void RecalculateSkillSpeed()
    {
        var speedCoef = GetSpeedCoef();
        if (myRigidbody != null)
        {
            var velocity = myRigidbody.velocity;
            if (velocity.magnitude > 0f)
            {
                if (float.IsNegativeInfinity(savedSpeed))
                    savedSpeed = myRigidbody.velocity.magnitude;

                var max = savedSpeed + savedSpeed * speedCoef;
                myRigidbody.velocity = Vector3.ClampMagnitude(myRigidbody.velocity * 1000f, max);
            }
        }
    }

    protected void SetUnblockable(bool value)
    {
        skillNatureParameters.unblockable = value;
    }

    public bool IsUnblockable()
    {
        return skillNatureParameters.unblockable;
    }

    /// <summary>
    /// Entering a trigger runs the full interaction check; the stay and exit handlers do nothing
    /// here and are virtual for subclasses.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        CheckNatureInteractions(other);
    }

    public virtual void OnTriggerStay(Collider other)
    {
    }

    public virtual void OnTriggerExit(Collider other)
    {
    }

    /// <summary>
    /// Turns a vertical direction into the sign CheckProjectileWallCollision expects: 0 gives 0,
    /// 0.5 gives 1 and -0.5 gives -1.
    /// </summary>
    public int GetProjectileDirectionSign(float yDirection)
    {
        int result = 0;
        if (Mathf.Approximately(yDirection, 0f))
            result = 0;
        else if (yDirection > 0f)
            result = 1;
        else if (yDirection < 0f)
            result = -1;

        return result;
    }

    /// <summary>
    /// Returning true lets balls last touched by this team pass the early filter in
    /// CheckNatureInteractions and lets pass balls be reflected regardless of the last pass team.
    /// </summary>
    protected virtual bool CanReflectSameTeamBalls()
    {
        return false;
    }

    /// <summary>
    /// Builds a rich-text debug summary: the name in green, then velocity and speed when moving,
    /// then one cyan line for each of pierce, reflect, armored, destructible, ethereal, unblockable
    /// and hardy that is set.
    /// </summary>
    public virtual string GetStringData()
    {
        var str = string.Empty;
        var str2 = str + "Skill: <color=green>" + name + "</color>" + '\n';

        if (myRigidbody != null && myRigidbody.velocity != Vector3.zero)
        {
            str2 = str2 + "Velocity: " + myRigidbody.velocity + '\n';
            str2 = str2 + "Speed: " + myRigidbody.velocity.magnitude + '\n';
        }

        if (skillNatureParameters.pierce)
            str2 = str2 + "<color=cyan> pierce </color>" + '\n';

        if (skillNatureParameters.reflect)
            str2 = str2 + "<color=cyan> reflect </color>" + '\n';

        if (skillNatureParameters.armored)
            str2 = str2 + "<color=cyan> armored </color>" + '\n';

        if (skillNatureParameters.destructible)
            str2 = str2 + "<color=cyan> destructible </color>" + '\n';

        if (skillNatureParameters.ethereal)
            str2 = str2 + "<color=cyan> ethereal </color>" + '\n';

        if (skillNatureParameters.unblockable)
            str2 = str2 + "<color=cyan> unblockable </color>" + '\n';

        if (skillNatureParameters.hardy)
            str2 = str2 + "<color=cyan> hardy </color>" + '\n';

        return str2;
    }
}
