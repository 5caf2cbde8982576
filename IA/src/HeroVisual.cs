using System.Collections;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Visual side of a hero, on the same object as its HeroNetwork. It follows the movement and the
/// actions the controller or the network hand it (facing, animator parameters, sounds and the
/// dash, recoil and launch effects), keeps the references the skill visuals use (animator, hands,
/// spawn pool, skinning) and is the base of each hero's own visual (Korban, Darcey, ...), which
/// builds that hero's skill visuals in SkillsVisualsInitialization.
/// </summary>
public class HeroVisual : MonoBehaviour
{
    #region Inspector
    [Tooltip("Referencia de la mano donde se coloca la bola.")]
    public GameObject hands;
    [Tooltip("Collider del cuerpo del visual.")]
    public CapsuleCollider body;
    #endregion

    #region References
    /// <summary>
    /// Set by HeroCharacter.Initialize, which runs before Initialize here.
    /// </summary>
    public HeroCharacter heroCharacter { get; set; }

    /// <summary>
    /// The match's pool; skill visuals and managers spawn their effects from it.
    /// </summary>
    public SpawnPool spawnPool { get; private set; }

    /// <summary>
    /// The skin pieces of the model, found among the children on Initialize.
    /// </summary>
    public HeroSkinning heroSkinning { get; private set; }

    /// <summary>
    /// Cached on first access, so it works before Initialize.
    /// </summary>
    public Transform myTransform { get { if (MyTransform == null) { MyTransform = transform; } return MyTransform; } }
    public Rigidbody myRigidbody { get { if (MyRigidbody == null) { MyRigidbody = GetComponent<Rigidbody>(); } return MyRigidbody; } }
    /// <summary>
    /// The animator of the model, which may sit on a child.
    /// </summary>
    public Animator anim { get { if (Anim == null) { Anim = GetComponentInChildren<Animator>(); } return Anim; } }

    /// <summary>
    /// The recoil effect coroutine as its starter (HeroCharacter or HeroMovement) stored it, so
    /// it can be stopped when the recoil is cancelled or replaced.
    /// </summary>
    public Coroutine EffectRecoilCoroutine { get; set; }

    protected GameSettings gameSettings;
    protected Match match;
    protected SoundManager soundManager;

    private Transform MyTransform;
    private Rigidbody MyRigidbody;
    private Animator Anim;
    #endregion

    #region State
    private string characterName;
    private int team;
    private float targetAngle;

    private Transform dashEffect;
    private Coroutine dashRoutine;
    private Coroutine blockRoutine;
    private Transform recoilEffect;
    #endregion

    #region Initialization
    public void Initialize(GameSettings gameSettings, Match match, BallController ballController, SoundManager soundManager, bool isLocalPlayer,
                           int characterNumber, string characterName, int playerNumber, int team, int padIndex, SkinData skinData, HeroCharacter heroCharacter)
    {
        this.gameSettings = gameSettings;
        this.match = match;
        this.soundManager = soundManager;
        this.characterName = characterName;
        this.team = team;
        this.heroCharacter = heroCharacter;
        spawnPool = match.spawnPool;

        heroSkinning = GetComponentInChildren<HeroSkinning>();
        // A hero with no skin data (offline, or a test hero) keeps the pieces its model has.
        if (heroSkinning != null && skinData != null)
        {
            heroSkinning.SetSkin(skinData);
        }

        // The floor marker under the hero shows its player and, while it holds the ball, its aim.
        FloorControllerProjector floorProjector = GetComponentInChildren<FloorControllerProjector>();
        if (floorProjector != null)
        {
            floorProjector.Initialize(gameSettings, this, heroCharacter, isLocalPlayer, playerNumber);
        }

        // A hero initialized again (a remote hero re-sent) drops the effects of its last life.
        FinishDashEffect();
        EndRecoil();
        anim.SetBool("HaveBall", false);
        anim.SetFloat("Speed", 0);
        SetDefaultRotation();
    }

    /// <summary>
    /// Each hero's visual builds its skill visuals here. A hero whose skills have no visual keeps
    /// this empty one.
    /// </summary>
    public virtual void SkillsVisualsInitialization()
    {
    }
    #endregion

    #region Movement
    /// <summary>
    /// Applies one movement step to the visual: the run speed and its condition coefficient go to
    /// the animator, and the visual turns toward the direction (or toward its team's facing when
    /// there is no direction) the way HeroMovement turns the hero.
    /// </summary>
    public void Effects(Vector2 direction, float speed, float speedCoef)
    {
        anim.SetFloat("Speed", speed);
        anim.SetFloat("SpeedCoef", speedCoef);

        if (direction == Vector2.zero)
        {
            targetAngle = GetDefaultAngle();
        }
        else
        {
            targetAngle = GetTargetAngle(direction);
        }

        // Outside 25 degrees the visual turns by speedRotationCoef per second, inside it snaps.
        Vector3 newRotation = myTransform.eulerAngles;
        float delta = Mathf.DeltaAngle(newRotation.y, targetAngle);
        if (Mathf.Abs(delta) > 25)
        {
            newRotation.y += gameSettings.HeroSettings.speedRotationCoef * Time.fixedDeltaTime * (delta > 0 ? 1 : -1);
        }
        else
        {
            newRotation.y = targetAngle;
        }
        myTransform.eulerAngles = newRotation;
    }

