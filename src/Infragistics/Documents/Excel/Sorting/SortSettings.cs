using System;
using System.Collections.Generic;
using System.Globalization;

namespace Infragistics.Documents.Excel.Sorting
{
	/// <summary>
	/// The base of the sort settings: the sort conditions on the columns (or rows) of the owner's sort region, whether
	/// text is compared with regard to case, and the sort method of the file formats.
	/// </summary>
	public abstract class SortSettings<T>
		where T : class, ISortable
	{
		#region Member Variables

		private readonly ISortSettingsOwner owner;
		private readonly Action<T> validateItem;
		private readonly SortConditionCollection<T> sortConditions;
		private bool caseSensitive;
		private SortMethod sortMethod;

		#endregion // Member Variables

		#region Constructor

		internal SortSettings( ISortSettingsOwner owner, Action<T> validateItem )
		{
			this.owner = owner;
			this.validateItem = validateItem;
			this.sortConditions = new SortConditionCollection<T>( this );
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Called when the sort settings changed: the owner is told (and sorts its cells again).
		/// </summary>
		internal virtual void OnSortSettingsModified()
		{
			if ( this.owner != null )
				this.owner.OnSortSettingsModified();
		}

		internal object OnTransactionalChangeBegin( ExcelChangeAction changeType )
		{
			Workbook workbook = this.Workbook;
			if ( workbook == null )
				return null;

			WorksheetRegion region = this.owner.SortRegion;
			return workbook.OnTransactionalChangeBegin( region != null ? region.Worksheet : null, changeType );
		}

		internal void OnTransactionalChangeEnd( object beginReturnValue )
		{
			Workbook workbook = this.Workbook;
			if ( workbook != null )
				workbook.OnTransactionalChangeEnd( beginReturnValue );
		}

		/// <summary>
		/// Sorts the cells of the owner's sort region by the conditions: the rows of the region (or its columns when
		/// columns are sorted) are put in the order of the conditions, the first deciding, the next ones breaking ties;
		/// rows the conditions do not tell apart keep their order.
		/// </summary>
		internal void ReapplySortConditionsToCells()
		{
			WorksheetRegion region = this.owner.SortRegion;
			if ( region == null || this.sortConditions.Count == 0 )
				return;

			Worksheet worksheet = region.Worksheet;
			bool sortRows = this.SortTypeInternal == WorksheetSortType.Rows;
			CultureInfo culture = this.owner.Culture ?? CultureInfo.CurrentCulture;

			int firstRow = region.FirstRow;
			int lastRow = region.LastRow;
			short firstColumn = (short)region.FirstColumn;
			short lastColumn = (short)region.LastColumn;

			// The conditions with their row or column in the region (a condition on an item the region does not have
			// sorts nothing).
			List<KeyValuePair<int, SortCondition>> conditions = new List<KeyValuePair<int, SortCondition>>();
			int extentAcross = sortRows ? lastColumn - firstColumn + 1 : lastRow - firstRow + 1;
			foreach ( KeyValuePair<T, SortCondition> pair in this.sortConditions )
			{
				int index = SortSettings<T>.GetRelativeIndex( pair.Key );
				if ( 0 <= index && index < extentAcross )
					conditions.Add( new KeyValuePair<int, SortCondition>( index, pair.Value ) );
			}

			if ( conditions.Count == 0 )
				return;

			int count = sortRows ? lastRow - firstRow + 1 : lastColumn - firstColumn + 1;
			int[] order = new int[ count ];
			for ( int i = 0; i < count; i++ )
				order[ i ] = i;

			Comparison<int> comparison = delegate( int a, int b )
			{
				foreach ( KeyValuePair<int, SortCondition> condition in conditions )
				{
					int result;
					if ( sortRows )
					{
						short column = (short)( firstColumn + condition.Key );
						result = condition.Value.CompareCells( worksheet.Rows[ firstRow + a ], column,
							worksheet.Rows[ firstRow + b ], column, culture, this.caseSensitive );
					}
					else
					{
						WorksheetRow row = worksheet.Rows[ firstRow + condition.Key ];
						result = condition.Value.CompareCells( row, (short)( firstColumn + a ), row, (short)( firstColumn + b ), culture, this.caseSensitive );
					}

					if ( result != 0 )
						return result;
				}

				// Equal records keep their order (a stable sort).
				return a.CompareTo( b );
			};

			Array.Sort( order, comparison );

			bool changed = false;
			for ( int i = 0; i < count; i++ )
			{
				if ( order[ i ] != i )
				{
					changed = true;
					break;
				}
			}

			if ( changed == false )
				return;

			// The contents of the cells are taken out and put back in the new order.
			int rowCount = lastRow - firstRow + 1;
			int columnCount = lastColumn - firstColumn + 1;
			object[,] data = new object[ rowCount, columnCount ];
			for ( int r = 0; r < rowCount; r++ )
			{
				WorksheetRow row = worksheet.Rows[ firstRow + r ];
				for ( int c = 0; c < columnCount; c++ )
					data[ r, c ] = row.TakeCellData( (short)( firstColumn + c ) );
			}

			for ( int r = 0; r < rowCount; r++ )
			{
				WorksheetRow row = worksheet.Rows[ firstRow + r ];
				for ( int c = 0; c < columnCount; c++ )
				{
					object value = sortRows ? data[ order[ r ], c ] : data[ r, order[ c ] ];
					row.PutCellData( (short)( firstColumn + c ), value );
				}
			}
		}

		/// <summary>
		/// Checks that the item is one the sort region has (the owner's check, given to the constructor).
		/// </summary>
		internal void ValidateItem( T item )
		{
			if ( this.validateItem != null )
				this.validateItem( item );
		}

		// The column (or row) of the sort region the item stands for.
		private static int GetRelativeIndex( T item )
		{
			RelativeIndex relativeIndex = item as RelativeIndex;
			return relativeIndex != null ? relativeIndex.Index : -1;
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets or sets whether text is compared with regard to case.
		/// </summary>
		public bool CaseSensitive
		{
			get { return this.caseSensitive; }
			set
			{
				if ( this.caseSensitive == value )
					return;

				this.caseSensitive = value;
				this.OnSortSettingsModified();
			}
		}

		/// <summary>
		/// Whether a sort method other than the default is set (the file formats then write it).
		/// </summary>
		internal bool HasAlternateSortMethod
		{
			get { return this.sortMethod != SortMethod.Default; }
		}

		/// <summary>
		/// Whether the settings hold anything to save: conditions, or settings other than the defaults.
		/// </summary>
		internal bool HasData
		{
			get { return this.sortConditions.Count > 0 || this.caseSensitive || this.HasAlternateSortMethod; }
		}

		internal ISortSettingsOwner Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// Gets the sort conditions, in the order of their priority.
		/// </summary>
		public SortConditionCollection<T> SortConditions
		{
			get { return this.sortConditions; }
		}

		/// <summary>
		/// Gets or sets the sort method (Excel's ordering of East Asian text; the default is the culture's order).
		/// </summary>
		public SortMethod SortMethod
		{
			get { return this.sortMethod; }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.sortMethod = value;
			}
		}

		/// <summary>
		/// Whether the rows of the region are sorted (on conditions keyed by column) or its columns.
		/// </summary>
		internal virtual WorksheetSortType SortTypeInternal
		{
			get { return WorksheetSortType.Rows; }
		}

		private Workbook Workbook
		{
			get { return this.owner != null ? this.owner.Workbook : null; }
		}

		#endregion // Properties
	}
}
