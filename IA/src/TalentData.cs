using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Maps each TalentName to its icon and its localization keys. Sprites are found by asset name, and
/// localized text by key.
/// </summary>
public class TalentData : ScriptableObject
{
    #region TalentName String References
    //Talentos de R1
    private const string OFFENSIVE_BASIC_1 = "B1T1";
    private const string DEFENSIVE_BASIC_1 = "B1T2";
    private const string OFFENSIVE_ULTIMATE_1 = "B1T3";
    private const string DEFENSIVE_ULTIMATE_1 = "B1T4";
    private const string SPECIAL_1 = "B1T5";

    //Talentos de R2
    private const string OFFENSIVE_BASIC_2 = "B2T1";
    private const string DEFENSIVE_BASIC_2 = "B2T2";
    private const string OFFENSIVE_ULTIMATE_2 = "B2T3";
    private const string DEFENSIVE_ULTIMATE_2 = "B2T4";
    private const string SPECIAL_2 = "B2T5";
    #endregion

    //Descripciones de los talentos
    private const string OFFENSIVE_BASIC1_DESC = "OffensiveBasicBuild1";
    private const string OFFENSIVE_BASIC2_DESC = "OffensiveBasicBuild2";
    private const string OFFENSIVE_ULTIMATE1_DESC = "OffensiveUltimateBuild1";
    private const string OFFENSIVE_ULTIMATE2_DESC = "OffensiveUltimateBuild2";

    private const string DEFENSIVE_BASIC1_DESC = "DefensiveBasicBuild1";
    private const string DEFENSIVE_BASIC2_DESC = "DefensiveBasicBuild2";
    private const string DEFENSIVE_ULTIMATE1_DESC = "DefensiveUltimateBuild1";
    private const string DEFENSIVE_ULTIMATE2_DESC = "DefensiveUltimateBuild2";

    private const string SPECIAL1_DESC = "SpecialBuild1";
    private const string SPECIAL2_DESC = "SpecialBuild2";

    private const string LOCALIZATION_PREFIX = "HeroTalents/";
    private const string LOCALIZATION_DESC_SUFFIX = "Desc";

    /// <summary>
    /// Each sprite's asset name must be the hero name followed by a code such as "B1T3". Two
    /// sprites with the same name make Initialize throw.
    /// </summary>
    [SerializeField]
    private Sprite[] _talentSprites;
    private Dictionary<string, Sprite> _talentSpritesDic;

    /// <summary>
    /// GetTalentByIndex casts ints straight to this enum, so these numeric values are the index
    /// contract. None (-1) has no key in either switch.
    /// </summary>
    public enum TalentName
    {
        None = -1, //Sin nombre, para el error
        
        OffensiveBasic1 = 0, //talento ofensivo de tiempo de enfriamiento. Build 1
        OffensiveBasic2 = 1, //talento ofensivo de tiempo de enfriamiento. Build 2
        DefensiveBasic1 = 2, //talento defensivo de tiempo de enfriamiento. Build 1
        DefensiveBasic2 = 3, //talento defensivo de tiempo de enfriamiento. Build 2

        OffensiveUltimate1 = 4, //talento ofensivo ultimate. Build 1
        OffensiveUltimate2 = 5, //talento ofensivo ultimate. Build 2
        DefensiveUltimate1 = 6, //talento defensivo ultimate. Build 1
        DefensiveUltimate2 = 7, //talento defensivo ultimate. Build 2
        
        Special1 = 8, //Talento especial. Build 1
        Special2 = 9, //Talento Especial. Build 2
    }

    //Inicializa el diccionario de sprites
    public void Initialize()
    {
        //Si el diccionario esta inicializado no hacer nada
        if (_talentSpritesDic != null) return;

        //Cargar los sprites en un diccionario
        _talentSpritesDic = new Dictionary<string, Sprite>();

        // A null entry is skipped and logged once for each null slot. The rest of the sprites
        // still load.
        for (var i = 0; i < _talentSprites.Length; i++)
        {
            //Evaluar que no sea null. Es el error mas estupido pero digo por si acaso.
            if (_talentSprites != null && _talentSprites[i] != null)
            {
                // Dictionary.Add throws on a duplicate name. The dictionary is then left non-null
                // and partly filled, so later Initialize calls return early and never retry.
                _talentSpritesDic.Add(_talentSprites[i].name, _talentSprites[i]);
            }

            else EditorTools.EditorDebug.Log("No estan asignados los sprites de talentos en _talentSprites");
        }
    }

    //Retorna segun el nombre del talento, su titulo
    public string GetTalentTitle(string heroName, TalentName selectedTalent)
    {
        var description = I2.Loc.ScriptLocalization.Get(GetTalentTitleKey(heroName, selectedTalent));
        return description;
    }

