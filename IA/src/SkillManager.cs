/*
 * Keeps registries of skill references and skill modifiers, and applies the modifiers to launches.
 * References are matched on type, index and owning player, and GetSkillRef also matches team.
 * GetListModifiersSkill gathers every modifier registered for the launch's team into the launch
 * data's lists and flags, then CalculateCritic rolls for a critical hit using those lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SkillManager {

	protected List<SkillModificatorRef> modifierRef;
	protected List<SkillRef> skillRef;

	protected SkillManager(){
		modifierRef = new List<SkillModificatorRef>();
		skillRef = new List<SkillRef> ();
	}

	#region Skill References
	/// <summary>
	/// Duplicates are skipped through List.Contains, which compares with SkillRef.Equals.
	/// </summary>
	public void AddSkill(SkillData skillData) {
		if (skillData.groupIndex != null && skillData.groupIndex.Count > 0) {
			// With groupIndex [2, 5], two references are added, differing only in index 2 and 5.
			for (int i = 0; i < skillData.groupIndex.Count; i++) {
				SkillRef skill = CreateSkillRef(skillData);
				skill.index = skillData.groupIndex[i];
				if (!skillRef.Contains(skill)) {
					skillRef.Add (skill);
				}
			}
		}
		else {
			SkillRef skill = CreateSkillRef(skillData);
			if (!skillRef.Contains(skill)) {
				skillRef.Add (skill);
			}
		}
	}

	/// <summary>
	/// Unlike the SkillData overload, this adds without checking for duplicates.
	/// </summary>
	public bool AddSkill(int player, int team, SkillData.SkillType skillType, int index) 
	{
		SkillRef skill = new SkillRef ();
		skill.lastPlayer = player;
		skill.lastTeam = team;
		skill.skillType = skillType;
		skill.index = index;
		skillRef.Add (skill);

		return true;
	}

	public bool ContainSkill(SkillData skillData) {
		return GetSkillRef (skillData) != null;
	}

	/// <summary>
	/// GetSkillRef returns null when there is no match, so the reference must already be
	/// registered.
	/// </summary>
	public void MarkSkill(SkillData skillData) {
		SkillRef skillRef = GetSkillRef(skillData);
		skillRef.changeInInteract = true;
	}

	public void RemoveSkill(SkillData.SkillType skill, int owner) {
		for (int i = 0; i < skillRef.Count; i++) {
			if (skillRef[i] != null && skillRef[i].skillType == skill && skillRef[i].lastPlayer == owner) {
				skillRef.RemoveAt (i);
				// Stepping i back keeps the loop from skipping the element that shifts into the
				// removed slot.
				i--;
			}
		}
	}

	/// <summary>
	/// Matching goes through GetskillRef, which ignores team, unlike GetSkillRef.
	/// </summary>
	public bool RemoveSkill(SkillData skillData) {
		SkillRef skillRef = GetskillRef (skillData);
		if (skillRef == null) return false;
		this.skillRef.Remove (skillRef);
		return true;
	}

	public SkillRef GetSkillRef(SkillData skillData) 
	{
		return skillRef.Find(item => item.index == skillData.index && 
				                     item.lastPlayer == skillData.playerOwner &&
				                     item.lastTeam == skillData.teamOwner &&
				                     item.skillType == skillData.skillType );
	}

	public SkillRef CreateSkillRef(SkillData skillData) 
	{
		SkillRef skillRef = new SkillRef();
		skillRef.lastPlayer = skillData.playerOwner;
		skillRef.lastTeam = skillData.teamOwner;
		skillRef.skillType = skillData.skillType;
		skillRef.index = skillData.index;
		return skillRef;
	}
	#endregion

	#region Skill Modifires

	/// <summary>
	/// Appends every modifier in the data with no deduplication, so adding the same data twice
	/// registers its modifiers twice.
	/// </summary>
	public void AddModifier(SkillData skillData) {
		if (skillData.modifiers != null) {
            List<SkillModificatorRef> old = modifierRef;
			for (int i = 0; i < skillData.modifiers.Count; i++) {
                old.Add(skillData.modifiers[i]);
			}

            modifierRef = old;

		}
	}

	/// <summary>
	/// Returns how many modifiers owned by the data's player for that skill type were removed.
	/// </summary>
	public int RemoveModifier(SkillData skillData){
		return modifierRef.RemoveAll (skill => skill.lastPlayer == skillData.playerOwner && skill.skillType == skillData.skillType);
	}

	public void Clear() {
		modifierRef.Clear ();
		skillRef.Clear ();
	}

	/// <summary>
	/// Returns the index of the first match in insertion order, or -1 if none matches.
	/// </summary>
	public int GetIndexOfSkill(SkillData.SkillType skill, int player) 
	{
		for (int i = 0; i < skillRef.Count; i++) {
			if (skillRef[i] != null && skillRef[i].skillType == skill && skillRef[i].lastPlayer == player) {
				return skillRef[i].index;
			}
		}	

		return -1;
	}

	public int GetSkillCount(SkillData.SkillType skill, int player) 
	{
		int index = 0;
		for (int i = 0; i < skillRef.Count; i++) {
			if (skillRef[i] != null && skillRef[i].skillType == skill && skillRef[i].lastPlayer == player) {
				index++;
			}
		}	

		return index;
	}

	private SkillRef GetskillRef(SkillData data) 
	{
		for (int i = 0; i < skillRef.Count; i++) 
		{
			if (skillRef[i] != null && 
			    skillRef[i].skillType == data.skillType && 
			    skillRef[i].index == data.index && 
			    skillRef[i].lastPlayer == data.playerOwner) {
				return skillRef[i];
			}
		}
		return null;
	}

	/// <summary>
	/// When the launch cannot be modified, returns at once and skips even the critical roll. List
	/// modifiers append their stack state and create the list on first use. Stun, Pierce,
	/// Unstoppable and Unblockable set flags.
	/// </summary>
	public void GetListModifiersSkill(HeroLaunchData launchData) 
	{
		if (!launchData.CanBeModified()) return;

		for (int i = 0; i < modifierRef.Count; i++) 
		{
			if (modifierRef[i].lastTeam == launchData.team) 
			{
				switch (modifierRef[i].modifierType) 
				{
					case SkillModificatorRef.ModifierType.SpeedModifier:
						if (launchData.listSpeedModificatorSkill == null) 
						{
							launchData.listSpeedModificatorSkill = new List<SkillsNatureStackState>();
						}
						var oldListSpeedMod = launchData.listSpeedModificatorSkill;
							oldListSpeedMod.Add(modifierRef[i].state);
						launchData.listSpeedModificatorSkill = oldListSpeedMod;
						break;
					case SkillModificatorRef.ModifierType.DamageModifier:
						if (launchData.listDamageModificatorSkill == null) 
						{
							launchData.listDamageModificatorSkill = new List<SkillsNatureStackState>();
						}
						var oldListDamageMod = launchData.listDamageModificatorSkill;
							oldListDamageMod.Add(modifierRef[i].state);
						launchData.listDamageModificatorSkill = oldListDamageMod;
						break;
					case SkillModificatorRef.ModifierType.Slow:
						if (launchData.listSlowSkill == null) 
						{
							launchData.listSlowSkill = new List<SkillsNatureStackState>();
						}
						var oldListSlow = launchData.listSlowSkill;
							oldListSlow.Add(modifierRef[i].state);
						launchData.listSlowSkill = oldListSlow;
						break;
					case SkillModificatorRef.ModifierType.LifeSteal:
						if (launchData.listLifeStealSkill == null) 
						{
							launchData.listLifeStealSkill = new List<SkillsNatureStackState>();
						}
						var oldListLifeSteal = launchData.listLifeStealSkill;
							oldListLifeSteal.Add(modifierRef[i].state);
						launchData.listLifeStealSkill = oldListLifeSteal;
						break;
					case SkillModificatorRef.ModifierType.CriticProbability:
						if (launchData.criticProbabilityModificator == null) {
							launchData.criticProbabilityModificator = new List<SkillsNatureStackState>();
						}

						var oldListCriticProbabilityMod = launchData.criticProbabilityModificator;
						oldListCriticProbabilityMod.Add(modifierRef[i].state);

						launchData.criticProbabilityModificator = oldListCriticProbabilityMod;
						break;
					case SkillModificatorRef.ModifierType.CriticDamage:
						if (launchData.criticDamageModificator == null) {
							launchData.criticDamageModificator = new List<SkillsNatureStackState>();
						}

						var oldListCriticDamageMod = launchData.criticDamageModificator;
						oldListCriticDamageMod.Add(modifierRef[i].state);

						launchData.criticDamageModificator = oldListCriticDamageMod;
						break;
					case SkillModificatorRef.ModifierType.Stun:
						launchData.stun = true;
						break;
					case SkillModificatorRef.ModifierType.Pierce:
						launchData.pierce = true;
						break;
					case SkillModificatorRef.ModifierType.Unstoppable:
						launchData.unstoppable = true;
						break;
					case SkillModificatorRef.ModifierType.Unblockable:
						launchData.unblockable = true;
						break;
				}
			}	
		}
		CalculateCritic(launchData);
	}

	private void ApplyBoolState( bool state) {
		state = true;
	}

	private void ApplyListState(ref List<SkillsNatureStackState> list, SkillsNatureStackState newState) {
		if (list == null) {
			list = new List<SkillsNatureStackState>();
		}

		list.Add(newState);
	}

	/// <summary>
	/// The roll is the clock's millisecond over 1000, so 0 to 0.999. With probability 0.2, a
	/// critical happens at milliseconds 0 to 200. A critical's factor starts at 0.5 before damage
	/// modifiers. The return value is the probability, not the outcome.
	/// </summary>
	public float CalculateCritic(HeroLaunchData launchData) 
	{
		float basicCriticalProbability = CalculateCriticModificator (launchData.basicCriticProbability, launchData.criticProbabilityModificator);

		float random = DateTime.Now.Millisecond/1000f;
		if (random <= basicCriticalProbability) {
			launchData.isCritic = true;
			launchData.criticalFactor = CalculateCriticModificator(0.5f, launchData.criticDamageModificator);
		} else {
			launchData.isCritic = false;
			launchData.criticalFactor = 0f;
		}

		return basicCriticalProbability;
	}

	/// <summary>
	/// If any removable modifier has a coefficient of 0 or more, the largest one replaces the
	/// value. Otherwise non-removable coefficients are added to it. For example, default 0.1 with
	/// removable 0.3 and 0.5 and non-removable 0.2 gives 0.5, while 0.2 alone gives 0.3. Negative
	/// results become 0.
	/// </summary>
	private float CalculateCriticModificator(float defaultValue, List<SkillsNatureStackState> modificators) {
		float criticProbability = defaultValue;
		
		if (modificators != null) 
		{
			float addCritic = 0;
			float max = -1f;
			for (int i = 0; i < modificators.Count; i++) {
				if (modificators[i].removable) {
					if (modificators[i].coef > max) {
						max = modificators[i].coef;
					}
				} else {
					addCritic += modificators[i].coef;
				}
			}
			
			if (max >= 0) {
				criticProbability = max;
			} else {
				criticProbability += addCritic;
			}
		}
		
		if (criticProbability < 0) criticProbability = 0;
		
		return criticProbability;
	}
	#endregion

}
