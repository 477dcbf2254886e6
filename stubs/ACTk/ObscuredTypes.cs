// Replacement for Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): each value is kept XOR-ed with a random key in memory.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	static class ObscuredKey
	{
		public static long Next() { return Random.Shared.NextInt64(); }
	}

	public struct ObscuredInt
	{
		int key, hidden;
		public static implicit operator ObscuredInt(int v) { int k = (int)ObscuredKey.Next(); return new ObscuredInt { key = k, hidden = v ^ k }; }
		public static implicit operator int(ObscuredInt o) { return o.hidden ^ o.key; }
		public static ObscuredInt operator ++(ObscuredInt o) { return (int)o + 1; }
		public static ObscuredInt operator --(ObscuredInt o) { return (int)o - 1; }
		public override string ToString() { return ((int)this).ToString(); }
		public string ToString(string format) { return ((int)this).ToString(format); }
	}

	public struct ObscuredLong
	{
		long key, hidden;
		public static implicit operator ObscuredLong(long v) { long k = ObscuredKey.Next(); return new ObscuredLong { key = k, hidden = v ^ k }; }
		public static implicit operator long(ObscuredLong o) { return o.hidden ^ o.key; }
		public static ObscuredLong operator ++(ObscuredLong o) { return (long)o + 1; }
		public static ObscuredLong operator --(ObscuredLong o) { return (long)o - 1; }
		public override string ToString() { return ((long)this).ToString(); }
		public string ToString(string format) { return ((long)this).ToString(format); }
	}

	public struct ObscuredFloat
	{
		int key, hidden;
		public static implicit operator ObscuredFloat(float v) { int k = (int)ObscuredKey.Next(); return new ObscuredFloat { key = k, hidden = BitConverter.SingleToInt32Bits(v) ^ k }; }
		public static implicit operator float(ObscuredFloat o) { return BitConverter.Int32BitsToSingle(o.hidden ^ o.key); }
		public static ObscuredFloat operator ++(ObscuredFloat o) { return (float)o + 1; }
		public static ObscuredFloat operator --(ObscuredFloat o) { return (float)o - 1; }
		public override string ToString() { return ((float)this).ToString(); }
		public string ToString(string format) { return ((float)this).ToString(format); }
	}

	public struct ObscuredBool
	{
		byte key, hidden;
		public static implicit operator ObscuredBool(bool v) { byte k = (byte)ObscuredKey.Next(); return new ObscuredBool { key = k, hidden = (byte)((v ? 1 : 0) ^ k) }; }
		public static implicit operator bool(ObscuredBool o) { return (o.hidden ^ o.key) != 0; }
		public override string ToString() { return ((bool)this).ToString(); }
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
		public static bool operator ==(ObscuredString a, ObscuredString b) { return (string)a == (string)b; }
		public static bool operator !=(ObscuredString a, ObscuredString b) { return (string)a != (string)b; }
		public override bool Equals(object o) { return o is ObscuredString s ? this == s : o is string t && (string)this == t; }
		public override int GetHashCode() { return ((string)this).GetHashCode(); }
		public override string ToString() { return this; }
	}
}
