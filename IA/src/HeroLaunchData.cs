/*
 * Keeps the state of one hero launch in a MessageData.HeroLaunchData message, converting Unity
 * vectors, skill stack wrappers and the launch type to and from the message fields. Each property
 * reads or writes the message directly. List and nested properties copy on every read, so a change
 * to a returned list takes effect only once it is assigned back, which is what the Enable methods
 * do. GetInternal syncs the Data base into the message before handing it out, and SetInternal
 * adopts a message by reference. The remaining methods update the streak and pass counters and
 * decide whether the launch may still be modified.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroLaunchData : Data
{
    /// <summary>
    /// Converted to and from MessageData.HeroLaunchData.LaunchType by numeric cast, so both enums
    /// need matching numbers; 4 has no member here.
    /// </summary>
    public enum LaunchType
    {
        none = -1,
        pass = 0,
        normal = 1,
        effect = 2,
        parabolic = 3,
        breakLaunch = 5,
    }

    /// <summary>
    /// Holds all launch state. Derived classes keep their own field of a derived message type,
    /// which points at this same object when they are built from a message.
    /// </summary>
    private MessageData.HeroLaunchData internalData;

    public HeroLaunchData()
    {
        // Nested vectors and data objects are created up front because the property setters write
        // into their fields without allocating them.
        internalData = new MessageData.HeroLaunchData();
        internalData.position = new MessageData.Vector3();
        internalData.direction = new MessageData.Vector2();
        internalData.defaultDirection = new MessageData.Vector2();
        internalData.frostState = new MessageData.FrostStateData();
        internalData.goalData = new MessageData.GoalData();

        // New launches default to a hero launch with animation, sound, streak growth and sending
        // enabled.
        isLaunchHero = true;
        withAnimation = true;
        playSound = true;
        increaseStreak = true;
        isSend = true;
        // Going through the list setters clears the message's lists rather than replacing the list
        // objects.
        listSpeedModificatorSkill = new List<SkillsNatureStackState>();
        listDamageModificatorSkill = new List<SkillsNatureStackState>();
    }

    public HeroLaunchData(MessageData.HeroLaunchData internalClass)
    {
        // The caller's message replaces this object below, so its own values and nested objects
        // are used and no defaults are applied.
        internalData = new MessageData.HeroLaunchData();
        internalData.position = new MessageData.Vector3();
        internalData.direction = new MessageData.Vector2();
        internalData.defaultDirection = new MessageData.Vector2();
        internalData.frostState = new MessageData.FrostStateData();
        internalData.goalData = new MessageData.GoalData();

        base.SetInternal(internalClass);
        // The wrapper now reads and writes the caller's object, so later property changes are
        // visible to anyone holding that message.
        internalData = internalClass;
    }

    #region Properties

    public int player { get { return internalData.player; } set { internalData.player = value; } }

    public int idBall { get { return internalData.idBall; } set { internalData.idBall = value; } }

    public int team { get { return internalData.team; } set { internalData.team = value; } }

    public Vector3 position
    {
        // Returns a new Unity vector built from the message components; the setter copies
        // components into the existing nested object instead of replacing it.
        get { return new Vector3(internalData.position.x, internalData.position.y, internalData.position.z); }
        set
        {
            internalData.position.x = value.x;
            internalData.position.y = value.y;
            internalData.position.z = value.z;
        }
    }

    public Vector2 direction
    {
        get { return new Vector2(internalData.direction.x, internalData.direction.y); }
        set
        {
            internalData.direction.x = value.x;
            internalData.direction.y = value.y;
        }
    }

    /// <summary>
    /// Cast by number between the two enum types, so parabolic 3 is stored as message value 3.
    /// </summary>
    public LaunchType type { get { return (HeroLaunchData.LaunchType)internalData.type; } set { internalData.type = (MessageData.HeroLaunchData.LaunchType)value; } }

    public bool isJumping { get { return internalData.isJumping; } set { internalData.isJumping = value; } }

    public bool isLaunchHero { get { return internalData.isLaunchHero; } set { internalData.isLaunchHero = value; } }

    public bool isImproved { get { return internalData.isImproved; } set { internalData.isImproved = value; } }

    public int bonusType { get { return internalData.bonusType; } set { internalData.bonusType = value; } }

    public bool isPass { get { return internalData.isPass; } set { internalData.isPass = value; } }

    public bool isSkill { get { return internalData.isSkill; } set { internalData.isSkill = value; } }

    public bool haveEffect { get { return internalData.haveEffect; } set { internalData.haveEffect = value; } }

    public bool withAnimation { get { return internalData.withAnimation; } set { internalData.withAnimation = value; } }

    public float animationDuration { get { return internalData.animationDuration; } set { internalData.animationDuration = value; } }

    public bool playSound { get { return internalData.playSound; } set { internalData.playSound = value; } }

    public float normalDistance { get { return internalData.normalDistance; } set { internalData.normalDistance = value; } }

    public float criticDistance { get { return internalData.criticDistance; } set { internalData.criticDistance = value; } }

    public bool isCritic { get { return internalData.isCritic; } set { internalData.isCritic = value; } }

    public float criticalFactor { get { return internalData.criticalFactor; } set { internalData.criticalFactor = value; } }

    public float basicCriticProbability { get { return internalData.basicCriticProbability; } set { internalData.basicCriticProbability = value; } }

    public List<SkillsNatureStackState> criticProbabilityModificator
    {
        get
        {
            // Builds a fresh list of new wrappers on every read, so adding to or editing the
            // returned list leaves the message untouched until the list is assigned back.
            List<SkillsNatureStackState> list = new List<SkillsNatureStackState>();
            for (int i = 0; i < internalData.criticProbabilityModificator.Count; i++)
            {
                SkillsNatureStackState value = new SkillsNatureStackState(internalData.criticProbabilityModificator[i]);
                list.Add(value);
            }
            return list;
        }
        set
        {
            // Clears the message list and refills it with each wrapper's message, so assigning a
            // list replaces all entries and an empty list empties it.
            internalData.criticProbabilityModificator.Clear();
            for (int i = 0; i < value.Count; i++)
            {
                internalData.criticProbabilityModificator.Add(value[i].GetInternal());
            }
        }
    }

    public List<SkillsNatureStackState> criticDamageModificator
    {
        get
        {
            List<SkillsNatureStackState> list = new List<SkillsNatureStackState>();
            for (int i = 0; i < internalData.criticDamageModificator.Count; i++)
            {
                SkillsNatureStackState value = new SkillsNatureStackState(internalData.criticDamageModificator[i]);
                list.Add(value);
            }
            return list;
        }
        set
        {
            internalData.criticDamageModificator.Clear();
            for (int i = 0; i < value.Count; i++)
            {
                internalData.criticDamageModificator.Add(value[i].GetInternal());
            }
        }
    }

    public float speed { get { return internalData.speed; } set { internalData.speed = value; } }

    public float speedBonificationCombo { get { return internalData.speedBonificationCombo; } set { internalData.speedBonificationCombo = value; } }

    /// <summary>
    /// Same copy-on-read and replace-on-write pattern as criticProbabilityModificator; the damage,
    /// slow and lifesteal lists below work the same way.
    /// </summary>
    public List<SkillsNatureStackState> listSpeedModificatorSkill
    {
        get
        {
            List<SkillsNatureStackState> list = new List<SkillsNatureStackState>();
            for (int i = 0; i < internalData.listSpeedModificatorSkill.Count; i++)
            {
                SkillsNatureStackState model = new SkillsNatureStackState(internalData.listSpeedModificatorSkill[i]);
                list.Add(model);
            }
            return list;
        }
        set
        {
            internalData.listSpeedModificatorSkill.Clear();
            for (int i = 0; i < value.Count; i++)
            {
                internalData.listSpeedModificatorSkill.Add(value[i].GetInternal());
            }
        }
    }

    public float damage { get { return internalData.damage; } set { internalData.damage = value; } }

    public float damageBonificationCombo { get { return internalData.damageBonificationCombo; } set { internalData.damageBonificationCombo = value; } }

    public List<SkillsNatureStackState> listDamageModificatorSkill
    {
        get
        {
            List<SkillsNatureStackState> list = new List<SkillsNatureStackState>();
            for (int i = 0; i < internalData.listDamageModificatorSkill.Count; i++)
            {
                SkillsNatureStackState model = new SkillsNatureStackState(internalData.listDamageModificatorSkill[i]);
                list.Add(model);
            }
            return list;
        }
        set
        {
            internalData.listDamageModificatorSkill.Clear();
            for (int i = 0; i < value.Count; i++)
            {
                internalData.listDamageModificatorSkill.Add(value[i].GetInternal());
            }
        }
    }

    public List<SkillsNatureStackState> listSlowSkill
    {
        get
        {
            List<SkillsNatureStackState> list = new List<SkillsNatureStackState>();
            for (int i = 0; i < internalData.listSlowSkill.Count; i++)
            {
                SkillsNatureStackState model = new SkillsNatureStackState(internalData.listSlowSkill[i]);
                list.Add(model);
            }
            return list;
        }
        set
        {
            internalData.listSlowSkill.Clear();
            for (int i = 0; i < value.Count; i++)
            {
                internalData.listSlowSkill.Add(value[i].GetInternal());
            }
        }
    }

    public List<SkillsNatureStackState> listLifeStealSkill
    {
        get
        {
            List<SkillsNatureStackState> list = new List<SkillsNatureStackState>();
            for (int i = 0; i < internalData.listLifeStealSkill.Count; i++)
            {
                SkillsNatureStackState item = new SkillsNatureStackState(internalData.listLifeStealSkill[i]);
                list.Add(item);
            }
            return list;
        }
        set
        {
            internalData.listLifeStealSkill.Clear();
            for (int i = 0; i < value.Count; i++)
            {
                internalData.listLifeStealSkill.Add(value[i].GetInternal());
            }
        }
    }

    /// <summary>
    /// Each read wraps the stored message in a new FrostStateData; the setter stores the message
    /// returned by value.GetInternal().
    /// </summary>
    public FrostStateData frostState { get { return new FrostStateData(internalData.frostState); } set { internalData.frostState = value.GetInternal(); } }

    public bool stun { get { return internalData.stun; } set { internalData.stun = value; } }

    public bool pierce { get { return internalData.pierce; } set { internalData.pierce = value; } }

    public bool unblockable { get { return internalData.unblockable; } set { internalData.unblockable = value; } }

    public bool unstoppable { get { return internalData.unstoppable; } set { internalData.unstoppable = value; } }

    public int currentCountPass { get { return internalData.currentCountPass; } set { internalData.currentCountPass = value; } }

    public int currentStreak { get { return internalData.currentStreak; } set { internalData.currentStreak = value; } }

    public bool isSend { get { return internalData.isSend; } set { internalData.isSend = value; } }

    public float yVelocity { get { return internalData.yVelocity; } set { internalData.yVelocity = value; } }

    public Vector2 defaultDirection
    {
        get { return new Vector2(internalData.defaultDirection.x, internalData.defaultDirection.y); }
        set
        {
            internalData.defaultDirection.x = value.x;
            internalData.defaultDirection.y = value.y;
        }
    }

    public float baseAnimationTime { get { return internalData.baseAnimationTime; } set { internalData.baseAnimationTime = value; } }

    public bool increaseStreak { get { return internalData.increaseStreak; } set { internalData.increaseStreak = value; } }

    public float correctLaunchHeight { get { return internalData.correctLaunchHeight; } set { internalData.correctLaunchHeight = value; } }

    public int confirmationCompensation { get { return internalData.confirmationCompensation; } set { internalData.confirmationCompensation = value; } }

    public int index { get { return internalData.index; } set { internalData.index = value; } }

    public bool lastBall { get { return internalData.lastBall; } set { internalData.lastBall = value; } }

    public int count { get { return internalData.count; } set { internalData.count = value; } }

    public SkillData.SkillType multishotSkillType { get { return (SkillData.SkillType)internalData.multishotSkillType; } set { internalData.multishotSkillType = (MessageData.SkillData.SkillType)value; } }

    public bool isRecoilGoal { get { return internalData.isRecoilGoal; } set { internalData.isRecoilGoal = value; } }

    public bool isRecoilGoalCritic { get { return internalData.isRecoilGoalCritic; } set { internalData.isRecoilGoalCritic = value; } }

    public bool rareLaunch { get { return internalData.rareLaunch; } set { internalData.rareLaunch = value; } }

    public GoalData goalData
    {
        get
        {
            return new GoalData(internalData.goalData);
        }
        set
        {
            // A null goal is stored as null in the message instead of calling GetInternal on it.
            if (value == null)
            {
                internalData.goalData = null;
            }
            else
            {
                internalData.goalData = value.GetInternal();
            }
        }
    }

    #endregion Properties

    #region Functions

    /// <summary>
    /// Passes the Data base message to this message's SetInternal before returning it, so the
    /// returned object has gone through that sync. Derived classes hide this with their own
    /// version.
    /// </summary>
    public MessageData.HeroLaunchData GetInternal()
    {
        internalData.SetInternal(base.GetInternal());
        return internalData;
    }

    /// <summary>
    /// Adopts the given message by reference for both Data and this class. A derived class calling
    /// this still keeps its own field until it assigns that field itself.
    /// </summary>
    public void SetInternal(MessageData.HeroLaunchData internalClass)
    {
        base.SetInternal(internalClass);
        internalData = internalClass;
    }

    /// <summary>
    /// Appends one speed stack with the given coefficient. Because the getter returns a copy, the
    /// list is read, extended and written back. Calls accumulate: two calls leave two entries.
    /// </summary>
    public void EnableSpeedModifier(float coef)
    {
        if (listSpeedModificatorSkill == null)
        {
            listSpeedModificatorSkill = new List<SkillsNatureStackState>();
        }
        SkillsNatureStackState item = new SkillsNatureStackState()
        {
            coef = coef
        };
        List<SkillsNatureStackState> list = listSpeedModificatorSkill;
        list.Add(item);
        listSpeedModificatorSkill = list;
    }

    /// <summary>
    /// Same read, append and write-back step as EnableSpeedModifier, for the damage list.
    /// </summary>
    public void EnableDamageModifier(float coef)
    {
        if (listDamageModificatorSkill == null)
        {
            listDamageModificatorSkill = new List<SkillsNatureStackState>();
        }
        SkillsNatureStackState item = new SkillsNatureStackState()
        {
            coef = coef
        };
        List<SkillsNatureStackState> list = listDamageModificatorSkill;
        list.Add(item);
        listDamageModificatorSkill = list;
    }

    /// <summary>
    /// A non-positive coefficient or duration adds nothing; for example, coef 0.5 with time 0
    /// returns early. Otherwise one slow entry carrying all three values is appended.
    /// </summary>
    public void EnableSlow(bool removable, float coef, float time)
    {
        if (coef <= 0 || time <= 0)
        {
            return;
        }
        if (listSlowSkill == null)
        {
            listSlowSkill = new List<SkillsNatureStackState>();
        }
        SkillsNatureStackState item = new SkillsNatureStackState();
        item.removable = removable;
        item.coef = coef;
        item.time = time;
        List<SkillsNatureStackState> list = listSlowSkill;
        list.Add(item);
        listSlowSkill = list;
    }

    /// <summary>
    /// Same read, append and write-back step as EnableSpeedModifier, for the lifesteal list.
    /// </summary>
    public void EnableLifesteal(float coef)
    {
        if (listLifeStealSkill == null)
        {
            listLifeStealSkill = new List<SkillsNatureStackState>();
        }
        SkillsNatureStackState item = new SkillsNatureStackState()
        {
            coef = coef
        };
        List<SkillsNatureStackState> list = listLifeStealSkill;
        list.Add(item);
        listLifeStealSkill = list;
    }

    /// <summary>
    /// Appends one critic probability entry built from fixed constructor arguments plus isFixer and
    /// coef; EnableCriticDamageModificator does the same for the critic damage list.
    /// </summary>
    public void EnableCriticProbabilityModificator(float coef, bool isFixer = false)
    {
        if (criticProbabilityModificator == null)
        {
            criticProbabilityModificator = new List<SkillsNatureStackState>();
        }
        SkillsNatureStackState item = new SkillsNatureStackState(9999f, true, isFixer, coef, 0);
        List<SkillsNatureStackState> list = criticProbabilityModificator;
        list.Add(item);
        criticProbabilityModificator = list;
    }

    public void EnableCriticDamageModificator(float coef, bool isFixer = false)
    {
        if (criticDamageModificator == null)
        {
            criticDamageModificator = new List<SkillsNatureStackState>();
        }
        SkillsNatureStackState item = new SkillsNatureStackState(9999f, true, isFixer, coef, 0);
        List<SkillsNatureStackState> list = criticDamageModificator;
        list.Add(item);
        criticDamageModificator = list;
    }

    /// <summary>
    /// A null argument leaves the current frost state in place; otherwise the state is replaced
    /// through the frostState setter.
    /// </summary>
    public void EnableFrostModificator(FrostStateData frostState)
    {
        if (frostState != null)
        {
            this.frostState = frostState;
        }
    }

    /// <summary>
    /// Stores the passed streak. Only when increaseStreak is set does it add one and cap the result
    /// at maxStreak: with maxStreak 5, 4 becomes 5 and 5 stays 5. Without increaseStreak the passed
    /// value is kept as is, even above the cap.
    /// </summary>
    public int CalcNewStreak(int currentStreakParam, int maxStreak)
    {
        currentStreak = currentStreakParam;

        if (increaseStreak)
        {
            currentStreak++;
            if (currentStreak > maxStreak)
            {
                currentStreak = maxStreak;
            }
        }
        return currentStreak;
    }

    /// <summary>
    /// Linear in the stored streak, so it reflects the last CalcNewStreak: a streak of 3 with 0.1
    /// per step gives 0.3.
    /// </summary>
    public float GetCurrentStreakSpeedBonification(float streakSpeedBonificacion)
    {
        return currentStreak * streakSpeedBonificacion;
    }

    /// <summary>
    /// Counts consecutive passes per team. lastTeamPass is shared by ref across calls, and 0 means
    /// no team has passed yet. The same team or no previous team increments the count: count 2 for
    /// team 1 after team 1 gives 3. A different team resets the count to 1. Both branches set
    /// lastTeamPass to team. The team parameter hides the team property here.
    /// </summary>
    public int AddCurrentCountPass(int currentCountPassParam, int team, ref int lastTeamPass)
    {
        currentCountPass = currentCountPassParam;

        if (team == lastTeamPass || lastTeamPass == 0)
        {
            currentCountPass++;
            lastTeamPass = team;
        }
        else
        {
            currentCountPass = 1;
            lastTeamPass = team;
        }
        return currentCountPass;
    }

    /// <summary>
    /// Resets only the speed and damage modifiers and their combo bonuses; the critic, slow and
    /// lifesteal lists are kept.
    /// </summary>
    public void ClearModificators()
    {
        listSpeedModificatorSkill = new List<SkillsNatureStackState>();
        speedBonificationCombo = 0;
        listDamageModificatorSkill = new List<SkillsNatureStackState>();
        damageBonificationCombo = 0;
    }

    /// <summary>
    /// A launch with a team or player of zero or below, or one that is a pass, cannot be modified.
    /// Overrides may add further conditions.
    /// </summary>
    public virtual bool CanBeModified()
    {
        if (team <= 0
            || player <= 0
            || isPass)
        {
            return false;
        }
        return true;
    }

    #endregion Functions
}
