/*
 * Serves as the calc-engine reference for one grid band. It resolves names in a formula to column,
 * chaptered-band, missing-column or summary references, and treats any index specifier as if it
 * were absent. Column lookups by normalized calc name are cached, and the cache is rebuilt when
 * the band's ColumnsVersion changes. It also keeps one group-level summary reference for each
 * summary and each leading group-by column. That set is rebuilt whenever the group-by hierarchy or
 * summaries version moves on, and a nesting counter can hold the rebuild back. Equality and
 * hashing follow the band.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Infragistics.Win.CalcEngine;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// An ultra calc reference that represents an ultragridband.
	/// </summary>
	internal class BandReference : UltraGridRefBase
	{
		#region Private Members

		/// <summary>
		/// The band this reference stands for; GetHashCode and Equals both compare on it.
		/// </summary>
		private UltraGridBand band;
		/// <summary>
		/// Maps each column's normalized calc reference name to the column and is read only through
		/// the property below.
		/// </summary>
		private Hashtable columnsByNormalizedCalcReferenceName;
		/// <summary>
		/// Group-level summary references, one per summary per leading group-by column, in that
		/// nesting order; null when the band is not grouped or no reference was built.
		/// </summary>
		private List<GroupLevelSummarySettingsReference> groupLevelRelatedReferences;
		/// <summary>
		/// Nesting depth of Suspend calls; each Resume call takes one off.
		/// </summary>
		private int suspendVerifyGroupLevelSummaryFormulas_Counter;

		/// <summary>
		/// These -1 values mark "not yet verified" and are compared against the band's own version
		/// counters.
		/// </summary>
		private int verifiedColumnsVersion = -1;
		internal int verifiedSummariesVersion = -1;
		private int verifiedGroupByHierarchyVersion = -1;
		#endregion // Private Members

		#region Constructor

		internal BandReference( UltraGridBand band )
			: base( band.Layout, band )
		{
			this.band = band;
		}

		#endregion // Constructor

		#region Band

		internal UltraGridBand Band
		{
			get
			{
				return this.band;
			}
		}

		#endregion // Band

		#region ColumnsByNormalizedCalcReferenceName

		private Hashtable ColumnsByNormalizedCalcReferenceName
		{
			get
			{
				// Rebuilds the whole map once the column set has changed; if two columns share a
				// normalized name, the later one overwrites the earlier.
				if ( this.columnsByNormalizedCalcReferenceName == null || this.verifiedColumnsVersion != this.band.ColumnsVersion )
				{
					this.columnsByNormalizedCalcReferenceName = new Hashtable( );
					foreach ( UltraGridColumn column in this.band.Columns )
					{
						string normalizedCalcReferenceName = column.FormulaHolder.NormalizedCalcReferenceName;
						this.columnsByNormalizedCalcReferenceName[normalizedCalcReferenceName] = column;
						this.verifiedColumnsVersion = this.band.ColumnsVersion;
					}
				}

				return this.columnsByNormalizedCalcReferenceName;
			}
		}

		#endregion // ColumnsByNormalizedCalcReferenceName

		#region GetColumnFromNormalizedCalcReferenceName

		internal UltraGridColumn GetColumnFromNormalizedCalcReferenceName( string normalizedCalcReferenceName )
		{
			// Gives null for a name with no column, because the Hashtable indexer returns null for
			// a missing key and the cast uses "as".
			return this.ColumnsByNormalizedCalcReferenceName[normalizedCalcReferenceName] as UltraGridColumn;
		}

		#endregion // GetColumnFromNormalizedCalcReferenceName

		#region SuspendVerifyGroupLevelSummaryFormulas

		internal void SuspendVerifyGroupLevelSummaryFormulas()
		{
			this.suspendVerifyGroupLevelSummaryFormulas_Counter++;
		}

		#endregion // SuspendVerifyGroupLevelSummaryFormulas

		#region IsVerifyGroupLevelSummaryFormulasSuspended

		private bool IsVerifyGroupLevelSummaryFormulasSuspended
		{
			get { return this.suspendVerifyGroupLevelSummaryFormulas_Counter > 0; }
		}

		#endregion // IsVerifyGroupLevelSummaryFormulasSuspended

		#region ResumeVerifyGroupLevelSummaryFormulas

		/// <summary>
		/// A call with no matching Suspend does nothing. Verification runs only when the count
		/// falls to zero and verifyOnResume is true: after two suspends, only the second
		/// Resume(true) verifies.
		/// </summary>
		internal void ResumeVerifyGroupLevelSummaryFormulas( bool verifyOnResume )
		{
			if ( this.IsVerifyGroupLevelSummaryFormulasSuspended )
			{
				this.suspendVerifyGroupLevelSummaryFormulas_Counter--;

				if ( this.IsVerifyGroupLevelSummaryFormulasSuspended == false &&
					verifyOnResume )
					this.VerifyGroupLevelSummaryFormulas();
			}
		}

		#endregion // ResumeVerifyGroupLevelSummaryFormulas

		#region VerifyGroupLevelSummaryFormulas

		internal void VerifyGroupLevelSummaryFormulas()
		{
			int gbhVersion = this.Band.GroupByHierarchyVersion;
			// A band with no summaries counts as summaries version 0.
			int summariesVersion = this.Band.HasSummaries ? this.Band.Summaries.SummariesVersion : 0;
			if (this.verifiedGroupByHierarchyVersion == gbhVersion &&
				this.verifiedSummariesVersion == summariesVersion)
				return;

			// This check comes before the versions are recorded, so a call made while suspended
			// leaves them stale and the next call still rebuilds.
			if (this.IsVerifyGroupLevelSummaryFormulasSuspended)
				return;

			// True when only the summaries changed and the grouping did not, which is the one case
			// where existing references may be reused.
			bool fullyVerified = this.verifiedGroupByHierarchyVersion == gbhVersion;
			this.verifiedGroupByHierarchyVersion = gbhVersion;
			this.verifiedSummariesVersion = summariesVersion;

			IUltraCalcManager calcManager = this.CalcManager;

			// With no calc manager, or with notifications suspended, references are still rebuilt
			// but nothing is registered or unregistered.
			bool suspended = calcManager == null || this.Layout.CalcManagerNotificationsSuspended;

			List<GroupLevelSummarySettingsReference> keepers = new List<GroupLevelSummarySettingsReference>();
			if ( this.groupLevelRelatedReferences != null )
			{
				List<GroupLevelSummarySettingsReference> oldReferences = this.groupLevelRelatedReferences;
				this.groupLevelRelatedReferences = null;

				foreach ( GroupLevelSummarySettingsReference reference in oldReferences )
				{
					if ( reference != null )
					{
						// A reference is kept when its summary is still in the band and its
						// formula text matches the summary's, with a null formula counted as
						// empty.
						if ( fullyVerified && this.Band.Summaries.Contains( reference.Summary ) )
						{
							string referenceFormulaString = reference.Formula == null ? string.Empty : reference.Formula.FormulaString;
							string summaryFormulaString = reference.Summary.Formula == null ? string.Empty : reference.Summary.Formula;
							if (referenceFormulaString == summaryFormulaString)
							{
								keepers.Add(reference);
								continue;
							}
						}

						if (reference.Formula != null && suspended == false)
							RefUtils.RemoveFormulaHelper(calcManager, reference.Formula);

						// A reference that is not kept has its formula removed and is marked
						// disposed.
						reference.InternalSetIsDisposed(true);
					}
                    if (suspended == false)
						calcManager.RemoveReference( reference );
				}
			}
			// When the band is no longer grouped, the list stays null after the old references are
			// discarded.
			if ( this.band.HasGroupBySortColumns )
			{
				this.groupLevelRelatedReferences = new List<GroupLevelSummarySettingsReference>();
				foreach ( SummarySettings summary in this.band.Summaries )
				{
					UltraGridRefBase parentReference = this;
					for ( int i = 0; i < this.band.SortedColumns.Count; i++ )
					{
						UltraGridColumn column = this.band.SortedColumns[i];
						// Only the leading run of group-by sort columns gives rise to group
						// levels.
						if ( !column.IsGroupByColumn )
							break;
						GroupLevelSummarySettingsReference reference = null;
						if ( fullyVerified == true && keepers != null )
						{
							for (int refIndex = 0; refIndex < keepers.Count; refIndex++ )
							{
								GroupLevelSummarySettingsReference existingReference = keepers[refIndex];
								if ( existingReference !=null && existingReference.Summary == summary && existingReference.GroupByColumn == column )
								{
									// Clears the matched keeper so the same reference cannot be
									// claimed twice.
									keepers[refIndex] = null;
									reference = existingReference;
									break;
								}
							}
						}
						
						if ( reference == null )
						{
							// The new GroupLevelReference nests under the previous parent, so the
							// second group-by level hangs below the first.
							parentReference = new GroupLevelReference( parentReference, column );
							reference = new GroupLevelSummarySettingsReference( (GroupLevelReference)( parentReference ), summary );
						}
						this.groupLevelRelatedReferences.Add( reference );
					}
				}
				// Each reference is added to the calc manager before its summary's formula is
				// registered on it.
				if ( suspended == false )
				{
					foreach ( object reference in this.groupLevelRelatedReferences )
					{
						GroupLevelSummarySettingsReference formulaReference = reference as GroupLevelSummarySettingsReference;
						if ( formulaReference != null )
						{
							calcManager.AddReference( formulaReference );
							formulaReference.EnsureFormulaRegistered( formulaReference.Summary.Formula );
						}
					}
				}
				// An empty list becomes null, so callers only need to test for null.
				if ( this.groupLevelRelatedReferences.Count <=0)
					this.groupLevelRelatedReferences = null;

			}
		}

		#endregion // VerifyGroupLevelSummaryFormulas

		#region GetSummarySettingsReference

		internal SummarySettingsReference GetSummarySettingsReference( SummaryValue summaryValue )
		{
			// When the parent row is not a group-by row, such as for top-level rows, the column is
			// null.
			UltraGridColumn groupByColumn = ( summaryValue.ParentRows.ParentRow as UltraGridGroupByRow )?.Column;
			return this.GetSummarySettingsReference( summaryValue.SummarySettings, groupByColumn );
		}

		internal SummarySettingsReference GetSummarySettingsReference( SummarySettings summary, UltraGridColumn groupByColumn )
		{
			// Verifies first so that the search runs over a current list.
			this.VerifyGroupLevelSummaryFormulas();
			if ( this.groupLevelRelatedReferences != null )
			{
				foreach ( GroupLevelSummarySettingsReference reference in this.groupLevelRelatedReferences )
				{
					if ( reference.Summary == summary && groupByColumn == reference.GroupByColumn )
						return reference;
				}
			}
			// A summary outside any group-by level falls back to its band-level reference, while
			// an unmatched group-level request returns null.
			if ( groupByColumn == null )
				return RefUtils.GetSummarySettingsReference( summary );
			return null;
		}

		#endregion // GetSummarySettingsReference

		#region IUltraCalcReference Members

		public override string ElementName
		{
			get
			{
				return this.Band.CalcReferenceName;
			}
		}

		public override RefBase BaseParent
		{
			get
			{ 
				// The reference of a root band has the layout's reference as its parent.
				if ( this.Band.ParentBand == null )
					return this.Layout.CalcReference;
				else
					return this.Band.ParentBand.CalcReference;
			}
		}

		public override IUltraCalcReference FindItem( string name )
		{
			// An unknown name yields a missing-column reference rather than null, and a chaptered
			// column resolves to the reference of the child band.
			UltraGridColumn column = RefUtils.GetColumn( this.Band, name, false );
			if ( column == null )
				return RefUtils.CreateMissingColumnReference( this.Band, name );

			if ( column.IsChaptered )
			{
				return RefUtils.GetBandReference( this.Layout, name );
			}

			return RefUtils.GetColumnReference( column );
		}

		public override IUltraCalcReference FindSummaryItem( string name )
		{
			return RefUtils.GetSummarySettingsReference( this.Band, name );
		}

		public override IUltraCalcReference FindItem( string name, string index )
		{
			// The index specifier is ignored for band references.
			//
			return FindItem( name );
		}

		public override IUltraCalcReference FindItem( string name, int index, bool isRelative )
		{
			return FindItem( name );
		}

		public override IUltraCalcReference FindAll( string name )
		{
			return FindItem( name );
		}

		public override bool IsDisposedReference
		{
			get
			{
				// The reference counts as disposed once its band is null or no longer valid.
				return this.band == null ? true : !this.band.IsStillValid;
			}
		}

		public override IUltraCalcReference[] GetChildReferences( ChildReferenceType referenceType )
		{
			List<IUltraCalcReference> childReferences = new List<IUltraCalcReference>( );
			if ( this.Layout != null && this.Band != null && !this.IsDisposedReference )
			{
				foreach ( UltraGridColumn col in this.Band.Columns )
				{
					if ( !col.Disposed && col.CalcReference != null )
						childReferences.Add( col.CalcReference );
				}
				if ( this.Band.HasSummaries )
				{
					foreach(SummarySettings summary in this.Band.Summaries)
					{
						if ( !summary.Disposed && summary.CalcReference != null )
							childReferences.Add( summary.CalcReference );
					}				
				}
			}
			// Returns null, not an empty array, when the band has no live column or summary
			// references.
			return childReferences.Count > 0 ? childReferences.ToArray() : null;
		}

		#endregion // IUltraCalcReference Members

		#region GetHashCode

		public override int GetHashCode( )
		{
			return this.band.GetHashCode( );
		}

		#endregion // GetHashCode

		#region Equals

		public override bool Equals( object obj )
		{
			// Hands the comparison to unanchored and nested band references so that they decide
			// equality in both directions.
			if ( obj is RefUnAnchored ||
				obj is NestedBandReference )
				return obj.Equals( this );

			BandReference objReference = obj as BandReference;
			if ( objReference != null )
				return this.band == objReference.band;

			return false;
		}

		#endregion // Equals
		#region GroupLevelRelatedReferences

		internal List<GroupLevelSummarySettingsReference> GroupLevelRelatedReferences
		{
			get
			{
				return this.groupLevelRelatedReferences;
			}
		}

		#endregion GroupLevelRelatedReferences
	}
}
