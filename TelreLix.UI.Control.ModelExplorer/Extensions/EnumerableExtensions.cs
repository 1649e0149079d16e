/*
 * Flattens a tree into one lazy sequence.
 */
using System;
using System.Collections.Generic;

namespace TelreLix.UI.Control.ModelExplorer.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Depth-first pre-order: each item comes before its children, so A with children B and C,
        /// where B has D, yields A, B, D, C. A null source or null child set is skipped.
        /// </summary>
        public static IEnumerable<T> Descendants<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> descendBy) {
            if (source == null) {
                yield break;
            }

            foreach (T value in source) {
                yield return value;

                if (descendBy(value) != null) {
                    foreach (var child in Descendants(descendBy(value), descendBy)) {
                        yield return child;
                    }
                }
            }
        }
    }
}
