using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Win.CalcEngine;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Lookups of the grid's calc references by name, index and scope, the registration of formulas
	/// with a calc manager and the reading of a formula's value.
	/// </summary>
	internal static class RefUtils
	{
		/// <summary>
		/// The culture reference names are compared and lower-cased in.
		/// </summary>
		internal static readonly CultureInfo UltraCalcCulture = CultureInfo.InvariantCulture;

		#region Formulas

		internal static void AddFormulaHelper( IUltraCalcManager calcManager, IUltraCalcFormula formula )
		{
			if ( null != calcManager && null != formula )
				calcManager.AddFormula( formula );
		}

		internal static void RemoveFormulaHelper( IUltraCalcManager calcManager, IUltraCalcFormula formula )
		{
			if ( null != calcManager && null != formula )
				calcManager.RemoveFormula( formula );
		}

		internal static object GetFormulaCalcValue( IUltraCalcReference reference, out bool hasError, IFormatProvider formatProvider )
		{
			string errorText;
			return GetFormulaCalcValue( reference, out hasError, out errorText, formatProvider );
		}

		/// <summary>
		/// The value the calc manager calculated for the reference, after the calculation of the
		/// reference is ensured; an error value gives its text and sets hasError.
		/// </summary>
		internal static object GetFormulaCalcValue( IUltraCalcReference reference, out bool hasError, out string errorText, IFormatProvider formatProvider )
		{
			hasError = false;
			errorText = null;
			if ( null == reference )
				return null;

			UltraGridRefBase gridReference = GetUnderlyingReference( reference ) as UltraGridRefBase;
			IUltraCalcManager calcManager = null != gridReference ? gridReference.Layout.CalcManager : null;
			if ( null != calcManager )
				calcManager.EnsureCalculated( reference, true );

			UltraCalcValue value = reference.Value;
			if ( null == value )
				return null;

			if ( value.IsError )
			{
				hasError = true;
				UltraCalcErrorValue errorValue = value.ToErrorValue( );
				errorText = errorValue.Message;
				return errorValue.ToString( );
			}

			return value.GetResolvedValue( );
		}

		#endregion // Formulas

		#region GetUnderlyingReference

		/// <summary>
		/// The reference a wrapper (an unanchored reference) stands for.
		/// </summary>
		internal static IUltraCalcReference GetUnderlyingReference( IUltraCalcReference reference )
		{
			RefBase refBase = reference as RefBase;
			return null != refBase ? refBase.WrappedReference : reference;
		}

		#endregion // GetUnderlyingReference

		#region Names

		private static bool NameMatches( string referenceName, string name )
		{
			return null != referenceName && null != name
				&& string.Equals( referenceName.ToLower( UltraCalcCulture ), name.ToLower( UltraCalcCulture ) );
		}

		private static UltraCalcReferenceError NotFound( string name )
		{
			return new UltraCalcReferenceError( name, SR.GetString( "LER_Calc_InvalidReference", name ) );
		}

		#endregion // Names

		#region Bands and columns

		/// <summary>
		/// The band's column of the reference name, or null.
		/// </summary>
		internal static UltraGridColumn GetColumn( UltraGridBand band, string name, bool throwIfNotFound )
		{
			if ( null != band )
			{
				foreach ( UltraGridColumn column in band.Columns )
				{
					if ( NameMatches( column.FormulaHolder.ReferenceName, name ) )
						return column;
				}
			}

			if ( throwIfNotFound )
				throw new UltraCalcException( SR.GetString( "LER_Calc_InvalidReference", name ) );

			return null;
		}

		/// <summary>
		/// The layout's band of the reference name whose parent band is the given one (any band when
		/// it is null), or null.
		/// </summary>
		internal static UltraGridBand GetBand( UltraGridLayout layout, UltraGridBand parentBand, string name )
		{
			foreach ( UltraGridBand band in layout.SortedBands )
			{
				if ( NameMatches( band.CalcReferenceName, name ) && ( null == parentBand || band.ParentBand == parentBand ) )
					return band;
			}

			return null;
		}

		internal static BandReference GetBandReference( UltraGridBand band )
		{
			return band.CalcReference;
		}

		internal static IUltraCalcReference GetBandReference( UltraGridLayout layout, string name )
		{
			return GetBandReference( layout, null, name );
		}

		internal static IUltraCalcReference GetBandReference( UltraGridLayout layout, UltraGridBand parentBand, string name )
		{
			UltraGridBand band = GetBand( layout, parentBand, name );
			if ( null == band )
				return NotFound( name );

			return band.CalcReference;
		}

		/// <summary>
		/// The reference of the rows collection when its band is the band of the name.
		/// </summary>
		internal static IUltraCalcReference GetBandRowsReference( UltraGridLayout layout, string name, RowsCollection rows )
		{
			if ( null == rows || ! NameMatches( rows.Band.CalcReferenceName, name ) )
				return NotFound( name );

			return rows.CalcReference;
		}

		/// <summary>
		/// The reference of a name that is no column of the band: an error reference.
		/// </summary>
		internal static IUltraCalcReference CreateMissingColumnReference( UltraGridBand band, string name )
		{
			return new UltraCalcReferenceError( name, SR.GetString( "LER_Calc_InvalidReference", band.CalcReferenceName + "/" + name ) );
		}

		internal static ColumnReference GetColumnReference( UltraGridColumn column )
		{
			return column.CalcReference;
		}

		internal static SummarySettingsReference GetSummarySettingsReference( SummarySettings summary )
		{
			return summary.CalcReference;
		}

		internal static IUltraCalcReference GetSummarySettingsReference( UltraGridBand band, string name )
		{
			SummarySettings summary = FindSummary( band, name );
			if ( null == summary )
				return NotFound( name );

			return summary.CalcReference;
		}

		private static SummarySettings FindSummary( UltraGridBand band, string name )
		{
			if ( band.HasSummaries )
			{
				foreach ( SummarySettings summary in band.Summaries )
				{
					if ( NameMatches( summary.FormulaHolder.ReferenceName, name ) )
						return summary;
				}
			}

			return null;
		}

		#endregion // Bands and columns

		#region Nested references

		internal static NestedColumnReference GetNestedColumnReference( RowsCollection rows, UltraGridColumn column )
		{
			return new NestedColumnReference( rows, column );
		}

		internal static IUltraCalcReference GetNestedBandReference( RowsCollection rows, string name )
		{
			UltraGridBand band = GetBand( rows.Layout, rows.Band, name );
			if ( null == band )
				return NotFound( name );

			return new NestedBandReference( rows, band );
		}

		internal static IUltraCalcReference GetNestedSummarySettingsReference( RowsCollection rows, SummarySettingsReference summaryReference )
		{
			return new NestedSummarySettingsReference( rows, summaryReference );
		}

		internal static IUltraCalcReference GetSummaryValueReference( RowsCollection rows, string name )
		{
			SummarySettings summary = FindSummary( rows.Band, name );
			if ( null == summary )
				return NotFound( name );

			return GetSummaryValueReference( rows, summary );
		}

		internal static IUltraCalcReference GetSummaryValueReference( RowsCollection rows, SummarySettings summary )
		{
			SummaryValue summaryValue = rows.SummaryValues[ summary ];
			if ( null == summaryValue )
				return NotFound( summary.Key );

			return summaryValue.CalcReference;
		}

		#endregion // Nested references

		#region Rows and cells

		internal static IUltraCalcReference GetCellReference( UltraGridRow row, UltraGridColumn column )
		{
			return row.Cells[ column ].CalcReference;
		}

		internal static IUltraCalcReference GetRowReference( UltraGridRow row )
		{
			if ( null == row )
				return new UltraCalcReferenceError( string.Empty, SR.GetString( "LER_Calc_InvalidReference", string.Empty ) );

			return row.CalcReference;
		}

		internal static IUltraCalcReference GetRowReference( RowsCollection rows, int index, string name )
		{
			UltraGridRow row = GetRow( rows, index );
			if ( null == row )
				return NotFound( name + "(" + index + ")" );

			return row.CalcReference;
		}

		/// <summary>
		/// The reference of the row the given number of rows after (or before) the row.
		/// </summary>
		internal static IUltraCalcReference GetRowRelativeReference( UltraGridRow row, int offset, string name )
		{
			UltraGridRow target = GetRow( row.ParentCollection, GetRowCalcIndex( row ) + offset );
			if ( null == target )
				return NotFound( name );

			return target.CalcReference;
		}

		/// <summary>
		/// The reference of the first row of the band in the rows whose cells match the name-value
		/// pairs of the identifier.
		/// </summary>
		internal static IUltraCalcReference FindRowReference( RowsCollection rows, UltraGridBand band, string identifier, string name )
		{
			string errorText;
			RefParser.NameValuePair[] pairs = RefParser.ParseNameValuePairs( identifier, out errorText );
			if ( null != errorText )
				return new UltraCalcReferenceError( name, errorText );

			foreach ( UltraGridRow row in rows )
			{
				if ( row.Band == band && DoesRowMatchCriteria( row, pairs ) )
					return row.CalcReference;
			}

			return NotFound( name + "(" + identifier + ")" );
		}

		/// <summary>
		/// The group-by row of the rows whose value's text is the identifier.
		/// </summary>
		internal static UltraGridGroupByRow FindGroupByRow( RowsCollection rows, string identifier )
		{
			foreach ( UltraGridRow row in rows )
			{
				UltraGridGroupByRow groupByRow = row as UltraGridGroupByRow;
				if ( null != groupByRow && ValueMatches( groupByRow.Value, identifier ) )
					return groupByRow;
			}

			return null;
		}

		/// <summary>
		/// Whether the row's values match each name-value pair: a group-by row's value for its
		/// column's name, else the cell value of the column of the name.
		/// </summary>
		internal static bool DoesRowMatchCriteria( UltraGridRow row, RefParser.NameValuePair[] pairs )
		{
			if ( null == pairs )
				return true;

			UltraGridGroupByRow groupByRow = row as UltraGridGroupByRow;
			foreach ( RefParser.NameValuePair pair in pairs )
			{
				object value;
				if ( null != groupByRow )
				{
					if ( ! NameMatches( groupByRow.Column.FormulaHolder.ReferenceName, pair.Name ) )
						return false;

					value = groupByRow.Value;
				}
				else
				{
					UltraGridColumn column = GetColumn( row.Band, pair.Name, false );
					if ( null == column )
						return false;

					value = row.GetCellValue( column );
				}

				if ( ! ValueMatches( value, pair.Value ) )
					return false;
			}

			return true;
		}

		private static bool ValueMatches( object value, string text )
		{
			string valueText = null == value || value is DBNull ? string.Empty : Convert.ToString( value, UltraCalcCulture );
			return string.Equals( valueText, text ?? string.Empty, StringComparison.OrdinalIgnoreCase );
		}

		internal static UltraGridRow GetRow( RowsCollection rows, int index )
		{
			return null != rows && rows.Count > 0 ? GetRow( rows, index, rows.Band.FormulaRowIndexSourceResolved ) : null;
		}

		/// <summary>
		/// The row of the calc index: its position in the rows, its index in the data list or its
		/// visible index, as the index source says.
		/// </summary>
		internal static UltraGridRow GetRow( RowsCollection rows, int index, FormulaRowIndexSource rowIndexType )
		{
			if ( null == rows || index < 0 )
				return null;

			if ( FormulaRowIndexSource.ListIndex == rowIndexType || FormulaRowIndexSource.VisibleIndex == rowIndexType )
			{
				foreach ( UltraGridRow row in rows )
				{
					if ( GetRowCalcIndex( row, rowIndexType ) == index )
						return row;
				}

				return null;
			}

			return index < rows.Count ? rows[ index ] : null;
		}

		internal static int GetRowCalcIndex( UltraGridRow row )
		{
			return GetRowCalcIndex( row, row.Band.FormulaRowIndexSourceResolved );
		}

		internal static int GetRowCalcIndex( UltraGridRow row, FormulaRowIndexSource rowIndexType )
		{
			switch ( rowIndexType )
			{
				case FormulaRowIndexSource.ListIndex:
					return row.ListIndex;
				case FormulaRowIndexSource.VisibleIndex:
					return row.VisibleIndex;
				default:
					return row.Index;
			}
		}

		#endregion // Rows and cells

		#region InsertGroupByColumnTuples

		internal static List<RefTuple> InsertGroupByColumnTuples( UltraGridLayout layout, RefParser rp )
		{
			return InsertGroupByColumnTuples( layout, rp, null );
		}

		/// <summary>
		/// The reference's tuples with a tuple of each group-by column of a grouped band after the
		/// band's tuple, where the reference does not name the group-by level itself; the summary
		/// band, when given, is the band whose group-by levels a summary's tuple stands under.
		/// </summary>
		internal static List<RefTuple> InsertGroupByColumnTuples( UltraGridLayout layout, RefParser rp, UltraGridBand summaryBand )
		{
			if ( null == rp )
				return null;

			List<RefTuple> tuples = new List<RefTuple>( );
			UltraGridBand band = null;
			for ( int i = 0; i < rp.TupleCount; i++ )
			{
				RefTuple tuple = rp[ i ];
				tuples.Add( tuple );
				if ( RefTuple.RefType.Identifier != tuple.Type )
					continue;

				UltraGridBand tupleBand = null;
				if ( null == band )
				{
					tupleBand = GetBand( layout, null, tuple.Name );
					if ( null == tupleBand && tuples.Count == 1 )
						continue;
				}
				else
				{
					UltraGridColumn column = GetColumn( band, tuple.Name, false );
					if ( null != column && column.IsChaptered )
						tupleBand = GetBand( layout, band, tuple.Name );
				}

				if ( null == tupleBand )
					continue;

				band = tupleBand;
				if ( ! band.HasGroupBySortColumns || ( null != summaryBand && band != summaryBand && ! summaryBand.IsDescendantOfBand( band ) ) )
					continue;

				int next = i + 1;
				foreach ( UltraGridColumn column in band.SortedColumns )
				{
					if ( ! column.IsGroupByColumn )
						break;

					if ( next < rp.TupleCount && NameMatches( column.FormulaHolder.ReferenceName, rp[ next ].Name ) )
					{
						tuples.Add( rp[ next ] );
						i = next++;
						continue;
					}

					RefTuple groupByTuple = new RefTuple( column.FormulaHolder.ReferenceName );
					groupByTuple.Scope = RefTuple.RefScope.All;
					tuples.Add( groupByTuple );
				}
			}

			return tuples;
		}

		#endregion // InsertGroupByColumnTuples
	}
}
