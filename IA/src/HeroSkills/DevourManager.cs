/*
 * Prepares and spawns Devour bats. SendCast fills skillData with two origins beside the hero and
 * two targets at the team's corners, and sets customActivated to mark a departing cast.
 * NumberControllersSpawn returns 2 for such data and 1 otherwise, and InitializeController spawns
 * a DevourController from the pool for each index. The SkillController given through
 * AssignDevourSkillController is forwarded to every bat, which uses it to request its return bat.
 */
namespace HeroSkills
{
    public class DevourManager : ICasteable, IStopSkill, IControllable, IControllableSimpleSpawn, IControllableEvent, IControllableUnlimit, ISkill
    {
        private DevourSettings settings;

        private HeroCharacter heroCharacter;
        private Match match;

        private PathologicalGames.SpawnPool spawnPool;
        private SoundManager soundManager;

        /// <summary>
        /// Null until AssignDevourSkillController is called. DarceyController calls it right after
        /// building the basic defensive SkillController.
        /// </summary>
        private SkillController devourSkillController;

        public DevourManager(DevourSettings settings, GameSettings gameSettings, HeroCharacter heroCharacter, PathologicalGames.SpawnPool spawnPool, SoundManager soundManager)
        {
            this.settings = settings;

            this.heroCharacter = heroCharacter;
            this.match = heroCharacter.match;

            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }

        public void AssignDevourSkillController(SkillController devourSkillController)
        {
            this.devourSkillController = devourSkillController;
        }
    
        /// <summary>
        /// Prepara los datos de salida antes de enviarlos por la red
        /// </summary>
        /// <param name="skillData">Datos de la habilidad</param>
        public void SendCast(SkillData skillData)
        {
            UnityEngine.Vector3[] groupPositions = new UnityEngine.Vector3[2];
            UnityEngine.Vector3[] groupTargetsPositions = new UnityEngine.Vector3[groupPositions.Length];

            for (int i = 0; i < groupPositions.Length; i++)
            {
                groupPositions[i] = this.heroCharacter.myTransform.position;
                // Origins and targets share a height of 1.5, so both bats fly level.
                groupPositions[i].y = 1.5f;
                // Index 0 is offset toward +z and index 1 toward -z by originSeparationOffset.
                groupPositions[i].z += i == 0 ? this.settings.originSeparationOffset : -this.settings.originSeparationOffset;

                // Index 0 flies to the team's down corner and index 1 to its up corner.
                groupTargetsPositions[i] = i == 0 ? this.match.DownCorner(this.heroCharacter.GetTeam()) : this.match.UpCorner(this.heroCharacter.GetTeam());
                groupTargetsPositions[i].y = 1.5f;
            }

            skillData.groupPositions = groupPositions;
            skillData.groupTargetsPositions = groupTargetsPositions;

            // DevourController reads this flag as "departing bat", and NumberControllersSpawn
            // reads it as "spawn two".
            skillData.customActivated = true;
        }

        /// <summary>
        /// Espacio para confirmar los datos recibidos en recepción de datos
        /// </summary>
        /// <param name="skillData">Datos de la habilidad</param>
        public void ConfirmCast(SkillData skillData)
        {

        }

        /// <summary>
        /// Espacio para analizar datos y cambiarlos antes de enviarlos
        /// </summary>
        /// <param name="skillData">Datos de la habilidad</param>
        public void CustomSend(SkillData skillData)
        {
        
        }

        public float GetCastTime()
        {
            return this.settings.castTime;
        }

        public IController InitializeController(SkillData skillData, int index)
        {
            UnityEngine.GameObject controllerObject = this.spawnPool.Spawn(this.settings.devourPrefab).gameObject;
            DevourController controller = controllerObject.GetComponent<DevourController>();

            // Detaches the bat from the pool's parent and puts it at its own origin before
            // Initialize aims it.
            controller.transform.SetParent(null);
            controller.transform.position = skillData.groupPositions[index];

            controller.Initialize(index, skillData, this.heroCharacter, this.devourSkillController, this.settings, this.soundManager, this.spawnPool);
            return controller;
        }

        public bool IsAInstantSkill()
        {
            return false;
        }

        public int NumberControllersSpawn(SkillData skillData)
        {
            if (skillData.customActivated)
            {
                return 2;
            }

            // A return bat request built by DevourController has customActivated false and exactly
            // one group entry.
            return 1;
        }

        public void SendStopSkill(SkillData skillData)
        {
        }

        public void ConfirmStopSkill(SkillData skillData)
        {
        }
    }
}
