// Stand-in for DynamicBone: bone physics for hair and cloth. It moves nothing here; the game only
// turns it on and off.
using UnityEngine;

public class DynamicBone : MonoBehaviour { }