    /// <summary>
    /// Clockwise angle from +y in 0..360: (1,0)=90, (0,-1)=180, (-1,0)=270.
    /// </summary>
    public float GetTargetAngle(Vector2 direction)
    {
        return heroCharacter.heroMovement.GetTargetAngle(direction);
    }

    /// <summary>
    /// Team 1 faces +x (90 degrees) and the other team faces -x (270).
    /// </summary>
    public void SetDefaultRotation()
    {
        targetAngle = GetDefaultAngle();
        myTransform.eulerAngles = new Vector3(0, targetAngle, 0);
    }

    private float GetDefaultAngle()
    {
        return team == 1 ? 90 : 270;
    }

    /// <summary>
    /// Signed angle of the direction from the team's forward, with the sign flipped when x and y
    /// share a sign, as HeroMovement.SetLaunchDirection gives it.
    /// </summary>
    private float GetSignedAngle(Vector2 direction, Vector2 defaultDirection)
    {
        float angle = Vector2.Angle(direction, defaultDirection);
        if ((direction.y < 0 && direction.x < 0) || (direction.y > 0 && direction.x > 0))
        {
            angle *= -1f;
        }
        return angle;
    }
    #endregion

    #region Actions
    public void JumpEffect()
    {
        anim.SetTrigger("Jump");
        if (soundManager != null)
        {
            soundManager.PlayOneShotSound(SoundManager.SoundType.Jump, myTransform.position, characterName);
        }
    }

    /// <summary>
    /// The dash trail follows the visual for as long as the dash lasts (dash distance over dash
    /// speed); FinishDashEffect takes it away earlier.
    /// </summary>
    public virtual void DashEffect()
    {
        FinishDashEffect();
        anim.SetTrigger("Dash");
        dashEffect = spawnPool.Spawn(gameSettings.HeroSettings.dashPrefab, myTransform);
        dashRoutine = StartCoroutine(DashEffectDuration(gameSettings.HeroSettings.dashDistance / gameSettings.HeroSettings.dashSpeed));
        if (soundManager != null)
        {
            soundManager.PlayOneShotSound(SoundManager.SoundType.Dash, myTransform.position, characterName);
        }
    }

    IEnumerator DashEffectDuration(float time)
    {
        yield return new WaitForSeconds(time);
        dashRoutine = null;
        FinishDashEffect();
    }

    /// <summary>
    /// Ends the dash trail at once (a stun, a fall or a reception cuts the dash short).
    /// </summary>
    public void FinishDashEffect()
    {
        if (dashRoutine != null)
        {
            StopCoroutine(dashRoutine);
            dashRoutine = null;
        }
        if (dashEffect != null)
        {
            spawnPool.Despawn(dashEffect);
            dashEffect = null;
        }
    }

    /// <summary>
    /// The hero blocks facing its team's forward, leaning toward the block direction, for the
    /// block duration.
    /// </summary>
    public virtual void BlockEffect(Vector2 direction)
    {
        SetDefaultRotation();
        anim.SetFloat("BlockDirection", GetSignedAngle(direction, team == 1 ? Vector2.right : Vector2.left));
        anim.SetBool("Block", true);
        if (blockRoutine != null)
        {
            StopCoroutine(blockRoutine);
        }
        blockRoutine = StartCoroutine(BlockEffectDuration(gameSettings.HeroSettings.blockDuration));
        if (soundManager != null)
        {
            soundManager.PlayOneShotSound(SoundManager.SoundType.Block, myTransform.position, characterName);
        }
    }

    IEnumerator BlockEffectDuration(float time)
    {
        yield return new WaitForSeconds(time);
        anim.SetBool("Block", false);
        blockRoutine = null;
    }

    public virtual void GodBlessingEffect()
    {
        anim.SetTrigger("GodBlessing");
        if (soundManager != null)
        {
            soundManager.PlayOneShotSound(SoundManager.SoundType.GodBlessing, myTransform.position, characterName);
        }
    }
    #endregion

    #region Reception and recoil
    /// <summary>
    /// After delay fixed frames the hero holds the ball.
    /// </summary>
    public IEnumerator HeroReception(int delay)
    {
        if (delay > 0)
        {
            yield return SyncClock.Instance.WaitForFrames(delay);
        }
        anim.SetBool("HaveBall", true);
        if (soundManager != null)
        {
            soundManager.PlayOneShotSound(SoundManager.SoundType.BallCatch, myTransform.position, characterName);
        }
    }

