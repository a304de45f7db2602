using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Data;
using System.Drawing;
using System.ComponentModel.Design;
using Infragistics.Win.Layout;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.UltraWinGrid.Design;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridBand : 
        Infragistics.Shared.KeyedSubObjectBase, 
        ISelectionStrategyProvider,
		ISerializable, ILayoutGroup
	{	

		#region IsFilterUIEnabled

		// The calculation is cached against the layout's grand verify version
		// as it can be a performance issue.
		//
		internal bool IsFilterUIEnabled
		{
			get
			{
				if ( null != this.Layout )
				{
					// The cached result is reused until the layout's grand verify version changes.
					// Without a layout, the result is recomputed on every call.
					if ( this.Layout.GrandVerifyVersion == this.verifiedIsFilterUIEnabledVersionNumber )
						return this.cachedIsFilterUIEnabled;

					// The version is recorded before the scan. Any later bump of the grand verify
					// version forces a recompute.
					this.verifiedIsFilterUIEnabledVersionNumber = this.Layout.GrandVerifyVersion;
				}

				this.cachedIsFilterUIEnabled = false;

				for ( int i = 0; i < this.Columns.Count; i++ )
				{
					UltraGridColumn column = this.Columns[i];

					// A single visible column with filtering resolved to True is enough to enable
					// the filter UI.
					if ( ! column.HiddenResolved && DefaultableBoolean.True == column.AllowRowFilteringResolved )
					{
						this.cachedIsFilterUIEnabled = true;
						break;
					}
				}

				return this.cachedIsFilterUIEnabled;
			}
		}
		#endregion // IsFilterUIEnabled

		#region ColumnFilters

		/// <summary>
		/// Returns the collection of column filters of the band. This member is read-only.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public ColumnFiltersCollection ColumnFilters
		{
			get 
			{ 
                if ( null == this.columnFilters )
                {
                    // Create the strongly-typed collection
                    //
                    this.columnFilters = new ColumnFiltersCollection( this );
                    this.columnFilters.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return this.columnFilters;
            }
		}

    	#endregion // ColumnFilters

		#region ColumnFiltersInternal
		
		internal ColumnFiltersCollection ColumnFiltersInternal
		{
			get
			{
                // While an auto-complete filter condition is set, the collection is created on
                // demand. Otherwise this returns null when no filters have been created yet.
                if (null != this.layout &&
                    null != this.layout.AutoCompleteFilterCondition )
                    return this.ColumnFilters;
                
                return this.columnFilters;
			}
		}
		#endregion // ColumnFiltersInternal

        #region HasColumnFilters
		
		internal bool HasColumnFilters
        {
			// This check never creates the collection, unlike the ColumnFilters getter.
			get { return null != this.columnFilters; }
        }
		#endregion // HasColumnFilters

		#region ShouldSerializeColumnFilters
		
        internal bool ShouldSerializeColumnFilters()
        {
            // Without this check, asking whether to serialize would create an empty collection.
            if ( this.HasColumnFilters )
                return this.ColumnFilters.InternalShouldSerialize();

            return false;
        }
		#endregion // ShouldSerializeColumnFilters

		#region ResetColumnFilters
		
		internal void ResetColumnFilters()
        {
            if ( null != this.columnFilters )
                this.columnFilters.ClearAllFilters();
        }
		#endregion // ResetColumnFilters

		#region RowFilterModeResolved

		/// <summary>
		/// Returns the resolved RowFilterMode.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public RowFilterMode RowFilterModeResolved
		{
			get
			{
				// The root band always filters across all rows in the band, whatever the override
				// says.
				if ( null == this.ParentBand )
					return RowFilterMode.AllRowsInBand;

				ViewStyleBase viewStyle = this.Layout.ViewStyleImpl;
				// Bands with fixed headers also always use AllRowsInBand.
				if ( null != viewStyle && viewStyle.BandHasFixedHeaders( this ) )
					return RowFilterMode.AllRowsInBand;

				if ( this.HasOverride && this.overrideObj.ShouldSerializeRowFilterMode( ) )
					return this.overrideObj.RowFilterMode;

				return this.Layout.RowFilterModeDefault;
			}
		}

		#endregion // RowFilterModeResolved

		#region AllowRowFilteringResolved

		internal DefaultableBoolean AllowRowFilteringResolved
		{
			get
			{
				if ( HasOverride && overrideObj.ShouldSerializeAllowRowFiltering() )
					return overrideObj.AllowRowFiltering ;

				// If not set on the band's override, fall back on the layout's override.
				//
				if ( this.layout.HasOverride && layout.OverrideInternal.ShouldSerializeAllowRowFiltering() )
					return this.layout.OverrideInternal.AllowRowFiltering ;
				
				// The band override wins, then the layout override, then the FilterUIType default.
				// Only the Default UI type turns filtering off.
				if ( FilterUIType.Default == this.FilterUITypeResolvedDefault )
					return DefaultableBoolean.False;

				return DefaultableBoolean.True;
			}
		}
		#endregion // AllowRowFilteringResolved

		#region RowFilterActionResolved

		/// <summary>
		/// Returns the resolved RowFilterAction.
		/// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public Infragistics.Win.UltraWinGrid.RowFilterAction RowFilterActionResolved
		{
			get
			{
				if ( HasOverride && overrideObj.ShouldSerializeRowFilterAction() )
					return overrideObj.RowFilterAction ;

				return this.Layout.RowFilterActionDefault;
			}
		}

		#endregion // RowFilterActionResolved

		#region RowFiltersVersion

		// Cache the row filters version number.
		//
		internal int RowFiltersVersion
		{
			get
			{
                int ver = this.rowFiltersVersion;

				// The result is the sum of the band and layout counters, so it changes when either
				// one is bumped. For example, 3 + 7 gives 10, and a layout bump gives 11.
				if ( null != this.layout ) 
					ver += this.layout.RowFiltersVersion;

                return ver;
			}
		}
		#endregion // RowFiltersVersion

		#region BumpRowFiltersVersion

		internal void BumpRowFiltersVersion()
		{
			// Bumping the grand verify version below also invalidates the cached IsFilterUIEnabled
			// result.
			this.rowFiltersVersion++;

			if ( null != this.Layout )
			{
				// The cached child elements keep a dependency on visible rows
				// which we need to recalculate when the row filter changes.
				//
				this.Layout.BumpCellChildElementsCacheVersion();

				this.Layout.BumpGrandVerifyVersion();
			}
		}
		#endregion // BumpRowFiltersVersion

		#region GetValueForFilterComparision

		internal static object GetValueForFilterComparision(
			UltraGridRow row, 
			UltraGridColumn column
		)
		{
			bool forceGetDisplayValue = false;

			return GetValueForFilterComparision( row, column, ref forceGetDisplayValue );
		}

		internal static object GetValueForFilterComparision( UltraGridRow row, UltraGridColumn column, ref bool forceGetDisplayValue )
		{
			object value = row.GetCellValue( column );

			return UltraGridBand.GetValueForFilterComparisionHelper( value, row, column, ref forceGetDisplayValue );
		}

		#endregion // GetValueForFilterComparision

		#region GetValueForFilterComparisionHelper

		internal static object GetValueForFilterComparisionHelper( object val, UltraGridRow row, UltraGridColumn column, ref bool forceGetDisplayValue )
		{
			EmbeddableEditorBase editor = column.GetEditor( row );

			if ( null != editor )
			{
				val = editor.GetDataFilteredDestinationValue( val, ConversionDirection.OwnerToEditor, column.EditorOwnerInfo, row );

				// When the editor doesn't compare by value, compare the display text instead.
				//
				if ( forceGetDisplayValue || ! editor.ComparesByValue( column.EditorOwnerInfo, row ) )
				{
					// With a row, the column's cell text is used. Without a row, the editor
					// converts the value itself.
					if ( null != row )
						val = column.GetCellText( row, val );
					else
						val = editor.DataValueToText( val, column.EditorOwnerInfo, row );

					forceGetDisplayValue = true;
				}
			}

			// A null value becomes DBNull.Value, so callers never receive null.
			if ( null == val )
				val = DBNull.Value;

			return val;
		}
		#endregion // GetValueForFilterComparisionHelper

        #region FilterCustomText

        internal static string FilterCustomText
        {
            get
            {
                return Infragistics.Shared.SR.GetString( "RowFilterDropDownCustomItem" );
            }
        }
        #endregion // FilterCustomText

		#region FilterAllText

		internal static string FilterAllText
		{
			get
			{
				return Infragistics.Shared.SR.GetString( "RowFilterDropDownAllItem" );
			}
		}
		#endregion // FilterAllText

        #region FilterBlanks

        internal static string FilterBlanks
        {
            get
            {
                return Infragistics.Shared.SR.GetString( "RowFilterDropDownBlanksItem" );
            }
        }
		#endregion // FilterBlanks

		#region FilterNonBlanks

		internal static string FilterNonBlanks
		{
			get
			{
                return Infragistics.Shared.SR.GetString( "RowFilterDropDownNonBlanksItem" );
			}
		}
		#endregion // FilterNonBlanks

		#region FilterErrors

		internal static string FilterErrors
		{
			get
			{
                return Infragistics.Shared.SR.GetString( "RowFilterDropDownErrorsItem" );
			}
		}
		#endregion // FilterErrors

		#region FilterNonErrors

		internal static string FilterNonErrors
		{
			get
			{
                return Infragistics.Shared.SR.GetString( "RowFilterDropDownNonErrorsItem" );
			}
		}
		#endregion // FilterNonErrors

		#region LoadFilterValueListHelper

		internal bool LoadFilterValueListHelper(
			ValueList valueList,
			RowsCollection rows,
			UltraGridColumn column,
			bool includeFilteredOutRows,
			FilterValueListOptions options
		)
		{
			return LoadFilterValueListHelper( valueList, rows, column, includeFilteredOutRows, options, true );
		}

		// If rows is not null then the values are picked up from the rows
		// that belong to that row collection. If column is not null then
		// the drop down items of that column are used.
		//
		internal bool LoadFilterValueListHelper(
			ValueList valueList,
			RowsCollection rows,
			UltraGridColumn column,
			bool includeFilteredOutRows,
			FilterValueListOptions options,
			bool fireRowFilterDropDownPopulateEvents )
		{            
            // Existing items are cleared first, so repeated calls never stack items on top of each
            // other.
            valueList.ValueListItems.Clear();

            FilterOperandDropDownItems dropDownItems;

            // With no column, every standard item is included except Errors and NonErrors.
            if ( null != column )
                dropDownItems = column.FilterOperandDropDownItemsResolved;
            else
				dropDownItems = FilterOperandDropDownItems.Blanks |
						FilterOperandDropDownItems.NonBlanks |
						FilterOperandDropDownItems.Custom |
						FilterOperandDropDownItems.CellValues |
						FilterOperandDropDownItems.All;

			switch ( options )
			{
				case FilterValueListOptions.None:
					if ( ( FilterUIType.HeaderIcons == this.FilterUITypeResolved ) &&
						 ( FilterOperandDropDownItems.All == ( dropDownItems & FilterOperandDropDownItems.All ) ) )
					{
						valueList.ValueListItems.Add( new FilterValueListItem( FilterAllText, FilterAllText ) );
					}

					if ( FilterOperandDropDownItems.Custom == ( dropDownItems & FilterOperandDropDownItems.Custom ) )
					{
						if ( FilterUIType.FilterRow == this.FilterUITypeResolved )
							// add a dummy value for the Custom item so it wont display in the filter drop down list
							// until we add item render style for it
							valueList.ValueListItems.Add( new FilterValueListItem( new object(), FilterCustomText ) );
						else
							valueList.ValueListItems.Add( new FilterValueListItem( FilterCustomText, FilterCustomText ) );
					}

					if ( FilterOperandDropDownItems.Blanks == ( dropDownItems & FilterOperandDropDownItems.Blanks ) )
					{
						valueList.ValueListItems.Add( new FilterValueListItem( FilterBlanks, FilterBlanks ) );
					}

					if (FilterOperandDropDownItems.NonBlanks ==  (dropDownItems & FilterOperandDropDownItems.NonBlanks))
					{
						valueList.ValueListItems.Add( new FilterValueListItem( FilterNonBlanks, FilterNonBlanks ) );
					}
					break;

				case FilterValueListOptions.FilterUIProvider:

					if ( FilterOperandDropDownItems.All == ( dropDownItems & FilterOperandDropDownItems.All ) )
					{
						valueList.ValueListItems.Add( new FilterValueListItem( FilterAllText, FilterAllText ) );
					}

					if ( FilterOperandDropDownItems.Blanks == ( dropDownItems & FilterOperandDropDownItems.Blanks ) )
					{
						valueList.ValueListItems.Add( new FilterValueListItem( FilterBlanks, FilterBlanks ) );
					}
					break;


				case FilterValueListOptions.CellValuesOnly:
					break;
			}



			if ( FilterValueListOptions.CellValuesOnly != options && this.SupportsDataErrorInfoOnCellsResolved )
			{
				if (FilterOperandDropDownItems.Errors == (dropDownItems & FilterOperandDropDownItems.Errors))
				{
					valueList.ValueListItems.Add(new FilterValueListItem(FilterErrors, FilterErrors));
				}

				if (FilterOperandDropDownItems.NonErrors == (dropDownItems & FilterOperandDropDownItems.NonErrors))
				{
					valueList.ValueListItems.Add(new FilterValueListItem(FilterNonErrors, FilterNonErrors));
				}
			}


			// finally add the cell values
			if ( ( FilterOperandDropDownItems.CellValues != (dropDownItems & FilterOperandDropDownItems.CellValues) ) )
				return true;

			// Fire BeforeRowFilterDropDownPopulate event.
			//
			if ( fireRowFilterDropDownPopulateEvents )
			{            
				UltraGridBase grid = this.Layout != null ? this.Layout.Grid : null;

				if ( null != grid )
				{
					BeforeRowFilterDropDownPopulateEventArgs e = new BeforeRowFilterDropDownPopulateEventArgs( column, rows, valueList );

					grid.FireCommonEvent( CommonEventIds.BeforeRowFilterDropDownPopulate, e );

					// A handler that sets Handled stops the cell values from loading, and the
					// After event is skipped as well.
					if ( e.Handled )
						return true;
				}
			}


			// When the resolved action is None, no cell values are gathered, but the After event
			// still fires.
			if ( this.RowFilterActionResolved != RowFilterAction.None ) 
			{
				System.Collections.Hashtable hashtable = new Hashtable( );

				#region Formula Calculation

				if ( null != column && column.HasFormulaHolder )
				{
					if ( column.FormulaHolder.HasActiveFormula )
					{
						UltraGridBand band = column.Band;
						UltraGridLayout layout = band != null ? band.Layout : null;
						UltraGridBase grid2 = layout != null ? layout.Grid : null;
						IUltraCalcManager calcManager = grid2 != null ? grid2.CalcManager : null;

						if ( calcManager != null )
						{
							// Queued calc events are processed first, so the column values read
							// below include pending changes.
							calcManager.ProcessEventQueue();

							ColumnReference colRef = column.CalcReference;

							try
							{								
								// The flag is reset in the finally block, so it never stays set if
								// the calculation throws.
								colRef.disableRecalcDeferredOverride = true;
								layout.AddRecalcDeferredFormulasToRecalcChain_Helper( colRef );
								calcManager.EnsureCalculated( colRef, true );
							}
							finally
							{
								colRef.disableRecalcDeferredOverride = false;
							}
						}
					}
				}
				#endregion Formula Calculation

				TraverseRowsCallback callback;

				if ( null != rows )
				{
					callback = new TraverseRowsCallback( this, column, hashtable, includeFilteredOutRows, rows );

					// If we are iterating over the top-level rows, then we can
					// treat this a group-by rows so we don't call the parent
					// row's VerifyChildBandRows. 
					rows.TopLevelRowsCollection.InternalTraverseRowsHelper( 
						this, 
						callback,
						true);
				}
				else
				{
					callback = new TraverseRowsCallback( this, column, hashtable, includeFilteredOutRows, rows );

					// If we are iterating over the top-level rows, then we can 
					// treat this a group-by rows so we don't call the parent 
					// row's VerifyChildBandRows. 
					this.Layout.Rows.InternalTraverseRowsHelper(
						this,
						callback,
						true);
				}


				int index;

				// Create the array after iterating over the rows so the count
				// will be correct.
				//
				System.Collections.DictionaryEntry [] dictionaryEntryArray = 
					new DictionaryEntry [hashtable.Count];

				hashtable.CopyTo( dictionaryEntryArray, 0 );

				if ( ! callback.hasImagesInTable )
				{
					// This first sort is by display text. It puts equal texts next to each other,
					// which the duplicate check below needs.
					System.Array.Sort( dictionaryEntryArray, new UltraGridBand.FilterDropDownItemComparer( true, column ) );

					// Copy the sorted array and process it to append values to Text that are
					// the same but Values that represent different cell values.
					//
                    System.Collections.DictionaryEntry [] clonedDictionayArray = (System.Collections.DictionaryEntry [])dictionaryEntryArray.Clone( );

                    for ( int i = 0; i < dictionaryEntryArray.Length; i++ )
                    {
                        // Entries with the same display text get their key appended so each stays
                        // distinct in the list. For example, keys 5 and 5.0 that both show as "5"
                        // become "5 (5)" and "5 (5.0)". A text that matches neither neighbour is
                        // left unchanged.
                        if ( i > 0 && clonedDictionayArray[i].Value.ToString() == clonedDictionayArray[i - 1].Value.ToString() )
                            dictionaryEntryArray[i].Value = dictionaryEntryArray[i].Value + " (" + dictionaryEntryArray[i].Key + ")";
                        else if ( i < dictionaryEntryArray.Length - 1 
                            && clonedDictionayArray[i].Value.ToString() == clonedDictionayArray[i + 1].Value.ToString() )
                            dictionaryEntryArray[i].Value = dictionaryEntryArray[i].Value + " (" + dictionaryEntryArray[i].Key + ")";
                    }
				}

				bool forceShowDisplayText;
					if ( null != column )
						forceShowDisplayText = ! column.Editor.ComparesByValue( column.EditorOwnerInfo, null );
					else
						forceShowDisplayText = true;

				// When the cells have images, each entry holds an ImageAndDisplayText object
				// rather than plain text, so the list is ordered by value.
				if ( callback.hasImagesInTable )
					forceShowDisplayText = false;

				{
					// Now sort by values.
					//
					valueList.DisplayStyle = callback.hasImagesInTable ?
						ValueListDisplayStyle.DisplayTextAndPicture :
						ValueListDisplayStyle.Default;
					// This second sort sets the final order. It compares by display text when the
					// editor does not compare by value, and by value otherwise.
					System.Array.Sort( dictionaryEntryArray, 
						new FilterDropDownItemComparer( forceShowDisplayText, column ) );
				}

				ValueListItemsCollection valueListItemsCallection = valueList.ValueListItems;
				for ( index = 0; index < dictionaryEntryArray.Length; index++ )
				{
                    object keyObj = dictionaryEntryArray[ index ].Value;
                    
					// When the cells have images, the entry holds both the display text
					// and the image.
					//
					TraverseRowsCallback.ImageAndDisplayText imageAndTextDPObj = keyObj as TraverseRowsCallback.ImageAndDisplayText;
					
					ValueListItem item = valueListItemsCallection.Add( dictionaryEntryArray[index].Key,
						null != imageAndTextDPObj ? imageAndTextDPObj.displayText : keyObj.ToString( ) );

					if ( null != imageAndTextDPObj && null != imageAndTextDPObj.image )
						item.Appearance.Image = imageAndTextDPObj.image;

				}

				// Bump the version of the valuelist since the contents were changed.
				valueList.BumpContentsVersion();
			}

			if ( fireRowFilterDropDownPopulateEvents )
			{
				// Fire AfterRowFilterDropDownPopulate event.
				//
				UltraGridBase grid = this.Layout != null ? this.Layout.Grid : null;

				if ( null != grid )
				{
					AfterRowFilterDropDownPopulateEventArgs e = new AfterRowFilterDropDownPopulateEventArgs( column, rows, valueList );

					grid.FireCommonEvent( CommonEventIds.AfterRowFilterDropDownPopulate, e );
				}
			}

			return true;
		}
		#endregion // LoadFilterValueListHelper

		#region LoadFilterValueList

		internal bool LoadFilterValueList( ValueList valueList, 
			HeaderUIElement headerElement,
			bool includeFilteredOutRows, 
			FilterValueListOptions options )
		{
			// Make sure we clear any existing filter items out the valuelist
			//
			valueList.ValueListItems.Clear();

			// When the row filter mode is sibling rows only, get the rows
			// collection from the header element and use the rows of that.
			//
			RowFilterMode filterMode = this.RowFilterModeResolved;

			ColumnHeader colHeader = (ColumnHeader)headerElement.GetContext( typeof( ColumnHeader ), true );

			if ( null == colHeader )
				return false;

			UltraGridColumn column = colHeader.Column;

			if ( null == column )
				return false;

			bool retVal = false;

			if ( RowFilterMode.AllRowsInBand == filterMode )
			{
				retVal = this.LoadFilterValueListHelper( valueList, null, column, includeFilteredOutRows, options, true );
			}
			else
			{
				if ( RowFilterMode.SiblingRowsOnly == filterMode )
				{
					RowsCollection rows = (RowsCollection)headerElement.GetContext( typeof(RowsCollection), true );

					if ( null != rows )
					{
						retVal = this.LoadFilterValueListHelper( valueList, rows, column, 
							includeFilteredOutRows, options, true );
					}
					else
						retVal = false;
				}
				else
					return false;
			}

			return retVal;
		}
		#endregion // LoadFilterValueList

		#region AreAnyBandFiltersActive

		internal bool AreAnyBandFiltersActive
		{
			get
			{
				RowFilterMode rowFilterModeResolved = this.RowFilterModeResolved;

				if ( this.HasColumnFilters
					&& RowFilterMode.AllRowsInBand == rowFilterModeResolved )
				{
					return this.ColumnFilters.IsAnyColumnFilterActive;
				}

                if (null != this.layout &&
                    null != this.layout.AutoCompleteFilterCondition)
                    return true;

				return false;
			}
		}
		#endregion // AreAnyBandFiltersActive

		#region Summaries

		/// <summary>
		/// Returns the collection of summaries of the band.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[Infragistics.Shared.LocalizedDescription( "LD_UltraGridBand_P_Summaries" )]
		public SummarySettingsCollection Summaries
		{
			get
			{
				if ( null == this.summaries )
				{
					this.summaries = new SummarySettingsCollection( this );
					this.summaries.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.summaries;
			}
		}

		internal bool SummaryFooterCaptionVisibleResolved
		{
			get
			{
				if ( this.HasOverride && this.Override.ShouldSerializeSummaryFooterCaptionVisible( ) )
					return DefaultableBoolean.False != this.Override.SummaryFooterCaptionVisible;

				if ( null == this.Layout )
					return true;

				return this.Layout.SummaryFooterCaptionVisibleDefault;
			}
		}

		/// <summary>
		/// Gets or sets the caption of the summary footer.
		/// </summary>
		[Localizable( true )]
		[Infragistics.Shared.LocalizedDescription( "LDR_SummaryFooterCaption" )]
		public string SummaryFooterCaption
		{
			get
			{
				if ( null == this.summaryFooterCaption )
				{
					// The default caption depends on whether this is the root band.
					if ( null == this.ParentBand )
						return Infragistics.Shared.SR.GetString( "SummaryFooterCaption_RootRows" );

					return Infragistics.Shared.SR.GetString( "SummaryFooterCaption_ChildBandNonGroupByRows" );
				}

				return this.summaryFooterCaption;
			}
			set
			{
				// string.Compare accepts nulls. A change is notified only when the caption
				// actually differs, and setting null restores the default caption.
				if ( 0 != string.Compare( this.summaryFooterCaption, value, false, CultureInfo.CurrentCulture ) )
				{
					this.summaryFooterCaption = value;

					this.NotifyPropChange( PropertyIds.SummaryFooterCaption );
				}
			}
		}

		internal string SummaryFooterCaptionInternal
		{
			get
			{
				return this.summaryFooterCaption;
			}
		}

		/// <summary>
		/// Returns true if the summary footer caption needs to be serialized.
		/// </summary>
		protected bool ShouldSerializeSummaryFooterCaption( )
		{
			return null != this.summaryFooterCaption;
		}

		/// <summary>
		/// Resets the summary footer caption to its default value.
		/// </summary>
		public void ResetSummaryFooterCaption( )
		{
			this.SummaryFooterCaption = null;
		}

		internal bool HasSummaries
		{
			get
			{
				// An empty collection counts as no summaries, so it is not serialized.
				return null != this.summaries && this.summaries.Count > 0;
			}
		}

		/// <summary>
		/// Returns true if the summaries need to be serialized.
		/// </summary>
		protected bool ShouldSerializeSummaries( )
		{
			return this.HasSummaries;
		}

		/// <summary>
		/// Clears the summaries collection.
		/// </summary>
		public void ResetSummaries( )
		{
			if ( null != this.summaries )
				this.summaries.Clear( );
		}

		internal void InternalRefreshSummaries( )
		{
			bool summariesDirtied = false;

			// Summaries of this band and of its ancestor bands may depend on this band.
			//
			for ( UltraGridBand band = this; null != band; band = band.ParentBand )
			{
				if ( band.HasSummaries )
					summariesDirtied = band.Summaries.DirtySummarySettings( this ) | summariesDirtied;
			}

			// The grid element is dirtied only when some summary actually changed.
			if ( summariesDirtied && null != this.Layout )
				this.Layout.DirtyGridElement( );
		}

		#endregion Summaries

		#region InitializeOrderedColumns [ private ]

		private void InitializeOrderedColumns( )
		{
			// Clear the orderedColumnsDirty flag.
			// 
			this.orderedColumnsDirty = false;

			// Get the number of columns to initialize the capacity with.
			//
			int capacity = this.Columns.Count;

			// Make the capacity atleast 10 to improve efficiency.
			//
			if ( capacity < 10 )
				capacity = 10;

			if ( null == this.orderedColumns )
			{
				// Create the collection.
				// 
				this.orderedColumns = new HeadersCollection( capacity );
			}
			else
			{
				// Clear the collection and reset the capacity.
				// 
				this.orderedColumns.InternalClear();
				// Clearing and reusing the existing collection keeps the same instance for any
				// code that already holds it.
				this.orderedColumns.Capacity = capacity;
			}

			// Add all the column headers to the collection.
			//
			for ( int i = 0; i < this.Columns.Count; i++ )
			{
				this.orderedColumns.InternalAdd( this.Columns[i].Header );
			}

			// Sort the column list in the order in which the columns are supposed to
			// appear onscreen.
			// 
			if ( this.orderedColumns.Count > 1 )
				this.orderedColumns.Sort( new HeaderComparer() );

			// Set the visibile positions to is same as the actual positions.
			//
			UltraGridBand.SetVisiblePositionsToActual( this.orderedColumns );

			// Make sure we set the read only state of the collection before we return it
			//
			this.orderedColumns.SetReadOnly( true );

			// Also dirty the tab ordered columns.
			//
			this.DirtyTabOrderedColumns( );
		}
		#endregion // InitializeOrderedColumns

		#region InitializeOrderedGroups [ private ]  

		private void InitializeOrderedGroups( )
		{
			// Clear the orderedGroupsDirty flag.
			// 
			this.orderedGroupsDirty = false;

			// Get the number of Groupss to initialize the capacity with.
			//
			int capacity = this.Groups.Count;

			// Make the capacity atleast 10 to improve efficiency.
			//
			if ( capacity < 10 )
				capacity = 10;

			if ( null == this.orderedGroups )
			{
				// Create the Groups.
				// 
				this.orderedGroups = new HeadersCollection( capacity );
			}
			else
			{
				// Clear the Groups and reset the capacity.
				// 
				this.orderedGroups.InternalClear();
				this.orderedGroups.Capacity = capacity;
			}

			// Add all the Group headers to the collection.
			//
			for ( int i = 0; i < this.Groups.Count; i++ )
			{
				this.orderedGroups.InternalAdd( this.Groups[i].Header );
			}

			// Sort the Group list in the order in which the Groups are supposed to
			// appear onscreen.
			// 
			if ( this.orderedGroups.Count > 1 )
				this.orderedGroups.Sort( new HeaderComparer() );

			// Set the visibile positions to is same as the actual positions.
			//
			UltraGridBand.SetVisiblePositionsToActual( this.orderedGroups );

			// Make sure we set the read only state of the collection before we return it
			//
			this.orderedGroups.SetReadOnly( true );

			// Also dirty the tab ordered columns.
			//
			this.DirtyTabOrderedColumns( );
		}
		#endregion // InitializeOrderedGroups

		#region OrderedColumnHeaders

		internal HeadersCollection OrderedColumnHeaders
		{
			get
			{
				// A rebuild also happens when the column count no longer matches, so added or
				// removed columns are picked up without the dirty flag.
				if ( null == this.orderedColumns 
					|| this.orderedColumns.Count != this.Columns.Count 
					|| this.orderedColumnsDirty )
					InitializeOrderedColumns( );

				return this.orderedColumns;
			}
		}
		#endregion OrderedColumnHeaders

		#region OrderedGroupHeaders

		internal HeadersCollection OrderedGroupHeaders
		{
			get
			{
				// This uses the same rule as for columns: rebuild when missing, when the count
				// differs, or when marked dirty.
				if ( null == this.orderedGroups 
					|| this.orderedGroups.Count != this.Groups.Count 
					|| this.orderedGroupsDirty )
					InitializeOrderedGroups( );

				return this.orderedGroups;
			}
		}
		#endregion OrderedGroupHeaders

		#region HasOrderedGroups 

		internal bool HasOrderedGroups 
		{
			get
			{
				// This does not build the ordered list, unlike OrderedGroupHeaders.
				return ( null != this.orderedGroups && this.orderedGroups.Count > 0 );
			}
		}
		#endregion HasOrderedGroups 

		#region HasGroups

		internal bool HasGroups
		{
			get
			{
				return null != this.groups && this.groups.Count > 0;
			}
		}
		#endregion HasGroups

		#region OrderedHeaders

		internal HeadersCollection OrderedHeaders
		{
			get
			{
				// When groups are displayed, group headers replace column headers as the screen
				// order.
				return this.GroupsDisplayed ? this.OrderedGroupHeaders : this.OrderedColumnHeaders;
			}
		}
		#endregion // OrderedHeaders

		#region GetOrderedGroupHeadersClone

		internal List<HeaderBase> GetOrderedGroupHeadersClone( )
		{
			// A copy is returned, so callers may change it without touching the read-only ordered
			// collection.
			List<HeaderBase> list = new List<HeaderBase>( OrderedGroupHeaders.Count );

			for ( int i = 0; i < OrderedGroupHeaders.Count; i++ )
				list.Add( OrderedGroupHeaders[i] );

			return list;
		}
		#endregion GetOrderedGroupHeadersClone
	
		#region OrderedColsClone
		internal List<HeaderBase> OrderedColsClone
		{
			get
			{
				List<HeaderBase> list = new List<HeaderBase>( OrderedColumnHeaders.Count );

				if ( null != list )
				{
					for ( int i = 0; i < OrderedColumnHeaders.Count; i++ )
					{
						// Only ColumnHeader entries are copied; other header types are skipped.
						ColumnHeader hd = this.OrderedColumnHeaders[i] as ColumnHeader;

						if ( hd != null )
							list.Add( hd );
					}
				}

				return list;
			}
		}
		#endregion OrderedColsClone

		#region GetChildBandCount

		internal int GetChildBandCount( )
		{
			return this.GetChildBandCount( false );
		}

		internal int GetChildBandCount( bool excludeHidden )
		{
			// A hidden band, or a view style without multi-band display, reports no children when
			// hidden ones are excluded.
			if ( excludeHidden
				&& ( this.hidden || ! this.layout.ViewStyleImpl.IsMultiBandDisplay ) )
			{
				return 0;
			}

			int count		= 0;
			BandsCollection sortedBands = this.layout.SortedBands;
			int sortedBandCount = sortedBands.Count;

			if ( sortedBandCount > 1 )
			{				
				int index	= sortedBands.IndexOf( this );

				if ( index >= 0 )
				{
					// The scan starts just after this band and relies on child bands sorting after
					// their parent.
					for ( int i = index + 1; i < sortedBandCount; i++ )
					{
						UltraGridBand band = sortedBands[ i ];

						if ( band.ParentBand == this )
						{
							// Use the HiddenResolved instead of Hidden since hidden band's
							// that are associated with a merged band object should be
							// counted.
							//
							if ( !excludeHidden || ! band.HiddenResolved )
								count++;
						}
					}
				}
			}

			return count;
		}
		#endregion GetChildBandCount

		#region BindingList [ property ] 
		
		internal System.ComponentModel.IBindingList BindingList
		{
			get
			{
				return this.List as IBindingList;
			}
		}
		#endregion BindingList [ property ] 

		#region List
		
		internal System.Collections.IList List
		{
			get
			{
				CurrencyManager currencyManager = this.bindingManager as CurrencyManager;

				// if the band has a currency manager, use its list.
				//
				if ( null != currencyManager )
				{
                    // A band with a currency manager drops any cached list, so a stale copy is
                    // never returned later.
                    this.cachedList = null;
					return currencyManager.List;
				}

				// otherwise create a list from the grid's data source if it is
				// a generic enumerable and cache it.
				//
				else if ( null == this.cachedList )
				{

					if ( this.parentBand == null && null != this.Layout && null != this.Layout.Grid )
					{
						object ds = this.Layout.Grid.DataSource;
						Type memberType = null;

						if ( ds != null 
							 && DataBindingUtils.ImplementsGenericIEnumerable( ds.GetType( ), out memberType ) )
						{
							// For a root band bound to a generic enumerable, a List<T> is built
							// from it once and then cached. Later changes to the source are not
							// seen until the cache is cleared.
							Type listType = typeof( List<> ).MakeGenericType( new Type[]{ memberType } );
							this.cachedList = Activator.CreateInstance( listType, new object[]{ ds } ) as System.Collections.IList;
						}
					}

				}

				return this.cachedList;
			}
		}
		#endregion List

		#region GetCurrentParentRows

		internal RowsCollection GetCurrentParentRows( bool initializeIfNeeded )
		{
			return this.GetCurrentParentRows( initializeIfNeeded, false );
		}

		internal RowsCollection GetCurrentParentRows( bool initializeIfNeeded, 
            bool dontSyncRows )
		{
			// The root band's parent rows are always the layout's top-level rows.
			if ( null == this.parentBand )
				return this.layout.Rows;

			UltraGridRow parentRow = this.parentBand.GetCurrentRow( false, dontSyncRows );		

			if ( null == parentRow || null == parentRow.ChildBands )	
				return null;
			
			// Without initializeIfNeeded, null is returned instead of forcing the child rows to
			// load.
			if ( ! initializeIfNeeded && ! parentRow.ChildBands[ this ].HaveRowsBeenInitialized )	
				return null;
			
			return parentRow.ChildBands[ this ].TopLevelRows;
		}
		#endregion GetCurrentParentRows

		#region GetCurrentParentRowsForAddNew [internal]

		internal RowsCollection GetCurrentParentRowsForAddNew( )
		{
			UltraGrid grid = this.Layout != null ? this.Layout.Grid as UltraGrid : null;

			// A root band, or a grid that is not an UltraGrid, uses the current parent rows and
			// creates them if needed.
			if ( null == grid || this.IsRootBand )
				return this.GetCurrentParentRows( true );

			UltraGridRow row = this.Layout.ActiveRow;

			if ( null == row )
				return null;

			UltraGridBand parentRowBand = row.Band;

			if ( null != parentRowBand )
			{
				// If the active row is on a descendant band, use the ancestor
				// row of this band.
				//
				if ( parentRowBand.IsTrivialDescendantOf( this ) )
				{
					row = row.GetAncestorRow( this );

					if ( null == row )
						return null;

					return row.ParentCollection;
				}

				UltraGridBand reqBand = this.ParentBand;
				UltraGridRow testRow = row;

				// The chain is walked up from the active row until a row of the parent band holds
				// this band as a child.
				do
				{
					if ( testRow.Band == reqBand )
					{
						ChildBandsCollection ccs = testRow.ChildBands;

						if ( null != ccs )
						{
							if ( ccs.Exists( this ) )
								return ccs[ this ].Rows;
						}
					}

					testRow = testRow.ParentRow;
				} while ( null != testRow );
			}

			return null;
		}
		#endregion // GetCurrentParentRowsForAddNew [internal]
		
		#region OnListChanged

		private void OnListChanged( object sender, ListChangedEventArgs e )
		{
			// This runs for every list change, before the change type is checked.
			this.BumpHeaderCheckBoxSynchronizationVersion( );

			// If a row is added or deleted then we need to tell the parent
			// rows collection.
			//
			switch ( e.ListChangedType )
			{
				case ListChangedType.ItemAdded:
				case ListChangedType.ItemDeleted:

					// Added or deleted items are passed on only if the current rows collection
					// already exists, so no collection is created just to hear about the change.
					if ( this.IsCurrentRowRowsCollectionCreated( ) )
					{
						RowsCollection collection = this.GetCurrentParentRows( false, false );
						if ( collection != null )
							collection.OnListChangedHelper( e, true );
					}
					break;
			}

			switch ( e.ListChangedType )
			{
				case ListChangedType.PropertyDescriptorAdded:
				case ListChangedType.PropertyDescriptorChanged:
				case ListChangedType.PropertyDescriptorDeleted:
					// A changed event with no descriptor on a chaptered child band is handled
					// entirely by the parent band.
					if ( ListChangedType.PropertyDescriptorChanged == e.ListChangedType 
						&& null != this.parentColumn && null == e.PropertyDescriptor
						&& null != this.parentBand )
					{
						this.parentBand.OnListChanged( sender, e );
                        return;
					}

					// When a column is renamed, its formula reference has to be taken off
					// the calc network and re-added under the new name.
					//
					if ( ListChangedType.PropertyDescriptorChanged == e.ListChangedType )
					{
						int oldPosition	= e.OldIndex;
						if ( 0 <= oldPosition && oldPosition < this.Columns.Count )
						{
							UltraGridColumn column = this.Columns[ oldPosition ];

							// A reference whose name no longer matches the column key is removed
							// and re-added, so formulas follow the new name.
							if ( column.FormulaHolder.CalcReference.ElementName != column.Key )
							{
								this.Columns[ oldPosition ].FormulaHolder.RemoveReferenceFromCalcNetwork( );
								this.Columns[ oldPosition ].FormulaHolder.AddReferenceToCalcNetwork( );

							}

						}
                    }
					
					ColumnAddedRemovedChangedHandler(e);
					break;
			}

		}
		#endregion OnListChanged

		#region AllowAdd

		internal bool AllowAdd( System.Collections.IList dataList )
		{
			// An AllowAddNew of No always wins, whatever the list allows.
			if ( Infragistics.Win.UltraWinGrid.AllowAddNew.No == this.AllowAddNewResolved )
				return false;
			
			if ( dataList is IBindingList )
				return ((IBindingList)dataList).AllowNew;

			// A plain IList can take new rows unless it is fixed size. A null list never allows
			// adding.
			if ( null != dataList )
				return ! dataList.IsFixedSize;

			return false;
		}
		#endregion // AllowAdd

		#region AllowDelete

		/// <summary>
		/// The return value tells whether canDelete was determined. False means there is no list to
		/// ask, and canDelete stays false.
		/// </summary>
		internal bool AllowDelete( out bool canDelete )
		{
			// Assume that deletions are not allowed.
			//
			canDelete = false;

			// Deletion is disabled by setting, so the answer is known: true is returned with
			// canDelete false.
			if ( Infragistics.Win.DefaultableBoolean.False == AllowDeleteResolved )
				return true;

			if ( this.BindingList != null )
			{
				canDelete = BindingList.AllowRemove;
				return true;
			}

			if ( this.List == null )
				return( false );

			// Can remove if the list is not FixedSize.
			//
			canDelete = !this.List.IsFixedSize;

			return true;
		}

		internal bool AllowDelete( UltraGridRow row )
		{
			if ( null == row ) 
				return false;

			RowsCollection rows = row.ParentCollection;

			if ( null != rows )
			{
				// Determine if the row is bound to either a BindingList or a list and
				// return based on that.
				//
				if ( rows.BindingList != null )
					return( rows.BindingList.AllowRemove );
				
				// A list that is not a binding list allows removal unless it is fixed size.
				if ( null != rows.Data_List )
					return( ! rows.Data_List.IsFixedSize );
			}

			return false;
		}
		#endregion // AllowDelete

		#region SetGroupByValues

		internal void SetGroupByValues( UltraGridGroupByRow parentGroupByRow, UltraGridRow row )
		{
			object value	= parentGroupByRow.Value;
			UltraGridColumn column = parentGroupByRow.Column;

			// The row takes the group-by value of each enclosing level.
			row.SetCellValue( column, value );

			UltraGridGroupByRow parentGroupByRowTemp = parentGroupByRow.ParentRow as UltraGridGroupByRow;

			// The recursion climbs nested group-by rows, setting each level's column in turn until
			// the parent is not a group-by row.
			if ( null != parentGroupByRowTemp )
				this.SetGroupByValues( parentGroupByRowTemp, row );
		}
		#endregion // SetGroupByValues

		#region GetAddNewContext

		private bool GetAddNewContext( out UltraGridGroupByRow groupByRow )
		{
			groupByRow = null;

			UltraGrid grid = this.Layout.Grid as UltraGrid;

			// A pending temporary active row is assigned first, so ActiveRow below reflects it.
			if ( null != grid )
				grid.EnsureTempActiveRowAssigned( );

			UltraGridRow activeRow = this.Layout.ActiveRow;

			// With group-by columns there is no group to add into unless a row is active.
			if ( null == activeRow && this.HasGroupBySortColumns )
				return false;

			// A root band with no active row can add at the top level.
			if ( null == activeRow && null == this.ParentBand )
				return true;

			if ( null == activeRow )
				return false;

			if ( ! this.HasGroupBySortColumns )
			{
				// Without grouping, an active row in this band, its parent band, or a sibling band
				// is enough context.
				if ( activeRow.Band == this 
					|| activeRow.Band == this.ParentBand
					|| activeRow.Band.ParentBand == this.ParentBand 
				)				
					return true;
			}
   
			UltraGridRow testRow = activeRow;

			while ( null != testRow && testRow.Band != this )
				testRow = testRow.ParentRow;

			// Otherwise the active row must lie inside a row of this band.
			if ( null == testRow || testRow.Band != this )
				return false;

			if ( this.HasGroupBySortColumns )
			{
				if ( ! ( testRow is UltraGridGroupByRow ) )
					groupByRow = testRow.ParentRow as UltraGridGroupByRow;
				else
				{
					UltraGridGroupByRow ggbr = (UltraGridGroupByRow)testRow;

					// Only the innermost group-by level, matching the last group-by column, can
					// receive new rows.
					if ( this.SortedColumns.IndexOf( ggbr.Column.Key ) 
						!= this.SortedColumns.LastGroupByColIndex )
						return false;

					groupByRow = ggbr;

				}
			}

			return true;
		}
		#endregion // GetAddNewContext

	}
}
