/*
 * Base class that gives a model an operation marker and a comparable key, which subclasses set
 * through SetUniqueKey.
 */
#region

using System;

#endregion

namespace Model
{
    public class KeyBase<T> : IComparable<T>
        where T : IComparable
    {
        public Operation operation = Operation.None;
        public T Key;

        public void SetUniqueKey(T value)
        {
            Key = value;
        }

        /// <summary>
        /// Compares the stored key with a bare T value, not with another KeyBase instance.
        /// </summary>
        public int CompareTo(T other)
        {
            return this.Key.CompareTo(other);
        }
    }
}
