// Replacement for Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): each value is kept XOR-ed with a random key in memory.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	static class ObscuredKey
	{
		public static long Next() { return Random.Shared.NextInt64(); }
	}

	public struct ObscuredLong
	{
		long key, hidden;
		public static implicit operator ObscuredLong(long v) { long k = ObscuredKey.Next(); return new ObscuredLong { key = k, hidden = v ^ k }; }
		public static implicit operator long(ObscuredLong o) { return o.hidden ^ o.key; }
		public override string ToString() { return ((long)this).ToString(); }
	}

	public struct ObscuredFloat
	{
		int key, hidden;
		public static implicit operator ObscuredFloat(float v) { int k = (int)ObscuredKey.Next(); return new ObscuredFloat { key = k, hidden = BitConverter.SingleToInt32Bits(v) ^ k }; }
		public static implicit operator float(ObscuredFloat o) { return BitConverter.Int32BitsToSingle(o.hidden ^ o.key); }
		public override string ToString() { return ((float)this).ToString(); }
	}

	public sealed class ObscuredString
	{
		readonly char key;
		readonly char[] hidden;
		ObscuredString(string v) { key = (char)ObscuredKey.Next(); hidden = v.ToCharArray(); for (int i = 0; i < hidden.Length; i++) hidden[i] ^= key; }
		public static implicit operator ObscuredString(string v) { return v == null ? null : new ObscuredString(v); }
		public static implicit operator string(ObscuredString o)
		{
			if ((object)o == null) return null;
			char[] c = (char[])o.hidden.Clone();
			for (int i = 0; i < c.Length; i++) c[i] ^= o.key;
			return new string(c);
		}
		public override string ToString() { return this; }
	}
}
