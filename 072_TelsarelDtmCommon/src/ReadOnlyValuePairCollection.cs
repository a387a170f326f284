/*
 * Wraps a private copy of key/value pairs behind the read-only pair interface. Lookups and
 * enumeration go to the internal dictionary, while Add, Clear and Remove throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Telsarel.Dtm.Common
{
    /// <summary>
    /// A read-only copy of key/value pairs (see <see cref="IReadOnlyValuePairCollection{TKey,TValue}"/>);
    /// every change throws <see cref="NotSupportedException"/>.
    /// </summary>
    public class ReadOnlyValuePairCollection<TKey, TValue> : IReadOnlyValuePairCollection<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _items;

        public ReadOnlyValuePairCollection(IDictionary<TKey, TValue> items)
        {
            // The copy is taken here, so later changes to the source do not show; it uses the
            // default key comparer, not the source's.
            _items = new Dictionary<TKey, TValue>(items);
        }

        public ICollection<TKey> Keys => _items.Keys;

        public ICollection<TValue> Values => _items.Values;

        public int Count => _items.Count;

        public bool IsReadOnly => true;

        /// <summary>
        /// A missing key throws KeyNotFoundException; use TryGetValue to probe.
        /// </summary>
        public TValue this[TKey key] => _items[key];

        public bool ContainsKey(TKey key) => _items.ContainsKey(key);

        public bool TryGetValue(TKey key, out TValue value) => _items.TryGetValue(key, out value);

        /// <summary>
        /// A pair matches only when both key and value are equal.
        /// </summary>
        public bool Contains(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)_items).Contains(item);

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => ((ICollection<KeyValuePair<TKey, TValue>>)_items).CopyTo(array, arrayIndex);

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Add(KeyValuePair<TKey, TValue> item) => throw new NotSupportedException("The collection is read-only.");

        public void Clear() => throw new NotSupportedException("The collection is read-only.");

        public bool Remove(KeyValuePair<TKey, TValue> item) => throw new NotSupportedException("The collection is read-only.");
    }
}
