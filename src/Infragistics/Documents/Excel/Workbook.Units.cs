using System;
using System.Drawing;
using System.Globalization;

namespace Infragistics.Documents.Excel
{
	// The units of the sheets - twips (1/1440 inch, 20 to a point) and screen pixels at the screen's resolution -,
	// the column count of the format as a column index type, and the culture files are read and written in.
	public partial class Workbook
	{
		#region Constants

		private const double TwipsPerInch = 1440;
		private const double TwipsPerPoint = 20;
		private const float DefaultDpi = 96;

		#endregion // Constants

		#region Static Variables

		private static SizeF processDpi = SizeF.Empty;

		#endregion // Static Variables

		#region Properties

		/// <summary>
		/// The culture names and numbers are read and written in files with.
		/// </summary>
		internal static CultureInfo InvariantCultureForSerialization
		{
			get { return CultureInfo.InvariantCulture; }
		}

		/// <summary>
		/// The number of columns a worksheet of the workbook's format has.
		/// </summary>
		internal short MaxColumnCountInternal
		{
			get { return (short)Workbook.GetMaxColumnCount( this.CurrentFormat ); }
		}

		/// <summary>
		/// The resolution of the screen the process draws on (96 dots per inch when it cannot be read).
		/// </summary>
		internal static SizeF ProcessDpi
		{
			get
			{
				if ( processDpi.IsEmpty )
					processDpi = ReadProcessDpi();

				return processDpi;
			}
		}

		#endregion // Properties

		#region Methods

		internal static double ConvertPixelsToTwips( Workbook workbook, double pixels, bool isVertical )
		{
			return pixels * TwipsPerInch / Workbook.GetScreenDpi( workbook, isVertical );
		}

		internal static double ConvertPointsToTwips( double points )
		{
			return points * TwipsPerPoint;
		}

		/// <summary>
		/// Twips as screen pixels; with snapToPixels the result is a whole number of pixels.
		/// </summary>
		internal static double ConvertTwipsToPixels( Workbook workbook, double twips, bool isVertical, bool snapToPixels )
		{
			double pixels = twips * Workbook.GetScreenDpi( workbook, isVertical ) / TwipsPerInch;
			return snapToPixels ? Math.Round( pixels, MidpointRounding.AwayFromZero ) : pixels;
		}

		internal static double ConvertTwipsToPoints( double twips )
		{
			return twips / TwipsPerPoint;
		}

		/// <summary>
		/// The screen resolution the workbook's pixels are measured in, across (false) or down (true).
		/// </summary>
		internal static double GetScreenDpi( Workbook workbook, bool isVertical )
		{
			SizeF dpi = Workbook.ProcessDpi;
			return isVertical ? dpi.Height : dpi.Width;
		}

		private static SizeF ReadProcessDpi()
		{
			try
			{
				using ( Bitmap bitmap = new Bitmap( 1, 1 ) )
				using ( Graphics graphics = Graphics.FromImage( bitmap ) )
				{
					if ( graphics.DpiX > 0 && graphics.DpiY > 0 )
						return new SizeF( graphics.DpiX, graphics.DpiY );
				}
			}
			catch ( Exception )
			{
				// No graphics system (a service without a display): the usual screen resolution.
			}

			return new SizeF( DefaultDpi, DefaultDpi );
		}

		#endregion // Methods
	}
}
