/*
 * Maps between hero indices, enum values and hero name strings; playable heroes start at 0, and
 * Random and None sit at negative values.
 */
using System;
using UnityEngine;

public static class HeroNames
{
    /// <summary>
    /// Equals Sakara's value, 7.
    /// </summary>
    public const int NumCharacters = (int)Names.Sakara;

    public static Names GetHeroByIndex(int index)
    {
        return (Names)index;
    }

    /// <summary>
    /// An index equal to NumCharacters yields "Random"; other indices yield the enum name, or the
    /// number as text when no member has that value.
    /// </summary>
    public static string GetHeroNameWithRandomAtEnd(int index)
    {
        if (index == NumCharacters)//if a total random is selected
        {
            index = (int)Names.Random; //set index to the index equivalent of the "Random" (total random) hero name
        }
        return ((Names)index).ToString();
    }

    /// <summary>
    /// Enum.Parse is case-sensitive here and throws on an unknown name.
    /// </summary>
    public static Names GetSelectedHeroByName(string heroName)
    {
        return (Names)Enum.Parse(typeof(Names), heroName);
    }

    /// <summary>
    /// Walks every enum value upward from Random (-2), ten values in all, comparing each name with
    /// the string.
    /// </summary>
    public static bool IsTheStringAHero(string btnName)
    {
        int total = Enum.GetValues(typeof(Names)).Length;
        int index = (int)Names.Random;
        bool isHero = false;
        for (int i = 0; i < total; i++)
        {
            string h = ((Names)index).ToString();
            if (h == btnName)
            {
                isHero = true;
                break;
            }
            else
            {
                index++;
            }
        }
        return isHero;
    }

    public enum NamesNormal
    {
        Ryûnosuke
    }

    public enum Names
    {
        Random = -2,
        None = -1,
        Korban = 0,
        Ryunosuke,
        Mendelae,
        Pryckon,
        Ylwa,
        Zythrall,
        Darcey,
        Sakara
    }
}
