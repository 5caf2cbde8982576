// Stand-in for BehaviorDesigner.Runtime.SharedVariable: a value the tasks of a tree share.
// The game declares its own typed variables (SharedTransform, SharedVector3, ...) on top of it.
namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable<T>
    {
        protected T mValue;

        public T Value { get { return mValue; } set { mValue = value; } }
    }
}
