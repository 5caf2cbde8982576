/*
 * A slowing field for Pryckon. The manager spawns one field at the hero's position, choosing one
 * of three prefabs by talent. The controller records every collider that enters, slows balls
 * through the inherited nature interactions, and restores their speed on exit. With the build1
 * talent it hooks allied heroes' OnHeroInitLaunch so their launches get speed and damage
 * modifiers. Initialize turns trigger handling on, FinishAction turns it off and undoes every
 * effect, then FinishVisualEffect despawns the object and stops its sound.
 */
using UnityEngine;
using HeroSkills;
using System.Collections.Generic;
using System;
using PryckonSkills;
using System.Linq;

namespace PryckonSkills
{
    /// <summary>
    /// Pooled field object; all per-use state is rebuilt in Initialize, so a reused instance starts
    /// with empty lists.
    /// </summary>
    public class MagneticAnomalyController : SkillsNature, HeroSkills.IController
    {
        FMOD.Studio.EventInstance magneticAnomalyEvent;
        /// <summary>
        /// Entries this field has slowed, looked up by GameObject through Exist so a speed change
        /// is undone only once.
        /// </summary>
        List<SlowObject> slowedObjects;
        /// <summary>
        /// Gates both trigger handlers: set true in Initialize, false in FinishAction, so late
        /// triggers after the field ends are ignored.
        /// </summary>
        public bool init;
        MagneticAnomalySettings settings;
        SphereCollider sphereCollider;
        string characterName;
        public void Initialize(SkillData skillData, HeroCharacter heroCharacter, MagneticAnomalySettings settings, SoundManager soundManager, PathologicalGames.SpawnPool spawnPool)
        {
            // The base Initialize runs first; talentManager and skillNatureParameters, read below
            // and in the triggers, come from that base state.
            Initialize(skillData, heroCharacter,soundManager, spawnPool);
            this.settings = settings;
            characterName = heroCharacter.GetCharacterName();
            slowedObjects = new List<SlowObject>();
            init = true;
            sphereCollider = GetComponent<SphereCollider>();
            collidersManager = new List<Collider>();
            // Example: slowsCoef 0.3 plus build2BallSlowIncrement 0.2 gives appliedSlow 0.5 with
            // the build2 talent, and 0.3 without it.
            appliedSlow = settings.slowsCoef;
            if (talentManager.build2BasicDefensive)
                appliedSlow+= settings.build2BallSlowIncrement;
        }


        public void StartEffect(SkillData skillData)
        {
            if (soundManager != null)
            {
                magneticAnomalyEvent = soundManager.PlayEvent(SoundManager.SoundType.PryckonMagneticAnomaly, myTransform.position, string.Empty);
            }
        }
        public void FinishAction(SkillData skillData)
        {
            init = false;
            slowedObjects.Clear();
            DisableSkillLogic();
        }

