using System.Collections.Generic;

/// <summary>
/// The heroes picked on the selection screen, one entry per player (0-based). A hero can be held by
/// one player only; the Random entry (-2) can be held by any number of them. When the phase ends,
/// every player left on Random or without a pick is given a hero that nobody holds.
/// InitializeCharacterSelection must run before any other member.
/// </summary>
public class CharacterSelectionPicks
{
    /// <summary>
    /// A player without a pick holds None (-1).
    /// </summary>
    private const int NoPick = (int)HeroNames.Names.None;

    private const int RandomPick = (int)HeroNames.Names.Random;

    private int[] playersSelections;

    public void InitializeCharacterSelection(int numberOfPlayers)
    {
        playersSelections = new int[numberOfPlayers];

        for (int i = 0; i < playersSelections.Length; i++)
        {
            playersSelections[i] = NoPick;
        }
    }

    /// <summary>
    /// Fails, leaving the picks unchanged, when another player already holds the hero. Picking again
    /// the hero the player holds succeeds.
    /// </summary>
    public bool PlayerPicks(int player, int heroIndex)
    {
        if (heroIndex != RandomPick)
        {
            for (int i = 0; i < playersSelections.Length; i++)
            {
                if (i != player && playersSelections[i] == heroIndex)
                {
                    return false;
                }
            }
        }

        playersSelections[player] = heroIndex;
        return true;
    }

    public void PlayerDeselectPicks(int player)
    {
        playersSelections[player] = NoPick;
    }

    /// <summary>
    /// Players on Random count as having picked.
    /// </summary>
    public int GetNumSelections()
    {
        int numSelections = 0;

        for (int i = 0; i < playersSelections.Length; i++)
        {
            if (playersSelections[i] != NoPick)
            {
                numSelections++;
            }
        }

        return numSelections;
    }

    public int GetRoomSize()
    {
        return playersSelections.Length;
    }

    /// <summary>
    /// Turns every Random or missing pick into one of the heroes 0 to NumCharacters - 1 that nobody
    /// holds, so the final picks are all different heroes.
    /// </summary>
    public void EndCharacterSelection()
    {
        List<int> freeHeroes = new List<int>();

        for (int hero = 0; hero < HeroNames.NumCharacters; hero++)
        {
            if (System.Array.IndexOf(playersSelections, hero) == -1)
            {
                freeHeroes.Add(hero);
            }
        }

        for (int i = 0; i < playersSelections.Length; i++)
        {
            if (playersSelections[i] == NoPick || playersSelections[i] == RandomPick)
            {
                int freeIndex = UnityEngine.Random.Range(0, freeHeroes.Count);
                playersSelections[i] = freeHeroes[freeIndex];
                freeHeroes.RemoveAt(freeIndex);
            }
        }
    }

    /// <summary>
    /// One hero index per player, 0-based by player.
    /// </summary>
    public int[] GetPlayersSelections()
    {
        return playersSelections;
    }
}
