/*
 * Flattens a tree lazily in depth-first pre-order: each node is yielded before everything reached
 * by recursing through DescendBy on it, so a parent always precedes its children.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dorlania.CYTETEC.DataInformation
{
    public static class LinqExtensions
    {
        public static IEnumerable<T> Descendants<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> DescendBy)
        {
            foreach (T value in source)
            {
                yield return value;
                foreach (T child in DescendBy(value).Descendants(DescendBy))
                    yield return child;
            }
        }
    }
}
