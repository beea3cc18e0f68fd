// Stands in for ObscuredBool of CodeStage Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): a drop-in
// bool that holds its value as it is (no memory obfuscation); conversions and comparison go
// through the implicit conversions to and from bool.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredBool
    {
        private bool value;

        private ObscuredBool(bool value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredBool(bool value)
        {
            return new ObscuredBool(value);
        }

        public static implicit operator bool(ObscuredBool value)
        {
            return value.value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredBool other && value.Equals(other.value);
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}
