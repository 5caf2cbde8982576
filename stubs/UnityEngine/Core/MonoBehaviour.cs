// Stand-in for UnityEngine.MonoBehaviour: the script base. Its magic methods (Awake, OnEnable,
// Start, Update, ...) are found by reflection and called by EngineLoop; Invoke and coroutines
// are run by EngineLoop's scheduler.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Lifecycle state kept by EngineLoop.
        internal bool m_Awoken;
        internal bool m_OnEnableCalled;
        internal bool m_Started;

        public void Invoke(string methodName, float time) { EngineLoop.Scheduler.AddInvoke(this, methodName, time); }

        public void CancelInvoke(string methodName) { EngineLoop.Scheduler.CancelInvoke(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.Scheduler.StartCoroutine(this, routine); }

        public void StopCoroutine(IEnumerator routine) { EngineLoop.Scheduler.StopCoroutine(this, routine); }

        public void StopCoroutine(Coroutine routine) { EngineLoop.Scheduler.StopCoroutine(this, routine); }

        public void StopAllCoroutines() { EngineLoop.Scheduler.StopAll(this); }
    }
}
