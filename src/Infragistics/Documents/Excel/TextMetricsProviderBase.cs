#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion // Using directives

namespace Infragistics.Documents.Excel
{
	#region TextMetricsProviderBase Class

	internal abstract class TextMetricsProviderBase : IDisposable
	{
		#region Member Variables

#pragma warning disable 414
        protected readonly Workbook _workbook;
#pragma warning restore 414
		#endregion //Member variables

		#region Constructor

		protected TextMetricsProviderBase( Workbook workbook )
		{
			_workbook = workbook;
		}

		#endregion //Constructor

		#region Methods

		#region Abstract

		/// <summary>
		/// Returns the default height of a row.
		/// </summary>
		/// <param name="format">Cell format</param>
		/// <returns>The default height of a row.</returns>
		public abstract double GetDefaultRowHeight( WorksheetCellFormatData format );

		/// <summary>
		/// Measures text.
		/// </summary>
		/// <param name="format">Cell format</param>
		/// <param name="text">The text</param>
        /// <param name="proposedSize">Proposed text area dimensions. If not specified, text is measured on a single line</param>
		/// <param name="scaleForDpi">Indicates whether the size will be scaled to the screen</param>
		/// <returns>The calculated size.</returns>
        public abstract Size MeasureText(WorksheetCellFormatData format, string text, Size? proposedSize = null, bool scaleForDpi = true, bool forceSingleLine = false);

		#endregion //Abstract

		#region Virtual

		/// <summary>
		/// Disposes of internal resources.
		/// </summary>
		public virtual void Dispose()
		{
		}

		/// <summary>
		/// Indicates whether this instance is the display reference provider for the workbook.
		/// </summary>
		public virtual bool IsDisplayProvider
		{
			// A provider is not the display provider unless it overrides this.
			get { return false; }
		}

		public virtual double GetUnderlineHeight(WorksheetCellFormatData format)
		{
			// A provider that does not override this adds no underline height.
			return 0;
		}
		#endregion //Virtual

		#region Public 
		public static bool ShouldAddUnderlineHeight(FontUnderlineStyle underlineStyle)
		{
			// Only the accounting styles add height; plain single and double underlines return
			// false.
			return underlineStyle == FontUnderlineStyle.SingleAccounting ||
				underlineStyle == FontUnderlineStyle.DoubleAccounting;
		}
		#endregion //Public

		#region Scaling

		/// <summary>
		/// Scales the size for the screen resolution.
		/// </summary>
		/// <param name="size">Size to scale</param>
		public void ScaleForDpi(ref Size size)
		{
			double screenDpiX = Workbook.GetScreenDpi( this._workbook, false );

            // Scale only when the screen and process DPI differ, so an axis that matches keeps its
            // exact value without a rounding pass.
            if( screenDpiX != Workbook.ProcessDpi.Width )
			{
				double currentX = screenDpiX / Workbook.ProcessDpi.Width;
				// Each axis uses its own ratio. For example, screen 144 over process 96 gives 1.5,
				// so width 101 becomes 151.5 and rounds away from zero to 152.
				size.Width = (int)MathUtilities.MidpointRoundingAwayFromZero( (size.Width * currentX) );
			}

			double screenDpiY = Workbook.GetScreenDpi( this._workbook, true );

			if ( screenDpiY != Workbook.ProcessDpi.Height )
			{
				double currentY = screenDpiY / Workbook.ProcessDpi.Height;
				size.Height = (int)MathUtilities.MidpointRoundingAwayFromZero( (size.Height * currentY) );
			}
		}
		#endregion //Scaling

		#endregion //Methods
	}

	#endregion //TextMetricsProviderBase Class
}
