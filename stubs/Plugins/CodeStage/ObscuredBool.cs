// Stands in for CodeStage Anti-Cheat Toolkit's ObscuredBool: holds the value as it is.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredBool
    {
        /// <summary>
        /// Kept as a plain bool, where the toolkit keeps it encrypted.
        /// </summary>
        [UnityEngine.SerializeField] private bool hiddenValue;

        private ObscuredBool(bool value) { hiddenValue = value; }

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool value) { return value.hiddenValue; }

        public override bool Equals(object obj) { return obj is ObscuredBool && hiddenValue.Equals(((ObscuredBool)obj).hiddenValue); }
        public override int GetHashCode() { return hiddenValue.GetHashCode(); }
        public override string ToString() { return hiddenValue.ToString(); }
    }
}
