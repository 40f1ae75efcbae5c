/*
 * LINQ-style helpers over IEnumerable: a null-tolerant emptiness test, an Except driven by a
 * custom match, chained filters, a counted tail, an optional head and random ordering. Where,
 * TakeLast and Take return null for a null source instead of throwing.
 */
using System.Collections.Generic;

namespace System.Linq
{
    public static class EnumerableExtensions
    {
        public static bool IsNullOrEmpty<TSource>(this IEnumerable<TSource> source)
        {
            return source == null || !source.Any();
        }

        public static IEnumerable<T> Except<T>(this IEnumerable<T> first, IEnumerable<T> second, Func<T, T, bool> condition, bool negatedCondition = false)
        {
            if (negatedCondition)
            {
                // Copied so the new lambda calls the caller's delegate; capturing condition itself
                // would make the lambda call itself without end.
                var originalCondition = condition;
                condition = (x, y) => !originalCondition(x, y);
            }

            foreach (var item in first)
            {
                // second is enumerated again for each item of first. With equality, first 1,2,3
                // and second 2 yields 1,3; negated it yields 2, the only item with no differing
                // element in second.
                if (!second.Any(x => condition(item, x)))
                    yield return item;
            }
        }

        public static IEnumerable<T> Where<T>(this IEnumerable<T> source, IEnumerable<Func<T, bool>> predicates)
        {
            if (source == null)
                return null;

            var result = source;

            // Each chained Where adds an AND condition; null or empty predicates return the source
            // unchanged.
            if (!predicates.IsNullOrEmpty())
            {
                foreach (var predicate in predicates)
                    result = result.Where(predicate);
            }

            return result;
        }

        public static IEnumerable<T> TakeLast<T>(this IEnumerable<T> source, int takeCount)
        {
            if (source == null)
                return null;

            // Counts the whole source, then skips; Math.Max keeps the skip at zero or more, so 5
            // items with takeCount 2 skip 3, and takeCount 8 returns all 5.
            return source.Skip(Math.Max(0,source.Count() - takeCount));

        }

        public static IEnumerable<T> Take<T>(this IEnumerable<T> source, int? take)
        {
            if (source == null)
                return null;

            if (!take.HasValue)
                return source;

            return source.Take(take.Value);
        }

        public static IEnumerable<T> Randomize<T>(this IEnumerable<T> source)
        {
            Random rnd = new Random();
            // OrderBy draws each item's random key anew on every enumeration, so each enumeration
            // of the result can give a different order.
            return source.OrderBy<T, int>((item) => rnd.Next());
        }
    }
}
