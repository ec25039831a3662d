/*
 * Memoizes function results in dictionaries, keyed by one argument or by a pair of arguments. The
 * first Get for a key calls a function and stores what it returns. Later calls for that key return
 * the stored value without calling any function. The function can be the Function property or one
 * passed to Get. Clear forgets every stored result, so the next Get for each key computes it
 * again.
 */
using System;
using System.Collections.Generic;

namespace West
{
    public class Cache<TParam, TResult>
    {
        /// <summary>
        /// Only the Get overloads that take no function use this. If it is null when such a call
        /// misses the cache, invoking it throws NullReferenceException.
        /// </summary>
        public Func<TParam, TResult> Function { get; set; }

        private readonly Dictionary<TParam, TResult> _values = new Dictionary<TParam, TResult>();

        public Cache()
        {
        }

        public Cache(Func<TParam, TResult> function)
        {
            Function = function;
        }

        public TResult Get(TParam arg)
        {
            return Get(arg, Function);
        }

        /// <summary>
        /// On a hit, fn is never called, so the first function used for a key fixes its value until
        /// Clear. If fn throws, nothing is stored and the next call for that key tries again.
        /// </summary>
        public TResult Get(TParam arg, Func<TParam, TResult> fn)
        {
            TResult value;
            if (!_values.TryGetValue(arg, out value))
                value = _values[arg] = fn(arg);
            return value;
        }

        /// <summary>
        /// The key is used only for the lookup; fn must build the value from state it has captured.
        /// </summary>
        public TResult Get(TParam arg, Func<TResult> fn)
        {
            TResult value;
            if (!_values.TryGetValue(arg, out value))
                value = _values[arg] = fn();
            return value;
        }

        public void Clear()
        {
            _values.Clear();
        }
    }

    public class Cache<TParam1, TParam2, TResult>
    {
        public Func<TParam1, TParam2, TResult> Function { get; set; }

        /// <summary>
        /// Each arg1 maps to an inner dictionary from arg2 to the result. The inner dictionary is
        /// created before fn runs, so if fn throws, an empty inner dictionary stays behind.
        /// </summary>
        private readonly Dictionary<TParam1, Dictionary<TParam2, TResult>> _values =
            new Dictionary<TParam1, Dictionary<TParam2, TResult>>();

        public Cache()
        {
        }

        public Cache(Func<TParam1, TParam2, TResult> function)
        {
            Function = function;
        }

        public TResult Get(TParam1 arg1, TParam2 arg2)
        {
            return Get(arg1, arg2, Function);
        }

        public TResult Get(TParam1 arg1, TParam2 arg2, Func<TParam1, TParam2, TResult> fn)
        {
            Dictionary<TParam2, TResult> sub;
            if (!_values.TryGetValue(arg1, out sub))
                sub = _values[arg1] = new Dictionary<TParam2, TResult>();
            TResult value;
            if (!sub.TryGetValue(arg2, out value))
                value = sub[arg2] = fn(arg1, arg2);
            return value;
        }

        public TResult Get(TParam1 arg1, TParam2 arg2, Func<TResult> fn)
        {
            Dictionary<TParam2, TResult> sub;
            if (!_values.TryGetValue(arg1, out sub))
                sub = _values[arg1] = new Dictionary<TParam2, TResult>();
            TResult value;
            if (!sub.TryGetValue(arg2, out value))
                value = sub[arg2] = fn();
            return value;
        }

        /// <summary>
        /// Dropping the outer dictionary discards every inner one, so each pair is computed again
        /// on its next Get.
        /// </summary>
        public void Clear()
        {
            _values.Clear();
        }
    }
}
