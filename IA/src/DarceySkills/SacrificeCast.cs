/*
 * Places the Sacrifice cast effect on a goal. Initialize parents the pooled object to the goal,
 * resets its local position and turns it 90 degrees about y. It then plays the sacrifice sound at
 * that point, shows the spade and mesh, and schedules the object's return to the pool after 4
 * seconds.
 */
namespace DarceySkills
{
    public class SacrificeCast : UnityEngine.MonoBehaviour
    {
        private const float YRotOffset = 90;

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject spade;
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject objectMesh;

        private UnityEngine.Transform myTransform;

        public void Initialize(Goal goal, SoundManager soundManager, PathologicalGames.SpawnPool spawnPool)
        {
            // Turning these off and back on after repositioning re-runs their OnDisable and
            // OnEnable, so a reused pooled instance restarts on the goal.
            this.spade.SetActive(false);
            this.objectMesh.SetActive(false);

            this.myTransform = this.transform;
            this.myTransform.SetParent(goal.myTransform);
            this.myTransform.localPosition = UnityEngine.Vector3.zero;
            this.myTransform.localRotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, YRotOffset, 0));

            soundManager.PlayOneShotSound(SoundManager.SoundType.DarceySacrifice, this.myTransform.position, string.Empty, string.Empty);

            this.spade.SetActive(true);
            this.objectMesh.SetActive(true);

            spawnPool.Despawn(this.myTransform, 4);
        }
    }
}
