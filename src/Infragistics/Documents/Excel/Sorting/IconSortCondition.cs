using System.Globalization;

using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Sorting
{
	// The sort by the icon a cell's conditional format shows (ECMA-376 Part 1, 18.3.1.92, sortBy="icon"). The cells
	// that show the icon come first (Ascending) or last (Descending); the others keep their order among themselves.

	/// <summary>
	/// A sort condition that orders the cells by whether they show an icon of an icon set.
	/// </summary>
	public class IconSortCondition : SortCondition
	{
		#region Member Variables

		private readonly ST_IconSetType iconSet;
		private readonly uint? iconIndex;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// A condition that puts the cells showing the icon of the set at the index first (Ascending) or last
		/// (Descending).
		/// </summary>
		public IconSortCondition( FormatConditionIconSet iconSet, int iconIndex, SortDirection sortDirection = SortDirection.Ascending )
			: this( sortDirection == SortDirection.Ascending, Utilities.FromFormatConditionIconSet( iconSet ), (uint)iconIndex )
		{
		}

		internal IconSortCondition( bool iconOnTop, ST_IconSetType iconSet, uint? iconIndex )
			: base( iconOnTop ? SortDirection.Ascending : SortDirection.Descending )
		{
			this.iconSet = iconSet;
			this.iconIndex = iconIndex;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Gets the index of the icon in its set (null: the cells without an icon).
		/// </summary>
		public int? IconIndex
		{
			get { return this.iconIndex.HasValue ? (int?)this.iconIndex.Value : null; }
		}

		/// <summary>
		/// Gets the icon set of the icon.
		/// </summary>
		public FormatConditionIconSet IconSet
		{
			get { return Utilities.ToFormatConditionIconSet( this.iconSet ); }
		}

		internal uint? IconIndexInternal
		{
			get { return this.iconIndex; }
		}

		internal ST_IconSetType IconSetInternal
		{
			get { return this.iconSet; }
		}

		internal override ST_SortBy SortByValue
		{
			get { return ST_SortBy.icon; }
		}

		#endregion // Properties

		#region Methods

		internal override int CompareCells( WorksheetRow rowX, short columnX, WorksheetRow rowY, short columnY, CultureInfo culture, bool caseSensitive )
		{
			return SortCondition.CompareByMatch( this.ShowsIcon( rowX, columnX ), this.ShowsIcon( rowY, columnY ), this.SortDirection );
		}

		// The cells are compared by the icon, not by their values.
		internal override int CompareValues( object x, object y, CultureInfo culture, bool caseSensitive )
		{
			return 0;
		}

		private bool ShowsIcon( WorksheetRow row, short columnIndex )
		{
			CellConditionalFormat conditionalFormat = row.Worksheet.GetCellConditionalFormat( row.Index, columnIndex );
			return Utilities.CompareIconsForSortOrFilter( conditionalFormat, this.iconSet, this.iconIndex );
		}

		#endregion // Methods
	}
}
