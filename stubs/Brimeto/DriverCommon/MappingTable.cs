// Stand-in for the Brimeto SDK core (Brimeto.Ssi.DriverCommon.MappingTable), which can't be had:
// written from the callers in the Brimeto.Ssi.DriverProxy.* projects, with only the members they use.
using System;
using System.Collections.Generic;

namespace Brimeto.Ssi.DriverCommon
{
    /// <summary>
    /// A one-to-one table between two sets of values (an SDK enum and a native one...). A subclass lists its pairs in
    /// <see cref="Fill"/>; <see cref="Map"/> is the one filled instance of the subclass.
    /// </summary>
    public abstract class MappingTable<TSelf, TKey, TValue> where TSelf : MappingTable<TSelf, TKey, TValue>, new()
    {
        private static readonly Lazy<TSelf> map = new Lazy<TSelf>(() =>
        {
            var table = new TSelf();
            table.Fill();
            return table;
        });

        private readonly Dictionary<TKey, TValue> keyToValue = new Dictionary<TKey, TValue>();
        private readonly Dictionary<TValue, TKey> valueToKey = new Dictionary<TValue, TKey>();

        public static TSelf Map => map.Value;

        protected abstract void Fill();

        protected void Add(TKey key, TValue value)
        {
            keyToValue.Add(key, value);
            valueToKey.Add(value, key);
        }

        public TValue MapKeyToValue(TKey key)
        {
            if (!keyToValue.TryGetValue(key, out TValue value))
                throw new ArgumentException("No value is mapped to " + key + ".", nameof(key));
            return value;
        }

        public TKey MapValueToKey(TValue value)
        {
            if (!valueToKey.TryGetValue(value, out TKey key))
                throw new ArgumentException("No key is mapped to " + value + ".", nameof(value));
            return key;
        }
    }
}
