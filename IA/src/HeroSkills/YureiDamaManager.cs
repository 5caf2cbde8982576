namespace HeroSkills
{
    using UnityEngine;
    using System.Collections;
    using RyunosukeSkills;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Implements the reference counter skill Yurei Dama (Ryunosuke ultimate ofensive).
    /// Generates clones That interacts with the movement of the ball, 
    /// to move randomly around the field.
    /// </summary>
    public class YureiDamaManager : ICasteable, ILaunch, IStopSkill, ISkill
    {
        private GameSettings gameSettings;
        private RyunosukeSettings settings;
        private HeroCharacter heroCharacter;
        private HeroCondition heroCondition;
        private Ryunosuke visual;
        private Match match;
        private SoundManager soundManager;
        private PathologicalGames.SpawnPool spawnPool;
        /// <summary>
        /// clones and moveRoutine are only created in ConfirmCast. ConfirmPostLaunch, EndLaunch,
        /// SendStopSkill and ConfirmStopSkill all expect it to have run first.
        /// </summary>
        private RyunosukeCloneController[] clones;
        private Coroutine[] moveRoutine;

        /// <summary>
        /// Constructor for the YureiDamaCoontoller.
        /// </summary>
        /// <param name="gameSettings">Reference to the gameController.</param>
        /// <param name="settings">Reference to the RyunosukeSettings</param>
        /// <param name="heroCharacter">Reference to the HeroCharacter class that initialize the controller.</param>
        /// <param name="visual">Reference to the visual class.</param>
        /// <param name="match">Reference to the match in progress.</param>
        /// <param name="spawnPool">Reference to the spawnPool.</param>
        public YureiDamaManager(GameSettings gameSettings, RyunosukeSettings settings, HeroCharacter heroCharacter, HeroCondition heroCondition,
                                     Ryunosuke visual, Match match, SoundManager soundManager, PathologicalGames.SpawnPool spawnPool)
        {
            this.gameSettings = gameSettings;
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.heroCondition = heroCondition;
            this.visual = visual;
            this.match = match;
            this.soundManager = soundManager;
            this.spawnPool = spawnPool;
        }

        /// <summary>
        /// Function that gets the casting time for the skill (by settings).
        /// </summary>
        /// <returns>Float with the casting time given by the settings</returns>
        public float GetCastTime()
        {
            return settings.yureiDamaSettings.castTime;
        }

        /// <summary>
        /// Execute the first step of the skill. Fills the SkillData with the direction the player is looking to. 
        /// Returns the data to be interpreted by the HeroSkillAction.
        /// </summary>
        /// <param name="skillData">SkillData to be sent and interpreted by the network for the skilling of this class.</param>
        public void SendCast(SkillData skillData)
        {
            // Set this before CalculateCloneDirections, which copies sourcePosition into one clone
            // slot or into targetPosition.
            skillData.sourcePosition = this.heroCharacter.myTransform.position;

            CalculateCloneDirections(skillData);

            // One new ball id per clone, as each decoy is found and removed by its id. GenerateClones
            // reads groupIdBalls[i] for every position, so this count must equal the number of
            // positions.
            skillData.groupIdBalls = Enumerable.Range(0, CalculateClonesNumber()).Select(i => { match.manageBall.AddCurrentIDBall(); return match.manageBall.GetCurrentIDBall(); }).ToList();
        }

        /// <summary>
        /// The local player receives from the network the same information provided by SendCast.
        /// Start the skill for the other players in game, no extra information than the SkillData should be provided.
        /// </summary>
        /// <param name="skillData">SkillData to recreate the skill.</param>
        public void ConfirmCast(SkillData skillData)
        {
            // One slot per clone plus a last slot, at index groupPositions.Length, for the hero's
            // own move.
            moveRoutine = new Coroutine[skillData.groupPositions.Length + 1];
            GenerateClones(skillData);
            // Snapping the hero to the sent source position makes every peer start the move from
            // the same point.
            this.heroCharacter.myTransform.position = skillData.sourcePosition;
            moveRoutine[skillData.groupPositions.Length] = SyncClock.Instance.StartCoroutine(PositioningMove(skillData, heroCharacter.myTransform, skillData.groupPositions.Length));
        }

        /// <summary>
        /// Execute the first step of the skill, asking all the information to the Controller about needed data for the skill.
        /// </summary>
        /// <param name="skillData">Empty SkillData for the first step of the skill, filled with all the information required.</param>
        public void SendLaunch(SkillData skillData)
        {
            var normalLaunchData = new HeroNormalLaunchData();
            normalLaunchData.direction = heroCharacter.GetLastDirection();
            normalLaunchData.isSkill = true;
            normalLaunchData.EnableCriticProbabilityModificator(1f, true);
            // With the build2 talent the launch also gets the damage and speed bonuses from
            // settings.
            if (heroCharacter.talentManager.build2BasicOffensive)
            {
                normalLaunchData.EnableDamageModifier(settings.yureiDamaSettings.damageBonification);
                normalLaunchData.EnableSpeedModifier(settings.yureiDamaSettings.speedBonification);
            }
            skillData.normalLaunchData = normalLaunchData;
        }

        /// <summary>
        /// The local player receives from the network the same information provided by SendLaunch.
        /// Start the skill for the other players in game, no extra information than the SkillData should be provided.
        /// </summary>
        /// <param name="skillData">SkillData to recreate the skill.</param>
        public void ConfirmPreLaunch(SkillData skillData)
        {

        }

        /// <summary>
        /// It's possible to add the visual part of the skill to the local player with this function.
        /// </summary>
        /// <param name="skillData">SkillData to recreate the skill.</param>
        public void ConfirmPostLaunch(SkillData skillData)
        {
            // clones was sized from groupPositions, and groupTargetsDirections has the same
            // length, so i indexes all three.
            for (int i = 0; i < clones.Length; i++)
            {
                // Each clone is handed its own CloneSerialized result rather than the one
                // normalLaunchData object.
                HeroNormalLaunchData normalLaunchData = skillData.normalLaunchData.CloneSerialized();
                clones[i].Launch(normalLaunchData, skillData.groupPositions[i], skillData.groupTargetsDirections[i]);
            }
        }

        /// <summary>
        /// At the end of the launch, the Clones disappear. Closes the skill.
        /// Also executes after the hook skill to compensate the time of the hook (+.5s).
        /// </summary>
        public void EndLaunch()
        {
            // The clones stay half a second after the launch ends.
            DestroyClones(.5f);
        }

        /// <summary>
        /// (Optional) Asks the conntroller for the skillData to sent through the network if the skill needs to be forced to stop.
        /// It doesn't need to be executed if the stop condition it's always the same (like Thanos).
        /// </summary>
        /// <param name="skillData">Empty SkillData for the first step of the skill, filled with all the information required to stop.</param>
        public void SendStopSkill(SkillData skillData)
        {
            // Only clones still holding a ball controller add an id, so the list can be shorter
            // than clones or empty.
            var clonesBallsId = new List<int>();
            for (int i = 0; i < clones.Length; i++)
            {
                BallController clonesBallController = clones[i].GetBallController();
                if (clonesBallController != null)
                {
                    clonesBallsId.Add(clonesBallController.idBall);
                }
            }
            skillData.groupIdBalls = clonesBallsId;
        }

        /// <summary>
        /// (Optional) It's possible to add the visual part of the skill to the local player with this function.
        /// </summary>
        /// <param name="skillData">SkillData to recreate the skill.</param>
        public void ConfirmStopSkill(SkillData skillData)
        {
            // Removes the clones at once, unlike the half-second delay in EndLaunch.
            DestroyClones(0);
            foreach (var routine in moveRoutine)
            {
                // A finished move nulls its own slot, so only moves still running are stopped.
                if (routine != null)
                {
                    SyncClock.Instance.StopCoroutine(routine);
                }
            }
        }

        /// <summary>
        /// Calculates the skill destination position, rotates the position of the skill.
        /// </summary>
        /// <param name="skillData"></param>
        public void CalculateCloneDirections(SkillData skillData)
        {
            int clonesNumber = CalculateClonesNumber();
            Vector3[] positions = new Vector3[clonesNumber];

            // These are two cursors. basePosition climbs in +z and baseCorrectedPosition descends
            // in -z. Each clone sits one cloneGapDistance past the previous clone on its side.
            Vector3 basePosition = heroCharacter.myTransform.position;
            Vector3 baseCorrectedPosition = heroCharacter.myTransform.position;

            for (int i = 0; i < clonesNumber; i++)
            {
                // Each wall distance is measured from the cursor on its own side.
                float wallPosUp = match.WallUp.z - basePosition.z;
                float wallPosDown = baseCorrectedPosition.z - match.WallDown.z;

                int rand = UnityEngine.Random.Range(0, 2);
                // Example with gap 2, hero at z 0 and WallUp at z 5. With the up cursor at 0 or 2,
                // 5 or 3 is left, which is not under 3, so the side is random. At 4 only 1 is left
                // and the clone is forced down. The upper check runs first, so when both sides are
                // tight the clone goes down.
                if (wallPosUp < (settings.yureiDamaSettings.cloneGapDistance * 1.5f))
                {
                    rand = 0;
                }
                else if (wallPosDown < (settings.yureiDamaSettings.cloneGapDistance * 1.5f))
                {
                    rand = 1;
                }

                if (rand == 0)
                {
                    baseCorrectedPosition.z = (baseCorrectedPosition.z - settings.yureiDamaSettings.cloneGapDistance);
                    positions[i] = baseCorrectedPosition;
                }
                else
                {
                    basePosition.z = (basePosition.z + settings.yureiDamaSettings.cloneGapDistance);
                    positions[i] = basePosition;
                }
            }

            // The upper bound is exclusive, so with n clones there are n+1 equally likely
            // outcomes. Below n, the hero takes that clone's slot and the clone stays at the
            // source position. At n the hero stays put.
            int randObjective = UnityEngine.Random.Range(0, clonesNumber + 1);
            if (randObjective < clonesNumber)
            {
                skillData.targetPosition = positions[randObjective];

                positions[randObjective] = skillData.sourcePosition;
            }
            else
            {
                skillData.targetPosition = skillData.sourcePosition;
            }

            skillData.groupPositions = positions;

            var targetsDirections = new Vector3[clonesNumber];
            for (int i = 0; i < clonesNumber; i++)
            {
                // The sender rolls the directions once, so every peer throws the same way.
                targetsDirections[i] = heroCondition.RandomLaunchDirection();
            }
            skillData.groupTargetsDirections = targetsDirections;
        }

        /// <summary>
        /// Calculates the number of clones that has to gererate based on the settings or extra variables.
        /// Especific for YureiDama.
        /// </summary>
        /// <returns>Integer with the number of clones.</returns>
        private int CalculateClonesNumber()
        {
            // The build1 talent adds extraClones to the base count.
            int clonesNumber = settings.yureiDamaSettings.numberOfClones;
            if (heroCharacter.talentManager.build1BasicOffensive)
            {
                clonesNumber += settings.yureiDamaSettings.extraClones;
            }
            return clonesNumber;
        }

        /// <summary>
        /// Generates the clones that appear in the match before the skill begins.
        /// Also initializes them.
        /// </summary>
        /// <param name="skillData"></param>
        private void GenerateClones(SkillData skillData)
        {
            clones = new RyunosukeCloneController[skillData.groupPositions.Length];
            for (int i = 0; i < skillData.groupPositions.Length; i++)
            {
                clones[i] = spawnPool.Spawn(settings.clonePrefab).GetComponent<RyunosukeCloneController>();
                clones[i].transform.rotation = heroCharacter.myTransform.rotation;
                // index and idBall are overwritten on the shared skillData for each clone, so
                // Initialize must read them during the call. PositioningMove must use its index
                // argument, because skillData.index ends at the last clone.
                skillData.index = i;
                skillData.idBall = skillData.groupIdBalls[i];
                clones[i].Initialize(false, gameSettings, settings, skillData, this.visual, this.soundManager, match, this.spawnPool);
                moveRoutine[skillData.index] = SyncClock.Instance.StartCoroutine(PositioningMove(skillData, clones[i].transform, skillData.index));
            }
        }

        /// <summary>
        /// Coroutine that does the visual movement of the clones when they apear in the field.
        /// </summary>
        /// <param name="skillData">Data needed for the corrected network Clock.</param>
        /// <param name="copyTransform">Transform to move (the clone).</param>
        /// <param name="index">Index to realize the movement.</param>
        /// <returns></returns>
        IEnumerator PositioningMove(SkillData skillData, Transform copyTransform, int index)
        {
            var targetPosition = Vector3.zero;
            // The extra last index stands for the hero, which moves to targetPosition.
            if (index == skillData.groupPositions.Length)
            {
                targetPosition = skillData.targetPosition;
            }
            else
            {
                targetPosition = skillData.groupPositions[index];
            }
            var distance = Vector3.Distance(skillData.sourcePosition, targetPosition);
            // A zero distance skips the move but still clears the slot. This covers the clone left
            // at the source and a hero that stays.
            if (distance > 0)
            {
                var time = settings.yureiDamaSettings.castTime + skillData.delayCompensation;
                // Example: distance 4, castTime 0.8 and delayCompensation 0.2 give 4 units per
                // second over 1 s.
                var speed = distance / time;
                var direction = (targetPosition - skillData.sourcePosition).normalized;
                while (time > 0)
                {
                    copyTransform.position += direction * (speed * Time.deltaTime);
                    yield return new WaitForEndOfFrame();
                    time -= Time.deltaTime;
                }
                // Frame steps rarely land exactly on the target, so the final snap places it
                // there.
                copyTransform.position = targetPosition;
                if (index == skillData.groupPositions.Length)
                {
                    // After the hero arrives, sourcePosition on this skillData holds its new spot.
                    skillData.sourcePosition = targetPosition;
                }
            }
            // Cleared so ConfirmStopSkill will not try to stop a routine that has finished.
            moveRoutine[index] = null;
        }

        private void DestroyClones(float delay)
        {
            // Expects the clones array created by ConfirmCast.
            for (int i = 0; i < clones.Length; i++)
            {
                clones[i].DestroyClone(delay);
            }
        }
    }
}
