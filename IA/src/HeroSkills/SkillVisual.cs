/*
 * Wraps one skill visual object and passes each stage of a skill's life (cast, launch, custom
 * action, end, hero effect control) to whichever of five optional visual interfaces that object
 * implements. The constructor casts the object once with `as` to each interface. A stage the
 * object does not support is stored as null, and calls for that stage do nothing. Callers can
 * therefore call every stage in order without first checking what the skill supports.
 */
namespace HeroSkills
{
	public class SkillVisual
	{
		ICasteableVisual iCasteableVisual;
		ILaunchVisual iLaunchVisual;
		IActionVisual iActionVisual;
		IFinishVisual iFinishVisual;
        IControllableVisual iControllableVisual;

		/// <summary>
		/// A null skill leaves all five fields null, so every method on this wrapper does nothing.
		/// </summary>
		public SkillVisual(ISkillVisual skill)
		{
			iCasteableVisual = skill as ICasteableVisual;
			iLaunchVisual = skill as ILaunchVisual;
			iActionVisual = skill as IActionVisual;
			iFinishVisual = skill as IFinishVisual;
            iControllableVisual = skill as IControllableVisual;
		}

		public void BeginCast(SkillData skillData)
		{
			if(iCasteableVisual != null)
			{
				iCasteableVisual.BeginCast(skillData);
			}
		}

		public void EndCast(SkillData skillData)
		{
			if(iCasteableVisual != null)
			{
				iCasteableVisual.EndCast(skillData);
			}
		}

		public void BeginLaunch(SkillData skillData)
		{
			if(iLaunchVisual != null)
			{
				iLaunchVisual.BeginLaunch(skillData);
			}
		}

		/// <summary>
		/// Unlike the other stages, ending a launch takes no skill data.
		/// </summary>
		public void EndLaunch()
		{
			if(iLaunchVisual != null)
			{
				iLaunchVisual.EndLaunch();
			}
		}

		public void CustomActionEffect(SkillData skillData)
		{
			if(iActionVisual != null)
			{
				iActionVisual.CustomActionEffect(skillData);
			}
		}

		public void EndSkill()
		{
			if(iFinishVisual != null)
			{
				iFinishVisual.EndSkill();
			}
		}

        public void BeginHeroEffectController(SkillData skillData)
        {
            if (iControllableVisual != null)
            {
                iControllableVisual.BeginHeroEffectController(skillData);
            }
        }

        public void EndHeroEffectController(SkillData skillData)
        {
            if (iControllableVisual != null)
            {
                iControllableVisual.EndHeroEffectController(skillData);
            }
        }
    }
}
