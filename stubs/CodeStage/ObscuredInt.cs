// Stand-in for CodeStage Anti-Cheat Toolkit's CodeStage.AntiCheat.ObscuredTypes.ObscuredInt: an int that is kept
// XOR-ed with a random per-value key in memory, so a memory scanner does not find the plain number.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>
	{
		// default(ObscuredInt) has key 0 and hidden 0, which reads back as 0.
		int m_Key;
		int m_Hidden;

		ObscuredInt(int value)
		{
			m_Key = Random.Shared.Next(1, int.MaxValue);
			m_Hidden = value ^ m_Key;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.m_Hidden ^ value.m_Key;
		}

		public static ObscuredInt operator ++(ObscuredInt value)
		{
			return new ObscuredInt((int)value + 1);
		}

		public static ObscuredInt operator --(ObscuredInt value)
		{
			return new ObscuredInt((int)value - 1);
		}

		public bool Equals(ObscuredInt other)
		{
			return (int)this == (int)other;
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredInt && Equals((ObscuredInt)obj);
		}

		public override int GetHashCode()
		{
			return ((int)this).GetHashCode();
		}

		public override string ToString()
		{
			return ((int)this).ToString();
		}
	}
}
