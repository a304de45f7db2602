namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	// The zoom of a custom view's sheet view in an .xlsx file (customSheetView@scale).
	internal static class ZoomValueUtils
	{
		/// <summary>
		/// The zoom percentage a file takes for the magnification of a view: 10 to 400 (ECMA-376 Part 1, 18.3.1.25
		/// scale); a magnification never set (0) is 100.
		/// </summary>
		internal static int GetZoomPercent( int magnification )
		{
			Utilities.EnsureMagnificationIsValid( ref magnification );
			return magnification;
		}
	}
}
