using UnityEngine;
using Random = UnityEngine.Random;

public class Kasim : HeroCharacter
{
    [Tooltip("En true permite lanzar las habilidades aún cuando ya han sido activadas")]
    [SerializeField] private bool testingKasim;


    //Definimos los parámetros de las habilidades
    [Tooltip("True = Kasim solo utiliza su habilidad defensiva básica si el último en lanzar fue él. False = si el último en lanzar fue uno de su equipo")]
    [Header("Direction Change Parameters")]
    public bool changeBasicSkillEffect;


    [Tooltip("Tiempo mínimo entre mini espíritu y mini espíritu")]
    [Header("Mini Spirits Parameters")]
    public float minRangeMiniSpirits;
    [Tooltip("Tiempo máximo entre mini espíritu y mini espíritu")]
    public float maxRangeMiniSpirits;
    [Tooltip("Altura a la que reaparecen los mini espíritus")]
    public float miniSpiritHeight;
    [Tooltip("Tiempo de duración de la bonificación si se colisiona con el mini espíritu")]
    public float  bonificationDuration;
    [Range(1,5)]
    [Tooltip("Número máximo de miniSpirtis")]
    public int numberMiniSpirits = 5;
    [Tooltip("Tiempo de activación del collider de cada mini espíritu una vez reaparecen")]
    public float timeActivateCollider;
    [Tooltip("Referencia externa del prefab de el miniespíritu.")]
    [SerializeField] private Transform miniSpiritPrefab;

    public delegate void DestroyType();
    public event DestroyType DestroyAllMiniSpirits;

    [Tooltip("Tiempo en que todos están silenciados")]
    [Header("Silence Everyone Parameters")]
    public float silenceTime;

    //Referencia externa del prefab de el espíritu de Kasim.
    [Tooltip("Referencia externa del prefab de el miniespíritu.")]
    [SerializeField] [Header("Kasim Spirit Parameters")] private GameObject kasimSpiritPrefab;
    private Transform getGo;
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

    public override bool HasHealUltimateDefensive()
    {
        return false;
    }

    // Answers for the AI, read from the skills below: the basic offensive scatters mini spirits
    // and the basic defensive only turns a ball his own side threw, so neither aims, blocks nor
    // intercepts; the ultimate offensive silences everyone on the field; the ultimate defensive
    // turns Kasim into his spirit.
    public override bool IsBasicOffensiveAutoTarget() { return false; }
    public override bool AIMBasicOffensiveToPlayer() { return false; }
    public override bool AIMBasicOffensiveToGoal() { return false; }
    public override bool AIMUltimateOffensiveToPlayer() { return false; }
    public override bool AIMUltimateOffensiveToGoal() { return false; }
    public override bool CanBlockBallWithBasicSkill() { return false; }
    public override bool CanBlockBallWithUltimateSkill() { return false; }
    public override bool CanInterceptBallWithBasicSkill() { return false; }
    public override bool CanInterceptBallWithUltimateSkill() { return false; }
    public override bool CanTeleportToBallWithBasicSkill() { return false; }
    public override bool CanTeleportToBallWithUltimateSkill() { return false; }
    public override bool HasFieldControlBasicOffensiveSkill() { return false; }
    public override bool HasFieldControlBasicDefensiveSkill() { return false; }
    public override bool HasFieldControlUltimateOfensiveSkill() { return true; }
    public override bool HasFieldControlUltimateDefensiveSkill() { return false; }
    public override bool HasHealBasicDefensive() { return false; }
    public override bool MyBasicDefensiveStopSkills() { return false; }
    public override bool MyUltimateDefensiveStopSkills() { return false; }

    /// <summary>
    /// Kasim's skills have no managers and he has no settings asset, so every slot stays empty
    /// and Skills.Check refuses each cast; the empty set is there for the per-frame skill ticks.
    /// </summary>
    public override void SkillsControllersInitialization()
    {
        Skills = new HeroSkills.Skills(this, 6);
    }

    private void BasicDefensiveSkill()
    {
        // Skill state is set before the direction change and cleared after it, bracketing the
        // change.
        Skilling(SkillData.SkillType.BasicDefensive);
        var myBasicDefensiveDirection = secondarylastDirection;
        ballController.ChangeDirection(myBasicDefensiveDirection);
        SkillingOff();
    }

    protected override void CustomInitializeHero()
    {
    }

    private void BasicOffensiveSkill()
    {
        // Mini spirits are cleared now and again after 10 seconds; with no subscribers the event
        // does nothing.
        CreateSpirit();
        // Invoked by name, so renaming EndMiniSpirits breaks this call without a compile error.
        Invoke("EndMiniSpirits", 10f);
    }

    private void CreateSpirit()
    {
            EndMiniSpirits();
    }

    private void EndMiniSpirits()
    {
        //Llama al evento que destruye todos los mini espíritus 
        DestroyAllMiniSpirits?.Invoke();
    }

    private void FinishBasicOffensiveSkill()
    {
    }

    private void UltimateOffensiveSkill()
    {
        // Manda a todos los Personajes de los dos equipos a la silence
        for (int i = 0; i < Match.Instance.team1.Length; i++)
        {
            Match.Instance.team1[i].GetComponent<HeroCondition>().StateManager.EnableSilence(true, true, silenceTime, true);
            Match.Instance.team2[i].GetComponent<HeroCondition>().StateManager.EnableSilence(true, true, silenceTime, true);
        }
        Invoke("FinishUltimateOffensiveSkill", silenceTime);
    }

    /// Kasim se convierte en espířitu
    private void UltimateDeffensiveSkill()
    {
        // Kasim's control, physics, action radius and body collider are switched off while the
        // spirit plays; ChangeToKasim restores exactly these five.
        gameObject.GetComponent<HeroController>().enabled = false;
        gameObject.GetComponent<HeroCharacter>().enabled = false;
        myRigidBody.useGravity = false;
        actionRadio.enabled = false;
        GetComponent<HeroCharacter>().EnableBodyCollider(false);

        //Kasim reaparece en un espíritu
        if(getGo == null)
        {
            ChangeToKasim();
            return;
        }else
        {
            getGo.GetComponent<KasimSpirit>().ChangeToKasimSpirit(myTransform);
        }
    }

    /// Kasim recupera sus parámetros iniciales
    public void ChangeToKasim()
    {
        gameObject.GetComponent<HeroController>().enabled = true;
        gameObject.GetComponent<HeroCharacter>().enabled = true;
        myRigidBody.useGravity = true;
        actionRadio.enabled = true;
        GetComponent<HeroCharacter>().EnableBodyCollider(true);
    }

    /// <summary>
    /// Base possession end runs first, then the spirit is told to end too.
    /// </summary>
    public override void EndPossesion()
    {
        base.EndPossesion();
        //Si Kasim es posesionado la habilidad debe finalizar antes de tiempo.
        if(getGo != null)
            getGo.GetComponent<KasimSpirit>().EndPossesion();
    }
}
