using System;
using System.Linq;
using System.Text;

using Infragistics.Win.CalcEngine;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	internal class RowsCollectionReference : UltraGridRefBase
	{
		#region Private Members

		private RowsCollection rows;
		private int parserInstanceVersion;
		internal int resyncEventCounter;
		internal int resyncEventSuspended;
		#endregion // Private Members

		#region Constructor

		internal RowsCollectionReference( RowsCollection rows )
			: base( rows.Layout, rows )
		{
			this.rows = rows;
		}

		#endregion // Constructor

		#region BumpParserInstanceVersion

		internal void BumpParserInstanceVersion( )
		{
			this.parserInstanceVersion++;
		}

		#endregion // BumpParserInstanceVersion

		#region ParserInstanceVersion

		/// <summary>
		/// The version adds up this collection's counter and the counters of every ancestor rows
		/// collection. Bumping any ancestor therefore changes the value seen by all of its
		/// descendants.
		/// </summary>
		internal override int ParserInstanceVersion
		{
			get 
			{
				int parserInstanceVersion = this.parserInstanceVersion;
				RowsCollection rows = this.Rows;
				while ( rows.ParentRow != null )
				{
					rows = rows.ParentRow.ParentCollection;
					parserInstanceVersion += rows.CalcReference.parserInstanceVersion;
				}
				return parserInstanceVersion;
			}
		}

		#endregion // ParserInstanceVersion

		#region Rows

		internal RowsCollection Rows
		{
			get
			{
				return this.rows;
			}
		}

		#endregion // Rows

		#region Band

		internal UltraGridBand Band
		{
			get
			{
				return this.Rows.Band;
			}
		}

		#endregion // Band

		#region BandContext

		internal override UltraGridBand BandContext
		{
			get
			{
				return this.Rows.Band;
			}
		}

		#endregion // BandContext

		#region IUltraCalcReference Members

		public override string ElementName
		{
			get
			{
				return this.Band.CalcReferenceName;
			}
		}

		private string GroupByColumnReferenceName
		{
			get
			{
				UltraGridColumn groupByColumn = this.Rows.GroupByColumn;
				if ( groupByColumn == null )
					return null;
				return groupByColumn.FormulaHolder.NormalizedCalcReferenceName;
			} 
		}

		public override RefBase BaseParent
		{
			get
			{
				if ( this.Rows.ParentRow == null )
					return this.Band.Layout.CalcReference;
				return this.Rows.ParentRow.CalcReference;
			}
		}

		public override IUltraCalcReference FindItem( string name )
		{
			UltraGridColumn column = RefUtils.GetColumn( this.Band, name, false );
			if ( column == null )
				return RefUtils.CreateMissingColumnReference( this.Band, name );

			if ( column.IsChaptered )
			{
				return RefUtils.GetNestedBandReference( this.Rows, name );
			}

			return RefUtils.GetNestedColumnReference( this.Rows, column );
		}

		public override IUltraCalcReference FindSummaryItem( string name )
		{
			return RefUtils.GetSummaryValueReference( this.Rows, name );
		}

		public override IUltraCalcReference FindItem( string name, string index )
		{
			// cell references of the form bandref.rowref.columnref
			if ( this.Rows.IsGroupByRows && string.Compare( this.GroupByColumnReferenceName, name, true ) == 0 )
			{
				return RefUtils.GetRowReference( RefUtils.FindGroupByRow( this.Rows, index ) );
			}

			// no support for a second index specifier on normal cell references
			//
			return FindItem( name );
		}

		public override IUltraCalcReference FindItem( string name, int index, bool isRelative )
		{
			// cell references of the form bandref.rowref.columnref
			if ( this.Rows.IsGroupByRows && string.Compare( this.GroupByColumnReferenceName, name, true ) == 0 )
			{
				// A relative index has no meaning for picking a group-by row, so an error
				// reference is returned.
				if ( isRelative )
					return new UltraCalcReferenceError( name, SR.GetString("LER_Calc_RelativeIndexInvalid") );

				return RefUtils.GetRowReference( this.Rows, index, name );
			}

			// no support for a second index specifier on normal cell references
			//
			return FindItem( name );
		}

		public override IUltraCalcReference FindAll( string name )
		{
			return FindItem( name );
		}

		private static IUltraCalcReference ResolveReferenceHelperHelper( RefTuple referenceTuple, UltraGridRefBase reference, ResolveReferenceType resolveReferenceType, RowsCollection rows, UltraGridRow rowContext )
		{
			// The tuple counts as marked when any tuple in the parsed reference is marked. Under
			// Normal resolution, an unmarked last tuple in a marked reference is returned
			// unresolved.
			bool markedReference = referenceTuple.Marked;
			if ( !markedReference )
			{
				foreach ( RefTuple tuple in reference.ParsedReference )
				{
					if ( tuple.Marked )
					{
						markedReference = true;
						break;
					}
				}
			}

			if ( markedReference == true && referenceTuple.Marked == false && resolveReferenceType == ResolveReferenceType.RightHandSide )
				return reference;

			// NOTE: for regular column references (not summary settings) we can't be here if the
			// reference.BandContext != rows.Band, since those cases have already been resolved into a 
			// nesting column reference by the caller
			//
			if ( reference is ColumnReference )
			{
				UltraGridColumn column = ( ( ColumnReference ) reference ).Column;
				IUltraCalcReference columnReference = null;
				// A left-hand-side reference that is marked always resolves to the whole column,
				// whatever scope it was written with.
				switch ( resolveReferenceType == ResolveReferenceType.LeftHandSide && markedReference == true ? RefTuple.RefScope.All : referenceTuple.Scope )
				{
					case RefTuple.RefScope.Any:
						if ( rowContext == null || rowContext.Band != column.Band )
							columnReference = RefUtils.GetNestedColumnReference( rows, column );
						else
							columnReference = RefUtils.GetCellReference( rowContext, column );
						break;
					case RefTuple.RefScope.Index:
						// The index counts cells through the nested column reference's
						// enumeration. When the index is out of range, the loop ends and null is
						// returned.
						RefBase nestedColumnReference = RefUtils.GetNestedColumnReference( rows, column );
						int nestedColumnReferenceIndex = 0;
						foreach ( IUltraCalcReference nestedCellReference in nestedColumnReference.References )
						{
							if ( nestedColumnReferenceIndex == referenceTuple.ScopeIndex )
							{
								return nestedCellReference;
							}
							nestedColumnReferenceIndex++;
						}
						break;
					case RefTuple.RefScope.RelativeIndex:
						{
							IUltraCalcReference rowReference = rowContext == null || rowContext.Band != column.Band ? RefUtils.GetNestedColumnReference( rows, column ) :
								RefUtils.GetRowRelativeReference( rowContext, referenceTuple.ScopeIndex, null );
							
							if ( rowReference is RowReferenceBase )
								columnReference = RefUtils.GetCellReference( ( ( RowReferenceBase ) rowReference ).Row, column );
							else
								return rowReference;
						}
						break;
					case RefTuple.RefScope.Identifier:
						// FindRowReference expects the band of the collection of rows the row belongs to.
						// 
						IUltraCalcReference refByIdRowReference = RefUtils.FindRowReference( rows, rows.Band, referenceTuple.ScopeID, null );
						if ( refByIdRowReference is RowReferenceBase )
						{
							columnReference = RefUtils.GetCellReference( ( ( RowReferenceBase ) refByIdRowReference ).Row, column );
						}
						else
							return refByIdRowReference;
						break;
					case RefTuple.RefScope.SummaryValue:
						break;
					case RefTuple.RefScope.All:
						columnReference = RefUtils.GetNestedColumnReference( rows, column );
						break;
				}
				return columnReference;
			}
			else // referencing a summary
			{
				SummarySettingsReference summaryReference = ( SummarySettingsReference ) reference;
				// Under right-hand side resolution a summary is always taken from the top-level rows
				// collection, not from the current rows.
				if ( resolveReferenceType == ResolveReferenceType.RightHandSide )
					return RefUtils.GetNestedSummarySettingsReference( rows.TopLevelRowsCollection, summaryReference );
				else
				{
					if ( rows.Band != summaryReference.Summary.Band )
					{
						return RefUtils.GetNestedSummarySettingsReference( rows, summaryReference );
					}
					else
						return RefUtils.GetSummaryValueReference( rows, summaryReference.Summary );
				}
			}
		}

		internal IUltraCalcReference ResolveReferenceHelper( IUltraCalcReference inReference, ResolveReferenceType referenceType, UltraGridRow rowContext )
		{
			RefUnAnchored unAnchoredReference = inReference as RefUnAnchored;
			UltraGridRefBase reference = unAnchoredReference == null ? inReference as UltraGridRefBase : unAnchoredReference.WrappedReference as UltraGridRefBase;

			if ( reference is RangeReference )
			{
				RangeReference rangeReference = ( RangeReference )reference;

				return rangeReference.GetResolvedRangeReference( this.rows, rowContext );
			}

			RefParser parsedReference = unAnchoredReference == null ? ( reference == null ? null : reference.ParsedReference ) : unAnchoredReference.RelativeReference;

			// The value is captured before any use, because the group-level branch tests the
			// original row context.
			bool rowContextIsNull = rowContext == null;

			try
			{
				RefTuple lastTuple = parsedReference == null ? null : parsedReference.LastTuple;
				if ( lastTuple != null )
				{
					if ( reference is ColumnReference ||
						reference is SummarySettingsReference )
					{
						UltraGridBand band = reference is ColumnReference ? ( ( ColumnReference ) reference ).Column.Band : ( ( SummarySettingsReference ) reference ).Summary.Band;

						// If we are referencing something from another band then
						if ( band != this.Band )
						{
							// If we are referencing an ancestor band, resolve relative to the
							// matching parent row
							//
							if ( this.Band.IsDescendantOfBand( band ) )
							{
								// Walks up to the parent row that belongs to the referenced
								// ancestor band. A cross-band reference resolves against that row
								// and its sibling rows.
								UltraGridRow currentRow = this.rows.ParentRow;
								while ( currentRow != null && band != currentRow.Band )
									currentRow = currentRow.ParentRow;

								IUltraCalcReference resolvedRef = ResolveReferenceHelperHelper( lastTuple, reference, referenceType, currentRow.ParentCollection, currentRow );
								return resolvedRef is UltraCalcReferenceError ? new UltraCalcReferenceError( parsedReference.ToString( ), ( ( UltraCalcReferenceError )resolvedRef ).Message ) : resolvedRef;
							}
							else
							{
								RowsCollection startRows = null;
								if ( band.IsDescendantOfBand( this.Band ) )
								{
									if ( rowContext != null )
									{
										UltraGridBand testBand = band;
										// This finds the child band directly under this band on
										// the path to the referenced descendant band, so that its
										// rows can be taken from the context row.
										while ( this.Band != testBand.ParentBand )
											testBand = testBand.ParentBand;
										startRows = rowContext.ChildBands[testBand].Rows;
									}
									else
										startRows = this.Rows;
								}
								else
								{
									// A band from another layout cannot be resolved here.
									// Returning null lets ResolveReference fall back to the base
									// implementation.
									if ( band.Layout != this.Layout )
										return null;

									UltraGridBand testBand = band;
									while ( this.Band.ParentBand != testBand.ParentBand )
										testBand = testBand.ParentBand;

									startRows = this.Rows.TopLevelRowsCollection.ParentRow.ChildBands[testBand].Rows;
								}

								// Pass null for the row context so that relative references are not
								// resolved relative to a row of another band.
								//
								IUltraCalcReference resolvedRef = ResolveReferenceHelperHelper( lastTuple, reference, referenceType, startRows, null );
								return resolvedRef is UltraCalcReferenceError ? new UltraCalcReferenceError( parsedReference.ToString( ), ( ( UltraCalcReferenceError )resolvedRef ).Message ) : resolvedRef;
							}
						}
							// If we are referencing a cell column or summary of our band 
							// then resolve relative references relative to the top level band
							//
						else
						{
							RowsCollection testRows = this.Rows;

							if ( ( reference is ColumnReference && ( RefTuple.RefScope.All == lastTuple.Scope || rowContextIsNull && RefTuple.RefScope.Any == lastTuple.Scope ) ) || reference is SummarySettingsReference )
							{
								if ( parsedReference != null && parsedReference.IsRelative )
								{
									// The first Parent tuple refers to this rows collection. Each
									// further Parent tuple moves up one parent row.
									bool first = false;
									foreach ( RefTuple refScope in parsedReference )
									{
										if ( RefTuple.RefType.Parent != refScope.Type )
											break;

										if ( false == first )
										{
											first = true;
											continue;
										}

										// A relative reference that climbs above the root rows
										// collection is invalid.
										if ( null == testRows.ParentRow )
										{
											return new UltraCalcReferenceError( inReference.AbsoluteName, "Invalid reference." );
										}

										testRows = testRows.ParentRow.ParentCollection;
									}

									if ( testRows.Band != this.Band )
										return new UltraCalcReferenceError( parsedReference.ToString( ), "Invalid reference." );
								}
								else if ( reference is GroupLevelSummarySettingsReference )
								{
									// find the outermost rowscollection grouped by the same column
									GroupLevelSummarySettingsReference summaryRef = ( GroupLevelSummarySettingsReference )reference;
									RowsCollection tempRows = testRows;
									// The loop climbs through group-by parents until it reaches
									// the rows grouped by the summary's column. If no such
									// grouping is found, a nested summary reference over the
									// current rows is used.
									for ( ; ( tempRows.ParentRow is UltraGridGroupByRow ) && summaryRef.ParentReference.GroupByColumn != ( (UltraGridGroupByRow)tempRows.ParentRow ).Column; tempRows = tempRows.ParentRow.ParentCollection ) 
									{ }

									if ( tempRows.ParentRow == null || !tempRows.ParentRow.IsGroupByRow )
									{
										IUltraCalcReference nestedRef = RefUtils.GetNestedSummarySettingsReference( testRows, ( GroupLevelSummarySettingsReference )reference );
										return nestedRef;
									}
									testRows = tempRows;
								}
								else
								{
									testRows = testRows.TopLevelRowsCollection;
								}
							}

							IUltraCalcReference resolvedRef = ResolveReferenceHelperHelper( lastTuple, reference, referenceType, testRows, rowContext );
							return resolvedRef is UltraCalcReferenceError ? new UltraCalcReferenceError( parsedReference.ToString( ), ( ( UltraCalcReferenceError )resolvedRef ).Message ) : resolvedRef;
						}
					}
				}
			}
			catch ( Exception )
			{
				return new UltraCalcReferenceError( parsedReference.ToString(), "Invalid reference." );
			}

			// A null result makes ResolveReference fall back to the base implementation.
			return null;
		}

		// If ResolveReferenceHelper can't resolve the reference, fall back to the base implementation.
		//
		public override IUltraCalcReference ResolveReference( IUltraCalcReference reference, ResolveReferenceType referenceType )
		{
			IUltraCalcReference resolvedReference = this.ResolveReferenceHelper( reference, referenceType, null );

			if ( resolvedReference != null )
			{
				return resolvedReference;
			}
			return base.ResolveReference( reference, referenceType );
		}

		public override bool IsDisposedReference
		{
			get
			{
				if ( this.rows == null || !this.rows.IsStillValid )
					return true;

				// we can't use the parent's band context as this may not be valid.. so just check the parent's IsDisposed.
				// 
				return this.rows.ParentRow != null ? this.rows.ParentRow.CalcReference.IsDisposedReference : false;
			}
		}

		#endregion // IUltraCalcReference Members

		#region GetHashCode

		public override int GetHashCode()
		{
			return this.rows.GetHashCode();
		}

		#endregion // GetHashCode

		#region Equals

		public override bool Equals( object obj )
		{
			if ( obj is RefUnAnchored )
				return obj.Equals( this );

			RowsCollectionReference rowsReference = obj as RowsCollectionReference;
			if ( rowsReference != null )
				return this.rows == rowsReference.rows;

			return false;
		}

		#endregion // Equals

		#region ContainsReferenceHelper

		// A reference back to the same band does not by itself imply that it is a properly
		// subset reference.

		protected override bool ContainsReferenceHelper( IUltraCalcReference inReference, bool isProperSubset )
		{
			RefBase reference = inReference as RefBase;

			UltraGridRefBase underlyingRef = RefUtils.GetUnderlyingReference( reference ) as UltraGridRefBase;

			// Proper subsets mean it has to be defined in a band that is a descendant of the calls band
			// so there is no way that it could be a ColumnRef or a BandReference because these are
			// always going to be defined in the same band as the calc.
			//
			if ( isProperSubset )
			{
				if ( reference is ColumnReference
					|| reference is BandReference )
				{
					return false;
				}
			}

			// Now Include (containment means same band or proper subsets)

			// If the reference is either a ColumnRef or a BandRef, a quick test is to determine if they
			// belong to the same band.  If they do, it automatically implies that the reference
			// could be formulized for those rows.
			//
			if ( !isProperSubset )
			{
				if ( underlyingRef is ColumnReference
					|| underlyingRef is BandReference )
				{
					UltraGridBand thisBand = this.Band;
					UltraGridBand refBand = underlyingRef.BandContext;

					if ( refBand != null && thisBand != null )
						return refBand.IsTrivialDescendantOf( thisBand );

					return false;
				}
			}

			// If the reference is a summary reference, then we have to gauge whether or not
			// the rows that it was created for are a subset of those we want to test it against. 
			//
			if ( underlyingRef is NestedSummarySettingsReference )
			{
				// A nested summary is contained when its rows collection is these rows or lies
				// under them.
				return ( ( NestedSummarySettingsReference )underlyingRef ).Rows.IsTrivialDescendantOf( this.Rows );
			}

			return base.ContainsReferenceHelper( inReference, isProperSubset );
		}
		#endregion
	}
}
