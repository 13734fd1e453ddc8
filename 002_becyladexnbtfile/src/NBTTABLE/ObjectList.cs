using System;
using System.Collections.Generic;

namespace NBTTABLE
{
    /// <summary>
    /// Sorted list of objects of the older file model, keyed by their number.
    /// </summary>
    [Serializable]
    public class ObjectList<K, V> : SortedList<K, V> where V : TTObject
    {
        public ObjectList()
        {
        }

        public ObjectList(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// A list with a copy of every item under the same key.
        /// </summary>
        public ObjectList<K, V> Clone()
        {
            ObjectList<K, V> clone = new ObjectList<K, V>(Count);
            foreach (KeyValuePair<K, V> pair in this)
                clone.Add(pair.Key, (V)pair.Value.Clone());
            return clone;
        }
    }
}