    //Retorna segun el nombre del talento, su descripcion
    public string GetTalentDescription(string heroName, TalentName selectedTalent)
    {
        var description = I2.Loc.ScriptLocalization.Get(GetTalentDescKey(heroName, selectedTalent));
        // Only the description, not the title, is passed through
        // EvaluatePrefabsParametersFromContainer.
        return WoRTools.EvaluatePrefabsParametersFromContainer(description);
    }

    /// <summary>
    /// Builds the sprite dictionary on first use. Returns null when no sprites were registered.
    /// </summary>
    public Sprite GetTalentSprite(string heroName, TalentName selectedTalent)
    {
        //Inicializar los sprites en caso de que no lo estuvieran
        if (_talentSpritesDic == null) Initialize();

        //Volver a testear, si sigue sin haber luego del initialize, fuck off
        //Claramente es que no estan asignados los sprites del talento aqui
        if (_talentSpritesDic == null || _talentSpritesDic.Count == 0) return null;

        // For None or any value outside the enum, talentKey stays null and the lookup key becomes
        // just heroName.
        string talentKey = null;

        switch (selectedTalent)
        {
            case TalentName.OffensiveBasic1:
                talentKey = OFFENSIVE_BASIC_1;
                break;
            case TalentName.OffensiveBasic2:
                talentKey = OFFENSIVE_BASIC_2;
                break;
            case TalentName.DefensiveBasic1:
                talentKey = DEFENSIVE_BASIC_1;
                break;
            case TalentName.DefensiveBasic2:
                talentKey = DEFENSIVE_BASIC_2;
                break;
            case TalentName.OffensiveUltimate1:
                talentKey = OFFENSIVE_ULTIMATE_1;
                break;
            case TalentName.OffensiveUltimate2:
                talentKey = OFFENSIVE_ULTIMATE_2;
                break;
            case TalentName.DefensiveUltimate1:
                talentKey = DEFENSIVE_ULTIMATE_1;
                break;
            case TalentName.DefensiveUltimate2:
                talentKey = DEFENSIVE_ULTIMATE_2;
                break;
            case TalentName.Special1:
                talentKey = SPECIAL_1;
                break;
            case TalentName.Special2:
                talentKey = SPECIAL_2;
                break;
        }

        // Throws KeyNotFoundException when no sprite has the combined name. For example,
        // OffensiveUltimate2 needs a sprite named heroName + "B2T3".
        return _talentSpritesDic[heroName + talentKey];
    }

    //Para ver por indice
    public TalentName GetTalentByIndex(int index)
    {
        // There is no range check. An index such as 12 gives an undefined TalentName, which the
        // switches treat like None.
        return (TalentName) index;
    }

    //Retorna la KEY de localizacion que permite redireccionar al texto del talento en el spreadsheet
    //Por heroe, por talento en especifico
    private string GetTalentTitleKey(string heroName, TalentName talentName)
    {
        string titleRef = null;

        // An unmatched value leaves titleRef null, and concatenation treats null as empty. The key
        // is then "HeroTalents/" + heroName.
        switch (talentName)
        {
            case TalentName.OffensiveBasic1:
                titleRef = OFFENSIVE_BASIC1_DESC;
                break;
            case TalentName.OffensiveBasic2:
                titleRef = OFFENSIVE_BASIC2_DESC;
                break;
            case TalentName.DefensiveBasic1:
                titleRef = DEFENSIVE_BASIC1_DESC;
                break;
            case TalentName.DefensiveBasic2:
                titleRef = DEFENSIVE_BASIC2_DESC;
                break;
            case TalentName.OffensiveUltimate1:
                titleRef = OFFENSIVE_ULTIMATE1_DESC;
                break;
            case TalentName.OffensiveUltimate2:
                titleRef = OFFENSIVE_ULTIMATE2_DESC;
                break;
            case TalentName.DefensiveUltimate1:
                titleRef = DEFENSIVE_ULTIMATE1_DESC;
                break;
            case TalentName.DefensiveUltimate2:
                titleRef = DEFENSIVE_ULTIMATE2_DESC;
                break;
            case TalentName.Special1:
                titleRef = SPECIAL1_DESC;
                break;
            case TalentName.Special2:
                titleRef = SPECIAL2_DESC;
                break;
        }
        
        // Example: heroName + OffensiveUltimate1 gives "HeroTalents/" + heroName +
        // "OffensiveUltimateBuild1".
        var locKey = LOCALIZATION_PREFIX + heroName + titleRef;
        return locKey;
    }

    private string GetTalentDescKey(string heroName, TalentName talentName)
    {
        // The description key is always the title key plus "Desc", e.g.
        // "...OffensiveUltimateBuild1Desc".
        var descKey = GetTalentTitleKey(heroName, talentName) + LOCALIZATION_DESC_SUFFIX;
        return descKey;
    }
}
