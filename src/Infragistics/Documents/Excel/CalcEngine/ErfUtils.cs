/*
 * Computes the error function and its complement for doubles by reading the raw IEEE bit pattern
 * of the argument. Both erf and erfc take the top 32 bits through GetHighWord and clear the sign
 * bit. They compare what is left against fixed thresholds: a larger magnitude gives a larger high
 * word, so this picks a magnitude band. Each band evaluates its own rational polynomial, in x², in
 * |x| - 1 or in 1/x². The two methods use the same bands and coefficient values. In the widest
 * band, StripLoWord splits x so that exp(-x²) is built from a part whose square carries no
 * rounding.
 */
using System;
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal static class ErfUtils
	{
		private const double tiny = 1E-300;

		private const double half = 0.5;

		private const double one = 1.0;

		private const double two = 2.0;

		/// <summary>
		/// Base value for the second magnitude band: erf returns ±(erx + P/Q) there, and erfc
		/// builds its result from 1 - erx or from 1 + erx + P/Q.
		/// </summary>
		private const double erx = 0.845062911510467529297;

		private const double efx = 0.1283791670955125586;

		/// <summary>
		/// Equals efx times 8 (0.1283791670955125586 × 8 = 1.02703333676410069), which lets the
		/// smallest inputs be handled at eight times scale.
		/// </summary>
		private const double efx8 = 1.02703333676410069;

		/// <summary>
		/// pp0 through qq5 are the numerator and denominator coefficients in x² for the
		/// smallest-magnitude band, and the methods write the same values as literals; pp0 equals
		/// efx at double precision.
		/// </summary>
		private const double pp0 = 0.12837916709551256;

		private const double pp1 = -0.32504210724700149;

		private const double pp2 = -0.028481749575598508;

		private const double pp3 = -0.0057702702964894416;

		private const double pp4 = -2.3763016656650164E-05;

		private const double qq1 = 0.39791722395915535;

		private const double qq2 = 0.065022249988767296;

		private const double qq3 = 0.0050813062818757656;

		private const double qq4 = 0.00013249473800432164;

		private const double qq5 = -3.9602282787753681E-06;

		/// <summary>
		/// pa and qa are the numerator and denominator coefficients in |x| - 1 for the second band.
		/// </summary>
		private const double pa0 = -0.0023621185607526594;

		private const double pa1 = 0.41485611868374833;

		private const double pa2 = -0.37220787603570132;

		private const double pa3 = 0.31834661990116175;

		private const double pa4 = -0.11089469428239668;

		private const double pa5 = 0.035478304325618236;

		private const double pa6 = -0.002166375594868791;

		private const double qa1 = 0.10642088040084423;

		private const double qa2 = 0.54039791770217098;

		private const double qa3 = 0.071828654414196266;

		private const double qa4 = 0.12617121980876164;

		private const double qa5 = 0.013637083912029051;

		private const double qa6 = 0.011984499846799107;

		/// <summary>
		/// ra/sa and rb/sb are polynomials in 1/x² for the lower and upper parts of the widest
		/// band; the a set has eight numerator and eight denominator coefficients, while the b set
		/// has seven of each.
		/// </summary>
		private const double ra0 = -0.0098649440348471482;

		private const double ra1 = -0.69385857270718176;

		private const double ra2 = -10.558626225323291;

		private const double ra3 = -62.375332450326006;

		private const double ra4 = -162.39666946257347;

		private const double ra5 = -184.60509290671104;

		private const double ra6 = -81.287435506306595;

		private const double ra7 = -9.8143293441691455;

		private const double sa1 = 19.651271667439257;

		private const double sa2 = 137.65775414351904;

		private const double sa3 = 434.56587747522923;

		private const double sa4 = 645.38727173326788;

		private const double sa5 = 429.00814002756783;

		private const double sa6 = 108.63500554177944;

		private const double sa7 = 6.5702497703192817;

		private const double sa8 = -0.060424415214858099;

		private const double rb0 = -0.0098649429247000992;

		private const double rb1 = -0.79928323768052301;

		private const double rb2 = -17.757954917754752;

		private const double rb3 = -160.63638485582192;

		private const double rb4 = -637.56644336838963;

		private const double rb5 = -1025.0951316110772;

		private const double rb6 = -483.51919160865138;

		private const double sb1 = 30.338060743482458;

		private const double sb2 = 325.79251299657392;

		private const double sb3 = 1536.7295860844366;

		private const double sb4 = 3199.8582195085955;

		private const double sb5 = 2553.0504064331644;

		private const double sb6 = 474.52854120695537;

		private const double sb7 = -22.440952446585818;

		internal static int GetHighWord(double d)
		{
			// Returns the sign bit, the 11 exponent bits and the top 20 mantissa bits as an int.
			// For example, 1.0 has bits 0x3FF0000000000000, so this returns 1072693248. A negative
			// input gives a negative int because the sign lands in bit 31.
			return (int)(BitConverter.DoubleToInt64Bits(d) >> 32);
		}

		internal static double StripLoWord(double d)
		{
			// The mask is 0xFFFFFFFF00000000, so the low 32 bits are zeroed. For a normal number
			// the result keeps at most 21 significant bits, and its square fits exactly in a
			// double.
			return BitConverter.Int64BitsToDouble(BitConverter.DoubleToInt64Bits(d) & -4294967296L);
		}

		internal static double erf(double x)
		{
			double result;
			// NaN must be caught here: its sign-cleared high word is above every threshold and
			// would otherwise yield ±1.
			if (double.IsNaN(x))
			{
				result = double.NaN;
			}
			else if (double.IsPositiveInfinity(x))
			{
				result = 1.0;
			}
			else if (double.IsNegativeInfinity(x))
			{
				result = -1.0;
			}
			else
			{
				int highWord = ErfUtils.GetHighWord(x);
				// Clearing bit 31 drops the sign, so the band is chosen by magnitude alone and the
				// sign is read back from highWord where a branch needs it.
				int absHighWord = highWord & 2147483647;
				// Smallest band. Every formula inside it is odd in x, since the ratio depends only
				// on x², so negative inputs need no separate sign handling.
				if (absHighWord < 1072365568)
				{
					double ratio;
					if (absHighWord < 1043333120)
					{
						// For the smallest inputs, x + efx·x is formed at eight times scale and
						// then divided by 8, so efx·x is computed on a larger operand.
						if (absHighWord < 8388608)
						{
							result = (8.0 * x + 1.02703333676410069 * x) / 8.0;
						}
						else
						{
							// Keeps only the constant term of the polynomial ratio (pp0 equals
							// efx) and drops the x² terms for these magnitudes.
							result = x + 0.1283791670955126 * x;
						}
					}
					else
					{
						double square = x * x;
						// Rational approximation in s = x², evaluated by Horner's rule; the result
						// is x·(1 + P(s)/Q(s)).
						double numerator = 0.12837916709551256 + square * (-0.32504210724700149 + square * (-0.028481749575598508 + square * (-0.0057702702964894416 + square * -2.3763016656650164E-05)));
						double denominator = 1.0 + square * (0.39791722395915535 + square * (0.065022249988767296 + square * (0.0050813062818757656 + square * (0.00013249473800432164 + square * -3.9602282787753681E-06))));
						ratio = numerator / denominator;
						result = x + x * ratio;
					}
				}
				else if (absHighWord < 1072955392)
				{
					// Worked for x = 1.0: its high word 1072693248 lies between 1072365568 and
					// 1072955392, and the offset is 0. P/Q then reduces to pa0, so the result is
					// 0.845062911510467529297 - 0.0023621185607526594 = 0.8427007929497149.
					double offset = Math.Abs(x) - 1.0;
					double numerator = -0.0023621185607526594 + offset * (0.41485611868374833 + offset * (-0.37220787603570132 + offset * (0.31834661990116175 + offset * (-0.11089469428239668 + offset * (0.035478304325618236 + offset * -0.002166375594868791)))));
					double denominator = 1.0 + offset * (0.10642088040084423 + offset * (0.54039791770217098 + offset * (0.071828654414196266 + offset * (0.12617121980876164 + offset * (0.013637083912029051 + offset * 0.011984499846799107)))));
					// The polynomial is built on |x|; the sign bit in highWord decides whether erx
					// + P/Q is returned or negated.
					if (highWord >= 0)
					{
						result = 0.845062911510467529297 + numerator / denominator;
					}
					else
					{
						result = -0.845062911510467529297 - numerator / denominator;
					}
				}
				else if (absHighWord >= 1075314688)
				{
					if (highWord >= 0)
					{
						result = 1.0;
					}
					else
					{
						result = -1.0;
					}
				}
				else
				{
					// x becomes |x|; the sign survives in highWord and is applied at the end.
					x = Math.Abs(x);
					double inverseSquare = 1.0 / (x * x);
					double numerator;
					double denominator;
					// Chooses the longer ra/sa polynomials for the lower part of this band and
					// rb/sb for the upper part.
					if (absHighWord < 1074191214)
					{
						numerator = -0.0098649440348471482 + inverseSquare * (-0.69385857270718176 + inverseSquare * (-10.558626225323291 + inverseSquare * (-62.375332450326006 + inverseSquare * (-162.39666946257347 + inverseSquare * (-184.60509290671104 + inverseSquare * (-81.287435506306595 + inverseSquare * -9.8143293441691455))))));
						denominator = 1.0 + inverseSquare * (19.651271667439257 + inverseSquare * (137.65775414351904 + inverseSquare * (434.56587747522923 + inverseSquare * (645.38727173326788 + inverseSquare * (429.00814002756783 + inverseSquare * (108.63500554177944 + inverseSquare * (6.5702497703192817 + inverseSquare * -0.060424415214858099)))))));
					}
					else
					{
						numerator = -0.0098649429247000992 + inverseSquare * (-0.79928323768052301 + inverseSquare * (-17.757954917754752 + inverseSquare * (-160.63638485582192 + inverseSquare * (-637.56644336838963 + inverseSquare * (-1025.0951316110772 + inverseSquare * -483.51919160865138)))));
						denominator = 1.0 + inverseSquare * (30.338060743482458 + inverseSquare * (325.79251299657392 + inverseSquare * (1536.7295860844366 + inverseSquare * (3199.8582195085955 + inverseSquare * (2553.0504064331644 + inverseSquare * (474.52854120695537 + inverseSquare * -22.440952446585818))))));
					}
					double truncated = ErfUtils.StripLoWord(x);
					// expTerm equals exp(-x² - 0.5625 + P/Q). With z the truncated x, -z² + (z -
					// x)(z + x) = -x², and z·z is exact, so squaring adds no rounding error to the
					// large part of the exponent.
					double expTerm = Math.Exp(-truncated * truncated - 0.5625) * Math.Exp((truncated - x) * (truncated + x) + numerator / denominator);
					if (highWord >= 0)
					{
						// For positive x, erf(x) = 1 - expTerm/x; the negative side is the mirror
						// image, expTerm/x - 1.
						result = 1.0 - expTerm / x;
					}
					else
					{
						result = expTerm / x - 1.0;
					}
				}
			}
			return result;
		}

		internal static double erfc(double x)
		{
			// Uses the same bands as erf, but each branch forms 1 - erf(x) directly rather than
			// taking 1 minus erf's rounded result, which for large positive x would round to 0.
			double result;
			if (double.IsNaN(x))
			{
				result = double.NaN;
			}
			else if (double.IsPositiveInfinity(x))
			{
				result = 0.0;
			}
			else if (double.IsNegativeInfinity(x))
			{
				result = 2.0;
			}
			else
			{
				int highWord = ErfUtils.GetHighWord(x);
				int absHighWord = highWord & 2147483647;
				if (absHighWord < 1072365568)
				{
					if (absHighWord < 1013972992)
					{
						// For the smallest magnitudes, the x·ratio term is dropped and 1 - x is
						// returned.
						result = 1.0 - x;
					}
					else
					{
						double square = x * x;
						double numerator = 0.12837916709551256 + square * (-0.32504210724700149 + square * (-0.028481749575598508 + square * (-0.0057702702964894416 + square * -2.3763016656650164E-05)));
						double denominator = 1.0 + square * (0.39791722395915535 + square * (0.065022249988767296 + square * (0.0050813062818757656 + square * (0.00013249473800432164 + square * -3.9602282787753681E-06))));
						double ratio = numerator / denominator;
						// This compares highWord, not absHighWord, so every negative x in the band
						// takes this branch; only positive x at or above the threshold uses the
						// regrouped form.
						if (highWord < 1070596096)
						{
							result = 1.0 - (x + x * ratio);
						}
						else
						{
							double correction = x * ratio;
							// Computes 0.5 - (x·ratio + (x - 0.5)), which is algebraically 1 - x -
							// x·ratio, grouped so that x - 0.5 is formed first and the rest is
							// taken from 0.5 instead of 1.
							correction += x - 0.5;
							result = 0.5 - correction;
						}
					}
				}
				else if (absHighWord < 1072955392)
				{
					double offset = Math.Abs(x) - 1.0;
					double numerator = -0.0023621185607526594 + offset * (0.41485611868374833 + offset * (-0.37220787603570132 + offset * (0.31834661990116175 + offset * (-0.11089469428239668 + offset * (0.035478304325618236 + offset * -0.002166375594868791)))));
					double denominator = 1.0 + offset * (0.10642088040084423 + offset * (0.54039791770217098 + offset * (0.071828654414196266 + offset * (0.12617121980876164 + offset * (0.013637083912029051 + offset * 0.011984499846799107)))));
					// For positive x, 1 - erf(x) = (1 - erx) - P/Q. For negative x, erf(x) = -(erx
					// + P/Q), so the result is 1 + erx + P/Q.
					if (highWord >= 0)
					{
						double complement = 1.0 - 0.845062911510467529297;
						result = complement - numerator / denominator;
					}
					else
					{
						double erfValue = 0.845062911510467529297 + numerator / denominator;
						result = 1.0 + erfValue;
					}
				}
				else if (absHighWord < 1077673984)
				{
					x = Math.Abs(x);
					double inverseSquare = 1.0 / (x * x);
					double numerator;
					double denominator;
					if (absHighWord < 1074191213)
					{
						numerator = -0.0098649440348471482 + inverseSquare * (-0.69385857270718176 + inverseSquare * (-10.558626225323291 + inverseSquare * (-62.375332450326006 + inverseSquare * (-162.39666946257347 + inverseSquare * (-184.60509290671104 + inverseSquare * (-81.287435506306595 + inverseSquare * -9.8143293441691455))))));
						denominator = 1.0 + inverseSquare * (19.651271667439257 + inverseSquare * (137.65775414351904 + inverseSquare * (434.56587747522923 + inverseSquare * (645.38727173326788 + inverseSquare * (429.00814002756783 + inverseSquare * (108.63500554177944 + inverseSquare * (6.5702497703192817 + inverseSquare * -0.060424415214858099)))))));
					}
					else
					{
						// Negative inputs at or above the high word where erf saturates to -1
						// return 2 at once.
						if (highWord < 0 && absHighWord >= 1075314688)
						{
							return 2.0;
						}
						numerator = -0.0098649429247000992 + inverseSquare * (-0.79928323768052301 + inverseSquare * (-17.757954917754752 + inverseSquare * (-160.63638485582192 + inverseSquare * (-637.56644336838963 + inverseSquare * (-1025.0951316110772 + inverseSquare * -483.51919160865138)))));
						denominator = 1.0 + inverseSquare * (30.338060743482458 + inverseSquare * (325.79251299657392 + inverseSquare * (1536.7295860844366 + inverseSquare * (3199.8582195085955 + inverseSquare * (2553.0504064331644 + inverseSquare * (474.52854120695537 + inverseSquare * -22.440952446585818))))));
					}
					double truncated = ErfUtils.StripLoWord(x);
					// Same exponent split as in erf: expTerm equals exp(-x² - 0.5625 + P/Q) for
					// the absolute value of x.
					double expTerm = Math.Exp(-truncated * truncated - 0.5625) * Math.Exp((truncated - x) * (truncated + x) + numerator / denominator);
					// highWord cannot be zero in this band, so > and >= give the same split here.
					if (highWord > 0)
					{
						// Positive x gives expTerm/x, which decays toward zero without cancelling;
						// negative x gives 2 - expTerm/x, using erfc(-x) = 2 - erfc(x).
						result = expTerm / x;
					}
					else
					{
						result = 2.0 - expTerm / x;
					}
				}
				else if (highWord > 0)
				{
					result = 0.0;
				}
				else
				{
					result = 2.0;
				}
			}
			return result;
		}
	}
}
