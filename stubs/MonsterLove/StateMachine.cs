// Stand-in for MonsterLove.StateMachine (with the transition groups the game's menus pass): a
// small working state machine over an enum. It finds the owner's methods named <State>_Enter
// and <State>_Exit by reflection and calls them on each change; a change that is not among the
// allowed transitions is refused.
using System;
using System.Collections.Generic;
using System.Reflection;

// The transition types sit outside any namespace: the menus name them both with and without
// `using MonsterLove.StateMachine`.
public class TransitionPair<T> where T : struct, IConvertible, IComparable
{
    public readonly T from;
    public readonly T to;

    public TransitionPair(T from, T to)
    {
        this.from = from;
        this.to = to;
    }
}

public class TransitionGroup<T> where T : struct, IConvertible, IComparable
{
    readonly TransitionPair<T>[] pairs;

    public TransitionGroup(params TransitionPair<T>[] pairs) { this.pairs = pairs; }

    internal bool Allows(T from, T to)
    {
        foreach (TransitionPair<T> pair in pairs)
        {
            if (EqualityComparer<T>.Default.Equals(pair.from, from) && EqualityComparer<T>.Default.Equals(pair.to, to))
                return true;
        }
        return false;
    }
}

namespace MonsterLove.StateMachine
{
    public class StateMachine<T> where T : struct, IConvertible, IComparable
    {
        readonly object owner;
        readonly TransitionGroup<T> transitions;

        public T State { get; private set; }

        StateMachine(object owner, T initialState, TransitionGroup<T> transitions)
        {
            this.owner = owner;
            this.transitions = transitions;
            State = initialState;
        }

        // Starts in initialState and runs its _Enter.
        public static StateMachine<T> Initialize(object owner, T initialState, TransitionGroup<T> transitions)
        {
            var machine = new StateMachine<T>(owner, initialState, transitions);
            machine.Call(initialState + "_Enter");
            return machine;
        }

        public void ChangeState(T newState)
        {
            if (transitions != null && !transitions.Allows(State, newState))
                return;
            Call(State + "_Exit");
            State = newState;
            Call(newState + "_Enter");
        }

        // Calls the owner's parameterless method of that name, public or not, declared anywhere
        // up its class chain (the most derived override wins).
        void Call(string methodName)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    ((Action)Delegate.CreateDelegate(typeof(Action), owner, method))();
                    return;
                }
            }
        }
    }
}
