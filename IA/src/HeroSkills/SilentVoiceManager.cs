using MendelaeSkills;
using PathologicalGames;
using UnityEngine;

namespace HeroSkills
{
    /// <summary>
    /// Builds shot directions and spawns one or three SilentVoiceController instances.
    /// </summary>
    public class SilentVoiceManager : IControllable, IControllableSimpleSpawn, IControllableEvent, IControllableUnlimit, ISkill
    {
        private SilentVoiceSettings settings;
        private HeroCharacter heroCharacter;
        private SpawnPool spawnPool;
        private SoundManager soundManager;

        public SilentVoiceManager(SilentVoiceSettings settings, HeroCharacter heroCharacter, Match match, SpawnPool spawnPool, SoundManager soundManager)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }

        //CustomSend para cada prefab
        public void CustomSend(SkillData skillData)
        {
            // The array length follows NumberControllersSpawn: 3 with build 1, otherwise 1.
            Vector3[] aux = new Vector3[NumberControllersSpawn(skillData)];
            Vector2 dir = heroCharacter.GetSecondaryLastDirection();   //Dirección secundaria

            if (heroCharacter.talentManager.build1BasicDefensive)   //Cono bonificado --> disparo x 3
            {
                // The cone starts at -angle and steps by +angle. It keeps dir.x and replaces
                // dir.y, so 3 shots get Z values -a, 0 and a.
                float xyAux = -settings.silenceShotAngle;
                for (int i = 0; i < aux.Length; i++)
                {
                    aux[i] = new Vector3(dir.x, 0, xyAux);      //Se aplica el cono: X no tiene cambio y los demás cambian en XZ
                    xyAux += settings.silenceShotAngle;
                }
            }
            else
            {
                // The 2D secondary direction maps to XZ, with y going to Z.
                aux[0] = new Vector3(dir.x, 0, dir.y);      //Si no es bonificado el disparo es en la dirección secundaria
            }
            
            skillData.groupTargetsDirections = aux;
            // settings.position is a world-space offset from the hero, with no rotation applied.
            skillData.sourcePosition = heroCharacter.myTransform.position + settings.position;      //Posición de salida respecto a Mendelae 
        }

        public bool IsAInstantSkill()
        {
            return false;
        }

        public IController InitializeController(SkillData skillData, int index)
        {
            // This must be set before Initialize, which copies customActivated into the
            // controller's bonus flag.
            skillData.customActivated = heroCharacter.IsSkillActive(SkillData.SkillType.UltimateOffensive); //Para la bonificación de la habilidad
            SilentVoiceController controller = spawnPool.Spawn(settings.silentVoicePrefab, skillData.sourcePosition, Quaternion.identity).GetComponent<SilentVoiceController>();     //Se obtiene el componente controlador
            controller.Initialize(index, skillData, heroCharacter, settings, soundManager, spawnPool);               //Se inicializa el Controller
            // Detached from the pool parent, so pool movement does not drag it. VisualDestroy
            // reparents it.
            controller.myTransform.SetParent(null);
            controller.myTransform.position = skillData.sourcePosition;
            
            return controller;
        }
        public int NumberControllersSpawn(SkillData skillData)
        {
            // This must agree with the cone loop in CustomSend, which fills one direction per
            // spawned controller.
            if(heroCharacter.talentManager.build1BasicDefensive)
            {
                return 3;
            }
            return 1;
        }
    }
}
