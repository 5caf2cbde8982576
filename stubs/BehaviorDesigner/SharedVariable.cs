// Stand-in for BehaviorDesigner.Runtime.SharedVariable: a named value that tasks of a tree share.
// The game declares its own typed variables (SharedTransform, SharedVector3, ...) on top of it.
namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        public string Name { get; set; }
    }

    public abstract class SharedVariable<T> : SharedVariable
    {
        protected T mValue;

        public T Value { get { return mValue; } set { mValue = value; } }

        public override string ToString() { return mValue == null ? "null" : mValue.ToString(); }
    }
}
