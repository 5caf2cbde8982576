// Stand-in for UnityScript.Lang.Array, the engine's untyped growable array, as the menu's
// NavegableSlider uses it: built empty and filled, or taken from a string array.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();

        public int length { get { return items.Count; } }

        public int Count { get { return items.Count; } }

        public object this[int index] { get { return items[index]; } }

        public void Add(object value) { items.Add(value); }

        public static implicit operator Array(string[] values)
        {
            var array = new Array();
            foreach (var value in values) array.Add(value);
            return array;
        }
    }
}
