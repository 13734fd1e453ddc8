using System;
using System.Collections.Generic;

namespace be.cyladex.prosoft.forms.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The element whose key lies nearest to target; of two equally near, the first. Null
        /// (the default) for an empty sequence.
        /// </summary>
        public static T Closest<T>(this IEnumerable<T> source, Func<T, float> key, float target)
        {
            T best = default(T);
            float bestDistance = float.MaxValue;
            bool found = false;
            foreach (T element in source)
            {
                float distance = Math.Abs(key(element) - target);
                if (!found || distance < bestDistance)
                {
                    best = element;
                    bestDistance = distance;
                    found = true;
                }
            }
            return best;
        }
    }
}
