using UnityEngine;
using System.Globalization;

/// <summary>
/// Big number for every amount in the game (gold, attack, HP, costs, tokens). It holds a mantissa
/// _Value and a base-ten exponent _ZeroCount, so it keeps going past the range of double.
/// Below plainLimit (1e15) the number is kept plain: _Value is the value itself and _ZeroCount is 0,
/// so callers may read _Value for ratios and small counts. From plainLimit up, 1 <= |_Value| < 10
/// and the value is _Value * 10^_ZeroCount. The default struct (0, 0) is 0.
/// </summary>
[System.Serializable]
public struct double_evrac
{
	public double	_Value;
	public int		_ZeroCount;

	/// <summary>
	/// Numbers below this stay plain. Whole numbers below it are exact in a double.
	/// </summary>
	private const double plainLimit = 1e15;
	/// <summary>
	/// The smallest exponent a number at or above plainLimit has.
	/// </summary>
	private const int plainDigits = 15;
	/// <summary>
	/// When two exponents differ by more than this, the smaller number is lost in a sum.
	/// </summary>
	private const int maxDigitsDifference = 17;

	public double_evrac(double val, int zero)
	{
		_Value = val;
		_ZeroCount = zero;
	}

	public static implicit operator double_evrac(double val)
	{
		return FromDouble(val);
	}

	#region helpers
	/// <summary>
	/// m times 10^k, in steps so that no power of ten overflows on the way.
	/// </summary>
	private static double Scale(double m, int k)
	{
		while (k > 300)
		{
			m *= 1e300;
			k -= 300;
		}
		while (k < -300)
		{
			m /= 1e300;
			k += 300;
		}
		if (k >= 0)
		{
			return m * System.Math.Pow(10, k);
		}
		return m / System.Math.Pow(10, -k);
	}

	/// <summary>
	/// Moves the digits of m into e until 1 <= |m| < 10. m must be finite and not 0.
	/// </summary>
	private static void Norm(ref double m, ref int e)
	{
		int k = (int)System.Math.Floor(System.Math.Log10(System.Math.Abs(m)));
		m = Scale(m, -k);
		e += k;
		if (System.Math.Abs(m) >= 10)
		{
			m /= 10;
			e++;
		}
		if (System.Math.Abs(m) < 1)
		{
			m *= 10;
			e--;
		}
	}

	private static double_evrac FromDouble(double val)
	{
		// Infinity and NaN (as from a division by 0) are kept as a plain double.
		if (double.IsNaN(val) || double.IsInfinity(val) || System.Math.Abs(val) < plainLimit)
		{
			if (val == 0)
			{
				return new double_evrac();
			}
			return new double_evrac(val, 0);
		}
		int e = 0;
		Norm(ref val, ref e);
		return new double_evrac(val, e);
	}

	/// <summary>
	/// The number m * 10^e in its stored form: plain below plainLimit, else normalised.
	/// </summary>
	private static double_evrac Make(double m, long e)
	{
		if (double.IsNaN(m) || double.IsInfinity(m))
		{
			return new double_evrac(m, 0);
		}
		if (m == 0 || e < -400)
		{
			return new double_evrac();
		}
		int k = 0;
		Norm(ref m, ref k);
		e += k;
		if (e < plainDigits)
		{
			return FromDouble(Scale(m, (int)e));
		}
		if (e > int.MaxValue)
		{
			return new double_evrac(m > 0 ? double.PositiveInfinity : double.NegativeInfinity, 0);
		}
		return new double_evrac(m, (int)e);
	}

	/// <summary>
	/// Mantissa and exponent of the number in scientific form (1 <= |m| < 10), 0 as (0, 0).
	/// </summary>
	private static void Sci(double_evrac a, out double m, out int e)
	{
		m = a._Value;
		e = a._ZeroCount;
		if (m != 0 && !double.IsNaN(m) && !double.IsInfinity(m))
		{
			Norm(ref m, ref e);
		}
	}

	private static int Compare(double_evrac a, double_evrac b)
	{
		double ma, mb;
		int ea, eb;
		Sci(a, out ma, out ea);
		Sci(b, out mb, out eb);
		int sa = System.Math.Sign(ma);
		int sb = System.Math.Sign(mb);
		if (sa != sb)
		{
			return sa < sb ? -1 : 1;
		}
		if (sa == 0)
		{
			return 0;
		}
		if (ea != eb)
		{
			return ea < eb ? -sa : sa;
		}
		return ma.CompareTo(mb);
	}
	#endregion

