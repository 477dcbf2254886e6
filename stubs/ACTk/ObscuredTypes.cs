// Replacement for Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): each holds its value plainly (nothing here reads memory), with the conversions the scripts use.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredLong
	{
		long value;
		public static implicit operator ObscuredLong(long v) { return new ObscuredLong { value = v }; }
		public static implicit operator long(ObscuredLong o) { return o.value; }
		public override string ToString() { return value.ToString(); }
	}

	public struct ObscuredFloat
	{
		float value;
		public static implicit operator ObscuredFloat(float v) { return new ObscuredFloat { value = v }; }
		public static implicit operator float(ObscuredFloat o) { return o.value; }
		public override string ToString() { return value.ToString(); }
	}

	public sealed class ObscuredString
	{
		readonly string value;
		ObscuredString(string v) { value = v; }
		public static implicit operator ObscuredString(string v) { return v == null ? null : new ObscuredString(v); }
		public static implicit operator string(ObscuredString o) { return (object)o == null ? null : o.value; }
		public override string ToString() { return value; }
	}
}
