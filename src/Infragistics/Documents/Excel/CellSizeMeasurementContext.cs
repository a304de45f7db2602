using Infragistics.Documents.Excel;
using System.Collections.Generic; 
using System.Drawing;
using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// An instance of this class is passed in to the AutoFitSizeCalculator's Calculate
	/// method so that it can keep state between Calculate calls.
	/// </summary>
	internal class CellSizeMeasurementContext
	{
		#region Private Fields

		/// <summary>
		/// Caches the size of the single line "0" for each format, so line counts can be derived by
		/// dividing a text height by this line height.
		/// </summary>
		private Dictionary<WorksheetCellFormatData, Size> _singleLineSizesByFont;
		private Dictionary<WorksheetCellFormatData, double> _defaultRowHeightsForFont;
		private TextMetricsProviderBase _metricsProvider;
		private Workbook _workbook;
		private LfuCache<WorksheetCellFormatData, LfuCache<string, double>> _wrappedTexts;

		#endregion Private Fields

		#region Constructor

		// Called from Autofit and other places during measurement
		public CellSizeMeasurementContext(Workbook workbook, TextMetricsProviderBase metricsProvider)
		{
			_defaultRowHeightsForFont = new Dictionary<WorksheetCellFormatData, double>();
			_singleLineSizesByFont = new Dictionary<WorksheetCellFormatData, System.Drawing.Size>();
			// The outer cache holds up to 20 formats, and each format gets its own inner cache of
			// up to 500 texts that maps each text to its measured unwrapped width.
			_wrappedTexts = new LfuCache<WorksheetCellFormatData, LfuCache<string, double>>(20, null);
			_workbook = workbook;
			_metricsProvider = metricsProvider;
		}

		#endregion Constructor

		#region Peformance

		// Compute the width required to display the specified text.
		// Wrapped cells are measured against the row height; unwrapped widths are
		// cached per format in an LFU cache.
		public double GetAutoFitWidth(
			WorksheetCellFormatData format,
			string cellText,
			int rowHeightInTwips,
			int columnWidthInPixels)
		{


			bool wrapText = format.WrapTextResolved == ExcelDefaultableBoolean.True;

			// Count the CRLFs in the string so we can compensate for them in later size calculations.
			int crlfCount = GetCrlfCount(cellText);

			if (wrapText)
			{
				// #420324
				// Even with wrapping on, the text can overflow onto adjacent cell(s) horizontally. When MeasureText hits CRLF, it returns a narrower width than the 
				// true overflow width. Hence send this as a WRAP calculation (rather than NO WRAP), so the associated CRLF adjustment calcs happen.
				// #385407
				// Always have at least 1 pixel to work with, because 0 can get us into an infinite loop in NativeText
				return MeasureWrappedText(format, cellText, rowHeightInTwips, Math.Max(columnWidthInPixels, 1), crlfCount);
			}

			LfuCache<string, double> wrappedTextsForFormat = _wrappedTexts[format];
			// A cached width of 0 counts as a miss, so text that measures 0 wide is measured again
			// on every call.
			double width = wrappedTextsForFormat == null ? 0 : wrappedTextsForFormat[cellText];

			if (width == 0)
			{
				// The CRLF flag is passed so that the measurement accounts for the line breaks in
				// the text.
				width = _metricsProvider.MeasureText(format, cellText, null, true, crlfCount > 0).Width;

				if (wrappedTextsForFormat == null)
				{
					wrappedTextsForFormat = new LfuCache<string, double>(500, null);
					_wrappedTexts.Add(format, wrappedTextsForFormat);
				}

				wrappedTextsForFormat.Add(cellText, width);
			}

			// We need to add 8 pixels for each CRLF we're wrapping on.
			if (crlfCount != 0)
				width += 8 * crlfCount;

			return width;
		}

		/// <summary>
		/// The pixel height is cached per format, and only the twips conversion runs on each call.
		/// </summary>
		public int GetDefaultRowHeightInTwips(WorksheetCellFormatData format)
		{
			double heightInPixels;
			if (!_defaultRowHeightsForFont.TryGetValue(format, out heightInPixels))
			{
				heightInPixels = _metricsProvider.GetDefaultRowHeight(format);
				_defaultRowHeightsForFont.Add(format, heightInPixels);
			}

			// The twips value is truncated here, while GetHeightInTwips rounds it up.
			return (int)Workbook.ConvertPixelsToTwips(_workbook, heightInPixels, true);
		}

		public int GetHeightInTwips(WorksheetCellFormatData format, string cellText, int columnWidth)
		{
			double heightInPixels = this.GetHeightInPixels(format, cellText, columnWidth);
			// The height is rounded up so the row is never shorter than the measured text.
			return (int)Math.Ceiling(Workbook.ConvertPixelsToTwips(_workbook, heightInPixels, true));
		}
		#endregion Performance

		#region Private Methods

		/// <summary>
		/// A "\r\n" pair counts as one break, and a lone '\r' or '\n' counts as one each, so
		/// "a\r\nb\nc" gives 2.
		/// </summary>
		private static int GetCrlfCount(string text)
		{
			int result = 0;
			int indexOf_R = -1;
			while ((indexOf_R = text.IndexOf('\r', indexOf_R + 1)) >= 0)
				result++;
			indexOf_R = -1;
			while ((indexOf_R = text.IndexOf('\n', indexOf_R + 1)) >= 0)
			{
				// Count a \n only if it is not part of a \r\n pair (to avoid double-counting \r\n)
				if (indexOf_R == 0 || text[indexOf_R - 1] != '\r')
					result++;
			}
			return result;
		}

		// Computes the height in pixels of a cell's text at the given column width,
		// falling back to the default row height if the measurement fails.
		private double GetHeightInPixels(WorksheetCellFormatData format, string cellText, int columnWidth)
		{
			double heightInPixels;
			try
			{
				// Any exception from the measurement falls back to 20 pixels instead of failing
				// the autofit.
				heightInPixels = this.MeasureRowHeight(format, cellText, columnWidth);
			}
			catch (Exception)
			{
				heightInPixels = 20; // Excel's default row height
			}

			return heightInPixels;
		}

		// Measure a single line of text at the given font.
		// Avoid cache thrashing - cache the result for each format.
		private Size GetSingleLineSize(WorksheetCellFormatData format)
		{
			Size result;
			if (!_singleLineSizesByFont.TryGetValue(format, out result))
			{
				// "0" serves as the reference glyph for the height of one line.
				result = _metricsProvider.MeasureText(format, "0", null, true, false);
				_singleLineSizesByFont.Add(format, result);
			}

			return result;
		}

		// Computes the natural row height for the given text at the given font when limited to the given
		// column width.
		private double MeasureRowHeight(WorksheetCellFormatData format, string text, int width)
		{
			double defaultRowHeight;
			if (!_defaultRowHeightsForFont.TryGetValue(format, out defaultRowHeight))
			{
				defaultRowHeight = _metricsProvider.GetDefaultRowHeight(format);
				_defaultRowHeightsForFont.Add(format, defaultRowHeight);
			}

			Size singleLineSize = this.GetSingleLineSize(format);
			// The height is left unbounded so the wrapped text takes as many lines as it needs at
			// the given width.
			Size rowHeight = _metricsProvider.MeasureText(format, text, new Size(width, int.MaxValue), true, false);
			// The measured height is turned into a whole number of lines, each given the default
			// row height. For example, 46/15 rounds to 3 lines, and at a 20 pixel row height that
			// gives 60.
			double result = RoundToIntegralLineRowHeight(rowHeight.Height, singleLineSize.Height, defaultRowHeight);

			return result;
		}

		// returns the width that the text needs to be displayed at the specified font and row height.
		// crlfCount is used to decide how the width is searched for when the text overflows the row.
		private double MeasureWrappedText(
			WorksheetCellFormatData format,
			string text,
			Int32 rowHeightInTwips,
			Int32 columnWidthInPixels,
			int crlfCount)
		{
			double rowHeightInPixels = Workbook.ConvertTwipsToPixels(_workbook, rowHeightInTwips, true, false);

			Int32 width = columnWidthInPixels;
			var proposedSize = new Size(width, (int)MathUtilities.MidpointRoundingAwayFromZero(rowHeightInPixels));
			Size singleLineSize = this.GetSingleLineSize(format);

			int lineHeight = singleLineSize.Height;
			// This can be fractional: a 45 pixel row with 15 pixel lines gives 3.0.
			double lines = rowHeightInPixels / lineHeight;

			var textSize = _metricsProvider.MeasureText(format, text, proposedSize, true, false);
			int height = textSize.Height / lineHeight;

			// If the text overflows the row height:
			if (textSize.Height > rowHeightInPixels)
			{
				if (crlfCount == 0)
				// No CRLF -> start from the unwrapped width
				{
					// When no line breaks are present, the text is first measured on one unbounded
					// line.
					proposedSize.Width = int.MaxValue;
					textSize = _metricsProvider.MeasureText(format, text, proposedSize, true, false);

					// With room for one line or less, the unwrapped single-line width is returned.
					if (lines > 1.0)
					{
						// Start with the unwrapped width spread over the available lines and
						// widen until the wrapped text fits in the row height.
						width = (int)Math.Ceiling(textSize.Width / (float)lines);
						do
						{
							proposedSize.Width = width;
							textSize = _metricsProvider.MeasureText(format, text, proposedSize, true, false);
							// After the loop ends, width has gone one step past the fitting width,
							// but the returned value comes from textSize.
							width += 2;
						}
						while (textSize.Height > rowHeightInPixels);
					}
				}
				else
				// CR LF - figure out the correct width.
				{
					int actualLines = crlfCount + 1;
					// only search when the lines from the CRLFs fit in the row height
					if (!(actualLines > lines))
					{
						// First use unconstrained parameters to get a base size
						proposedSize.Width = int.MaxValue;
						textSize = _metricsProvider.MeasureText(format, text, proposedSize, true, false);

						// When the explicit lines exactly fill the row, the unbounded width is
						// already the answer.
						if (actualLines != lines)
						{
							int maxWidth = (int)MathUtilities.MidpointRoundingAwayFromZero(textSize.Width);

							// Perform a binary search for the width at which the text fills the available lines
							int min = width;
							int max = maxWidth;
							while (min <= max)
							{
								// This searches between the column width and the unbounded width
								// for a width whose whole-line count equals lines. When lines is
								// fractional, that can never match, and the search ends when min
								// passes max.
								width = min + (max - min) / 2;
								proposedSize.Width = width;
								textSize = _metricsProvider.MeasureText(format, text, proposedSize, true, false);
								height = textSize.Height / lineHeight;

								if (height < lines)
									max = width - 1;
								else if (height > lines)
									min = width + 1;
								// end search
								else
									break;
							}

							// This narrows in steps of 2 from just below the found width, keeping
							// each width that still gives the same line count.
							maxWidth = (int)MathUtilities.MidpointRoundingAwayFromZero(textSize.Width) - 1;
							for (; maxWidth > min; maxWidth -= 2)
							{
								proposedSize.Width = maxWidth;
								Size testSize = _metricsProvider.MeasureText(format, text, proposedSize, true, false);
								height = testSize.Height / lineHeight;
								if (height == lines)
									textSize = testSize;
								else
									break;
							}
						}
					}
				}
			}

			return textSize.Width;
		}

		private static double RoundToIntegralLineRowHeight(double textHeight, double singleLineHeight, double singleLineRowHeight)
		{
			// A division, not a multiplication, of line heights gives the line count, which is
			// then scaled by the row height of one line.
			return Math.Round(textHeight / singleLineHeight) * singleLineRowHeight;
		}
		#endregion Private Methods
	}
}
