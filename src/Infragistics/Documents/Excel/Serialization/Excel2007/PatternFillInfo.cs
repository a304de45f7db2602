using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// A pattern fill of the styles part (CT_PatternFill, ECMA-376 Part 1, 18.8.32): the pattern, the colour of its
	/// foreground (the cell colour of a solid fill) and of its background.
	/// </summary>
	internal class PatternFillInfo
	{
		#region Member Variables

		private FillPatternStyle? patternStyle;
		private ColorInfo foregroundColor;
		private ColorInfo backgroundColor;

		#endregion // Member Variables

		#region Properties

		public ColorInfo BackgroundColor
		{
			get { return this.backgroundColor; }
			set { this.backgroundColor = value; }
		}

		public ColorInfo ForegroundColor
		{
			get { return this.foregroundColor; }
			set { this.foregroundColor = value; }
		}

		/// <summary>
		/// The pattern, or null when the patternFill element has no patternType.
		/// </summary>
		public FillPatternStyle? PatternStyle
		{
			get { return this.patternStyle; }
			set { this.patternStyle = value; }
		}

		#endregion // Properties

		#region Object Overrides

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;

			PatternFillInfo other = obj as PatternFillInfo;
			if (other == null)
				return false;

			return
				this.patternStyle == other.patternStyle &&
				Object.Equals(this.foregroundColor, other.foregroundColor) &&
				Object.Equals(this.backgroundColor, other.backgroundColor);
		}

		public override int GetHashCode()
		{
			int hash = this.patternStyle.GetHashCode();

			if (this.foregroundColor != null)
				hash ^= this.foregroundColor.GetHashCode() << 1;

			if (this.backgroundColor != null)
				hash ^= this.backgroundColor.GetHashCode() << 2;

			return hash;
		}

		#endregion // Object Overrides
	}
}