        public void FinishVisualEffect(SkillData skillData)
        {
            spawnPool.Despawn(myTransform);
            if (soundManager != null)
            {
                soundManager.StopEvent(magneticAnomalyEvent, true);
            }
        }
        #region TRIGGER
        public override void OnTriggerEnter(Collider other)
        {
            // Contains blocks a second enter for the same collider, which keeps talent
            // subscriptions and slows from doubling.
            if (!init || collidersManager.Contains(other))
                return;

            // Runs before the ball check, so hero colliders still get the talent hook even though
            // they return at the null-ball test.
            ApplyBuild1Talent(other, true);
            collidersManager.Add(other);

            BallController ball = other.GetComponent<BallController>();

            if (ball == null)
                return;

            // A real ball last touched by this field's team passes through unslowed; a fake ball
            // is slowed whatever its last team.
            if ((ball != null && !ball.ballCondition.skillNatureParameters.fake && ball.GetLastTeam() == skillNatureParameters.team))
                return;

            SlowObject temp = null;
            CheckNatureInteractions(other, out temp);

            // Mirar si el objeto interactuado, si llega desde el area, no estaba dentro
            //      En caso contrario poner el slow
            if (temp != null && Exist(temp.GetGameObject()) == null)
            {
                slowedObjects.Add(temp);
            }

        }
        public override void OnTriggerExit(Collider other)
        {
            if (!init || !collidersManager.Contains(other))
                return;

            // Mirrors OnTriggerEnter: the talent hook is removed and the collider forgotten before
            // any slow is undone.
            ApplyBuild1Talent(other, false);
            collidersManager.Remove(other);

            BallCondition ball = other.GetComponent<BallCondition>();
            // Balls last held by this field's team are left alone unless they were slowed on entry.
            if(ball && ball.ballController.GetLastTeam()== skillNatureParameters.team && Exist(other.gameObject) == null)
                return;

            // Undoing a slow sends the slowed object's own index and current speed modifier, plus
            // its rigidbody velocity direction and position, so the speed is restored from where
            // the object is now.
            SlowObject slowObject = Exist(other.gameObject);
            if (slowObject != null)
            {
                SkillsNature n = slowObject.GetSkillNature();


                ModifierData data = new ModifierData(skillNatureParameters.player, skillNatureParameters.team, skillNatureParameters.type,
                        slowObject.GetSkillNature().skillNatureParameters.index, n.GetSpeedModifier());

                data.direction = n.myRigidbody.velocity.normalized;
                data.position = n.myRigidbody.position;

                slowObject.GetSkillNature().DisableSpeedModifier(slowObject.GetId(), data);

                slowedObjects.Remove(slowObject);
            }        
        }
        #endregion
        #region BUILD_TALENTS
        /// <summary>
        /// Solo tiene impacto en el jugador enemigo. Si tiene el talento 1 de build 1 y el collider es del player, le aplica todo lo que indiquen las properties
        /// en settings.
        /// </summary>
        /// <param name="other"></param>
        /// <param name="enter"></param>
        void ApplyBuild1Talent(Collider other, bool enter)
        {
            // Only works with the build1 talent and for colliders on settings.playerLayer;
            // GetComponentInParent finds the hero when the collider sits on a child object.
            if (talentManager.build1BasicDefensive && WoRTools.IsObjectInLayerMask(other.gameObject, settings.playerLayer))
            {
                HeroCharacter heroCharacter = other.GetComponentInParent<HeroCharacter>();
                // The team test keeps only heroes on the field's own team.
                if (heroCharacter != null && heroCharacter.GetTeam() == skillNatureParameters.team)
                {
                    // Adds one handler on each enter and removes one on each exit, so the two
                    // calls must stay paired; the collidersManager checks in the triggers keep
                    // them paired.
                    if (enter)
                        heroCharacter.OnHeroInitLaunch += ApplyBuild1TalentModificator;
                    else
                        heroCharacter.OnHeroInitLaunch -= ApplyBuild1TalentModificator;
                }
            }
        }

