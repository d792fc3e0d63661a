// Stands in for CodeStage Anti-Cheat Toolkit's ObscuredFloat: holds the value as it is; compares and equals by it.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>, IComparable
    {
        /// <summary>
        /// Kept as a plain float, where the toolkit keeps it encrypted.
        /// </summary>
        [UnityEngine.SerializeField] private float hiddenValue;

        private ObscuredFloat(float value) { hiddenValue = value; }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.hiddenValue; }
        public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
        public bool Equals(ObscuredFloat other) { return hiddenValue.Equals(other.hiddenValue); }
        public int CompareTo(ObscuredFloat other) { return hiddenValue.CompareTo(other.hiddenValue); }
        public int CompareTo(object obj) { return obj is ObscuredFloat ? CompareTo((ObscuredFloat)obj) : hiddenValue.CompareTo(obj); }
        public override int GetHashCode() { return hiddenValue.GetHashCode(); }
        public override string ToString() { return hiddenValue.ToString(); }
        public string ToString(string format) { return hiddenValue.ToString(format); }
    }
}
