using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// A cell format of the styles part (CT_Xf, ECMA-376 Part 1, 18.8.45), in cellXfs or cellStyleXfs: the indexes of
	/// its number format, font, fill and border, the index of the style format a cell format is based on, its
	/// alignment and protection, and which groups of values it applies over its style (the apply attributes).
	/// </summary>
	internal class FormatInfo
	{
		#region Constants

		private const WorksheetCellFormatOptions AllFormatOptions =
			WorksheetCellFormatOptions.ApplyAlignmentFormatting |
			WorksheetCellFormatOptions.ApplyBorderFormatting |
			WorksheetCellFormatOptions.ApplyFillFormatting |
			WorksheetCellFormatOptions.ApplyFontFormatting |
			WorksheetCellFormatOptions.ApplyNumberFormatting |
			WorksheetCellFormatOptions.ApplyProtectionFormatting;

		#endregion // Constants

		#region Member Variables

		private WorksheetCellFormatOptions formatOptions;
		private uint? numFmtId;
		private uint? fontId;
		private uint? fillId;
		private uint? borderId;
		private uint? cellStyleXfId;
		private bool quotePrefix;
		private bool pivotButton;
		private AlignmentInfo alignment;
		private ProtectionInfo protection;
		private WorksheetCellFormatData formatDataObject;

		#endregion // Member Variables

		#region Properties

		public AlignmentInfo Alignment
		{
			get { return this.alignment; }
			set { this.alignment = value; }
		}

		public uint? BorderId
		{
			get { return this.borderId; }
			set { this.borderId = value; }
		}

		/// <summary>
		/// The index in cellStyleXfs of the style format a cell format is based on.
		/// </summary>
		public uint? CellStyleXfId
		{
			get { return this.cellStyleXfId; }
			set { this.cellStyleXfId = value; }
		}

		public uint? FillId
		{
			get { return this.fillId; }
			set { this.fillId = value; }
		}

		public uint? FontId
		{
			get { return this.fontId; }
			set { this.fontId = value; }
		}

		/// <summary>
		/// The format of the object model made from this one when the styles part is loaded.
		/// </summary>
		public WorksheetCellFormatData FormatDataObject
		{
			get { return this.formatDataObject; }
			set { this.formatDataObject = value; }
		}

		public WorksheetCellFormatOptions FormatOptions
		{
			get { return this.formatOptions; }
			set { this.formatOptions = value; }
		}

		public uint? NumFmtId
		{
			get { return this.numFmtId; }
			set { this.numFmtId = value; }
		}

		public bool PivotButton
		{
			get { return this.pivotButton; }
			set { this.pivotButton = value; }
		}

		public ProtectionInfo Protection
		{
			get { return this.protection; }
			set { this.protection = value; }
		}

		public bool QuotePrefix
		{
			get { return this.quotePrefix; }
			set { this.quotePrefix = value; }
		}

		#endregion // Properties

		#region Methods

		#region CreateWorksheetCellFormatData

		/// <summary>
		/// The format of the object model this one stands for: the font, fill, border and number format its indexes
		/// point at, its alignment and protection. A cell format is based on the style loaded for its cellStyleXfId (the
		/// Normal style without one) and takes the groups it does not apply from that style; the first style format (the
		/// Normal style's) holds every value.
		/// </summary>
		public WorksheetCellFormatData CreateWorksheetCellFormatData(WorkbookLoadManagerExcel2007 loadManager, bool isStyleList, bool isDefaultStandard)
		{
			Workbook workbook = loadManager.Workbook;
			WorksheetCellFormatData formatData = new WorksheetCellFormatData(workbook,
				isStyleList ? WorksheetCellFormatType.StyleFormat : WorksheetCellFormatType.CellFormat);

			if (this.fontId != null && this.fontId.Value < (uint)loadManager.Fonts.Count)
				formatData.FontInternal.SetFontFormatting(loadManager.Fonts[(int)this.fontId.Value]);

			if (this.fillId != null && this.fillId.Value < (uint)loadManager.Fills.Count)
				loadManager.Fills[(int)this.fillId.Value].ApplyTo(loadManager, formatData);

			if (this.borderId != null && this.borderId.Value < (uint)loadManager.Borders.Count)
				loadManager.Borders[(int)this.borderId.Value].ApplyTo(loadManager, formatData);

			if (this.numFmtId != null)
				new SerializationNumberFormatInfo() { FormatId = this.numFmtId.Value }.ApplyTo(formatData);

			if (this.alignment != null)
				this.alignment.ApplyTo(formatData);

			if (this.protection != null)
				this.protection.ApplyTo(formatData);

			WorksheetCellFormatOptions options = isDefaultStandard ? FormatInfo.AllFormatOptions : this.formatOptions;

			if (isStyleList)
			{
				formatData.FormatOptions = options;
				return formatData;
			}

			WorkbookStyle style = null;
			if (this.cellStyleXfId != null)
				loadManager.StylesByCellStyleXfId.TryGetValue((int)this.cellStyleXfId.Value, out style);

			if (style == null)
				style = workbook.Styles.NormalStyle;

			// A number format that differs from the style's is the cell's own even where the file does not say it
			// applies it (LibreOffice writes the cell formats of dates so).
			if (this.numFmtId != null &&
				(options & WorksheetCellFormatOptions.ApplyNumberFormatting) == 0 &&
				formatData.FormatString != style.StyleFormatInternal.FormatString)
			{
				options |= WorksheetCellFormatOptions.ApplyNumberFormatting;
			}

			formatData.Style = style;
			formatData.FormatOptions = options;

			// The groups the cell format does not apply come from its style.
			formatData.ResetFormatOptions(FormatInfo.AllFormatOptions & ~options);

			return formatData;
		}

		#endregion // CreateWorksheetCellFormatData

		#endregion // Methods
	}
}
