/*
 * Provides a dictionary keyed by two values, stored as one inner dictionary whose keys are Tuple
 * pairs. Tuples compare item by item, so a pair built again from equal keys finds the same entry.
 * Delete, Set and Update return the same instance, so calls can be chained. Enumeration yields a
 * three-field KeyValuePair struct for each entry. A helper adds the same read-modify-write Update
 * to ordinary dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace West
{
    public class Dictionary<TKey1, TKey2, TValue> : IEnumerable<KeyValuePair<TKey1, TKey2, TValue>>
    {
        private readonly Dictionary<Tuple<TKey1, TKey2>, TValue> _dictionary =
            new Dictionary<Tuple<TKey1, TKey2>, TValue>();


        /// <summary>
        /// The matches are copied with ToList before anything is removed. Removing entries while
        /// still enumerating the inner dictionary would throw InvalidOperationException.
        /// </summary>
        public Dictionary<TKey1, TKey2, TValue> Delete(Func<KeyValuePair<TKey1, TKey2, TValue>, bool> predicate)
        {
            this.Where(predicate).ToList().ForEach(entry =>
                {
                    _dictionary.Remove(Tuple.Create(entry.Key1, entry.Key2));
                });
            return this;
        }

        /// <summary>
        /// Removing a pair that is not present does nothing.
        /// </summary>
        public Dictionary<TKey1, TKey2, TValue> Delete(TKey1 key1, TKey2 key2)
        {
            _dictionary.Remove(new Tuple<TKey1, TKey2>(key1, key2));
            return this;
        }

        public TValue Get(TKey1 key1, TKey2 key2)
        {
            // The indexer throws KeyNotFoundException when the pair is missing.
            return _dictionary[Tuple.Create(key1, key2)];
        }

        /// <summary>
        /// This scans every entry, so its cost grows with the whole dictionary. It returns a new
        /// copy, which is empty when no entry has this first key.
        /// </summary>
        public System.Collections.Generic.Dictionary<TKey2, TValue> Get(TKey1 key)
        {
            return
                _dictionary.Where(x => Equals(x.Key.Item1, key)).ToDictionary(x => x.Key.Item2, x => x.Value);
        }

        public TValue GetValueOrDefault(TKey1 key1, TKey2 key2)
        {
            return _dictionary.GetValueOrDefault(Tuple.Create(key1, key2));
        }

        public TValue GetValueOrDefault(TKey1 key1, TKey2 key2, TValue defaultValue)
        {
            return _dictionary.GetValueOrDefault(Tuple.Create(key1, key2), defaultValue);
        }

        public Dictionary<TKey1, TKey2, TValue> Set(TKey1 key1, TKey2 key2, TValue value)
        {
            _dictionary[Tuple.Create(key1, key2)] = value;
            return this;
        }

        /// <summary>
        /// The value read for the key, or defaultValue when the key is absent, goes through
        /// updateFunction. The result is always stored, so a missing pair gets created. For
        /// example, with defaultValue 0 and x =&gt; x + 1, the first call on a new pair stores 1
        /// and the second stores 2.
        /// </summary>
        public Dictionary<TKey1, TKey2, TValue> Update(TKey1 key1, TKey2 key2, TValue defaultValue,
                                                       Func<TValue, TValue> updateFunction)
        {
            var key = Tuple.Create(key1, key2);
            var value = _dictionary.GetValueOrDefault(key, defaultValue);
            _dictionary[key] = updateFunction(value);
            return this;
        }

        /// <summary>
        /// The starting value is default(TValue): 0 for numbers and null for reference types, which
        /// updateFunction must accept.
        /// </summary>
        public Dictionary<TKey1, TKey2, TValue> Update(TKey1 key1, TKey2 key2, Func<TValue, TValue> updateFunction)
        {
            Update(key1, key2, default(TValue), updateFunction);
            return this;
        }

        /// <summary>
        /// The projection is lazy. Changing the dictionary while this enumerator is in use makes
        /// the inner enumerator throw.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey1, TKey2, TValue>> GetEnumerator()
        {
            return _dictionary.Select(entry =>
                                          new KeyValuePair<TKey1, TKey2, TValue>(entry.Key.Item1, entry.Key.Item2,
                                                                                 entry.Value)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// This is a mutable struct with public fields. Each enumerated item is a copy, so assigning to
    /// its fields does not change the dictionary.
    /// </summary>
    public struct KeyValuePair<TKey1, TKey2, TValue>
    {
        public TKey1 Key1;
        public TKey2 Key2;
        public TValue Value;

        public KeyValuePair(TKey1 key1, TKey2 key2, TValue value)
        {
            Key1 = key1;
            Key2 = key2;
            Value = value;
        }
    }

    public static class DictionaryHelpers
    {
        /// <summary>
        /// The result of updateFunction is always written back under key, adding the key if it was
        /// absent.
        /// </summary>
        public static Dictionary<TKey, TValue> Update<TKey, TValue>([NotNull] this Dictionary<TKey, TValue> source,
                                                                    TKey key, Func<TValue,TValue> updateFunction)
        {
            source[key] = updateFunction(source.GetValueOrDefault(key));
            return source;
        }
    }
}
