/*
 * Models one team's goal: it keeps the goal's hp and shield, detects ball hits through a trigger,
 * and turns each hit into a GoalData packet. Initialize must run first, since it stores the
 * settings, match and optional helpers and caches the SpawnPool that every effect spawns from.
 * Offline, a hit flows from BallImpactChecks to LoadGoalData to LocalBallImpact, which applies
 * shield and hp damage, heals the opposing goal by life steal, plays effects, then notifies the
 * match and the score events. Online, the packet is sent to MatchNetwork instead, and AddHP,
 * SetShield and UpdateLifeBars keep the GUI bars in step.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Playables;
using PathologicalGames;

public class Goal : MonoBehaviour {

	public float hp {
		get;
		set;
	}
	public float shield {
		get;
		set;
	}

	public Transform myTransform
	{
		get;
		private set;
	}
	public int goalNumber
	{
		get;
		private set;
	}

	/// <summary>
	/// Distance in z at which the center-of-goal damage bonus drops to zero; used by LoadGoalData.
	/// </summary>
	public float fieldWidth
    {
		get;
		set;
    }
    public delegate void PreventFinishEvent(int goalNumber);
    public event PreventFinishEvent PreventFinish;

    [SerializeField]
    GameObject portalEffect;

    /// <summary>
    /// Only a goal whose number matches the local team reacts to trigger hits; set by SetLocalGoal.
    /// </summary>
    bool isLocalGoal = false;
    string arenaName;

    GameSettings gameSettings;
    GoalSettings settings;

    GUIControlller guiController;
    TestLauncherController testLauncherController;
    MetricsController metricsController;
    SoundManager soundManager;
    Match match;

    int nextModifierID = 0;


    /// <summary>
    /// The optional controllers may stay null; GUI, sound, test and metrics updates are skipped
    /// wherever a null check guards them.
    /// </summary>
    public void Initialize(int goalNumber, GameSettings gameSettings, Match match, GUIControlller guiController = null, SoundManager soundManager = null, TestLauncherController testLauncherController = null, MetricsController metricsController = null)
    {
        this.goalNumber = goalNumber;
        this.gameSettings = gameSettings;
        this.guiController = guiController;
        this.soundManager = soundManager;
        this.testLauncherController = testLauncherController;
        this.metricsController = metricsController;
        this.match = match;
        // Supplies the particle prefabs and camera-shake values used by GoalEffect and WinEffect.
        settings = (GoalSettings)Resources.Load("GoalSettings", typeof(GoalSettings));
        if (gameSettings.GameNetworkSettings.singleMode)
            fieldWidth = 5f;
        else
            fieldWidth = 6.5f;

        SetInitialHP(gameSettings.MatchSettings.initialHP);
        myTransform = transform;
        arenaName = match.arenaAudioReference;
        portalEffect.SetActive(true);

        CustomInitialize();
    }

    private PathologicalGames.SpawnPool pool;
    public void CustomInitialize()
    {
        // GoalEffect and WinEffect spawn from this pool, so no effect can play before Initialize
        // has run.
        pool = GetComponent<SpawnPool>();
    }

    public void SetLocalGoal(int localTeam)
    {
        // Only ever sets the flag; nothing here clears it, so a goal once marked local stays
        // local.
        if (localTeam ==  goalNumber)
        {
            isLocalGoal = true;
        }
    }

    public void SetInitialHP(float initialHP)
    {
        hp = initialHP;
        if (guiController != null)
        {
	        guiController.RefreshHP(goalNumber, hp, shield);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("Ball") || col.gameObject.layer == LayerMask.NameToLayer("OnlyGoal"))
        {
            if (isLocalGoal)
            {
                BallImpactChecks(col.GetComponent<BallController>());
            }

        }

    }

    public void BallImpactChecks(BallController ball)
    {
        if (ball.ballCondition.skillNatureParameters.fake)
            return;

        // Offline, a goal already at zero hp ignores further hits; online this check does not
        // apply.
        if (!gameSettings.GameNetworkSettings.onlineMode && hp <= 0) //Goal witout HP wont take impacts in single mode
            return;

        // A ball still parented to a hero that is mid-launch cancels the launch. Online the hit
        // ends there; offline processing continues and the ball still scores.
        if (ball.myTransform.parent != null)
        {
            HeroCharacter hero = ball.myTransform.root.GetComponent<HeroCharacter>();
            if (hero != null && hero.IsLauching())
            {
                hero.BreakLaunch();
                if (gameSettings.GameNetworkSettings.onlineMode)
                    return;
            }
        }


        // The state change and disabling the ball's sphere collider come before the packet is
        // built.
        match.CurrentGameState = Match.GameState.AfterGoal;
        // Si la bola le da a una portería deshabilitamos su collider
        ball.EnableSphereCollider(false);

        // Load goal data
        GoalData goalData = LoadGoalData(ball);

        // Caso single: procesar punto local directamente
        if (!gameSettings.GameNetworkSettings.onlineMode)
        {
            // Offline the hit is resolved at once; online only the packet is sent from here.
            LocalBallImpact(goalData, ball);
        }
        else // Caso online: enviar el paquete generado al servidor
            MatchNetwork.Instance.SendGoalImpact(goalData);


    }

    /// <summary>
    /// Generacion del paquete con la información de un impacto procesado localmente.
    /// </summary>
    /// <param name="ball"></param>
    /// <returns></returns>
    public GoalData LoadGoalData(BallController ball)
    {
        bool isCritic = ball.ballCondition.IsCritic();
        
        float baseMultiplicator = 1;
        float centerGoalMultiplicator = gameSettings.MatchSettings.damageMultiplicatorCenterGoal;


        float maxMultiplicator = 1;
        // One plus the center bonus scaled by closeness to z = 0. With
        // damageMultiplicatorCenterGoal 0.5 and fieldWidth 6.5: z 0 gives 1.5, z 3.25 gives 1.25,
        // z 6.5 gives 1.0, and beyond fieldWidth the result drops below 1.
        float damageMultiplicator = (baseMultiplicator + (centerGoalMultiplicator * 
                                    (maxMultiplicator - Mathf.Abs(ball.myTransform.position.z) / fieldWidth )));

        // Rounded to one decimal: 12.34 times 1.5 is 18.51, times 10 is 185.1, rounded to 185,
        // giving 18.5.
        float finalDamage = Mathf.Round(ball.GetDamage() * damageMultiplicator * 10) / 10;

        if( testLauncherController != null )
            testLauncherController.SetGoalDamage(finalDamage, damageMultiplicator, ball.myTransform.position.z);
        
        // Particles sit on the goal's x plane at the ball's height and depth.
        Vector3 particlePos = new Vector3 ( myTransform.position.x, ball.myTransform.position.y, ball.myTransform.position.z);
        GoalData goalData = new GoalData();
        goalData.goalNumber = goalNumber;
        goalData.playerNumber = ball.GetLastPlayer();
        goalData.teamNumber = ball.GetLastLaunchTeam();
        goalData.islastLaunchBlock = ball.GetlastLaunchBlocked();
        goalData.position = particlePos;
        goalData.hp = hp;
        goalData.shield = shield;
        // Offline, the summed Damage modifiers for this goal from GoalManager are added to the
        // rounded damage; online the addition is zero.
        goalData.damage =  finalDamage + (!gameSettings.isOnline?match.goalManager.GetModifierCoef(goalNumber, GoalManager.GoalModifierData.ModifierType.Damage):0);
		goalData.damageCoef = damageMultiplicator;
        goalData.isCritic = isCritic;
        goalData.isFake = ball.ballCondition.skillNatureParameters.fake;
        goalData.preventFinish = false;
        goalData.index = ball.ballCondition.skillNatureParameters.index;
        goalData.idBall = ball.idBall;
        // The ball's own life-steal coefficient plus, offline, any LifeSteal modifiers for this
        // goal.
        goalData.lifeStealModifier = ball.ballCondition.GetLifeStealCoef() + ( !gameSettings.isOnline? match.goalManager.GetModifierCoef(goalNumber, GoalManager.GoalModifierData.ModifierType.LifeSteal) :0);
        // Real balls get the streak recomputed with goalStreakReduction; fake ones keep the ball's
        // current streak.
        if (!ball.ballCondition.skillNatureParameters.fake)
            goalData.CalcStreakAfterGoal(ball.GetCurrentStreak(), gameSettings.BallSettings.goalStreakReduction);
        else
            goalData.currentStreak = ball.GetCurrentStreak();
        return goalData;
    }



    /// <summary>
    /// Procesa en local los datos de un impacto.
    /// </summary>
    /// <param name="goalData"></param>
    /// <param name="ball"></param>
    public void LocalBallImpact(GoalData goalData, BallController ball)
    {
        // Fake hits skip the visual effect and the player reset but still run the hp math below.
        if (!goalData.isFake)
        {
            GoalEffect(goalData);        
            match.ResetPlayers(); // Comunica que el punto se ha jugado
        }
        //Hacemos calculos de hp de este equipo
        float lifeSteal = goalData.lifeStealModifier;
        if (lifeSteal > 0)
        {
            // The opposing goal (1 and 2 swap) heals by damage times coefficient only when its
            // CheckLocalAddHP allows it; damage 10 with coefficient 0.2 adds 2 hp.
            var goal = match.GetGoal(goalNumber == 1 ? 2 : 1);
            if (goal.CheckLocalAddHP(goalData.damage * lifeSteal))
            {
                goal.AddHP(goalData.damage * lifeSteal, 0, true);
            }
        }

        //Updatear al shield la vida

        bool hadShield = shield > 0;
        // Shield soaks damage first. Shield 3 and damage 5 leave shield at -2, so hp loses 2 and
        // shield becomes 0. Shield 5 and damage 5 leave it at exactly 0, and hadShield keeps hp
        // untouched. With no shield, hp loses the full 5.
        if (shield > 0)//Si no hay escudo, la vida perdida siempre será la de daño
        {
            shield -= goalData.damage; //Si queda algo de vida en el escudo, comprobamos si tambien arranca vida
        }

        if (shield < 0) //Si no fuera suficiente para terminar, pasamos el resto a la barra de hp
        {
            hp -= Mathf.Abs(shield); //El daño restante se parte
            shield = 0;
        } else if (shield == 0 && !hadShield) //Si no nos quedo el escudo justo a 0 o no hay escudo, restamos normal
        {
            hp -= goalData.damage;
        }

        // Compared after rounding to one decimal, so an hp of 0.04 counts as zero; hp is then set
        // to 0 and PreventFinish is raised.
        if (Mathf.Round(hp * 10) <= 0)
        {
            hp = 0;
            OnPreventFinish();
            
        }

        // The packet now carries the post-hit values read by match.GoalImpact and the score
        // listeners.
        goalData.shield = shield;
        goalData.hp = hp;
        

        if (metricsController != null)
            metricsController.NewGoalImpact(ball.GetLastShotType(), ball.GetLastPlayer(), ball.GetLastLaunchImproved(), goalData.damage);

        match.GoalImpact(goalData, ball);

        OnScoreGoal(goalData.damage); //Evento !!!
    }

    public void GoalEffect(GoalData goalData)
    {

        //GoalImpactEect
        Transform goalEffect = pool.Spawn(!goalData.isCritic ? settings.goalCollisionParticles : settings.goalCriticalHit, goalData.position, Quaternion.identity);
        // The effect is sized by damage and colored from the packet, then returned to the pool
        // after two seconds.
        goalEffect.GetComponent<BallImpactSize>().SetSize(goalData.damage, gameSettings.BallSettings);
        goalEffect.GetComponent<BallGoalEffectController>().SetColor(goalData);
        pool.Despawn(goalEffect, 2.0f);

		//Camera shake
        #region SHAKE

        Camera.main.transform.DOShakePosition(settings.cameraShakeDuration, Mathf.Clamp(Mathf.Pow(goalData.damage * settings.cameraShakeStrength, 2), 0, settings.maxCameraShakeStrength),
            settings.cameraShakeVibrato, settings.cameraShakeRandomness, settings.cameraShakeSnapping, settings.cameraShakeFadeOut);
        #endregion

        // Sonido de impacto de bola con porteria

        List<SoundManagerParameter> parameters = new List<SoundManagerParameter>();
        // Critical is 1 or 0. Intensity is damage clamped to 0..25 and divided by 25: damage 10
        // gives 0.4, and damage 40 gives 1.
        parameters.Add(new SoundManagerParameter("Critical", goalData.isCritic ? 1 : 0 ));

        float intensity = Mathf.Clamp(goalData.damage, 0, 25)/25;
        parameters.Add(new SoundManagerParameter("Intensity", intensity));

        if(soundManager != null)
            soundManager.PlayOneShotSound(SoundManager.SoundType.BallGoal, goalData.position, parameters, string.Empty, string.Empty);
    }

    public void WinEffect()
    {

        // Spawns at the goal's position and rotation, receives the portal effect and sound
        // manager, and is despawned after 4.5 seconds.
        GoalWinEffectController goalWinEffect = pool.Spawn(settings.goalWinEffect, myTransform.position, myTransform.rotation).GetComponent<GoalWinEffectController>();
        goalWinEffect.Initialize(goalNumber, portalEffect, soundManager);

        pool.Despawn(goalWinEffect.transform, 4.5f);
    }

    private void LifeStealEffect(float lifeSteal)
    {
        if (guiController != null)
        {
            guiController.CreateLifeStealInfo(goalNumber, lifeSteal);
            guiController.RefreshHP(goalNumber, hp, shield);
            guiController.LifeBarHPChangeEffect(goalNumber,true);
        }
    }
	#region LIFE STEAL
	/// <summary>
	/// Called on LIFESTEAL
	/// </summary>
	/// <param name="ammount">Ammount.</param>
    public bool CheckLocalAddHP(float ammount)
    {
        // Healing passes only while the goal is alive and below initialHP; any negative amount
        // always passes.
        return ((hp>0 && hp < gameSettings.MatchSettings.initialHP) || ammount < 0);
    }
    public void AddHP(float ammount, int playerNumber = 0, bool isLifeSteal = false)
    {
        if (isLifeSteal)
        {
            LifeStealEffect(ammount);
        }

        float initialHP = gameSettings.MatchSettings.initialHP;
        // hp is capped at initialHP, and when it falls below zero it ends at 0.1. In both cases
        // ammount is rewritten to the part past the limit. With initialHP 100, hp 95 plus 10 gives
        // hp 100 and ammount 5; hp 2 plus -5 gives hp 0.1 and ammount 3.
        hp += ammount;

        if (hp > initialHP)
        {
            ammount = hp - initialHP;
            hp = initialHP;
        } else if (hp < 0)
        {
            ammount = -hp;
            hp = 0.1f; //Never right to 0, else you will gain... nothing...
        }

        if (metricsController != null)
            metricsController.NewAddHP(ammount, playerNumber);

        if (guiController != null)
        {
            guiController.RefreshHP(goalNumber, hp, shield);
        }

        // Metrics and the bar effect both receive the adjusted ammount; the effect treats a
        // positive value as a gain.
        UpdateLifeBars(hp, shield, ammount);
    } 
    #endregion
    public void ResetHp()
    {
        hp = gameSettings.MatchSettings.initialHP;
        guiController.RefreshHP(goalNumber, hp, shield);
    }

    /// <summary>
    /// Assigns both values without clamping.
    /// </summary>
    public void UpdateLifeBars(float hp, float shield, float ammount)
    {
        this.hp = hp;
        this.shield = shield;

        if (guiController != null)
        {
            guiController.LifeBarHPChangeEffect(goalNumber,ammount>0);
        }

    }

    /// <summary>
    /// Takes an hp computed elsewhere and only plays the life-steal effect, with none of the
    /// clamping or metrics of AddHP.
    /// </summary>
    public void RemoteLifeStealUpdate(float newHP, float lifeSteal)
    {
        hp = newHP;
        LifeStealEffect(lifeSteal);
    }

    public void AddShield(float ammount)
    {
        // Online the change goes to the server rather than being applied; offline it is added to
        // the current shield.
        if (gameSettings.GameNetworkSettings.onlineMode)
            MatchNetwork.Instance.SendAddShield(goalNumber, ammount);
        else
            SetShield(shield + ammount);
    }

    public void SetShield(float newShield)
    {
        shield = newShield;
        if (guiController != null)
        {
            guiController.RefreshHP(goalNumber, hp, shield);
        }
    }

    /// <summary>
    /// VIBRATOR
    /// </summary>
#region VIBRATOR
    public delegate void ScoreGoalEvent(float hp, float shield);
    public event ScoreGoalEvent ScoreGoal;

    public delegate void ScoreGoalTeamEvent(int team);
    public event ScoreGoalTeamEvent ScoreGoalTeam;

    public delegate void ScoreGoalWithDamage(int team, float finalDamage);
    public event ScoreGoalWithDamage ScoreGoalTeamWithDamage;

    /// <summary>
    /// Each event fires only if it has subscribers. ScoreGoal receives the post-hit hp and shield;
    /// the others receive the goal number and, for the last, the damage.
    /// </summary>
    public void OnScoreGoal(float finalDamage)
    {
        if (ScoreGoal != null)
            ScoreGoal(hp, shield);

        if( ScoreGoalTeam != null)
            ScoreGoalTeam(goalNumber);

        if (ScoreGoalTeamWithDamage != null)
            ScoreGoalTeamWithDamage(goalNumber, finalDamage);

    }

    public void OnPreventFinish()
    {
        if(PreventFinish != null)
            PreventFinish(goalNumber);
    }
#endregion


}
