// Stands in for CodeStage Anti-Cheat Toolkit's ObscuredLong: holds the value as it is.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredLong
    {
        [UnityEngine.SerializeField] private long hiddenValue;

        private ObscuredLong(long value) { hiddenValue = value; }

        public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
        public static implicit operator long(ObscuredLong value) { return value.hiddenValue; }
        public override bool Equals(object obj) { return obj is ObscuredLong && hiddenValue.Equals(((ObscuredLong)obj).hiddenValue); }
        public override int GetHashCode() { return hiddenValue.GetHashCode(); }
        public override string ToString() { return hiddenValue.ToString(); }
    }
}
