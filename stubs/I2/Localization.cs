// Stand-in for I2 Localization (I2.Loc): a term table in memory. LanguageSource components hold the
// languages and terms whoever loads them adds; LocalizationManager looks terms up in the first
// language of the sources. There is no Google sync: Import_Google answers at once that nothing new
// came.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public class TermData
    {
        public string Term;
        // One translation per language of the source, in the source's language order.
        public string[] Languages = new string[0];
    }

    public class LanguageSource : MonoBehaviour
    {
        readonly List<string> languages = new List<string>();
        readonly Dictionary<string, TermData> terms = new Dictionary<string, TermData>();

        public event Action<LanguageSource, bool, string> Event_OnSourceUpdateFromGoogle;

        void Awake()
        {
            if (!LocalizationManager.Sources.Contains(this))
                LocalizationManager.Sources.Add(this);
        }

        void OnDestroy() { LocalizationManager.Sources.Remove(this); }

        public void AddLanguage(string languageName)
        {
            if (languages.Contains(languageName))
                return;
            languages.Add(languageName);
            foreach (TermData term in terms.Values)
                Array.Resize(ref term.Languages, languages.Count);
        }

        public TermData AddTerm(string term)
        {
            TermData data;
            if (!terms.TryGetValue(term, out data))
            {
                data = new TermData { Term = term, Languages = new string[languages.Count] };
                terms.Add(term, data);
            }
            return data;
        }

        internal string GetTranslation(string term)
        {
            TermData data;
            if (!terms.TryGetValue(term, out data) || data.Languages.Length == 0)
                return null;
            return data.Languages[0];
        }

        public void Import_Google(bool forceUpdate)
        {
            if (Event_OnSourceUpdateFromGoogle != null)
                Event_OnSourceUpdateFromGoogle(this, false, "No Google service to update from");
        }
    }

    // The scenes' label localizer; no label here is driven by it.
    public class Localize : MonoBehaviour { }

    public static class LocalizationManager
    {
        public static List<LanguageSource> Sources = new List<LanguageSource>();

        // Takes in the LanguageSource objects of the loaded scenes and drops destroyed ones.
        public static void UpdateSources()
        {
            Sources.RemoveAll(s => s == null);
            foreach (LanguageSource source in UnityEngine.Object.FindObjectsOfType<LanguageSource>())
                if (!Sources.Contains(source))
                    Sources.Add(source);
        }

        // A term no source translates comes back as the term itself, so callers always get text
        // (they Replace placeholders in it straight away).
        public static string GetTranslation(string term)
        {
            foreach (LanguageSource source in Sources)
            {
                string translation = source.GetTranslation(term);
                if (!string.IsNullOrEmpty(translation))
                    return translation;
            }
            return term;
        }
    }
}
