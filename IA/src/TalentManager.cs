/*
 * Wraps a MessageData.TalentManager and exposes its ten build talent flags as read-write
 * properties that pass straight through to that object, so the wrapper keeps no state of its own.
 * The constructor that takes an object keeps the passed instance, and GetInternal returns that
 * same instance, so a change made through either one is seen by the other. GetBuild reads a hero's
 * talents for a player from SaveDataManager's local data.
 */
using UnityEngine;
using MessageData;

public class TalentManager
{
    /// <summary>
    /// Same order as TalentData.TalentName, so the underlying values 0 to 9 line up. The member
    /// names are the same strings TalentData uses to build its localization keys.
    /// </summary>
    public enum BuildType
    {
        OffensiveBasicBuild1, //Build 1
        OffensiveBasicBuild2, //Build 2
        DefensiveBasicBuild1, //Build 1
        DefensiveBasicBuild2, //Build 2

        OffensiveUltimateBuild1, //Build 1
        OffensiveUltimateBuild2, //Build 2
        DefensiveUltimateBuild1, //Build 1
        DefensiveUltimateBuild2, //Build 2

        SpecialBuild1, //Build 1
        SpecialBuild2, //Build 2
    }

    private MessageData.TalentManager internalData;
    
    public TalentManager(MessageData.TalentManager internalClass)
    {
        internalData = new MessageData.TalentManager();
        // The passed instance is stored as-is, so the property setters below change that caller's
        // object.
        internalData = internalClass;
    }
    
    public TalentManager()
    {
        internalData = new MessageData.TalentManager();
    }
    
    public bool build1BasicOffensive
    {
        get { return internalData.build1BasicOffensive; }
        set { internalData.build1BasicOffensive = value; }
    }
    
    public bool build2BasicOffensive
    {
        get { return internalData.build2BasicOffensive; }
        set { internalData.build2BasicOffensive = value; }
    }
    
    public bool build1BasicDefensive
    {
        get { return internalData.build1BasicDefensive; }
        set { internalData.build1BasicDefensive = value; }
    }
    
    public bool build2BasicDefensive
    {
        get { return internalData.build2BasicDefensive; }
        set { internalData.build2BasicDefensive = value; }
    }
    
    public bool build1UltimateOffensive
    {
        get { return internalData.build1UltimateOffensive; }
        set { internalData.build1UltimateOffensive = value; }
    }
    
    public bool build2UltimateOffensive
    {
        get { return internalData.build2UltimateOffensive; }
        set { internalData.build2UltimateOffensive = value; }
    }
    
    public bool build1UltimateDefensive
    {
        get { return internalData.build1UltimateDefensive; }
        set { internalData.build1UltimateDefensive = value; }
    }
    
    public bool build2UltimateDefensive
    {
        get { return internalData.build2UltimateDefensive; }
        set { internalData.build2UltimateDefensive = value; }
    }
    
    public bool build1Special
    {
        get { return internalData.build1Special; }
        set { internalData.build1Special = value; }
    }
    
    public bool build2Special
    {
        get { return internalData.build2Special; }
        set { internalData.build2Special = value; }
    }

    public MessageData.TalentManager GetInternal()
    {
        return internalData;
    }

    //Metodo en especifico para poder acceder al stock local y obtener datos en caliente. NO es una consulta de red, es meramente local
    public static TalentManager GetBuild(string heroName, int player)
    {
        // Player indices below 0 become 0 and indices above 3 become 3. For example, -1 reads
        // player 0 and 7 reads player 3.
        var playerBuild = Mathf.Clamp(player, 0, 3);
        
        //Los datos se cargan en el load de LoadDataScreen
        try
        {
            // Returns the stored instance itself, so setting its flags changes the local data.
            var build = SaveDataManager.Data.Players[playerBuild][heroName].talents;
            return build;
        }
        catch (System.Exception e)
        {
            // Any exception from the lookup, such as an index or key the data does not hold, is
            // logged and turned into a null result, so callers must handle null.
            EditorTools.EditorDebug.Log("Problema al cargar talentos: " + e);
            return null;
        }
    }
}
