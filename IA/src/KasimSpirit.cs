using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class KasimSpirit : HeroCharacter
{
    
    //Parámetros de la habilidad Ultimate Offensive.
    [Tooltip("Velocidad de los fantasmas")]
    [Header("Ghosts Parameters")]
    public float ghostSpeed;
    [Tooltip("Altura de los fantasmas")]
    public float ghostHeight;
    [SerializeField] private Transform ghostPrefab;
    [Tooltip("Tiempo de stuneado del fantasma si se le salta encima")]
    public float timeStunned;

    [Tooltip("Indica la velocidad con la que devuelve la bola. 0 es la misma velocidad y 1 el doble.")]
    [Header("Minion Parameters")]
    [Range(0, 2)]
    public float minionSpeedIncrement;
    [Tooltip("Altura del minion")]
    public float minionHeight;
    [SerializeField] private Transform minionPrefab;


    //Referencias externas.
    //Referencia externa del prefab de kasim.
    [SerializeField] [Header("Kasim Parameters")]  private Transform transKasim;

   private HeroNames.Names characterName = HeroNames.Names.None;

    public override int GetCharacterNumber()
    {
        return 0; //el numero del personaje
    }
    public override string GetCharacterName()
    {
        return HeroNames.Names.None.ToString();
    }
    public override string GetCharacterNameNormal()
    {
        return HeroNames.Names.None.ToString();
    }

    private void BasicOffensiveSkill()
    {
        HeroNormalLaunchData launchData = new HeroNormalLaunchData();
        launchData.direction = lastDirection;
        launchData.isSkill = true;
        PrepareLaunch(launchData);
        //Ahora habrá que esperar a que la bp salga. Lo tenemos en la corrutina
        StartCoroutine(Go());
    }

    /// <summary>
    /// HaveBall(true) stays true while the launch is in progress; the ball is reset only once it
    /// has left.
    /// </summary>
    IEnumerator Go()
    {
        //El lanzamiento aún no ha terminado, por lo que esperamos a que termine.
        while(HaveBall(true))
        {
            // Polls once per frame, after rendering.
            yield return new WaitForEndOfFrame();
        }

        //Reseteamos la posición de la pelota.
        ResetBallPosition();
    }

    private void ChangeLaunchPosition (BallController ball)
    {   
        ball.transform.position = transKasim.position;
    }

    private void ResetBallPosition()
    {
     
    }

    private void BasicDeffensiveSkill()
    {
    }


    private void UltimateOffensiveSkill()
    {
        //Creación de espíritus fantasma por parte de Kasim.
        HeroCharacter[] teamKasimEnemy = new HeroCharacter[Match.Instance.team1.Length]; //array de enemigos
        int[] getPlayerEnemyNumber = new int[teamKasimEnemy.Length]; // array de numeros enemigos
        teamKasimEnemy = Match.Instance.GetEnemies(team); //obtenemos equipo enemigo

        for (int i = 0; i < getPlayerEnemyNumber.Length; i++)
        {
        }
    }
    /// <summary>
    /// Mirrors Kasim's change: the spirit shuts itself down and hands control back to Kasim, so
    /// transKasim must already be set.
    /// </summary>
    private void UltimateDeffensiveSkill()
    {
        gameObject.GetComponent<HeroController>().enabled = false;
        gameObject.GetComponent<HeroCharacter>().enabled = false;
        myRigidBody.useGravity = false;
        actionRadio.enabled = false;
        GetComponent<HeroCharacter>().EnableBodyCollider(false);
        transKasim.GetComponent<Kasim>().ChangeToKasim();
    }
    
    /// Llamanado desde kasim consigue los datos necesarios para poder acceder a sus componentes
    public void InitializeKasimSpirit(int getPlayerNumber, int getTeam, Transform getTransKasim, int controllerNumber, GameObject getkasimHands)
    {
        gameObject.GetComponent<HeroController>().enabled = true;
        gameObject.GetComponent<HeroCharacter>().enabled = true;
        heroMovement = GetComponent<HeroMovement>();
        heroCondition = GetComponent<HeroCondition>();

        gameObject.GetComponent<HeroController>().SetAttachHeroControls(true); //activa los controles del personaje
        playerNumber = getPlayerNumber;
        team = getTeam;
        transKasim = getTransKasim;
    }

    /// <summary>
    /// Reverses the shutdown in UltimateDeffensiveSkill and keeps a reference back to Kasim for the
    /// return.
    /// </summary>
    public void ChangeToKasimSpirit(Transform getTransKasim)
    {
        transKasim = getTransKasim;
        gameObject.GetComponent<HeroController>().enabled = true;
        gameObject.GetComponent<HeroCharacter>().enabled = true;
        myRigidBody.useGravity = true;
        actionRadio.enabled = true;
        GetComponent<HeroCharacter>().EnableBodyCollider(true);
    }

    public override bool MyBasicDefensiveRemoveEffects()
    {
        return false;
    }

    public override bool HasEmpoweringUltimateDefensiveSkill()
    {
        return false;
    }
    public override bool MyBasicOffensiveTakesHP()
    {
        return false;
    }
    public override bool MyUltimateOffensiveTakesHP()
    {
        return false;
    }

    public override bool CanInterceptBallWithBasicSkill()
    {
        return false; // un espiritu no puede interceptar la pelota
    }

    public override bool CanInterceptBallWithUltimateSkill()
    {
        return false; // un espiritu no puede interceptar la pelota
    }

    public override bool MyBasicDefensiveStopSkills()
    {
        return true;
    }

    public override bool MyUltimateDefensiveStopSkills()
    {
        return false;
    }

    public override bool HasHealBasicDefensive()
    {
        return false;
    }

    public override bool HasHealUltimateDefensive()
    {
        return false;
    }

    // Answers for the AI, read from the skills above and the fields: the basic offensive is a
    // launch along the last direction, the basic defensive (the minion fields) returns the ball,
    // the ghosts of the ultimate offensive chase every enemy by themselves, and the ultimate
    // defensive hands control back to Kasim.
    public override bool IsBasicOffensiveAutoTarget() { return false; }
    public override bool AIMBasicOffensiveToPlayer() { return false; }
    public override bool AIMBasicOffensiveToGoal() { return true; }
    public override bool AIMUltimateOffensiveToPlayer() { return false; }
    public override bool AIMUltimateOffensiveToGoal() { return false; }
    public override bool CanBlockBallWithBasicSkill() { return true; }
    public override bool CanBlockBallWithUltimateSkill() { return false; }
    public override bool CanTeleportToBallWithBasicSkill() { return false; }
    public override bool CanTeleportToBallWithUltimateSkill() { return false; }
    public override bool HasFieldControlBasicOffensiveSkill() { return false; }
    public override bool HasFieldControlBasicDefensiveSkill() { return false; }
    public override bool HasFieldControlUltimateOfensiveSkill() { return true; }
    public override bool HasFieldControlUltimateDefensiveSkill() { return false; }

    /// <summary>
    /// Like Kasim, the spirit's skills have no managers and no settings asset, so every slot
    /// stays empty and Skills.Check refuses each cast.
    /// </summary>
    public override void SkillsControllersInitialization()
    {
        Skills = new HeroSkills.Skills(this, 6);
    }

    protected override void CustomInitializeHero()
    {
    }
}
