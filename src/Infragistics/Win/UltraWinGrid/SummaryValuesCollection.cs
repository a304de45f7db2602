using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	#region SummaryValuesCollection Class
	/// <summary>
	/// A collection of <see cref="SummaryValue"/> objects.
	/// </summary>
	/// <remarks>
	/// <p class="body"><see cref="UltraGridBand.Summaries">Band's Summaries</see> property accesses to a collection of summaries that you've set up.  
	/// Each band of the grid has an associated SummaryValuesCollection which contains the individual summaries.</p>
	/// <seealso cref="UltraWinGrid.SummaryValue"/>
	/// <seealso cref="UltraWinGrid.SummarySettingsCollection"/>
	/// <seealso cref="UltraWinGrid.UltraGridBand.Summaries"/>
	/// <seealso cref="UltraWinGrid.UltraGridRow.SummaryValues"/>
	/// </remarks>
    public sealed class SummaryValuesCollection : SubObjectsCollectionBase
    {
		#region Private Variables

		private RowsCollection rows = null;
		
		/// <summary>
		/// Holds the SummariesVersion last synchronised into this collection. It starts at 0, so
		/// the first read syncs unless the band's version is also 0.
		/// </summary>
		private int verifiedSummariesVersion = 0;
		private string summaryFooterCaption = null;

		#endregion // Private Variables

		#region Constructor
		/// <summary>
		/// Each rows collection owns its own set of summary values, so the footer of every group or
		/// child rows collection has its own values.
		/// </summary>
		internal SummaryValuesCollection( RowsCollection rows ) 
        {
			if ( null == rows )
				throw new ArgumentNullException( Shared.SR.GetString("LE_ArgumentNullException_342") , Shared.SR.GetString("LE_ArgumentNullException_361") );
			
			this.rows = rows;
		}
		#endregion // Constructor

		#region Properties

		#region InitialCapacity
		/// <summary>
		/// Specifies the initial capacity of the collection.
		/// </summary>
		protected override int InitialCapacity
		{
			get{return 5;}
		}
		#endregion

		#region GetItem

		/// <summary>
		/// Retrieves the item at a specific index
		/// </summary>
		/// <param name="index">Zero based index identifying the item to return</param>
		/// <returns></returns>
		public override object GetItem(int index)
		{
			// Every read path resyncs with the band's summaries first, so callers never see values
			// for removed settings or miss values for added ones.
			this.VerifySummariesVersion( );

			return base.GetItem( index );
		}

		/// <summary>
		/// Returns the <see cref="SummaryValue"/> at the specified index.
		/// </summary>
		public SummaryValue this[int index]
		{
			get
			{
				this.VerifySummariesVersion( );

				return (SummaryValue)base.GetItem(index);
			}
		}

		/// <summary>
		/// Returns the <see cref="SummaryValue"/> from the specified key. Returns null if the band is not available.
		/// </summary>
		public SummaryValue this[string key]
		{
			get
			{
				// With no band, a key lookup returns null rather than throwing. Once a band
				// exists, an unmatched key throws instead.
				if ( null == this.Band )
					return  null;
					
				this.VerifySummariesVersion( );

				// This looks the key up in the band's settings, then maps that settings object to
				// this collection's value by reference.
				SummarySettings ss = this.Band.Summaries[key];

				SummaryValue sv =  this.GetSummaryValueFor( ss );

				if ( null == sv )
					throw new ArgumentException( Shared.SR.GetString("LER_ArguementException_1") , Shared.SR.GetString("LER_ArguementException_2") );
				
				return sv;
			}
		}

		/// <summary>
		/// Returns the SummaryValue object for the specified SummarySettings object. If the specified SummarySettings object is not one of the SummarySettings objects in the
		/// corresponding band's Summaries collection, then an exception is thrown.
		/// </summary>
		/// <param name="summarySettings"></param>
		/// <returns></returns>
		/// <exception cref="ArgumentException"></exception>
		public SummaryValue this[SummarySettings summarySettings]
		{
			get
			{
				this.VerifySummariesVersion( );

				SummaryValue sv = this.GetSummaryValueFor( summarySettings );

				if ( null == sv )
					throw new ArgumentException( "SummarySettings is not a valid summary from this band.", "summarySettings" );

				return sv;
			}
		}
		#endregion // GetItem

		#region CopyTo

		/// <summary>
		/// Copies the entire collection into the provided array starting at the specified index.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="System.Array"/> that is the destination of the elements copied from  <see cref="System.Collections.CollectionBase"/>.</param>
		/// <param name="index">The zero-based index in array at which copying begins.</param>
		/// <exception cref="System.ArgumentNullException"> <paramref>array</paramref> is a null reference (Nothing in Visual Basic). </exception>
		/// <exception cref="System.ArgumentOutOfRangeException"> <paramref>index</paramref>is less than zero. </exception>
		/// <exception cref="System.ArgumentException"> <paramref>array</paramref> is multidimensional.-or- <paramref>arrayIndex</paramref> is equal to or greater than the length of array.-or-The number of elements in the source <see cref="System.Collections.ICollection"/> is greater than the available space from <paramref>arrayIndex</paramref> to the end of the destination array. </exception>
		/// <exception cref="System.InvalidCastException">The type of the source <see cref="System.Collections.CollectionBase"/> cannot be cast automatically to the type of the destination <paramref>array</paramref>.</exception>
		public void CopyTo( SummaryValue[] array, int index )
		{
			this.VerifySummariesVersion();

			base.CopyTo( array, index );
		}
		#endregion // CopyTo

		#region GetSummaryValueFromPosition

		/// <summary>
		/// Returns the SummaryValue object for the SummarySettings object whose <see cref="UltraGridBand.Summaries">SummaryPosition</see> matches 
		/// the one specified and whose <see cref="SummarySettings.SummaryPositionColumn">SummaryPositionColumn</see> matches the specified
		/// <paramref name="positionColumn"/>.
		/// </summary>
		/// <param name="summaryPosition"></param>
		/// <param name="positionColumn"></param>
		/// <param name="level"></param>
		/// <returns></returns>
		public SummaryValue GetSummaryValueFromPosition( SummaryPosition summaryPosition, UltraGridColumn positionColumn, int level )
		{
			return this.GetSummaryValueFromPosition( summaryPosition, positionColumn, level, null );
		}

		// Overload of GetSummaryValueFromPosition that takes in a summary row context.
		//
		public SummaryValue GetSummaryValueFromPosition( SummaryPosition summaryPosition, UltraGridColumn positionColumn, int level, UltraGridSummaryRow summaryRowContext )
		{
			// Without a summary row, the bottom display area is assumed. The height getters below
			// use the same default.
			SummaryDisplayAreaContext context = summaryRowContext != null ?
				summaryRowContext.SummaryDisplayAreaContext :
				new SummaryDisplayAreaContext( SummaryDisplayAreas.Bottom );

			return this.GetSummaryValueFromPosition( context, summaryPosition, positionColumn, level );
		}

		// Overload of GetSummaryValueFromPosition that takes in matchAny parameter.
		//
		internal SummaryValue GetSummaryValueFromPosition( SummaryPosition summaryPosition, 
			UltraGridColumn positionColumn, int level, SummaryDisplayAreas matchAny )
		{
			// This builds a context from the given display areas, so a caller can match a summary
			// shown in any of them.
			SummaryDisplayAreaContext context = new SummaryDisplayAreaContext( matchAny );

			return this.GetSummaryValueFromPosition( context, summaryPosition, positionColumn, level );
		}

		private SummaryValue GetSummaryValueFromPosition( SummaryDisplayAreaContext context, 
			SummaryPosition summaryPosition, UltraGridColumn positionColumn, int level )
		{
			List<SummarySettings> resultList = new List<SummarySettings>( );

			// Fixed summaries are looked up under their position column. Free-form summaries are
			// looked up by their SummaryPosition.
			if ( SummaryPosition.UseSummaryPositionColumn == summaryPosition )
			{
				if ( null == positionColumn )
					throw new ArgumentNullException( "positionColumn", "You must specify a valid positionColumn if summaryPosition is UseSummaryPositionColumn." );

				Band.Summaries.GetFixedSummariesForLevel( context, level, resultList );
			}
			else
			{
				Band.Summaries.GetFreeFormSummariesForLevel( context, level, resultList );
			}

			// The first match in list order wins. Later settings with the same position or column
			// at this level are never returned.
			for ( int i = 0; i < resultList.Count; i++ )
			{
				SummarySettings ss = resultList[ i ];

				if ( SummaryPosition.UseSummaryPositionColumn == summaryPosition )
				{
					// Column matching uses the resolved position column, so a summary with no
					// explicit position column can still match its default one.
					if ( null == ss || ss.SummaryPositionColumnResolved != positionColumn )
						continue;

					return this.GetSummaryValueFor( ss );
				}
				else if ( null != ss && summaryPosition == ss.SummaryPosition )
					return this.GetSummaryValueFor( ss );
			}

			// If nothing at this level matches, the result is null rather than an exception.
			return null;
		}
		#endregion // GetSummaryValueFromPosition

		#region GetFixedSummaryLineHeight
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public int GetFixedSummaryLineHeight( int level, UltraGridSummaryRow summaryRowContext )
		{
			SummaryDisplayAreaContext context = summaryRowContext == null ?
				new SummaryDisplayAreaContext( SummaryDisplayAreas.Bottom ) :
				summaryRowContext.SummaryDisplayAreaContext;

			return this.GetFixedSummaryLineHeight( context, level );
		}
		#endregion // GetFixedSummaryLineHeight

		#region GetFreeFormSummaryLineHeight

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public int GetFreeFormSummaryLineHeight( int level, UltraGridSummaryRow summaryRowContext )
		{
			SummaryDisplayAreaContext context = summaryRowContext == null ?
				new SummaryDisplayAreaContext( SummaryDisplayAreas.Bottom ) :
				summaryRowContext.SummaryDisplayAreaContext;

			return this.GetFreeFormSummaryLineHeight( context, level );
		}
		#endregion // GetFreeFormSummaryLineHeight
		
		#region GetFreeFormFooterAreaHeight
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public int GetFreeFormFooterAreaHeight( UltraGridSummaryRow summaryRowContext )
		{
			SummaryDisplayAreaContext context = summaryRowContext == null ?
				new SummaryDisplayAreaContext( SummaryDisplayAreas.Bottom ) :
				summaryRowContext.SummaryDisplayAreaContext;

			return this.GetFreeFormFooterAreaHeight( context );
		}
		#endregion // GetFreeFormFooterAreaHeight

		#region GetFixedFooterAreaHeight

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public int GetFixedFooterAreaHeight( UltraGridSummaryRow summaryRowContext )
		{
			SummaryDisplayAreaContext context = summaryRowContext == null ?
				new SummaryDisplayAreaContext( SummaryDisplayAreas.Bottom ) :
				summaryRowContext.SummaryDisplayAreaContext;

			return this.GetFixedFooterAreaHeight( context );
		}
		#endregion // GetFixedFooterAreaHeight

		#region GetCaptionAreaHeight

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public int GetCaptionAreaHeight( UltraGridSummaryRow summaryRowContext )
		{
			SummaryDisplayAreaContext context = summaryRowContext == null ?
				new SummaryDisplayAreaContext( SummaryDisplayAreas.Bottom ) :
				summaryRowContext.SummaryDisplayAreaContext;

			return this.GetCaptionAreaHeight( context );
		}
		#endregion // GetCaptionAreaHeight

		#region IsReadOnly

		/// <summary>
		/// Indicates whether this collection is readonly.
		/// </summary>
		public override bool IsReadOnly
		{
			// The collection is read-only to callers. It changes only through the internal helpers
			// that VerifySummariesVersion drives.
			get { return true;}
		}
		#endregion // IsReadOnly

		#region Count

		/// <summary>
		/// Number of items in the collection.
		/// </summary>
		public override int Count
		{
			get 
			{
				this.VerifySummariesVersion( );

				return base.Count;
			}
		}

		#endregion Count

		#region SummaryFooterCaption

		/// <summary>
		/// Summary footer caption for this rows collection. The caption is specified via this property, the <see cref="UltraGridBand.SummaryFooterCaption"/> property, 
		/// or when no user specified caption is available, a default caption is generated.
		/// </summary>
		public string SummaryFooterCaption
		{
			get
			{
				return this.summaryFooterCaption; 
			}
			set
			{
				// Assigning the current value again does nothing, so it causes no re-layout and no
				// change notification.
				if ( this.summaryFooterCaption != value )
				{
					this.summaryFooterCaption = value;

					// Invalidate the whole row collection so the UI elements get re-positioned or re-sized.
					//
					if ( this.Rows != null )
						this.Rows.InvalidateRowCollection( true );

					this.NotifyPropChange( PropertyIds.SummaryFooterCaption );
				}
			}
		}

		// The resolved per row-collection summary footer caption used by the UI elements.
		// 
		public string SummaryFooterCaptionResolved
		{
			get
			{
				string caption = this.GetSummaryFooterCaption( );

				// Consumers of the resolved caption always get a string. A null caption becomes
				// "".
				return null != caption ? caption : "";
			}
		}

		public bool SummaryFooterCaptionVisibleResolved
		{
			get
			{
				return Band.SummaryFooterCaptionVisibleResolved;
			}
		}

		#endregion // SummaryFooterCaption
		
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

		/// <summary>
		/// Returns the associated <see cref="UltraGridBand"/>
		/// </summary>
		internal UltraGridBand Band
		{
			get
			{
				return this.Rows.Band;
			}
		}
		#endregion // Band

		#region BorderStyleSummaryCaption
		internal UIElementBorderStyle BorderStyleSummaryCaption
		{
			get
			{
				return this.Band.BorderStyleSummaryValueResolved;
			}
		}
		#endregion // BorderStyleSummaryCaption

		#region BorderStyleSummaryArea
		internal UIElementBorderStyle BorderStyleSummaryArea
		{
			get
			{
				return this.Band.BorderStyleSummaryValueResolved;
			}
		}
		#endregion // BorderStyleSummaryArea

		#endregion Properties

		#region Methods

		#region VerifySummariesVersion
		
		internal void VerifySummariesVersion( )
		{
			// The version is compared rather than the contents, so most calls cost one integer
			// check.
			if ( this.Band.Summaries.SummariesVersion == this.verifiedSummariesVersion )
				return;

			// The version is recorded before the collection is changed. Helpers called below, such
			// as GetItem and GetSummaryValueFor, call back into this method; they then return at
			// once instead of recursing.
			this.verifiedSummariesVersion = this.Band.Summaries.SummariesVersion;

			if ( ! this.Band.HasSummaries )
			{
				// When the band has no summaries, all values are dropped and their change handlers
				// unhooked.
				this.InternalClearHelper( );
				return;
			}

			SummarySettingsCollection summaries = this.Band.Summaries;
			IList list = this.List;

			// This walks backwards, so removing an item does not shift the indexes still to be
			// visited.
			for ( int i = list.Count - 1; i >= 0; i-- )
			{
				if ( list[i] is SummaryValue )
				{
					SummaryValue summaryValue = (SummaryValue)list[i];

					// A value is kept only while its exact settings object is still in the band's
					// collection.
					if ( ! DoesSummarySettingsExistFor( summaryValue, summaries ) )
					{
						this.InternalRemoveHelper( summaryValue );
					}
				}
				else
				{
					// Remove the unknown object since it's not a SummaryValue object.
					this.InternalRemoveHelper( i );
				}
			}

			// A missing value is inserted at the settings' own index, so the order of the values
			// follows the order of the settings collection.
			for ( int i = 0; i < summaries.Count; i++ )
			{
				SummarySettings ss = summaries[i];

				SummaryValue sv = this.GetSummaryValueFor( ss );

				if ( null == sv )
					this.InternalAddSummaryValueFor( i, ss );
			}
		}
		#endregion // VerifySummariesVersion

		#region OnSubObjectPropChanged
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			if ( propChange.Source is SummaryValue )
			{
				SummaryValue sv = (SummaryValue)propChange.Source;

				// A property change on a value repaints that value in every region. The collection
				// itself needs no re-layout.
				sv.InvalidateItemAllRegions( );
			}
		}
		#endregion // OnSubObjectPropChanged

		#region InternalAddSummaryValueFor
		private void InternalAddSummaryValueFor( int index, SummarySettings summarySettings )
		{
			// Null settings are skipped, so no value is ever created without a settings object.
			if ( null == summarySettings )
				return;

			SummaryValue sv = new SummaryValue( this, summarySettings );

			// The handler is hooked here and unhooked when the value is cleared or removed by
			// index, which keeps change events flowing only from items that are still held.
			sv.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.InternalInsert( index, sv );
		}
		#endregion // InternalAddSummaryValueFor

		#region InternalClearHelper

		internal void InternalClearHelper( )
		{
			IList list = this.List;
			int count = list.Count;
			// Handlers are detached before the list is cleared; once InternalClear runs, the items
			// can no longer be reached.
			for ( int i = 0; i < count; i++ )
			{
				SubObjectBase item = list[i] as SubObjectBase;
				if ( null != item )
					item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			}

			this.InternalClear( );
		}
		#endregion // InternalClearHelper

		#region InternalRemoveHelper

		internal void InternalRemoveHelper( SummaryValue summaryValue )
		{
			this.InternalRemove( this.IndexOf( summaryValue ) );
		}

		internal void InternalRemoveHelper( int index )
		{
			// GetItem triggers a version check. It is harmless here because the version was
			// already updated by the caller.
			SummaryValue summaryValue = this.GetItem( index ) as	SummaryValue;

			if ( null != summaryValue )
				summaryValue.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalRemove( summaryValue );
		}
		#endregion // InternalRemoveHelper

		#region GetSummaryValueFor
		internal SummaryValue GetSummaryValueFor( SummarySettings summarySettings )
		{
			this.VerifySummariesVersion( );
			
			IList list = this.List;
			int count = list.Count;

			for ( int i = 0; i < count; i++ )
			{
				if ( ! ( list[i] is SummaryValue ) )
					continue;

                SummaryValue sv = (SummaryValue)list[i];

				// Matching is by reference, not equality. This is consistent with
				// DoesSummarySettingsExistFor.
				if ( null != sv && object.ReferenceEquals( sv.SummarySettings, summarySettings ) )
					return sv;
			}

			return null;
		}
		#endregion // GetSummaryValueFor

		#region DoesSummarySettingsExistFor
		private static bool DoesSummarySettingsExistFor( SummaryValue summaryValue, SummarySettingsCollection summaries )
		{
			for ( int i = 0; i < summaries.Count; i++ )
			{
				// Use object.ReferenceEquals instead of a simple equality check since
				// summary settings object can become stale. Happens when the summaries
				// collection or the column settings' summary settings is changed which
				// in turn would change the SummarySettings object of the summary value.
				// 
				if ( object.ReferenceEquals( summaryValue.SummarySettings, summaries[i] ) )
					return true;
			}

			return false;
		}
		#endregion // DoesSummarySettingsExistFor

		#region DirtySummaryValues
		/// <summary>
		/// This marks dirty every value whose source column is in the given band or in one of its
		/// descendant bands. It returns true if at least one was marked.
		/// </summary>
		internal bool DirtySummaryValues( UltraGridBand band )
		{
			bool retVal = false;
			for ( int i = 0; i < List.Count; i++ )
			{
				SummaryValue sv = List[i] as SummaryValue;

				// Values without settings or without a source column are never dirtied here.
				UltraGridBand sourceBand = sv != null && sv.SummarySettings != null && sv.SummarySettings.SourceColumn != null ? 
					sv.SummarySettings.SourceColumn.Band : null;

				if ( null != sourceBand )
				{
                    if ( Object.ReferenceEquals( sourceBand, band ) || sourceBand.IsDescendantOfBand( band ) )
					{
						sv.DirtySummaryValue();
						retVal = true;
					}
				}
			}

			return retVal;
		}
		#endregion // DirtySummaryValues

		#region ResolveSummaryValueAppearanceHelper
		internal static void ResolveSummaryValueAppearanceHelper( UltraGridBand band, ref AppearanceData appData, ref AppearancePropFlags propFlags,
			SummaryDisplayAreaContext summaryDisplayAreaContext )
		{
			if ( null == band )
				return;

			// The search starts at the SummaryValueUIElement appearance. Each later stage only
			// fills the properties that are still unresolved.
			ResolveAppearanceContext context = new ResolveAppearanceContext( typeof(SummaryValueUIElement), propFlags );

			// Get the resolved role which might be specified as part of some other role.
			context.Role = StyleUtils.GetRole( band, StyleUtils.Role.SummaryValue, out context.ResolutionOrder );
			
			// Use the base override of this band when resolving appearance because the Common Base 
			// Appearance of this band might specify appearance from itself while this band uses
			// the base appearance.
			//
			band.MergeBLOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.SummaryValueAppearance, Infragistics.Win.AppStyling.RoleState.Normal );
			
			// propFlags now holds only the properties that the override appearances left
			// unresolved.
			propFlags = context.UnresolvedProps;

			// If there are unresolved propeties then resolve it off cell's appearance.
			//
			AppearancePropFlags saveProps = propFlags;
			// The mask picks which leftover properties may fall back to the cell appearance.
			// Group-by row summaries use a different mask from footer summaries.
			long ctxnProps = ( null == summaryDisplayAreaContext || ! summaryDisplayAreaContext.IsGroupByRowSummaries ) ? 0x7L : 0x40000004L;

			AppearancePropFlags unres = (AppearancePropFlags)( (long)saveProps & ctxnProps );
			
			if ( 0 != unres )
			{
				AppearancePropFlags oldUnres = unres;

				// If the low bit is still unresolved, the back colour taken from the cell
				// appearance is darkened by 20 afterwards, so summaries stand out from the cells.
				bool darkenBackColor = 1L == ( (long)unres & 1L );

				ResolveAppearanceContext oldContext = new ResolveAppearanceContext( typeof( UltraGridCell ), unres );

				band.ResolveAppearance( ref appData, ref oldContext );

				unres = oldContext.UnresolvedProps;

				if ( darkenBackColor )
					appData.BackColor = UltraGridLayout.DarkenColor( appData.BackColor, 20 );

				// The bits the cell step resolved, oldUnres ^ unres, are cleared from propFlags.
				// For example, with propFlags 0b1011, oldUnres 0b0011 and unres 0b0001, the change
				// is 0b0010 and propFlags becomes 0b1001.
				propFlags = (AppearancePropFlags)( (long)propFlags ^ ( (long)oldUnres ^ (long)unres ) );
			}

			if ( 0 == propFlags )
				return;

			// Group-by row summaries stop after the cell fallback. Footer summaries then go on to
			// the element appearance and finally to the footer appearance.
			if ( summaryDisplayAreaContext == null || ! summaryDisplayAreaContext.IsGroupByRowSummaries )
			{
				context.UnresolvedProps = propFlags;
				band.ResolveAppearance( ref appData, ref context );

				propFlags = context.UnresolvedProps;

				// If there are unresolved propeties off of SummaryValueUIElement appearance then look at
				// SummaryFooterUIElement appearance.
				//
				if ( 0 == propFlags )
					return;

                context = new ResolveAppearanceContext( typeof( SummaryFooterUIElement ), propFlags );
                band.ResolveAppearance( ref appData, ref context );

				propFlags = context.UnresolvedProps;
			}
		}
		#endregion // ResolveSummaryValueAppearanceHelper

		#region ResolveSummaryValueAppearance
		
		/// <summary>
		/// Used for resolving mid-level appearances for Summaries.
		/// </summary>
		/// <param name="appData"></param>
		/// <param name="propFlags"></param>
		/// <remarks>
		/// Resolves mid-level appearances for Summaries in the following order of precedence:<br />
		/// 1. <see cref="Infragistics.Win.UltraWinGrid.SummarySettings"/>.Appearance	/ <see cref="Infragistics.Win.UltraWinGrid.SummarySettings"/>.<see cref="Infragistics.Win.UltraWinGrid.SummarySettings.AppearanceHolder">AppearanceHolder</see><br />
		/// 2. <see cref="Infragistics.Win.UltraWinGrid.UltraGridOverride"/>.<see cref="Infragistics.Win.UltraWinGrid.UltraGridOverride.SummaryValueAppearance">SummaryValueAppearance</see>
		/// 3. <see cref="Infragistics.Win.UltraWinGrid.UltraGridLayout"/>.<see cref="Infragistics.Win.UltraWinGrid.UltraGridLayout.Override">Override</see>.<see cref="Infragistics.Win.UltraWinGrid.UltraGridOverride.SummaryValueAppearance">SummaryValueAppearance</see>
		/// </remarks>
        public void ResolveSummaryValueAppearance( ref AppearanceData appData, ref AppearancePropFlags propFlags )
        {
			// The public overload always resolves as the bottom scrolling footer.
			ResolveSummaryValueAppearance( SummaryDisplayAreaContext.BottomScrollingSummariesContext, ref appData, ref propFlags );
        }

		// Version of ResolveSummaryValueAppearance that takes in a display area context.
		// The original version delegates to this one.
		//
		internal void ResolveSummaryValueAppearance( 
			SummaryDisplayAreaContext summaryDisplayAreaContext, 
			ref AppearanceData appData, ref AppearancePropFlags propFlags )
		{
			if ( this.Rows != null && this.Rows.Band != null )
				SummaryValuesCollection.ResolveSummaryValueAppearanceHelper( this.Rows.Band, ref appData, ref propFlags, summaryDisplayAreaContext );
		}
		#endregion // ResolveSummaryValueAppearance

		#region ResolveSummaryFooterAppearance
		
		/// <summary>
		/// Used for resolving mid-level appearances for Summary footers.
		/// </summary>
		/// <param name="appData"></param>
		/// <param name="propFlags"></param>
		/// <remarks>
		/// Resolves mid-level appearances for Summary footers in the following order of precedence:<br />
		/// 1. <see cref="Infragistics.Win.UltraWinGrid.UltraGridOverride"/>.<see cref="Infragistics.Win.UltraWinGrid.UltraGridOverride.SummaryFooterAppearance">SummaryFooterAppearance</see>
		/// 2. <see cref="Infragistics.Win.UltraWinGrid.UltraGridLayout"/>.<see cref="Infragistics.Win.UltraWinGrid.UltraGridLayout.Override">Override</see>.<see cref="Infragistics.Win.UltraWinGrid.UltraGridOverride.SummaryFooterAppearance">SummaryFooterAppearance</see>
		/// </remarks>
		public void ResolveSummaryFooterAppearance( ref AppearanceData appData, ref AppearancePropFlags propFlags )
		{
			ResolveSummaryFooterAppearance( SummaryDisplayAreaContext.BottomScrollingSummariesContext, ref appData, ref propFlags );
		}

		/// <summary>
		/// Resolves summary row footer appearance.
		/// </summary>
		/// <param name="summaryRow"></param>
		/// <param name="appData"></param>
		/// <param name="propFlags"></param>
		public void ResolveSummaryFooterAppearance( UltraGridSummaryRow summaryRow, ref AppearanceData appData, ref AppearancePropFlags propFlags )
		{
			ResolveSummaryFooterAppearance( summaryRow.SummaryDisplayAreaContext, ref appData, ref propFlags );
		}

		internal void ResolveSummaryFooterAppearance( SummaryDisplayAreaContext summaryDisplayAreaContext, ref AppearanceData appData, ref AppearancePropFlags propFlags )
		{
			UltraGridBand band = this.Band;

			if ( null != band )
			{
				// In group-by row summaries the footer appearance is not resolved at all, and the
				// flags are left untouched.
				if ( summaryDisplayAreaContext == null || ! summaryDisplayAreaContext.IsGroupByRowSummaries )
				{
					ResolveAppearanceContext context = new ResolveAppearanceContext( typeof( SummaryFooterUIElement ), propFlags );

					// Get the resolved role which might be specified as part of some other role.
					context.Role = StyleUtils.GetRole( band, StyleUtils.Role.SummaryFooter, out context.ResolutionOrder );
			
					band.ResolveAppearance( ref appData, ref context );
				}
			}
		}
		#endregion // ResolveSummaryFooterAppearance

		#region ResolveSummaryFooterCaptionAppearance
		
		/// <summary>
		/// Used for resolving mid-level appearances for Summaries.
		/// </summary>
		/// <param name="appData"></param>
		/// <param name="propFlags"></param>
		/// <remarks>
		/// Resolves mid-level appearances for Summaries in the following order of precedence:<br />
		/// 1. <see cref="Infragistics.Win.UltraWinGrid.UltraGridOverride"/>.<see cref="Infragistics.Win.UltraWinGrid.UltraGridOverride.SummaryFooterCaptionAppearance">SummaryFooterCaptionAppearance</see>
		/// 2. <see cref="Infragistics.Win.UltraWinGrid.UltraGridLayout"/>.<see cref="Infragistics.Win.UltraWinGrid.UltraGridLayout.Override">Override</see>.<see cref="Infragistics.Win.UltraWinGrid.UltraGridOverride.SummaryFooterCaptionAppearance">SummaryFooterCaptionAppearance</see>
		/// </remarks>
		public void ResolveSummaryFooterCaptionAppearance( ref AppearanceData appData, ref AppearancePropFlags propFlags )
		{
			UltraGridBand band = this.Band;

			if ( null == band )
				return;
			
			ResolveAppearanceContext context = new ResolveAppearanceContext( typeof( SummaryFooterCaptionUIElement ), propFlags );

			// Get the resolved role which might be specified as part of some other role.
			context.Role = StyleUtils.GetRole( band, StyleUtils.Role.SummaryFooterCaption, out context.ResolutionOrder );

			band.ResolveAppearance( ref appData, ref context );
		}
		#endregion // ResolveSummaryFooterCaptionAppearance

		#region ReplaceSummaryFooterCaptionToken

		internal string ReplaceSummaryFooterCaptionToken( string token )
		{
			UltraGridBand band = this.Band;

			// Tokens are the text between square brackets in the caption. Matching is
			// case-sensitive.
			if ( "GROUPBYROWVALUE".Equals( token ) )
			{
				// Outside a group-by row, the group-by value token becomes an empty string.
				UltraGridGroupByRow gbyRow = this.Rows.ParentRow as UltraGridGroupByRow;

				return null == gbyRow ? string.Empty : gbyRow.GetDisplayText( );
			}
			else if ( token.Equals( "BANDHEADER" ) )
				return ( null == band.Header.Caption ? band.Key : band.Header.Caption ) ?? "";

			UltraGridBand parentBand = band.ParentBand;

			UltraGridColumn column = null;
			if ( token.Equals( "SCROLLTIPFIELD" ) )
				column = null == parentBand ? null : parentBand.ScrollTipCol;
			else if ( null != parentBand && null != parentBand.Columns && parentBand.Columns.Exists( token ) )
				column = parentBand.Columns[ token ];

			if ( null != column && null != this.Rows )
			{
				// The text is read from the parent row of the top-level rows collection, not from
				// this collection's immediate parent.
				string text = this.Rows.TopLevelRowsCollection.ParentRow.GetCellText( column );
				return null != text ? text : column.NullTextResolved;
			}

			// An unrecognised token is returned as it is, so its brackets are dropped but the
			// inner text remains. For example, "[Foo]" becomes "Foo".
			return token;
		}
		#endregion // ReplaceSummaryFooterCaptionToken

		#region GetSummaryFooterCaption

		internal string GetSummaryFooterCaption( )
		{			
			// Precedence is this collection's caption, then the band's caption, then a default
			// string chosen by the kind of rows collection.
			string caption = null != this.SummaryFooterCaption ? this.SummaryFooterCaption : this.Band.SummaryFooterCaptionInternal;
			
			if ( null == caption )
			{
				if ( this.Rows.IsRootRowsCollection )
					caption = Shared.SR.GetString( "SummaryFooterCaption_RootRows" );
				else if ( this.Rows.ParentRow.IsGroupByRow )
					caption = Shared.SR.GetString( "SummaryFooterCaption_GroupByChildRows" );
				else
					caption = Shared.SR.GetString( "SummaryFooterCaption_ChildBandNonGroupByRows" );
			}

			// Replace the dynamic text in the caption.
			int i = 0;
			StringBuilder sb = new StringBuilder( 10 + caption.Length );
			// Each pass copies the literal text before the next "[...]" pair and then the
			// replacement. For example, "Sum of [BANDHEADER]:" with a header of "Jobs" gives "Sum
			// of Jobs:".
			while ( i < caption.Length )
			{
				string replace = null;

				int begIndex = caption.IndexOf( '[', i );
				int endIndex = -1;
				if ( begIndex >= 0 )
				{
					endIndex = caption.IndexOf( ']', 1 + begIndex );
					if ( endIndex > 0 )
						replace = this.ReplaceSummaryFooterCaptionToken( caption.Substring( 1 + begIndex, endIndex-begIndex-1  ) );
				}

				// A "[" without a later "]" ends substitution. The rest of the caption, including
				// that bracket, is appended as it is below.
				if (replace == null)
					break;

				if ( null == sb )
					sb = new StringBuilder( caption.Length + replace.Length );

				sb.Append( caption, i, begIndex - i );

				sb.Append( replace );
				i = 1 + endIndex;
			}

			if ( null != sb )
			{
				if ( i < caption.Length )
					sb.Append( caption, i, caption.Length - i );
				
				return sb.ToString( );
			}

			return caption;
		}
		#endregion // GetSummaryFooterCaption

		#region GetFormulaSummaryFromPrintFormulaSummary

		internal SummaryValue GetFormulaSummaryFromPrintFormulaSummary( SummaryValue printFormulaSummary )
		{
			// This matches by formula text, not by reference, so it finds the value whose settings
			// share the print summary's formula. The first match wins.
			for ( int i = 0; i < this.Count; i++ )
			{
				SummaryValue sv = this[i];
				
				string formula = sv.SummarySettings.Formula;

				if ( formula == printFormulaSummary.SummarySettings.Formula )
					return sv;
			}

			return null;
		}
		#endregion // GetFormulaSummaryFromPrintFormulaSummary

		#region GetSummaryValueAppearanceImageHeight
		internal int GetSummaryValueAppearanceImageHeight( SummaryDisplayAreaContext context )
		{
			// Get the Appearance Settings associated with this SummaryValue
			AppearanceData appData = new AppearanceData();
			// Only the image is requested, so resolution stops looking once an image is found.
			AppearancePropFlags flags = AppearancePropFlags.Image;

			// Resolve the appearance
			this.ResolveSummaryValueAppearance( context, ref appData, ref flags );

			// If there is an image, measure its height
			if ( null != appData.Image && null != this.Band && null != this.Band.Layout && null != this.Band.Layout.Grid )
			{
				// An image set through an image list index only becomes an Image through the
				// grid's ImageList. With no grid, the height is 0.
				Image image = appData.GetImage( this.Band.Layout.Grid.ImageList );

				if ( null != image )				
					return image.Height;				
			}

			return 0;
		}
		#endregion // GetSummaryValueAppearanceImageHeight

		#region GetSummaryValueAppearanceFontHeight
		internal int GetSummaryValueAppearanceFontHeight( SummaryDisplayAreaContext context )
		{
			// Get the Appearance Settings associated with this SummaryValue
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.FontData;

			// Resolve the appearance
			this.ResolveSummaryValueAppearance( context, ref appData, ref flags );

			return this.GetAppearanceFontHeight( context, ref appData );
		}
		#endregion // GetSummaryValueAppearanceFontHeight

		#region GetFixedSummaryLineHeight
		internal int GetFixedSummaryLineHeight( SummaryDisplayAreaContext context, int level )
		{
			if ( ! this.Band.HasSummaries )
				return 0;

			// With row layout the height is the one returned by the summary layout's preferred size.
			// 
			Size summaryLayoutPreferredSize;
			// In row layout mode, all summaries form one block, so only level 0 has a height and
			// deeper levels return 0 to end the callers' loops.
			if ( this.Band.UseRowLayoutResolved )
			{
				if ( level != 0 )
					return 0;

				summaryLayoutPreferredSize = this.Band.GetSummaryLayoutPreferredSize( context );

				return summaryLayoutPreferredSize.Height;
			}

			SummarySettingsCollection summarySettings = this.Band.Summaries;

			if ( !summarySettings.HasFixedSummaries( context ) )
				return 0;

			List<SummarySettings> list = new List<SummarySettings>();

			summarySettings.GetFixedSummariesForLevel( context, level, list );
			
			if ( list.Count <= 0 )
				return 0;

			int lineHeight = this.GetSummaryLineHeightHelper( context, list );
			
			return lineHeight;
		}
		#endregion // GetFixedSummaryLineHeight

		#region GetFreeFormSummaryLineHeight
		internal int GetFreeFormSummaryLineHeight( SummaryDisplayAreaContext context, int level )
		{
			if ( ! this.Band.HasSummaries )
				return 0;

			SummarySettingsCollection summarySettings = this.Band.Summaries;

			if ( !summarySettings.HasFreeFormSummaries( context ) )
				return 0;

			List<SummarySettings> list = new List<SummarySettings>();

			summarySettings.GetFreeFormSummariesForLevel( context, level, list );
			
			if ( list.Count <= 0 )
				return 0;

			int lineHeight = this.GetSummaryLineHeightHelper( context, list );
			
			return lineHeight;
		}
		#endregion // GetFreeFormSummaryLineHeight		
		
		#region GetFreeFormFooterAreaHeight
		internal int GetFreeFormFooterAreaHeight( SummaryDisplayAreaContext context )
		{
			if ( !this.Band.HasSummaries )
				return 0;

			SummarySettingsCollection summarySettings = this.Band.Summaries;

			if ( !summarySettings.HasFreeFormSummaries( context ) )
				return 0;

			int totalheight = 0;
			
			// Levels are summed until the first one with no height. Levels are therefore assumed
			// to be contiguous from 0.
			for ( int level = 0; true; level++ )
			{
				int lineheight = this.GetFreeFormSummaryLineHeight( context, level );

				if ( lineheight <= 0 )
				{
					// Remove the extra space of a separate border below
					// the last summary row.
					if ( level >= 1 )
					{
						UIElementBorderStyle borderStyle = this.Band.BorderStyleSummaryValueResolved;

						if ( this.Band.Layout.CanMergeAdjacentBorders( borderStyle ) )
						{
							int borderThickness = this.Band.Layout.GetBorderThickness( borderStyle );
							// When adjacent borders merge, each shared border between levels is
							// counted once. For example, 3 levels with a 1px border subtract 2.
							totalheight -= borderThickness * ( level - 1 );
						}
					}
					break;
				}

				totalheight += lineheight;
			}

			return totalheight;
			
		}
		#endregion // GetFreeFormFooterAreaHeight
		
		#region GetFixedFooterAreaHeight
		internal int GetFixedFooterAreaHeight( SummaryDisplayAreaContext context )
		{
			if ( !this.Band.HasSummaries )
				return 0;

			SummarySettingsCollection summarySettings = this.Band.Summaries;

			if ( !summarySettings.HasFixedSummaries( context ) )
				return 0;

			int totalheight = 0;
			
			for ( int level = 0; true; level++ )
			{
				int lineheight = this.GetFixedSummaryLineHeight( context, level );

				if ( lineheight <= 0 )
				{
					// Remove the extra space of a separate border below
					// the last summary row.
					if ( level >= 1 )
					{
						UIElementBorderStyle borderStyle = this.Band.BorderStyleSummaryValueResolved;

						if ( this.Band.Layout.CanMergeAdjacentBorders( borderStyle ) )
						{
							int borderThickness = this.Band.Layout.GetBorderThickness( borderStyle );
							totalheight -= borderThickness * ( level - 1 );
						}
					}
					
					break;
				}

				totalheight += lineheight;
			}

			return totalheight;
		}
		#endregion // GetFixedFooterAreaHeight
		
		#region GetCaptionAreaHeight
		internal int GetCaptionAreaHeight( SummaryDisplayAreaContext context )
		{
			// Group-by row summaries and hidden captions take no caption space.
			if ( this.Band == null || ! this.SummaryFooterCaptionVisibleResolved
				|| context.IsGroupByRowSummaries )
				return 0;

			int borderThickness = this.Band.Layout.GetBorderThickness( this.Band.BorderStyleSummaryFooterCaptionResolved );

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.FontData;

			this.ResolveSummaryFooterCaptionAppearance( ref appData, ref flags );

			// The caption height is the font height plus one border above and one below. For
			// example, a 16px font with a 1px border gives 18.
			return 2 * borderThickness + this.GetAppearanceFontHeight( context, ref appData );
		}
		#endregion // GetCaptionAreaHeight

		#region GetSummaryFooterHeight
		internal int GetSummaryFooterHeight( SummaryDisplayAreaContext context )
		{
			UltraGridBand band = this.Band;
			UltraGridLayout layout = band.Layout;

			if ( ! band.Summaries.HasSummaryVisibleInFooter( context ) )
				return 0;

			int captionHeight = this.GetCaptionAreaHeight( context );
			int fixedHeight = this.GetFixedFooterAreaHeight( context );
			int freeFormHeight = this.GetFreeFormFooterAreaHeight( context );

			UIElementBorderStyle captionBorderStyle = band.BorderStyleSummaryFooterCaptionResolved;
			UIElementBorderStyle valueBorderStyle = band.BorderStyleSummaryValueResolved;
			int valueBorderThickness = layout.GetBorderThickness( valueBorderStyle );

			// Merge the caption border with the summary value borders below it.
			//
			if ( layout.CanMergeAdjacentBorders( captionBorderStyle, valueBorderStyle ) )
			{
				// The caption's bottom border overlaps the top border of the first summary line,
				// but only if there is a summary line below it.
				if ( ( fixedHeight > 0 || freeFormHeight > 0 ) && captionHeight > 0 )
					captionHeight -= valueBorderThickness;
			}

			// Merge the borders between the fixed and the free form summaries.
			//
			if ( layout.CanMergeAdjacentBorders( valueBorderStyle ) && fixedHeight > 0 && freeFormHeight > 0 )
				fixedHeight -= valueBorderThickness;

			UIElementBorderStyle footerBorderStyle = band.GetBorderStyleSummaryFooterResolved( context );
			int footerBorderThickness = layout.GetBorderThickness( footerBorderStyle );

			// A footer border that merges with the value borders adds no extra thickness.
			if ( layout.CanMergeAdjacentBorders( footerBorderStyle, valueBorderStyle ) )
				footerBorderThickness = 0;

			// For example, with caption 18, fixed 20 and free-form 0, a 1px value border that
			// merges and a non-merging 1px footer border, the result is 2 + 17 + 20 + 0 = 39.
			return 2 * footerBorderThickness + captionHeight + fixedHeight + freeFormHeight;
		}
		#endregion // GetSummaryFooterHeight

		#region GetAppearanceFontHeight
		private int GetAppearanceFontHeight( SummaryDisplayAreaContext context, ref AppearanceData appData )
		{
			UltraGridBase grid = null;
			if ( null != this.Band && null != this.Band.Layout )
				grid = this.Band.Layout.Grid;
		
			if ( null == grid )
				return 0;

			Font font = grid.Font;

			Font appFont = appData.CreateFont(font);
				
			if ( null != appFont )
				font = appFont;					

			// Cached graphics is preferred so that the measurement matches rendering. Without it,
			// Font.Height is used instead.
			Graphics graphics = this.Band.Layout.GetCachedGraphics();
			int returnVal;

			if ( null == graphics )
				returnVal = font.Height;
			else
			{
				// The sample "ghW" covers ascenders and descenders, so the measured height spans
				// the full line.
				Size appFontSize = this.Band.Layout.MeasureString(graphics, "ghW", font );
				returnVal = appFontSize.Height;
			}
				
			// Only the font created from the appearance is disposed. The grid's own font is not
			// disposed.
			if ( null != appFont )				
				appFont.Dispose();
			
			appFont = null;

			if ( null != graphics )
				this.Band.Layout.ReleaseCachedGraphics( graphics );

			graphics = null;
			
			return returnVal;
		}
		#endregion // GetAppearanceFontHeight

		#region GetSummaryLineHeightHelper

		private int GetSummaryLineHeightHelper( 
			SummaryDisplayAreaContext context, List<SummarySettings> list )
		{
			// One font height applies to every summary at this level, because all of them share
			// the band's summary value appearance.
			int appearanceFontHeight = GetSummaryValueAppearanceFontHeight( context );

			int maxLines = 0;

			for( int i = 0; i < list.Count; i++ )
			{
				SummarySettings ss = list[i];

				if ( null != ss )
					maxLines = Math.Max( maxLines, ss.Lines );
			}
		
			// The line height is taken from the tallest summary, in lines, at this level. For
			// example, Lines of 1 and 3 with a 15px font give 45.
			int lineHeight = maxLines * appearanceFontHeight;

			// If no summary asks for lines, the level has no height. Callers then treat it as the
			// end of the levels.
			if ( maxLines <= 0 )
				return 0;

			int imageHeight = this.GetSummaryValueAppearanceImageHeight( context );

			// An appearance image taller than the text sets the height.
			lineHeight = Math.Max( lineHeight, imageHeight );			

			// Add the border widths
			//
			if ( null != this.Band.Layout )
			{
				UIElementBorderStyle borderStyle = this.Band.BorderStyleSummaryValueResolved;
				int borderThickness = this.Band.Layout.GetBorderThickness( borderStyle );

				// This adds a border and cell padding on both sides. For example, 45 + 2×1 + 2×2 =
				// 51.
				lineHeight += ( 2 * borderThickness );

				// Add the cell padding on both sides.
				//
				lineHeight += this.Band.CellPaddingResolved * 2;
			}

			// The group-by row summaries render off of row's styling.
			// 
			if ( context.IsGroupByRowSummaries )
				return lineHeight;

            lineHeight = SummaryValuesCollection.ResolveSummaryRowHeight(lineHeight, this.Band);

			return lineHeight;
		}
		#endregion // GetSummaryLineHeightHelper

        #region ResolveSummaryRowHeight

        /// <summary>
        /// A positive default height wins unless the minimum is larger. Otherwise, the calculated
        /// height is used, raised to the minimum if needed.
        /// </summary>
        internal static int ResolveSummaryRowHeight (int calculatedHeight, UltraGridBand band)
        {
            if (band == null)
                return calculatedHeight;

            int defaultRowHeight = band.DefaultSummaryRowHeightResolved;
            int minRowHeight = band.MinRowSummaryHeightResolved;

            // A min row height of -1 means no minimum, so fall back to the calculated height.
            minRowHeight = minRowHeight != -1 ? minRowHeight : calculatedHeight;

            if (defaultRowHeight <= 0)
            {
                // For example, with default 0, min 25 and calculated 20, the result is 25. With
                // default 30 and min 25, it is 30. With default 20 and min 25, it is 25.
                if (calculatedHeight <= minRowHeight)
                    return minRowHeight;
                else
                    return calculatedHeight;
            }
            else if (defaultRowHeight <= minRowHeight)
            {
                return minRowHeight;
            }
            else
            {
                return defaultRowHeight;
            }
        }
        #endregion //ResolveSummaryRowHeight

		#endregion Methods
	}
	#endregion // SummaryValuesCollection Class
}
