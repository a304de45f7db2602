using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		#region GetCellText

		/// <summary>
		/// The text the row's cell of the column shows for its value.
		/// </summary>
		internal string GetCellText( UltraGridRow row )
		{
			return this.GetCellText( row, row.GetCellValue( this ) );
		}

		/// <summary>
		/// The text the row's cell of the column shows for the value: the value as the cell's
		/// editor turns it into text (through the value list, the mask or the format).
		/// </summary>
		internal string GetCellText( UltraGridRow row, object value )
		{
			EmbeddableEditorBase editor = this.GetEditor( row );

			if ( null != editor )
			{
				EmbeddableEditorOwnerBase owner = null != row ? row.GetEditorOwnerInfo( this ) : this.EditorOwnerInfo;
				return editor.DataValueToText( value, owner, row );
			}

			return null == value || value is DBNull ? string.Empty : value.ToString( );
		}

		#endregion // GetCellText

		#region ConvertValueToDataType

		/// <summary>
		/// The value converted to the column's data type; null when it can't be.
		/// </summary>
		internal object ConvertValueToDataType( object val )
		{
			object convertedValue;
			return this.ConvertValueToDataType( val, out convertedValue ) ? convertedValue : null;
		}

		/// <summary>
		/// Converts the value to the column's data type. An empty value becomes the column's null
		/// value, and is refused when the column takes no nulls; a value the type refuses gives
		/// false and a null converted value.
		/// </summary>
		internal bool ConvertValueToDataType( object val, out object convertedValue )
		{
			Type dataType = this.DataType;
			Type underlyingType = Utilities.GetUnderlyingType( dataType );

			// Empty text is a value only to a column of strings or of any objects.
			bool isEmpty = null == val || val is DBNull
				|| ( val is string && 0 == ( (string)val ).Length
					&& typeof( string ) != underlyingType && typeof( object ) != underlyingType );

			if ( isEmpty )
			{
				string message;
				bool canAcceptNull = false;
				convertedValue = this.GetNullValue( out message, ref canAcceptNull, this.Nullable );
				return canAcceptNull;
			}

			if ( null == dataType || dataType.IsInstanceOfType( val ) )
			{
				convertedValue = val;
				return true;
			}

			CultureInfo culture = this.FormatInfo as CultureInfo;

			try
			{
				convertedValue = Infragistics.Shared.Serialization.Utils.ConvertValue( val, dataType,
					null != culture ? culture : CultureInfo.CurrentCulture );
			}
			catch ( Exception )
			{
				convertedValue = null;
			}

			return null != convertedValue;
		}

		#endregion // ConvertValueToDataType

		#region ConvertDisplayTextToDataValue

		/// <summary>
		/// The value of the column's data type that the text stands for in the row's cell, as the
		/// cell's editor reads it (an item's text of the value list gives the item's value); null
		/// with the error when the text stands for no such value.
		/// </summary>
		internal object ConvertDisplayTextToDataValue( UltraGridRow row, string text, out string error )
		{
			error = null;

			object value = text;
			bool isValid = true;

			// Empty text stands for the column's null value, which the conversion below gives.
			EmbeddableEditorBase editor = string.IsNullOrEmpty( text ) ? null : this.GetEditor( row );
			if ( null != editor )
			{
				EmbeddableEditorOwnerBase owner = null != row ? row.GetEditorOwnerInfo( this ) : this.EditorOwnerInfo;

				value = editor.GetDataFilteredDestinationValue( text, ConversionDirection.DisplayToEditor, out isValid, owner, row );

				if ( isValid )
					value = editor.GetDataFilteredDestinationValue( value, ConversionDirection.EditorToOwner, out isValid, owner, row );
			}

			object convertedValue = null;
			if ( !isValid || !this.ConvertValueToDataType( value, out convertedValue ) )
			{
				error = SR.GetString( "DataErrorCellUpdateInvalidDataValue" );
				return null;
			}

			return convertedValue;
		}

		#endregion // ConvertDisplayTextToDataValue

		#region GetDataColumn

		/// <summary>
		/// The DataColumn the column is bound to, when the band's list is a DataView whose table
		/// has a column of the bound property's name; cached until the property descriptor changes.
		/// </summary>
		internal DataColumn GetDataColumn( )
		{
			PropertyDescriptor pd = this.propertyDescriptor;

			if ( null == pd || null == this.band )
				return null;

			if ( pd != this.cachedDataColumn_lastPropDesc )
			{
				DataView view = this.band.List as DataView;
				DataTable table = null != view ? view.Table : null;

				this.cachedDataColumn = null != table && table.Columns.Contains( pd.Name ) ? table.Columns[ pd.Name ] : null;
				this.cachedDataColumn_lastPropDesc = pd;
			}

			return this.cachedDataColumn;
		}

		#endregion // GetDataColumn

		#region CanInitializeFrom

		/// <summary>
		/// Whether the source column stands for this column when a layout is copied: their keys
		/// match, case aside.
		/// </summary>
		internal bool CanInitializeFrom( UltraGridColumn source )
		{
			if ( null == source )
				return false;

			return 0 == string.Compare( this.Key, source.Key, true, CultureInfo.CurrentCulture );
		}

		#endregion // CanInitializeFrom

		#region InternalSetSortIndicator

		/// <summary>
		/// Sets the sort indicator as the sorted columns collection orders the column, without
		/// sorting the rows again.
		/// </summary>
		internal void InternalSetSortIndicator( SortIndicator sortIndicator )
		{
			if ( this.sortIndicator != sortIndicator )
			{
				this.sortIndicator = sortIndicator;

				// A clone made for the events only carries the value.
				if ( this.isCloneForEvents )
					return;

				this.NotifyPropChange( PropertyIds.SortIndicator );
			}
		}

		#endregion // InternalSetSortIndicator

		#region Header check box

		/// <summary>
		/// Whether the column's header shows its check box to the left or right of the caption.
		/// </summary>
		internal bool ContainsVisibleHeaderCheckBoxOnLeftOrRight
		{
			get { return this.Header.ContainsVisibleHeaderCheckBoxOnLeftOrRight; }
		}

		/// <summary>
		/// Redraws the check box of the column's headers shown for the rows collection, or of all
		/// its headers when rows is null.
		/// </summary>
		internal void DirtyHeaderUIElements( RowsCollection rows )
		{
			this.Header.DirtyHeaderUIElements( rows );
		}

		/// <summary>
		/// The state the header check box takes from the column's cells in the rows collection, or
		/// in all the rows of the band when rows is null: Checked when all are checked, Unchecked
		/// when all are unchecked or there are none, else Indeterminate.
		/// </summary>
		internal CheckState GetHeaderCheckedStateBasedOnCellValues( RowsCollection rows )
		{
			HeaderCheckStateCallback callback = new HeaderCheckStateCallback( this );

			if ( null != rows )
			{
				foreach ( UltraGridRow row in rows.GetAllNonGroupByRows( ) )
				{
					if ( !callback.ProcessRow( row ) )
						break;
				}
			}
			else if ( null != this.band && null != this.Layout && null != this.Layout.RowsIfAllocated )
				this.Layout.RowsIfAllocated.InternalTraverseRowsHelper( this.band, callback, true );

			return callback.State;
		}

		/// <summary>
		/// Reads the column's cell values as check states until they disagree.
		/// </summary>
		private sealed class HeaderCheckStateCallback : IRowCallback
		{
			private UltraGridColumn column;
			private bool hasValue;
			private CheckState state = CheckState.Unchecked;

			internal HeaderCheckStateCallback( UltraGridColumn column )
			{
				this.column = column;
			}

			internal CheckState State
			{
				get { return this.state; }
			}

			public bool ProcessRow( UltraGridRow row )
			{
				if ( !row.IsDataRow )
					return true;

				bool? value = this.column.ConvertObjectToBoolean( row.GetCellValue( this.column ) );
				CheckState rowState = null == value ? CheckState.Indeterminate
					: ( value.Value ? CheckState.Checked : CheckState.Unchecked );

				if ( !this.hasValue )
				{
					this.hasValue = true;
					this.state = rowState;
				}
				else if ( this.state != rowState )
					this.state = CheckState.Indeterminate;

				// Once the cells disagree no other cell can change the state.
				return CheckState.Indeterminate != this.state;
			}
		}

		#endregion // Header check box

		#region GetCachedCellAppearance

		/// <summary>
		/// Merges the cell appearance cached for the column (the selected cells' one when
		/// selected) into the data; false, leaving the data as it is, when there is none for the
		/// properties still asked for.
		/// </summary>
		internal bool GetCachedCellAppearance( bool selected, ref AppearanceData appData, ref ResolveAppearanceContext context )
		{
			this.VerifyCellAppearanceCacheVersion( );

			AppearanceCache cache = selected ? this.selectedCellAppearanceCache : this.cellAppearanceCache;

			// The cache holds what was resolved for the properties asked for then; it serves only
			// a request for no more than those.
			if ( null == cache || ( cache.unresolvedProps & context.UnresolvedProps ) != context.UnresolvedProps )
				return false;

			AppearanceData.Merge( ref appData, ref cache.data, ref context.UnresolvedProps );
			return true;
		}

		#endregion // GetCachedCellAppearance

		#region Merged cells

		/// <summary>
		/// Whether the column's cells of the two rows are merged: the column merges its cells and
		/// the rows, of one rows collection, and all the rows between them hold the same value.
		/// </summary>
		internal bool AreCellsMerged( UltraGridRow row1, UltraGridRow row2 )
		{
			if ( MergedCellStyle.Default == this.mergedCellStyle || null == row1 || null == row2 )
				return false;

			if ( row1 == row2 )
				return true;

			RowsCollection rows = row1.ParentCollection;
			if ( null == rows || rows != row2.ParentCollection )
				return false;

			int index1 = rows.IndexOf( row1 );
			int index2 = rows.IndexOf( row2 );
			if ( index1 < 0 || index2 < 0 )
				return false;

			object value = row1.GetCellValue( this );
			int step = index1 < index2 ? 1 : -1;

			for ( int i = index1 + step; i != index2 + step; i += step )
			{
				if ( !EmbeddableEditorBase.AreValuesEqual( value, rows[ i ].GetCellValue( this ) ) )
					return false;
			}

			return true;
		}

		/// <summary>
		/// The merged cell of the column that holds the row's cell: the run of neighbouring rows
		/// whose cells are merged with it; null when the cell is not merged.
		/// </summary>
		internal MergedCell GetMergedCell( UltraGridRow row )
		{
			RowsCollection rows = null != row ? row.ParentCollection : null;
			if ( null == rows )
				return null;

			int index = rows.IndexOf( row );
			if ( index < 0 )
				return null;

			int start = index;
			while ( start > 0 && this.AreCellsMerged( rows[ start - 1 ], row ) )
				start--;

			int end = index;
			while ( end < rows.Count - 1 && this.AreCellsMerged( row, rows[ end + 1 ] ) )
				end++;

			if ( start == end )
				return null;

			return new MergedCellsCollection( rows ).Add( this, rows[ start ], rows[ end ] );
		}

		#endregion // Merged cells
	}
}
