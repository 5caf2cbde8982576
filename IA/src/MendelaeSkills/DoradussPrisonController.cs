/*
 * Runs one prison trap. When an enemy hero enters the trigger on the client that controls that
 * hero, the trap marks itself activated and broadcasts a FinishTimer event through the server. On
 * every client, ManageEvent then confirms the root: it blocks and snaps the hero to the catch
 * point and shows the tentacle. On the caught hero's own client it also shows a button combination
 * and enables a Root state. Completing the combination calls UnRoot, which broadcasts a Despawn
 * event and releases the hero. A trap that ends without a catch may, by talent roll, fear nearby
 * enemies or summon a Zurg through the ultimate defensive controller.
 */
using UnityEngine;
using HeroSkills;
using HeroStates;
using PathologicalGames;

namespace MendelaeSkills
{
    public class DoradussPrisonController : SkillsNature, IController, ICustomEvent
    {
        [Header("Other Properties")]
        [SerializeField]
        [Tooltip("Referencia externa al prefab de HUD Combination.")]
        GameObject hudCombination;
        [SerializeField]
        [Tooltip("Referencia interna al collider")]
        SphereCollider sphereCollider;
        [SerializeField]
        [Tooltip("Referencia interna al GO del tentáculo (efecto visual del root).")]
        Animator tentacle;
        [Tooltip("Referencia interna a la malla de la prisión.")]
        [SerializeField]
        GameObject mine;        
        [Tooltip("Referencia interna de la partícula de habilidad bonificada.")]
        [SerializeField]
        ParticleSystem bonusParticle;

        [Tooltip("Referencia interna del collider que aplica Fear. Siempre debe estar desactivado porque se usa OverLap")]
        [SerializeField]
        SphereCollider fearExplosionCollider;        
        [SerializeField]
        [Tooltip("Referencia interna de la partícula de explosión con fear.")]
        ParticleSystem fearExplosionParticle;

        /// <summary>
        /// Condition of the hero this trap holds on this client. While it is non-null,
        /// ReleaseRootedHero disables the Root state with idRootState.
        /// </summary>
        HeroCondition heroRootedCondition;
        int idRootState;

        /// <summary>
        /// Set once a hero is caught. It stops further triggers, skips the talent rolls in
        /// DisableAction and selects the tentacle path in FinishVisualEffect.
        /// </summary>
        bool activated;

        /// <summary>
        /// Copied from skillData.customActivated, which is true when the ultimate offensive was
        /// active at cast time.
        /// </summary>
        bool bonus;

        public HUDCombination combination { get; private set; }
        public ZurgController zurg { get; private set; }
        DoradusPrisonSettings settings;
        SkillController zurgSkillController;

        /// <summary>
        /// Count of combinations the caught hero must enter. It is chosen once per spawn and passed
        /// to the HUD.
        /// </summary>
        int combinationCount;       


        public void Initialize(SkillData skillData, HeroCharacter heroCharacter, SkillController zurgSkillController, DoradusPrisonSettings settings, SoundManager soundManager, SpawnPool spawnPool)
        {
            Initialize(skillData, heroCharacter, soundManager, spawnPool);

            this.zurgSkillController = zurgSkillController;
            // The trigger, bonus flag, combination count, tentacle, held hero and activated flag
            // are set again on each spawn of a pooled trap. DisableAction turns the trigger back
            // off.
            sphereCollider.enabled = true;

            bonus = skillData.customActivated;
            this.settings = settings;
            combinationCount = (bonus) ? settings.combinationsBonus : settings.combinationsNormal;
            tentacle.gameObject.SetActive(false);
            heroRootedCondition = null;
            this.activated = false;
        }

        public void StartEffect(SkillData skillData)
        {
            // The bonus particle plays only on traps cast with the floor bonus.
            if (bonus)
            {
                bonusParticle.Play();
            }
            else
            {
                bonusParticle.Stop();
            }

            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.MendelaeDoradussPrisonLaunch, myTransform.position, string.Empty, string.Empty);
            }

