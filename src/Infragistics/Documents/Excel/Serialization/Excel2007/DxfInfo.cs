using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// A differential format of the styles part (CT_Dxf, ECMA-376 Part 1, 18.8.14): the font, number format, fill,
	/// alignment, border and protection a conditional format, table style or sort condition lays over the format of a
	/// cell. Only the values it sets are written.
	/// </summary>
	internal class DxfInfo
	{
		#region Member Variables

		private WorkbookFontData font;
		private ColorInfo fontColorInfo;
		private SerializationNumberFormatInfo numberFormat;
		private FillInfo fill;
		private AlignmentInfo alignment;
		private BorderInfo border;
		private ProtectionInfo protection;

		#endregion // Member Variables

		#region Constructors

		public DxfInfo()
		{
		}

		/// <summary>
		/// The differential format of a format of the object model.
		/// </summary>
		public DxfInfo(WorkbookSaveManagerExcel2007 saveManager, WorksheetCellFormatData dxf)
		{
			WorkbookFontData fontData = dxf.FontInternal.Element;
			if (DxfInfo.IsAnyFontValueSet(fontData))
				this.font = fontData;

			if (dxf.FormatString != null)
				this.numberFormat = SerializationNumberFormatInfo.CreateNumberFormatInfo(dxf);

			if (dxf.Fill != null)
				this.fill = FillInfo.CreateFillInfo(saveManager, dxf);

			this.alignment = AlignmentInfo.CreateAlignmentInfo(dxf);

			if (dxf.IsAnyBorderPropertySet())
				this.border = BorderInfo.CreateBorderInfo(saveManager, dxf);

			if (dxf.Locked != ExcelDefaultableBoolean.Default)
				this.protection = ProtectionInfo.CreateProtectionInfo(dxf, true);
		}

		#endregion // Constructors

		#region Properties

		public AlignmentInfo Alignment
		{
			get { return this.alignment; }
			set { this.alignment = value; }
		}

		public BorderInfo Border
		{
			get { return this.border; }
			set { this.border = value; }
		}

		public FillInfo Fill
		{
			get { return this.fill; }
			set { this.fill = value; }
		}

		public WorkbookFontData Font
		{
			get { return this.font; }
			set { this.font = value; }
		}

		/// <summary>
		/// The colour of the font as read, resolved when the format is made.
		/// </summary>
		public ColorInfo FontColorInfo
		{
			get { return this.fontColorInfo; }
			set { this.fontColorInfo = value; }
		}

		public SerializationNumberFormatInfo NumberFormat
		{
			get { return this.numberFormat; }
			set { this.numberFormat = value; }
		}

		public ProtectionInfo Protection
		{
			get { return this.protection; }
			set { this.protection = value; }
		}

		#endregion // Properties

		#region Methods

		#region IsAnyFontValueSet

		private static bool IsAnyFontValueSet(WorkbookFontData font)
		{
			return
				font.Bold != ExcelDefaultableBoolean.Default ||
				font.ColorInfo != null ||
				font.Height >= 0 ||
				font.Italic != ExcelDefaultableBoolean.Default ||
				font.Name != null ||
				font.Strikeout != ExcelDefaultableBoolean.Default ||
				font.SuperscriptSubscriptStyle != FontSuperscriptSubscriptStyle.Default ||
				font.UnderlineStyle != FontUnderlineStyle.Default;
		}

		#endregion // IsAnyFontValueSet

		#region ToCellFormat

		/// <summary>
		/// The differential format of the object model with the values this one sets.
		/// </summary>
		public WorksheetCellFormatData ToCellFormat(WorkbookLoadManager loadManager)
		{
			WorksheetCellFormatData dxf = loadManager.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);

			if (this.font != null)
			{
				if (this.fontColorInfo != null && this.fontColorInfo.IsDefault == false)
					this.font.ColorInfo = this.fontColorInfo.ResolveColorInfo(loadManager);

				dxf.FontInternal.SetFontFormatting(this.font);
			}

			if (this.numberFormat != null)
				this.numberFormat.ApplyTo(dxf);

			if (this.fill != null)
				this.fill.ApplyTo(loadManager, dxf);

			if (this.alignment != null)
				this.alignment.ApplyTo(dxf);

			if (this.border != null)
				this.border.ApplyTo(loadManager, dxf);

			if (this.protection != null)
				this.protection.ApplyTo(dxf);

			return dxf;
		}

		#endregion // ToCellFormat

		#endregion // Methods
	}
}
