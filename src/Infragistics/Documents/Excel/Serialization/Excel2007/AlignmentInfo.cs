using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// The alignment element of a cell format or differential format (CT_CellAlignment, ECMA-376 Part 1, 18.8.1).
	/// Without the element a format is aligned General horizontally and Bottom vertically, without rotation, wrap,
	/// indent or shrink.
	/// </summary>
	internal class AlignmentInfo
	{
		#region Member Variables

		private HorizontalCellAlignment horizontal = HorizontalCellAlignment.General;
		private VerticalCellAlignment vertical = VerticalCellAlignment.Bottom;
		private uint? textRotation;
		private bool wrapText;
		private uint? indent;
		private int? relativeIndent;
		private bool justifyLastLine;
		private bool shrinkToFit;
		private uint? readingOrder;

		#endregion // Member Variables

		#region Properties

		public HorizontalCellAlignment Horizontal
		{
			get { return this.horizontal; }
			set { this.horizontal = value; }
		}

		public uint? Indent
		{
			get { return this.indent; }
			set { this.indent = value; }
		}

		/// <summary>
		/// Whether the element holds nothing but the defaults, so that it is not written.
		/// </summary>
		public bool IsDefault
		{
			get
			{
				return
					this.horizontal == HorizontalCellAlignment.General &&
					this.vertical == VerticalCellAlignment.Bottom &&
					this.textRotation.GetValueOrDefault() == 0 &&
					this.wrapText == false &&
					this.indent.GetValueOrDefault() == 0 &&
					this.relativeIndent.GetValueOrDefault() == 0 &&
					this.justifyLastLine == false &&
					this.shrinkToFit == false &&
					this.readingOrder.GetValueOrDefault() == 0;
			}
		}

		public bool JustifyLastLine
		{
			get { return this.justifyLastLine; }
			set { this.justifyLastLine = value; }
		}

		/// <summary>
		/// 0 is the context of the text, 1 left to right, 2 right to left.
		/// </summary>
		public uint? ReadingOrder
		{
			get { return this.readingOrder; }
			set { this.readingOrder = value; }
		}

		/// <summary>
		/// The indent relative to the style's (differential formats only).
		/// </summary>
		public int? RelativeIndent
		{
			get { return this.relativeIndent; }
			set { this.relativeIndent = value; }
		}

		public bool ShrinkToFit
		{
			get { return this.shrinkToFit; }
			set { this.shrinkToFit = value; }
		}

		/// <summary>
		/// 0 to 90 are degrees upwards, 91 to 180 are 1 to 90 degrees downwards, 255 is stacked text.
		/// </summary>
		public uint? TextRotation
		{
			get { return this.textRotation; }
			set { this.textRotation = value; }
		}

		public VerticalCellAlignment Vertical
		{
			get { return this.vertical; }
			set { this.vertical = value; }
		}

		public bool WrapText
		{
			get { return this.wrapText; }
			set { this.wrapText = value; }
		}

		#endregion // Properties

		#region Object Overrides

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;

			AlignmentInfo other = obj as AlignmentInfo;
			if (other == null)
				return false;

			return
				this.horizontal == other.horizontal &&
				this.vertical == other.vertical &&
				this.textRotation == other.textRotation &&
				this.wrapText == other.wrapText &&
				this.indent == other.indent &&
				this.relativeIndent == other.relativeIndent &&
				this.justifyLastLine == other.justifyLastLine &&
				this.shrinkToFit == other.shrinkToFit &&
				this.readingOrder == other.readingOrder;
		}

		public override int GetHashCode()
		{
			return
				(int)this.horizontal ^
				((int)this.vertical << 4) ^
				((int)this.textRotation.GetValueOrDefault() << 8) ^
				((int)this.indent.GetValueOrDefault() << 16) ^
				(this.wrapText ? 1 << 24 : 0) ^
				(this.shrinkToFit ? 1 << 25 : 0) ^
				(this.justifyLastLine ? 1 << 26 : 0);
		}

		#endregion // Object Overrides

		#region Methods

		#region ApplyTo

		internal void ApplyTo(WorksheetCellFormatData formatData)
		{
			formatData.Alignment = this.horizontal;
			formatData.VerticalAlignment = this.vertical;
			formatData.Rotation = AlignmentInfo.ToRotation(this.textRotation.GetValueOrDefault());
			formatData.WrapText = Utilities.ToDefaultableBoolean(this.wrapText);
			formatData.ShrinkToFit = Utilities.ToDefaultableBoolean(this.shrinkToFit);
			formatData.Indent = (int)this.indent.GetValueOrDefault();
		}

		#endregion // ApplyTo

		#region CreateAlignmentInfo

		/// <summary>
		/// The alignment of the format, or null when it is the default one.
		/// </summary>
		public static AlignmentInfo CreateAlignmentInfo(WorksheetCellFormatData formatData)
		{
			AlignmentInfo alignmentInfo = new AlignmentInfo();
			alignmentInfo.Horizontal = formatData.AlignmentResolved;
			alignmentInfo.Vertical = formatData.VerticalAlignmentResolved;
			alignmentInfo.TextRotation = AlignmentInfo.ToTextRotation(formatData.RotationResolved);
			alignmentInfo.WrapText = formatData.WrapTextResolved == ExcelDefaultableBoolean.True;
			alignmentInfo.ShrinkToFit = formatData.ShrinkToFitResolved == ExcelDefaultableBoolean.True;
			alignmentInfo.Indent = (uint)formatData.IndentResolved;

			if (alignmentInfo.IsDefault)
				return null;

			return alignmentInfo;
		}

		#endregion // CreateAlignmentInfo

		#region ToRotation

		/// <summary>
		/// The rotation of the object model (-90 to 90 degrees, 255 stacked) of a textRotation.
		/// </summary>
		private static int ToRotation(uint textRotation)
		{
			if (textRotation > 90 && textRotation <= 180)
				return 90 - (int)textRotation;

			return (int)textRotation;
		}

		#endregion // ToRotation

		#region ToTextRotation

		private static uint? ToTextRotation(int rotation)
		{
			if (rotation == 0)
				return null;

			if (rotation < 0)
				return (uint)(90 - rotation);

			return (uint)rotation;
		}

		#endregion // ToTextRotation

		#endregion // Methods
	}
}
