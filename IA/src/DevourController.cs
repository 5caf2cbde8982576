/// <summary>
/// Drives one Devour bat projectile, which travels in one of two legs. A departing bat
/// (skillData.customActivated true) flies toward a corner target. When it hits an enemy and the
/// drain returns a non-zero id, it applies the talent effects and asks the Devour SkillController
/// to spawn a return bat. The return bat carries the drained player and team, flies along x, and
/// grants the drained amounts to the hero it hits. Sincronization computes the velocity,
/// LaunchSkillVisual applies it, and VisualDestroy plays the impact effect and hands the bat back
/// to the pool.
/// </summary>
public class DevourController : SkillProjectileBase
{
    /// <summary>
    /// Passed to AssingColliderPrediction in Sincronization.
    /// </summary>
    [UnityEngine.SerializeField]
    private UnityEngine.SphereCollider sphereCollider;

    /// <summary>
    /// HDR trail tints: attackingColor for departing bats and comebackColor for return bats.
    /// </summary>
    [UnityEngine.ColorUsage(true, true, 0, 50, 0.125f, 3)]
    [UnityEngine.SerializeField]
    private UnityEngine.Color attackingColor;
    [UnityEngine.ColorUsage(true, true, 0, 50, 0.125f, 3)]
    [UnityEngine.SerializeField]
    private UnityEngine.Color comebackColor;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject darceyBat;
    [UnityEngine.SerializeField]
    private UnityEngine.TrailRenderer[] trails;

    private DevourSettings settings;
    private HeroSkills.SkillController devourSkillController;

    /// <summary>
    /// Copied from skillData.customActivated in Initialize. It selects the trail color, speed cap,
    /// impact behaviour, impact effect and despawn delay.
    /// </summary>
    private bool isDepartureProjectile = false;
    /// <summary>
    /// Picks this bat's origin and target from the group arrays. Departing bats use 0 and 1, and a
    /// return bat uses 0.
    /// </summary>
    private int index;

    public void Initialize(int index, SkillData skillData, HeroCharacter heroCharacter, HeroSkills.SkillController devourSkillController, DevourSettings settings, SoundManager soundManager, PathologicalGames.SpawnPool spawnPool)
    {
        this.index = index;
        this.Initialize(skillData, heroCharacter, soundManager, spawnPool);
        this.settings = settings;
        this.devourSkillController = devourSkillController;

        // Clears any velocity left on the reused rigidbody. The flight velocity is applied later,
        // in LaunchSkillVisual.
        this.myRigidbody.velocity = UnityEngine.Vector3.zero;

        this.isDepartureProjectile = skillData.customActivated;
        if (this.isDepartureProjectile)
        {
            this.myTransform.LookAt(skillData.groupTargetsPositions[index]);
            // Keeps only the yaw from LookAt, so the bat stays level even if its transform height
            // differs from the target's.
            this.myTransform.localEulerAngles = new UnityEngine.Vector3(0, this.myTransform.localEulerAngles.y, 0);
        }
        else
        {
            this.skillNatureParameters.player = skillData.playerAffected;
            this.skillNatureParameters.team = skillData.teamAffected;

            // A return bat faces along x: +90 when the drained enemy is on team 1, -90 otherwise.
            // Its actual velocity is set in Sincronization.
            float rotation = skillData.teamAffected == 1 ? 90 : -90;
            this.myTransform.localEulerAngles = new UnityEngine.Vector3(0, rotation, 0);
        }
    }

    private void SetTrailsColor(UnityEngine.Color color)
    {
        for (int i = 0; i < this.trails.Length; i++)
        {
            // Reading .material gives this renderer its own material instance, so tinting one bat
            // does not recolor others.
            this.trails[i].material.SetColor("_TintColor", color);
        }
    }

    public override void StartEffect(SkillData skillData)
    {
        this.darceyBat.SetActive(true);
        if (this.isDepartureProjectile)
        {
            this.SetTrailsColor(this.attackingColor);
        } 
        else
        {
            this.SetTrailsColor(this.comebackColor);
        }

        if (this.soundManager != null)
        {
            this.soundManager.PlayOneShotSound(SoundManager.SoundType.DarceyDevourFly, this.myTransform.position, string.Empty, string.Empty);
        }
    }

    protected override void VisualDestroy(SkillData skillData)
    {
        // Stops the bat, moves it to skillData.sourcePosition and parents it back under the pool,
        // so the impact effect below appears at that point.
        this.myRigidbody.velocity = UnityEngine.Vector3.zero;

        this.myTransform.position = skillData.sourcePosition;
        this.myTransform.SetParent(this.spawnPool.transform);

        this.darceyBat.SetActive(false);

        UnityEngine.Transform effect = null;
        // A hero hit by a departing bat gets the drain effect, and a hero hit by a return bat gets
        // the gain effect. Any other destroy type gets the plain destroy effect.
        if (skillData.destroyType == SkillData.DestroyType.Hero)
        {
            if (this.isDepartureProjectile)
            {
                effect = this.spawnPool.Spawn(this.settings.drainEffect);
                if (this.soundManager != null)
                {
                    this.soundManager.PlayOneShotSound(SoundManager.SoundType.DarceyDevourHurt, this.myTransform.position, string.Empty, string.Empty);
                }
            }
            else
            {
                effect = this.spawnPool.Spawn(this.settings.gainEffect);
                if (this.soundManager != null)
                {
                    this.soundManager.PlayOneShotSound(SoundManager.SoundType.DarceyDevourHeal, this.myTransform.position, string.Empty, string.Empty);
                }
            }
        }
        else
        {
            effect = this.spawnPool.Spawn(this.settings.destroyEffect);
            if (this.soundManager != null)
            {
                this.soundManager.PlayOneShotSound(SoundManager.SoundType.DarceyDevourImpact, this.myTransform.position, string.Empty, string.Empty);
            }
        }

        effect.position = this.myTransform.position;
        // Turns the effect by skillNatureParameters.team: 0 degrees for team 1 and -180 for any
        // other team.
        float rotationAngle = this.skillNatureParameters.team == 1 ? 0 : -180;
        effect.localEulerAngles = new UnityEngine.Vector3(0, rotationAngle, 0);
        this.spawnPool.Despawn(effect, 2);

        // The bat object returns to the pool after 1 second, or after 4 seconds for a departing
        // bat when talent 1 is active.
        float disableTime = 1;
        if (this.talentManager.build1BasicDefensive && this.isDepartureProjectile)
        {
            disableTime = 4;
        }

        this.spawnPool.Despawn(this.myTransform, disableTime);
    }

