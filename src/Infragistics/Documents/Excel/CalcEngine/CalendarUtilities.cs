using System.Globalization;

namespace Infragistics.Documents.Excel.CalcEngine
{
	#region CalendarUtilities Class

	internal static class CalendarUtilities
	{




		#region Methods

		#region Public Methods

		// gets the number of eras in a calendar
		//
		public static int GetNumberOfEras(this Calendar calendar)
		{
            // Era count comes directly from Calendar.Eras.
            return calendar.Eras.Length;
		} // GetNumberOfEras()

		// returns the locale id from a culture, or 0
		//
		public static int GetLocaleId(CultureInfo culture)
		{
			// A null culture gives 0 instead of throwing.
			if (culture == null)
				return 0;

			return culture.LCID;
		} // GetLocaleId()

		#endregion // Public Methods

		#endregion // Methods

	} // CalendarUtilities

	#endregion // CalendarUtilities Class
}
