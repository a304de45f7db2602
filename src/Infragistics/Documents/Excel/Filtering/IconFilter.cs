using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Filtering
{
	/// <summary>
	/// Represents a filter that is applied to a <see cref="ColumnFilterCollection"/> as a result of auto-filtering a <see cref="Worksheet"/>.
	/// </summary>
	public class IconFilter : Filter
	{
		private readonly uint? _iconIndex;
		private readonly ST_IconSetType _iconSet;

		internal IconFilter(IFilterable owner, ST_IconSetType iconSetInternal, uint? iconIndex) : base(owner)
		{
			_iconSet = iconSetInternal;
			_iconIndex = iconIndex;
		}

		/// <summary>
		/// Determines if the specified <see cref="Filter"/> has the same filter criteria as this one.
		/// </summary>
		internal override bool HasSameData(Filter filter)
		{
			// A null filter never has the same data.
			if (this is object && filter is object)
			{
				var iconFilter = filter as IconFilter;
				// Filters of any other type never match, and a null icon index equals only another
				// null index.
				return iconFilter is object &&
					_iconIndex == iconFilter._iconIndex &&
					_iconSet == iconFilter._iconSet;
			}

			return false;
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			// The icon is judged per cell, from the conditional format at this row and column.
			CellConditionalFormat cf = worksheet.GetCellConditionalFormat(rowIndex, columnIndex);
			return Utilities.CompareIconsForSortOrFilter(cf, _iconSet, _iconIndex);
		}

		/// <summary>
		/// Returns the index of the icon within the icon set used by the conditional format.
		/// </summary>
		public int? IconIndex
		{
			get
			{
				if (!_iconIndex.HasValue)
				{
					// default for int? is null, so a missing index stays null rather than becoming
					// 0.
					return default;
				}

				return (int)_iconIndex.Value;
			}
		}

		/// <summary>
		/// Returns the icon set used by the conditional format.
		/// </summary>
		public FormatConditionIconSet IconSet
		{
			get { return Utilities.ToFormatConditionIconSet(_iconSet); }
		}

		internal uint? IconIndexInternal
		{
			get { return _iconIndex; }
		}

		internal ST_IconSetType IconSetInternal
		{
			get { return _iconSet; }
		}
	}
}