    protected override void LaunchSkillVisual(SkillData skillData)
    {
        this.myRigidbody.velocity = skillData.sourceVelocity;
        this.StartEffect(skillData);

        // Catches up the frames the launch arrived late, then moves one more fixed step. For
        // example, at speed 10 and a fixedDeltaTime of 0.02, that step is 0.2 units.
        this.AdvanceFrames(this.framesLate);
        this.myTransform.position += this.myRigidbody.velocity * UnityEngine.Time.fixedDeltaTime;
    }

    protected override void HeroImpactLocal(HeroCondition heroAffected)
    {
        if (this.isDepartureProjectile)
        {
            // Energy and stamina are negated so the enemy loses them. If the returned id is 0, no
            // talent effect is applied and no return bat is spawned.
            if (heroAffected.StateManager.EnableDrain(
                true,
                -this.settings.energyDrainValue,
                -this.settings.staminaDrainValue,
                true
                ).id != 0)
            {
                if (this.talentManager.build1BasicDefensive)
                {
                    heroAffected.StateManager.EnableEnergyRegMod(true, true,
                    -this.settings.energyReductionPercentage,
                    this.settings.reductionTime,
                    true
                    );

                    heroAffected.StateManager.EnableStaminaRegMod(true, true,
                    -this.settings.staminaReductionPercentage,
                    this.settings.reductionTime,
                    true
                    );
                }

                if (this.talentManager.build2BasicDefensive)
                {
                    // The result of this extra drain is not checked.
                    heroAffected.StateManager.EnableDrain(
                    true,
                    -this.settings.extraSteal,
                    -this.settings.extraSteal,
                    true
                    );
                }

                this.SpawnComeBackDevour(heroAffected.heroCharacter);
            }
        }
        else
        {
            // The same amounts are granted as positive values. For example, a drain of 20 with an
            // extraSteal of 5 under talent 2 takes 25 from the enemy and gives 25 to the hero hit
            // here.
            heroAffected.StateManager.EnableDrain(
                true,
                this.settings.energyDrainValue,
                this.settings.staminaDrainValue,
                true
                );

            if (this.talentManager.build2BasicDefensive)
            {
                heroAffected.StateManager.EnableDrain(
                true,
                this.settings.extraSteal,
                this.settings.extraSteal,
                true
                );
            }
        }
    }

    private void SpawnComeBackDevour(HeroCharacter enemyHeroCharacter)
    {
        // Builds a fresh StartSkill request for the basic defensive slot that targets the drained
        // enemy.
        SkillData skillData = new SkillData(SkillData.SkillType.BasicDefensive, SkillData.EventType.StartSkill);
        skillData.playerAffected = enemyHeroCharacter.GetPlayerNumber();
        skillData.teamAffected = enemyHeroCharacter.GetTeam();

        UnityEngine.Vector3[] groupPositions = new UnityEngine.Vector3[] { this.myTransform.position };

        UnityEngine.Vector3[] groupTargetsPositions = new UnityEngine.Vector3[1];
        groupTargetsPositions[0] = this.myTransform.position;
        // The target is 10 units along x from the bat: +10 when the drained enemy is on team 1 and
        // -10 otherwise. Only the direction matters, because Sincronization clamps the velocity to
        // the return speed.
        groupTargetsPositions[0].x += skillData.teamAffected == 1 ? 10 : -10;

        skillData.groupPositions = groupPositions;
        skillData.groupTargetsPositions = groupTargetsPositions;
        // false makes DevourManager spawn a single controller, which treats itself as a return
        // bat.
        skillData.customActivated = false;

        this.devourSkillController.controllable.SendSpawnController(skillData);
    }

    public override void OnTriggerEnter(UnityEngine.Collider other)
    {
        this.TriggerCollision(other);
    }

    public override void Sincronization(SkillData skillData)
    {
        // Compensates for delay before the velocity is recomputed from the group positions.
        this.DelayCompensation(skillData);

        UnityEngine.Vector3 direction = skillData.groupTargetsPositions[this.index] - skillData.groupPositions[this.index];
        // Scaling by 1000 before clamping brings the velocity to the full speed cap unless the
        // distance is under cap/1000. For example, a direction of (20,0,9) scales to a length of
        // about 21932 and is clamped to a projectileSpeed of 12.
        skillData.sourceVelocity = UnityEngine.Vector3.ClampMagnitude(direction * 1000, this.isDepartureProjectile ? this.settings.projectileSpeed : this.settings.devourBackProjectileSpeed);

        // The sign is taken from the z component of the flight direction.
        this.projectileDirectionSign = this.GetProjectileDirectionSign(direction.z);

        this.AssingColliderPrediction(skillData, this.sphereCollider);
        // Saved after sourceVelocity is written, so the stored data carries the computed velocity.
        this.SaveSkillData(skillData);
    }
}
