using System;

namespace NBTTABLE
{
    /// <summary>
    /// Sorted list of the functions of the older file model (moods, flags), keyed by their
    /// function number.
    /// </summary>
    [Serializable]
    public class FunctionList<K, V> : ObjectList<K, V> where V : TTObject
    {
        public FunctionList()
        {
        }

        public FunctionList(int capacity)
            : base(capacity)
        {
        }
    }
}
