// Stands in for CodeStage Anti-Cheat Toolkit's ObscuredLong: holds the value as it is; compares and equals by it.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredLong : IEquatable<ObscuredLong>, IComparable<ObscuredLong>, IComparable
    {
        /// <summary>
        /// Kept as a plain long, where the toolkit keeps it encrypted.
        /// </summary>
        [UnityEngine.SerializeField] private long hiddenValue;

        private ObscuredLong(long value) { hiddenValue = value; }

        public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
        public static implicit operator long(ObscuredLong value) { return value.hiddenValue; }
        public override bool Equals(object obj) { return obj is ObscuredLong && Equals((ObscuredLong)obj); }
        public bool Equals(ObscuredLong other) { return hiddenValue.Equals(other.hiddenValue); }
        public int CompareTo(ObscuredLong other) { return hiddenValue.CompareTo(other.hiddenValue); }
        public int CompareTo(object obj) { return obj is ObscuredLong ? CompareTo((ObscuredLong)obj) : hiddenValue.CompareTo(obj); }
        public override int GetHashCode() { return hiddenValue.GetHashCode(); }
        public override string ToString() { return hiddenValue.ToString(); }
    }
}
