/*
 * Two sequence helpers: copy the items into a new ObservableCollection, or run an action on each
 * item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DravaLix.Mobile.Framework.Extensions
{
    public static class IEnumerableExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }

        /// <summary>
        /// Enumerates the source once, in order. An exception thrown by the action ends the loop at
        /// that item.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }
    }
}
