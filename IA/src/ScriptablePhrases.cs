/*
 * Holds six arrays of Phrase values set in the inspector, one for each mix of team or all players,
 * gameplay or end game, and plain or reward. Each GetAll method walks one array in order and looks
 * up every value in I2 Localization under prefix plus the enum name, returning the translated
 * strings. SavedPhrases stores the enum names themselves and takes its defaults from the first
 * element of three of these arrays.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

public class ScriptablePhrases : ScriptableObject
{
    //the key to use on I2 language manager
    public static string prefix = "Phrase/";

    /// <summary>
    /// The member names are the suffixes of the localization terms and are also the strings
    /// SavedPhrases persists, so renaming a member breaks both its lookup and any saved slot
    /// holding it. The numbering has gaps (there is no Phrase062), so a member's integer value does
    /// not match the number in its name. Unity serializes enum fields by integer value, so
    /// inserting or reordering members shifts the phrases stored in existing assets.
    /// </summary>
    public enum Phrase
    {
        Phrase001, Phrase002, Phrase003, Phrase004, Phrase005, Phrase006,
        Phrase007, Phrase008, Phrase009, Phrase010, Phrase011, Phrase012,
        Phrase013, Phrase014, Phrase015, Phrase016, Phrase017, Phrase018,
        Phrase019, Phrase020, Phrase021, Phrase022, Phrase023, Phrase024,
        Phrase025, Phrase026, Phrase027, Phrase028, Phrase029, Phrase030,
        Phrase031, Phrase032, Phrase033, Phrase034, Phrase035, Phrase036,
        Phrase037, Phrase038, Phrase039, Phrase040, Phrase041, Phrase042,
        Phrase043, Phrase044, Phrase045, Phrase046, Phrase047, Phrase048, 
        Phrase049, Phrase050, Phrase051, Phrase052, Phrase053, Phrase054,
        Phrase055, Phrase056, Phrase057, Phrase058, Phrase059, Phrase060,
        Phrase061, Phrase063, Phrase064, Phrase065, Phrase066, Phrase067,
        Phrase068, Phrase069, Phrase070, Phrase071, Phrase072, Phrase073,
        Phrase074, Phrase075, Phrase076, Phrase077, Phrase078, Phrase081, 
        Phrase082, Phrase083, Phrase086, Phrase091, Phrase092, Phrase095, 
        Phrase096, Phrase097, Phrase101, Phrase107, Phrase112, Phrase115, 
        Phrase118, Phrase119, Phrase120, Phrase122, Phrase124, Phrase125, 
        Phrase128, Phrase129, Phrase133, Phrase138, Phrase139, Phrase141, 
        Phrase143, Phrase146, Phrase147, Phrase150, Phrase151
    }

    /// <summary>
    /// SavedPhrases.Load reads element 0 of phrasesTeamGameplay, phrasesAllGameplay and
    /// phrasesAllEndGame as defaults, so those three arrays need at least one entry.
    /// </summary>
    [SerializeField] public Phrase[] phrasesTeamGameplay;
    [SerializeField] public Phrase[] phrasesRewardTeamGameplay;
    [SerializeField] public Phrase[] phrasesAllGameplay;
    [SerializeField] public Phrase[] phrasesRewardAllGameplay;
    [SerializeField] public Phrase[] phrasesAllEndGame;
    [SerializeField] public Phrase[] phrasesRewardAllEndGame;
    
    /// <summary>
    /// Returns one string per array element in the same order, duplicates included; an empty array
    /// gives an empty list. The five getters below follow the same pattern, each on its own array.
    /// </summary>
    public List<string> GetAllPhrasesTeamGameplay()
    {
        List<string> listOfStrings = new List<string>();

        for (int i = 0; i < phrasesTeamGameplay.Length; i++)
        {
            // Adding the enum to a string uses the member's name, so the term is the prefix
            // followed by that name.
            listOfStrings.Add(ScriptLocalization.Get(prefix + phrasesTeamGameplay[i]));
        }
            
        return listOfStrings;
    }

    public List<string> GetAllPhrasesRewardTeamGameplay()
    {
        List<string> listOfStrings = new List<string>();

        for (int i = 0; i < phrasesRewardTeamGameplay.Length; i++)
        {
            listOfStrings.Add(ScriptLocalization.Get(prefix + phrasesRewardTeamGameplay[i]));
        }

        return listOfStrings;
    }

    public List<string> GetAllPhrasesAllGameplay()
    {
        List<string> listOfStrings = new List<string>();

        for (int i = 0; i < phrasesAllGameplay.Length; i++)
        {
            listOfStrings.Add(ScriptLocalization.Get(prefix + phrasesAllGameplay[i]));
        }

        return listOfStrings;
    }

    public List<string> GetAllPhrasesRewardAllGameplay()
    {
        List<string> listOfStrings = new List<string>();

        for (int i = 0; i < phrasesRewardAllGameplay.Length; i++)
        {
            listOfStrings.Add(ScriptLocalization.Get(prefix + phrasesRewardAllGameplay[i]));
        }

        return listOfStrings;
    }

    public List<string> GetAllPhrasesAllEndGame()
    {
        List<string> listOfStrings = new List<string>();

        for (int i = 0; i < phrasesAllEndGame.Length; i++)
        {
            listOfStrings.Add(ScriptLocalization.Get(prefix + phrasesAllEndGame[i]));
        }

        return listOfStrings;
    }

    public List<string> GetAllPhrasesRewardAllEndGame()
    {
        List<string> listOfStrings = new List<string>();

        for (int i = 0; i < phrasesRewardAllEndGame.Length; i++)
        {
            listOfStrings.Add(ScriptLocalization.Get(prefix + phrasesRewardAllEndGame[i]));
        }

        return listOfStrings;
    }
}
