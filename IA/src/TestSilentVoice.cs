/*
 * Integration test that spawns a local and a remote Mendelae hero through TestCreator,
 * re-initializes the remote one with the local hero's strength, pauses possession and starts the
 * coroutine named like the GameObject. Each coroutine waits 2 real seconds, fills the local
 * SkillData, waits a number of frames, then fills the remote SkillData and passes only that one to
 * heroRemote.Skills.Event. The six cases vary localDelay, remoteDelay and tripTime to cover equal
 * delays, a lower local delay and a lower remote delay, each with a shorter and a longer trip. In
 * every case delayCompensation is localDelay minus tripTime, and the frame wait equals tripTime
 * counted in hundredths.
 */
using System.Collections;
using System.Collections.Generic;
using static IntegrationTest;
using UnityEngine;

[SucceedWithAssertions]
public class TestSilentVoice : MonoBehaviour
{
    /// <summary>
    /// Starts unset and is passed by ref to TestCreator; Start uses it afterwards, so that call has
    /// to assign it.
    /// </summary>
    Match match;

    GameSettings gameSettings;
    HeroCharacter heroLocal;
    HeroCharacter heroRemote;

    /// <summary>
    /// Two separate objects, so the local and remote timings can differ within one case.
    /// </summary>
    SkillData skillDataLocal;
    SkillData skillDataRemote;

    /// <summary>
    /// Returns through out a new basic defensive SkillData owned by player 1, team 1, with
    /// customTalent on and fromState set to an enabled Silence state with coef 0. Event type,
    /// delays, trip time and direction are left for the coroutines to set.
    /// </summary>
    public void LoadSkillData(string testName, out SkillData skillData, GameSettings gameSettings)
    {
        skillData = new SkillData();
        skillData.skillType = SkillData.SkillType.BasicDefensive;
        skillData.playerOwner = 1;
        skillData.teamOwner = 1;
        skillData.customTalent = true;
        skillData.fromState = new StateData(StateData.Type.Silence, StateData.StateEvent.Enable);
        skillData.fromState.coef = 0;
    }
    
    private void Start()
    {
        // The heroes are created first because the Initialize call below reads heroLocal.strength
        // and heroRemote's player, team and network.
        TestCreator.CreateOnlineProjectileTestHeroes(HeroNames.Names.Mendelae, out this.heroLocal, out this.heroRemote, ref match);
        gameSettings = Resources.Load("GameSettings", typeof(GameSettings)) as GameSettings;
        LoadSkillData(name, out skillDataLocal, gameSettings);
        LoadSkillData(name, out skillDataRemote, gameSettings);
        // Gives the remote hero the local hero's strength through remoteData, so both sides start
        // from the same value.
        heroRemote.Initialize(heroRemote.GetPlayerNumber(), heroRemote.GetTeam(), heroRemote.heroNetwork, gameSettings, match
            , remoteData: new InitializeRemoteData {Strength = heroLocal.strength});
        match.PausePossesion();
        // Equals is an exact, case-sensitive match; an unknown name starts nothing.
        if (name.Equals("TestSilentEquals"))
        {
            StartCoroutine(TestSilentEquals());
        }
        if (name.Equals("TestSilentEqualsLastTripTime"))
        {
            StartCoroutine(TestSilentEqualsLastTripTime());
        }
        if (name.Equals("TestSilentLowerLocal"))
        {
            StartCoroutine(TestSilentLowerLocal());
        }
        if (name.Equals("TestSilentLowerLocalLastTripTime"))
        {
            StartCoroutine(TestSilentLowerLocalLastTripTime());
        }
        if (name.Equals("TestSilentLowerRemote"))
        {
            StartCoroutine(TestSilentLowerRemote());
        }
        if (name.Equals("TestSilentLowerRemoteLastTripTime"))
        {
            StartCoroutine(TestSilentLowerRemoteLastTripTime());
        }

    }

