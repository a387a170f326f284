using System.Collections.Generic;

namespace Telsarel.Dtm.Common
{
    /// <summary>
    /// Represents a collection of key/value pairs that cannot be modified afterwards.
    /// </summary>
    /// <typeparam name="TKey">The type of the keys in the collection.</typeparam>
    /// <typeparam name="TValue">The type of the values in the collection.</typeparam>
    public interface IReadOnlyValuePairCollection<TKey, TValue> : ICollection<KeyValuePair<TKey, TValue>>
    {
        /// <summary>
        /// Gets a collection containing the keys in this <see cref="IReadOnlyValuePairCollection{TKey, TValue }"/>.
        /// </summary>
        /// <value>The keys.</value>
        ICollection<TKey> Keys { get; }

        /// <summary>
        /// Gets a collection containing the values in this <see cref="IReadOnlyValuePairCollection{TKey,TValue}"/>.
        /// </summary>
        /// <value>The values.</value>
        ICollection<TValue> Values { get; }

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <remarks>
        /// If the key is not found, a get operation throws a <see cref="KeyNotFoundException"/>, and a set operation creates a new element with the specified key.
        /// </remarks>
        /// <param name="key">The key whose value to get or set.</param>
        /// <returns>The value associated with the specified key.</returns>
        /// <exception cref="KeyNotFoundException">The key does not exist in the collection.</exception>
        TValue this[TKey key] { get; }

        /// <summary>
        /// Determines whether this <see cref="IReadOnlyValuePairCollection{TKey,TValue}"/> contains an element with the specified key.
        /// </summary>
        /// <param name="key">The key to locate.</param>
        /// <returns>true if this dictionary contains an element with the specified key; otherwise, false.</returns>
        bool ContainsKey(TKey key);

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key whose value to get.</param>
        /// <param name="value">When this method returns, the value associated with the specified key, if the key is found; otherwise, the default value for the type of the value parameter.</param>
        /// <returns>true if this <see cref="IReadOnlyValuePairCollection{TKey , TValue }"/> contains an element with the specified key; otherwise, false.</returns>
        bool TryGetValue(TKey key, out TValue value);
    }
}
