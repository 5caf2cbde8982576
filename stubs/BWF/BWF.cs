// Stand-in for the Bad Word Filter asset (Crosstales.BWF): small working filters. The bad-word
// and domain filters work over the word lists (one list per source name) whoever sets them up
// gives; capitalization and punctuation filters tone down shouting and repeated marks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Crosstales.BWF.Filter;
using Crosstales.BWF.Model;

namespace Crosstales.BWF.Model
{
    [Flags]
    public enum ManagerMask
    {
        None = 0,
        BadWord = 1,
        Domain = 2,
        Capitalization = 4,
        Punctuation = 8,
        All = BadWord | Domain | Capitalization | Punctuation
    }
}

namespace Crosstales.BWF.Filter
{
    // Replaces every listed word (whole words, any case) of the chosen sources by as many
    // ReplaceCharacters; no sources given means all of them.
    public class BadWordFilter
    {
        protected readonly Dictionary<string, string[]> sources;

        public BadWordFilter(Dictionary<string, string[]> sources) { this.sources = sources; }

        public string ReplaceCharacters = "*";

        public virtual string ReplaceAll(string text, params string[] sourceNames)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            foreach (string word in Words(sourceNames))
                text = Regex.Replace(text, Pattern(word), m => Mask(m.Value), RegexOptions.IgnoreCase);
            return text;
        }

        protected virtual string Pattern(string word) { return @"\b" + Regex.Escape(word) + @"\b"; }

        protected IEnumerable<string> Words(string[] sourceNames)
        {
            IEnumerable<KeyValuePair<string, string[]>> chosen = sourceNames == null || sourceNames.Length == 0
                ? sources
                : sources.Where(s => sourceNames.Contains(s.Key));
            return chosen.SelectMany(s => s.Value).Where(w => !string.IsNullOrEmpty(w)).Distinct();
        }

        string Mask(string found)
        {
            var masked = new System.Text.StringBuilder();
            while (masked.Length < found.Length)
                masked.Append(ReplaceCharacters);
            return masked.ToString(0, found.Length);
        }
    }

    // Same as the bad-word filter, for domain names ("example.com", also inside longer addresses).
    public class DomainFilter : BadWordFilter
    {
        public DomainFilter(Dictionary<string, string[]> sources) : base(sources) { }

        protected override string Pattern(string word) { return @"(\w+\.)*" + Regex.Escape(word) + @"\b"; }
    }

    // Words with more than CharacterNumber capital letters are lowered.
    public class CapitalizationFilter
    {
        public int CharacterNumber = 3;

        public string ReplaceAll(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            return Regex.Replace(text, @"\w+", m => m.Value.Count(char.IsUpper) > CharacterNumber ? m.Value.ToLowerInvariant() : m.Value);
        }
    }

    // Runs of more than CharacterNumber equal punctuation marks are cut to CharacterNumber.
    public class PunctuationFilter
    {
        public int CharacterNumber = 3;

        public string ReplaceAll(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            return Regex.Replace(text, @"([\p{P}])\1+", m => m.Value.Length > CharacterNumber ? m.Value.Substring(0, CharacterNumber) : m.Value);
        }
    }
}

namespace Crosstales.BWF
{
    // The filters the scene's BWF objects set up; empty word lists until they are given.
    public static class BWFManager
    {
        public static BadWordFilter BadWordFilter = new BadWordFilter(new Dictionary<string, string[]>());
        public static DomainFilter DomainFilter = new DomainFilter(new Dictionary<string, string[]>());
        public static CapitalizationFilter CapitalizationFilter = new CapitalizationFilter();
        public static PunctuationFilter PunctuationFilter = new PunctuationFilter();

        public static string ReplaceAll(string text, ManagerMask mask, params string[] sources)
        {
            if ((mask & ManagerMask.BadWord) != 0)
                text = BadWordFilter.ReplaceAll(text, sources);
            if ((mask & ManagerMask.Domain) != 0)
                text = DomainFilter.ReplaceAll(text, sources);
            if ((mask & ManagerMask.Capitalization) != 0)
                text = CapitalizationFilter.ReplaceAll(text);
            if ((mask & ManagerMask.Punctuation) != 0)
                text = PunctuationFilter.ReplaceAll(text);
            return text;
        }
    }
}
