// Stands in for CodeStage Anti-Cheat Toolkit's ObscuredFloat: holds the value as it is.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredFloat
    {
        [UnityEngine.SerializeField] private float hiddenValue;

        private ObscuredFloat(float value) { hiddenValue = value; }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.hiddenValue; }
        public override bool Equals(object obj) { return obj is ObscuredFloat && hiddenValue.Equals(((ObscuredFloat)obj).hiddenValue); }
        public override int GetHashCode() { return hiddenValue.GetHashCode(); }
        public override string ToString() { return hiddenValue.ToString(); }
        public string ToString(string format) { return hiddenValue.ToString(format); }
    }
}
