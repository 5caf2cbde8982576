/*
 * Supplies a bot hero's behavior trees with cached queries and gated actions. Awake loads the
 * settings asset. Start fills the enemy list, subscribes to ball launches and starts two endless
 * coroutines: one refreshes the nearest ball every 2.5 real seconds, the other refreshes
 * isServing. Each physics step rebuilds the list of enemy skill objects within 10 units, then
 * picks the nearest moving real skill and the nearest moving fake ball from it. Can methods check
 * settings flags, energy or stamina and, for dash, block and jump, a cooldown stamp that the
 * matching Do method pushes forward. Under human control the component disables itself.
 */
using BehaviorDesigner.Runtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IAController : MonoBehaviour {

    private HeroCharacter Hero;
    /// <summary>
    /// Reads gameSettings, so it is null until Awake has loaded the asset.
    /// </summary>
    public HeroCharacter.IASettings IASettings => gameSettings.IASettings;
    private HeroCharacter[] enemies;
    private HeroCharacter[] allPlayers;
    private HeroCharacter ally;
    private HeroCharacter mainEnemy;
    public enum MovingTowards { None, ImpactPoint, ParabolicPoint, Ball, FakeBall, CapturePoint, Carril }
    public MovingTowards movingTowards { get; set; }
    public List<SkillsNature> activeEnemySkills { get; private set; }
    public BallController nearestFakeBall { get; private set; }

    private GameSettings gameSettings;

    /// <summary>
    /// These are Time.time stamps before which dash, jump and block are refused; zero leaves all
    /// three open from the start.
    /// </summary>
    private float minDashTime = 0;
    private float minJumpTime = 0;
    private float minBlockTime = 0;
    /// <summary>
    /// Radius in world units, compared squared, so 10 becomes 100 against SqrMagnitude.
    /// </summary>
    private float maxDistanceToCheckSkills = 10f;
    public SkillsNature nearestOffensiveSkill { get; private set; }
    public bool isServing { get; private set; }


    public BallController nearestBall
    {
        get
        {
            // Lazy lookup for callers that arrive before the first coroutine refresh.
            if (_nearestBall == null && hero != null)
            {
                _nearestBall = hero.match.manageBall.GetNearestBall(hero.transform.position);
            }
            return _nearestBall;
        }
        // Null is ignored, so a refresh that finds no ball keeps the last known one.
        private set { if (value != null) _nearestBall = value; }
    }
    private BallController _nearestBall;

    public HeroCharacter hero
    {
        get
        {
            // Cached once; GetComponent runs again only before first use or after the component is
            // destroyed.
            if (Hero == null)
            {
                Hero = GetComponent<HeroCharacter>();
            }
            return Hero;
        }
    }

    public bool isSkippingImpactPoint { get; set; } = false;
    public void Awake()
    {
        gameSettings = (GameSettings)Resources.Load("GameSettings", typeof(GameSettings)); //carga ScriptableObject
    }
    public void Start()
    {
        // UpdateEnemies goes through the hero property, which fills the Hero field that the next
        // line reads directly.
        UpdateEnemies();
        Hero.heroCondition.SetDefaultDirection(Hero.GetTeam());
        // Unsubscribed in OnDestroy; each launch clears the current movement target.
        hero.match.ball.ballVisual.OnBallLaunched += OnBallLaunched;
        StartCoroutine(UpdateNearestBall());
        StartCoroutine(UpdateMarginError());
    }
    private void OnBallLaunched(BallVisual ball)
    {
        movingTowards = MovingTowards.None;
    }
    private IEnumerator UpdateNearestBall()
    {
        while (true)
        {
            nearestBall = hero.match.manageBall.GetNearestBall(hero.transform.position);
            // Real-time wait, so the refresh keeps its pace when Time.timeScale changes.
            yield return new WaitForSecondsRealtime(2.5f);
        }
    }
    private IEnumerator UpdateMarginError()
    {
        while (true)
        {
            // isServing is set from this snapshot and then held until the hero gets the ball or
            // the state changes, plus secondsToRefreshMargin.
            Match.GameState actualState = hero.match.CurrentGameState;
            isServing = actualState == Match.GameState.Serve;
            yield return new WaitUntil(() =>
            {
                return hero.HaveBall() || hero.match.CurrentGameState != actualState;
            });
            yield return new WaitForSecondsRealtime(IASettings.secondsToRefreshMargin);
        }
    }
    private void FixedUpdate()
    {
        if (hero == null)
        {
            return;
        }
        // Under human control the component disables itself, so these updates stop until enabled
        // is set again.
        if (hero.heroController.ControllingEntity == HeroController.EntityTypes.Human)
        {
            enabled = false;
            return;
        }

        // Order matters: the two searches below read the list this call has just rebuilt.
        UpdateActiveEnemySkills();
        UpdateNearestEnemyOffensiveSkill();
        UpdateNearestFakeBall();
    }

    private void OnDestroy()
    {
        // Any link of the chain may already be gone during teardown, so each one is checked before
        // unsubscribing.
        if (hero == null || hero.match == null || hero.match.ball == null || hero.match.ball.ballVisual == null)
        {
            return;
        }
        hero.match.ball.ballVisual.OnBallLaunched -= OnBallLaunched;
    }

    public Vector2 GetDirectionToBall()
    {
        Vector3 direction = nearestBall.myTransform.position - hero.myTransform.position;
        // Keeps x and z only: the Vector2's y holds the world z offset, and height is dropped.
        Vector2 directionV2 = new Vector2(direction.x, direction.z);
        return directionV2;
    }




    //------------------------------------------ INICIO SKILLS IA -----------------------------------------------------------------
    /// <summary>
    /// //true cuando defensive, false when offensive
    /// </summary>
    /// <returns></returns>
    public bool CanUseBasic(bool defensive)
    {
        //Comprars si tengo suficiente energia para la habilidad
        if (defensive)
        {
            // Both branches need the matching settings flag and at least the skill's energy cost;
            // energy equal to the cost is enough.
            return gameSettings.IASettings.canUseBasicDeffensive && hero.GetCurrentEnergy() >= hero.energyDefensiveBasicSkill && true; // para que los bots usen energia
        }
        else
        {
            return gameSettings.IASettings.canUseBasicOffensive && hero.GetCurrentEnergy() >= hero.energyOffensiveBasicSkill && true; // para que los bots usen energia

        }
    }

    public void DoBasic()
    {
        hero.heroController.Basic();
    }

    /// <summary>
    /// //true cuando defensive, false when offensive
    /// </summary>
    /// <returns></returns>
    public bool CanUseUltimate(bool defensive)
    {
        //Comprars si tengo suficiente energia para la habilidad
        if (defensive)
        {
            // Follows the same pattern as CanUseBasic, comparing current energy against the
            // ultimate costs.
            return gameSettings.IASettings.canUseBasicDeffensive && hero.GetCurrentEnergy() >= hero.energyDefensiveUltimateSkill; // para que los bots usen energia
        }
        else
        {
            return gameSettings.IASettings.canUseUltimateOffensive && hero.GetCurrentEnergy() >= hero.energyOffensiveUltimateSkill; // para que los bots usen energia
        }
    }

    public void DoUltimate()
    {
        hero.heroController.Ultimate();
    }

    public bool CanDash()
    {
        // The comparisons are strict: stamina equal to the dash cost refuses the dash, as does the
        // exact cooldown instant.
        return Time.time > minDashTime && gameSettings.IASettings.canUseDash && hero.GetCurrentStamina() > hero.staminaConsumptionDash;
    }
    public void DoDash(Vector2 direction)
    {
        // The cooldown starts even for a zero direction, which skips the dash. With
        // minDashFrequency 3 at Time.time 10, the next dash is allowed after 13.
        minDashTime = Time.time + gameSettings.IASettings.minDashFrequency;
        if (direction != Vector2.zero)
        {
            // Movement is set first so the dash takes this direction.
            hero.heroController.IAMovement(direction);
            hero.heroController.Dash();
        }
    }

    public bool CanBlock()
    {
        return Time.time > minBlockTime && gameSettings.IASettings.canUseBlock && hero.GetCurrentStamina() > hero.staminaConsumptionBlock;
    }

    public void DoBlock()
    {
        // Same cooldown rule as dash, using minBlockFrequency.
        minBlockTime = Time.time + gameSettings.IASettings.minBlockFrequency;
        hero.heroController.Block();
    }

    public bool CanJump()
    {
        return Time.time > minJumpTime && gameSettings.IASettings.canUseJump && hero.GetCurrentStamina() > hero.staminaConsumptionJump;
    }

    public void DoJump()
    {
        minJumpTime = Time.time + gameSettings.IASettings.minJumpFrequency;
        hero.heroController.Jump();
    }

    //------------------------------------------ FIN SKILLS IA -----------------------------------------------------------------

    public void SetActive(bool opc)
    {
        if (hero == null)
        {
            Hero = GetComponent<HeroCharacter>();
        }
        // Turns every BehaviorTree on this object on or off together with this component.
        foreach (BehaviorTree bt in GetComponents<BehaviorTree>())
        {
            bt.enabled = opc;
        }
        enabled = opc;
    }

    /// Consigue el Transform del MainEnemigo al que estoy siguiendo
    /// Siguiendo una formula que me devuelve el NºPlayer de mi enemigo
    public HeroCharacter GetMainEnemy()
    {
        if (mainEnemy == null)
        {
            int playerNumber = hero.GetPlayerNumber();
            int team = hero.GetTeam();

            // Maps to the index passed to GetEnemy: team 1 subtracts 1 (player 2 gives 1) and team
            // 2 subtracts 3 (player 4 gives 1). The result is cached after the first non-null
            // lookup.
            if (team == 1)
            {
                playerNumber -= 1;
            }
            if (team == 2)
            {
                playerNumber -= 3;
            }
            // Esto ya me dará el número del player enemigo al que debo seguir.
            mainEnemy = hero.match.GetEnemy(team, playerNumber);

        }
        return mainEnemy;
    }
    public HeroCharacter GetAlly()
    {
        if (ally == null)
        {
            int playerNumber = hero.GetPlayerNumber();
            int team = hero.GetTeam();

            // A team of one makes the hero its own ally.
            if (team == 1 && hero.match.team1.Length == 1) //si solo hay un personaje en el array de team1
            {
                ally = Hero;
                return ally;
            }
            else if (team == 2 && hero.match.team2.Length == 1)
            {
                ally = Hero;
                return ally;
            }
            // Pairs players 1 and 2 in team1 and players 3 and 4 in team2, each getting the other
            // slot of its team. Any other number leaves ally null, so the lookup runs again on the
            // next call.
            if (playerNumber == 2)
            {
                ally = hero.match.team1[0];
            }
            if (playerNumber == 4)
            {
                ally = hero.match.team2[0];
            }
            if (playerNumber == 1)
            {
                ally = hero.match.team1[1];
            }
            if (playerNumber == 3)
            {
                ally = hero.match.team2[1];
            }

        }
        return ally;
    }

    public HeroCharacter[] GetEnemies()
    {
        // Rebuilt when missing, empty, or when the first entry has been destroyed.
        if (enemies == null || enemies.Length == 0 || enemies[0] == null)
        {
            UpdateEnemies();
        }
        return enemies;
    }


    public HeroCharacter[] GetAllPlayers()
    {
        if (allPlayers == null || allPlayers.Length == 0 || allPlayers[0] == null)
        {
            UpdateAllPlayers();
        }
        return allPlayers;
    }

    public float GetDecideTime()
    {
        // Returns a random float between the difficulty's configured minimum and maximum; any
        // other entity type, human included, gets 0.
        switch (hero.heroController.ControllingEntity)
        {
            case HeroController.EntityTypes.AIEasy:
                return Random.Range(gameSettings.IASettings.easyMinRange, gameSettings.IASettings.easyMaxRange);
            case HeroController.EntityTypes.AIMedium:
                return Random.Range(gameSettings.IASettings.normalMinRange, gameSettings.IASettings.normalMaxRange);
            case HeroController.EntityTypes.AIHard:
                return Random.Range(gameSettings.IASettings.hardMinRange, gameSettings.IASettings.hardMaxRange);
            case HeroController.EntityTypes.AIInfernal:
                return Random.Range(gameSettings.IASettings.godMinRange, gameSettings.IASettings.godMaxRange);
            default:
                return 0;
        }
    }

    //Consigue el nivel de dificultad
    public HeroController.EntityTypes GetLevel()
    {
        return hero.heroController.ControllingEntity;
    }

    private void UpdateNearestEnemyOffensiveSkill()
    {
        if (activeEnemySkills != null)
        {
            // Cleared on each call, so it is null whenever no candidate passes the filters.
            nearestOffensiveSkill = null;
            float minDistance = Mathf.Infinity;
            foreach (SkillsNature skillNature in activeEnemySkills)
            {
                if (skillNature == null || !skillNature.isActiveAndEnabled)
                {
                    continue;
                }
                if (skillNature.skillNatureParameters.fake)
                {
                    continue;
                }
                if (skillNature.myRigidbody == null)
                {
                    continue;
                }
                // Skips objects moving at about 0.32 units per second or slower (squared speed 0.1
                // or less), so only skills in flight count.
                if (skillNature.myRigidbody.velocity.sqrMagnitude <= 0.1f)
                {
                    continue;
                }

                if (nearestOffensiveSkill == null)
                {
                    nearestOffensiveSkill = skillNature;
                    // Distances stay squared, which keeps the same order as real distances.
                    minDistance = Vector3.SqrMagnitude(transform.position - nearestOffensiveSkill.myTransform.position);
                    continue;
                }
                float distance = Vector3.SqrMagnitude(transform.position - skillNature.myTransform.position);
                if (distance < minDistance)
                {
                    nearestOffensiveSkill = skillNature;
                    minDistance = distance;
                }
            }
        }
    }

    private void UpdateActiveEnemySkills()
    {
        // A new list is built every physics step, holding only enemy pooled objects that carry
        // SkillsNature and lie within maxDistanceToCheckSkills of this hero.
        activeEnemySkills = new List<SkillsNature>();
        // Reads the enemies field directly, which Start fills through UpdateEnemies.
        foreach (HeroCharacter enemy in enemies)
        {
            if (enemy != null)
            {
                foreach (PathologicalGames.PrefabPool item in enemy.heroVisual.spawnPool.prefabPools.Values)
                {
                    foreach (Transform skill in item.spawned)
                    {
                        if (skill != null)
                        {
                            SkillsNature skillNature = skill.GetComponent<SkillsNature>();
                            if (skillNature != null && Vector3.SqrMagnitude(skillNature.myTransform.position - transform.position) < maxDistanceToCheckSkills * maxDistanceToCheckSkills)
                            {
                                activeEnemySkills.Add(skillNature);
                            }
                        }
                    }
                }
            }
        }
    }

    public void UpdateNearestFakeBall()
    {
        if (activeEnemySkills != null)
        {
            nearestFakeBall = null;
            float minDistance = Mathf.Infinity;
            foreach (SkillsNature skillNature in activeEnemySkills)
            {
                if (skillNature == null || !skillNature.isActiveAndEnabled)
                {
                    continue;
                }
                // Mirror of the offensive search, but keeping only skills flagged fake.
                if (!skillNature.skillNatureParameters.fake)
                {
                    continue;
                }
                if (skillNature.myRigidbody == null)
                {
                    continue;
                }
                if (skillNature.myRigidbody.velocity.sqrMagnitude <= 0.1f)
                {
                    continue;
                }

                if (nearestFakeBall == null)
                {
                    nearestFakeBall = skillNature.GetComponent<BallController>();
                    // If the first candidate has no BallController, minDistance stays infinite and
                    // the next candidate is again treated as the first.
                    if (nearestFakeBall != null)
                    {
                        minDistance = Vector3.SqrMagnitude(transform.position - nearestFakeBall.myTransform.position);
                    }
                    continue;
                }
                float distance = Vector3.SqrMagnitude(transform.position - skillNature.myTransform.position);
                if (distance < minDistance)
                {
                    nearestFakeBall = skillNature.GetComponent<BallController>();
                    minDistance = distance;
                }
            }
        }

    }

    public void UpdateEnemies()
    {
        // Offline, or without a network manager, the match list is used as is.
        if (GameNetworkManager.Instance == null || !GameNetworkManager.Instance.GameSettings.GameNetworkSettings.onlineMode)
        {
            enemies = hero.match.GetEnemies(hero.GetTeam());
        }
        else
        {
            HeroNetwork[] aux = hero.match.GetEnemiesNetwork(hero.GetTeam());
            HeroCharacter[] aux2 = hero.match.GetEnemies(hero.GetTeam());
            enemies = new HeroCharacter[aux.Length];
            for (int i = 0; i < aux.Length; i++)
            {
                // Online, each networked enemy's HeroCharacter is taken, falling back to the local
                // array at the same index, which must then be at least as long.
                enemies[i] = aux[i].GetComponent<HeroCharacter>();
                if (enemies[i] == null)
                {
                    enemies[i] = aux2[i];
                }
            }
        }
    }

    public void UpdateAllPlayers()
    {
        if (GameNetworkManager.Instance == null || !GameNetworkManager.Instance.GameSettings.GameNetworkSettings.onlineMode)
        {
            allPlayers = hero.match.GetAllPlayers();
        }
        else
        {
            // Same online fallback as UpdateEnemies, applied to every player.
            HeroNetwork[] aux = hero.match.GetAllPlayersNetwork();
            HeroCharacter[] aux2 = hero.match.GetAllPlayers();
            allPlayers = new HeroCharacter[aux.Length];
            for (int i = 0; i < aux.Length; i++)
            {
                allPlayers[i] = aux[i].GetComponent<HeroCharacter>();
                if (allPlayers[i] == null)
                {
                    allPlayers[i] = aux2[i];
                }
            }
        }
    }
}
