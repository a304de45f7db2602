namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// The day count basis of the financial and date functions (their basis argument): how the days between
	/// two dates and the days of a year are counted.
	/// </summary>
	internal enum DayCountBasis
	{
		/// <summary>0: US (NASD) 30/360.</summary>
		US_NASD_30_360 = 0,

		/// <summary>1: actual days / actual days of the year.</summary>
		Actual = 1,

		/// <summary>2: actual days / 360.</summary>
		Actual360 = 2,

		/// <summary>3: actual days / 365.</summary>
		Actual365 = 3,

		/// <summary>4: European 30/360.</summary>
		European360 = 4,

		NASD360 = US_NASD_30_360,
		US = US_NASD_30_360,
	}
}
