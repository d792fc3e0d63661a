// Stands in for CodeStage Anti-Cheat Toolkit's ObscuredInt: holds the value as it is; compares and equals by it.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>, IComparable
    {
        /// <summary>
        /// Kept as a plain int, where the toolkit keeps it encrypted, so GetDecrypted and the
        /// operators just use it.
        /// </summary>
        [UnityEngine.SerializeField] private int hiddenValue;

        private ObscuredInt(int value) { hiddenValue = value; }

        public int GetDecrypted() { return hiddenValue; }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.hiddenValue; }
        public static ObscuredInt operator ++(ObscuredInt input) { return new ObscuredInt(input.hiddenValue + 1); }
        public static ObscuredInt operator --(ObscuredInt input) { return new ObscuredInt(input.hiddenValue - 1); }
        public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
        public bool Equals(ObscuredInt other) { return hiddenValue.Equals(other.hiddenValue); }
        public int CompareTo(ObscuredInt other) { return hiddenValue.CompareTo(other.hiddenValue); }
        public int CompareTo(object obj) { return obj is ObscuredInt ? CompareTo((ObscuredInt)obj) : hiddenValue.CompareTo(obj); }
        public override int GetHashCode() { return hiddenValue.GetHashCode(); }
        public override string ToString() { return hiddenValue.ToString(); }
    }
}