    // Local and remote equals
    IEnumerator TestSilentEquals() {
        yield return SyncClock.Instance.WaitForRealSeconds(2f);
        
        skillDataLocal.isLocal = true;
        skillDataLocal.localDelay = 0.1f;
        skillDataLocal.eventType = SkillData.EventType.Spawn;
        skillDataLocal.singleVector3 = new Vector2(1f, 0f);
        
        // Ten frames pass, which matches the 0.1 trip time below.
        yield return SyncClock.Instance.WaitForFrames(10);

        skillDataRemote.isLocal = false;
        skillDataRemote.localDelay = 0.1f;
        skillDataRemote.remoteDelay = 0.1f;
        skillDataRemote.tripTime = 0.1f;
        skillDataRemote.eventType = SkillData.EventType.Spawn;
        skillDataRemote.singleVector3 = new Vector2(1f, 0f);
        // Worked case: 0.1 - 0.1 gives a compensation of 0.
        skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

        // Only the remote copy reaches Skills.Event; the local data is set up but not dispatched
        // here.
        heroRemote.Skills.Event(skillDataRemote);
    }
    
    /// <summary>
    /// Equal 0.1 delays again, but with a 14-frame wait and tripTime 0.14, so the compensation is
    /// 0.1 - 0.14 = -0.04.
    /// </summary>
    IEnumerator TestSilentEqualsLastTripTime() {
        yield return SyncClock.Instance.WaitForRealSeconds(2f);

        skillDataLocal.isLocal = true;
        skillDataLocal.localDelay = 0.1f;
        skillDataLocal.eventType = SkillData.EventType.Spawn;
        skillDataLocal.singleVector3 = heroLocal.myTransform.position;
        skillDataLocal.singleVector3 = new Vector2(1f, 0f);
        
        yield return SyncClock.Instance.WaitForFrames(14);
        
        skillDataRemote.isLocal = false;
        skillDataRemote.localDelay = 0.1f;
        skillDataRemote.remoteDelay = 0.1f;
        skillDataRemote.tripTime = 0.14f;
        skillDataRemote.eventType = SkillData.EventType.Spawn;
        skillDataRemote.singleVector3 = new Vector3(skillDataLocal.singleVector3.x, skillDataLocal.singleVector3.y, heroRemote.myTransform.position.z);
        skillDataRemote.singleVector3 = new Vector2(1f, 0f);
        skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

        heroRemote.Skills.Event(skillDataRemote);
    }

    // Local < remote
    IEnumerator TestSilentLowerLocal() {
        // Local delay 0.06 against remote 0.1, with an 8-frame wait and tripTime 0.08, so the
        // compensation is 0.06 - 0.08 = -0.02.
        yield return SyncClock.Instance.WaitForRealSeconds(2f);

        skillDataLocal.isLocal = true;
        skillDataLocal.localDelay = 0.06f;
        skillDataLocal.eventType = SkillData.EventType.Spawn;
        skillDataLocal.singleVector3 = heroLocal.myTransform.position;
        skillDataLocal.singleVector3 = new Vector2(1f, 0f);
        
        yield return SyncClock.Instance.WaitForFrames(8);
        
        skillDataRemote.isLocal = false;
        skillDataRemote.localDelay = 0.06f;
        skillDataRemote.remoteDelay = 0.1f;
        skillDataRemote.tripTime = 0.08f;
        skillDataRemote.eventType = SkillData.EventType.Spawn;
        skillDataRemote.singleVector3 = new Vector3(skillDataLocal.singleVector3.x, skillDataLocal.singleVector3.y, heroRemote.myTransform.position.z);
        skillDataRemote.singleVector3 = new Vector2(1f, 0f);
        skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

        heroRemote.Skills.Event(skillDataRemote);
    }
    
