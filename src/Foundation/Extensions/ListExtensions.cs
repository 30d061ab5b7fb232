using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Assets.Classes.Foundation.Extensions
{
    public static class ListExtensions
    {
        /// <summary>
        /// The elements each list has already given in its current round.
        /// </summary>
        private static readonly ConditionalWeakTable<object, HashSet<object>> givenElements =
            new ConditionalWeakTable<object, HashSet<object>>();

        /// <summary>
        /// A random element that this list has not given yet; once every element was given, a new
        /// round starts. The list must not be empty.
        /// </summary>
        public static T NonRecurringRandom<T>(this IList<T> list)
        {
            var given = givenElements.GetOrCreateValue(list);
            var left = list.Where(element => !given.Contains(element)).ToList();
            if (left.Count == 0)
            {
                given.Clear();
                left = list.ToList();
            }

            var result = left[Random.Range(0, left.Count)];
            given.Add(result);
            return result;
        }

        /// <summary>
        /// Any element, repeats allowed. The list must not be empty.
        /// </summary>
        public static T SimpleRandom<T>(this IList<T> list)
        {
            return list[Random.Range(0, list.Count)];
        }
    }
}