	#region arithmetic
	public static double_evrac operator +(double_evrac a, double_evrac b)
	{
		if (a._ZeroCount == 0 && b._ZeroCount == 0)
		{
			return FromDouble(a._Value + b._Value);
		}
		double ma, mb;
		int ea, eb;
		Sci(a, out ma, out ea);
		Sci(b, out mb, out eb);
		if (ea < eb)
		{
			return b + a;
		}
		// Aligned on the larger exponent; a number too small to show in the larger one's digits
		// is dropped.
		if ((long)ea - eb > maxDigitsDifference)
		{
			return Make(ma, ea);
		}
		return Make(ma + Scale(mb, eb - ea), ea);
	}

	public static double_evrac operator -(double_evrac a, double_evrac b)
	{
		return a + new double_evrac(-b._Value, b._ZeroCount);
	}

	public static double_evrac operator *(double_evrac a, double_evrac b)
	{
		if (a._ZeroCount == 0 && b._ZeroCount == 0)
		{
			return FromDouble(a._Value * b._Value);
		}
		double ma, mb;
		int ea, eb;
		Sci(a, out ma, out ea);
		Sci(b, out mb, out eb);
		return Make(ma * mb, (long)ea + eb);
	}

	public static double_evrac operator /(double_evrac a, double_evrac b)
	{
		if (a._ZeroCount == 0 && b._ZeroCount == 0)
		{
			double plain = a._Value / b._Value;
			if (!double.IsInfinity(plain) || b._Value == 0)
			{
				return FromDouble(plain);
			}
		}
		double ma, mb;
		int ea, eb;
		Sci(a, out ma, out ea);
		Sci(b, out mb, out eb);
		return Make(ma / mb, (long)ea - eb);
	}

	/// <summary>
	/// a to the power n: x1^300 is 1.14 multiplied 300 times.
	/// </summary>
	public static double_evrac operator ^(double_evrac a, int n)
	{
		if (n == 0)
		{
			return 1;
		}
		if (a._ZeroCount == 0)
		{
			double plain = System.Math.Pow(a._Value, n);
			if (!double.IsInfinity(plain) && (plain != 0 || a._Value == 0))
			{
				return FromDouble(plain);
			}
		}
		double m;
		int e;
		Sci(a, out m, out e);
		if (m == 0)
		{
			return new double_evrac();
		}
		// Through the logarithm: |a|^n = 10^(n * log10|a|), split into exponent and mantissa.
		double log = n * (System.Math.Log10(System.Math.Abs(m)) + e);
		double zero = System.Math.Floor(log);
		if (zero > int.MaxValue)
		{
			zero = int.MaxValue;
		}
		double mantissa = System.Math.Pow(10, log - zero);
		if (m < 0 && n % 2 != 0)
		{
			mantissa = -mantissa;
		}
		return Make(mantissa, (long)zero);
	}
	#endregion

	#region comparison
	public static bool operator <(double_evrac a, double_evrac b)
	{
		return a._ZeroCount == 0 && b._ZeroCount == 0 ? a._Value < b._Value : Compare(a, b) < 0;
	}

	public static bool operator >(double_evrac a, double_evrac b)
	{
		return a._ZeroCount == 0 && b._ZeroCount == 0 ? a._Value > b._Value : Compare(a, b) > 0;
	}

	public static bool operator <=(double_evrac a, double_evrac b)
	{
		return a._ZeroCount == 0 && b._ZeroCount == 0 ? a._Value <= b._Value : Compare(a, b) <= 0;
	}

	public static bool operator >=(double_evrac a, double_evrac b)
	{
		return a._ZeroCount == 0 && b._ZeroCount == 0 ? a._Value >= b._Value : Compare(a, b) >= 0;
	}

	public static bool operator ==(double_evrac a, double_evrac b)
	{
		return a._ZeroCount == 0 && b._ZeroCount == 0 ? a._Value == b._Value : Compare(a, b) == 0;
	}

	public static bool operator !=(double_evrac a, double_evrac b)
	{
		return !(a == b);
	}

	public override bool Equals(object obj)
	{
		return obj is double_evrac && this == (double_evrac)obj;
	}

	public override int GetHashCode()
	{
		return _Value.GetHashCode() ^ _ZeroCount;
	}
	#endregion

	#region rounding
	/// <summary>
	/// Rounds to the nearest whole number, halves away from zero (12.5 gives 13). A number at or
	/// above 1e15 is already whole to the precision it keeps, and is left as it is.
	/// </summary>
	public void Round()
	{
		if (_ZeroCount == 0)
		{
			this = FromDouble(System.Math.Round(_Value, System.MidpointRounding.AwayFromZero));
		}
	}

