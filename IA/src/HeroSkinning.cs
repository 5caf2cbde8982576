using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skin of one hero model: its pieces (head, chest, arms, legs, item, body), each with the
/// sets it can wear. Equipping a set shows that set's object of the piece and hides the others.
/// The menus read the pieces' sprites and names; the game equips the skin the player brought.
/// </summary>
public class HeroSkinning : MonoBehaviour
{
    /// <summary>
    /// In the order of SkinData's pieces. The skins menu takes a piece's position in Pieces as its
    /// SkinType, so Pieces follows this order too.
    /// </summary>
    public enum SkinType
    {
        Head,
        Chest,
        Arms,
        Legs,
        Item,
        Body
    }

    [Serializable]
    public class SkinSet
    {
        [Tooltip("Imagen del set en los menús.")]
        public Sprite SetSprite;
        [Tooltip("Objeto del modelo que se muestra con este set.")]
        public GameObject SetObject;
    }

    [Serializable]
    public class SkinPiece
    {
        public SkinType type;
        [Tooltip("Término de localización del nombre de la pieza.")]
        public string PieceName;
        public List<SkinSet> Sets;
    }

    #region Inspector
    [Tooltip("Héroe del modelo; su nombre es la clave de sus datos guardados.")]
    [SerializeField] private HeroNames.Names hero;

    public SkinPiece[] Pieces;

    [Tooltip("Término de localización del nombre de cada set, por índice de set.")]
    public string[] HeroSetNames;
    #endregion

    /// <summary>
    /// The set each piece wears, by the piece's position in Pieces. Until a set is equipped every
    /// piece wears set 0.
    /// </summary>
    private int[] currentSets;

    /// <summary>
    /// Equips the skin saved for this hero by the first player.
    /// </summary>
    public void SetSavedSkin()
    {
        SetSkin(SaveDataManager.Data.Players[0][hero.ToString()].Skins);
    }

    public void SetSkin(SkinData skinData)
    {
        for (int i = 0; i < Pieces.Length; i++)
        {
            SetPiece(Pieces[i].type, GetSkinDataSet(skinData, Pieces[i].type));
        }
    }

    public void SetPiece(SkinType type, int index)
    {
        CheckCurrentSets();
        for (int i = 0; i < Pieces.Length; i++)
        {
            if (Pieces[i].type != type)
            {
                continue;
            }
            currentSets[i] = index;
            for (int j = 0; j < Pieces[i].Sets.Count; j++)
            {
                if (Pieces[i].Sets[j].SetObject != null)
                {
                    Pieces[i].Sets[j].SetObject.SetActive(j == index);
                }
            }
        }
    }

    /// <summary>
    /// The object of the set the piece of that type wears now, or null when the model has no such
    /// piece.
    /// </summary>
    public GameObject GetCurrentObject(SkinType type)
    {
        CheckCurrentSets();
        for (int i = 0; i < Pieces.Length; i++)
        {
            if (Pieces[i].type == type)
            {
                return Pieces[i].Sets[currentSets[i]].SetObject;
            }
        }
        return null;
    }

    private void CheckCurrentSets()
    {
        if (currentSets == null || currentSets.Length != Pieces.Length)
        {
            currentSets = new int[Pieces.Length];
        }
    }

    private static int GetSkinDataSet(SkinData skinData, SkinType type)
    {
        switch (type)
        {
            case SkinType.Head:
                return skinData.HeadPiece;
            case SkinType.Chest:
                return skinData.ChestPiece;
            case SkinType.Arms:
                return skinData.ArmsPiece;
            case SkinType.Legs:
                return skinData.LegPiece;
            case SkinType.Item:
                return skinData.ItemPiece;
            default:
                return skinData.BodyPiece;
        }
    }
}
