/*
 * Keeps a list of damage and life-steal modifiers tagged by goal, which GetModifierCoef sums for
 * Goal to add on offline hits. When isOnline is set and a MatchNetwork is present, add and remove
 * requests go to the network instead of the local list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoalManager
{
    int nextModifierID = 0;

    public List<GoalModifierData> modifiers;
    public MatchNetwork matchNetwork;
    public bool isOnline;

    public class GoalModifierData
    {
        public GoalModifierData(ModifierType modifierType, int goal, int id, float coef)
        {
            this.modifierType = modifierType;
            this.goal = goal;
            this.id = id;
            this.coef = coef;
        }

        public enum ModifierType
        {
            Damage,
            LifeSteal
        }

        public ModifierType modifierType;
        public int goal;
        public int id;
        public float coef;
    }

    /// <summary>
    /// The counter advances only when no custom index is given; a custom index of 0 or more becomes
    /// the stored id. The counter is returned, so two plain calls return 1 and then 2.
    /// </summary>
    public int AddModifier(GoalModifierData.ModifierType modType, float coef, int goal, int customIndex = -1)
    {
        if (customIndex <= -1)
            nextModifierID++;

        if (matchNetwork != null && isOnline)
        {
            matchNetwork.SendAddGoalModifier(modType, goal, nextModifierID, coef);
        }
        else
        {
            if (modifiers == null)
                modifiers = new List<GoalModifierData>();

            modifiers.Add(new GoalModifierData(modType, goal, customIndex < 0 ? nextModifierID : customIndex, coef));
        }

        return nextModifierID;
    }

    /// <summary>
    /// Sums every coefficient matching goal and type: Damage modifiers of 2 and 3 give 5. With no
    /// list or no match it returns 0.
    /// </summary>
    public float GetModifierCoef(int goal, GoalModifierData.ModifierType type)
    {
        if (modifiers == null)
        {
            return 0;
        }

        float c = 0;
        for (int i = 0; i < modifiers.Count; i++)
        {
            if (modifiers[i].goal == goal && modifiers[i].modifierType == type)
                c+= modifiers[i].coef;
        }
        return c;
    }

    /// <summary>
    /// Online only the request is sent; offline, entries with the given id are removed from the
    /// list.
    /// </summary>
    public void RemoveModifier(int id)
    {
        if (matchNetwork != null && isOnline)
        {
            matchNetwork.SendRemoveGoalModifier(id);
        }
        else
        {
            if (modifiers != null)
            {
                for (int i = 0; i < modifiers.Count; i++)
                {
                    if (modifiers[i].id == id)
                    {
                        modifiers.Remove(modifiers[i]);
                    }
                }
            }
        }
    }

    public void ClearModifiers()
    {
        if (modifiers != null)
            modifiers.Clear();
    }
}
