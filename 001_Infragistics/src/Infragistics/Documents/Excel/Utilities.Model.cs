namespace Infragistics.Documents.Excel
{
	// Written from its callers (the sheet views of the .xlsx worksheet part and the .xls WINDOW2/SCL records): the
	// zoom of a sheet view as the display options take it.
	internal static partial class Utilities
	{
		/// <summary>
		/// A zoom percentage brought into the range the display options take (10 to 400); 0, which a file writes for
		/// a zoom it does not set, is 100.
		/// </summary>
		internal static void EnsureMagnificationIsValid( ref int magnification )
		{
			if ( magnification == 0 )
				magnification = 100;
			else if ( magnification < 10 )
				magnification = 10;
			else if ( magnification > 400 )
				magnification = 400;
		}
	}
}
