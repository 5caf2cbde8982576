/*
 * Supplies the logic of the Zeus Storm ultimate through the skill interfaces it implements.
 * SendLaunch builds an unstoppable, unblockable skill launch from the hero's last direction and
 * position, with speed and damage modifiers from the settings, and adds a slow when the build-2
 * talent is held. When the build-1 talent is held (MustApply), the controllable interfaces
 * describe a set of thunders: how many, the spacing between them, a random point on the enemy side
 * stored in SkillData, and each thunder's duration. Each call to InitializeController spawns one
 * thunder controller at that point.
 */
using UnityEngine;
using PathologicalGames;
using HeroSkills;

namespace HeroSkills
{
public class ZeusStormManager : ICasteable, ILaunch, IFinishSkill, IStopSkill, ICasteableController, IControllable, IControllableRateSpawn, IControllableTime, IControllableUnlimit, ISkill
{
    private ZeusStormSettings settings;

    //Otras referencias
    private HeroCharacter heroCharacter;
    private SpawnPool spawnPool;
    private SoundManager soundManager;

    public ZeusStormManager(ZeusStormSettings settings, GameSettings gameSettings, HeroCharacter heroCharacter, Match match, SpawnPool spawnPool, SoundManager soundManager)
    {
        this.settings = settings;
        this.heroCharacter = heroCharacter;

        this.spawnPool = spawnPool;
        this.soundManager = soundManager;
    }

    public float GetCastTime()
    {
        return settings.castTime;
    }

    public void SendCast(SkillData skillData)
    {
    }

    public void ConfirmCast(SkillData skillData)
    {
    }

    public void SendLaunch(SkillData skillData)
    {
        HeroNormalLaunchData normalLaunchData = new HeroNormalLaunchData();
        normalLaunchData.direction = heroCharacter.GetLastDirection();
        normalLaunchData.isSkill = true;
        normalLaunchData.haveEffect = true;
        normalLaunchData.localDelay = SyncClock.Instance.GetDelayTime();
        normalLaunchData.defaultDirection = normalLaunchData.direction;
        normalLaunchData.position = heroCharacter.myTransform.position;
        // Per the settings tooltips, the coefficients are ratios where 1 means +100%, so an
        // accelerateCoef of 0.5 asks for a 50% faster ball.
        normalLaunchData.EnableSpeedModifier(settings.accelerateCoef);
        normalLaunchData.EnableDamageModifier(settings.empowerCoef);
        // The critical probability modifier is enabled here at 0, whereas the Persistence talent
        // enables it at 1.
        normalLaunchData.EnableCriticProbabilityModificator(0, true);
        normalLaunchData.unstoppable = true;
        normalLaunchData.unblockable = true;

        // A slow is attached only when the hero holds the build-2 offensive ultimate talent;
        // otherwise the launch carries no slow.
        if (heroCharacter.talentManager.build2UltimateOffensive)
        {
            normalLaunchData.EnableSlow(true, settings.slowCoef, settings.slowTime);
        }

        // The finished launch is handed back through SkillData; this method sends nothing itself.
        skillData.normalLaunchData = normalLaunchData;

    }

    public void ConfirmPreLaunch(SkillData skillData)
    {
    }

    public void ConfirmPostLaunch(SkillData skillData)
    {
    }

    public void EndLaunch()
    {
    }

    public void CustomEndSkill()
    {
    }

    public void SendStopSkill(SkillData skillData)
    {
    }

    public void ConfirmStopSkill(SkillData skillData)
    {
    }

    //Talento Nivel 1
    public bool MustApply()
    {
        // Gates the thunder behaviour behind the build-1 offensive ultimate talent.
        return heroCharacter.talentManager.build1UltimateOffensive;
    }

    //Número de rayos para stunear inicial
    public int NumberControllersSpawn(SkillData skillData)
    {
        // This is the count of thunders the caller asks for; the inspector limits it to 0–10.
        return settings.thundersStunNumber;
    }

    //Delay de cada rayo
    public float RateSpawSeconds()
    {
        return settings.timeBetweenThunders;
    }

    public void CustomSend(SkillData skillData)
    {
        // The random position on the enemy team's side is picked once per send. Every thunder
        // spawned for this SkillData reads that same point.
        skillData.sourcePosition = heroCharacter.match.GetRandomPositionByEnemyTeam(heroCharacter.GetTeam());
    }

    public bool IsAInstantSkill()
    {
        return false;
    }

    public float GetDuration()
    {
        // Each thunder's duration is the fall delay setting, not the cast time.
        return settings.thunderDelay;
    }

    public IController InitializeController(SkillData skillData, int index)
    {
        // The thunder uses the prefab's own rotation. The index is not used, so every thunder
        // lands on skillData.sourcePosition.
        ZeusStormThunderController thunder = spawnPool.Spawn(settings.thunderPrefab, skillData.sourcePosition, settings.thunderPrefab.transform.rotation).GetComponent<ZeusStormThunderController>();
        thunder.Initialize(skillData, settings, heroCharacter, spawnPool, soundManager);
        return thunder;
    }
}
}
