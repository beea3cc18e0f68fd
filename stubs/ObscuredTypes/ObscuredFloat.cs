// Stands in for ObscuredFloat of CodeStage Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): a drop-in
// float that holds its value as it is (no memory obfuscation); conversions, comparison and arithmetic
// go through the implicit conversions to and from float.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredFloat
    {
        private float value;

        private ObscuredFloat(float value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat value)
        {
            return value.value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredFloat other && value.Equals(other.value);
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
