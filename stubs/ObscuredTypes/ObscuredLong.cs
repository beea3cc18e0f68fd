// Stands in for ObscuredLong of CodeStage Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): a drop-in
// long that holds its value as it is (no memory obfuscation); conversions, comparison and arithmetic
// go through the implicit conversions to and from long.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredLong
    {
        private long value;

        private ObscuredLong(long value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredLong(long value)
        {
            return new ObscuredLong(value);
        }

        public static implicit operator long(ObscuredLong value)
        {
            return value.value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredLong other && value.Equals(other.value);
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
