using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Utilities class for the App Styling runtime.
	/// </summary>
	internal class Utilities
	{
		#region PositionForm methods

		/// <summary>
		/// Position the specified Form at the right edge of the monitor (working area).
		/// </summary>
		/// <param name="form"></param>
		internal static void PositionFormAtRightScreenEdge( Form form )
		{
			form.Left = GetFormLeftWhenAlignedRight( form );
		}

		/// <summary>
		/// Position the specified Form at the bottom edge of the monitor (working area).
		/// </summary>
		/// <param name="form"></param>
		internal static void PositionFormAtBottomScreenEdge( Form form )
		{
			form.Top = GetFormTopWhenAlignedBottom( form );
		}

		/// <summary>
		/// Position the specified Form at the top edge of the monitor (working area).
		/// </summary>
		/// <param name="form"></param>
		internal static void PositionFormAtTopScreenEdge( Form form )
		{
			form.Top = 0;
		}

		/// <summary>
		/// Position the specified Form at the left edge of the monitor (working area).
		/// </summary>
		/// <param name="form"></param>
		internal static void PositionFormAtLeftScreenEdge( Form form )
		{
			form.Left = 0;
		}

		/// <summary>
		/// Position the specified Form at the bottom right edge of the monitor (working area).
		/// </summary>
		/// <param name="form"></param>
		internal static void PositionFormAtBottomRightScreenEdge( Form form )
		{
			form.Location = new Point( GetFormLeftWhenAlignedRight( form ), GetFormTopWhenAlignedBottom( form ) );
		}

		/// <summary>
		/// Position the specified Form at the bottom left edge of the monitor (working area).
		/// </summary>
		/// <param name="form"></param>
		internal static void PositionFormAtBottomLeftScreenEdge( Form form )
		{
			form.Location = new Point( 0, GetFormTopWhenAlignedBottom( form ) );
		}

		/// <summary>
		/// Position the specified Form at the top right edge of the monitor (working area).
		/// </summary>
		/// <param name="form"></param>
		internal static void PositionFormAtTopRightScreenEdge( Form form )
		{
			form.Location = new Point( GetFormLeftWhenAlignedRight( form ), 0 );
		}

		/// <summary>
		/// Position the specified Form at the top left edge of the monitor (working area).
		/// </summary>
		/// <param name="form"></param>
		internal static void PositionFormAtTopLeftScreenEdge( Form form )
		{
			form.Location = new Point( 0, 0 );
		}


		/// <summary>
		/// Used by other PosiionForm methods to calculate the left value when a form is aligned to the right of the left most edge of the working area.
		/// </summary>
		/// <param name="form"></param>
		/// <returns></returns>
		internal static int GetFormLeftWhenAlignedRight( Form form )
		{
			// This always uses the primary screen's working area, whichever monitor the form is
			// on.
			Rectangle rWorkArea = Infragistics.Win.Utilities.GetPrimaryScreen().WorkingArea;
			// Rectangle.Right is one past the last pixel, so the form's right edge lands flush.
			// With a right of 1920 and a width of 416, Left is 1504. The width is read now, so a
			// later resize loses the alignment.
			return rWorkArea.Right - form.Width;
		}


		/// <summary>
		/// Used by other PosiionForm methods to calculate the top value when a form is aligned to the bottom of the working area.
		/// </summary>
		/// <param name="form"></param>
		/// <returns></returns>
		internal static int GetFormTopWhenAlignedBottom( Form form )
		{
			Rectangle rWorkArea = Infragistics.Win.Utilities.GetPrimaryScreen().WorkingArea;
			// With a working area bottom of 1040 and a height of 339, Top is 701. A height greater
			// than the bottom value gives a negative Top.
			return rWorkArea.Bottom - form.Height;
		}

		#endregion // PositionForm methods

		#region FileNameFromFullPath

		/// <summary>
		///  Returns the filename from the full path
		/// </summary>
		/// <param name="fullPath">Full Path of the file (eg. "c:\test\test.txt").</param>
		/// <returns>Returns the file name without the path information (eg. "test.txt").</returns>
		internal static string FileNameFromFullPath(string fullPath)
		{
			// Validate the fullPath
			if (fullPath == null || fullPath.Length < 0)
				return "";

			// Get the last index of backslash
			int curIndex = fullPath.LastIndexOf ("\\");
			
			// Only backslash is a separator, and a path without one comes back unchanged.
			if(curIndex < 0)
				return fullPath;

			// curIndex + 1 never exceeds the length, so a trailing backslash yields an empty
			// string. For "c:\test\test.txt" the index is 7, giving "test.txt".
			return fullPath.Substring (curIndex + 1);
		}
		#endregion // FileNameFromFullPath

		#region GetXLParam / GetYLParam

		/// <summary>
		/// The x coordinate of a mouse message's lParam: its low word, signed, so a point left of
		/// the screen's origin stays negative.
		/// </summary>
		internal static int GetXLParam( IntPtr lParam )
		{
			return (short)( unchecked( (int)lParam.ToInt64() ) & 0xFFFF );
		}

		/// <summary>
		/// The y coordinate of a mouse message's lParam: its high word, signed.
		/// </summary>
		internal static int GetYLParam( IntPtr lParam )
		{
			return (short)( ( unchecked( (int)lParam.ToInt64() ) >> 16 ) & 0xFFFF );
		}

		#endregion // GetXLParam / GetYLParam
	}
}
