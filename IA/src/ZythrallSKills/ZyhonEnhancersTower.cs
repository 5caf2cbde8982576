using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace ZythrallSKills
{
    /// <summary>
    /// Goal tower. Each player landing on it from a jump counts once. When the count reaches
    /// team1's size it is destroyed and the controller is told.
    /// </summary>
    public class ZyhonEnhancersTower : SkillsNature
    {
        public MeshRenderer[] enhancerMesh;

        public ParticleSystem[] stateLights;

        public Collider towerCollider;

        private TowerState towerState;

        private ZyhonEnhancersSettings settings;

        private ZyhonEnhancersController controller;

        private Coroutine fadeRoutine;

        private int towerNumber;

        private List<int> indexEnemysHit;

        /// <summary>
        /// Inicialización de la torre
        /// </summary> 
        public void Initialize(int towerNumber, ZyhonEnhancersController controller, SkillData skillData, HeroCharacter heroCharacter, ZyhonEnhancersSettings settings, SoundManager soundManager, PathologicalGames.SpawnPool spawnPool)
        {
            base.Initialize(skillData, heroCharacter, soundManager, spawnPool);

            this.towerNumber = towerNumber;

            this.settings = settings;

            this.controller = controller;

            indexEnemysHit = new List<int>();

            // With this talent the tower starts in Shield, which keeps its collider off so it
            // cannot be hit.
            if (talentManager.build1BasicOffensive)  // talento activado
            {
                SetState(TowerState.Shield);
            }
            else
            {
                SetState(TowerState.Working);
            }
        }

        /// <summary>
        /// Activa el efecto (Fadeo de la torre)
        /// </summary>
        public void StartEffect()
        {
            fadeRoutine = StartCoroutine(TowersFade(true));
        }

        /// <summary>
        /// Finaliza el tiempo de efecto
        /// </summary>
        public void FinishAction()
        {
            SetState(TowerState.Disable);
        }

        /// <summary>
        /// Finaliza el efecto
        /// </summary>
        public void FinishVisual()
        {
            if (fadeRoutine != null)
            {
                StopCoroutine(fadeRoutine);

                fadeRoutine = null;
            }

            StartCoroutine(TowersFade(false));
        }

        /// <summary>
        /// Fadeo de la torre
        /// </summary>
        private IEnumerator TowersFade(bool fadeIn)
        {
            int sense = fadeIn ? 1 : -1;

            // Example: timeEffect = 0.5 changes the cutoff by 2 per second.
            float time = settings.timeEffect;

            float speedFading = 1 / time;

            // Fade-in lowers _Cutoff from 1 to 0. Fade-out raises it from 0 to 1.
            float cutOff = fadeIn ? 1 : 0;

            SetCutOffMesh(cutOff);

            while (time > 0)
            {
                cutOff -= speedFading * Time.deltaTime * sense; // Fadeo

                SetCutOffMesh(cutOff); 

                time -= Time.deltaTime;

                yield return new WaitForEndOfFrame();
            }

            cutOff = fadeIn ? 0 : 1;

            SetCutOffMesh(cutOff);

            fadeRoutine = null;

            // Lights change only when the fade ends. After FinishAction the state is Disable (-1),
            // which matches no index, so every light is stopped.
            SetVisualState();
        }

        /// <summary>
        /// Set Cut off to each mesh
        /// </summary>
        private void SetCutOffMesh(float cutOff)
        {
            for (int i = 0; i < enhancerMesh.Length; i++)
            {
                // Reading material makes Unity give each renderer its own instance, so this fade
                // leaves other towers untouched.
                enhancerMesh[i].material.SetFloat("_Cutoff", cutOff);
            }
        }

        /// <summary>
        /// Set the current state of the Tower
        /// </summary>
        private void SetState(TowerState towerState)
        {
            this.towerState = towerState;

            // The collider is on only in the states that can still take a hit.
            if (towerState == TowerState.Working || towerState == TowerState.SemiDestroyed)
            {
                towerCollider.enabled = true;
            }
            else
            {
                towerCollider.enabled = false;
            }
        }

        /// <summary>
        /// Set the light effects
        /// </summary>
        private void SetVisualState()
        {
            for (int i = 0; i < stateLights.Length; i++)
            {
                // Light index equals the TowerState value, so the array order must be Working,
                // SemiDestroyed, Destroyed, Shield.
                if (i == (int)towerState)
                {
                    stateLights[i].gameObject.SetActive(true);

                    stateLights[i].Play();
                }
                else
                {
                    stateLights[i].Stop();

                    stateLights[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Se ejecuta cada frame mientras está el element dentro del trigger
        /// </summary>
        public override void OnTriggerStay(Collider collider)
        {
            if (towerState == TowerState.Working || towerState == TowerState.SemiDestroyed)
            {
                HeroCharacter heroCharacter = null;

                if (collider.transform.parent != null)
                {
                    heroCharacter = collider.transform.parent.GetComponent<HeroCharacter>();
                }

                // Each client checks only its own hero, so a landing is reported by one client.
                if (heroCharacter != null && heroCharacter.heroNetwork.isLocalPlayer)
                {
                    int enemyPlayerNumber = heroCharacter.GetPlayerNumber();

                    if (heroCharacter.heroMovement.IsJumping())
                    {
                        // Only a falling hero, with negative vertical speed, counts as landing.
                        if (heroCharacter.myRigidBody.velocity.y < 0)
                        {
                            if (CheckHeroImpact(enemyPlayerNumber))
                            {
                                // Turned off at once so later frames inside the trigger do not
                                // resend the event before confirmation. A SemiDestroyed confirm
                                // turns it back on.
                                towerCollider.enabled = false;

                                NotifyHeroImpact(enemyPlayerNumber);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Comprueba si el player está en la lista
        /// </summary>
        private bool CheckHeroImpact(int playerNumber)
        {
            // No hit once team1's size is recorded, or if this player is already in the list.
            if ((indexEnemysHit.Count == match.team1.Length) || indexEnemysHit.Contains(playerNumber))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Notifica al jugador que ha impactado con la torre
        /// </summary>
        private void NotifyHeroImpact(int playerNumber)
        {
            SkillData skillData = new SkillData(SkillData.SkillType.BasicOffensive, SkillData.EventType.Interact);

            skillData.playerAffected = playerNumber;

            skillData.targetID = towerNumber; // La torre que ha impactado

            skillData.groupIndex.Add(skillNatureParameters.index);

            // AllViaServer delivers the event through the server to every client, the sender too,
            // so HeroImpactConfirm runs everywhere.
            heroNetwork.SendSkillEvent(skillData, PhotonTargets.AllViaServer);
        }

        /// <summary>
        /// Agrega el id del enemigo al que ha pegado y actualiza el estado de la torre. Una vez ambos jugadores impactados, destruye la torre
        /// </summary>
        public void HeroImpactConfirm(int playerNumber)
        {
            // Add does not check for duplicates. CheckHeroImpact on the sending side is what keeps
            // a player from counting twice.
            indexEnemysHit.Add(playerNumber);

            // Example with two per team: the first confirm gives SemiDestroyed, the second
            // Destroyed.
            if (indexEnemysHit.Count > 0 && indexEnemysHit.Count < match.team1.Length)
            {
                SetState(TowerState.SemiDestroyed);

                SetVisualState();
            }
            else  // Ambos enemigos han impactado en la torre
            {
                SetState(TowerState.Destroyed);

                SetVisualState();

                // Every client updates the state, but only the local owner informs the controller.
                if (heroNetwork.isLocalPlayer)
                {
                    controller.TowerDestroyed(towerNumber);
                }
            }
        }

        /// <summary>
        /// Estados que le ocurren a la torre
        /// </summary>
        private enum TowerState
        {
            Disable = -1,
            Working = 0,
            SemiDestroyed = 1,
            Destroyed = 2,
            Shield = 3,
        }
    }
}
