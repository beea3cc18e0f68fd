// Stands in for ObscuredByte of CodeStage Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): a drop-in
// byte that holds its value as it is (no memory obfuscation); conversions, comparison and arithmetic
// go through the implicit conversions to and from byte.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredByte
    {
        private byte value;

        private ObscuredByte(byte value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredByte(byte value)
        {
            return new ObscuredByte(value);
        }

        public static implicit operator byte(ObscuredByte value)
        {
            return value.value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredByte other && value.Equals(other.value);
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
