using System;

namespace legend.battle.logic
{
	/// <summary>
	/// The fixed-point number of the battle maths: a long holding the value times 2^16, so that
	/// every step gives the same bits on every machine. Products and quotients are taken through
	/// a 128-bit intermediate and cut toward zero.
	/// </summary>
	public struct fix64 : IComparable<fix64>, IEquatable<fix64>
	{
		public const int FRACTION_BITS = 16;
		private const long ONE = 1L << FRACTION_BITS;

		private long raw;

		private static fix64 FromRaw(long raw)
		{
			fix64 f;
			f.raw = raw;
			return f;
		}

		public static implicit operator fix64(int value)
		{
			return FromRaw((long)value << FRACTION_BITS);
		}

		public static explicit operator fix64(long value)
		{
			return FromRaw(value << FRACTION_BITS);
		}

		public static implicit operator fix64(float value)
		{
			// Exact for the constants the battle uses (100f, 0.5f...); rounded to the nearest step.
			return FromRaw((long)Math.Round((double)value * ONE));
		}

		public static explicit operator int(fix64 value)
		{
			return (int)(long)value;
		}

		public static explicit operator long(fix64 value)
		{
			// Toward zero, as a cast of a float would be.
			return value.raw >= 0 ? value.raw >> FRACTION_BITS : -((-value.raw) >> FRACTION_BITS);
		}

		public static explicit operator float(fix64 value)
		{
			return (float)value.raw / ONE;
		}

		public static fix64 operator +(fix64 a, fix64 b)
		{
			return FromRaw(a.raw + b.raw);
		}

		public static fix64 operator -(fix64 a, fix64 b)
		{
			return FromRaw(a.raw - b.raw);
		}

		public static fix64 operator -(fix64 a)
		{
			return FromRaw(-a.raw);
		}

		public static fix64 operator *(fix64 a, fix64 b)
		{
			return FromRaw((long)(((Int128)a.raw * b.raw) / ONE));
		}

		public static fix64 operator /(fix64 a, fix64 b)
		{
			if (b.raw == 0)
			{
				throw new DivideByZeroException();
			}
			return FromRaw((long)(((Int128)a.raw * ONE) / b.raw));
		}

		public static bool operator <(fix64 a, fix64 b)
		{
			return a.raw < b.raw;
		}

		public static bool operator >(fix64 a, fix64 b)
		{
			return a.raw > b.raw;
		}

		public static bool operator <=(fix64 a, fix64 b)
		{
			return a.raw <= b.raw;
		}

		public static bool operator >=(fix64 a, fix64 b)
		{
			return a.raw >= b.raw;
		}

		public static bool operator ==(fix64 a, fix64 b)
		{
			return a.raw == b.raw;
		}

		public static bool operator !=(fix64 a, fix64 b)
		{
			return a.raw != b.raw;
		}

		public int CompareTo(fix64 other)
		{
			return raw.CompareTo(other.raw);
		}

		public bool Equals(fix64 other)
		{
			return raw == other.raw;
		}

		public override bool Equals(object obj)
		{
			return obj is fix64 && ((fix64)obj).raw == raw;
		}

		public override int GetHashCode()
		{
			return raw.GetHashCode();
		}

		public override string ToString()
		{
			return ((decimal)raw / ONE).ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
