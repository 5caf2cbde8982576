// Stand-in for UnityEngine.PostProcessing (the post-processing stack): a behaviour holding its profile,
// the profile holding its effect switches. No image is processed.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }

    public class PostProcessingProfile : ScriptableObject
    {
        public AmbientOcclusionModel ambientOcclusion = new AmbientOcclusionModel();
    }

    public class AmbientOcclusionModel
    {
        public bool enabled { get; set; }
    }
}
