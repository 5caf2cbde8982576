using UnityEngine;

/// <summary>
/// The level-up effect beside an experience bar of the reward screen: the level-up label is shown
/// and the effect's particles play.
/// </summary>
public class LevelUpEffectController : MonoBehaviour
{
    [SerializeField] private GameObject levelUpLabel;
    [SerializeField] private ParticleSystem[] levelUpParticles;

    public void DoLevelUp()
    {
        levelUpLabel.SetActive(true);

        for (int i = 0; i < levelUpParticles.Length; i++)
        {
            levelUpParticles[i].Play();
        }
    }
}