    /// <summary>
    /// After delay fixed frames, starts (receding true) or ends (false) the recoil: the animator's
    /// Recoil flag and the floor impact effect, laid along the ball's velocity. A new call replaces
    /// the previous one, so a late start never outlives the end that followed it.
    /// </summary>
    public IEnumerator EffectRecoil(bool receding, Vector3 ballVelocity = default(Vector3), int delay = 0)
    {
        // The caller stores the new coroutine only after this first step, so the stored one is
        // still the previous recoil.
        StopEffectRecoilCoroutine();

        if (delay > 0)
        {
            yield return SyncClock.Instance.WaitForFrames(delay);
        }

        if (receding)
        {
            anim.SetBool("Recoil", true);
            if (recoilEffect == null)
            {
                Vector3 floorDirection = new Vector3(ballVelocity.x, 0, ballVelocity.z);
                recoilEffect = spawnPool.Spawn(gameSettings.HeroSettings.heroBallImpactFloor,
                    new Vector3(myTransform.position.x, 0, myTransform.position.z), Quaternion.LookRotation(floorDirection), myTransform);
            }
        }
        else
        {
            EndRecoil();
        }
    }

    public void CancelEffectRecoil()
    {
        StopEffectRecoilCoroutine();
        EndRecoil();
    }

    private void EndRecoil()
    {
        anim.SetBool("Recoil", false);
        if (recoilEffect != null)
        {
            spawnPool.Despawn(recoilEffect);
            recoilEffect = null;
        }
    }

    /// <summary>
    /// A coroutine stops only through the behaviour that started it, and the recoil effect is
    /// started by the hero's character or its movement.
    /// </summary>
    private void StopEffectRecoilCoroutine()
    {
        if (EffectRecoilCoroutine != null)
        {
            heroCharacter.StopCoroutine(EffectRecoilCoroutine);
            heroCharacter.heroMovement.StopCoroutine(EffectRecoilCoroutine);
            EffectRecoilCoroutine = null;
        }
    }
    #endregion

    #region Launch
    /// <summary>
    /// Plays the launch. The animation is fitted to the time left until the ball leaves: the base
    /// animation time less the delay with which this visual starts it (never below
    /// minBaseAnimationTime).
    /// </summary>
    public void InitLaunch(HeroLaunchData launchData)
    {
        float standardDuration = launchData.isCritic ? gameSettings.HeroSettings.criticLaunchAnimationDuration :
            gameSettings.HeroSettings.normalLaunchAnimationDuration;
        float animationTime = Mathf.Max(launchData.baseAnimationTime - launchData.remoteDelay, gameSettings.HeroSettings.minBaseAnimationTime);

        anim.SetFloat("LaunchType", GetAnimationLaunchType(launchData.type));
        anim.SetFloat("Critic", launchData.isCritic ? 1 : 0);
        anim.SetFloat("LaunchSpeed", standardDuration / animationTime);
        SetLaunchDirection(GetSignedAngle(launchData.direction, launchData.defaultDirection));
        anim.Play("Launch");
    }

    /// <summary>
    /// A pass kicks like a normal launch.
    /// </summary>
    private float GetAnimationLaunchType(HeroLaunchData.LaunchType type)
    {
        switch (type)
        {
            case HeroLaunchData.LaunchType.effect:
                return 1;
            case HeroLaunchData.LaunchType.parabolic:
                return 2;
            default:
                return 0;
        }
    }

    public void SetLaunchDirection(float angle)
    {
        anim.SetFloat("LaunchDirection", angle);
    }

    /// <summary>
    /// A launch without animation lets the ball go at once.
    /// </summary>
    public void OnInitLaunchNoAnimation()
    {
        anim.SetBool("HaveBall", false);
    }

    /// <summary>
    /// The visual holds the ball exactly while the hero does.
    /// </summary>
    public void FinishLaunchEffect()
    {
        anim.SetBool("HaveBall", heroCharacter.HaveBall());
    }

    public void BreakingLaunch()
    {
        anim.SetBool("HaveBall", false);
        anim.Play("Move");
    }
    #endregion

    #region Reset
    /// <summary>
    /// Back to the start after a goal. The local visual trails the hero by the sync delay, so it
    /// waits for it before resetting.
    /// </summary>
    public IEnumerator ResetPlayer()
    {
        yield return SyncClock.Instance.WaitForDelayFrames();
        FinishDashEffect();
        anim.SetBool("HaveBall", false);
        anim.SetBool("Block", false);
        anim.SetFloat("Speed", 0);
        anim.Play("Move");
        SetDefaultRotation();
    }
    #endregion
}
