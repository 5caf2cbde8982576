/*
 * Drives a pooled ghost that chases one enemy hero at a fixed height. Initialize must run first,
 * since Update and the trigger read what it sets. An enemy touch while the tracked enemy is high
 * counts a hit, and any other enemy touch fears that hero. Both freeze the ghost for timeStunned,
 * and the second counted hit despawns it.
 */
using PathologicalGames;
using UnityEngine;

public class GhostController : SkillsNature {

    private HeroCharacter heroCharacterEnemy;
    private Transform enemyTransform;
    private SpawnPool pool;

    private float ghostSpeed;
    private float ghostHeight;
    private float timeStunned;
    private int contador;
    private bool isStuned;


    public void Initialize(HeroCharacter getHeroCharacterEnemy, SpawnPool getPool, float getGhostSpeed, float getGhostHeight, float getTimeStunned, int getTeam)
    {
        heroCharacterEnemy = getHeroCharacterEnemy;
        pool = getPool;
        enemyTransform = heroCharacterEnemy.GetComponent<Transform>();
        ghostSpeed = getGhostSpeed;
        ghostHeight = getGhostHeight;
        timeStunned = getTimeStunned;
        this.skillNatureParameters.team = getTeam;
        contador = 0;
        isStuned = false;
    }

    private void Update()
    {
        //movemos al fantasma hasta su enemigo
        if(isStuned == false)
        {
            myTransform.LookAt(enemyTransform);
            Vector3 aux = myTransform.position;
            aux += transform.forward * ghostSpeed * Time.deltaTime;
            // Height is overwritten after moving, so the ghost stays level even though LookAt
            // tilts it toward the enemy.
            aux.y = ghostHeight;
            transform.position = aux;
        }

    }



    public override void DestroyObject(GameObject impactedObject = null, Vector3 position = default(Vector3))
    {
        DestroyEffect();
    }

    private void DestroyEffect()
    {
        pool.Despawn(transform);
    }

    /// Controlamos los stuneos del bicho
    public override void OnTriggerEnter(Collider other)
    {
        HeroCharacter heroCharacter = null;
        if (other.transform.parent != null)
        {
            heroCharacter = other.transform.parent.GetComponent<HeroCharacter>();
        }
        if (heroCharacter != null)
        {
            if (skillNatureParameters.team != heroCharacter.GetTeam())
            {
                Vector3 aux = enemyTransform.position;
                // The threshold is ghostHeight plus half the ghost's x scale, less 0.3. With
                // height 1 and scale 1, the tracked enemy must be at y 1.2 or higher.
                if (aux.y >= ghostHeight + (myTransform.localScale.x / 2 - 0.3))
                {
                    CountertoDestroy(true);
                }
                else
                {
                    if (isStuned == false)
                    {
                        heroCharacter.GetComponent<HeroCondition>().StateManager.EnableFear(true, true, base.transform.position, 0, true, null);
                        CountertoDestroy(false);
                    }
                }
            }
        }
        CheckNatureInteractions(other);
    }

    /// <summary>
    /// The first counted hit sets contador to 1 and freezes the ghost; the second sets it to 2 and
    /// despawns it. Uncounted calls only freeze, and nothing re-freezes while already stunned.
    /// </summary>
    private void CountertoDestroy(bool oneHit = true)
    {
        if (oneHit == true)
        {
            contador++;
        }
        //contamos si hay destruir o solo parar 
        if (contador < 2)
        {
            if (isStuned == false)
            {
                ChangeStunState();
                Invoke("ChangeStunState", timeStunned);
            }
        }
        else if (contador == 2)
        {
            DestroyEffect();
        }
    }

    private void ChangeStunState()
    {
        // This is a plain toggle, so each stun relies on exactly one pending Invoke to switch it
        // back off.
        isStuned = isStuned == true ? false: true;
    }

}