    /// <summary>
    /// Same delays as the previous case, with a 15-frame wait and tripTime 0.15, so the
    /// compensation is 0.06 - 0.15 = -0.09.
    /// </summary>
    IEnumerator TestSilentLowerLocalLastTripTime() {
        yield return SyncClock.Instance.WaitForRealSeconds(2f);

        skillDataLocal.isLocal = true;
        skillDataLocal.localDelay = 0.06f;
        skillDataLocal.eventType = SkillData.EventType.Spawn;
        skillDataLocal.singleVector3 = heroLocal.myTransform.position;
        skillDataLocal.singleVector3 = new Vector2(1f, 0f);
        
        yield return SyncClock.Instance.WaitForFrames(15);
        
        skillDataRemote.isLocal = false;
        skillDataRemote.localDelay = 0.06f;
        skillDataRemote.remoteDelay = 0.1f;
        skillDataRemote.tripTime = 0.15f;
        skillDataRemote.eventType = SkillData.EventType.Spawn;
        skillDataRemote.singleVector3 = new Vector3(skillDataLocal.singleVector3.x, skillDataLocal.singleVector3.y, heroRemote.myTransform.position.z);
        skillDataRemote.singleVector3 = new Vector2(1f, 0f);
        skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

        heroRemote.Skills.Event(skillDataRemote);
    }

    // Remote < Local
    IEnumerator TestSilentLowerRemote() {
        // Remote delay 0.06 against local 0.1, with an 8-frame wait and tripTime 0.08, so the
        // compensation is 0.1 - 0.08 = 0.02, the only positive value among these cases.
        yield return SyncClock.Instance.WaitForRealSeconds(2f);

        skillDataLocal.isLocal = true;
        skillDataLocal.localDelay = 0.1f;
        skillDataLocal.eventType = SkillData.EventType.Spawn;
        skillDataLocal.singleVector3 = heroLocal.myTransform.position;
        skillDataLocal.singleVector3 = new Vector2(1f, 0f);
        
        yield return SyncClock.Instance.WaitForFrames(8);
        
        skillDataRemote.isLocal = false;
        skillDataRemote.localDelay = 0.1f;
        skillDataRemote.remoteDelay = 0.06f;
        skillDataRemote.tripTime = 0.08f;
        skillDataRemote.eventType = SkillData.EventType.Spawn;
        skillDataRemote.singleVector3 = new Vector3(skillDataLocal.singleVector3.x, skillDataLocal.singleVector3.y, heroRemote.myTransform.position.z);
        skillDataRemote.singleVector3 = new Vector2(1f, 0f);
        skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

        heroRemote.Skills.Event(skillDataRemote);
    }
    

    /// <summary>
    /// Same delays as the previous case, with a 15-frame wait and tripTime 0.15, so the
    /// compensation is 0.1 - 0.15 = -0.05.
    /// </summary>
    IEnumerator TestSilentLowerRemoteLastTripTime() {
        yield return SyncClock.Instance.WaitForRealSeconds(2f);

        skillDataLocal.isLocal = true;
        skillDataLocal.localDelay = 0.1f;
        skillDataLocal.eventType = SkillData.EventType.Spawn;
        skillDataLocal.singleVector3 = heroLocal.myTransform.position;
        skillDataLocal.singleVector3 = new Vector2(1f, 0f);
        
        yield return SyncClock.Instance.WaitForFrames(15);
        
        skillDataRemote.isLocal = false;
        skillDataRemote.localDelay = 0.1f;
        skillDataRemote.remoteDelay = 0.06f;
        skillDataRemote.tripTime = 0.15f;
        skillDataRemote.eventType = SkillData.EventType.Spawn;
        skillDataRemote.singleVector3 = new Vector3(skillDataLocal.singleVector3.x, skillDataLocal.singleVector3.y, heroRemote.myTransform.position.z);
        skillDataRemote.singleVector3 = new Vector2(1f, 0f);
        skillDataRemote.delayCompensation = skillDataRemote.localDelay - skillDataRemote.tripTime;

        heroRemote.Skills.Event(skillDataRemote);
    }

}
