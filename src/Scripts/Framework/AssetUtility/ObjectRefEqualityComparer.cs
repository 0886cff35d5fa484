using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace AssetUtility
{
    // Keys objects by reference, not by UnityEngine.Object's equality (which calls a destroyed object equal to null).
    public sealed class ObjectRefEqualityComparer<T> : IEqualityComparer<T> where T : class
    {
        public static readonly ObjectRefEqualityComparer<T> Instance = new ObjectRefEqualityComparer<T>();

        public bool Equals(T x, T y)
        {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}
