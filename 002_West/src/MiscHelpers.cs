using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using JetBrains.Annotations;

namespace West
{
    public static class MiscHelpers
    {
        /// <summary>
        /// Casts the given <paramref name="item"/> to type T.
        /// </summary>
        /// <typeparam name="T">The type to cast the given <paramref name="item"/> to.</typeparam>
        /// <param name="item">The item to be cast.</param>
        /// <returns>The given <paramref name="item"/> with a type of T.</returns>
        public static T As<T>(this object item)
        {
            // Direct cast: throws InvalidCastException on a mismatch, and also on null when T is a
            // value type.
            return (T)item;
        }

        /// <summary>
        /// If the given <paramref name="item"/> is of type T, invoke the given action, otherwise don't.
        /// </summary>
        /// <typeparam name="T">The type to check if <paramref name="item"/> is.</typeparam>
        /// <param name="item">The item to check.</param>
        /// <param name="fn">The action to invoke when <paramref name="item"/> is of type T.</param>
        /// <returns>The given <paramref name="item"/>.</returns>
        public static object As<T>(this object item, Action<T> fn)
        {
            // A null item is never of type T, so fn is skipped and null is returned.
            if (item is T)
            {
                var typedItem = (T)item;
                fn(typedItem);
                return typedItem;
            }
            return item;
        }

        /// <summary>
        /// Appends the elements of the given <paramref name="source"/> to the given <paramref name="collection"/>.
        /// </summary>
        public static IEnumerable<T> AppendTo<T>([NotNull] this IEnumerable<T> source, [NotNull] ICollection<T> collection)
        {
            // This is an iterator, so these checks run only when enumeration starts, not at the
            // call.
            if (source == null) throw new ArgumentNullException("source");
            if (collection == null) throw new ArgumentNullException("collection");
            foreach (var item in source)
            {
                // Items are added as they are consumed: stopping early adds only what was read,
                // and enumerating twice adds everything twice.
                collection.Add(item);
                yield return item;
            }
        }

