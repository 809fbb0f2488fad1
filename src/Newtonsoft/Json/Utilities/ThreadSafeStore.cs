/*
 * Caches one value per key, made on first request by the creator passed to the constructor. Get
 * reads the dictionary without locking. AddValue never changes a published dictionary: under the
 * lock it builds a filled copy and swaps the reference. When threads race on the same key, the
 * first value stored wins.
 */
#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace Newtonsoft.Json.Utilities
{
    internal class ThreadSafeStore<TKey, TValue>
    {
        private Dictionary<TKey, TValue> _store;
        private readonly object _lock = new object();
        readonly Func<TKey, TValue> _creator;

        public ThreadSafeStore(Func<TKey, TValue> creator)
        {
            if (creator == null)
            {
                throw new ArgumentNullException("creator");
            }

            _creator = creator;
        }

        public TValue Get(TKey key)
        {
            if (_store == null)
            {
                return AddValue(key);
            }

            TValue value;
            if (!_store.TryGetValue(key, out value))
            {
                return AddValue(key);
            }

            return value;
        }

        private TValue AddValue(TKey key)
        {
            // The creator runs outside the lock, so racing threads may each call it for one key;
            // later results are discarded at the check below.
            TValue value = _creator(key);

            lock (_lock)
            {
                if (_store == null)
                {
                    // Filled before it is published, as below, for lock-free readers in Get.
                    _store = new Dictionary<TKey, TValue> { { key, value } };
                }
                else
                {
                    // double check locking
                    TValue checkValue;
                    if (_store.TryGetValue(key, out checkValue))
                    {
                        return checkValue;
                    }

                    // The copy keeps lock-free readers in Get from seeing a dictionary while it is
                    // changed.
                    Dictionary<TKey, TValue> newStore = new Dictionary<TKey, TValue>(_store);
                    newStore[key] = value;

                    _store = newStore;
                }

                return value;
            }
        }
    }
}
