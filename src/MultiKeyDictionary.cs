/*
 * Nests a dictionary per outer key. Reading the indexer creates an empty inner dictionary for an
 * unseen key, while ContainsKey(key1, key2) checks both levels and adds nothing.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!base.ContainsKey(key))
                base.Add(key, new Dictionary<T2, T3>());
            Dictionary<T2, T3> temp;
            base.TryGetValue(key, out temp);
            return temp;
        }
    }
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> temp;
        base.TryGetValue(key1, out temp);
        if (temp == null)
            return false;
        return temp.ContainsKey(key2);
    }
}
