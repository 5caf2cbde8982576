using HeroSkills;
using PryckonSkills;
using UnityEngine;


namespace HeroSkills
{
    public class DrunkBarrelsManager : IControllable, IControllableSimpleSpawn, IControllableEvent, IControllableUnlimit, IControllableTimeBlocked, ISkill
    {
        DrunkBarrelsSettings settings;
        HeroCharacter heroCharacter;
        Pryckon heroVisual;
        PathologicalGames.SpawnPool spawnPool;
        SoundManager soundManager;
        public DrunkBarrelsManager(DrunkBarrelsSettings settings, HeroCharacter heroCharacter, Pryckon heroVisual,PathologicalGames.SpawnPool spawnPool, SoundManager soundManager)
        {
            this.settings = settings;
            this.heroCharacter=heroCharacter;
            this.heroVisual = heroVisual;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }
        /// <summary>
        /// Función que retorna cuantos controllers son necesarios lanzar. Será el número de barriles que tiene la propiedad de settings. Segun el talento 2 build 2, el número debe aumentar en 1.
        /// </summary>
        /// <param name="skillData"></param>
        /// <returns></returns>
        public int NumberControllersSpawn(SkillData skillData)
        {
            // barrelNumber (1 to 5), plus extraBarrels (1 to 5) with the build 2 talent, gives 1
            // to 10 barrels. CustomSend sizes its arrays from this same call, so the two counts
            // agree.
            int numberControllers = settings.barrelNumber;
            if (heroCharacter.talentManager.build2BasicOffensive)
                numberControllers+=settings.extraBarrels;
            return numberControllers;
        }
        /// <summary>
        /// El comportamiento de DrunkBarrels es lanzar el número de barriles que indique la propiedad desde settings en un cono de ángulo de {x} grados.
        /// Los proyectiles se lanzan intentando salir en formas de abanico, para poder conseguir esta forma, previamente se detectan las direcciones de lanzamiento
        /// de los proyectiles y en función de su número y su angulo, se calcula cuanto debería rotar inicalmente y cuanto debe aumentar cada proyectil hasta
        /// finalizar. Para saber si los barriles tienen que comportarse de manera distinta (talento 2) deben devolver el mismo número tanto el InitializeControllers
        /// como en IControllableSimpleSpawn
        /// </summary>
        /// <param name="skillData"></param>
        public void CustomSend(SkillData skillData)
        {
            int n = NumberControllersSpawn(skillData);

            //Inicialize the variables.
            Vector3[] groupDirections = new Vector3[n];
            Vector3[] groupPositions = new Vector3[n];

            // The fan is spread evenly around the default direction. For example, coneAngle 60
            // with 4 barrels gives a step of 20 and angles -30, -10, 10, 30. A single barrel keeps
            // angle 0, and no division by n - 1 happens.
            float initialAngle = 0;
            float arrowAngleDifference = 0;

            //Two or more arrows
            if (n >= 2)
            {
                arrowAngleDifference = settings.coneAngle / (n - 1);
                initialAngle -= arrowAngleDifference * (n - 1) / 2.0f;
            }

            for (int i = 0; i < n; i++)
            {
                //Position
                groupPositions[i] = heroCharacter.myTransform.position
                 + Vector3.right * ((heroCharacter.GetTeam() == 1) ? 1 : -1);

                // Height is fixed at 0.5 whatever the hero's height.
                groupPositions[i].y = 0.5f;

                //Direction
                Vector2 auxDirection = WoRTools.RotateVector2D(heroCharacter.heroCondition.GetDefaultDirection(), initialAngle);
                // The 2D result's y becomes z, keeping the direction flat on the ground.
                groupDirections[i] = new Vector3(auxDirection.x, 0, auxDirection.y);
                initialAngle += arrowAngleDifference;
            }
            skillData.groupPositions = groupPositions;
            skillData.groupTargetsDirections = groupDirections;
        }

        public bool IsAInstantSkill()
        {
            return false;
        }
        /// <summary>
        /// Función que inicializa el barril de DrunkBarrels.
        /// </summary>
        /// <param name="skillData"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public IController InitializeController(SkillData skillData, int index)
        {
            // The barrel is spawned at its group position. Initialize then hides it, and
            // StartEffect later parents it to the hero's barrel reference.
            PryckonSkills.DrunkBarrelsController barrel = spawnPool.Spawn(settings.barrelPrefab, skillData.groupPositions[index], Quaternion.identity)
                .GetComponent<PryckonSkills.DrunkBarrelsController>();

            barrel.Initialize(index,skillData, heroCharacter, settings, heroVisual, soundManager, spawnPool);
            return barrel;
        }
        /// <summary>
        /// Devuelve el tiempo durante el que el hero no puede realizar acciones tras lanzar DrunkBarrels.
        /// </summary>
        /// <returns></returns>
        public float GetTimeBlockedDuration()
        {
            // This equals the delay the barrels wait before release.
            return settings.animationDuration;
        }
    }

    /// <summary>
    /// Clase que contiene la parte visual del lanzamiento de DrunkBarrels
    /// </summary>
    public class DrunkBarrelsVisual : IControllableVisual, ISkillVisual
    {
        DrunkBarrelsSettings settings;
        Pryckon heroVisual;
        SoundManager soundManager;
        GameObject barrel;
        public DrunkBarrelsVisual(Pryckon heroVisual, DrunkBarrelsSettings settings, SoundManager soundManager)
        {
            this.heroVisual = heroVisual;
            this.settings = settings;
            this.soundManager = soundManager;
            // The item is fetched once here, and both effect methods toggle this same object.
            barrel = heroVisual.heroSkinning.GetCurrentObject(HeroSkinning.SkinType.Item);
        }
        /// <summary>
        /// Lanza la animación de DrunkBarrels
        /// </summary>
        /// <param name="skillData"></param>
        public void BeginHeroEffectController(SkillData skillData)
        {
            heroVisual.anim.SetFloat("BarrelDirection", 0);
            heroVisual.anim.Play("Barrel");
            heroVisual.anim.SetBool("BarrelLaunching", true);
            // The held item is hidden during the throw while the projectile barrels show at the
            // barrel reference. EndHeroEffectController shows it again.
            barrel.SetActive(false);
        }

        public void EndHeroEffectController(SkillData skillData)
        {
            heroVisual.anim.SetBool("BarrelLaunching", false);
            barrel.SetActive(true);
        }

    }
}
