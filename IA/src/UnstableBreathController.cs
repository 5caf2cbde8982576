/*
 * Handles a pooled, one-shot cone attack that frightens enemies in front of its owner. Initialize
 * places it offset ahead of the owner toward the enemy side and turns it to face that way. The
 * fear is applied once at launch, and the object returns to the pool after castTime plus
 * despawnEffectTime. StopSkill cuts the cast short but keeps the despawn delay.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class UnstableBreathController : SkillsNature
{
    private UnstableBreathSettings settings;
    private SpawnPool pool;

    public void Initialize(Transform owner, UnstableBreathSettings settings, int team, TalentManager talentManager, SkillData data, Match match, SpawnPool pool)
    {
        // Any team other than the right team is pushed toward +x, the right team toward -x.
        myTransform.position = owner.position + (team != Match.RIGHT_TEAM ? Vector3.right : Vector3.left) * settings.offset;

        StopAllCoroutines();

        this.pool = pool;
        this.settings = settings;
        this.talentManager = talentManager;
        skillNatureParameters.team = team;
        this.match = match;
       
        // Turned 180 degrees about Y so a right-team effect faces -x.
        if (team == Match.RIGHT_TEAM)
            myTransform.rotation = Quaternion.Euler(0, 180f, 0f);
        else
            myTransform.rotation = Quaternion.identity;

        StartCoroutine(LaunchSkill(settings.castTime));
    }
    /// <summary>
    /// Stops the pending launch wait and starts the normal despawn delay in its place.
    /// </summary>
    public void StopSkill()
    {
        StopAllCoroutines();
        StartCoroutine(Despawn());
    }

    IEnumerator LaunchSkill(float castTime)
    {
        ScareEnemys();

        yield return SyncClock.Instance.WaitForRealSeconds(castTime);

        StartCoroutine(Despawn());
    }

    /// <summary>
    /// Works on the XZ plane. Vector2.Angle is unsigned, so an enemy counts when it lies within
    /// actionAngle degrees of the facing direction on either side and closer than the radius. The
    /// base radius grows by radiousIncrement when build1BasicOffensive is set.
    /// </summary>
    void ScareEnemys()
    {
        if (match != null)
        {
            Vector2 originPoint = new Vector2(myTransform.position.x, myTransform.position.z);
            float actionRadious = settings.actionRadious;

            if (talentManager != null)
            {
                if (talentManager.build1BasicOffensive)
                {
                    actionRadious += settings.radiousIncrement;
                }
            }

            HeroCharacter[] enemies = match.GetEnemies(skillNatureParameters.team);

            for (int i = 0; i < enemies.Length; i++)
            {
                Vector2 targetPoint = new Vector2(enemies[i].myTransform.position.x, enemies[i].myTransform.position.z);

                Vector2 dir2 = targetPoint - originPoint;

                float angle;
                if (skillNatureParameters.team == Match.LEFT_TEAM)
                {
                    angle = Vector2.Angle(Vector2.right, dir2);
                }
                else
                {
                    angle = Vector2.Angle(Vector2.left, dir2);
                }
                float distance = Vector2.Distance(targetPoint, originPoint);

                if (angle < settings.actionAngle && distance < actionRadious)
                {
                    // Fear grows with distance. With a radius of 5, a distance of 2.5 and a 1 to 3
                    // range, 0.5 times 3 gives 1.5. At a distance of 0.5 the value of 0.3 is
                    // clamped up to 1.
                    float magnitudeFactor = distance / actionRadious;
                    float magnitud = Mathf.Clamp(magnitudeFactor * settings.fearDurationMax, settings.fearDurationMin, settings.fearDurationMax);

                    enemies[i].heroCondition.StateManager.EnableFear(true, true, myTransform.position, magnitud);
                }
            }
        }
    }

    /// <summary>
    /// Lets the effect play out for despawnEffectTime before returning it to the pool.
    /// </summary>
    IEnumerator Despawn()
    {
        yield return SyncClock.Instance.WaitForRealSeconds(settings.despawnEffectTime);
        pool.Despawn(myTransform);
    }


    /// <summary>
    /// Editor-only outline of the cone. It rotates back by half the angle, then draws 50 arc
    /// segments of angle/50 each, with a radius line at both ends. It uses the base radius without
    /// the talent increment.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (settings != null)
        {
            Vector3 initialdir = skillNatureParameters.team != Match.RIGHT_TEAM ? Vector3.right : Vector3.left;
            float lines = 50;
            float diff = settings.actionAngle / lines;

            initialdir = Quaternion.AngleAxis(-settings.actionAngle / 2, Vector3.up) * initialdir;

            Gizmos.DrawLine(myTransform.position, myTransform.position + (initialdir * settings.actionRadious));

            for (int i = 0; i < lines; i++)
            {
                Vector3 oldPoint = myTransform.position + (initialdir * settings.actionRadious);
                initialdir = Quaternion.AngleAxis(diff, Vector3.up) * initialdir;

                Gizmos.DrawLine(oldPoint, myTransform.position + (initialdir * settings.actionRadious));
            }

            Gizmos.DrawLine(myTransform.position, myTransform.position + (initialdir * settings.actionRadious));
        }
    }
}
