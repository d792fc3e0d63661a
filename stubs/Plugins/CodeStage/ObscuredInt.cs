// Stands in for CodeStage Anti-Cheat Toolkit's ObscuredInt: holds the value as it is.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        [UnityEngine.SerializeField] private int hiddenValue;

        private ObscuredInt(int value) { hiddenValue = value; }

        public int GetDecrypted() { return hiddenValue; }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.hiddenValue; }
        public static ObscuredInt operator ++(ObscuredInt input) { return new ObscuredInt(input.hiddenValue + 1); }
        public static ObscuredInt operator --(ObscuredInt input) { return new ObscuredInt(input.hiddenValue - 1); }
        public override bool Equals(object obj) { return obj is ObscuredInt && hiddenValue.Equals(((ObscuredInt)obj).hiddenValue); }
        public override int GetHashCode() { return hiddenValue.GetHashCode(); }
        public override string ToString() { return hiddenValue.ToString(); }
    }
}
