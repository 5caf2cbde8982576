/*
 * Plain record of one state entry: its type, id, timing, four coefficients, locality, removability
 * and an optional composed owner.
 */
using UnityEngine;
using Newtonsoft.Json;

public class StackState
{
    public StateData.Type state;
    public int id;
    public float time;

    public float maxTime;

    public float coef;
    public float coef2;
    public float coef3;
    public float coef4;

    public bool isLocal;

    /// <summary>
    /// Entries start out removable unless this is set otherwise.
    /// </summary>
    public bool removable = true;

    public HeroStates.IComposedState composedState;

    public StackState(StateData.Type type)
    {
        state = type;
    }
}
