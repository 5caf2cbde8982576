using System.Collections;
using UnityEngine;

/// <summary>
/// Sakara's dragonian shots, spawned when the cast is confirmed on every client. Once the cast
/// time has passed it fires its shots latency seconds apart from her mouth where she aims: each a
/// decoy scorer ball with the dragonian trail, launched at the normal launch's base speed and
/// damage raised by that shot's increments (talent 1 adds shots and life steal). After the last
/// shot it ends the skill, which releases Sakara, and goes back to the pool.
/// </summary>
public class DragonianShotsController : MonoBehaviour
{
    private Animator anim;
    private DragonianShotsSettings settings;
    private int currentLaunch;
    private Transform mouthReference;
    private HeroCharacter owner;
    private Match match;
    private PathologicalGames.SpawnPool spawnPool;
    private GameSettings gameSettings;

    public void Initialize(Transform mouthReference, DragonianShotsSettings settings, HeroCharacter owner, TalentManager talentManager, bool isLocal, int team, 
        Match match, PathologicalGames.SpawnPool spawnPool, HeroNetwork heroNetwork, Animator anim, SkillData data = null, GameSettings gameSettings = null, GUIControlller guiController = null,
        SoundManager soundManager = null)
    {
        this.mouthReference = mouthReference;
        this.anim = anim;
        this.settings = settings;
        this.owner = owner;
        this.match = match;
        this.spawnPool = spawnPool;
        this.gameSettings = gameSettings;
        // currentLaunch restarts at 0 on every Initialize, so a reused controller counts shots
        // from the first.
        currentLaunch = 0;
        StartCoroutine(Shots(data, talentManager.build1UltimateOffensive));
    }

    private IEnumerator Shots(SkillData data, bool talent)
    {
        yield return SyncClock.Instance.WaitForRealSeconds(settings.castTime - data.delayCompensation);

        int launchs = settings.launchsNumber + (talent ? settings.launchsTalentAdd : 0);
        // The skill may end first (end of round), which stops the shots.
        for (; currentLaunch < launchs && owner.skilling == SkillData.SkillType.UltimateOffensive; currentLaunch++)
        {
            match.manageBall.AddCurrentIDBall();
            data.idBall = match.manageBall.GetCurrentIDBall();
            data.index = currentLaunch + 1;
            BallController shot = match.manageBall.CreateFakeBall(data, true, mouthReference);
            shot.ballVisual.EnableCustomEffect(spawnPool.Spawn(settings.ballTrail).GetComponent<DragonianShootBallEffect>(), spawnPool);

            HeroNormalLaunchData launchData = new HeroNormalLaunchData();
            launchData.direction = owner.GetLastDirection();
            launchData.position = mouthReference.position;
            launchData.player = data.playerOwner;
            launchData.team = data.teamOwner;
            launchData.isSkill = true;
            launchData.speed = gameSettings.HeroSettings.NormalLaunchSpeedBase(gameSettings.GameNetworkSettings.singleMode);
            launchData.damage = gameSettings.HeroSettings.normalDamageBase;
            launchData.EnableDamageModifier(settings.damageIncrementPerShot[currentLaunch]);
            launchData.EnableSpeedModifier(settings.speedIncrementPerShot[currentLaunch]);
            if (talent)
            {
                launchData.EnableLifesteal(settings.lifeSteal);
            }
            shot.SetLastLaunchPlayerAndTeam(data.playerOwner, data.teamOwner);
            shot.ballCondition.Launch(launchData);

            yield return SyncClock.Instance.WaitForRealSeconds(settings.latency);
        }

        owner.Skills.GetController(SkillData.SkillType.UltimateOffensive).EndSkill();
        spawnPool.Despawn(transform);
    }
}
