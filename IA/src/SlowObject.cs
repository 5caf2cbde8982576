/*
 * Records a slow applied by CheckSlows: the speed increment id, the target object, and the
 * target's SkillsNature found directly or through its ColliderPrediction.
 */
using UnityEngine;

public class SlowObject
{
    private GameObject gameObject;
    private SkillsNature nature;
    private int id;

    public SlowObject(int _id, GameObject _gameObject)
    {
        id = _id;
        gameObject = _gameObject;
        // The nature stays null when the object has neither a SkillsNature nor a
        // ColliderPrediction.
        nature = _gameObject.GetComponent<SkillsNature>();
        var colliderPrediction = _gameObject.GetComponent<ColliderPrediction>();
        if (nature == null && colliderPrediction != null)
            nature = colliderPrediction.mySkill;
    }

    public int GetId()
    {
        return id;
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    public SkillsNature GetSkillNature()
    {
        return nature;
    }
}
