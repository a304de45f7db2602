/*
 * Converts fills between the file form and the object model's CellFill. On load, ToCellFill builds
 * a CellFill from the gradient or pattern part, and ApplyTo sets it on a format only when one
 * results. On save, CreateFillInfo builds the file form from the format's resolved fill and never
 * returns null. Equals and GetHashCode compare both parts, so equal fills can be matched.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// A fill of the styles part (CT_Fill, ECMA-376 Part 1, 18.8.20): a pattern fill or a gradient fill. Equal fills
	/// share one index in the fills element; the first two fills of the element are always none and gray125.
	/// </summary>
	internal class FillInfo
	{
		#region Member Variables

		private PatternFillInfo patternFill;
		private GradientFillInfo gradientFill;

		#endregion // Member Variables

		#region Properties

		public GradientFillInfo GradientFill
		{
			get { return this.gradientFill; }
			set { this.gradientFill = value; }
		}

		public PatternFillInfo PatternFill
		{
			get { return this.patternFill; }
			set { this.patternFill = value; }
		}

		#endregion // Properties

		#region Object Overrides

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;

			FillInfo other = obj as FillInfo;
			if (other == null)
				return false;

			// Object.Equals treats two null parts as equal, so two fills with neither part set are
			// equal.
			return
				Object.Equals(this.patternFill, other.patternFill) &&
				Object.Equals(this.gradientFill, other.gradientFill);
		}

		public override int GetHashCode()
		{
			int hash = 0;

			// A null part adds nothing, so a fill with neither part set hashes to 0.
			if (this.patternFill != null)
				hash ^= this.patternFill.GetHashCode();

			// Without the shift, a pattern and a gradient whose hashes were equal would cancel
			// each other to 0 under XOR.
			if (this.gradientFill != null)
				hash ^= this.gradientFill.GetHashCode() << 1;

			return hash;
		}

		#endregion // Object Overrides

		#region Methods

		#region ApplyTo

		/// <summary>
		/// Sets the fill on the format: a pattern with its file-format foreground and background colours, a linear
		/// gradient at its angle or a rectangular (path) gradient, with their stops.
		/// </summary>
		internal void ApplyTo(WorkbookLoadManager loadManager, WorksheetCellFormatData formatData)
		{
			CellFill fill = this.ToCellFill(loadManager, formatData);
			// When neither part is set, ToCellFill gives null and the format's fill is left as it
			// was.
			if (fill != null)
				formatData.Fill = fill;
		}

		internal CellFill ToCellFill(WorkbookLoadManager loadManager, WorksheetCellFormatData formatData)
		{
			// The gradient part is checked first, so a fill that has both parts becomes a gradient
			// and its pattern part is ignored.
			if (this.gradientFill != null)
			{
				List<CellFillGradientStop> stops = new List<CellFillGradientStop>();
				// Stops are resolved in their stored order, and that order is kept in the array.
				foreach (StopInfo stop in this.gradientFill.Stops)
					stops.Add(stop.ToCellFillGradientStop(loadManager));

				// A path gradient uses the four edges; any other gradient type is taken as linear
				// and uses only the degree.
				if (this.gradientFill.FillType == ST_GradientType.path)
				{
					return new CellFillRectangularGradient(
						this.gradientFill.Left,
						this.gradientFill.Top,
						this.gradientFill.Right,
						this.gradientFill.Bottom,
						stops.ToArray());
				}

				return new CellFillLinearGradient(this.gradientFill.Degree, stops.ToArray());
			}

			if (this.patternFill != null)
			{
				WorkbookColorInfo backgroundColorInfo = this.patternFill.BackgroundColor != null
					? this.patternFill.BackgroundColor.ResolveColorInfo(loadManager)
					: null;

				WorkbookColorInfo foregroundColorInfo = this.patternFill.ForegroundColor != null
					? this.patternFill.ForegroundColor.ResolveColorInfo(loadManager)
					: null;

				// With no pattern style read, the pattern is None. A colour element that is
				// missing is passed on as null.
				return new CellFillPattern(backgroundColorInfo, foregroundColorInfo, this.patternFill.PatternStyle ?? FillPatternStyle.None, formatData, true);
			}

			return null;
		}

		#endregion // ApplyTo

		#region CreateFillInfo

		/// <summary>
		/// The fill of the format's resolved fill.
		/// </summary>
		public static FillInfo CreateFillInfo(WorkbookSaveManager saveManager, WorksheetCellFormatData formatData)
		{
			FillInfo fillInfo = new FillInfo();
			CellFill fill = formatData.FillResolved;

			CellFillPattern pattern = fill as CellFillPattern;
			if (pattern != null)
			{
				PatternFillInfo patternFillInfo = new PatternFillInfo();
				patternFillInfo.PatternStyle = pattern.PatternStyle;

				// A None pattern gets no colour elements, so an empty fill is written as the style
				// alone.
				if (pattern.PatternStyle != FillPatternStyle.None)
				{
					patternFillInfo.ForegroundColor = ColorInfo.CreateColorInfo(saveManager, pattern.GetFileFormatForegroundColorInfo(formatData), ColorableItem.CellFill);
					patternFillInfo.BackgroundColor = ColorInfo.CreateColorInfo(saveManager, pattern.GetFileFormatBackgroundColorInfo(formatData), ColorableItem.CellFill);
				}

				fillInfo.PatternFill = patternFillInfo;
				return fillInfo;
			}

			CellFillGradient gradient = fill as CellFillGradient;
			if (gradient != null)
			{
				GradientFillInfo gradientFillInfo = new GradientFillInfo();

				// A rectangular gradient is tested first; any other gradient is treated as linear
				// and keeps its angle as the degree.
				CellFillRectangularGradient rectangular = gradient as CellFillRectangularGradient;
				if (rectangular != null)
				{
					gradientFillInfo.FillType = ST_GradientType.path;
					gradientFillInfo.Left = rectangular.Left;
					gradientFillInfo.Top = rectangular.Top;
					gradientFillInfo.Right = rectangular.Right;
					gradientFillInfo.Bottom = rectangular.Bottom;
				}
				else
				{
					gradientFillInfo.FillType = ST_GradientType.linear;
					gradientFillInfo.Degree = ((CellFillLinearGradient)gradient).Angle;
				}

				// Stops are converted in the order of the gradient's Stops.
				foreach (CellFillGradientStop stop in gradient.Stops)
					gradientFillInfo.Stops.Add(StopInfo.CreateStopInfo(saveManager, stop));

				fillInfo.GradientFill = gradientFillInfo;
				return fillInfo;
			}

			// No fill: the pattern none.
			fillInfo.PatternFill = new PatternFillInfo() { PatternStyle = FillPatternStyle.None };
			// A resolved fill that is neither a pattern nor a gradient, null included, ends up
			// here. The method therefore returns a fill in every case.
			return fillInfo;
		}

		#endregion // CreateFillInfo

		#endregion // Methods
	}
}