        public static string DescribeObject(this object o)
        {
            if (o == null)
            {
                return "null";
            }
            // GetProperties() returns public instance and static properties. Indexers fail
            // GetValue with a null index and are written as an error line.
            var props = o.GetType().GetProperties().OrderBy(p => p.Name);
            var sb = new StringBuilder();
            foreach (var prop in props)
            {
                sb.Append(prop.Name).Append(" = ");
                try
                {
                    sb.Append(prop.GetValue(o, null));
                }
                catch (Exception e)
                {
                    // A throwing getter shows up as TargetInvocationException, because reflection
                    // wraps the getter's exception.
                    sb.AppendFormat("{0}: {1}", e.GetType().Name, e.Message);
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }

        /// <summary>Handles the match, if the given regex matched the given string.</summary>
        /// <param name="rx">The regex to use to test <paramref name="input"/>.</param>
        /// <param name="input">The string to test against.</param>
        /// <param name="fn">The function to invoke if there was a match.</param>
        public static void Match([NotNull] this Regex rx, [NotNull] string input, [NotNull] Action<Match> fn)
        {
            if (rx == null) throw new ArgumentNullException("rx");
            if (input == null) throw new ArgumentNullException("input");
            if (fn == null) throw new ArgumentNullException("fn");
            // Only the first match is handled; fn is not called when there is none.
            var m = rx.Match(input);
            if (m.Success)
            {
                fn(m);
            }
        }

        /// <summary>Handles each match, if the given regex matched the given string.</summary>
        /// <param name="rx">The regex to use to test <paramref name="input"/>.</param>
        /// <param name="input">The string to test against.</param>
        /// <param name="fn">The function to invoke for each match.</param>
        public static void Matches([NotNull] this Regex rx, [NotNull] string input, [NotNull] Action<Match> fn)
        {
            if (rx == null) throw new ArgumentNullException("rx");
            if (input == null) throw new ArgumentNullException("input");
            if (fn == null) throw new ArgumentNullException("fn");
            var ms = rx.Matches(input);
            foreach (Match m in ms)
            {
                fn(m);
            }
        }

        /// <summary>
        /// Creates a new dictionary by using the given selector to get the keys out of the given source.
        /// </summary>
        /// <typeparam name="TSource">The type of item to look through for keys</typeparam>
        /// <typeparam name="TKey">The key to use from the source for keys in the dictionary.</typeparam>
        /// <param name="source">The source to search for keys and values.</param>
        /// <param name="keySelector">The function to get the key from an item in <paramref name="source"/>.</param>
        public static Dictionary<TKey, TSource> ToDictionary2<TSource, TKey>(this IEnumerable<TSource> source,
                                                                             Func<TSource, TKey> keySelector)
        {
            // The values are the source items themselves.
            return ToDictionary2(source, keySelector, x => x);
        }

        /// <summary>
        /// Creates a new dictionary by using the given selector to get the keys out of the given source.
        /// </summary>
        /// <typeparam name="TSource">The type of item to look through for keys</typeparam>
        /// <typeparam name="TKey">The key to use from the source for keys in the dictionary.</typeparam>
        /// <typeparam name="TValue">The type of item to use for values.</typeparam>
        /// <param name="source">The source to search for keys and values.</param>
        /// <param name="keySelector">The function to get the key from an item in <paramref name="source"/>.</param>
        /// <param name="valueSelector">The function to return the value for the item with key of <paramref name="keySelector"/>.</param>
        public static Dictionary<TKey, TValue> ToDictionary2<TSource, TKey, TValue>(this IEnumerable<TSource> source,
                                                                                    Func<TSource, TKey>
                                                                                        keySelector,
                                                                                    Func<TSource, TValue> valueSelector)
        {
            var dict = new Dictionary<TKey, TValue>();
            // A null source gives an empty dictionary instead of throwing.
            if (source != null)
            {
                foreach (var item in source)
                {
                    // Indexer assignment, not Add, so a duplicate key keeps the last item: keys 1,
                    // 2, 1 from items a, b, c give {1: c, 2: b}. A null key still throws.
                    dict[keySelector(item)] = valueSelector(item);
                }
            }
            return dict;
        }

        /// <summary>
        /// Uses full type names, unlike LogInstance.FormatError. A null title is skipped, and a
        /// null e yields only the title.
        /// </summary>
        public static string ToFormattedString(this Exception e, string title)
        {
            var sb = new StringBuilder();
            if (title != null)
            {
                sb.AppendLine(title);
            }
            while (e != null)
            {
                sb.Append(e.GetType().FullName).Append(": ").AppendLine(e.Message);
                if (e.InnerException == null)
                {
                    // Only the innermost exception's stack trace is written.
                    sb.AppendLine(e.StackTrace);
                }
                e = e.InnerException;
            }
            return sb.ToString();
        }

        public static string ToFormattedString([NotNull] this Exception e)
        {
            // Unlike the two-argument overload, this one rejects a null exception.
            if (e == null) throw new ArgumentNullException("e");
            return ToFormattedString(e, null);
        }

        /// <summary>
        /// Gets the value of the specified attribute
        /// </summary>
        /// <param name="e">The element</param>
        /// <param name="attributeName">The name of the attribute, to get</param>
        /// <returns>The value of the named attribute on the element, or null if undefined</returns>
        public static string GetAttributeValue(this XElement e, string attributeName)
        {
            var item = e.Attribute(attributeName);
            return item != null ? item.Value : null;
        }

        /// <summary>Returns the <paramref name="source"/>'s value for the given <paramref name="key"/>, or default.</summary>
        /// <returns>The value from the <paramref name="source"/>; or <see cref="TValue"/>'s default value.</returns>
        public static TValue GetValueOrDefault<TKey, TValue>([NotNull] this IDictionary<TKey, TValue> source, TKey key)
        {
            if (source == null) throw new ArgumentNullException("source");
            return source.GetValueOrDefault(key, default(TValue));
        }

        /// <summary>Returns the <paramref name="source"/>'s value for the given <paramref name="key"/>, or <paramref name="defaultValue"/>.</summary>
        /// <returns>The value from the <paramref name="source"/>; or <paramref name="defaultValue"/>.</returns>
        public static TValue GetValueOrDefault<TKey, TValue>([NotNull] this IDictionary<TKey, TValue> source, TKey key, TValue defaultValue)
        {
            if (source == null) throw new ArgumentNullException("source");
            // Wrapped in a lambda so that every overload ends in a single TryGetValue.
            return source.GetValueOrDefault(key, () => defaultValue);
        }

        /// <summary>Returns the <paramref name="source"/>'s value for the given <paramref name="key"/>, or <paramref name="defaultValue"/>.</summary>
        /// <returns>The value from the <paramref name="source"/>; or <paramref name="defaultValue"/>.</returns>
        public static TValue GetValueOrDefault<TKey, TValue>([NotNull] this IDictionary<TKey, TValue> source, TKey key, [NotNull] Func<TValue> defaultValue)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (defaultValue == null) throw new ArgumentNullException("defaultValue");
            TValue value;
            // defaultValue runs only on a miss. A key that is present returns its stored value
            // even when that value is null or default.
            return source.TryGetValue(key, out value) ? value : defaultValue();
        }

        /// <summary>
        /// An action that does nothing.
        /// </summary>
        public static Action EmptyDelegate = new Action(() => { });
    }
}
