/*
 * Builds localisation keys for a hero's four skill texts (title, description and two columns) from
 * the hero name and the skill type. Each key is looked up through I2 localisation, and the result
 * is passed through WoRTools.EvaluatePrefabsParametersFromContainer before it is returned.
 */
using PixelCustomMenuSystem;
using UnityEngine;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class SkillInfoScriptable : ScriptableObject
    {
        /// <summary>
        /// Every key starts with this prefix, followed directly by the hero name with no separator.
        /// </summary>
        private static readonly string HeroSkillsPath = "HeroSkills/";

        private static readonly string Offensive1Title = "Of1Title";
        private static readonly string Offensive2Title = "Of2Title";
        private static readonly string Defensive1Title = "Def1Title";
        private static readonly string Defensive2Title = "Def2Title";
        public Sprite[] HeroSkillsSprite;

        public enum SkillTypes
        {
            DefensiveBasic,
            DefensiveUltimate,
            OffensiveBasic,
            OffensiveUltimate
        }



        /// <summary>
        /// Maps the skill to one of the four title suffixes; for example, hero name Knight with
        /// OffensiveUltimate looks up HeroSkills/KnightOf2Title.
        /// </summary>
        public string GetSkillTitle(string currentHeroName, SkillTypes currentSkill)
        {
            string newSkillText = null;
            switch (currentSkill)
            {
                case SkillTypes.OffensiveBasic:
                    newSkillText = Offensive1Title;
                    break;
                case SkillTypes.DefensiveBasic:
                    newSkillText = Defensive1Title;
                    break;
                case SkillTypes.OffensiveUltimate:
                    newSkillText = Offensive2Title;
                    break;
                case SkillTypes.DefensiveUltimate:
                    newSkillText = Defensive2Title;
                    break;
            }
            // An enum value outside the four cases leaves newSkillText null, which concatenation
            // treats as empty, so the key is just the prefix plus the hero name.
            var title = I2.Loc.ScriptLocalization.Get(HeroSkillsPath + currentHeroName + newSkillText);
            title = WoRTools.EvaluatePrefabsParametersFromContainer(title);
            return title;
        }

        /// <summary>
        /// Uses the same scheme as the title with a Desc suffix: Knight with DefensiveBasic gives
        /// HeroSkills/KnightDef1Desc.
        /// </summary>
        public string GetSkillDesc(string currentHeroName, SkillTypes currentSkill)
        {
            string newSkillText = GetSkillTypeChain(currentSkill);
            var desc = I2.Loc.ScriptLocalization.Get(HeroSkillsPath + currentHeroName + newSkillText + "Desc");
            desc = WoRTools.EvaluatePrefabsParametersFromContainer(desc);
            return desc;
        }

        /// <summary>
        /// The key ends in Column1, for example HeroSkills/KnightOf1Column1 for OffensiveBasic.
        /// </summary>
        public string GetSkillCol1(string currentHeroName, SkillTypes currentSkill)
        {
            string newSkillText = GetSkillTypeChain(currentSkill);
            var desc = I2.Loc.ScriptLocalization.Get(HeroSkillsPath + currentHeroName + newSkillText + "Column1");
            desc = WoRTools.EvaluatePrefabsParametersFromContainer(desc);
            return desc;
        }

        /// <summary>
        /// The key ends in Column2, for example HeroSkills/KnightDef2Column2 for DefensiveUltimate.
        /// </summary>
        public string GetSkillCol2(string currentHeroName, SkillTypes currentSkill)
        {
            string newSkillText = GetSkillTypeChain(currentSkill);
            var desc = I2.Loc.ScriptLocalization.Get(HeroSkillsPath + currentHeroName + newSkillText + "Column2");
            desc = WoRTools.EvaluatePrefabsParametersFromContainer(desc);
            return desc;
        }



        /// <summary>
        /// Short prefix shared by the description and column keys; it matches the start of each
        /// title suffix, so Of1 pairs with Of1Title. Returns null for values outside the four
        /// cases.
        /// </summary>
        private string GetSkillTypeChain(SkillTypes currentSkill)
        {
            string newSkillText = null;
            switch (currentSkill)
            {
                case SkillTypes.OffensiveBasic:
                    newSkillText = "Of1";
                    break;
                case SkillTypes.DefensiveBasic:
                    newSkillText = "Def1";
                    break;
                case SkillTypes.OffensiveUltimate:
                    newSkillText = "Of2";
                    break;
                case SkillTypes.DefensiveUltimate:
                    newSkillText = "Def2";
                    break;
            }
            return newSkillText;
        }
    }
}
