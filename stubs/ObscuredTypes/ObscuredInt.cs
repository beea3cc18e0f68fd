// Stands in for ObscuredInt of CodeStage Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): a drop-in
// int that holds its value as it is (no memory obfuscation); conversions, comparison and arithmetic
// go through the implicit conversions to and from int.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        private int value;

        private ObscuredInt(int value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.value;
        }

        public static ObscuredInt operator ++(ObscuredInt input)
        {
            input.value++;
            return input;
        }

        public static ObscuredInt operator --(ObscuredInt input)
        {
            input.value--;
            return input;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredInt other && value.Equals(other.value);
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
