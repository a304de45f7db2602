namespace Infragistics.Documents.Excel.Filtering
{
	using System;
	using Infragistics.Documents.Excel;
	using Infragistics.Documents.Excel.Serialization;

	// The filter that keeps the rows whose cell in the column shows its text in the colour.

	/// <summary>
	/// A filter that keeps the rows whose cell in the column has a font colour.
	/// </summary>
	public class FontColorFilter : Filter, IColorFilter
	{
		#region Member Variables

		private readonly WorkbookColorInfo _fontColorInfo;

		#endregion // Member Variables

		#region Constructor

		internal FontColorFilter(IFilterable owner, WorkbookColorInfo fontColorInfo)
			: base(owner)
		{
			if (fontColorInfo == null)
				throw new ArgumentNullException("fontColorInfo");

			_fontColorInfo = fontColorInfo;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The font colour a cell must have for its row to stay visible.
		/// </summary>
		public WorkbookColorInfo FontColorInfo
		{
			get { return _fontColorInfo; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The filter of a file's colour filter: the font colour of its differential format (automatic when it sets
		/// none).
		/// </summary>
		internal static FontColorFilter CreateFontColorFilter(IFilterable owner, WorksheetCellFormatData dxf)
		{
			if (dxf == null)
				return null;

			return new FontColorFilter(owner, dxf.FontInternal.Element.ColorInfo ?? WorkbookColorInfo.Automatic);
		}

		internal override bool HasSameData(Filter filter)
		{
			FontColorFilter other = filter as FontColorFilter;
			return other != null && object.Equals(_fontColorInfo, other._fontColorInfo);
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			WorksheetCellFormatData format = worksheet.GetCellFormatElementReadOnly(row, columnIndex);

			// A font without a colour of its own shows the automatic colour.
			WorkbookColorInfo colorInfo = format.FontColorInfoResolved ?? WorkbookColorInfo.Automatic;
			return object.Equals(colorInfo, _fontColorInfo);
		}

		#endregion // Methods

		#region IColorFilter

		bool IColorFilter.IsCellColorFilter
		{
			get { return false; }
		}

		TResult IColorFilter.Accept<TArg, TResult>(IColorFilterVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitFontColorFilter(this, argument);
		}

		#endregion // IColorFilter
	}
}
