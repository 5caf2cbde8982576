/*
 * Prepares a local and a remote Korban hero for a synchronized block test. Start has TestCreator
 * build both heroes and set the Match, then creates two separate ball controllers. It fills two
 * launch-data objects identically from the GameObject's name and initializes the remote hero with
 * the local hero's strength. Finally it marks the remote launch data as not local and pauses
 * possession.
 */
using System.Collections.Generic;
using UnityEngine;

//+testname TestBlockSincronized_Normal  
//+testname TestBlockSincronized_Effect  
//+testname TestBlockSincronized_Parabolic

[IntegrationTest.SucceedWithAssertions]
public class TestBlockSincronized : MonoBehaviour
{
    Match match;

    GameSettings gameSettings;

    HeroLaunchData launchDataLocal;
    HeroLaunchData launchDataRemote;

    HeroCharacter heroLocal;
    HeroCharacter heroRemote;

    BallController ballControllerLocal;
    BallController ballControllerRemote;

    /// <summary>
    /// Picks the launch-data class from the test name by checking "Normal", "Effect" and
    /// "Parabolic" in that order. For example, "TestBlockSincronized_Effect" yields
    /// HeroEffectLaunchData, and a name matching none of them falls back to the normal class. Every
    /// class then gets the same fixed values below.
    /// </summary>
    public void LoadLaunchData(string testName, out HeroLaunchData launchData , GameSettings gameSettings)
    {

        if (testName.Contains("Normal"))
        {
            launchData = new HeroNormalLaunchData();
        }
        else if (testName.Contains("Effect"))
        {
            launchData = new HeroEffectLaunchData();
        }
        else if (testName.Contains("Parabolic"))
        {
            launchData = new HeroParabolicLaunchData();
        }
        else
        {
            launchData = new HeroNormalLaunchData();
        }

        launchData.baseAnimationTime = 0.3f;
        launchData.direction = new Vector2(1, 0);
        launchData.speedBonificationCombo = 0;
        launchData.listSpeedModificatorSkill = new List<SkillsNatureStackState>();
        launchData.damageBonificationCombo = 0;
        launchData.listDamageModificatorSkill = new List<SkillsNatureStackState>();
        launchData.currentStreak = 0;
        launchData.isImproved = false;
        launchData.bonusType = 0;
        launchData.player = 0;
        launchData.team = 0;
        launchData.isCritic = false;
        launchData.basicCriticProbability = 0;
        launchData.isJumping = false;
        launchData.isLaunchHero = true;
        launchData.isPass = false;
        launchData.isSend = true;
        launchData.isSkill = false;
        launchData.haveEffect = false;
        launchData.withAnimation = true;
        launchData.animationDuration = 0;
        launchData.playSound = false;
        launchData.normalDistance = 1.29f;
        launchData.criticDistance = 1.1f;
        launchData.correctLaunchHeight = 2f;
        launchData.speed = 12f;
        launchData.damage = 5.8f;
        launchData.criticalFactor = 0f;
        launchData.isSend = true;
        launchData.yVelocity = 0f;
        launchData.defaultDirection = new Vector2(1, 0);
        launchData.increaseStreak = true;
        launchData.confirmationCompensation = 0;
    }

    void Start()
    {
        
        // match is passed by ref so that TestCreator can assign the Match that both heroes and the
        // later calls use.
        TestCreator.CreateOnlineProjectileTestHeroes<HeroCharacter>(HeroNames.Names.Korban, out heroLocal, out heroRemote, ref match);

        gameSettings = (GameSettings)Resources.Load("GameSettings", typeof(GameSettings));

        ballControllerLocal = TestCreator.CreateBallController();
        ballControllerRemote = TestCreator.CreateBallController();

        LoadLaunchData(base.name, out launchDataLocal, gameSettings);
        LoadLaunchData(base.name, out launchDataRemote, gameSettings);
        
        // Passing the local hero's strength gives the remote copy the same strength value as the
        // local hero.
        var data = new InitializeRemoteData {Strength = heroLocal.strength};
        heroRemote.Initialize(heroRemote.GetPlayerNumber(), heroRemote.GetTeam(), heroRemote.heroNetwork, gameSettings, match, remoteData:data);
        // Only the remote launch data is flagged as non-local here, and the local copy is left as
        // its constructor made it.
        launchDataRemote.isLocal = false;

        match.PausePossesion();
    }
}
