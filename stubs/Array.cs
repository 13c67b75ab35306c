// A stand-in for the UnityScript runtime of the Unity engine, not Unity: the scripts' dynamic array.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang {
    public class Array : IEnumerable {
        readonly List<object> items = new List<object>();

        public Array(params object[] items) { this.items.AddRange(items); }

        // Setting past the end grows the array.
        public object this[int index] {
            get => items[index];
            set {
                while (items.Count <= index) items.Add(null);
                items[index] = value;
            }
        }
        public int length => items.Count;
        public void Push(object value) => items.Add(value);
        public void Clear() => items.Clear();
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
