/*
 * Rotates the goal effect toward one side and tints its particle systems: goal 1 turns to 270
 * degrees with the red palette, and any other goal turns to 90 degrees with the blue palette.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class BallGoalEffectController : MonoBehaviour
{
    [SerializeField] private ParticleSystem[] particleSystemColor;
    [SerializeField] private Color[] red;
    [SerializeField] private Color[] blue;

    public void SetColor(GoalData goalData)
    {
        transform.eulerAngles = goalData.goalNumber == 1 ? new Vector3(0, 270, 0) : new Vector3(0, 90, 0);
        
        // The red and blue arrays are read by the same index as the particle systems, so each
        // needs at least as many entries.
        for (var i = 0; i < particleSystemColor.Length; i++)
        {
            var main = particleSystemColor[i].main;
            if (goalData.goalNumber == 1)
                main.startColor = red[i];
            else
                main.startColor = blue[i];
        }
    }
}
