/*
 * Marks four reference meshes when the ball enters this trigger: any collider with a
 * BallController switches all four to the bad material. Reset, called by the test panel before
 * each launch, switches them back to the ok material.
 */
using UnityEngine;

namespace TestAnimationScene
{
    public class LaunchCollisionReferenceController : MonoBehaviour
    {
        public MeshRenderer mesh1;
        public MeshRenderer mesh2;
        public MeshRenderer mesh3;
        public MeshRenderer mesh4;
        public Material referenceBadMaterial;
        public Material referenceOkMaterial;

        private void OnTriggerEnter(Collider other)
        {
            BallController ballController = other.GetComponent<BallController>();
            // Other colliders leave the materials unchanged.
            if (ballController != null)
            {
                mesh1.material = referenceBadMaterial;
                mesh2.material = referenceBadMaterial;
                mesh3.material = referenceBadMaterial;
                mesh4.material = referenceBadMaterial;
            }
        }

        public void Reset()
        {
            mesh1.material = referenceOkMaterial;
            mesh2.material = referenceOkMaterial;
            mesh3.material = referenceOkMaterial;
            mesh4.material = referenceOkMaterial;

        }
    }
}
