// Stand-in for CodeStage Anti-Cheat Toolkit's CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat: a float whose bits are
// kept XOR-ed with a random per-value key in memory, so a memory scanner does not find the plain number.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>
	{
		// default(ObscuredFloat) has key 0 and hidden 0, which reads back as 0f.
		int m_Key;
		int m_Hidden;

		ObscuredFloat(float value)
		{
			m_Key = Random.Shared.Next(1, int.MaxValue);
			m_Hidden = BitConverter.SingleToInt32Bits(value) ^ m_Key;
		}

		public static implicit operator ObscuredFloat(float value)
		{
			return new ObscuredFloat(value);
		}

		public static implicit operator float(ObscuredFloat value)
		{
			return BitConverter.Int32BitsToSingle(value.m_Hidden ^ value.m_Key);
		}

		public bool Equals(ObscuredFloat other)
		{
			return ((float)this).Equals((float)other);
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredFloat && Equals((ObscuredFloat)obj);
		}

		public override int GetHashCode()
		{
			return ((float)this).GetHashCode();
		}

		public override string ToString()
		{
			return ((float)this).ToString();
		}
	}
}
