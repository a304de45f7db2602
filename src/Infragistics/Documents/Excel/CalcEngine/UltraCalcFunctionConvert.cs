/*
 * Converts a number between units of one kind by going through one base unit per kind. Evaluate
 * pops the arguments, passes errors through and hands the number and both unit names to
 * TryConvert. TryGetUnit resolves each name in three steps: first as written, then as a binary
 * prefix plus an information unit, then as a metric prefix plus a unit that takes prefixes. Most
 * results come from the ratio of the two scaled factors; temperatures go through kelvins. The
 * three lookup tables are static and built on first use.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// CONVERT(number, from_unit, to_unit): the number converted from one unit of measurement to another of the
	/// same kind (weight and mass, distance, time, pressure, force, energy, power, magnetism, temperature,
	/// volume, area, information, speed), with the unit names of Excel's function reference. Unit names are
	/// case-sensitive; the metric units take the decimal prefixes (k, M, m, u, ...) and the information units
	/// the binary prefixes too (ki, Mi, ...), squared or cubed for areas and volumes. An unknown unit or units
	/// of different kinds give #N/A; a number argument that is no number gives #VALUE!.
	/// </summary>
	internal class UltraCalcFunctionConvert : BuiltInFunctionBase
	{
		#region Nested Types

		/// <summary>
		/// TryConvert compares only this group between the two units; a mismatch becomes #N/A.
		/// </summary>
		private enum UnitGroup
		{
			Mass,
			Distance,
			Time,
			Pressure,
			Force,
			Energy,
			Power,
			Magnetism,
			Temperature,
			Volume,
			Area,
			Information,
			Speed,
		}

		// A unit: its kind, how many base units (gram, meter, second, pascal, newton, joule, watt, tesla,
		// kelvin, liter, square meter, bit, meter per second) one of it is, whether it takes prefixes, and the
		// power a prefix is raised to (2 for areas, 3 for volumes).
		private sealed class Unit
		{
			internal readonly UnitGroup Group;
			/// <summary>
			/// The number is multiplied by the from-unit's factor and divided by the to-unit's
			/// factor, so only the ratio of two factors matters. This field is ignored for
			/// temperatures.
			/// </summary>
			internal readonly double Factor;
			/// <summary>
			/// Read only on the metric-prefix path; the binary-prefix path checks the group
			/// instead.
			/// </summary>
			internal readonly bool AllowsPrefix;
			/// <summary>
			/// A metric prefix is raised to this power. Add stores 1 and AddPower stores the square
			/// or cube power, so in km2 the k scales by 1E3 squared, 1E6.
			/// </summary>
			internal readonly int PrefixPower;

			internal Unit(UnitGroup group, double factor, bool allowsPrefix, int prefixPower)
			{
				this.Group = group;
				this.Factor = factor;
				this.AllowsPrefix = allowsPrefix;
				this.PrefixPower = prefixPower;
			}
		}

		#endregion //Nested Types

		#region Unit Tables

		/// <summary>
		/// These lengths in meters are shared by the distance, area and volume rows, so ft, ft2 and
		/// ft3 stay consistent.
		/// </summary>
		private const double Inch = 0.0254;
		private const double Foot = 0.3048;
		private const double Yard = 0.9144;
		private const double Mile = 1609.344;
		private const double NauticalMile = 1852;
		private const double LightYear = 9460730472580800;
		private const double Parsec = 3.0856775814913673E16;
		private const double PicaPoint = Inch / 72;
		private const double Angstrom = 1E-10;

		/// <summary>
		/// All three tables are filled on first use by the properties below and reused by later
		/// calls.
		/// </summary>
		private static Dictionary<string, Unit> units;
		private static Dictionary<string, double> metricPrefixes;
		private static Dictionary<string, double> binaryPrefixes;

		private static Dictionary<string, Unit> Units
		{
			get
			{
				// The unit table is built on the first lookup and reused by every later one.
				if (units == null)
					units = UltraCalcFunctionConvert.CreateUnits();

				return units;
			}
		}

		private static Dictionary<string, Unit> CreateUnits()
		{
			// Ordinal keys make names case-sensitive. "Pica" (PicaPoint) and "pica" (Inch / 6) are
			// separate entries with different factors.
			Dictionary<string, Unit> table = new Dictionary<string, Unit>(StringComparer.Ordinal);

			// Weight and mass, in grams.
			Add(table, UnitGroup.Mass, 1, true, "g");
			Add(table, UnitGroup.Mass, 14593.902937206364, false, "sg");
			Add(table, UnitGroup.Mass, 453.59237, false, "lbm");
			Add(table, UnitGroup.Mass, 1.660538782E-24, true, "u");
			Add(table, UnitGroup.Mass, 28.349523125, false, "ozm");
			Add(table, UnitGroup.Mass, 0.06479891, false, "grain");
			Add(table, UnitGroup.Mass, 45359.237, false, "cwt", "shweight");
			Add(table, UnitGroup.Mass, 50802.34544, false, "uk_cwt", "lcwt", "hweight");
			Add(table, UnitGroup.Mass, 6350.29318, false, "stone");
			Add(table, UnitGroup.Mass, 907184.74, false, "ton");
			Add(table, UnitGroup.Mass, 1016046.9088, false, "uk_ton", "LTON", "brton");

			// Distance, in meters.
			Add(table, UnitGroup.Distance, 1, true, "m");
			Add(table, UnitGroup.Distance, Mile, false, "mi");
			Add(table, UnitGroup.Distance, NauticalMile, false, "Nmi");
			Add(table, UnitGroup.Distance, Inch, false, "in");
			Add(table, UnitGroup.Distance, Foot, false, "ft");
			Add(table, UnitGroup.Distance, Yard, false, "yd");
			Add(table, UnitGroup.Distance, Angstrom, true, "ang");
			Add(table, UnitGroup.Distance, 1.143, false, "ell");
			Add(table, UnitGroup.Distance, LightYear, true, "ly");
			Add(table, UnitGroup.Distance, Parsec, true, "parsec", "pc");
			Add(table, UnitGroup.Distance, PicaPoint, false, "Picapt", "Pica");
			Add(table, UnitGroup.Distance, Inch / 6, false, "pica");
			Add(table, UnitGroup.Distance, 5280 * 1200.0 / 3937, false, "survey_mi");

			// Time, in seconds.
			Add(table, UnitGroup.Time, 365.25 * 86400, false, "yr");
			Add(table, UnitGroup.Time, 86400, false, "day", "d");
			Add(table, UnitGroup.Time, 3600, false, "hr");
			Add(table, UnitGroup.Time, 60, false, "mn", "min");
			Add(table, UnitGroup.Time, 1, true, "sec", "s");

			// Pressure, in pascals.
			Add(table, UnitGroup.Pressure, 1, true, "Pa", "p");
			Add(table, UnitGroup.Pressure, 101325, true, "atm", "at");
			Add(table, UnitGroup.Pressure, 101325.0 / 760, true, "mmHg");
			Add(table, UnitGroup.Pressure, 6894.757293168361, false, "psi");
			Add(table, UnitGroup.Pressure, 101325.0 / 760, false, "Torr");

			// Force, in newtons.
			Add(table, UnitGroup.Force, 1, true, "N");
			Add(table, UnitGroup.Force, 1E-5, true, "dyn", "dy");
			Add(table, UnitGroup.Force, 4.4482216152605, false, "lbf");
			Add(table, UnitGroup.Force, 0.00980665, true, "pond");

			// Energy, in joules.
			Add(table, UnitGroup.Energy, 1, true, "J");
			Add(table, UnitGroup.Energy, 1E-7, true, "e");
			Add(table, UnitGroup.Energy, 4.184, true, "c");
			Add(table, UnitGroup.Energy, 4.1868, true, "cal");
			Add(table, UnitGroup.Energy, 1.602176487E-19, true, "eV", "ev");
			Add(table, UnitGroup.Energy, 745.69987158227022 * 3600, false, "HPh", "hh");
			Add(table, UnitGroup.Energy, 3600, true, "Wh", "wh");
			Add(table, UnitGroup.Energy, Foot * 4.4482216152605, false, "flb");
			Add(table, UnitGroup.Energy, 1055.05585262, false, "BTU", "btu");

			// Power, in watts.
			Add(table, UnitGroup.Power, 745.69987158227022, false, "HP", "h");
			Add(table, UnitGroup.Power, 735.49875, false, "PS");
			Add(table, UnitGroup.Power, 1, true, "W", "w");

			// Magnetism, in teslas.
			Add(table, UnitGroup.Magnetism, 1, true, "T");
			Add(table, UnitGroup.Magnetism, 1E-4, true, "ga");

			// Temperature: the factor is unused, the conversion goes through kelvins.
			Add(table, UnitGroup.Temperature, 1, false, "C", "cel", "F", "fah", "Rank", "Reau");
			// K and kel allow prefixes, so "mK" resolves to a prefix of 1E-3. The prefix is
			// applied before ToKelvin, whose default case returns the value as kelvins.
			Add(table, UnitGroup.Temperature, 1, true, "K", "kel");

			// Volume, in liters.
			Add(table, UnitGroup.Volume, 0.00492892159375, false, "tsp");
			Add(table, UnitGroup.Volume, 0.005, false, "tspm");
			Add(table, UnitGroup.Volume, 0.01478676478125, false, "tbs");
			Add(table, UnitGroup.Volume, 0.0295735295625, false, "oz");
			Add(table, UnitGroup.Volume, 0.2365882365, false, "cup");
			Add(table, UnitGroup.Volume, 0.473176473, false, "pt", "us_pt");
			Add(table, UnitGroup.Volume, 0.56826125, false, "uk_pt");
			Add(table, UnitGroup.Volume, 0.946352946, false, "qt");
			Add(table, UnitGroup.Volume, 1.1365225, false, "uk_qt");
			Add(table, UnitGroup.Volume, 3.785411784, false, "gal");
			Add(table, UnitGroup.Volume, 4.54609, false, "uk_gal");
			Add(table, UnitGroup.Volume, 1, true, "l", "L", "lt");
			Add(table, UnitGroup.Volume, 158.987294928, false, "barrel");
			Add(table, UnitGroup.Volume, 35.23907016688, false, "bushel");
			// Cubic lengths are also volumes. AddPower multiplies the cubed meters by 1000 to get
			// liters, so ft3 is about 28.3168.
			AddPower(table, UnitGroup.Volume, 3, Angstrom, true, "ang");
			AddPower(table, UnitGroup.Volume, 3, Foot, false, "ft");
			AddPower(table, UnitGroup.Volume, 3, Inch, false, "in");
			AddPower(table, UnitGroup.Volume, 3, LightYear, true, "ly");
			AddPower(table, UnitGroup.Volume, 3, 1, true, "m");
			AddPower(table, UnitGroup.Volume, 3, Mile, false, "mi");
			AddPower(table, UnitGroup.Volume, 3, Yard, false, "yd");
			AddPower(table, UnitGroup.Volume, 3, NauticalMile, false, "Nmi");
			AddPower(table, UnitGroup.Volume, 3, PicaPoint, false, "Picapt", "Pica");
			// The factor is 100 cubic feet, turned into liters by the 1000.
			Add(table, UnitGroup.Volume, 100 * Foot * Foot * Foot * 1000, false, "GRT", "regton");
			Add(table, UnitGroup.Volume, 40 * Foot * Foot * Foot * 1000, false, "MTON");

			// Area, in square meters.
			Add(table, UnitGroup.Area, 4046.8564224, false, "uk_acre");
			// 43560 square feet, using a foot of 1200/3937 meters instead of the Foot constant.
			Add(table, UnitGroup.Area, 43560 * (1200.0 / 3937) * (1200.0 / 3937), false, "us_acre");
			Add(table, UnitGroup.Area, 100, false, "ar");
			Add(table, UnitGroup.Area, 10000, false, "ha");
			Add(table, UnitGroup.Area, 2500, false, "Morgen");
			// Area rows from AddPower get no 1000 factor: ft2 is 0.09290304 square meters.
			AddPower(table, UnitGroup.Area, 2, Angstrom, true, "ang");
			AddPower(table, UnitGroup.Area, 2, Foot, false, "ft");
			AddPower(table, UnitGroup.Area, 2, Inch, false, "in");
			AddPower(table, UnitGroup.Area, 2, LightYear, true, "ly");
			AddPower(table, UnitGroup.Area, 2, 1, true, "m");
			AddPower(table, UnitGroup.Area, 2, Mile, false, "mi");
			AddPower(table, UnitGroup.Area, 2, NauticalMile, false, "Nmi");
			AddPower(table, UnitGroup.Area, 2, PicaPoint, false, "Picapt", "Pica");
			AddPower(table, UnitGroup.Area, 2, Yard, false, "yd");

			// Information, in bits.
			Add(table, UnitGroup.Information, 1, true, "bit");
			// A byte is 8 bits, so "kbyte" is 8000 bits through the metric k and "kibyte" is 8192
			// bits through the binary ki.
			Add(table, UnitGroup.Information, 8, true, "byte");

			// Speed, in meters per second.
			Add(table, UnitGroup.Speed, 6080 * Foot / 3600, false, "admkn");
			Add(table, UnitGroup.Speed, NauticalMile / 3600, false, "kn");
			// These allow prefixes, so "km/h" resolves to k (1000) times 1/3600, about 0.2778 m/s.
			Add(table, UnitGroup.Speed, 1.0 / 3600, true, "m/h", "m/hr");
			Add(table, UnitGroup.Speed, 1, true, "m/s", "m/sec");
			Add(table, UnitGroup.Speed, Mile / 3600, false, "mph");

			return table;
		}

		private static void Add(Dictionary<string, Unit> table, UnitGroup group, double factor, bool allowsPrefix, params string[] names)
		{
			// A single Unit is stored under every alias. The indexer assigns, so a repeated key
			// would replace the earlier entry.
			Unit unit = new Unit(group, factor, allowsPrefix, 1);
			foreach (string name in names)
				table[name] = unit;
		}

		// A square or cubic unit under both of its names: ft2 and ft^2.
		private static void AddPower(Dictionary<string, Unit> table, UnitGroup group, int power, double length, bool allowsPrefix, params string[] names)
		{
			// Volume and area share this path: volumes are scaled from cubic meters to liters,
			// areas stay in square meters.
			Unit unit = new Unit(group, Math.Pow(length, power) * (group == UnitGroup.Volume ? 1000 : 1), allowsPrefix, power);
			foreach (string name in names)
			{
				// Concatenating the int gives "ft" + 3 = "ft3"; the next line adds "ft^3" for the
				// same unit.
				table[name + power] = unit;
				table[name + "^" + power] = unit;
			}
		}

		private static Dictionary<string, double> MetricPrefixes
		{
			get
			{
				if (metricPrefixes == null)
				{
					Dictionary<string, double> table = new Dictionary<string, double>(StringComparer.Ordinal);
					table["Y"] = 1E24;
					table["Z"] = 1E21;
					table["E"] = 1E18;
					table["P"] = 1E15;
					table["T"] = 1E12;
					table["G"] = 1E9;
					table["M"] = 1E6;
					table["k"] = 1E3;
					table["h"] = 1E2;
					// "da" and "e" both stand for ten. The "e" prefix is used only when a longer
					// name does not match as a whole, since "e" alone is an energy unit.
					table["da"] = 1E1;
					table["e"] = 1E1;
					table["d"] = 1E-1;
					table["c"] = 1E-2;
					// As a prefix "m" means milli; the whole name "m" is still found first as the
					// meter.
					table["m"] = 1E-3;
					table["u"] = 1E-6;
					table["n"] = 1E-9;
					table["p"] = 1E-12;
					table["f"] = 1E-15;
					table["a"] = 1E-18;
					table["z"] = 1E-21;
					table["y"] = 1E-24;
					metricPrefixes = table;
				}

				return metricPrefixes;
			}
		}

		private static Dictionary<string, double> BinaryPrefixes
		{
			get
			{
				if (binaryPrefixes == null)
				{
					Dictionary<string, double> table = new Dictionary<string, double>(StringComparer.Ordinal);
					// Binary prefix keys are two characters with a lowercase "ki"; TryGetUnit
					// reads them only in front of an information unit.
					table["ki"] = Math.Pow(2, 10);
					table["Mi"] = Math.Pow(2, 20);
					table["Gi"] = Math.Pow(2, 30);
					table["Ti"] = Math.Pow(2, 40);
					table["Pi"] = Math.Pow(2, 50);
					table["Ei"] = Math.Pow(2, 60);
					table["Zi"] = Math.Pow(2, 70);
					table["Yi"] = Math.Pow(2, 80);
					binaryPrefixes = table;
				}

				return binaryPrefixes;
			}
		}

		#endregion //Unit Tables

		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Arguments come off the stack in reverse order, so to_unit is on top.
			ExcelCalcValue toUnitArgument = numberStack.Pop();
			ExcelCalcValue fromUnitArgument = numberStack.Pop();
			ExcelCalcValue numberArgument = numberStack.Pop();

			if (numberArgument.IsError)
				return new ExcelCalcValue(numberArgument.ToErrorValue());

			if (fromUnitArgument.IsError)
				return new ExcelCalcValue(fromUnitArgument.ToErrorValue());

			if (toUnitArgument.IsError)
				return new ExcelCalcValue(toUnitArgument.ToErrorValue());

			double number;
			if (numberArgument.IsBoolean || numberArgument.ToDouble(out number) == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			double result;
			// A false from TryConvert, for an unknown name or a group mismatch, becomes #N/A.
			// #VALUE! comes only from the number check above.
			if (UltraCalcFunctionConvert.TryConvert(number, fromUnitArgument.ToString(), toUnitArgument.ToString(), out result) == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

			return new ExcelCalcValue(result);
		}

		#endregion //Evaluate

		#region TryConvert

		/// <summary>
		/// Converts the number between the units; false when a unit is unknown or the two are of different kinds.
		/// CONVERT(1, "lbm", "kg") gives 0.45359237, CONVERT(68, "F", "C") gives 20.
		/// </summary>
		internal static bool TryConvert(double number, string fromUnitName, string toUnitName, out double result)
		{
			// The out value is 0 whenever the method returns false.
			result = 0;

			string fromBaseName;
			string toBaseName;
			Unit fromUnit;
			Unit toUnit;
			double fromPrefix;
			double toPrefix;
			// Both names must resolve; the || skips the second lookup when the first fails.
			if (UltraCalcFunctionConvert.TryGetUnit(fromUnitName, out fromUnit, out fromPrefix, out fromBaseName) == false ||
				UltraCalcFunctionConvert.TryGetUnit(toUnitName, out toUnit, out toPrefix, out toBaseName) == false)
				return false;

			if (fromUnit.Group != toUnit.Group)
				return false;

			if (fromUnit.Group == UnitGroup.Temperature)
			{
				// Temperature scales have offsets, so a ratio of factors would be wrong. For
				// CONVERT(0, "C", "F"), 0 becomes 273.15 K and then (0) * 9 / 5 + 32 = 32.
				double kelvin = UltraCalcFunctionConvert.ToKelvin(number * fromPrefix, fromBaseName);
				result = UltraCalcFunctionConvert.FromKelvin(kelvin, toBaseName) / toPrefix;
				return true;
			}

			// Example: CONVERT(2, "km", "mi") is 2 * (1 * 1000) / (1609.344 * 1), about 1.2427.
			result = number * (fromUnit.Factor * fromPrefix) / (toUnit.Factor * toPrefix);
			return true;
		}

		// Finds the unit by its name, else by a prefix and the name of a unit that takes prefixes.
		private static bool TryGetUnit(string name, out Unit unit, out double prefix, out string baseName)
		{
			prefix = 1;
			// These defaults hold when the whole name matches a unit directly.
			baseName = name;

			if (string.IsNullOrEmpty(name))
			{
				unit = null;
				return false;
			}

			// The whole name is tried first, so "pc" is the parsec and "d" is the day, never pico
			// plus "c" or a lone deci prefix.
			if (UltraCalcFunctionConvert.Units.TryGetValue(name, out unit))
				return true;

			// Binary prefixes (two characters) go with the information units only.
			if (name.Length > 2)
			{
				double binaryPrefix;
				string rest = name.Substring(2);
				// The binary path does not check AllowsPrefix; "kibyte" gives 1024 and base name
				// "byte".
				if (UltraCalcFunctionConvert.BinaryPrefixes.TryGetValue(name.Substring(0, 2), out binaryPrefix) &&
					UltraCalcFunctionConvert.Units.TryGetValue(rest, out unit) && unit.Group == UnitGroup.Information)
				{
					prefix = binaryPrefix;
					baseName = rest;
					return true;
				}
			}

			// "da" is the one two-character decimal prefix; the others are one character.
			for (int prefixLength = 2; prefixLength >= 1; prefixLength--)
			{
				// The two-character length comes first so "dam" reads as "da" plus "m", ten
				// meters. A name no longer than the prefix is skipped, since the rest would be
				// empty.
				if (name.Length <= prefixLength)
					continue;

				double metricPrefix;
				string rest = name.Substring(prefixLength);
				// A unit without AllowsPrefix cannot be prefixed, so "kmi" fails and gives #N/A.
				if (UltraCalcFunctionConvert.MetricPrefixes.TryGetValue(name.Substring(0, prefixLength), out metricPrefix) &&
					UltraCalcFunctionConvert.Units.TryGetValue(rest, out unit) && unit.AllowsPrefix)
				{
					// For "km2" the rest "m2" has PrefixPower 2, giving 1E3 squared, 1E6; "mm"
					// gives a prefix of 1E-3 for the meter.
					prefix = Math.Pow(metricPrefix, unit.PrefixPower);
					// The base name without its prefix is what the temperature switches match on.
					baseName = rest;
					return true;
				}
			}

			unit = null;
			return false;
		}

		private static double ToKelvin(double value, string unitName)
		{
			// Only K and kel take prefixes, so every other temperature name arrives here exactly
			// as written.
			switch (unitName)
			{
				case "C":
				case "cel":
					return value + 273.15;

				case "F":
				case "fah":
					return (value - 32) * 5 / 9 + 273.15;

				case "Rank":
					// Rank has no offset: 491.67 Rank gives 273.15 K.
					return value * 5 / 9;

				case "Reau":
					// Example: 80 Reau gives 100 + 273.15 = 373.15 K.
					return value * 5 / 4 + 273.15;

				default:
					// K and kel land here, with any prefix already applied by TryConvert.
					return value;
			}
		}

		private static double FromKelvin(double kelvin, string unitName)
		{
			// Each case inverts the matching ToKelvin case, so a round trip returns the number
			// apart from floating-point rounding.
			switch (unitName)
			{
				case "C":
				case "cel":
					return kelvin - 273.15;

				case "F":
				case "fah":
					return (kelvin - 273.15) * 9 / 5 + 32;

				case "Rank":
					return kelvin * 9 / 5;

				case "Reau":
					return (kelvin - 273.15) * 4 / 5;

				default:
					return kelvin;
			}
		}

		#endregion //TryConvert

		#region Name

		public override string Name { get { return "convert"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 3; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 3; } }

		#endregion //MaxArgs
	}
}
