// Stands in for the Facebook SDK's dictionary helper (Facebook.Unity.Utilities.TryGetValue<T>): reads a key of a parsed JSON object as T.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class Utilities
    {
        /// <summary>True and the value when the key is there and holds a T; else false and default(T).</summary>
        public static bool TryGetValue<T>(this IDictionary<string, object> dictionary, string key, out T value)
        {
            object found;
            if (dictionary.TryGetValue(key, out found) && found is T)
            {
                value = (T)found;
                return true;
            }
            value = default(T);
            return false;
        }
    }
}
