// Stands in for ObscuredString of CodeStage Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): a drop-in
// string that holds its value as it is (no memory obfuscation); conversions and comparison go
// through the implicit conversions to and from string.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredString
    {
        private string value;

        private ObscuredString(string value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredString(string value)
        {
            return new ObscuredString(value);
        }

        public static implicit operator string(ObscuredString value)
        {
            return value.value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredString other && string.Equals(value, other.value);
        }

        public override int GetHashCode()
        {
            return value == null ? 0 : value.GetHashCode();
        }

        public override string ToString()
        {
            return value;
        }
    }
}
