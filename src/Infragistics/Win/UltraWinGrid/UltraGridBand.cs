#region Using directives
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;

#endregion // Using directives

namespace Infragistics.Win.UltraWinGrid
{
    #region UltraGridBand Class

	/// <summary>
	/// Band object of the UltraWinGrid
	/// </summary>
    public partial class UltraGridBand : 
        Infragistics.Shared.KeyedSubObjectBase
        ,ISelectionStrategyProvider
        ,Layout.ILayoutGroup
		,ISerializable
	{
		#region GetCurrentRow

        /// <summary>
        /// Convenience overload that keeps the row collections in sync while resolving the current
        /// row.
        /// </summary>
        internal UltraGridRow GetCurrentRow( bool ensureExpanded )
		{
			return this.GetCurrentRow( ensureExpanded, false );
		}

		/// <summary>
		/// Resolves the row at the binding manager's position by recursing up to the root band and
		/// walking back down. Returns null when the band is unbound, the position is past the
		/// loaded rows, or a needed parent row cannot be expanded.
		/// </summary>
		internal UltraGridRow GetCurrentRow( bool ensureExpanded, bool dontSyncRows )
		{
			if ( null == this.bindingManager )
				return null;

			if (this.parentBand == null)
			{
				// When dontSyncRows is true the NoSync count is used, so resolving the current row
				// does not force a re-sync of the rows collection.
				int lastIndex = dontSyncRows ? this.Layout.Rows.ActualRowsCount_NoSync :
					this.Layout.Rows.ActualRowsCount;				

				// A position of -1 (no current item) is below every count, so it reaches
				// GetRowWithListIndexHelper. Only the child-band branch below checks for a
				// negative position.
				if ( this.bindingManager.Position < lastIndex )
					return this.Layout.Rows.GetRowWithListIndexHelper( this.bindingManager.Position, dontSyncRows );
			}
			else
			{
				// The parent band's current row has to be found first, because this band's
				// position is relative to the child rows of that row.
				UltraGridRow parentRow = this.parentBand.GetCurrentRow( ensureExpanded, dontSyncRows );

				if ( parentRow != null )
				{
					if ( ensureExpanded && !parentRow.Expanded )
					{
						// Expanding can be cancelled, so Expanded is read back afterwards. If it
						// is still false, there is no reachable current row in this band.
						parentRow.Expanded = true;

						if ( !parentRow.Expanded )
							return null;
					}

					// The position indexes the top-level rows of this band under the parent's
					// current row, not a band-wide list.
					UltraGridChildBand childBand = parentRow.ChildBands[this];

					if ( childBand != null && this.bindingManager.Position >= 0 )
					{
						RowsCollection rows = childBand.TopLevelRows;

						int lastIndex = dontSyncRows ? rows.ActualRowsCount_NoSync :
							rows.ActualRowsCount;

						if ( this.bindingManager.Position < lastIndex )
							return rows.GetRowWithListIndexHelper( this.bindingManager.Position, dontSyncRows );
					}
				}
			}

			return null;		
		}

		#endregion //GetCurrentRow

		#region UnWireDataSource
		/// <summary>
		/// Detaches every handler added by WireDataSource and drops the binding manager. It also
		/// drops the last bound list and any row edit template binding. The cached list is always
		/// cleared, even when no binding manager was set, so calling this twice is harmless.
		/// </summary>
		internal void UnWireDataSource()
		{
			if ( null != this.bindingManager )
			{
				bool debug = binding_debug;

				CurrencyManager cm = this.BindingManager as CurrencyManager;

				if (cm != null)
				{
					// Handlers are removed through the same stored delegate fields that were
					// added, so removal matches the earlier subscription.
					cm.CurrentChanged -= this.currentChangedHandler;
					cm.PositionChanged -= this.positionChangedHandler;
					cm.ItemChanged  -= this.itemChangedHandler;
				}

				this.bindingManager.Bindings.CollectionChanged -= this.bindingsChangedHandler;

				// The list is unhooked before bindingManager is set to null, because the unhook
				// may still need the manager.
				this.UnHookFromBindingList();

				this.bindingManager = null;
				this.lastBoundList = null;

				if (this.rowEditTemplate != null)
				{
					// The template is detached from this band before the reference is dropped.
					this.rowEditTemplate.Initialize(null);
					this.rowEditTemplate = null;
				}
			}

			this.cachedList = null;
		}
		#endregion

		#region WireDataSource
		/// <summary>
		/// Subscribes to currency and binding changes for the current binding manager. Nothing is
		/// wired when only the data structure is being extracted. Each call adds handlers again, so
		/// it needs a matching UnWireDataSource before it is called a second time.
		/// </summary>
		private void WireDataSource()
		{
			if (null != this.bindingManager)
			{
				if (this.Layout != null && this.Layout.ExtractDataStructureOnly)
					return;
				
				bool debug = binding_debug;

				this.InitBindingHandlers( );

				CurrencyManager cm = this.BindingManager as CurrencyManager;

				if (cm != null)
				{
					cm.CurrentChanged += this.currentChangedHandler;
					cm.PositionChanged += this.positionChangedHandler;
					cm.ItemChanged += this.itemChangedHandler;
				}

				this.bindingManager.Bindings.CollectionChanged += this.bindingsChangedHandler;

				// The code that hooks into the binding list is in a separate method.
				// 
				this.EnsureProperlyHookedIntoBindingListListChanged( );

				// The list that was wired is remembered so a later change of the bound list can be
				// detected.
				this.lastBoundList = this.List;

				// Handle row edit template.
				if (this.rowEditTemplate != null)
					this.rowEditTemplate.Initialize(this);
			}
		}
		#endregion

		#region DataSource_PositionChanged
		/// <summary>
		/// Handles a change of the currency manager's position. It ends the pending add-row state,
		/// re-syncs the rows if their count has drifted, and moves the temporary active row so
		/// cells paint with the current record.
		/// </summary>
		internal void DataSource_PositionChanged( object sender, System.EventArgs ea )
		{
			// An add-row stays marked as such only while the position is still on it or an AddNew
			// is in progress. Moving off it clears the flag.
			if (this.lastAddedRow != null && this.inAddNew == false && this.lastAddedRow.ListIndex != this.BindingManager.Position)
			{
				this.lastAddedRow.InternalSetIsAddRow(false);
				this.lastAddedRow = null;
			}

			// Child bands are loaded before any row collections are looked at, so the checks below
			// see the full band structure.
			this.EnsureChildBandsLoaded();	

			if ( !this.IsCurrentRowRowsCollectionCreated() )
				return;

			// Allows ignoring data source position changes.
			if (this.Layout.IgnoreDataSourePositionChange)
				return;

			// In a single-band view style, child bands are not shown, so their position changes
			// are ignored.
			if ( this.parentBand != null && !this.layout.ViewStyleImpl.IsMultiBandDisplay )
				return;

			// We have to re-sync the rows here because we use the hidden flag
			// of the row in the HiddenResolved property.
			// 
			if ( this.HiddenResolved )
				return;

			// The rows are looked up without syncing, so this handler does not trigger a re-sync
			// while checking whether one is needed.
			RowsCollection collection = this.GetCurrentParentRows( false, true );
			
			if ( null != this.BindingManager && null != collection && !collection.IsRowsDirty )
			{
				// A mismatch between the binding count and the loaded row count means rows were
				// added or removed outside the list-change notifications.
				if ( this.BindingManager.Count != collection.ActualRowsCount )
				{
					// When the band is hooked into the list, list-change events already keep the
					// rows current. Only the unhooked case needs the rows marked dirty here.
					if ( !this.HookIntoList ) 
					{
						// If the row is in a collapsed state then
						// just dirty the rows collection so that next time the child rows
						// are accessed the collection is regenerated
						// for this band
						if ( null != collection.ParentRow &&
							!collection.ParentRow.Expanded )
						{
							collection.DirtyRows();
						}
							// if the parent row is showing then rebuild the
							// child rows collection now
						else
						{
							collection.DirtyRows();
						}
					}

					// A repaint is requested whenever the counts differ, hooked or not.
					this.Layout.Grid.Invalidate();
				}
			}

			// Set the temp active row to the row at the currency manager's position so that
			// the cells are painted with the right value lists.
			//
			if ( this.Layout.Grid is UltraGrid )
			{
				UltraGrid ultraGrid = (UltraGrid)this.Layout.Grid;

				if ( ultraGrid.SyncWithCurrencyManager && null != this.BindingManager && this.BindingManager.Position >= 0)
				{
                    // Dirty rows would give stale list indexes, so the active row is only moved
                    // when the rows are in sync.
                    if (null == collection || !collection.IsRowsDirty)
					{
						// Only active synchronization is suspended, not the current row sync.
						// 
						UltraGridRow row = this.Layout.Grid.RowSynchronizationSuspended ? this.GetCurrentRow( false, true ) : this.GetCurrentRow( false );

						if ( null != row )
						{
							// Tells the outgoing active row to close its template when the active
							// row changes.
							if ( null != this.Layout.Grid.ActiveRow )
								this.Layout.Grid.ActiveRow.forceTemplateCloseOnActionRowChanged = true;

							
							this.Layout.Grid.TempActiveRow = row;
						}
					}
				}
			}

			// A combo keeps its selected row, rather than an active row, in step with the currency
			// manager.
			if ( this.Layout.Grid is UltraCombo )
				((UltraCombo)this.Layout.Grid).SyncSelectedRowWithCurrencyManager( true );
		}
		#endregion

		#region CalculateBandMetrics

		/// <summary>
		/// Lays out the headers left to right and sets the band extent, which includes the pre-row
		/// area and, when there is no cell area, the row selector. It then places the band's origin
		/// relative to priorBand. Example: visible headers of 80 and 120 with a pre-row area of 16
		/// give an extent of 216.
		/// </summary>
		internal void  CalculateBandMetrics( UltraGridBand priorBand )
		{
			// used as a running total of the extent of the visible columns
			//
			int		totalExtent = 0;
			// used to track if the first visible header is encountered yet
			//
			bool	firstItem = true;
			
			// Reset this member in case the call to the view style
			// AdjustBandOrigin below doesn't set the origin
			bandExtent_BeforeAutoFitExtendLastColumn = 0;

			// The old extent is kept so the drop-down is resized only when the extent actually
			// changes.
			int old_extent = this.extent;
			
			// Keeps track of the last visible header so that its LastItem flag can be set
			// after the loop.
			//
			HeaderBase currentLastVisibleHeaderInBand = null;
            
			// This must come before synchronizationAdjustment is reset, because validating the
			// lists dirties the metrics and would otherwise undo the reset.
			this.Layout.ValidateSynchronizedColLists( );

			// It is important that the synchronization happen after we have validated synchronized column lists because
			// validating synchronized column lists would dirty all the metrics and thereby recalculating the metrics.
			//
			this.synchronizationAdjustment = 0;

            ColScrollRegion exclusiveColScrollRegion = null;

			System.Collections.Generic.List<HeaderBase> allOrderedHeaders = this.GetAllOrderedHeaders();
			ViewStyleBase viewStyle = this.Layout.ViewStyleImpl;

			#region New Header Loop

			foreach ( HeaderBase header in allOrderedHeaders )
			{
				header.InitSynchronization();

                #region RowLayout

                // Hidden headers get origin 0 and do not move the running total.
                if (header.Hidden)
                {
                    header.SetOrigin(0);
                    continue;
                }
                else if (this.UseRowLayoutResolved)
                {
                    // In row layout mode, header positions come from the cached layout rectangles
                    // instead of the running total.
                    RowLayoutColumnInfo colInfo =
                        ((IProvideRowLayoutColumnInfo)header).RowLayoutColumnInfo;

                    header.SetOrigin(colInfo.CachedHeaderRect.Left);
                    GroupHeader groupHeader = header as GroupHeader;
                    if (groupHeader != null)
                        groupHeader.Group.SetWidth(colInfo.CachedHeaderRect.Width, false, false, false, false);

                    continue;
                }
                #endregion //RowLayout

				// If the header is assigned to an (exclusive) scroll region, then we also need
				// to adjust the width of the scroll region as the contents have changed.
				//
                exclusiveColScrollRegion = header.ExclusiveColScrollRegion;

                // Headers in an exclusive scroll region are sized by that region and are left out
                // of the band's running extent, FirstItem and LastItem.
                if (null != exclusiveColScrollRegion)
                {
					exclusiveColScrollRegion.AdjustExclusiveWidth(header, viewStyle);
				}
				else
				{				
					// get a local copy of the width
					//
					int headerExtent = header.Extent;

					header.FirstItem	= firstItem;

					// set the position of this column
					//
					header.SetOrigin( totalExtent );

					// LastItem is cleared on every header; only the last header that has a width
					// gets it back after the loop.
					header.LastItem = false;

					// if this column is visible, increment the position member
					// so that we know where to position the next column
					//
					if ( headerExtent > 0 )
					{
						totalExtent += header.Extent;

						// reset the firstItem variable to false so that subsequent
						// headers aren't identified as first headers
						//
						firstItem = false;
						
						currentLastVisibleHeaderInBand = header;
					}
				}
            } // end for loop

            #endregion // New Header Loop

            // Now we know what the last visible header in band was. Set the LastItem to that.
            //
            if (null != currentLastVisibleHeaderInBand)
                currentLastVisibleHeaderInBand.LastItem = true;

            // A card view band keeps a placeholder cell-area extent of 1. The pre-row area is
            // added to that below, and the row selector is not.
            if ( this.CardView )
                this.extent = 1;
            else if ( this.UseRowLayoutResolved )
                this.extent = this.GetExtentLayout();
            else
                this.extent = totalExtent;

			// The row selector width is added only when there is no cell extent at all. In the
			// other case the header origins start at 0 and the selector area is not counted here.
			if ( this.extent < 1 )
				this.extent += this.RowSelectorExtent + this.PreRowAreaExtent;
			else
				this.extent += this.PreRowAreaExtent;
			
			// In design mode, a hidden row-layout band skips origin placement and the drop-down
			// resize.
			if ( this.HiddenResolved && this.UseRowLayoutResolved && ( this.Layout.Grid != null ) 
				&& this.Layout.Grid.DesignMode )
				return;

			viewStyle.AdjustBandOrigin( this, priorBand, ref this.origin );

			// If the band extent has changed then notify the drop down so that it
			// recalculates its size.
			//
			UltraDropDownBase dropDown = this.Layout.Grid as UltraDropDownBase;
			// The resize is skipped while scroll-region metrics are being initialized, so a
			// half-computed extent cannot trigger it.
			if ( null != dropDown && this.extent != old_extent && !this.Layout.ColScrollRegions.InitializingMetrics )
				dropDown.ReCalculateDropDownSize( true, false );

			// after everything is done, we may need the original band extent that was calculated before 
			// the auto fitting
			//
			this.bandExtent_BeforeAutoFitExtendLastColumn = this.extent;
		}

		/// <summary>
		/// Recomputes this band's origin from its parent. When asked, it does the same for every
		/// descendant, visiting the sorted bands that come after this one and whose parent is this
		/// band.
		/// </summary>
		internal void ResetBandOrigins( bool adjustChildBandsAlso )
		{
			this.layout.ViewStyleImpl.AdjustBandOrigin( this, this.parentBand, ref this.origin );

			if ( !adjustChildBandsAlso )
				return;

			// adjust children bands as well
			//
			for ( int i = this.Index + 1; i < this.Layout.SortedBands.Count; i++ )
			{
				UltraGridBand childBand = this.Layout.SortedBands[i];

				if ( this == childBand.ParentBand )
					childBand.ResetBandOrigins( adjustChildBandsAlso );
			}
		}

		#endregion // CalculateBandMetrics
		
		#region OverallWidth

		/// <summary>
		/// The full band extent, including the pre-row area.
		/// </summary>
		internal int OverallWidth 
		{
			get 
			{
				return this.extent;
			}
		}
		#endregion

        #region SynchronizeColWidths

        /// <summary>
        /// Synchronizes each ordered header's width. Any width change collected in
        /// synchronizationAdjustment is applied once to the extent and to the descendant band
        /// origins, and then reset to zero so it cannot be applied twice.
        /// </summary>
        internal void SynchronizeColWidths( )
        {
            HeadersCollection oh = this.OrderedHeaders;

            ViewStyleBase viewStyle = this.Layout.ViewStyleImpl;

            for ( int i = 0; i < oh.Count; i++ )
            {
                HeaderBase header = oh[i];

                header.Synchronize( );
            }

            // If synchronization causes the band width to change, then adjust the extent,
			// the other band origins and invalidate their metrics. This is to make sure that
			// the header separators are layed out right after resizing the column.
			//
			if ( this.synchronizationAdjustment != 0 )
			{
				this.extent += this.synchronizationAdjustment;
				// The pre-auto-fit extent is kept equal to the adjusted extent so a later auto-fit
				// starts from the synchronized width.
				this.bandExtent_BeforeAutoFitExtendLastColumn = this.extent;

				if ( null != viewStyle )
					viewStyle.AdjustDescendantBandOrigins( this, this.synchronizationAdjustment );
                
				this.synchronizationAdjustment = 0;
			}
        }
		#endregion // SynchronizeColWidths

		#region UpdateExclusizeColRegionWidths

		/// <summary>
		/// Pushes header widths into their exclusive scroll regions. A card view band has no
		/// per-header widths, so every exclusive region is sized from the card band as a whole.
		/// </summary>
		internal void UpdateExclusizeColRegionWidths()
		{
            if (this.CardView)
            {
                foreach (ColScrollRegion region in this.Layout.ColScrollRegions)
                {
                    if (region.IsExclusive)
                        region.UpdateExclusiveWidthWithCardBand(this);
                }
                return;
            }
            
			HeadersCollection headers = this.OrderedHeaders;

			for ( int i = 0; i < headers.Count; i++ )
			{
				HeaderBase header = headers[i];

				if ( header.Hidden )
					continue;

				ColScrollRegion colscrollRegion = header.ExclusiveColScrollRegion;

				if ( null != colscrollRegion )
					colscrollRegion.UpdateExclusiveWidth( header );
			}
		}
		#endregion // UpdateExclusizeColRegionWidths

		#region HasChildBands
        
		/// <summary>
		/// Returns true if band has child bands.
		/// </summary>
		internal bool HasChildBands()
		{
			return this.HasChildBands( true );
		}

		/// <summary>
		/// Counts only visible child bands unless visibleBandsOnly is false.
		/// </summary>
		internal bool HasChildBands( bool visibleBandsOnly )
		{
			return this.GetChildBandCount( visibleBandsOnly ) > 0;
		}
		#endregion // HasChildBands
		
		#region PreRowAreaExtent
	
		/// <summary>
		/// Width of the indentation area before the row selector. An explicit indentation (anything
		/// other than -1) wins. A card view child band otherwise uses at least 8, or the widest
		/// pre-row area of its non-card sibling bands. Grids other than UltraGrid have no pre-row
		/// area.
		/// </summary>
		internal int PreRowAreaExtent
		{
			get 
			{
				if ( this.CardView )
				{
					int cardIndentation = 0;

					// If Indentation is explicitly set on the card view band then use that
					// instead of calculating the value using the other bands.
					//
					if ( -1 != this.indentation )
						return this.indentation;

                    if (null != this.parentBand)
                    {
						cardIndentation = 8;
						int i = 1;

						// The loop starts at 1 because sorted band 0 cannot share this band's
						// parent.
						for ( ; i < this.Layout.SortedBands.Count; i++ )
						{
							UltraGridBand band = this.Layout.SortedBands[i];

							if ( band.ParentBand == this.parentBand && !band.CardView )
								cardIndentation = Math.Max( cardIndentation, band.PreRowAreaExtent );
						}
                    }

					return cardIndentation;
				}

				if ( !( this.Layout.Grid is UltraGrid ) )
					return 0;
			
				int extent = 0; 
				
				ShowExpansionIndicator showExpansionIndicatorResolved = this.ExpansionIndicatorResolved;

				// Any explicit expansion indicator setting other than these three leaves room only
				// in multi-band views where the band has a parent or visible children.
				if ( ShowExpansionIndicator.Always == showExpansionIndicatorResolved 
					||  ShowExpansionIndicator.CheckOnDisplay == showExpansionIndicatorResolved
					|| ShowExpansionIndicator.CheckOnExpand == showExpansionIndicatorResolved )
				{
					extent = PreRowSelectorWidth;
				}
				else
				{
					if ( this.Layout.ViewStyleImpl.IsMultiBandDisplay )
					{
                        if (null != this.ParentBand && !this.HasGroupBySortColumns)
                        {
                            extent = PreRowSelectorWidth;
                        }
						else if ( this.GetChildBandCount( true ) > 0 )
						{
							extent = PreRowSelectorWidth;
						}
					}
				}

				int indentation = this.indentation;

				return indentation == -1 ? extent : indentation;
			}
		}
		#endregion // PreRowAreaExtent


		// CalcRowConnectorLineOffsetHelper
		//
		private int CalcRowConnectorLineOffsetHelper( )
		{
			// The connector line sits midway across the indentation, capped by an explicit smaller
			// indentation. Example: a width of 20 with indentation 10 gives an offset of 5.
			int indentation = this.PreRowSelectorWidth;

			if ( -1 != this.indentation && this.indentation < indentation )
				indentation = this.indentation;

			return indentation / 2;
		}

		// HasIndependentRowConnectorsFromSiblingBands
		//
		private bool HasIndependentRowConnectorsFromSiblingBands
		{
			get
			{
				// Only non-card child bands without group-by share connector lines with their
				// siblings. Root bands, group-by bands and card views always draw their own.
				return null != this.parentBand && !this.HasGroupBySortColumns ? this.CardView : true;
			}
		}

		// CalcRowConnectorLineOffset
		//
		private int CalcRowConnectorLineOffset( )
		{
			// Bands that share connectors use the smallest offset among neighbouring siblings, so
			// the vertical lines line up. The scan in each direction stops at the first sibling
			// that draws its own connectors.
			int lineOffset = this.CalcRowConnectorLineOffsetHelper( );

			if ( ! this.HasIndependentRowConnectorsFromSiblingBands )
			{
				BandsCollection sortedBands = null == this.Layout ? null : this.Layout.SortedBands;
				int index = this.Index;

				// We are using sorted bands here since band indices don't work
				// as well when group-by is present.
				// 
				if ( index > 0 && null != sortedBands )
				{
					for ( int i = index - 1; i >= 0; i-- )
					{
						UltraGridBand siblingBand = sortedBands[i];
						if ( siblingBand.parentBand == this.parentBand )
						{
							if ( siblingBand.HasIndependentRowConnectorsFromSiblingBands )
								break;
							else
								lineOffset = Math.Min( lineOffset, siblingBand.CalcRowConnectorLineOffsetHelper( ) );
						}
					}

					int count = sortedBands.Count;
					for ( int i = index + 1; i < count; i++ )
					{
						UltraGridBand siblingBand = sortedBands[i];
						if ( siblingBand.parentBand == this.parentBand )
						{
							if ( siblingBand.HasIndependentRowConnectorsFromSiblingBands )
								break;
							else
								lineOffset = Math.Min( lineOffset, siblingBand.CalcRowConnectorLineOffsetHelper( ) );
						}
					}
				}
			}

			return lineOffset;
		}

		// RowConnectorLineOffset
		//
		internal int RowConnectorLineOffset
		{
			get
			{
				// The offset is cached per GrandVerifyVersion. With no layout it is recalculated
				// on every read.
				if ( null == this.layout
					||
					this.verifiedGrandVerifyVersion != this.layout.GrandVerifyVersion )
				{
					this.cachedRowConnectorLineOffset = this.CalcRowConnectorLineOffset( );

					if ( null != this.layout )
						this.verifiedGrandVerifyVersion = this.layout.GrandVerifyVersion;
				}

				return this.cachedRowConnectorLineOffset;
			}
		}

		#region RowSelectorExtent and RowSelectorWidthResolved

		internal int RowSelectorExtent
		{
			get
			{
				return this.RowSelectorWidthResolved;
			}
		}
		
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int RowSelectorWidthResolved
		{
			get
			{
				// Row selectors take space only in an UltraGrid, and only when they are turned on
				// and the band is not a card view.
				if ( this.HasRowSelectors 
					&& this.Layout.Grid is UltraGrid )
				{
					// An explicitly set override width takes precedence over the layout default.
					if ( this.HasOverride && this.overrideObj.ShouldSerializeRowSelectorWidth( ) )
						return this.overrideObj.RowSelectorWidth;

					return this.Layout.GetRowSelectorWidthDefault( this );
				}
				return 0;
			}
		}
		#endregion // RowSelectorExtent and RowSelectorWidthResolved

		#region HasRowSelectors

		internal bool HasRowSelectors
		{
			get
			{
				if ( this.CardView )
					return false;

				return this.RowSelectorsResolved == DefaultableBoolean.True;
			}
		}
		#endregion // HasRowSelectors

		#region Card View Metrics - Private

		/// <summary>
		/// Size of the card expand and collapse button. With themes it is the larger of the themed
		/// expand and collapse glyphs. If no graphics object is available it falls back to 18x18
		/// scaled for DPI, and without themes it uses 12x12 scaled for DPI. Touch-mode enlargement
		/// is skipped when imageOnly is true.
		/// </summary>
		internal Size GetIdealCompressedCardViewButtonSize( bool imageOnly = false )
		{
			// Get the ideal card view button size from the themes when they are used.
			//
			bool useThemes = this.Layout.ThemesBeingUsed;
			Control control = this.Layout.Grid;

			Size size;
			if ( useThemes )
			{
				Graphics graphics = this.Layout.GetCachedGraphics( );
				if ( null != graphics )
				{
					Size size1 = XPThemes.Explorer.GetButtonSize( control, 
						Infragistics.Win.ThemedExplorer.ExplorerButtonType.NormalGroupExpand, Infragistics.Win.ThemedExplorer.ExplorerButtonState.Normal, graphics );
					Size size2 = XPThemes.Explorer.GetButtonSize( control, 
						Infragistics.Win.ThemedExplorer.ExplorerButtonType.NormalGroupCollapse, Infragistics.Win.ThemedExplorer.ExplorerButtonState.Normal, graphics );
					// The cached graphics object is released right after measuring, so the
					// layout's graphics cache is not held.
					this.Layout.ReleaseCachedGraphics( graphics );
					graphics = null;

					size = new Size( Math.Max( size1.Width, size2.Width ),
						Math.Max( size1.Height, size2.Height ) );
				}
				else
					size = DpiUtilities.ConvertToScaledDpi( control, new Size( 18, 18 ) );
			}
			else
				size = DpiUtilities.ConvertToScaledDpi( control, new Size( 12, 12 ) );

			// If in touch mode then the buttons need to be bigger.
			// 
			if ( ! imageOnly )
				size = this.AdjustForTouchMode( size );

			return size;
		}

		/// <summary>
		/// The caption height per line is the tallest of the normal, selected and active caption
		/// fonts. It is never less than 4 plus the button height, and it is multiplied by
		/// CaptionLines. Example: fonts of 13, 15 and 14 with an 18-pixel button give max(15, 22) =
		/// 22 per line.
		/// </summary>
		internal int CardCaptionHeight
		{
			get
			{
				if ( !this.CardSettings.ShowCaption )
					return 0;

				// Optimizations - cache fonts and height
				//
				if (!this.isCardCaptionFontHeightCached)
				{
					int fontHeight = 0;

					// Calculate the card caption font height. Take the max of the normal,
					// selected and active caption appearances.
					// 
					UltraGridOverride overrideObj = this.LowestLevelOverride;
					if (null != overrideObj)
					{
						fontHeight = this.GetBLOverrideAppearanceFontHeight( UltraGridOverride.OverrideAppearanceIndex.CardCaption, 
							false, StyleUtils.Role.CardCaption, Infragistics.Win.AppStyling.RoleState.Normal );

						int selectedFontHeight = this.GetBLOverrideAppearanceFontHeight( UltraGridOverride.OverrideAppearanceIndex.SelectedCardCaption, 
							false, StyleUtils.Role.CardCaption, Infragistics.Win.AppStyling.RoleState.Selected );
						fontHeight = Math.Max( selectedFontHeight, fontHeight );

                        int activeFontHeight = this.GetBLOverrideAppearanceFontHeight( UltraGridOverride.OverrideAppearanceIndex.ActiveCardCaption,
                            false, StyleUtils.Role.CardCaption, Infragistics.Win.AppStyling.RoleState.Active );
                        fontHeight = Math.Max( activeFontHeight, fontHeight );
					}

                    // When no override supplies a font height, the layout default font height is
                    // used.
                    if (fontHeight == 0)
                        fontHeight = this.Layout.DefaultFontHeight;


					// 4 is arbitrary padding that we want the caption to have.
					// 
					int minFontHeight = 4 + this.GetIdealCompressedCardViewButtonSize( false ).Height;
					fontHeight = Math.Max( fontHeight, minFontHeight );


					// The flag is set only after the value is stored, so a failure part-way leaves
					// the cache marked invalid.
					this.cachedCardCaptionFontHeight = fontHeight;
					
					// Only update it once all the above stuff is taken into account.
					// 
					this.isCardCaptionFontHeightCached = true;
				}

				// Get the height of the caption area. Multiply it by caption lines.
				// 
				return this.cachedCardCaptionFontHeight * this.CardSettings.CaptionLines;
			}
		}

		/// <summary>
		/// A collapsed card shows only its caption and two row borders.
		/// </summary>
		internal int CardHeightCompressed
		{
			get
			{
				int borderSize = this.Layout.GetBorderThickness( this.BorderStyleRowResolved );

				return this.CardCaptionHeight + 2 * borderSize;
			}
		}

		// When row layout is in effect the cached card height is updated with the
		// preferred size of the layout every time the getter is called.
		//
		internal int CardHeight
		{
			get
			{
                if (this.UseRowLayoutResolved)
                {
                    if (this.AreColumnHeadersInSeparateLayoutArea)
                        this.cachedCardHeight = Math.Max(PreferredHeaderLayoutSize.Height, PreferredRowLayoutSize.Height);
                    else
                        this.cachedCardHeight = PreferredRowLayoutSize.Height;
                }

				// Zero is the marker for "not yet computed". It is reset by
				// ValidateColumnCardFontCache and by ClearDrawCache.
				if ( this.cachedCardHeight < 1 )
				{
					int height = 0;

					for ( int i = 0; i < this.OrderedHeaders.Count; i++ )
					{
						HeaderBase header = this.OrderedHeaders[i];

                        if ( !header.Hidden )
                        {
                            GroupHeader groupHeader = header as GroupHeader;

                            if (null != groupHeader)
                            {
                                UltraGridGroup group = groupHeader.Group;
                                foreach (UltraGridColumn column in group.ColumnsResolved)
                                {
                                    if (!column.HiddenResolved)
                                        height += column.CardCellHeight;
                                }
                            }
                            else
                            {
                                ColumnHeader colHeader = header as ColumnHeader;

						        if ( null != colHeader )
							        height += colHeader.Column.CardCellHeight;
					        }
						}
					}

					this.cachedCardHeight = height;
				}

				int borderSize = this.Layout.GetBorderThickness( this.BorderStyleRowResolved );

				// The caption and borders are added on every read and are never cached, so changes
				// to them show without clearing the cache.
				return this.cachedCardHeight + this.CardCaptionHeight + 2 * borderSize;
			}
		}

		// Passing true for forWrapHeaderTextCalculations forces a non cached value.
		// 
		internal int CardLabelWidthResolvedHelper( bool forWrapHeaderTextCalculations )
		{
			// If the headers are hidden, then we don't need the label area.
			// 
			if ( ! this.ColHeadersVisible 
				&& ! ( RowLayoutStyle.GroupLayout == this.RowLayoutStyle && this.GroupHeadersVisible ) )
				return 0;

			// An explicit label width overrides the computed one, even the row-layout size.
			if ( this.CardSettings.LabelWidth > 0 )
				return this.CardSettings.LabelWidth;

            if (this.UseRowLayoutResolved)
            {
                return PreferredHeaderLayoutSize.Width;
            }

			int	maxLabelWidth = this.cachedCardLabelAreaWidth;

			// If the cached value is 0, it means we still need to calculate the value.
			//
			if ( maxLabelWidth < 1 | forWrapHeaderTextCalculations )
			{
				// Restrict the width of the label area so that the width of the card cell area
				// is atleast 10. We subtract the space occupied by borders.
				//
				int restrictedWidth = 0;
				// A client-size limit applies only once the display control has a handle. Before
				// that, the width is unbounded. If the border-adjusted width is below 10, the
				// method returns 10 without caching.
				if ( null != this.Layout.Grid && null != this.Layout.Grid.ControlForGridDisplay 
					&& this.Layout.Grid.ControlForGridDisplay.Created &&
					this.Layout.Grid.ControlForGridDisplay.IsHandleCreated )
				{
					Rectangle clientRect = this.Layout.Grid.ControlForGridDisplayClientAreaRectangle;
					restrictedWidth = clientRect.Width - 2 * this.Layout.GetBorderThickness( this.Layout.BorderStyleResolved );

                    if (this.Layout.AutoFitAllColumns)
                        restrictedWidth -= this.GetOrigin(BandOrigin.RowSelector);

					if ( restrictedWidth < 10 )
						return 10;
				}
				
				// For wrap calculations the header widths are not measured. Only the control width
				// cap applies, and the result is not cached.
				if ( ! forWrapHeaderTextCalculations )
				{
					for ( int i = 0; i < this.OrderedHeaders.Count; i++ )
					{
						HeaderBase header = this.OrderedHeaders[i];

                        if (header.Hidden)
                            continue;

                        GroupHeader groupHeader = header as GroupHeader;

                        if (null != groupHeader)
                        {
                            UltraGridGroup group = groupHeader.Group;

                            foreach (UltraGridColumn column in group.ColumnsResolved)
                            {
                                if (!column.HiddenResolved)
                                    maxLabelWidth = Math.Max(maxLabelWidth, column.CardLabelSize.Width);
                            }
                        }
                        else
                        {
                            ColumnHeader colHeader = header as ColumnHeader;

                            if (colHeader != null)
						        maxLabelWidth = Math.Max( maxLabelWidth, colHeader.Column.CardLabelSize.Width );
					    }
					}
				}
                
				// restrict the max width of the label area to three quarter of the card cell area width
				if ( restrictedWidth > 0 )
					maxLabelWidth = Math.Min( maxLabelWidth, restrictedWidth * 3 / 4 );

				if ( !forWrapHeaderTextCalculations )
					this.cachedCardLabelAreaWidth = maxLabelWidth;
			}

			return maxLabelWidth;
		}

		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int CardLabelWidthResolved
		{
			get
			{
				return this.CardLabelWidthResolvedHelper( false );
			}
		}
		
		// The total width of the card cell area.
		//
		private int CardCellAreaWidth
		{
			// Widest default cell width among the visible columns, capped by the client width left
			// after borders and the label area. The result is at least 1, so a cached value is
			// never 0.
			get
			{
                if (this.UseRowLayoutResolved)
                    return PreferredRowLayoutSize.Width;
                
				// If the cached value is 0, it means we still need to calculate the value.
				//
				if ( this.cachedCardCellAreaWidth < 1 )
				{
					int		maxCellWidth = 0;

					// Restrict the width of the card area so that the width of the card cell area
					// is atleast 10. We subtract the space occupied by borders and the label area width.
					//
					int restrictedWidth = 0;
					if ( null != this.Layout.Grid && null != this.Layout.Grid.ControlForGridDisplay 
						&& this.Layout.Grid.ControlForGridDisplay.Created &&
						this.Layout.Grid.ControlForGridDisplay.IsHandleCreated )
					{
						Rectangle clientRect = this.Layout.Grid.ControlForGridDisplayClientAreaRectangle;
						restrictedWidth = clientRect.Width - 2 * this.Layout.GetBorderThickness( this.Layout.BorderStyleResolved );

                        if (this.Layout.AutoFitAllColumns)
                            restrictedWidth -= this.GetOrigin(BandOrigin.RowSelector);

						restrictedWidth -= this.CardLabelWidthResolved;

						// If the space is below 10, it returns 10 without caching, so the value is
						// recalculated on the next read.
						if ( restrictedWidth < 10 )
							return 10;
					}
					
					for ( int i = 0; i < this.OrderedHeaders.Count; i++ )
					{
						HeaderBase header = this.OrderedHeaders[i];

                        if ( header.Hidden )
                            continue;

                        GroupHeader groupHeader = header as GroupHeader;

                        if (null != groupHeader)
                        {
                            UltraGridGroup group = groupHeader.Group;
                            foreach (UltraGridColumn column in group.ColumnsResolved)
                            {
                                if (!column.HiddenResolved)
                                    maxCellWidth = Math.Max(maxCellWidth, column.CellWidthDefault);
                            }
                        }
                        else
                        {
                            ColumnHeader colHeader = header as ColumnHeader;

                            if (colHeader != null)
						        maxCellWidth = Math.Max( maxCellWidth, colHeader.Column.CellWidthDefault );
					    }
					}

					// Restrict the max card cell area width to the restricted width.
					// 
					if ( restrictedWidth > 0 )
						maxCellWidth = Math.Min( maxCellWidth, restrictedWidth );

					this.cachedCardCellAreaWidth = Math.Max(1, maxCellWidth); 
				}

				return this.cachedCardCellAreaWidth;
			}
		}

		
		// Overall Width of the band.
		//
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int CardWidthResolved
		{
			// With merged labels the label area is drawn once for the whole card area, so it is
			// not part of each card's width.
			get
			{
				if ( this.CardSettings.Width > 0 )
				{
					return this.CardSettings.Width;
				}

                if (this.UseRowLayoutResolved || this.CardSettings.StyleResolved == CardStyle.MergedLabels)
                {
                    return this.CardCellAreaWidth;
                }

				return this.CardCellAreaWidth + this.CardLabelWidthResolved;
			}
		}

		// Returns merged label area width if the card style is merged labels. Otherwise 
		// it returns 0.
		//
		internal int CardMergedLabelAreaWidth
		{
			get
			{
				if ( this.CardSettings.StyleResolved == CardStyle.MergedLabels )
					return this.CardLabelWidthResolved;
					
				return 0;
			}
		}

		// Total spacing used between cards vertically.
		//
		internal int CardSpacingVertical
		{
			get
			{
				// Twice the resolved spacing is used vertically, while horizontal spacing uses it
				// once.
				return this.CardSpacingResolved * 2;
			}
		}
		
		// Total spacing used between cards horizontally.
		//
		internal int CardSpacingHorizontal
		{
			get
			{
				return this.CardSpacingResolved;
			}
		}

		#endregion // Card View Metrics - Private

		#region Card View Metrics - Internal/Public

		// Returns the number of pixels available to paint cards vertically.
		//
		internal int GetHeightAvailableForCards( int totalCardAreaHeight )
		{
            int uiElementBorderThickness = this.Layout.GetBorderThickness(this.BorderStyleCardAreaResolved);

			return totalCardAreaHeight - 2 * ( this.CardAreaMarginsResolved + uiElementBorderThickness ) - this.CardAreaHorizontalScrollbarHeightResolved;
		}

		// Returns the number of pixels available to paint cards horizontally.
		//
		internal int GetWidthAvailableForCards( int totalCardAreaWidth )
		{
            int uiElementBorderThickness = this.Layout.GetBorderThickness(this.BorderStyleCardAreaResolved);

			return totalCardAreaWidth - 2 * ( this.CardAreaMarginsResolved + uiElementBorderThickness ) - this.CardMergedLabelAreaWidth;
		}

		// Returns the number of card rows that can fit in the card area of the specified height.
		//
		internal int GetTotalRowsInCardArea( int totalCardAreaHeight )
		{
            // At least one card row is reported even if it does not fit. Each extra row costs one
            // card height plus vertical spacing. The Max guards against division by zero. Example:
            // 500 available with cards of 100 and spacing of 10 gives 1 + 400/110 = 4.
            int cardHeight = this.CardHeight;
            int available = this.GetHeightAvailableForCards(totalCardAreaHeight) - cardHeight;
            int totalRows = 1; // Must have at least one card.
            if (available > 0)
                totalRows = totalRows + available / Math.Max(1, cardHeight + this.CardSpacingVertical);

            if (this.CardSettings.MaxCardAreaRows > 0)
                totalRows = Math.Min(this.CardSettings.MaxCardAreaRows, totalRows);
            return totalRows;
		}

		// Returns the number of card cols that can fit in the card area of the specified width.
		//
		internal int GetTotalColsInCardArea( int totalCardAreaWidth )
		{
            int cardWidth = this.CardWidthResolved;
            int available = this.GetWidthAvailableForCards(totalCardAreaWidth) - cardWidth;
            int totalCols = 1; // Must have at least one card.
            // There is no zero guard here. CardWidthResolved plus spacing is assumed to be
            // positive.
            if (available > 0)
                totalCols = totalCols + available / (cardWidth + this.CardSpacingHorizontal);

            if (this.CardSettings.MaxCardAreaCols > 0)
                totalCols = Math.Min(this.CardSettings.MaxCardAreaCols, totalCols);
            return totalCols;
		}

		// Returns width required for specified number of card columns.
		//
		internal int CalculateRequiredCardAreaWidth( int cardColumns )
		{
			// A count below 1 is treated as one column. Spacing is added once before the first
			// card and then between cards. Example: 2 columns of 150 with spacing 10 and no
			// margins need 10 + 300 + 10 = 320.
			cardColumns = Math.Max( cardColumns, 1 );
			int cardWidth = this.CardWidthResolved;
			int spacing = this.CardSpacingHorizontal;

            int uiElementBorderThickness = this.Layout.GetBorderThickness(this.BorderStyleCardAreaResolved);
            int requiredWidth = 2 * (this.CardAreaMarginsResolved + uiElementBorderThickness);
            requiredWidth = requiredWidth + this.CardMergedLabelAreaWidth;
            requiredWidth = requiredWidth + spacing;
            requiredWidth = requiredWidth + cardColumns * cardWidth;
            requiredWidth = requiredWidth + (cardColumns - 1) * spacing;
            return requiredWidth;
		}

		// Returns height required for specified number of card rows.
		//
		internal int CalculateRequiredCardAreaHeight( int cardRows )
		{
			// A count below 1 is treated as one row. Unlike the width, there is no leading
			// spacing.
			cardRows = Math.Max( cardRows, 1 );
            int cardHeight = this.CardHeight;
			int spacing = this.CardSpacingVertical;

            int uiElementBorderThickness = this.Layout.GetBorderThickness(this.BorderStyleCardAreaResolved);
            int requiredHeight = 2 * (this.CardAreaMarginsResolved + uiElementBorderThickness);
            requiredHeight = requiredHeight + this.CardAreaHorizontalScrollbarHeightResolved;
            requiredHeight = requiredHeight + cardRows * cardHeight;
            requiredHeight = requiredHeight + (cardRows - 1) * spacing;
            return requiredHeight;
		}
		#endregion // Card View Metrics - Internal/Public

		#region ClearCachedHeightValues

		// This method is used whenever the band layout changes such as when band
		// indentation changes.
		//
		internal void ClearCachedHeightValues( )
		{			
			// Height caches are reset by flags. The card height itself is reset later, when
			// ValidateColumnCardFontCache sees the dirty flag.
			this.BumpMajorRowHeightVersion();
			this.isMinRowHeightCached = false;
			this.isColHdrFontHeightCached = false;
            this.isGroupHdrFontHeightCached = false;
			this.isRowFontHeightCached = false;
            // Need to invalidate the caption and label widths.
            this.isCardCaptionFontHeightCached = false;
            this.isCardLabelFontHeightCached = false;

			// Also clear the column card font cache.
			// 
			this.isColumnCardFontCacheDirty = true;

			// Cause the column header version to be incremented so the header rows
			// get resized as well.
			// 
			if ( null != this.Layout )
				this.Layout.BumpColumnHeaderHeightVersionNumber( );
		}
		#endregion // ClearCachedHeightValues

		#region ValidateColumnCardFontCache

		internal void ValidateColumnCardFontCache( )
		{
			if ( this.isColumnCardFontCacheDirty )
			{
				// The flag is cleared first, so the work runs once per invalidation.
				this.isColumnCardFontCacheDirty = false;

				// When the font cache is being cleared, also re-set the card height so it gets
				// recalculated as well.
				// 
				this.cachedCardHeight = 0;

				if ( null != this.columns )
				{
					for ( int i = 0; i < this.columns.Count; i++ )
					{
						UltraGridColumn column = this.columns[i];
						column.ClearFontCache( false );
					}
				}
			}
		}
		#endregion // ValidateColumnCardFontCache

		#region Clear[Cached]HeaderFontHeights (internal)

		internal void ClearCachedHeaderFontHeights( )
		{
			this.isColHdrFontHeightCached = false;
            this.isGroupHdrFontHeightCached = false;

			// Also clear out the column card font cache.
			// 
			this.isColumnCardFontCacheDirty = true;

			// Have to force fixed and non-fixed col regions to reflect these changed
			// metrics.
			//
			if ( null != this.Layout && null != this.Layout.ColScrollRegions )
			{
                // The grid element and column region metrics are dirtied so fixed and scrolling
                // regions lay out again with the new header heights.
                this.Layout.DirtyGridElement( true );

				this.Layout.ColScrollRegions.DirtyMetrics( );
			}

			if ( null != this.Layout )
				this.Layout.BumpGrandVerifyVersion();
		}
		#endregion // Clear[Cached]HeaderFontHeights (internal)

		#region ClearDrawCache

		internal void ClearDrawCache( )
		{
            // Need to invalidate card caption and card label widths because of the
            // wrap header text feature.
			//
			this.cachedCardHeight = 0;
			this.cachedCardLabelAreaWidth = 0;
			this.cachedCardCellAreaWidth = 0;

            this.BumpCellAppearanceCacheVersion();
		}
		#endregion // ClearDrawCache

		#region GetOrigin / GetExtent

		/// <summary>
		/// Returns the origin of the specified area of the band.
		/// </summary>
		public int GetOrigin( BandOrigin area )
		{
			int value = this.origin;

			// Example: origin 0, pre-row area 16 and row selector 20 give 16 for RowSelector and
			// 36 for RowCellArea. PreRowArea, and any other value, returns the band origin.
			switch ( area )
			{
				case BandOrigin.RowSelector:
					value += this.PreRowAreaExtent;
					break;
				case BandOrigin.RowCellArea:
					value += this.PreRowAreaExtent + this.RowSelectorExtent;
					break;
			}

			return value;
		}

		/// <summary>
		/// Returns the origin of the band.
		/// </summary>
		public int GetOrigin( )
		{
			return this.GetOrigin( BandOrigin.PreRowArea );
		}

		/// <summary>
		/// Returns the extent of the specified area of the band.
		/// </summary>
		public int GetExtent( BandOrigin area )
		{
			int value = this.extent;

			// Each area's extent ends at the band's right edge, so the width of the area before it
			// is subtracted.
			switch ( area )
			{
				case BandOrigin.PreRowArea:
					break;
				case BandOrigin.RowSelector:
					value -= this.PreRowAreaExtent;
					break;
				case BandOrigin.RowCellArea:
					value -= this.PreRowAreaExtent + this.RowSelectorExtent;
					break;
			}

			return value;
		}

		/// <summary>
		/// ignoreDraggingWidth has no effect; this always returns the full extent.
		/// </summary>
		internal int GetActualWidth( bool ignoreDraggingWidth )
		{
			return this.GetExtent( );
		}

		/// <summary>
		/// Returns the extent of the band.
		/// </summary>
		public int GetExtent( )
		{
			return this.GetExtent( BandOrigin.PreRowArea );
		}
		#endregion // GetOrigin / GetExtent

		#region BumpGroupByHierarchyVersion (Internal)
		
		/// <summary>
		/// Changing the group-by hierarchy also makes the layout's cached verification and
		/// scrollable row counts stale.
		/// </summary>
		internal void BumpGroupByHierarchyVersion( )
		{
			this.groupByHierarchyVersion++;

            if (this.Layout != null)
            {
                this.Layout.BumpGrandVerifyVersion();
                this.Layout.BumpScrollableRowCountVersion();
            }
		}
		#endregion // BumpGroupByHierarchyVersion (Internal)

		#region GroupByHierarchyVersion (Internal)
		
		internal int GroupByHierarchyVersion
		{
			get 
			{
				return this.groupByHierarchyVersion;
			}
		}
		#endregion // GroupByHierarchyVersion (Internal)

		#region AllowRowSummariesResolved (Internal)

		internal AllowRowSummaries AllowRowSummariesResolved
		{
			get
			{
				// An explicitly set band override wins over the layout default.
				if ( this.HasOverride && this.Override.ShouldSerializeAllowRowSummaries( ) )
					return this.Override.AllowRowSummaries;

				return this.Layout.AllowRowSummariesDefault;
			}
		}
		#endregion // AllowRowSummariesResolved (Internal)
    }

    #endregion UltraGridBand Class
}