            mine.SetActive(true);
        }

        public override void OnTriggerEnter(Collider other)
        {
            if (!activated)
            {
                HeroCharacter heroController = null;
                // Only colliders whose parent holds a HeroCharacter can be caught; a collider with
                // no parent yields no hero.
                if (other.transform.parent != null)
                {
                    heroController = other.transform.parent.GetComponent<HeroCharacter>();
                }

                // Allies and objects without a hero still pass to CheckNatureInteractions below;
                // they are just never caught.
                if (heroController != null && skillNatureParameters.team != heroController.GetTeam())
                {
                    // Only the client that controls the hero decides the catch, so each catch is
                    // judged once and then broadcast.
                    if (heroController.heroNetwork.isLocalPlayer)
                    {
                        if (!heroController.heroCondition.StateManager.IsInmune(StateData.Type.Root))
                        {
                            // activated is set right away on this client, so a second trigger here
                            // cannot send a second event before ConfirmRoot runs.
                            activated = true;

                            heroRootedCondition = heroController.heroCondition;
                            NotifyCombinationRoot(heroController);
                        }
                        else
                        {
                            // A hero immune to Root makes the trap destroy itself instead of
                            // catching.
                            DestroyObject(null, Vector3.zero);
                        }
                    }
                }

                CheckNatureInteractions(other);
            }
        }

        public void NotifyCombinationRoot(HeroCharacter heroRooted)
        {
            // The event carries the caught player, this trap's index in its group and the hero's
            // position at catch time. ConfirmRoot snaps every client's copy of the hero to that
            // position.
            SkillData skillData = new SkillData(skillNatureParameters.type, SkillData.EventType.FinishTimer);
            skillData.playerAffected = heroRooted.GetPlayerNumber();
            skillData.groupIndex.Add(skillNatureParameters.index);
            skillData.sourcePosition = heroRooted.myTransform.position;
            // AllViaServer relays the event to all clients through the server, this one included,
            // so ConfirmRoot runs here via ManageEvent as well.
            heroNetwork.SendSkillEvent(skillData, PhotonTargets.AllViaServer);
        }

        public void ManageEvent(SkillData skillData)
        {
            // FinishTimer is the catch sent by NotifyCombinationRoot, and Cancel restores
            // movement. Other event types do nothing here.
            switch (skillData.eventType)
            {
                case SkillData.EventType.FinishTimer:
                    ConfirmRoot(match.GetPlayer(skillData.playerAffected), skillData.sourcePosition);
                    break;

                case SkillData.EventType.Cancel:
                    CancelRoot(match.GetPlayer(skillData.playerAffected));
                    break;
            }
        }

        public void FinishAction(SkillData skillData)
        {
            DisableAction();
            // The trap's end lets go a hero it still holds, as its tentacle's UnRoot shows.
            ReleaseRootedHero();
        }

        public void FinishVisualEffect(SkillData skillData)
        {
            // A trap with no catch hides its mesh and despawns after 4 seconds. A trap that caught
            // someone plays the tentacle's UnRoot animation and despawns after 3.
            if (!activated)
            {
                mine.SetActive(false);
                bonusParticle.Stop();
                spawnPool.Despawn(myTransform, 4f);
            }
            else
            {
                tentacle.Play("UnRoot");
                spawnPool.Despawn(transform, 3f);
            }
        }

        void DisableAction()
        {
            // Shared end step for both a catch and a timeout. A caught trap runs it twice, from
            // ConfirmRoot and from FinishAction; the second run only removes the HUD spawned in
            // between.
            HideHudCombination();

            sphereCollider.enabled = false;

            if (!activated)
            {
                // Fear and Zurg each use their own draw. With fearChance 0.3, a draw of 0.2 fires
                // the explosion and a draw of 0.5 does not.
                if (talentManager.build1BasicOffensive && Random.Range(0,1f) < settings.fearChance)
                {
                    FearExplosion();
                }

                if (talentManager.build2BasicOffensive && Random.Range(0, 1f) < settings.zurgSpawnChance)
                {
                    SpawnZurg();
                }
            }
        }

        void ConfirmRoot(HeroCharacter hero, Vector3 position)
        {
             activated = true;

            // Runs on every client. Movement is blocked and both the character and its visual are
            // moved to the broadcast position, so all copies agree.
            hero.heroMovement.BlockMove(true, true);

            hero.heroVisual.myTransform.position = position;
            hero.myTransform.position = position;

            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.MendelaeDoradussPrisonCatch, myTransform.position, string.Empty, string.Empty);
            }

            this.tentacle.gameObject.SetActive(true);
            this.tentacle.transform.position = position;

            // Turns the trigger off and hides any old HUD. Because activated is already true, no
            // talent rolls happen.
            DisableAction();

            mine.SetActive(false);
            bonusParticle.Stop();

            // The HUD and the Root state exist only on the caught hero's own client.
            if (hero.heroNetwork.isLocalPlayer)
            {
                combination = spawnPool.Spawn(hudCombination, position, hudCombination.transform.rotation).GetComponent<HUDCombination>();
                combination.transform.localScale = hudCombination.transform.localScale;

                combination.Initialize(hero.heroVisual, gameSettings, combinationCount, hero.heroController.GetControlType(), hero.heroController.padIndex);
                // UnRoot runs when the hero completes the combination. HideHudCombination removes
                // this handler before despawning the HUD, so a reused HUD no longer calls this
                // trap.
                combination.CombinationComplete += UnRoot;
                combination.ShowCombination();

                hero.heroCondition.currentCombination = combination;
                hero.heroCondition.SetCombination(true);

                heroRootedCondition = hero.heroCondition;
                
                // The returned id is stored so ReleaseRootedHero can disable this exact Root
                // state.
                idRootState = heroRootedCondition.StateManager.EnableRoot(settings.rootBlockable, settings.rootRemovable, 999f, true, null).id;

            }
        }       

        public void UnRoot()
        {
            // Tells every client to despawn this trap's index. The local release below follows at
            // once, without waiting for the event.
            SkillData skillData = new SkillData(skillNatureParameters.type, SkillData.EventType.Despawn);
            skillData.groupIndex.Add(skillNatureParameters.index);

            heroNetwork.SendSkillEvent(skillData, PhotonTargets.AllViaServer);

            HideHudCombination();

            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.MendelaeDoradussPrisonRelease, myTransform.position, string.Empty, string.Empty);
            }

            ReleaseRootedHero();
        }

        void ReleaseRootedHero()
        {
           // Checked and then cleared, so a later call, such as FinishAction after UnRoot, does
           // nothing.
           if (heroRootedCondition != null)
            {
                heroRootedCondition.StateManager.Disable(StateData.Type.Root, idRootState, true);

                heroRootedCondition.SetCombination(false);
                heroRootedCondition = null;
            }
        }

        public void HideHudCombination()
        {
            if (combination != null)
            {
                combination.CombinationComplete -= UnRoot;
                spawnPool.Despawn(combination.transform);
                combination = null;
            }
        }

        public void CancelRoot(HeroCharacter hero)
        {
            // Movement is unblocked on every client. Clients that do not control the hero also
            // restart its network prediction.
            hero.heroMovement.UnblockMove();

            if (!hero.heroNetwork.isLocalPlayer)
            {
                hero.heroNetwork.RestartPrediction();
            }
        }

        public void Accept(IControllerVisitor iControllerVisitor, SkillData skillData)
        {
            iControllerVisitor.Visit(this, skillData);
        }

        void SpawnZurg()
        {
            // A StartSkill event for the ultimate defensive, marked customTalent, owned by this
            // trap's player and team, and starting at the trap's position.
            SkillData skillData = new SkillData(SkillData.SkillType.UltimateDefensive, SkillData.EventType.StartSkill);
            skillData.customTalent = true;
            skillData.playerOwner = this.skillNatureParameters.player;
            skillData.teamOwner = this.skillNatureParameters.team;
            skillData.sourcePosition = myTransform.position;

            // Uses the controller given in Initialize; if AssignZurgSkillController never ran,
            // this is null and the call throws.
            zurgSkillController.controllable.SendSpawnController(skillData);
        }

        public void FearExplosion()
        {
            fearExplosionParticle.Play();

            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.MendelaeDoradussPrisonExplode, myTransform.position, string.Empty, string.Empty);
            }

            // The sphere is the collider object's world position plus its local center, with the
            // radius as given. The transform's rotation and scale are not applied.
            Collider[] colliders = Physics.OverlapSphere(fearExplosionCollider.transform.position + fearExplosionCollider.center, fearExplosionCollider.radius);

            for (int i = 0; i < colliders.Length; i++)
            {
                // The layer index is compared directly with playerBodyMask, so that setting has to
                // hold a layer number. The body collider's parent must carry a HeroCharacter.
                if (colliders[i].gameObject.layer == gameSettings.HeroSettings.playerBodyMask)
                {
                    HeroCharacter hero = colliders[i].transform.parent.GetComponent<HeroCharacter>();
                    // Fear is applied only to enemies, and only on the client that controls them,
                    // with the trap's position passed as its source.
                    if (hero.heroNetwork.isLocalPlayer && skillNatureParameters.team != hero.GetTeam())
                    {
                        hero.heroCondition.StateManager.EnableFear(true, true, myTransform.position, settings.fearDuration, true, null);
                    }
                }
            }            
        }

    }
}
