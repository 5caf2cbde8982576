// Part of the engine stand-in's player loop: runs Invoke calls and coroutines for EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal sealed class CoroutineScheduler
    {
        sealed class InvokeEntry
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float time;
        }

        readonly List<InvokeEntry> m_Invokes = new List<InvokeEntry>();
        readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        int m_Pass;   // a coroutine runs at most once in each resume pass

        internal void Clear()
        {
            m_Invokes.Clear();
            foreach (Coroutine co in m_Coroutines) co.m_Done = true;
            m_Coroutines.Clear();
        }

        // ---------------------------------------------------------------- Invoke

        internal void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            m_Invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + delay });
        }

        internal void CancelInvoke(MonoBehaviour owner, string method)
        {
            m_Invokes.RemoveAll(e => ReferenceEquals(e.owner, owner) && e.method == method);
        }

        internal void RunInvokes()
        {
            foreach (InvokeEntry e in m_Invokes.ToArray())
            {
                if (!m_Invokes.Contains(e) || e.time > Time.time) continue;
                if (e.owner == null) { m_Invokes.Remove(e); continue; }
                m_Invokes.Remove(e);
                EngineLoop.CallMethod(e.owner, e.method, null);
            }
        }

        // ---------------------------------------------------------------- coroutines

        internal Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.gameObject == null || !owner.gameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            m_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        void Finish(Coroutine co)
        {
            if (co.m_Done) return;
            co.m_Done = true;
            co.m_Stack.Clear();
            m_Coroutines.Remove(co);
            // Coroutines that yielded this one go on right away.
            foreach (Coroutine waiting in m_Coroutines.ToArray())
                if (ReferenceEquals(waiting.m_Wait, co) && !waiting.m_Done) Advance(waiting);
        }

        internal void StopCoroutine(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.m_Owner, owner)) Finish(routine);
        }

        internal void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in m_Coroutines.ToArray())
                if (ReferenceEquals(co.m_Owner, owner) && co.m_Routine == routine) Finish(co);
        }

        internal void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in m_Coroutines.ToArray())
                if (ReferenceEquals(co.m_Owner, owner)) Finish(co);
        }

        internal void RemoveOwner(MonoBehaviour owner)
        {
            StopAll(owner);
            m_Invokes.RemoveAll(e => ReferenceEquals(e.owner, owner));
        }

        // Runs the coroutine until its top enumerator yields something to wait for.
        void Advance(Coroutine co)
        {
            co.m_LastPass = m_Pass;
            co.m_Wait = null;
            while (!co.m_Done && co.m_Stack.Count > 0)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                Coroutine other = current as Coroutine;
                if (other != null && other.m_Done) continue;
                AsyncOperation op = current as AsyncOperation;
                if (op != null && op.isDone) continue;
                co.m_Wait = current;
                co.m_WaitFrame = Time.frameCount;
                WaitForSeconds seconds = current as WaitForSeconds;
                if (seconds != null) co.m_WaitUntilTime = Time.time + seconds.m_Seconds;
                return;
            }
            if (!co.m_Done) Finish(co);
        }

        bool ReadyAfterUpdate(Coroutine co)
        {
            object wait = co.m_Wait;
            if (wait is WaitForFixedUpdate || wait is WaitForEndOfFrame) return false;
            if (wait is WaitForSeconds) return Time.time >= co.m_WaitUntilTime;
            if (wait is Coroutine) return ((Coroutine)wait).m_Done;
            if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
            return Time.frameCount > co.m_WaitFrame;
        }

        void Resume(Func<Coroutine, bool> ready)
        {
            m_Pass++;
            foreach (Coroutine co in m_Coroutines.ToArray())
            {
                // A destroyed behaviour's coroutines never run again.
                if (co.m_Owner.m_Destroyed) Finish(co);
                else if (!co.m_Done && co.m_LastPass != m_Pass && ready(co)) Advance(co);
            }
        }

        internal void ResumeAfterUpdate() { Resume(ReadyAfterUpdate); }

        internal void ResumeFixedUpdate() { Resume(co => co.m_Wait is WaitForFixedUpdate); }

        internal void ResumeEndOfFrame() { Resume(co => co.m_Wait is WaitForEndOfFrame); }
    }
}
