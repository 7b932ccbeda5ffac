// Stand-in for Wintellect PowerCollections (not available here): in-place sorting and a dictionary kept in key order.
using System;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    public static class Algorithms
    {
        public static void SortInPlace<T>(IList<T> list, Comparison<T> comparison) => SortInPlace(list, Comparer<T>.Create(comparison));
        public static void SortInPlace<T>(IList<T> list, IComparer<T> comparer)
        {
            if (list is List<T> l) { l.Sort(comparer); return; }
            var copy = new List<T>(list);
            copy.Sort(comparer);
            for (int i = 0; i < copy.Count; i++) list[i] = copy[i];
        }
    }

    public class OrderedDictionary<TKey, TValue> : SortedDictionary<TKey, TValue> { }
}
