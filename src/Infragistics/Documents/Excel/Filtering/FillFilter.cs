namespace Infragistics.Documents.Excel.Filtering
{
	using System;
	using Infragistics.Documents.Excel;
	using Infragistics.Documents.Excel.Serialization;

	// The filter that keeps the rows whose cell in the column has the fill.

	/// <summary>
	/// A filter that keeps the rows whose cell in the column has a fill.
	/// </summary>
	public class FillFilter : Filter, IColorFilter
	{
		#region Member Variables

		private readonly CellFill _fill;

		#endregion // Member Variables

		#region Constructor

		internal FillFilter(IFilterable owner, CellFill fill)
			: base(owner)
		{
			if (fill == null)
				throw new ArgumentNullException("fill");

			_fill = fill;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The fill a cell must have for its row to stay visible.
		/// </summary>
		public CellFill Fill
		{
			get { return _fill; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The filter of a file's colour filter: the fill of its differential format (null when it has none).
		/// </summary>
		internal static FillFilter CreateFillFilter(IFilterable owner, WorksheetCellFormatData dxf)
		{
			if (dxf == null || dxf.Fill == null)
				return null;

			return new FillFilter(owner, dxf.Fill);
		}

		internal override bool HasSameData(Filter filter)
		{
			FillFilter other = filter as FillFilter;
			return other != null && object.Equals(_fill, other._fill);
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			WorksheetCellFormatData format = worksheet.GetCellFormatElementReadOnly(row, columnIndex);
			return object.Equals(format.FillResolved, _fill);
		}

		#endregion // Methods

		#region IColorFilter

		bool IColorFilter.IsCellColorFilter
		{
			get { return true; }
		}

		TResult IColorFilter.Accept<TArg, TResult>(IColorFilterVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitFillFilter(this, argument);
		}

		#endregion // IColorFilter
	}
}
