/*
 * Extension helpers for sequences: null-tolerant iteration, forward and backward predicate
 * searches from an index, boxing into an object array, separator joining and conditional adding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SwimMeetManager.Core.Extensions {
    public static class CollectionsExtensions {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action) {
            // A null source or action makes this a no-op, so Join on a null source returns an
            // empty string.
            if (source != null && action != null) {
                foreach (var item in source) {
                    action(item);
                }
            }
        }

        public static T FindNext<T>(this IEnumerable<T> source, int startIndex, Func<T, bool> func) {
            if (startIndex < 0) {
                throw new ArgumentException("startIndex cannot be lower than 0");
            }

            // The search includes startIndex; a start at or past the end skips the loop and
            // returns default. E.g. [1,4,6,8] from 1 with an even test gives 4.
            var list = source.ToList();
            for (var i = startIndex; i < list.Count; i++) {
                var item = list[i];
                if (func(item)) {
                    return item;
                }
            }

            return default(T);
        }

        public static T FindPrev<T>(this IEnumerable<T> source, int startIndex, Func<T, bool> func) {
            var list = source.ToList();
            if (startIndex >= list.Count) {
                throw new ArgumentException("startIndex is out of range");
            }

            // Walks back to index 0 inclusive; a negative startIndex skips the loop and returns
            // default. E.g. [1,4,6,8] from 2 with x<5 gives 4.
            for (var i = startIndex; i >= 0; i--) {
                var item = list[i];
                if (func(item)) {
                    return item;
                }
            }

            return default(T);
        }

        public static object[] ToObjectArray<T>(this IEnumerable<T> source) => source.Select(itm => (object)itm).ToArray();

        public static string Join<T>(this IEnumerable<T> source, Func<T, string> func, char separator) {
            var result = new StringBuilder();
            source.ForEach(t => result.Append(func(t) + separator));
            // TrimEnd strips every trailing separator, including ones ending the last item's own
            // text, e.g. "a","b," with ',' gives "a,b".
            return result.ToString().TrimEnd(separator);
        }

        public static void AddIf<T>(this IList<T> list, T item, bool condition) {
            if (condition) {
                list.Add(item);
            }
        }
    }
}
