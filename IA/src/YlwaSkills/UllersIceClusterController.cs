/*
 * Active controller of Ulle's Ice Cluster. It orbits the hero and fires ice arrows at random
 * enemies. Initialize attaches it to the hero visual and, only on the local player, turns on the
 * firing loop. FixedUpdate adds up physics time and, each time the sum passes settings.rate,
 * builds a spawn SkillData for the ice arrow skill. It aims that data at a random enemy, applies
 * talent flags, and sends it through the ice arrow controllable. Firing stops in FinishAction or
 * FinishVisualEffect. The visual end also stops the idle sound and particles and despawns after
 * 1.5 seconds.
 */
using UnityEngine;


namespace YlwaSkills
{
    public class UllersIceClusterController : SkillsNature, HeroSkills.IController
    {

        [Tooltip("Referencia interna de las partículas que giran")]
        public RotateAround visualRotationRoot;
        [Tooltip("Referencia interna de las partículas que giran")]
        public ParticleSystem core1Visual;
        [Tooltip("Referencia interna de las partículas que giran")]
        public ParticleSystem core2Visual;
        [Tooltip("Referencia interna de las partículas que giran")]
        public GameObject prediction1Visual;
        [Tooltip("Referencia interna de las partículas que giran")]
        public GameObject prediction2Visual;


        private HeroSkills.SkillController iceArrowSkillController;

        private UllersIceClusterSettings settings;
        private HeroCharacter heroCharacter;
        /// <summary>
        /// Gate for the firing loop. Set only for the local player, and cleared by both finish
        /// methods.
        /// </summary>
        private bool initFixedUpdate;
        private float currentTime;
        private FMOD.Studio.EventInstance soundEvent;
        private float ballRotation;
        /// <summary>
        /// Physics time gathered since the last arrow, compared with settings.rate.
        /// </summary>
        private float lastArrowTime;
        /// <summary>
        /// Arrows counted toward the build2 stun arrow. It resets to 0 at Initialize and whenever
        /// the stun arrow fires.
        /// </summary>
        private int arrowNumber;

        public void Initialize(SkillData skillData,
        HeroCharacter heroCharacter,
        HeroSkills.SkillController iceArrowSkillController,
        UllersIceClusterSettings settings,
        SoundManager soundManager,
        PathologicalGames.SpawnPool spawnPool)
        {

            Initialize(skillData,
            heroCharacter,
            soundManager,
            spawnPool);
            this.iceArrowSkillController = iceArrowSkillController;
            this.settings = settings;
            this.heroCharacter = heroCharacter;

            currentTime = Time.time;
            // Only the local player's copy sends arrow spawns. Other copies show visuals only.
            if (heroNetwork.isLocalPlayer)
            {
                initFixedUpdate = true;
            }
            transform.position = heroCharacter.heroVisual.transform.position;
            // Parenting to the hero visual makes the cluster follow the hero for its whole
            // duration.
            transform.SetParent(heroCharacter.heroVisual.transform);
            arrowNumber = 0;

        }

        public void StartEffect(SkillData skillData)
        {
            visualRotationRoot.gameObject.SetActive(false);
            // Spin speed is tied to the firing rate, for example rate 0.5 gives 0.5 × 360 / 2 =
            // 90.
            visualRotationRoot.Speed = settings.rate * 360f / 2;
            if (soundManager != null)
            {
                // The handle is kept so FinishVisualEffect can stop this same sound event.
                soundEvent = soundManager.PlayEvent(SoundManager.SoundType.YlwaUllersIdle,
                    myTransform.position,
                    string.Empty);
            }
            visualRotationRoot.gameObject.SetActive(true);
            core1Visual.Play();
            core2Visual.Play();
        }

        public void FinishAction(SkillData skillData)
        {
            initFixedUpdate = false;
        }

        public void FinishVisualEffect(SkillData skillData)
        {
            if (soundManager != null)
            {
                soundManager.StopEvent(soundEvent, true);
            }
            core1Visual.Stop();
            core2Visual.Stop();
            initFixedUpdate = false;
            if (spawnPool != null)
            {
                spawnPool.Despawn(myTransform, 1.5f);
            }
        }

        void FixedUpdate()
        {
            if (initFixedUpdate)
            {
                lastArrowTime += Time.fixedDeltaTime;
                // The comparison is strict and leftover time is dropped on reset. With rate 0.5
                // and steps of 0.02, arrows come about every 25–26 steps.
                if (lastArrowTime > settings.rate)
                {
                    lastArrowTime = 0;
                    var skillData = new SkillData(SkillData.SkillType.Aux1, SkillData.EventType.Spawn);
                    DetermineDirection(skillData);
                    ApplyTalents(skillData);
                    // The arrow is spawned by the ice arrow skill's own controller, so it goes
                    // through IceArrowManager and IceArrowController.
                    iceArrowSkillController.controllable.SendSpawnController(skillData);
                }
            }

        }

        private void DetermineDirection(SkillData skillData)
        {
            Vector3 sourcePosition = myTransform.position;
            // Source and target are both flattened to y = 0. singleVector3 holds the raw
            // difference, which IceArrowController.Sincronization later scales and clamps to arrow
            // speed.
            sourcePosition.y = 0;
            skillData.sourcePosition = sourcePosition;
            // A new random enemy of the opposing team is chosen for every arrow.
            var destinyObject = match.GetRandomEnemy(this.skillNatureParameters.team);
            Vector3 destinyPosition = destinyObject.myTransform.position;
            destinyPosition.y = 0;
            skillData.singleVector3 = (destinyPosition - sourcePosition);
        }

        void ApplyTalents(SkillData skillData)
        {
            // build1 marks every arrow with customTalent, which gives each hit the silence roll in
            // IceArrowController.
            if (talentManager.build1BasicDefensive)
            {
                skillData.customTalent = true;
            }
            if (talentManager.build2BasicDefensive)
            {
                arrowNumber++;
                // With countToStunTB2 = 3, arrows 3, 6, 9… get both flags and stun. Arrows between
                // them get no flags from this talent.
                if (arrowNumber == settings.countToStunTB2)
                {
                    skillData.customTalent = true;
                    skillData.customActivated = true;
                    arrowNumber = 0;
                }
            }
        }

        public void Accept(HeroSkills.IControllerVisitor iControllerVisitor, SkillData skillData)
        {
            // Double dispatch: the visitor receives this concrete controller type.
            iControllerVisitor.Visit(this, skillData);
        }
    }
}