        /// <summary>
        /// Función que aplica el talento 1.
        /// </summary>
        /// <param name="launchData"></param>
        void ApplyBuild1TalentModificator(HeroLaunchData launchData)
        {
            // Applied to each launch an allied hero starts while standing inside the field.
            launchData.EnableSpeedModifier(settings.speedCoefDefensiveTalent);
            launchData.EnableDamageModifier(settings.empowerCoef1DefensiveTalent);
        }
        #endregion
        /// <summary>
        /// Linear search by GameObject; returns null when the object was never slowed.
        /// </summary>
        private SlowObject Exist(GameObject GO)
        {
            for (var i = 0; i < slowedObjects.Count; i++)
            {
                if (slowedObjects[i].GetGameObject() == GO)
                {
                    return slowedObjects[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Ends the field's effects: every tracked ball has its speed modifier disabled with id 0,
        /// every other collider loses its talent hook, and destroyed colliders (null) are skipped.
        /// Clearing the list afterwards stops later exit events from undoing anything twice.
        /// </summary>
        public void DisableSkillLogic()
        {
            for (int i = 0; i < collidersManager.Count; i++)
            {
                if (collidersManager[i] != null)
                {
                    BallCondition ball = collidersManager[i].GetComponent<BallCondition>();
                    if (ball)
                    {

                        ModifierData data = new ModifierData(skillNatureParameters.player, skillNatureParameters.team, skillNatureParameters.type,
                       skillNatureParameters.index, GetSpeedModifier());

                        data.position = ball.myRigidbody.position;
                        data.direction= ball.ballController.GetDirection();


                        ball.DisableSpeedModifier(0, data);
                    }

                    else
                        ApplyBuild1Talent(collidersManager[i], false);
                }
            }
            collidersManager.Clear();
           
        }
        /// <summary>
        /// Visitor hook: the caller's visitor receives this controller with its concrete type.
        /// </summary>
        public void Accept(HeroSkills.IControllerVisitor iControllerVisitor, SkillData skillData)
        {
            iControllerVisitor.Visit(this, skillData);
        }
    }
}

namespace HeroSkills
{
    /// <summary>
    /// Manager for the basic defensive field: one field per cast, with cast time, duration and an
    /// active-field limit read from settings.
    /// </summary>
    public class MagneticAnomalyManager : ICasteable, IControllable, IControllableSimpleSpawn, IControllableTime, IControllableLimit, IControllableSubtitution, IStopSkill, ISkill
    {
        MagneticAnomalySettings settings;
        HeroCharacter heroCharacter;
        PathologicalGames.SpawnPool spawnPool;
        SoundManager soundManager;
        public MagneticAnomalyManager(MagneticAnomalySettings settings, HeroCharacter heroCharacter, PathologicalGames.SpawnPool spawnPool, SoundManager soundManager)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }
        /// <summary>
        /// Solo se lanza un anomalía.
        /// </summary>
        /// <param name="skillData"></param>
        /// <returns></returns>
        public int NumberControllersSpawn(SkillData skillData)
        {
            return 1;
        }
        /// <summary>
        /// La posición de lanzamiento es la del personaje
        /// </summary>
        /// <param name="skillData"></param>
        public void CustomSend(SkillData skillData)
        {
            // The position is read when the skill is sent, and InitializeController spawns the
            // field there.
            skillData.sourcePosition = heroCharacter.myTransform.position;
        }

        public bool IsAInstantSkill()
        {
            return false;
        }
        /// <summary>
        /// Función que inicializa la magneticAnomaly en función de los talentos.
        /// </summary>
        /// <param name="skillData"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public IController InitializeController(SkillData skillData, int index)
        {
            MagneticAnomalyController magneticAnomaly = null;
            // build1 is checked first, so when both talents are set the build1 prefab is used.
            if (heroCharacter.talentManager.build1BasicDefensive)
                magneticAnomaly = spawnPool.Spawn(settings.build1Prefab, skillData.sourcePosition, Quaternion.identity).GetComponent<MagneticAnomalyController>();
            else
                if (heroCharacter.talentManager.build2BasicDefensive)
                magneticAnomaly = spawnPool.Spawn(settings.build2Prefab, skillData.sourcePosition, Quaternion.identity).GetComponent<MagneticAnomalyController>();
            else
                magneticAnomaly = spawnPool.Spawn(settings.anomalyPrefab, skillData.sourcePosition, Quaternion.identity).GetComponent<MagneticAnomalyController>();

            magneticAnomaly.Initialize(skillData, heroCharacter, settings, soundManager, spawnPool);
            return magneticAnomaly;
        }

        public float GetDuration()
        {
            return settings.duration;
        }

        public int NumberControllersLimit()
        {
            // The maximum number of fields allowed at once comes from maxMagneticAnomalyNumber.
            return settings.maxMagneticAnomalyNumber;
        }

        public float GetCastTime()
        {
            return settings.castTime;
        }

        public void SendCast(SkillData skillData)
        {
        }

        public void ConfirmCast(SkillData skillData)
        {
        }
        public void SendStopSkill(SkillData skillData)
        {
        }

        public void ConfirmStopSkill(SkillData skillData)
        {
        }
    }

    /// <summary>
    /// Drives the "TemporalField" animator state for the field skill.
    /// </summary>
    public class MagneticAnomalyVisual : ICasteableVisual, IFinishVisual, ISkillVisual
    {
        Pryckon heroVisual;
        public MagneticAnomalyVisual(Pryckon heroVisual)
        {
            this.heroVisual = heroVisual;
        }
        public void BeginCast(SkillData skillData)
        {
            // The bool is set before Play; EndCast leaves it set, so the animation stays on until
            // EndSkill clears it.
            heroVisual.anim.SetBool("TemporalField", true);
            heroVisual.anim.Play("TemporalField");
        }

        public void EndCast(SkillData skillData)
        {
        }

        public void EndSkill()
        {
            heroVisual.anim.SetBool("TemporalField", false);
        }
    }
}
