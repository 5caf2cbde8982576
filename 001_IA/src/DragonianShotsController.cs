using UnityEngine;

public class DragonianShotsController
{
    private Animator anim;
    private DragonianShotsSettings settings;
    private int currentLaunch;
    private Transform mouthReference;

    public void Initialize(Transform mouthReference, DragonianShotsSettings settings, HeroCharacter owner, TalentManager talentManager, bool isLocal, int team, 
        Match match, PathologicalGames.SpawnPool spawnPool, HeroNetwork heroNetwork, Animator anim, SkillData data = null, GameSettings gameSettings = null, GUIControlller guiController = null,
        SoundManager soundManager = null)
    {
        this.mouthReference = mouthReference;
        this.anim = anim;
        this.settings = settings;
        // currentLaunch restarts at 0 on every Initialize, so a reused controller counts shots
        // from the first.
        currentLaunch = 0;
    }
}
