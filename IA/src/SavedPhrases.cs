/*
 * Keeps a 5×4 grid of phrase strings and saves it as JSON under the single PlayerPrefs key
 * "SavedPhrases". Load either replaces the grid with the stored one, or fills any empty slot with
 * the first phrase of its row's category from a ScriptablePhrases asset and then writes the result
 * back through Save.
 */
using UnityEngine;
using Newtonsoft.Json;

[System.Serializable]
public class SavedPhrases
{
    public string[][] phrases;

    public SavedPhrases()
    {
        // Rows 0 and 1 take their defaults from team gameplay phrases, rows 2 and 3 from
        // all-gameplay phrases, and row 4 from end-game phrases.
        phrases = new string[5][];

        for (int i = 0; i < phrases.Length; i++)
        {
            phrases[i] = new string[4];
        }
    }

    //load the phrases from playerprefs if exists. otherwise, fill the empty slots with the first phrase of their category and save them
    public void Load(ScriptablePhrases scriptablePhrases)
    {
        if (PlayerPrefs.HasKey("SavedPhrases"))
        {
            SavedPhrases savedPhrases = JsonConvert.DeserializeObject<SavedPhrases>(PlayerPrefs.GetString("SavedPhrases"));
            // The whole array is swapped for the stored one, so after loading its shape is
            // whatever was saved, not necessarily 5×4.
            phrases = savedPhrases.phrases;
        }
        else
        {
            for (int i = 0; i < phrases.Length; i++)
            {
                for (int j = 0; j < phrases[i].Length; j++)
                {
                    if (phrases[i][j] == null || phrases[i][j] == string.Empty)
                    {
                        if (i <= 1)
                        {
                            // ToString stores the enum member's name (for example "Phrase001"),
                            // not a localized text.
                            phrases[i][j] = scriptablePhrases.phrasesTeamGameplay[0].ToString();
                        }
                        else if (i <= 3)
                        {
                            phrases[i][j] = scriptablePhrases.phrasesAllGameplay[0].ToString();
                        }
                        else
                        {
                            phrases[i][j] = scriptablePhrases.phrasesAllEndGame[0].ToString();
                        }
                    }
                }
            }

            Save();
        }
    }

    public void Save()
    {
        PlayerPrefs.SetString("SavedPhrases", JsonConvert.SerializeObject(this));
        PlayerPrefs.Save();
    }
}
