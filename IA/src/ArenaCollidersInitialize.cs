using UnityEngine;

/// <summary>
/// Root component of an arena's collider set (one prefab for 1vs1 and one for 2vs2, named in the
/// match settings). The match is initialized with the instance placed in the scene.
/// </summary>
public class ArenaCollidersInitialize : MonoBehaviour
{
}