	/// <summary>
	/// Rounds down to a whole number (12.5 gives 12); as Round, large numbers are left as they are.
	/// </summary>
	public void Floor()
	{
		if (_ZeroCount == 0)
		{
			this = FromDouble(System.Math.Floor(_Value));
		}
	}

	/// <summary>
	/// Brings the number back to its stored form (plain below 1e15, else 1 <= |_Value| < 10), and
	/// rounds it too when round is true.
	/// </summary>
	public void normalized(bool round)
	{
		double m;
		int e;
		Sci(this, out m, out e);
		this = Make(m, e);
		if (round)
		{
			Round();
		}
	}

	/// <summary>
	/// The whole part as an int, held at int.MinValue and int.MaxValue.
	/// </summary>
	public int ToInt()
	{
		if (double.IsNaN(_Value))
		{
			return 0;
		}
		if (_ZeroCount > 0)
		{
			return _Value < 0 ? int.MinValue : int.MaxValue;
		}
		if (_Value >= int.MaxValue)
		{
			return int.MaxValue;
		}
		if (_Value <= int.MinValue)
		{
			return int.MinValue;
		}
		return (int)_Value;
	}
	#endregion

	#region print
	/// <summary>
	/// The number as shown on screen. Below 1000 the whole part is printed (12.7 gives "12").
	/// From 1000 up, three digits are kept and the rest cut off (1239 gives "1.23K"), in the
	/// notation chosen in Options (PlayerPrefs "NumberNotation"):
	/// 0 (also when unset), letters: K 1e3, M 1e6, B 1e9, T 1e12, then two letters from aa:
	///   aa 1e15, ab 1e18, ... az 1e90, ba 1e93, ... zz 1e2040, then three letters aaa, aab, ...
	///   and so on (each step is 1000 times the one before).
	/// 1, scientific: 1.23e15 (also 1.23e3 for 1230).
	/// </summary>
	public string print()
	{
		if (double.IsNaN(_Value) || double.IsInfinity(_Value))
		{
			return _Value.ToString(CultureInfo.InvariantCulture);
		}
		string sign = _Value < 0 ? "-" : "";
		int digits;
		int e;
		if (_ZeroCount == 0)
		{
			long whole = (long)System.Math.Abs(_Value);
			if (whole < 1000)
			{
				return (whole == 0 ? "" : sign) + whole.ToString(CultureInfo.InvariantCulture);
			}
			string s = whole.ToString(CultureInfo.InvariantCulture);
			digits = int.Parse(s.Substring(0, 3), CultureInfo.InvariantCulture);
			e = s.Length - 1;
		}
		else
		{
			double m;
			Sci(this, out m, out e);
			// The small addition keeps 1.23 stored as 1.2299999... from showing as 1.22.
			digits = (int)System.Math.Floor(System.Math.Abs(m) * 100 + 1e-9);
			digits = System.Math.Min(999, System.Math.Max(100, digits));
		}

		if (PlayerPrefs.GetInt("NumberNotation") != 0)
		{
			return sign + (digits / 100) + "." + (digits % 100).ToString("00", CultureInfo.InvariantCulture) + "e" + e;
		}

		string number;
		if (e % 3 == 0)
		{
			number = (digits / 100) + "." + (digits % 100).ToString("00", CultureInfo.InvariantCulture);
		}
		else if (e % 3 == 1)
		{
			number = (digits / 10) + "." + (digits % 10);
		}
		else
		{
			number = digits.ToString(CultureInfo.InvariantCulture);
		}
		return sign + number + getLetter(e / 3);
	}

	/// <summary>
	/// Letters for 1000^step: K, M, B, T, then aa, ab, ... zz, aaa, ... (see print).
	/// </summary>
	private static string getLetter(int step)
	{
		if (step <= 4)
		{
			string[] first = { "", "K", "M", "B", "T" };
			return first[step];
		}
		long n = step - 5;
		int length = 2;
		long count = 26 * 26;
		while (n >= count)
		{
			n -= count;
			count *= 26;
			length++;
		}
		char[] letters = new char[length];
		for (int i = length - 1; i >= 0; i--)
		{
			letters[i] = (char)('a' + n % 26);
			n /= 26;
		}
		return new string(letters);
	}

	/// <summary>
	/// The whole part with thousands separators, as "1,000". Numbers from 1e15 up print as print().
	/// </summary>
	public string printThousand()
	{
		if (_ZeroCount != 0 || double.IsNaN(_Value) || double.IsInfinity(_Value))
		{
			return print();
		}
		long whole = (long)_Value;
		return whole.ToString("#,0", CultureInfo.InvariantCulture);
	}
	#endregion
}
