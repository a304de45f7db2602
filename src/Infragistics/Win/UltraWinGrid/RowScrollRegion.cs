#region Using directives

using System;
using System.Text;

using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Shared.Serialization;

#endregion // Using directives

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// An object representing a row scrolling region of an UltraGrid.
    /// </summary>
    /// <remarks>
    /// 	<para class="body">UltraGrids can be optionally split into multiple scrolling areas. Multiple row scrolling regions are created by splitting existing row scrolling regions. The grid always contains at least one row scrolling region.</para>
    /// </remarks>
	[ Serializable() ] 
	[TypeConverter(typeof(RowScrollRegion.RowScrollRegionTypeConverter))]    
    public sealed class RowScrollRegion : Infragistics.Win.UltraWinGrid.ScrollRegionBase, ISerializable
	{
		#region Private Members

		private VisibleRowsCollection	visibleRows		= null;
		private UltraGridRow			firstRow		= null;
		private bool destroyVisibleRows	= true;

		private bool				forceScroll			= false;
        private bool                isScrollTipActive	= false;

		internal int					scrollbarFactor		= 1;

        internal int					lastScrollDelta		= 0;
		internal int					scrollOffset		= 0;
		private Rectangle				scrollTipRect		= Rectangle.Empty;

		private	GridItemBase			pivotItem			= null;
		private int						rowsScrolledDuringDrag = 0;

		private int afterSortScrollPositionToMaintain = -1;

		private bool regeneratingRows = false;

		internal bool dontUpdateInOnScroll = false;

		private int cachedMaxScrollPosition = -1;
        private int verifiedMaxScrollPositionVersion = -1;

		private bool inScrollRowIntoView = false;
		private bool verifyGridRectAndVisibleRows = false;

		internal bool isInRecreateRowList = false;

		internal bool inGetMaxScrollPosition = false;
		
		#endregion // Private Members

		#region Constructor
        internal RowScrollRegion(RowScrollRegionsCollection rowScrollRegions)
            : base(rowScrollRegions)
        {
          this.scrollTipRect	= Rectangle.Empty;
        }

		/// <summary>
		/// Initializes a new <see cref="RowScrollRegion"/>
		/// </summary>
		/// <param name="extent">Height in pixels of the rowscrolling region.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]    
        [Browsable(false)]
		public RowScrollRegion(int extent)
		{
			this.Extent	= extent;
			this.scrollTipRect	= Rectangle.Empty;
        }
		#endregion Constructor

		#region Deserialization Constructor
        private RowScrollRegion(SerializationInfo info, StreamingContext context)
            : 
            base(info, context)
		{
			
		}
		#endregion Deserialization Constructor

		#region Private Properties

            internal System.Drawing.Rectangle ScrollTipRect
            {
                get { return this.scrollTipRect; }
            }

        #endregion Private Properties

        #region InitializeFrom
        internal void InitializeFrom(RowScrollRegion rsr)
        {
            RowScrollRegion.CopyState(this, rsr);

            // When we initialize a RowScrollRegion from another
            // we need to force visible row metrics to be recalculated
            this.destroyVisibleRows = true;
            this.visibleRows = null;

            if (rsr.ShouldSerializeTag())
                this.tagValue = rsr.Tag;
        }
        #endregion //InitializeFrom

        #region ISerializable.GetObjectData

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        #endregion ISerializable.GetObjectData

		#region Internal Properties

		internal RowScrollRegion ClonedFrom
		{
			get
			{
				return (RowScrollRegion)base.ClonedFrom;
			}
		}

		#endregion Internal Properties

		#region Public Methods

        /// <summary>
        /// Returns true if any values were loaded from the Xml file.
        /// </summary>
		/// <returns></returns>        
        public override bool ShouldSerialize()
		{
			return base.ShouldSerialize();
		}

        /// <summary>
        /// Resets to the state prior to any values being loaded from the Xml file.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
        }
        #endregion Public Methods

        #region IsVerticalScrollbar Property

        /// <summary>
        /// Overidden. Always returns true;
        /// </summary>
        protected override bool IsVerticalScrollbar
        {
            get { return true; }
        }

        #endregion //IsVerticalScrollbar Property

		#region IsActiveScrollRegion property

		/// <summary>
		/// Returns true if this instance is the active scroll region of its layout.
		/// </summary>
		public override bool IsActiveScrollRegion
		{
			get
			{
				if ( null != this.Layout )
					return this == this.Layout.ActiveRowScrollRegion;

				return false;
			}
		}

		#endregion // IsActiveScrollRegion property

		#region VerifyGridRectAndVisibleRows

		internal bool VerifyGridRectAndVisibleRows
		{
			get { return this.verifyGridRectAndVisibleRows; }
			set { this.verifyGridRectAndVisibleRows = value; }
		} 

		#endregion // VerifyGridRectAndVisibleRows

		#region VisibleRows
        /// <summary>
        /// The collection of <see cref="VisibleRow"/> instances representing the data displayed in the region.
        /// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ] 
		public VisibleRowsCollection VisibleRows
		{
			get
			{
				// If the visible rows have not been created yet, do so now.
				//
                if ( this.visibleRows == null )
                    this.visibleRows = new VisibleRowsCollection( this );

                // A deferred request to re-measure the grid and rebuild the rows is handled once
                // on the next read, and only while the layout and grid still exist.
                if (this.verifyGridRectAndVisibleRows)
				{
					this.verifyGridRectAndVisibleRows = false;

					UltraGridLayout layout = this.Layout;

					// Only do this while the layout and its grid are still alive.
					//
					if (layout != null && layout.HasUIElement && !layout.Disposed && layout.IsDisplayLayout && layout.Grid != null && !layout.Grid.Disposing && !layout.Grid.IsDisposed)
					{
						layout.InternalInitializeUltraGridUIElementRect(true);
						this.RegenerateVisibleRows();
					}
				}

                return this.visibleRows;
            }
		}
		#endregion VisibleRows

		#region OnRowPropChange

		/// <summary>
		/// Changes that alter row sizes or visibility rebuild the scroll data and return at once; a
		/// delete repaints from the deleted row down; other changes repaint only the row or the
		/// changed cell.
		/// </summary>
		internal void OnRowPropChange( VisibleRow vr, Infragistics.Shared.PropChangeInfo propChange )
		{
			UltraGridRow row = vr.Row;
			bool					dirty					= false;
            bool					needsScrollDataRecreate = false;
            bool					invalidate				= true;
            bool					rowDeleted				= false;
            bool					bumpCellChildElementsCacheVersion = false;
            bool					invalidateNonCellArea   = false;
			UltraGridCell			localCell				= null;
			bool					allAppearances			= false;
            
			#region PropertyIds

			if ( propChange.PropId is PropertyIds )
			{
				switch ( (PropertyIds)propChange.PropId )
				{
					case PropertyIds.Activation:
					case PropertyIds.Selected:
						row.InvalidateItemAllRegions(true);

						// Row activation has changed. Physically activate the proxies in case
						// template addrow "cell" proxies use RowEditTemplates.
						// 
						UltraGrid.VerifyRowEditTemplateProxyEnabledStates( row );

						invalidate = false;
						break;

					case PropertyIds.AutoPreviewHidden:
					case PropertyIds.Description:
					case PropertyIds.Height:
					case PropertyIds.Hidden:
					case PropertyIds.RowSpacingAfter:
					case PropertyIds.RowSpacingBefore:
					case PropertyIds.Width:
						needsScrollDataRecreate = true;
						bumpCellChildElementsCacheVersion = true;

						// Decrementing the version invalidates the cached max scroll position.
						this.verifiedMaxScrollPositionVersion--;
						break;

					case PropertyIds.Delete:
						dirty = true;
						rowDeleted = true;
						break;

					case PropertyIds.Expanded:
						dirty = true;
						needsScrollDataRecreate = true;
						break;

					case PropertyIds.DataChanged:
					case PropertyIds.AllowFixing:
					case PropertyIds.ToolTipText:
						invalidateNonCellArea = true;
						break;

					case PropertyIds.Cells:
					{
						// This may possibly be sent from proxies. Grab the cell instance from the prop source.
						//
						Infragistics.Shared.PropChangeInfo propChangeCell = propChange.FindPropId( PropertyIds.Cell );
						if ( null != propChangeCell )
						{
							// We may have a cell or filter cell as the source, so we need to check each.
							localCell = ( UltraGridCell )propChangeCell.FindSource( typeof( UltraGridCell ) );
							if ( localCell == null )
								localCell = ( UltraGridCell )propChangeCell.FindSource( typeof( UltraGridFilterCell ) );

							// A cell change whose source is neither a cell nor a filter cell is
							// ignored.
							if ( localCell == null )
								return;

							if ( propChangeCell.PropId is PropertyIds )
							{
								PropertyIds cellPropId = (PropertyIds)propChangeCell.PropId;

								if ( PropertyIds.Cell == cellPropId )
								{
									Infragistics.Shared.PropChangeInfo propChangeCellActivation = propChangeCell.FindPropId( PropertyIds.Activation );
                        
									if ( propChangeCellActivation != null )
										UltraGrid.VerifyRowEditTemplateProxyEnabledStates( row );
								}
								else if ( PropertyIds.TabStop == cellPropId )
								{
									// row cells were added or removed or re ordered, so don't invalidate
									//
									localCell = null;
									invalidate = false;
								}
							}

							// Only the appearances changed in the source.
							// 
							Infragistics.Shared.PropChangeInfo appearanceChangeInfo = propChangeCell.FindTrigger( null );
							// Only a trigger of type Appearance repaints all of the cell's
							// appearances.
							if ( appearanceChangeInfo.PropId is PropertyIds )
								allAppearances = allAppearances || (PropertyIds)appearanceChangeInfo.PropId == PropertyIds.Appearance;
						}
						break;
					}
				}
			}

			#endregion PropertyIds

			if( bumpCellChildElementsCacheVersion && this.Layout != null )
				this.Layout.BumpCellChildElementsCacheVersion( );

			if ( dirty )
				this.SetDestroyVisibleRows( true );

			if ( needsScrollDataRecreate )
			{
				this.Layout.DirtyGridElement( );
				this.SetDestroyVisibleRows( true );
				return;
			}

			if ( rowDeleted )
			{
				// Invalidate the area from the deleted row down.
				//
				Rectangle regionRect = new Rectangle( 0, 0, 0, 0 );
				this.GetRegionRect( ref regionRect );
				// OrigTop is relative to the region, so it is added to the region's Y and
				// subtracted from its height.
				regionRect.Y += vr.OrigTop;
				regionRect.Height -= vr.OrigTop;
				this.Invalidate( regionRect );

				this.Layout.DirtyGridElement( );
				this.SetDestroyVisibleRows( true );
				return;
			}

			if ( invalidate )
			{
				// If the propchange was due to a cell, invalidate it accordingly
				//
				if ( null != localCell )
				{
					localCell.InvalidateItem( this, allAppearances );
					return;
				}

				row.InvalidateItem( this, invalidateNonCellArea );
			}
		}

		#endregion
		#region DestroyVisibleRows
		internal bool DestroyVisibleRows
		{
			get
			{
				return this.destroyVisibleRows ;
			}
		}
		#endregion
		#region WillScrollbarBeShown
		/// <summary>
		/// Returns false with no bands, or for a card view band unless group-by rows are shown.
		/// ShowIfNeeded shows the scrollbar only when the first and last scrollable rows do not
		/// both fit.
		/// </summary>
		internal override bool  WillScrollbarBeShown( ScrollbarVisibility assumeColScrollbarsVisible )
		{
            // if there are no bands, return false
            if ( this.Layout.SortedBands.Count < 1 )
                return false;

            UltraGridBand firstBand = this.Layout.SortedBands[0];

			if ( firstBand.CardView )
            {
                if ( false == firstBand.HasGroupBySortColumns 
                    || false == firstBand.Layout.ViewStyleImpl.SupportsGroupByRows )
                    return false;
            }

			Infragistics.Win.UltraWinGrid.Scrollbar scrollbarResolvedTemp = this.ScrollbarResolved;
			switch ( scrollbarResolvedTemp )
			{
				case Infragistics.Win.UltraWinGrid.Scrollbar.Show :
				case Infragistics.Win.UltraWinGrid.Scrollbar.ShowIfNeeded :
                    
                    // If the visible rows were destroyed, regenerate them first.
                    //
                    if ( this.DestroyVisibleRows )
                        this.RegenerateVisibleRows( );

					if ( Infragistics.Win.UltraWinGrid.Scrollbar.Show == scrollbarResolvedTemp )
						return true;

					// Don't show the scrollbar if the row scroll region is empty.
					//
					if ( this.VisibleRows.Count < 1 )
						return false;

                    bool needsVerticalScrollbar = this.IsFirstScrollableRowVisible( assumeColScrollbarsVisible ) ? ! this.IsLastScrollableRowVisible( assumeColScrollbarsVisible ) : true;					
                    
                    return needsVerticalScrollbar;											

				case Infragistics.Win.UltraWinGrid.Scrollbar.Hide :
					return false;

				default :
					return true;
			}
		}
		#endregion

		#region SetPivotItem
		/// <summary>
		/// Sets the anchor object from which other items can measure from. The grid uses this internally for
		/// selection by holding down the SHIFT key and using the mouse or keyboard.
		/// </summary>
		/// <param name="gridItem">The <see cref="GridItemBase"/> object that the Grid will use as the reference point for making selections.</param>
		/// <remarks>
		/// 	<para class="body">The grid uses this internally for selection by holding down the SHIFT key and using the mouse or keyboard. The PivotItem is provided as an extensibility point allowing you to provide custom selection functionality.</para>
		/// </remarks>
		public void SetPivotItem( GridItemBase gridItem )
		{
			this.pivotItem = gridItem;
			this.rowsScrolledDuringDrag = 0;
		}
		#endregion

		#region Rect
		/// <summary>
		/// The rectangle representing the current extents of this instance's scrolling region.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public override Rectangle Rect
		{
			get
			{
                Rectangle rect = this.Layout.DataArea;
				rect.Height		= this.Extent;
                rect.Offset( 0, this.Origin - rect.Top );
				return rect;
			}
		}
		#endregion

		#region ScrollToEnd
		/// <summary>
		/// forceScroll is restored afterwards; any exception from the scroll is swallowed.
		/// </summary>
		internal void ScrollToEnd() 
		{
			// Set the forceScroll to true to force the scrolling to the last row.
			//
			bool oldForceScroll = this.forceScroll;
			this.forceScroll = true;
			try 
			{
				this.OnScroll( this.ScrollBarInfo, ScrollEventType.Last );
			} 
			catch ( Exception ){}
			this.forceScroll = oldForceScroll;

		}
		#endregion

		#region RegenerateVisibleRows
		/// <summary>
		/// Rebuilds only when marked for destruction. The regeneratingRows flag stops the rebuild
		/// from starting itself again through the VisibleRows accessor or scroll calls.
		/// </summary>
		internal void RegenerateVisibleRows( )
		{
            this.RegenerateVisibleRows( true );
		}

        internal void RegenerateVisibleRows(bool resetScrollInfo)
        {
			if( this.regeneratingRows )
				return;

			if( this.destroyVisibleRows )
			{
                if ( resetScrollInfo )
                    this.Layout.ColScrollRegions.InitializeMetrics();

                this.destroyVisibleRows = false;
                
                this.regeneratingRows = true;
                
				try 
				{
					// Begin caching to avoid multiple property invalidations causing the same verification
					// logic to happen over and over.
					// 
					this.Layout.BeginCaching( );

                    // The first row is corrected before the row list is built from it.
                    this.EnsureScrollRegionFilled( true );

                    this.Layout.ViewStyleImpl.RecreateRowList( this, true );

                    if ( this.scrollbarPositionDirty )
                        this.PositionScrollbar( true );

                    if ( resetScrollInfo ) 
					    this.ResetScrollInfo();
				} 
				finally 
				{
					this.Layout.EndCaching( );

					this.regeneratingRows = false;
				}				
			}

        }
		#endregion

		#region AdjustFirstRow

		/// <summary>
		/// When the last child of a group-by row is deleted, that group row goes too, along with
		/// any ancestor group rows left with just that one child, so the whole chain is treated as
		/// deleted.
		/// </summary>
		internal void AdjustFirstRow( UltraGridRow rowBeingDeleted )
		{
			if ( null != rowBeingDeleted 
                && rowBeingDeleted.ParentCollection.ParentRow is UltraGridGroupByRow )
			{
				UltraGridGroupByRow parentRow = (UltraGridGroupByRow)rowBeingDeleted.ParentCollection.ParentRow;

				if ( 1 == parentRow.Rows.Count && parentRow.Rows[0] == rowBeingDeleted )
				{
					UltraGridGroupByRow tempRow = parentRow.ParentRow as UltraGridGroupByRow;

					while ( tempRow != null && tempRow.Rows.Count == 1 )
					{
						parentRow = tempRow;
						tempRow = parentRow.ParentRow as UltraGridGroupByRow;
					}

					rowBeingDeleted = parentRow;
				}
			}


			if ( null != this.firstRow )
			{
                // A first row that is deleted or under the deleted row is replaced by the template
                // add row when it was the current add row, otherwise by the next visible row, then
                // the previous one. If none exists the field is left as it is.
                if ( rowBeingDeleted == this.firstRow || firstRow.IsDescendantOf( rowBeingDeleted ) )
                {
                    UltraGridRow newFirstRow = null;

                    if ( null != firstRow.ParentCollection 
							&& TemplateAddRowLocation.None != firstRow.ParentCollection.TemplateRowLocationDefault 
							&& this.firstRow == firstRow.ParentCollection.CurrentAddRow )
                        newFirstRow = firstRow.ParentCollection.TemplateAddRow;

                    if ( null == newFirstRow )
                    {
                        // Get the next visible row. If there is no one get the prev row.
                        //
                        newFirstRow = this.firstRow.GetNextVisibleRow( true );
                        if ( null == newFirstRow )
                            newFirstRow = this.firstRow.GetPrevVisibleRow( );
                    }
                    
                    if ( null != newFirstRow )
                        this.firstRow = newFirstRow;
                }
			}
		}

		#endregion // AdjustFirstRow

		#region AfterSortScrollPositionToMaintain

		internal int AfterSortScrollPositionToMaintain
		{
			get { return this.afterSortScrollPositionToMaintain; }
			set { this.afterSortScrollPositionToMaintain = value; }
		}

		#endregion // AfterSortScrollPositionToMaintain

		#region ScrollPosition 
        /// <summary>
        /// Gets or set the position of the vertical scrollbar. Zero represents the first visible position of the scrollbar.
        /// </summary>
		public int ScrollPosition
		{

			get
			{
                if (!this.HasScrollBarInfo)
					return 0;

				return this.ScrollBarInfo.Value;
			}

			// Values outside the scrollbar range are clamped before scrolling. Example: Minimum 2,
			// Maximum 40 and value 55 scrolls to 40.
			set
			{
                Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollBarInfo = this.ScrollBarInfo;
                if( scrollBarInfo != null )
                {
                     // first force the value to be within min and max
                    //
                    int newValue = Math.Max( scrollBarInfo.Minimum, 
                                             Math.Min( scrollBarInfo.Maximum, value ) );

                    scrollBarInfo.Value = newValue;
					this.OnScroll( scrollBarInfo, ScrollEventType.ThumbPosition );
				}
			}
		}
		#endregion

		#region FirstRow

        /// <summary>
        /// Gets or sets the row at the first position of the scrolling region.
        /// </summary>
        public UltraGridRow FirstRow
		{
			// A position saved before a sort is applied once: it is capped to the max scroll
			// position, made the first row, then cleared to -1.
			get
			{
                if (this.AfterSortScrollPositionToMaintain >= 0 && this.Layout != null && !this.inGetMaxScrollPosition)
                {
                    int maxScrollPos = this.GetMaxScrollPosition();
                    int scrollPos = Math.Min(maxScrollPos, this.AfterSortScrollPositionToMaintain);
                    UltraGridRow rowAtScrollPos = this.Layout.GetRowAtScrollPos(scrollPos);

                    if (rowAtScrollPos != null)
                        this.firstRow = rowAtScrollPos;

                    this.afterSortScrollPositionToMaintain = -1;
                }

                // Walk up to the first ancestor that is valid, expanded and not hidden.
                // 
				while ( null != this.firstRow )
				{
                    bool isHiddenResolved = this.firstRow.HiddenResolved;

                    if ( null == this.firstRow )
                        break;
                    
                    // If the row is hidden, verify whether it really needs to be removed.
                    // 
                    if ( isHiddenResolved && this.Layout.ViewStyleImpl != null )
                    {
                        bool fixingStateChanged = false;
                        isHiddenResolved = this.Layout.ViewStyleImpl.VerifyShouldRemoveHiddenRow( 
                            this, this.firstRow, out fixingStateChanged );
                    }

					if ( null == this.firstRow
						|| ( this.firstRow.AllAncestorsExpanded 
							&& this.firstRow.IsStillValid 
							&& ! isHiddenResolved ) )
						break;

					this.firstRow = this.firstRow.ParentRow;
				}

                if ( null == this.firstRow )
                    this.firstRow = this.Layout.Rows.GetFirstVisibleRow();

                if ( null == this.firstRow )
                {
                    UltraGridLayout layout = this.Layout;

                    // Last resort: the first top-level row is used if the view style would not
                    // remove it as hidden.
                    if (layout != null && layout.SortedBands != null && layout.SortedBands.Count > 0 &&
                        layout.Rows != null && layout.Rows.Count > 0)
                    {
                        UltraGridRow row = layout.Rows[0];

                        bool fixingStateChanged = false;
                        bool isRowHidden = this.Layout.ViewStyleImpl.VerifyShouldRemoveHiddenRow(this, row, out fixingStateChanged);

                        if (!isRowHidden)
                            this.firstRow = row;
                    }
                }

				return this.firstRow;
			}

			set
			{
				if ( value != this.firstRow )
				{
					// The row must belong to this region's layout.
					if ( null != value && value.Band.Layout != this.Layout )
						throw new ArgumentException( Shared.SR.GetString( "LE_ArgumentException_247" ) );

					// If there is a pending temp active row then activate the proxy and commit it.
					//
					if ( null != this.Layout && null != this.Layout.Grid &&
						this.Layout.IsDisplayLayout && null != this.Layout.Grid.TempActiveRow &&
						this.Layout.Grid.ActiveRow != this.Layout.Grid.TempActiveRow )
					{
						this.Layout.Grid.PaintTimer_Tick( null, null );
					}

					this.firstRow = value;

					// Ensure that all ancestors are expanded
					//
					if( this.firstRow != null )
						this.firstRow.ExpandAncestors();
					
					// Invalidate the cached max scroll position if the new first row
					// is past it.
					//
					if( this.firstRow != null && this.firstRow.ScrollPosition > this.cachedMaxScrollPosition )
                        this.verifiedMaxScrollPositionVersion--;

					// make sure visible rows are recreated next time
					//
					this.SetDestroyVisibleRows( );
					this.VisibleRows.Dirty = true;
					this.Invalidate();
				}
			}
		}
		#endregion

		#region FirstRowInternal
		internal UltraGridRow InternalFirstRow
		{
			get	{ return this.firstRow;  }
			set { this.firstRow = value; }
		}
		#endregion 

		#region VerticalScrollBarWidth
		internal int VerticalScrollBarWidth
		{
			get
			{
				UltraGridLayout layout = this.Layout;

				if ( null == layout )
					return ScaledSystemInformation.GetVerticalScrollBarWidth( null );

				return layout.VerticalScrollBarWidthResolved;
			}
		}
		#endregion

		#region HorizontalScrollBarHeight
		internal int HorizontalScrollBarHeight
		{
			get
			{
				UltraGridLayout layout = this.Layout;
				
				if ( null == layout )
					return ScaledSystemInformation.GetHorizontalScrollBarHeight( null );

				return layout.HorizontalScrollBarHeightResolved;
			}
		}
		#endregion

		#region GetPivotItem
		internal GridItemBase GetPivotItem( )
		{
			// Return null if the pivot item is null
			//
			if ( null == this.pivotItem )
				return null;
			
			// Verify that the pivot item is still valid
			//
			this.VerifyPivotItem();

			return this.pivotItem;

		}
		#endregion

		#region VerifyPivotItem 

		internal void VerifyPivotItem( )
		{
			if ( null == this.pivotItem )
				return;

			UltraGridRow tempRow = this.pivotItem.GetRow();

			if( tempRow != null && false == tempRow.IsStillValid )
			{
				this.pivotItem = null;
			}

		}

		#endregion

		#region PivotItemInternal

		internal GridItemBase PivotItemInternal
		{
			get { return pivotItem; }
		}

		#endregion PivotItemInternal

		#region Height
		/// <summary>
		/// The height in pixels of this instance's scrolling region.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public int Height
		{
			get
			{
                return this.GetClippedExtent();
			}
			set 
			{
                if ( value != this.Extent )
                {
                    this.Extent = value;

                    if( this.Layout != null )
                        this.Layout.DirtyGridElement( true );

                    this.NotifyPropChange( PropertyIds.Height, null );
                }
			}
		}

		#endregion

		#region GetClippedExtent
		/// <summary>
		/// The extent is cut so it does not go below the data area and is never negative. Display,
		/// print and export layouts without a UI element give 0.
		/// </summary>
		internal int GetClippedExtent()
		{
            int extent = this.Extent;

            if ( extent > 0 )
            {
			    if ( this.Layout.IsDisplayLayout || this.Layout.IsPrintLayout || this.Layout.IsExportLayout )
			    {
				    UIElement gridElement = this.Layout.GetUIElement( false );
				    if ( gridElement != null )
				    {
					    gridElement = gridElement.GetDescendant( typeof(DataAreaUIElement) );
					    if ( gridElement != null )
					    {
						    Rectangle elementRect = gridElement.RectInsideBorders;

						    if ( extent > (elementRect.Bottom - this.Origin) )
							    extent  = elementRect.Bottom - this.Origin;
					    }
				    }
				    else
				    {
					    extent = 0;
				    }
			    }
            }

            if ( extent < 0 )
                extent = 0;

            return extent;
		}
		#endregion

		#region Width
		/// <summary>
		/// The width in pixels of the scrolling region. If the scrolling region isn't visible it returns 0.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public int Width
		{
			get
			{
				Rectangle gridRect = this.Layout.ClientRect;
				UIElement gridElement = this.Layout.GetUIElement( true );

				if ( gridElement != null )
				{
					gridElement = gridElement.GetDescendant( typeof(DataAreaUIElement) );
					if ( gridElement != null )
					{
						gridRect = Rectangle.Intersect( gridRect, gridElement.RectInsideBorders );
					}
				}

				int width = gridRect.Width;
				if ( width < 0 )
					width = 0;

				return width;

			}
		}
		#endregion

		#region Scroll
		/// <summary>
		/// Scrolls the contents whose extents are defined by this row scrolling region.
		/// </summary>
		/// <param name="action">The direction and amount of scrolling to perform.</param>
		/// <exception cref="InvalidOperationException">Cane be thrown if the <see cref="RowScrollRegion"/> belongs to a Layout that belongs to a print or export sublayout.</exception>
		public void Scroll( RowScrollAction action )
        {			
			if ( this.IsClone )
				throw new InvalidOperationException( Shared.SR.GetString("LE_InvalidOperationException_248") );

			ScrollEventType scrollEvent = ScrollEventType.SmallDecrement;
			switch ( action )
			{
				case RowScrollAction.LineUp:
					scrollEvent = ScrollEventType.SmallDecrement;
					break;
				case RowScrollAction.LineDown:
					scrollEvent = ScrollEventType.SmallIncrement;
					break;
				case RowScrollAction.PageUp:
					scrollEvent = ScrollEventType.LargeDecrement;
					break;
				case RowScrollAction.PageDown:
					scrollEvent = ScrollEventType.LargeIncrement;
					break;
				case RowScrollAction.Top:
					scrollEvent = ScrollEventType.First;
					break;
				case RowScrollAction.Bottom:
					scrollEvent = ScrollEventType.Last;
					break;
				default:
					throw new System.ComponentModel.InvalidEnumArgumentException();
			}
			OnScroll( this.ScrollBarInfo, scrollEvent ) ;

			this.lastScrollType = ScrollEventType.EndScroll;

        }
		#endregion

		#region ScrollCellIntoView
		/// <summary>
		/// Scrolls the cell into view if it's not fully visible
		/// </summary>
		/// <param name="cell">The cell to make visible</param>
		/// <param name="colScrollRegion">The vertically scrolling region to use</param>
		public void ScrollCellIntoView( UltraGridCell cell, ColScrollRegion colScrollRegion )
        {
            if ( cell.InternalHidden )
                return;

			ColScrollRegion cs = this.Layout.ValidateColRegionParam( colScrollRegion );

			// Scroll the row into view first
			//
			this.ScrollRowIntoView( cell.Row );

            // Handle scrolling into view of a row's card
            // 
            if ( cell.Row.IsCard )
            {
                cell.Row.ParentCollection.ScrollCardIntoView( cell.Row, cs );
            }
            else
			    cs.ScrollColIntoView( cell.Column );

		}
		#endregion

		#region SafeExtent

        internal int SafeExtent
        {
            get
            {
				if ( this.Extent == 0 )
					this.Layout.GetUIElement( false, true );

                return this.Extent;
            }
		}
		#endregion
        
		#region Internal methods

        /// <summary>
        /// A change in height drops the visible rows and the cached max scroll position; a change
        /// in origin only does neither.
        /// </summary>
        internal override void SetOriginAndExtent( int origin, int extent )
        {
			bool changed = this.Extent != extent;

            base.SetOriginAndExtent( origin, extent );

			if ( changed )
			{
				this.SetDestroyVisibleRows();

                // Decrementing the version invalidates the cached max scroll position.
                this.verifiedMaxScrollPositionVersion--;
			}
        }

		#region SafeOrigin
		private int SafeOrigin
		{
			get
			{
				if ( this.Extent == 0 )
					this.Layout.GetUIElement( false );

				return this.Origin;
			}
		}
		#endregion

		#region ClippedExtent
		internal int ClippedExtent
		{
			get
			{
                int extent = this.SafeExtent;

                if ( extent > 0 )
                {
			        if ( this.Layout.IsDisplayLayout )
			        {
				        UIElement gridElement = this.Layout.GetUIElement( false );
				        if ( gridElement != null )
				        {
					        gridElement = gridElement.GetDescendant( typeof(DataAreaUIElement) );
					        if ( gridElement != null )
					        {
						        Rectangle elementRect = gridElement.RectInsideBorders;

						        // The test uses SafeOrigin, which can create the UI element first;
						        // the result uses Origin.
						        if ( extent > (elementRect.Bottom - this.SafeOrigin) )
							        extent  = elementRect.Bottom - this.Origin;
					        }
					        else
						        extent = 0;

				        }
			        }
                }

                if ( extent < 0 )
                    extent = 0;

                return extent;
			}
        }

		#endregion

        #endregion

        #region Index
        /// <summary>
        /// The index of this object in the parent <see cref="RowScrollRegionsCollection"/>.
        /// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ MergableProperty(false) ]
		public int Index
		{
            get
            {
            	if ( null == this.collectionValue )
            		return -1;

                return ((RowScrollRegionsCollection)this.collectionValue).IndexOf( this );
            }
        }
        #endregion

        #region Split
        /// <summary>
        /// Splits the current row scroll region into multiple scroll regions.
        /// </summary>
        /// <returns>A newly created row scroll region.</returns>
        /// <exception cref="NotSupportedException">Can be thrown if the grid isn't an <see cref="UltraGrid"/> or if the scroll region's SizingMode property is set to Fixed.</exception>
        /// <exception cref="ArgumentException">Can be thrown if the scroll region is a clone.</exception>
        /// <exception cref="InvalidOperationException">Can be thrown if <see cref="UltraGridLayout.MaxRowScrollRegions"/> is exceeded.</exception>
        public RowScrollRegion Split()
        {
			return this.Split( 0 );
		}

		/// <summary>
		/// Splits the current row scroll region into two separate scroll regions.
		/// </summary>
		/// <param name="extent">The extent of the new scroll region.</param>
		/// <returns>A newly created row scroll region.</returns>
        /// <exception cref="NotSupportedException">Can be thrown if the grid isn't an <see cref="UltraGrid"/> or if the scroll region's <see cref="RowScrollRegion.SizingMode"/> property is set to Fixed.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Occurs if the <paramref name="extent"/> is less than zero.</exception>
        /// <exception cref="ArgumentException">Can be thrown if the scroll region is a clone.</exception>
		/// <exception cref="InvalidOperationException">
		/// <para>Can be thrown under the following conditions:</para>
        /// <para>•<see cref="UltraGridLayout.MaxRowScrollRegions"/> is exceeded.</para>
		/// <para>•The height of the row scroll region is less than the sum of the value of the <paramref name="extent"/> argument and the value of the <see cref="UltraGridLayout.RowScrollRegionSplitterBarHeightResolved"/> property of the scroll region's <see cref="UltraGridLayout"/>. </para>
		/// <para>•After 2 new row scroll regions are created by splitting, the extent of one of them would be zero or less.</para>
		/// </exception>
        public RowScrollRegion Split( int extent )
        {
			
			// Splitting needs an UltraGrid, a resizable region that is not a clone, a non-negative
			// extent and room under MaxRowScrollRegions (0 means no limit).
			UltraGrid grid = this.Layout.Grid as UltraGrid;
            if ( grid == null )
                throw new NotSupportedException(Shared.SR.GetString("LE_NotSupportedException_51"));

			if ( this.SizingMode == SizingMode.Fixed )
                throw new NotSupportedException(Shared.SR.GetString("LE_NotSupportedException_52"));

			if ( null != this.ClonedFrom )
				throw new ArgumentException( Shared.SR.GetString("LE_ArgumentException_249") );

            if ( extent < 0 )
                throw new ArgumentOutOfRangeException(Shared.SR.GetString("LE_ArgumentOutOfRangeException_250"));

			if ( this.Layout.MaxRowScrollRegions > 0 && 
                this.Layout.RowScrollRegions.Count >= this.Layout.MaxRowScrollRegions )
				throw new InvalidOperationException(Shared.SR.GetString("LE_InvalidOperationException_251"));

            this.Layout.GetUIElement( true, true );

            int totalExtent = this.ClippedExtent;

            int topRegionExtent = totalExtent;
            int bottomRegionExtent = extent;
            
            int splitterExtent = this.Layout.RowScrollRegionSplitterBarHeightResolved;

			if ( extent > 0 && totalExtent < bottomRegionExtent + splitterExtent )
				throw new InvalidOperationException(Shared.SR.GetString("LE_InvalidOperationException_56"));

            // If no usable extent was passed, split the regions apart evenly
            //
            if ( bottomRegionExtent <= 0 || totalExtent - bottomRegionExtent <= splitterExtent )
            {
                topRegionExtent = (totalExtent - splitterExtent) / 2;
                bottomRegionExtent = totalExtent - (topRegionExtent + splitterExtent);
            }
            // Otherwise the new region gets the passed extent
            //
            else if ( bottomRegionExtent < totalExtent )
            {
                topRegionExtent = totalExtent - (bottomRegionExtent + splitterExtent);
            }
            else
            {
				throw new InvalidOperationException(Shared.SR.GetString("LE_InvalidOperationException_56"));
            }


            if( topRegionExtent <= 0 || bottomRegionExtent <= 0 )
                throw new InvalidOperationException(Shared.SR.GetString("LE_InvalidOperationException_57"));

            int index = this.Index;

		    // The new region is put above this one, at this region's origin; this region moves
		    // down by the new region's height plus the splitter.
		    RowScrollRegion newRow = new RowScrollRegion((RowScrollRegionsCollection)this.collectionValue);

			newRow.SetOriginAndExtent( this.Origin, bottomRegionExtent );

			BeforeRowRegionSplitEventArgs e = new BeforeRowRegionSplitEventArgs( this, newRow );

			grid.FireEvent( GridEventIds.BeforeRowRegionSplit, e );

			// A cancelled split returns null and this region stays as it was.
			if ( e.Cancel )
				return null;

            this.SetOriginAndExtent( this.Origin + bottomRegionExtent + splitterExtent, topRegionExtent );

            // Actually insert the new object into the collection
            //
            this.Layout.RowScrollRegions.InternalInsert( newRow, index );

			this.Layout.DirtyGridElement();

            this.NotifyPropChange( PropertyIds.Width );

            return newRow;
		}
		#endregion
		#region GetUIElement
        /// <summary>
        /// Returns the <LINK Infragistics.Win.UltraWinGrid.RowColRegionIntersectionUIElement, RowColRegionIntersectionUIElement> associated with this RowScrollRegion and another specified ColScrollRegion, or null if no such <LINK Infragistics.Win.UltraWinGrid.RowColRegionIntersectionUIElement, RowColRegionIntersectionUIElement> exists.
        /// </summary>
        /// <param name="csr">The <LINK Infragistics.Win.UltraWinGrid.ColScrollRegion, ColScrollRegion> that intersects with this <LINK Infragistics.Win.UltraWinGrid.RowScrollRegion. RowScrollRegion>.</param>
        /// <returns><para>A cell layout container for a specific <LINK Infragistics.Win.UltraWinGrid.RowScrollRegion, RowScrollRegion>/<LINK Infragistics.Win.UltraWinGrid.ColScrollRegion, ColScrollRegion> combination. Row elements reside in this container.</para></returns>
        public RowColRegionIntersectionUIElement GetUIElement( ColScrollRegion csr )
        {
            UIElement mainElement = this.Layout.GetUIElement( true );

            ColScrollRegion newCsr = this.Layout.ValidateColRegionParam( csr );

			return (RowColRegionIntersectionUIElement)mainElement.GetDescendant( typeof(RowColRegionIntersectionUIElement), new object[]{ newCsr, this } );
        }
        #endregion
		#region Top
        /// <summary>
        /// The origin, or top, of this instance's scrolling region.
        /// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public int Top
		{
            get
            {
			    return this.SafeOrigin;
            }
		}
		#endregion

		#region GetClientHeight
		/// <summary>
		/// Clones measure through the original. The horizontal scrollbar height is subtracted only
		/// in the last visible region, where that scrollbar is drawn.
		/// </summary>
		internal int GetClientHeight( ColScrollRegion csr )
		{
			if ( this.IsClone )
				return this.ClonedFrom.GetClientHeight( csr );

			
			// If the col scroll region was not specified, use the active one
			//
			if ( null == csr )
				csr = this.Layout.GetActiveColScrollRegion( true );


			if ( null == csr )
				throw new InvalidOperationException(Shared.SR.GetString("LE_InvalidOperationException_252"));
				

			// Get the clipped extent.
			//
			int clientHeight =  this.ClippedExtent;
            
            if ( this.IsLastVisibleRegion && csr.WillScrollbarBeShown() )
            {
                clientHeight -= this.HorizontalScrollBarHeight;

                if ( clientHeight < 0 )
                    clientHeight = 0;
            }

			return clientHeight;

        }

		#endregion

        #region ScrollRowIntoView
        /// <summary>
        /// Scrolls the specified row into view in this row scrolling region.
        /// </summary>
        /// <param name="row">The row to scroll into view.</param>
		public void ScrollRowIntoView( UltraGridRow row )
		{
            // Exit edit mode before scrolling to the new place.
            //
            this.ScrollRowIntoView( row, true );
		}
        #endregion

        #region ScrollRowIntoView
        internal void ScrollRowIntoView( UltraGridRow row, bool exitEditMode)
        {
            this.ScrollRowIntoView( row, exitEditMode, false );
        }
        #endregion // ScrollRowIntoView

        #region ScrollRowIntoView
        internal void ScrollRowIntoView( UltraGridRow row, bool exitEditMode, bool dontUpdateGridControl )
        {
            this.ScrollRowIntoView( row, exitEditMode, dontUpdateGridControl, true );
        }
        #endregion // ScrollRowIntoView

        #region ScrollRowIntoView
        
        /// <summary>
        /// The guard flag makes nested calls from scroll events do nothing.
        /// tempActiveRow_ScrollIntoView on the grid is cleared because this call does the scroll
        /// into view.
        /// </summary>
        internal void ScrollRowIntoView( UltraGridRow row, 
            bool exitEditMode, bool dontUpdateGridControl, bool maintainClosestScrollPosition )
		{
			if ( this.inScrollRowIntoView )
				return;

            inScrollRowIntoView = true;

            UltraGridBase grid = this.Layout.Grid;
            grid.tempActiveRow_ScrollIntoView = false;

			try
			{
                bool selfUsedFlag = false;                
                this.ScrollRowIntoViewHelper( row, exitEditMode, dontUpdateGridControl, maintainClosestScrollPosition, ref selfUsedFlag );                
            }
			finally
			{
				inScrollRowIntoView = false;
			}

        }

        /// <summary>
        /// Scrolls a line at a time while the row is in view but only partly visible; if that fails
        /// the row becomes the first row. Then it moves back toward the old position, takes out
        /// empty space at the bottom, and resets the scrollbar. selfUsedFlag reports to a recursive
        /// call whether it finished this whole process.
        /// </summary>
        private void ScrollRowIntoViewHelper( UltraGridRow row, 
            bool exitEditMode, bool dontUpdateGridControl, bool maintainClosestScrollPosition, ref bool selfUsedFlag  )
        {
            // If the visible rows are dirty for some reason, regenerate them now
            //
            this.RegenerateVisibleRows();

			UltraGridRow oldFirstRow = this.FirstRow;

            if ( row.Layout != this.Layout )
				throw new ArgumentException( Shared.SR.GetString( "LE_ArgumentException_253" ) );

			if ( row.HiddenResolved )
				return;

            if ( row.IsCard )
            {
                row.ParentCollection.ScrollCardIntoView( row, this );                
                return;
            }

			ColScrollRegion activeColScrollRegion = this.Layout.GetActiveColScrollRegion( false );

            // If the row scroll region hasn't been realized yet, just set the first row.
            // 
            int clientHeight = this.GetClientHeight( activeColScrollRegion );
            // A client height of 0 means the region has not been laid out, so only the first row
            // is recorded and the visible rows are rebuilt later.
            if ( 0 == clientHeight )
            {
                this.SetFirstRow( row, false );
                this.SetDestroyVisibleRows( true );
                return;
            }

			VisibleRowsCollection visibleRows = null;

		    while ( true )
		    {
			    clientHeight = this.GetClientHeight( activeColScrollRegion );
            
                // Verify the row list.
                this.Layout.ViewStyleImpl.VerifyRowList( this, false );

				visibleRows = this.VisibleRows;
				int visibleRowCount = visibleRows.Count;
				bool scrolledAgain = false;

				// Loop through the rows until we find the row being scrolled to.
				//
				for ( int i = 0; i < visibleRowCount; i++ )
				{
					VisibleRow visRow = visibleRows[i];
					if ( visRow.Row != row )
						continue;

					// If it's the first row there is nothing to do since it is fully visible.
					//
					if ( visibleRows[0] == visRow )
						return;

					// If the row is the first scrollable row or fixed, it can't scroll anymore
					//
					if ( visibleRows.GetFirstScrollableRow() == visRow || row.FixedResolved )
						return;

					// If the row is fully visible, there is no work to do
					//
					if ( this.IsRowFullyVisible( visRow ) )
						return;

					// Scroll down one line and look again.
					//
					bool tempDUGO = this.dontUpdateInOnScroll;

					try 
					{
						// Within the max-position search or when asked not to update, OnScroll
						// only changes state and does not paint.
						if ( this.inGetMaxScrollPosition | dontUpdateGridControl )
							this.dontUpdateInOnScroll = true;

                        UltraGridRow firstRowBefore = this.firstRow;

                        if ( ! this.OnScroll( this.ScrollBarInfo, ScrollEventType.SmallIncrement, exitEditMode, false ) )
                            return;

                        // The loop repeats only when the one-line scroll actually moved the first
                        // row, so it ends once the region stops moving.
                        if ( firstRowBefore != this.firstRow )
                        {
                            this.lastScrollType = ScrollEventType.EndScroll;
                            scrolledAgain = true;
                        }
					} 
					finally 
					{
						this.dontUpdateInOnScroll = tempDUGO;
					}

					break;
				}

				if ( ! scrolledAgain )
					break;
		    }

			// Make the row the first row.
			//
            ViewStyleBase.OnAfterRowListCreated(this);
			this.SetFirstRow( row, false, true );

			// Setting the first row can be overridden by the scroll events.
			// 
			if ( this.firstRow != row )
				return;

			this.SetDestroyVisibleRows();
            this.RegenerateVisibleRows(false);

			// If the old first row was above the row, scroll back up by a page and scroll the
			// row into view again so the closest scroll position is maintained.
			// 
			if ( maintainClosestScrollPosition && null != oldFirstRow && null != row )
			{	
				int oldFirstRowScrollPosition = oldFirstRow.ScrollPosition;
				int rowScrollPosition = row.ScrollPosition;
				if ( oldFirstRowScrollPosition >= 0 && oldFirstRowScrollPosition < rowScrollPosition )
				{
					Rectangle activeRowScrollableArea = Rectangle.Empty;
					this.GetRegionRect( ref activeRowScrollableArea, null, false, true );

					ScrollRowsContext src = new ScrollRowsContext( ScrollEventType.LargeDecrement,
						this, this.ScrollBarInfo.Value, this.ScrollBarInfo.Minimum, this.ScrollBarInfo.Maximum, activeRowScrollableArea );

					// Call scroll rows directly instead of going thru OnScroll.
					src.findScrollableArea = false;
					this.Layout.ViewStyleImpl.ScrollRows( ref src );

					selfUsedFlag = false;
					this.ScrollRowIntoViewHelper( row, exitEditMode, true, false, ref selfUsedFlag );

					if ( selfUsedFlag )
						return;
				}
			}

			// Make sure there is no blank space after the last row.
			//
			if ( this.Layout.ScrollBoundsResolved != ScrollBounds.ScrollToLastItem || !(this.Layout.Grid is UltraGrid) )
			{
				if ( this.IsLastScrollableRowVisible( true ) )
				{
					UltraGridRow lastFirstRow;                            
                    bool tempDUGO2 = this.dontUpdateInOnScroll;
                    this.dontUpdateInOnScroll = true;

					try
					{
					    lastFirstRow = null;
					    do
					    {
						    // Keep scrolling up while the last row stays visible.
						    //
						    lastFirstRow = this.FirstRow;
						    this.OnScroll( this.ScrollBarInfo, ScrollEventType.SmallDecrement, exitEditMode, false );
					    }
					    while ( this.FirstRow != lastFirstRow && this.IsLastScrollableRowVisible( false ) );

					    if ( null != lastFirstRow )
					    {
						    row = lastFirstRow;
						    this.SetFirstRow( row, false, true );

						    this.SetDestroyVisibleRows();
						    this.RegenerateVisibleRows(false);
					    }
					}
                    finally
                    {
                        this.dontUpdateInOnScroll = tempDUGO2;
                    }
				}
			}

			// Find the position just after the fixed rows. If the old first row ended up there,
			// make it the first row again and scroll up one line.
			// 
			int pivotIndex = 1;
			for ( int i = 0; i < visibleRows.Count; i++ )
			{
				if ( ! visibleRows[ i ].Row.FixedResolved )
					break;

				pivotIndex++;
			}

			if ( visibleRows.Count > pivotIndex && oldFirstRow == visibleRows[ pivotIndex ].Row )
			{
				this.SetFirstRow( oldFirstRow, false );
				this.SetDestroyVisibleRows();
				this.RegenerateVisibleRows(false);

				this.OnScroll( this.ScrollBarInfo, ScrollEventType.SmallDecrement, exitEditMode, false );
				return;
			}

            // Invalidate the grid and reset the scroll metrics so the scrollbar thumb is correct
            //
			this.Invalidate();
			this.ResetScrollInfo ();

            selfUsedFlag = true;
        }
        #endregion

		#region EnsureRowIsFullyInView
		/// <summary>
		/// Scrolls by one line when the row hangs below the client area, or makes it the first row
		/// when that is not enough. Card rows match by parent collection and use the card height or
		/// the height of a one-card area.
		/// </summary>
		internal void EnsureRowIsFullyInView( UltraGridRow row, bool exitEditMode )
		{
			this.EnsureRowIsFullyInView( row, exitEditMode, true );
		}

		internal void EnsureRowIsFullyInView( UltraGridRow row, bool exitEditMode, bool scrollWholeCardArea )
		{
			VisibleRowsCollection vrc = this.VisibleRows;
			int vrcCount = vrc.Count;
			int rowHeight = 0, rowOverhang = 0;

			// First find the row. If it's not there, scroll it into view;
			//
			bool foundRow = false;
			int clientHeight = this.GetClientHeight( this.Layout.GetActiveColScrollRegion( false ) );
			int i;
			for ( i = 0; i < vrcCount; i++ )
			{
				VisibleRow vr = vrc[i];

				// If it's a card row, compare the card object
				if ( row.IsCard )
				{
					// Check to make sure the card is in the card area
					if ( row.ParentCollection == vr.Row.ParentCollection )
					{
						foundRow = true;
						if ( false == scrollWholeCardArea )
							rowHeight = row.CardHeight;
						else
							rowHeight = vr.Band.CalculateRequiredCardAreaHeight( 1 );
					}
				}
					// Otherwise compare the row object
				else if ( vr.Row == row )
				{
					foundRow = true;
					rowHeight = row.TotalHeight;
				}

				if ( foundRow )
				{
					// If the visible row is the first one, don't do anything.
					if ( i == 0 || vr.Tier == 0 )
						return; 
                    
					int visibleHeight = clientHeight - vr.GetTopOfRow( true );
                
					// Determine how much of the row hangs below the client area
					if ( visibleHeight < rowHeight )
						rowOverhang = rowHeight - visibleHeight;

					break;
				}
			}
				
			if ( ! foundRow )
			{
				// Scroll into view if the row wasn't found in the visible rows collection
				//
				if ( exitEditMode )
					this.Layout.ExitEditModeHelper( true, true );
				this.SetFirstRow( row, true );
				this.SetDestroyVisibleRows();
				return;
			}

			if ( rowOverhang < 1 )
				return;

			if ( exitEditMode )
				this.Layout.ExitEditModeHelper( true, true );


			VisibleRow firstScrollableRow = vrc.GetFirstScrollableRow();
			int firstScrollableRowTop = null != firstScrollableRow ? 
				firstScrollableRow.GetTop() : this.Layout.ViewStyleImpl.GetFixedHeaderHeight( );
			
			for ( foundRow = false, i = 1; i < vrcCount; i++ )
			{
				VisibleRow visibleRow = vrc[i];
				
				// If it's a card row, compare the card object
				//
                if ( row.IsCard )
                {
					// Check to make sure the card is in the card area
					if ( row.ParentCollection == visibleRow.Row.ParentCollection )
						foundRow = true;
				}
					// Otherwise compare the row object
					//
				else if ( visibleRow.Row == row )
					foundRow = true;
                    
				// Cause the grid to scroll so the row is visible.
				//
				if ( foundRow || visibleRow.GetTop() >= rowOverhang + firstScrollableRowTop )
				{
					if (visibleRow.Tier < 2)
					{
						if ( this.OnScroll(this.ScrollBarInfo,ScrollEventType.SmallIncrement, exitEditMode, false) )
							this.lastScrollType = ScrollEventType.EndScroll;
					}
					else
					{
						// Make this row the first row so the row is visible
						this.SetFirstRow( visibleRow.Row, true );
						this.SetDestroyVisibleRows();
					}
					return;
				}
			}
		}
		#endregion

		#region SetDestroyVisibleRows()

		internal void SetDestroyVisibleRows()
		{
			this.SetDestroyVisibleRows( true, false );
		}

		#endregion 

		#region SetDestroyVisibleRows(boolean Set)

		internal void SetDestroyVisibleRows(bool Set)
		{
			this.SetDestroyVisibleRows( Set, false );
		}
	
		/// <summary>
		/// Marks the visible rows for rebuild on the next access; setScrollToBeginning also clears
		/// the pivot item and the first row.
		/// </summary>
		internal void SetDestroyVisibleRows( bool Set, bool setScrollToBeginning )
		{
			if( null != this.Layout )
				this.Layout.DirtyGridElement( false, false );

			this.destroyVisibleRows = Set;

			// Reset the scroll position to the beginning if asked to.
			// 
			if ( setScrollToBeginning )
			{
				this.SetPivotItem( null );
				this.SetFirstRow( null );
			}
		}

		#endregion

		#region GetRegionRect 

		private void GetRegionRect( ref Rectangle regionRect)
		{
			GetRegionRect ( ref regionRect , null , true , false );
		}

		private void GetRegionRect( ref Rectangle regionRect, ColScrollRegion csr )
		{
			GetRegionRect ( ref regionRect, csr, true , false );
		}

		private void GetRegionRect( ref Rectangle regionRect, ColScrollRegion csr, bool clipToParent)
		{
			GetRegionRect ( ref regionRect, csr, clipToParent , false  );
		}

		/// <summary>
		/// Builds the region's rectangle in client coordinates, minus the column region's
		/// horizontal scrollbar and this region's vertical scrollbar. In right-to-left layouts the
		/// vertical scrollbar is on the left, so X moves instead of Width shrinking.
		/// </summary>
		private void GetRegionRect( ref Rectangle regionRect, ColScrollRegion colRegion, 
			bool clipToParent, bool clipToDataArea )
		{
			// If this is a clone, just go up to the parent
			//
			if ( this.ClonedFrom != null )
			{
				// Clones get the original's rectangle with default options, so column region and
				// clip arguments are dropped.
				this.ClonedFrom.GetRegionRect( ref regionRect );
				return;
			}

			Rectangle gridRect = new Rectangle(0,0,0,0);
            UIElement elemRows = null;
                            
			UIElement gridElement = this.Layout.GetUIElement( false );

            if ( gridElement != null )
            {
                elemRows = gridElement.GetDescendant( typeof(DataAreaUIElement) );
			    if ( elemRows != null )
				    gridRect = elemRows.DrawingRectInsideBorders;
            }


			if  ( colRegion != null )
			{
                regionRect.X = colRegion.ZoomedOrigin;
                regionRect.Width = colRegion.ZoomedExtent;            
			}
			else
			{
				if ( elemRows != null )
				regionRect = elemRows.DrawingRect;
				else
				{
					// Before the data area element exists, the width spans the first to the last
					// visible column region.
					regionRect.X = this.Layout.GetColScrollRegions( false ).GetNextVisibleRegion( null, false ).ZoomedOrigin;
                    ColScrollRegion csrLast = (ColScrollRegion) this.Layout.GetColScrollRegions( false ).LastVisibleRegion;
                    regionRect.Width = (csrLast.ZoomedOrigin + csrLast.ZoomedExtent) - regionRect.X ;
				}
			}

            regionRect.Y = this.ZoomedOrigin;
            regionRect.Height = this.ZoomedExtent;
			
            UltraGridBase grid = this.Layout.Grid;

			// clip it to the data area if required
			if (  ( clipToDataArea && elemRows != null ) )
			{
				regionRect = Rectangle.Intersect( regionRect, gridRect );
			}


			// If the parent colScrollRegion has a scrollbar we must be sure it is
			// subtracted from the row region
            //
            if ( colRegion != null && colRegion.WillScrollbarBeShown()  )
            {
                int hScrollBarHeight = this.HorizontalScrollBarHeight;

                regionRect.Height -= 
                    Utilities.GetZoomedValue( hScrollBarHeight, grid, false );
            }

			// if we have a scroll bar, subtract it too
			//
			if ( this.WillScrollbarBeShown() )
			{
				int vScrollBarWidth = Utilities.GetZoomedValue( this.VerticalScrollBarWidth , grid, false );
				bool isRightToLeft = null != gridElement && gridElement.RightToLeftResolved;
				
				if ( ! isRightToLeft )
					regionRect.Width -= vScrollBarWidth;
				else
					regionRect.X += vScrollBarWidth;
			}

			if ( clipToParent )
				this.Layout.ClipToParent( ref regionRect, true );
		}
		#endregion

		#region ScrollRows
        /// <summary>
        /// Runs only on a clone made by OnScroll; called on the real region it does nothing and
        /// returns false. On success the result is pushed back to the original through
        /// InternalScrollToNewFirstRow.
        /// </summary>
        internal bool ScrollRows( ScrollEventType scrollType, 
            ref ScrollRowsContext src )
        {
            // This method should ONLY get called on the clone              
            //
            if ( false == this.IsClone )
                return false;

            UltraGridLayout layout = this.Layout;
            ViewStyleBase viewStyle = layout.ViewStyleImpl;

            // If view style is null, return false (this shouldn't happen)
            //
			if ( null == viewStyle )
                return false;

            switch ( scrollType )
            {

                case ScrollEventType.ThumbPosition:
                {
                    int maxRowScroll = layout.RowScrollRange - 1;

                    // scrollbarFactor maps the thumb position to a row scroll position; the result
                    // is capped at the last valid position, RowScrollRange - 1.
                    int trackPos = (src.scrollTrackPos * this.scrollbarFactor);

                    if ( trackPos > maxRowScroll )
					    trackPos = maxRowScroll;

                    UltraGridRow row = layout.GetRowAtScrollPos( trackPos );

                    bool rowChanged = this.firstRow != row;
					
					this.SetFirstRow( row );

                    // Only verify the row list if the row changes.
					// 
                    if ( rowChanged )
                        viewStyle.RecreateRowList( this, true );

                    // The original region must rebuild its visible rows from the new first row on
                    // its next access.
                    this.ClonedFrom.SetDestroyVisibleRows( true );

                    src.invalidate = true;
                    src.scrollDelta = 0;
                    break;
                }

                case ScrollEventType.ThumbTrack:
                {
                    int maxRowScroll = layout.RowScrollRange - 1;
                    int trackPos = src.scrollTrackPos * this.scrollbarFactor;

                    if ( trackPos > maxRowScroll )
					    trackPos = maxRowScroll;

                    UltraGridRow row = layout.GetRowAtScrollPos( trackPos );
                    
                    // A scroll tip is shown only for a row whose band enables scroll tips; row
                    // stays non-null past this point because isScrollTip requires it.
                    bool isScrollTip = null != row && row.Band.ScrollTipsEnabled;

                    if ( isScrollTip )
                    {
                        ToolTip toolTip = layout.Grid.TooltipTool;
                        if ( null != toolTip )
                        {
                            Rectangle scrollbarRect = this.ClonedFrom.ScrollbarRect;
                            int scrollbarWidth = this.VerticalScrollBarWidth;

                            // The hit rectangle is widened by one scrollbar width on each side, so
                            // a tooltip near the scrollbar still counts as on it.
                            scrollbarRect.X -= scrollbarWidth;
                            scrollbarRect.Width += 2 * scrollbarWidth;

							RowColRegionIntersectionUIElement lastRegionElement = this.ClonedFrom.GetUIElement( (ColScrollRegion)this.ClonedFrom.Layout.ColScrollRegions.LastVisibleRegion );
							bool isRightToLeft = null != lastRegionElement && lastRegionElement.RightToLeftResolved;
                            if ( isRightToLeft )
                            {
								scrollbarRect = lastRegionElement.AdjustRectForRightToLeft( scrollbarRect );
								UIElementDrawParams.MirrorRect( lastRegionElement.DrawingRect, ref scrollbarRect, false );
                            }

                            scrollbarRect = layout.Grid.ControlForGridDisplay.RectangleToScreen( scrollbarRect );
                            System.Drawing.Point pt = System.Windows.Forms.Cursor.Position;
                            Rectangle mousePos = new Rectangle( pt.X, pt.Y, 1, 1 );

							// The tip's anchor is set once per drag, at the scrollbar edge and no
							// higher than the scrollbar top, then reused so the tip does not jump
							// while the thumb moves.
							if ( !this.ClonedFrom.isScrollTipActive )
							{
								Rectangle scrollTipRect		= this.ClonedFrom.scrollTipRect;
								scrollTipRect.X				= scrollbarRect.X ;
								scrollTipRect.Y				= Math.Max( pt.Y, scrollbarRect.Y );
								scrollTipRect.Size			= Size.Empty;

								if ( isRightToLeft )
									scrollTipRect.X				= scrollbarRect.Right ;
								
								this.ClonedFrom.scrollTipRect	= scrollTipRect;
								this.ClonedFrom.isScrollTipActive = true;
							}

                            int TipPlacement = 0;
                            string scrollTip = row.GetScrollTip( ref TipPlacement, false );
                        
                            if ( null != scrollTip  && scrollTip.Length > 0 )
                            {
                                toolTip.SetMargin( 3, 3, 0, 0);
						
                                toolTip.ToolTipText = scrollTip;

                                Size tipSize = toolTip.CalcRequiredSize( );

                                if ( !isRightToLeft )
                                {
                                    // In left-to-right layouts the tip is pushed left so its right
                                    // edge does not cover the scrollbar. Example: X = 500, width
                                    // 120, scrollbar left 560 moves the tip 60 pixels left to X =
                                    // 440.
                                    if ( (this.ClonedFrom.ScrollTipRect.X + tipSize.Width) > scrollbarRect.Left )
                                    {
                                        Rectangle scrollTipRect	= this.ClonedFrom.scrollTipRect;
                                        scrollTipRect.Offset( -( scrollTipRect.X + tipSize.Width - scrollbarRect.Left ), 0 );
                                        this.ClonedFrom.scrollTipRect = scrollTipRect;
                                    }
                                }

                                // The tip rectangle only grows during a drag, so a shorter text
                                // does not shrink it and make it flicker.
                                if ( this.ClonedFrom.ScrollTipRect.Width < tipSize.Width )
                                {
                                    Rectangle scrollTipRect	= this.ClonedFrom.scrollTipRect;
                                    scrollTipRect.Width	= tipSize.Width;
                                    this.ClonedFrom.scrollTipRect = scrollTipRect;
                                }

                                if ( this.ClonedFrom.ScrollTipRect.Height < tipSize.Height )
                                {
                                    Rectangle scrollTipRect = this.ClonedFrom.scrollTipRect;
                                    scrollTipRect.Height = tipSize.Height ;
                                    this.ClonedFrom.scrollTipRect = scrollTipRect;
                                }

                                toolTip.AutoPopDelay = 0;
                                toolTip.Font = layout.Grid.Font;
                            
								// The tooltip is shown again only if it is hidden or no longer
								// covers the tip rectangle.
								if ( toolTip.Control.Visible && toolTip.Control.Bounds.Contains( this.ClonedFrom.scrollTipRect ) )
                                {
                                    // Already showing.
                                }
                                else
                                {
                                    toolTip.Show( this.ClonedFrom.scrollTipRect, 0, true, true, true, scrollbarRect, true, false );
                                }                             
                            }
                        }
                        
                    }
                    
                    // Bypass if this isn't immediate scrolling
                    //
                    if ( ScrollStyle.Immediate != layout.ScrollStyle )
                        return false;

					if ( trackPos > maxRowScroll )
						trackPos = maxRowScroll;

					// View styles with fixed rows do their own thumb-track scrolling so fixed rows
					// stay in place.
					if ( viewStyle.SupportsFixedRows )
						viewStyle.ScrollRows( ref src );
					else
					{		
						// Get the row positioned at the thumb track position
						row = layout.GetRowAtScrollPos( trackPos );

						bool dirty = this.firstRow != row;

						// Make sure the row's the firstRow
						//
						this.SetFirstRow( row );

                        // Verify the row list if the first row changed
                        //
						if ( dirty )
							viewStyle.RecreateRowList( this, true );

						this.ClonedFrom.SetDestroyVisibleRows( true );

						src.invalidate = true;
						src.scrollDelta = 0;
					}

                    break;
                }
                
				case ScrollEventType.EndScroll:
		        {
					// here we need to turn off the scrolltip
                    //
                    if ( this.ClonedFrom.isScrollTipActive )
                    {
                        this.ClonedFrom.isScrollTipActive = false;

                        ToolTip scrollTipCtrl = layout.Grid.TooltipTool;

                        if ( null != scrollTipCtrl )
					        scrollTipCtrl.Hide( );
                    }

					viewStyle.ScrollRows( ref src );
					break;
				}

                default:
                {
                    // make the view style do it...
					viewStyle.ScrollRows( ref src );
					break;
                }
            }
		
            // Return true if we altered anything
            //
            if ( ! this.InternalScrollToNewFirstRow( false ) )
            {
                if ( this.scrollOffset != 0 )
                {
					Rectangle regionRect = new Rectangle ( 0, 0, 0, 0 );
					this.ClonedFrom.GetRegionRect( ref regionRect, null, false );

					viewStyle.ScrollRowsCancelled( ref src );

					if ( null != layout.Grid )
						layout.Grid.ControlForGridDisplay.Invalidate( regionRect, false );
				}
				
                return false;
            }
            
            return true;
        }
		#endregion

		#region OnScroll ( UltraWinScrollBar.ScrollBarInfo scrollBarInfo, ScrollEventType scrollType )
		/// <summary>
		/// Scrolling works on a clone of this region: the clone runs the view style's ScrollRows
		/// and only copies its state back here when the scroll is accepted. Returns false when edit
		/// mode cannot be exited, the clone cannot be made or the scroll was cancelled or changed
		/// nothing.
		/// </summary>
		internal override bool OnScroll ( Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollBar, ScrollEventType scrollType, bool exitEditMode, bool invalidateRegion )
		{
			UltraGridLayout layout = this.Layout;

			if ( null == layout )
				return true;

			if ( exitEditMode && !layout.ExitEditModeHelper( true, true ) )
			{
				scrollBar.CancelScroll( true );
				return false;
			}

            // Regenerate the visible rows so they reflect the current state.
            this.RegenerateVisibleRows();

			RowScrollRegion rowCtx = this.Clone();

            try
            {
			    if ( rowCtx == null )
                    return false;

                bool lockUpdating = layout != null && layout.Grid != null && layout.Grid.IsUpdating;

                // Line and thumb-track scrolls shift the existing pixels on screen; page scrolls,
                // thumb-position jumps, a grid in BeginUpdate and callers that set
                // dontUpdateInOnScroll fall back to a full invalidate of the data area.
                bool doingIncrementalScroll =
                    !lockUpdating && !dontUpdateInOnScroll &&
                    ScrollEventType.LargeDecrement != scrollType &&
                    ScrollEventType.LargeIncrement != scrollType &&
                    ScrollEventType.ThumbPosition != scrollType;

                Control gridControl = layout != null && layout.Grid != null ? layout.Grid.ControlForGridDisplay : null;

                // Force all pending Invalidate and Update messages to get processed before we
                // scroll.
                //
                if ( doingIncrementalScroll && !lockUpdating && null != layout.Grid && gridControl != null && gridControl.Created )
                {
                    // Update is called twice so that any paint the first Update queues is also
                    // drained before pixels are shifted; a pending paint left over would be drawn
                    // at the old position and then moved.
                    gridControl.Update();
                    gridControl.Update();
                }

				UltraGridRow origFirstRow = this.firstRow;

				Rectangle orignalDataAreaBounds = new Rectangle ( 0, 0, 0, 0 );
				int origValue = this.ScrollBarInfo.Value;
				this.GetRegionRect( ref orignalDataAreaBounds, null, false , true );
			
				bool cardsInViewPreScroll = this.AreCardsInView( true );
			
				ScrollRowsContext src = new ScrollRowsContext(scrollType, 
					rowCtx,
					origValue ,
					this.ScrollBarInfo.Minimum ,
					this.ScrollBarInfo.Maximum, 
					orignalDataAreaBounds );
                
				// forceScroll is a one-shot flag: it goes into the context for this scroll only
				// and is cleared at once so later scrolls behave normally.
				src.forceScroll = this.forceScroll;
				this.forceScroll = false;

				// A touch pan stores its delta in the scrollbar's Tag; only its size goes into the
				// context.
				Infragistics.Win.Touch.GestureInfo.PanDelta panDelta = this.ScrollBarInfo.Tag as Infragistics.Win.Touch.GestureInfo.PanDelta;
				if ( null != panDelta )
					src.panDeltaAbsolute = Math.Abs( panDelta.Delta );

				bool scrollSuccess = rowCtx.ScrollRows(scrollType, ref src);
                        
				if ( !scrollSuccess )
					return false;

				// The scrollbar range and value are rebuilt right after a successful scroll so the
				// thumb matches the new first row before anything is painted.
				this.ResetScrollInfo();

				try
				{
					if ( doingIncrementalScroll && gridControl != null && gridControl.Created )
					{                        
						// Suspend sync mouse enter messages that would get set off during scrolling
						// when the mouse pointer stays at the same screen location while the
						// elements get shifted around.
						//
						layout.UIElementInternal.ControlElement.SuspendSyncMouseEnter( );

                        // If the whole area got redrawn during the update, there is no need to
                        // scroll incrementally.
                        //
                        int currentDrawSq = layout.DrawSequence;

						gridControl.Update();

                        if ( currentDrawSq != layout.DrawSequence )
                        {
                            Rectangle redrawnRect = layout.lastPaintRect;

                            if (redrawnRect.Width >= orignalDataAreaBounds.Width && 
                                redrawnRect.Height >= orignalDataAreaBounds.Height )
                                doingIncrementalScroll = false;
                        }
					}

                    if ( gridControl != null && gridControl.Created )
                    {
						RowScrollRegionsCollection rowRegions = layout.RowScrollRegions;

						if ( rowRegions != null &&
                            this.IsLastVisibleRegion )                            
                        {
                            // get the rect of the horizontal scrollbar
                            Rectangle scrollBarRect = orignalDataAreaBounds;
                            scrollBarRect.Y = orignalDataAreaBounds.Bottom - this.HorizontalScrollBarHeight;
                            scrollBarRect.Height = orignalDataAreaBounds.Bottom - scrollBarRect.Y;

                            ColScrollRegionsCollection csrColl = layout.GetColScrollRegions( false );

                            int shownScrollbarCount = 0;
                            for (int i = 0 ; i < csrColl.Count; i++ )
                            {
                                if ( csrColl[i].WillScrollbarBeShown() )
                                    ++shownScrollbarCount;
                            }

                            // When any column region shows a horizontal scrollbar, the bottom
                            // strip is left out of the scrolled area so the scrollbar pixels are
                            // not dragged along with the rows.
                            if ( shownScrollbarCount > 0 )
                            {
                                // if there are any visible scroll bars, we have 
                                // to reduce the height by the height of the scrollbar
                                orignalDataAreaBounds.Height = scrollBarRect.Top - orignalDataAreaBounds.Top;

                                // invalidate the horizontal scrollbar area
                                //
								if ( shownScrollbarCount != csrColl.Count && !lockUpdating )
                                {
                                    gridControl.Invalidate( scrollBarRect, false );

                                    if ( doingIncrementalScroll )
                                        gridControl.Update();
                                }
                            }
                        }

                        // Cards are checked both before and after the scroll; card areas cannot be
                        // shifted as plain pixels, so either state forces the invalidate path.
                        cardsInViewPreScroll = cardsInViewPreScroll || this.AreCardsInView( true );

                        if ( src.scrollDelta != 0 | cardsInViewPreScroll )
						{
							short scrollFlags = 0;

							src.scrollRect.X = orignalDataAreaBounds.Left;
							src.scrollRect.Width = orignalDataAreaBounds.Width;
							src.scrollRect = Rectangle.Intersect( src.scrollRect, orignalDataAreaBounds );

							if ( scrollType == ScrollEventType.LargeDecrement || scrollType == ScrollEventType.LargeIncrement )
								invalidateRegion = true;

							if ( ! doingIncrementalScroll )
								invalidateRegion = true;

							// Pixel scrolling is used only with no cards in view, a background
							// that can be scrolled, a non-empty scroll rectangle and no earlier
							// reason to invalidate the whole region.
							if ( ! cardsInViewPreScroll && layout.IsBackgroundScrollable( true ) && ! src.scrollRect.IsEmpty && ! invalidateRegion )
							{
								Rectangle scrollRect = src.scrollRect;
								Rectangle uncoveredRect = src.scrollRect;

								scrollRect.Offset( 0, src.scrollDelta );
								scrollRect = Rectangle.Intersect( scrollRect, orignalDataAreaBounds );

								if ( ! scrollRect.IsEmpty )
								{
									if ( src.invalidate )
									{
										src.invalidRect.X = orignalDataAreaBounds.Left;
										src.invalidRect.Width = orignalDataAreaBounds.Right - src.invalidRect.X;

										if ( ! src.invalidRect2.IsEmpty )
										{
											src.invalidRect2.X = src.invalidRect.X;
											src.invalidRect2.Width = src.invalidRect.Width;
										}

										src.invalidRect = Rectangle.Intersect( src.invalidRect, orignalDataAreaBounds );

										// Don't scroll the part that gets invalidated anyway.
										//
										Rectangle overlap = Rectangle.Intersect( src.invalidRect, scrollRect );
										if ( ! overlap.IsEmpty )
										{
											if ( overlap.Top == scrollRect.Top )
											{
												scrollRect.Y = overlap.Bottom;
												scrollRect.Height -= overlap.Height;
											}
											else if ( overlap.Bottom == scrollRect.Bottom )
											{
												scrollRect.Height = overlap.Top - scrollRect.Top;
											}
										}
									}

									// The area that gets uncovered by the scroll
									//
									if ( src.scrollDelta < 0 )
									{
										uncoveredRect.Y = scrollRect.Bottom;
										uncoveredRect.Height = orignalDataAreaBounds.Bottom - uncoveredRect.Top;
									}
									else
									{
										uncoveredRect.Height = scrollRect.Top - uncoveredRect.Top;
									}

									uncoveredRect = Rectangle.Intersect( uncoveredRect, orignalDataAreaBounds );

									// The cached scroll origin tracks the net pixel shift so later
									// paints can place the background; the full-invalidate
									// branches reset it to SCROLL_ORIGIN_BASE.
									this.cachedScrollOriginValue -= src.scrollDelta;

									Rectangle updateRect = Rectangle.Empty;

									if ( ! lockUpdating )
									{
										// IsScrolling is set only around the actual pixel move.
										if ( layout != null )
											layout.IsScrolling = true;

										UltraGridBase grid = gridControl as UltraGridBase;
										if ( grid != null )
											grid.InternalScrollControl( 0, src.scrollDelta, orignalDataAreaBounds, scrollRect, ref updateRect, false, true, true, scrollFlags );
										else
											DrawUtility.ScrollControl( gridControl, 0, src.scrollDelta, orignalDataAreaBounds, scrollRect, ref updateRect, false, true, true, scrollFlags );

										if ( layout != null )
											layout.IsScrolling = false;

										// When a second invalid rectangle exists, the uncovered
										// strip is not invalidated here; the invalidate step below
										// covers it.
										if ( src.invalidRect2.IsEmpty )
										{
											gridControl.Invalidate( uncoveredRect, false );
											gridControl.Update();
										}
									}
								}
								else
								{
									src.invalidRect = orignalDataAreaBounds;
									src.invalidate = true;
									this.cachedScrollOriginValue = SCROLL_ORIGIN_BASE;
								}
							}
							else
							{
								src.invalidRect = orignalDataAreaBounds;
								src.invalidate = true;
								this.cachedScrollOriginValue = SCROLL_ORIGIN_BASE;
							}
						}

						if ( src.invalidate )
						{
							src.invalidRect = Rectangle.Intersect( src.invalidRect, orignalDataAreaBounds );
							src.invalidRect2 = Rectangle.Intersect( src.invalidRect2, orignalDataAreaBounds );

							// Two overlapping invalid rectangles are merged into one so the shared
							// area is not painted twice.
							if ( src.invalidRect.IntersectsWith( src.invalidRect2 ) )
							{
								src.invalidRect = Rectangle.Union( src.invalidRect, src.invalidRect2 );
								src.invalidRect2 = Rectangle.Empty;
							}

							if ( ! src.invalidRect2.IsEmpty && ! lockUpdating )
							{
								gridControl.Invalidate( src.invalidRect2, false );

								if ( doingIncrementalScroll )
									gridControl.Update();
							}

							if ( ! src.invalidRect.IsEmpty && ! lockUpdating )
								gridControl.Invalidate( src.invalidRect, false );
						}

						if ( doingIncrementalScroll && ! lockUpdating )
							gridControl.Update();
                    }
                }
                finally
                {
                    // Mouse-enter sync is resumed in finally so an exception during scrolling
                    // cannot leave it suspended; another Update then handles hover changes caused
                    // by rows moving under the pointer.
                    if ( gridControl != null && gridControl.Created && layout.UIElementInternal.ControlElement.IsSyncMouseEnterSuspended )
                    {
                        layout.UIElementInternal.ControlElement.ResumeSyncMouseEnter( );

                        if ( doingIncrementalScroll )
                            gridControl.Update();
                    }
                }

				// AfterRowRegionScroll fires only when the first row actually changed.
				if ( origFirstRow != this.firstRow && layout.Grid != null )
					layout.Grid.FireAfterRowRegionScroll( new RowScrollRegionEventArgs( this ) );

				return true;
            }
            finally
            {
                // The clone's visible row list is cleared unless it is the same instance as this
                // region's, so the clone does not keep references to rows.
                if ( null != rowCtx && null != rowCtx.visibleRows && this.visibleRows != rowCtx.visibleRows )
                    rowCtx.visibleRows.InternalClear();
            }
		}
		#endregion
		
		#region Clone

		/// <summary>
		/// Makes a shallow copy for scrolling. The copy gets its own visible row list so the
		/// original's rows are not changed until the scroll is committed, and keeps a link back to
		/// the original in clonedFromRegion.
		/// </summary>
		internal RowScrollRegion Clone()
		{
			RowScrollRegion newRegion;

			newRegion = (RowScrollRegion)this.MemberwiseClone();

			// If the clone failed, return null
			//
			if( newRegion == null )
					return null;

			// set the clone's cloned from link
			//
			newRegion.clonedFromRegion = this;
			newRegion.visibleRows = null;

			// Reading VisibleRows creates the new empty collection for the clone.
			if ( newRegion.VisibleRows == null )
				return null;

			newRegion.extentLastResize = this.extentLastResize;

			newRegion.scrollOffset		= this.ScrollOffset;
			newRegion.lastScrollDelta	= this.lastScrollDelta;
			newRegion.lastScrollType	= this.lastScrollType;
			newRegion.tagValue			= this.Tag;
			RowScrollRegion.CopyState( newRegion, this );
			// SetFirstRow here makes no check and fires no event: the memberwise copy already
			// holds the same row, so the call returns at once.
			newRegion.SetFirstRow( this.firstRow );

			return newRegion;
		}

		#endregion // Clone

		#region CopyState

		internal static void CopyState( RowScrollRegion target, RowScrollRegion source )
		{
			target.Extent		= source.Extent;
			target.Origin		= source.Origin;
            target.Scrollbar    = source.Scrollbar;
			target.SizingMode	= source.SizingMode;
			target.Hidden		= source.Hidden;
		}

		#endregion // CopyState

		#region GetScrollPosition

		private int GetScrollPosition ( )
		{
			// If the firstRow is null, its indicative of the 
			// top scrolling position
			//
			if ( this.firstRow == null )
				return 0;
            
            return this.firstRow.ScrollPosition;
		}

		#endregion // GetScrollPosition 

		#region GetMinScrollPosition 

		internal int GetMinScrollPosition()
		{
			UltraGridRow[] fixedRows = this.Layout.Rows.GetFixedRows(true);

			if ( fixedRows != null )
				return fixedRows.Length;

			return 0;
		}

		#endregion // GetMinScrollPosition 

		#region GetMaxScrollPosition 

		internal int GetMaxScrollPosition()
		{
			return this.GetMaxScrollPosition( false );
		}

		internal int GetMaxScrollPosition( bool scrollToFill )
		{
			return this.GetMaxScrollPosition( scrollToFill, false );
		}

		/// <summary>
		/// Two modes. With ScrollToLastItem the last row may reach the top, so the max is simply
		/// the last scroll position. Otherwise the max is the first row at which the last
		/// scrollable row is still fully visible, found by trying rows from the bottom up; that
		/// result is cached until ScrollToFillVersion changes.
		/// </summary>
		internal int GetMaxScrollPosition( bool scrollToFill, bool ignoreScrollBoundsResolved )
		{
			UltraGridLayout layout = this.Layout;
			if ( null == layout || ScrollBounds.ScrollToLastItem == layout.ScrollBoundsResolved && false == ignoreScrollBoundsResolved )
			{
				int maxScrollPos = 0;
				if ( null != layout )
				{
					maxScrollPos = layout.RowScrollRange - 1;

					if ( layout.ViewStyleImpl.HasMultiRowTiers )
					{
						UltraGridRow row = maxScrollPos >= 0 ? layout.GetRowAtScrollPos( maxScrollPos ) : null;

						// With multi-row tiers, a last row that is the only visible child of its
						// parent steps the max back one position for each such ancestor.
						for ( ; maxScrollPos > 0 && null != row && null != row.ParentCollection && 1 == row.ParentCollection.VisibleRowCount;
							maxScrollPos--, row = row.ParentRow );
					}
				}

				return maxScrollPos;
			}
			else
			{
				// Decrementing verifiedMaxScrollPositionVersion elsewhere is enough to force a
				// recompute here, since it no longer matches ScrollToFillVersion.
				if ( this.cachedMaxScrollPosition < 0 || this.verifiedMaxScrollPositionVersion != layout.ScrollToFillVersion )
				{
					// Re-entry during the search returns the plain range end rather than
					// recursing.
					if ( this.inGetMaxScrollPosition )
						return layout.RowScrollRange - 1;

					// Save and restore the member variables while determining the max scroll position.
					//
					bool localDontUpdateInOnScroll = this.dontUpdateInOnScroll;
					bool localDestroyVisibleRows = this.destroyVisibleRows;
					this.dontUpdateInOnScroll = true;
					this.destroyVisibleRows = false;
					this.inGetMaxScrollPosition = true;
					UltraGridRow oldFirstRow = this.FirstRow;

					try
					{
						// We don't have to do all this in case there are less than 2 rows.
						//
						int rowScrollRange = layout.RowScrollRange;
						// With zero or one scroll positions the answer is 0 and no search is
						// needed.
						if ( rowScrollRange <= 1 )
						{
							this.cachedMaxScrollPosition = Math.Max( 0, rowScrollRange - 1 );
                            this.verifiedMaxScrollPositionVersion = layout.ScrollToFillVersion;
						}
						else
						{
							// Scrollbar visibility is fixed before the search so each trial row is
							// measured against the same available height.
							ScrollbarVisibility colScrollbarVisible = layout.ColScrollRegions.AreScrollbarsVisible( ScrollbarVisibility.Visible )
								? ScrollbarVisibility.Visible : ScrollbarVisibility.Check;

							// Walk back from the last row while the last scrollable row stays visible.
							//
							UltraGridRow groupRowFirstRow = null;
							bool oldFirstRowFound = false;
							for ( int i = 1; i <= layout.RowScrollRange; i++ )
							{
								UltraGridRow lastVisibleRow = layout.GetRowAtScrollPos( layout.RowScrollRange - i );

								if ( null == lastVisibleRow )
									break;

								// Rows fixed at the bottom are never tried as the first row.
								if ( FixedRowStyle.Bottom != lastVisibleRow.FixedResolvedLocation )
								{
									this.firstRow = lastVisibleRow;

									layout.ViewStyleImpl.RecreateRowList( this, true );

									// The walk stops at the first trial row whose view no longer
									// shows the last scrollable row; the previous candidate is the
									// max. Example: with 50 positions and room for 10 rows, the
									// search stops when row 39 is tried and the max is 40.
									if ( ! this.IsLastScrollableRowVisible( colScrollbarVisible ) )
										break;

									groupRowFirstRow = this.firstRow;
								}

								if ( oldFirstRow == lastVisibleRow )
									oldFirstRowFound = true;
							}

							rowScrollRange = layout.RowScrollRange;
							this.cachedMaxScrollPosition = null != groupRowFirstRow ? 
								groupRowFirstRow.ScrollPosition : 
								rowScrollRange - 1;

							// Restore the old first row.
							//
							this.firstRow = oldFirstRow;
							layout.ViewStyleImpl.RecreateRowList( this, true );

							// With scrollToFill, when the current first row is past the computed
							// max, the region moves back so there is no empty space below the last
							// row; a pending after-sort position is capped to the max.
							if ( scrollToFill && null != groupRowFirstRow && oldFirstRowFound )
							{
								if ( oldFirstRow != groupRowFirstRow )
								{
									oldFirstRow = groupRowFirstRow;

									this.SetFirstRow( groupRowFirstRow, true, true );
								}

								this.firstRow = groupRowFirstRow;

								if ( this.afterSortScrollPositionToMaintain > this.cachedMaxScrollPosition )
									this.afterSortScrollPositionToMaintain = this.cachedMaxScrollPosition;

								layout.ViewStyleImpl.RecreateRowList( this, true );
							}
						}

						this.verifiedMaxScrollPositionVersion = layout.ScrollToFillVersion;
					}
					finally
					{
						this.inGetMaxScrollPosition = false;
						this.dontUpdateInOnScroll = localDontUpdateInOnScroll;
						this.destroyVisibleRows = localDestroyVisibleRows;
						this.firstRow = oldFirstRow;
					}
				}

				return this.cachedMaxScrollPosition;
			}
		}

		#endregion // GetMaxScrollPosition

		#region EnsureScrollRegionFilled

		internal void EnsureScrollRegionFilled ( )
		{
            this.EnsureScrollRegionFilled( false );
		}

		/// <summary>
		/// With ScrollToLastItem the cache is dropped, except when called from
		/// RegenerateVisibleRows, and the max is recomputed with fill. Otherwise, when everything
		/// fits (max 0), the first row is reset to the row at position 0.
		/// </summary>
		internal void EnsureScrollRegionFilled ( bool calledFromRegenerateVisibleRows )
		{
			if ( null != this.Layout && ScrollBounds.ScrollToLastItem == this.Layout.ScrollBoundsResolved )
			{
                // Invalidate the cached max scroll position.
                if ( !calledFromRegenerateVisibleRows )
					this.verifiedMaxScrollPositionVersion--;
                 
                this.GetMaxScrollPosition( true );
			}
            else
            {
                // If the max scroll position is 0, make sure that the first row is the 
                // row at 0 position.
                // 
                UltraGridLayout layout = this.Layout;
                if ( null != layout && layout.IsDisplayLayout )
                {
					int maxScrollPos = this.GetMaxScrollPosition( false, true );

                    if ( 0 == maxScrollPos )
                    {
                        UltraGridRow firstRow = layout.GetRowAtScrollPos( 0 );

                        if ( null != firstRow )
                            this.SetFirstRow( firstRow, true, true );
                    }
                }
            }
		}
		#endregion

		#region ResetScrollInfo

		/// <summary>
		/// Overriden. Resets the ScrollBarInfo so that it reflects the current scrollable region.
		/// </summary>
		protected override void ResetScrollInfo() 
		{
			if ( this.IsClone )
			{
				this.ClonedFrom.ResetScrollInfo( );
				return;
			}

			if( this.scrollBarInfoValue == null  )
				return;

			if ( this.scrollBarInfoValue.IsThumbInDrag )
				return;

			UltraGridLayout layout = this.Layout;

			if ( layout.SortedBands.Count < 1 )
				return;
            
			int				max					= this.GetMaxScrollPosition();
			int				rowHeight			= Math.Max( layout.BandZero.RowHeightResolved, layout.BandZero.GetMinRowHeight() );

			// fall back on the default font height
			//
			if ( rowHeight <= 0 )
				rowHeight = layout.DefaultFontHeight;

			// The page is two thirds of the rows that fit, and at least 1. Example: extent 300
			// with 20 pixel rows gives 15 rows, so a page of 10.
			int				pageSize			= (int)(this.Extent / (double)rowHeight * 0.6666666666666666);
			pageSize			= Math.Max( 1, pageSize );
            
			int				current				= this.GetScrollPosition ();

			// Maximum is raised by page - 1 so the thumb can reach the max scroll position, since
			// a scrollbar's top value is Maximum - LargeChange + 1.
			max += ( pageSize - 1 );
			this.scrollbarFactor = 1;

			// Fixed rows at the top are counted as positions that cannot be scrolled away, so the
			// minimum starts after them.
			int min	= this.GetMinScrollPosition();
			int maxScrollPosition	= max;
			int pageSizeTemp		= pageSize;
			int value				= current;

			if ( layout.Grid.Enabled )
			{
				// The scrollbar is enabled only when there are visible rows and the first and last
				// scrollable rows are not both fully visible.
				bool scrollbarInfoEnableTemp = VisibleRows.Count < 1
					? false
					: ( this.IsFirstScrollableRowVisible() ? ! this.IsLastScrollableRowVisible() : true );

				// The range is clamped so Minimum <= Maximum and Value lies between them; any
				// remaining exception from the scrollbar is ignored.
				try 
				{
					min				= Math.Max(0, min );
					maxScrollPosition				= Math.Max(min, maxScrollPosition );
					this.ScrollBarInfo.Minimum		= min;
					this.ScrollBarInfo.Maximum		= maxScrollPosition;
					this.ScrollBarInfo.LargeChange	= pageSizeTemp;
					this.ScrollBarInfo.Value			= Math.Max(min, Math.Min( maxScrollPosition, value ) );
				} 
				catch ( Exception )
				{
					// invalid scroll ranges are ignored
				}

				this.ScrollBarInfo.Enabled = scrollbarInfoEnableTemp;
			}
		}
		
		#endregion // ResetScrollInfo

        #region IsFirstScrollableRowVisible

        internal bool IsFirstScrollableRowVisible()
		{
            return this.IsFirstScrollableRowVisible( ScrollbarVisibility.Check );
		}

        internal bool IsFirstScrollableRowVisible(ScrollbarVisibility colScrollbarVisibility)
        {
            // get the first actually scrollable row
            //
            UltraGridRow firstScrollableRow = this.Layout.Rows.GetFirstScrollableRow();

            // no scrollable row - it must be visible
            //
            if ( null == firstScrollableRow )
                return true;

            // see if the row is in the visible rows
            //
            VisibleRow visibleRow = this.VisibleRows.GetAssociatedVisibleRow( firstScrollableRow );

            if ( null != visibleRow )
                return this.IsRowFullyVisible( colScrollbarVisibility, visibleRow );

            return false;
        }
		#endregion

		#region IsLastScrollableRowVisible

        internal bool IsLastScrollableRowVisible()
        {
            return this.IsLastScrollableRowVisible( false );
        }

        internal bool IsLastScrollableRowVisible( bool assumeColScrollbarsVisible )
        {
            return this.IsLastScrollableRowVisible( assumeColScrollbarsVisible ? 
                ScrollbarVisibility.Visible : ScrollbarVisibility.Hidden );
		}

		/// <summary>
		/// A last row that has not been created yet counts as not visible, so scrolling and sizing
		/// keep going until it exists.
		/// </summary>
		internal bool IsLastScrollableRowVisible(ScrollbarVisibility colScrollbarVisibility)
        {
			// If the last row hasn't been allocated yet, it can't be visible.
			// 
			if ( this.Layout.Rows.IsLastScrollableRowNotAllocatedYet )
				return false;

            UltraGridRow lastScrollableRow = this.Layout.Rows.GetLastScrollableRow();

            if ( null == lastScrollableRow )
                return true;

            VisibleRow visibleRow = this.VisibleRows.GetAssociatedVisibleRow( lastScrollableRow );

            if ( null != visibleRow )
                return this.IsRowFullyVisible( colScrollbarVisibility, visibleRow );

            return false;
        }
		#endregion IsLastScrollableRowVisible

		#region IsRowFullyVisible

		internal bool IsRowFullyVisible( VisibleRow visibleRow )
		{
            return this.IsRowFullyVisible( ScrollbarVisibility.Check, visibleRow );
        }

		/// <summary>
		/// A single row counts as fully visible even if cut off, so the region can always show it.
		/// A row's own IsFullyVisibleOverride takes priority over the measurement.
		/// </summary>
		internal bool IsRowFullyVisible( ScrollbarVisibility colScrollbarVisibility, VisibleRow visibleRow )
		{
            int extent				= this.Extent;
            int rowBottom			= visibleRow.GetTop() + visibleRow.GetTotalHeight();

            // if this is the only row, it will be fully visible.
            //
            if ( this.VisibleRows.Count == 1 && visibleRow == this.VisibleRows[0] )
                return true;

            if ( visibleRow.IsFullyVisibleOverride != DefaultableBoolean.Default )
                return visibleRow.IsFullyVisibleOverride == DefaultableBoolean.True; 

            if ( extent < rowBottom ) 
                return false;

            // Account for the visibility of the horizontal scrollbar
            if ( this.IsLastVisibleRegion )
            {
                bool colScrollbarsVisible;

				if ( ScrollbarVisibility.Visible == colScrollbarVisibility )
				{
					colScrollbarsVisible = true;
				}
				else if ( ScrollbarVisibility.Hidden == colScrollbarVisibility )
				{
					colScrollbarsVisible = false;
				}
				else
				{
					ColScrollRegionsCollection colRegions = this.Layout.GetColScrollRegions( false );
					colScrollbarsVisible = colRegions.AreScrollbarsVisible( ScrollbarVisibility.Check );
				}

                if ( colScrollbarsVisible )
                {
                    extent -= this.HorizontalScrollBarHeight;

                    if ( extent < rowBottom )
                        return false;
                }
            }

			return true;
		}
		#endregion


        #region InternalScrollToNewFirstRow

        /// <summary>
        /// Only a clone can push its state to the original; called on the original it returns false
        /// and changes nothing. BeforeRowRegionScroll fires only when the first row differs, and
        /// cancelling it leaves the original untouched.
        /// </summary>
        private bool InternalScrollToNewFirstRow( bool invalidate )
        {
				if ( false == this.IsClone )
					return false;

			bool dirty = false;

			// Only fire the BeforeRowRegionScroll event if the first row changed.
			// 
			if ( this.ClonedFrom.firstRow != this.firstRow )
			{
				dirty = true;

            UltraGridBase grid = this.Layout.Grid;

            if ( grid != null )
			{
					BeforeRowRegionScrollEventArgs beforeRowScrollArgs =
						new BeforeRowRegionScrollEventArgs( this, this.ClonedFrom );

                grid.FireBeforeRowRegionScroll( beforeRowScrollArgs );
					bool cancelScrollEvent = beforeRowScrollArgs.Cancel;
					
					if ( cancelScrollEvent )
						return false;
				}
			}

            // copy the state of the clone to the original
            //
            this.ClonedFrom.scrollOffset = this.scrollOffset;
            this.ClonedFrom.lastScrollDelta = this.lastScrollDelta;
            this.ClonedFrom.lastScrollType = this.lastScrollType;
            // A clone without a visible row list clears the original's list rather than leaving
            // stale rows.
            if( this.visibleRows != null )
                this.ClonedFrom.VisibleRows.CopyRowsFromHelper( this.VisibleRows );
            else
                this.ClonedFrom.VisibleRows.InternalClear();
            this.ClonedFrom.SetFirstRow( this.firstRow, invalidate );

			// A new first row forces a full rebuild of the visible rows; a pixel offset with the
			// same first row only dirties the data area.
			if ( dirty )
				this.ClonedFrom.SetDestroyVisibleRows();
			else if ( 0 != this.lastScrollDelta && null != this.Layout )
				this.Layout.DirtyDataAreaElement( false, false );
            return true;

		}
		#endregion

		#region SetFirstRow

		internal void SetFirstRow ( UltraGridRow newFirstRow )
		{
            this.SetFirstRow( newFirstRow, true );
		}

		internal void SetFirstRow ( UltraGridRow newFirstRow, bool invalidate )
		{
			this.SetFirstRow( newFirstRow, invalidate, false );
		}

		/// <summary>
		/// With fireScrollEvents the change is made through a clone so BeforeRowRegionScroll can
		/// cancel it and AfterRowRegionScroll fires only on success; otherwise the field is set
		/// directly.
		/// </summary>
		internal void SetFirstRow ( UltraGridRow newFirstRow, bool invalidate, bool fireScrollEvents )
		{
			if ( this.firstRow == newFirstRow )
				return;

			if ( fireScrollEvents )
			{
				RowScrollRegion rowScrollRegion = this.IsClone ? this : this.Clone();

				if ( null != rowScrollRegion )
				{
					rowScrollRegion.firstRow = newFirstRow;

					if ( rowScrollRegion.InternalScrollToNewFirstRow( invalidate ) )
					{
						UltraGridBase grid = this.Layout.Grid;

						if ( grid != null )
							grid.FireAfterRowRegionScroll( new RowScrollRegionEventArgs( this ) );
					}

					return;
				}
			}

			// Clones never dirty the grid element; only the real region does.
			if ( invalidate && ! this.IsClone )
				this.Layout.DirtyGridElement( false );

			this.firstRow = newFirstRow;
		}

		#endregion

        #region LastScrollType

        internal ScrollEventType LastScrollType
        {
            get { return this.lastScrollType; }
            set { this.lastScrollType = value; }
        }

        #endregion

		#region ScrollOffset
		internal int ScrollOffset
		{
			get { return this.scrollOffset;  }
			set { this.scrollOffset = value; }
		}
		#endregion

		#region ClearVisibleRows 

		internal void ClearVisibleRows()
		{
			this.visibleRows.InternalClear();
		}

		#endregion

		#region PopFrontVisibleRow

		// used to unhook the front of the row list
		//
		internal void PopFrontVisibleRow()
		{
			VisibleRow visibleRow = this.VisibleRows[0];

			if ( visibleRow != null )
				this.VisibleRows.InternalRemove( visibleRow );
		}
		#endregion

        #region IsSizeChanged

        /// <summary>
        /// A size change during AfterColRegionSize is deferred by setting eventInterrupted.
        /// AfterRowRegionSize fires only when the clipped height differs from the last one
        /// reported.
        /// </summary>
        internal override void CheckIfSizeChanged()
        {
    		UltraGrid grid = this.Layout.Grid as UltraGrid;

    		if ( null == grid )
    			return;

            // If an after region size is currently being processed, defer this event until the
            // one currently in process has finished
            //
            if ( grid.IsEventInProgress( GridEventIds.AfterColRegionSize ))
            {
                this.eventInterrupted = true;
                return;
            }

            // Qualifier to continue
            //
            if ( !grid.Visible || this.Hidden || grid.FirstDraw == true )
                return;

            int newExtent = this.ClippedExtent;

            // If the height has not changed, there is nothing to do
            //
            if ( newExtent == this.extentLastResize )
                return;

            // Reset the member variables
            //
            this.extentLastResize = newExtent;

            RowScrollRegionEventArgs e = new RowScrollRegionEventArgs(this);
            
            // Fire the after event
            //
            grid.FireEvent( GridEventIds.AfterRowRegionSize, e );

            // if the event was interrupted, force a resize next time
            //
            if ( this.eventInterrupted == true )
                this.Layout.DirtyGridElement(false, true);
        }
		#endregion IsSizeChanged

		#region RemoveVisibleRow

		internal void RemoveVisibleRow( VisibleRow visibleRow )
		{
			this.visibleRows.InternalRemove( visibleRow );
		}
		#endregion

		#region PopBackVisibleRow
		
		// Knocks off the last row
		// 
		internal void PopBackVisibleRow()
		{
			VisibleRow visibleRow = this.visibleRows.LastRow;

			if ( visibleRow != null )
				this.visibleRows.InternalRemove( visibleRow );
		}
		#endregion

		#region PositionScrollbar

		/// <summary>
		/// While the scrollbar rectangle is unset or the thumb is dragged, only the dirty flag is
		/// set. If shown state and wanted state differ, the rectangle is laid out again and the
		/// scrollbar stays in its current state until that happens.
		/// </summary>
		internal override void PositionScrollbar( bool resetScrollInfo )
		{
			// Don't position the scrollbar while the thumb is being dragged.
			// 
			if ( null != this.scrollBarInfoValue && this.scrollBarInfoValue.IsThumbInDrag )
				return;

			// If there's no scroll rect to position to the scrollbar in,
			// just return
			//
            if ( ! scrollbarRectSet  )
			{
				scrollbarPositionDirty = true;
				return;
			}

			if ( this.IsClone ) 
			{
				this.clonedFromRegion.PositionScrollbar( resetScrollInfo );
				return;
			}
           
            scrollbarPositionDirty = false;

			// Determine if the scroll bar should be shown
			//
			bool showScrollBar = WillScrollbarBeShown() && false == this.Hidden;

			// If the scroll bar is currenly reflecting a different state, reset the
			// Scrollbar's rect correctly.
			//
            Rectangle scrollbarRect = this.ScrollbarRect;
            bool isScrollbarInvisible = scrollbarRect.IsEmpty;

            if ( showScrollBar != ! isScrollbarInvisible )
			{
				// Set this flag to true to reposition the rect
				//
				this.scrollbarRectSet = false;
				scrollbarPositionDirty = true;
				this.Layout.DirtyGridElement();
                
                showScrollBar = ! showScrollBar;
            }
            // Else if the flag is in the same state, refresh the scroll bar metrics
            else if ( resetScrollInfo )
                this.ResetScrollInfo();

            this.ShowScrollbar( showScrollBar, resetScrollInfo );
        }
		#endregion // PositionScrollbar

		#region GetLastVisibleRow

		/// <summary>
		/// Searches from the bottom for the last fully visible row of the band within the client
		/// height; summary rows are never returned.
		/// </summary>
		internal UltraGridRow GetLastVisibleRow ( UltraGridBand band, 
										bool nonGroupByRowsOnly,
										bool scrollableRowsOnly  )
		{
			if ( this.visibleRows == null )
				return null;

			if ( this.visibleRows.Count <= 0 )
				return null;

            // count backwards until we find visible row
            //
            int clientHeight = this.GetClientHeight( this.Layout.GetActiveColScrollRegion( false ) );
			for ( int i = (this.visibleRows.Count - 1) ; i >= 0; i-- )
			{
                VisibleRow vr = this.visibleRows[i];
                UltraGridRow row = vr.Row;

                if ( this.IsRowFullyVisible( vr ) && vr.Bottom <= clientHeight && row.Band == band )
				{
					if ( ( ! nonGroupByRowsOnly || ! (row is UltraGridGroupByRow) ) )
				    {
						// make sure the row is NOT fixed if the scrollableRowsOnly flag is
						// set
						//
						if ( ! scrollableRowsOnly || row == null || row.FixedResolved == false )
							{
								// Don't return summary rows.
								//
								if ( ! row.IsSummaryRow )
									return row;
							}
				    }
				}
			}

			return null;
		}

		#endregion // GetLastVisibleRow

        #region GetVisibleRow

        internal VisibleRow GetVisibleRow( UltraGridRow row )
        {
			if ( null == this.VisibleRows )
				return null;

			for ( int i = 0; i < this.VisibleRows.Count; i++ )
			{
				VisibleRow visibleRow = this.VisibleRows[ i ];

				if ( row == visibleRow.Row )
					return visibleRow;
			}

			return null;
        }
        #endregion GetVisibleRow

		#region GetFirstVisibleRow

		/// <summary>
		/// Stops once a row's top is below the region; returns the first fully visible matching row
		/// at or below the region top.
		/// </summary>
		internal UltraGridRow GetFirstVisibleRow ( UltraGridBand band, 
										bool nonGroupByRowsOnly,
										bool scrollableRowsOnly )
		{
			if ( this.visibleRows == null )
				return null;

			if ( this.visibleRows.Count <= 0 )
				return null;

            Rectangle clipArea = new Rectangle ( 0, 0, 0, 0 );
            this.GetRegionRect( ref clipArea, this.Layout.GetActiveColScrollRegion( false ) );
            
			for ( int i = 0 ; i < this.visibleRows.Count; i++ )
			{
                VisibleRow visRow = this.visibleRows[i];
                    
                int visRowTop = visRow.GetTopOfRow() + this.Origin;
                
                // if we are past the bottom visible area of the region rect,
                // bail
                //
                if ( ! clipArea.IsEmpty && visRowTop >= clipArea.Bottom )
                    return null;

				if ( IsRowFullyVisible( visRow ) )
				{
					UltraGridRow row = this.visibleRows[i].Row;

					if ( visRowTop >= clipArea.Top && 
						 ( row.Band == band ) )
                    {
    					if ( ( ! nonGroupByRowsOnly || ! (row is UltraGridGroupByRow) ) )
				        {
						    // make sure the row is NOT fixed if the scrollableRowsOnly flag is
						    // set
						    //
						    if ( ! scrollableRowsOnly || row == null || row.FixedResolved == false )
							    return row;
                        }
				    }
				}
			}

			return null;
		}
		#endregion

		#region Keyboard Scrolling
		/// <summary>
		/// The keyboard does not scroll when the grid has vertical scrollbars enabled but this
		/// region shows none.
		/// </summary>
		internal void KybdScroll( ScrollEventType scrollType )
		{
			Scrollbars	scrollBarsType = this.Layout.Scrollbars;

            if ( Scrollbars.Horizontal != scrollBarsType && 
                 Scrollbars.None != scrollBarsType &&
				 this.WillScrollbarBeShown() == false )
				return;

			this.OnScroll( this.ScrollBarInfo, scrollType );

            this.lastScrollType = ScrollEventType.EndScroll;
		}

		#endregion Keyboard Scrolling 

		#region AreRowsSelectionCompatible 
		/// <summary>
		/// Rows are compatible only in the same band, both group-by rows of the same column or both
		/// plain rows, selectable unless cells are being selected, and neither an unchanged add row
		/// from a template.
		/// </summary>
		internal static bool AreRowsSelectionCompatible( UltraGridRow row1, UltraGridRow row2, bool isCellSelection )
		{
			
			if ( row1.Band != row2.Band )
				return false;

			if ( row1 is UltraGridGroupByRow && ! ( row2 is UltraGridGroupByRow ) )
				return false;

			if ( row2 is UltraGridGroupByRow && ! ( row1 is UltraGridGroupByRow ) )
				return false;

			if ( row1 is UltraGridGroupByRow && row2 is UltraGridGroupByRow && 
				 ((UltraGridGroupByRow)row1).Column != ((UltraGridGroupByRow)row2).Column )
			{
				return false;
			}

			if ( ! isCellSelection && ( ! row1.Selectable || ! row2.Selectable )
				 || row1.IsUnModifiedAddRowFromTemplate || row2.IsUnModifiedAddRowFromTemplate )
			{
				return false;
			}
 
			return true;
		}
		#endregion

		#region AreCardsInView

		/// <summary>
		/// With nonScrollableCardsOnly, compressed card areas, areas taller than one card's
		/// required height and areas reaching the bottom of the region count; other card areas are
		/// skipped.
		/// </summary>
		internal bool AreCardsInView( bool nonScrollableCardsOnly )
		{
			if ( this.Hidden )
				return false;

			if ( null != this.visibleRows )
			{
				for ( int i = 0; i < this.visibleRows.Count; i++ )
				{
					if ( this.visibleRows[i].IsCardArea )
					{
						if ( nonScrollableCardsOnly )
						{
							if ( null != this.visibleRows[i].Row
								&& this.visibleRows[i].Row.Band.CardView
								&& this.visibleRows[i].Row.Band.HasCardSettings
								&& CardStyle.Compressed == this.visibleRows[i].Row.Band.CardSettings.StyleResolved )
							{
								return true;
							}

							int extent = this.Extent;

							if ( false == this.Layout.AutoFitAllColumns && this.IsLastVisibleRegion )
								extent -= this.HorizontalScrollBarHeight;

							// Only lay out the first card to get the required card area height.
							//
							int cardAreaHeight = this.VisibleRows[i].Band.CalculateRequiredCardAreaHeight( 1 );

							if ( cardAreaHeight < this.VisibleRows[i].GetTotalHeight( ) )
								return true;

							if ( this.visibleRows[i].Bottom < extent )
								continue;
						}

						return true;
					}
				}
			}

			return false;
		}
		#endregion

		#region GetNearestSameBandRow
		/// <summary>
		/// Finds the row a drag selection should extend to. A pointer above the region gives the
		/// first row, one below gives the last compatible row inside it; otherwise the search
		/// favours the pivot row's band and goes from the side facing the pointer.
		/// </summary>
		internal VisibleRow GetNearestSameBandRow( Point point, GridItemBase LastGridItem )
		{
			if ( this.VisibleRows.Count < 1 || null == LastGridItem )
				return null;
			
			// Grab the current clip area, since the passed in point may be
			// either above or below the data area completely
			Rectangle regionRect = new Rectangle ( 0, 0, 0, 0 );
			this.GetRegionRect( ref regionRect, this.Layout.Grid.ActiveColScrollRegion );

			// Determine if this is a cell selection - if so, get the row of the pivot item
			// so that we may favor selection of the same band
			//
			UltraGridRow colBandRow = null;
			UltraGridRow pivotRow = LastGridItem.GetRow();

			bool cellSelection = LastGridItem is UltraGridCell;

			if ( this.pivotItem != null && this.pivotItem.GetType( ) == LastGridItem.GetType( ) )
			{
				colBandRow = this.pivotItem.GetRow( );

				if ( colBandRow != null 
					 && ! AreRowsSelectionCompatible( colBandRow, pivotRow , cellSelection ) )
					colBandRow = null;
			}

			VisibleRow		visibleRow		= null;
			VisibleRow		lastVisibleRow	= null;

			int pivotRowCellBandTop = 0, pivotRowCellBandBottom = 0;
			bool pivotRowCellBandTopSet = false;

			// Find the pivot row's bounds or the pivot row's visible row
			//
			for ( int cnt = 0; cnt < this.visibleRows.Count; cnt++ )
			{
				VisibleRow curVisRow = this.visibleRows[cnt];

				if ( curVisRow.Row == null || curVisRow.Row.HiddenResolved )
					continue;

				if ( colBandRow != null )
				{
					if ( curVisRow.Row != colBandRow )
						continue;

					pivotRowCellBandTop		= this.Origin + curVisRow.GetTopOfRow();
					pivotRowCellBandBottom	= pivotRowCellBandTop + curVisRow.Row.TotalHeight;

					pivotRowCellBandTopSet = true;
					break;
				} 
				
				if ( pivotRow == curVisRow.Row )
				{
					lastVisibleRow = curVisRow;
					break;
				}
			}


			// If the pivot row wasn't found, base the bounds on the scrolling direction
			//
			if ( ! pivotRowCellBandTopSet )
			{
				if ( rowsScrolledDuringDrag > 0 )
				{
					pivotRowCellBandTop = regionRect.Top;
					pivotRowCellBandBottom = regionRect.Top;
				}

				if ( rowsScrolledDuringDrag < 0 )
				{
					pivotRowCellBandTop = regionRect.Bottom;
					pivotRowCellBandBottom = regionRect.Bottom;
				}
			}

			// If the point has gone above the top edge, return the 1st row.
			//
			if ( point.Y < regionRect.Top && 
				AreRowsSelectionCompatible( pivotRow, this.visibleRows[0].Row , cellSelection ) )
				return this.visibleRows[0];

			// If the point has gone below the bottom edge, return the last compatible row
			// that is inside the region.
			// 
			if ( point.Y > regionRect.Bottom  )
			{
				for ( int index = this.visibleRows.Count - 1 ; index >= 0; index-- )
				{
					VisibleRow bottomVisibleRow = this.visibleRows[index];

					if ( bottomVisibleRow.Bottom <= regionRect.Bottom )
					{
						if ( ! AreRowsSelectionCompatible( pivotRow, bottomVisibleRow.Row , cellSelection ) 
							|| bottomVisibleRow.Row.HiddenResolved )
							break;

						return bottomVisibleRow;
					}
				}
			}

			// Search from the top if the point is above the pivot row, otherwise from the bottom
			//
			bool searchForward = point.Y > pivotRowCellBandTop ? colBandRow == null : true;

			int i = searchForward ? 0 : this.visibleRows.Count - 1;

			while ( i >= 0 && i < this.visibleRows.Count )
			{
				VisibleRow		tempVisibleRow = this.visibleRows[i];
				UltraGridRow	tempRow = tempVisibleRow.Row;

				if ( ! tempRow.HiddenResolved && AreRowsSelectionCompatible( tempVisibleRow.Row, pivotRow, cellSelection ) )
				{
                    int top = this.Origin + tempVisibleRow.GetTopOfRow();
                    int bottom = top + tempRow.TotalHeight;

					// Only consider rows inside the region
					//
					if ( top < regionRect.Bottom && bottom >= regionRect.Top )
					{
						if ( point.Y >= top )
						{
							// if the point is contained in its rect, take it
							//
							if ( point.Y <= bottom )
							{
								visibleRow = tempVisibleRow;
								break;
							} 

							if ( colBandRow != null && ! searchForward && top >= pivotRowCellBandBottom )
							{
								visibleRow = tempVisibleRow;
								break;
							}
						} 
						else if ( colBandRow != null && searchForward && top <= pivotRowCellBandTop )
						{
							visibleRow = tempVisibleRow;
							break;
						}
					}
				}

				i += searchForward ? 1 : -1;
			}

			if ( visibleRow == null )
				return lastVisibleRow;

			return visibleRow;
		}
		#endregion

		#region DoesDragNeedScroll
		/// <summary>
		/// The auto-scroll timer gets shorter the farther the pointer is outside the region.
		/// Example: 70 pixels outside gives 80 milliseconds.
		/// </summary>
		internal bool DoesDragNeedScroll( Point mouseLoc, ref int timerInterval )
		{

			// Grab the current clip area, since the passed in point may be
			// either above or below this rect
			Rectangle clipArea = new Rectangle ( 0, 0, 0, 0 );
			this.GetRegionRect ( ref clipArea, this.Layout.Grid.ActiveColScrollRegion );

			if ( mouseLoc.Y >= clipArea.Top && mouseLoc.Y <= clipArea.Bottom )
				return false;

			// Check whether the grid should scroll during a drag move outside of the bounds.
			// 
			UltraGridBase grid = this.Layout.Grid;
			if ( null != grid )
				if ( ! grid.ShouldScrollGridOnDragMoveHelper( mouseLoc ) )
					return false;
			
			int distanceFromVisibleBounds = 0;

			if ( mouseLoc.Y < clipArea.Top )
				distanceFromVisibleBounds = clipArea.Top - mouseLoc.Y;

			else if ( clipArea.Bottom < mouseLoc.Y )
				distanceFromVisibleBounds = mouseLoc.Y - clipArea.Bottom;

			if (distanceFromVisibleBounds > 120)
				timerInterval = 1;
			else if ( distanceFromVisibleBounds > 100 )
				timerInterval = 40;
			else if ( distanceFromVisibleBounds > 80 )
				timerInterval = 65;
			else if ( distanceFromVisibleBounds > 60 )
				timerInterval = 80;
			else if ( distanceFromVisibleBounds > 50 )
				timerInterval = 100;
			else if ( distanceFromVisibleBounds > 40 )
				timerInterval = 150;
			else if ( distanceFromVisibleBounds > 20 )
				timerInterval = 200;
			else if ( distanceFromVisibleBounds > 10 )
				timerInterval = 300;
			else if ( distanceFromVisibleBounds > 6 )
				timerInterval = 400;
			else
				timerInterval = 500;

			// Speed up the scrolling the closer the mouse gets to the monitor bounds.
			// 
			Control gridCtrl = this.Layout.Grid.ControlForGridDisplay;
			if ( null != gridCtrl )
			{
				Rectangle clipAreaScreen = gridCtrl.RectangleToScreen( clipArea );
				Rectangle monitorScreenBounds = Utilities.ScreenFromRectangle( clipAreaScreen ).Bounds;
				Point mousePositionScreen = gridCtrl.PointToScreen( mouseLoc );

				// If mouse is within one pixel from being outside the monitor bounds then
				// speed the scrolling to as fast as possible.
				//
				if ( mousePositionScreen.Y + 1 >= monitorScreenBounds.Bottom || mousePositionScreen.Y <= monitorScreenBounds.Y )
				{
					timerInterval = 1;
				}
				else
				{
					int distanceFromVisibleMonitorBounds = mousePositionScreen.Y > clipAreaScreen.Y ? 
						monitorScreenBounds.Bottom - clipAreaScreen.Bottom : 
						clipAreaScreen.Y - monitorScreenBounds.Y;

					if ( distanceFromVisibleMonitorBounds > 0 && distanceFromVisibleMonitorBounds < 120 )
						timerInterval = Math.Max( 1, (int)( timerInterval * distanceFromVisibleMonitorBounds / 120.0 ) );
				}
			}

			// No scroll is needed once the end being scrolled toward is already fully visible.
			if ( mouseLoc.Y > clipArea.Bottom && this.IsLastScrollableRowVisible( ) )
				return false;

			if ( mouseLoc.Y < clipArea.Top && this.IsFirstScrollableRowVisible( ) )
				return false;

			return true;
		}
		#endregion

		#region DoDragScroll
		internal void DoDragScroll( Point mouseLoc, int timerInterval )
		{
			// Grab the current clip area, since the passed in point may be
			// either above or below this rect
			Rectangle clipArea = new Rectangle ( 0, 0, 0, 0 );
			this.GetRegionRect ( ref clipArea, this.Layout.Grid.ActiveColScrollRegion );

			// Scroll a row either up or down depending on if we're above or below the data area
			//
			ScrollEventType	scrollType = ScrollEventType.SmallDecrement;

			if ( mouseLoc.Y < clipArea.Top )
				scrollType = ScrollEventType.SmallDecrement;
			else if ( mouseLoc.Y > clipArea.Bottom )
				scrollType = ScrollEventType.SmallIncrement;
			else
				return;

			bool scrollSuccess = this.OnScroll( this.ScrollBarInfo, scrollType );
			this.LastScrollType = ScrollEventType.EndScroll;
			

			if ( !scrollSuccess ) return;

			// rowsScrolledDuringDrag records the direction of the drag; GetNearestSameBandRow uses
			// it when the pivot row has scrolled out of view.
			if ( scrollType == ScrollEventType.SmallDecrement )
				this.rowsScrolledDuringDrag--;
			else if ( scrollType == ScrollEventType.SmallIncrement )
				this.rowsScrolledDuringDrag++;
		}
		#endregion

		#region OnDispose
		protected override void OnDispose()
		{
			base.OnDispose();

			// Get rid of the visible rows
			//
			if ( this.visibleRows != null )
				this.visibleRows.InternalClear();
		}
		#endregion OnDispose

		#region RaiseScrollPatternScrollPercentPropertyIdChanged

		internal override void RaiseScrollPatternScrollPercentPropertyIdChanged()
		{
			double newValue = this.ScrollBarInfo.GetScrollPercent();

			if ( this.oldScrollPercent == newValue )
				return;

			foreach ( ColScrollRegion csr in this.Layout.ColScrollRegions )
			{
				RowColRegionIntersectionUIElement rowColRegionUIElem = this.GetUIElement( csr );
				if ( null != rowColRegionUIElem )
					rowColRegionUIElem.RaiseUIAutomationPropertyChangedEventInternal( Infragistics.Win.UIAutomation.AutomationPropertyIds.ScrollPatternVerticalScrollPercentPropertyId, this.oldScrollPercent, newValue );
			}

			this.oldScrollPercent = newValue;
		}

		#endregion // RaiseScrollPatternScrollPercentPropertyIdChanged

		#region ScrollLines
		/// <summary>
		/// The new position is capped at the max scroll position; the ScrollPosition setter then
		/// clamps it to the scrollbar range.
		/// </summary>
		internal void ScrollLines( int linesToScroll )
		{
			// Limit the new scroll position to the max scroll position.
			//
			int newValue = this.ScrollPosition + linesToScroll;
			newValue = Math.Min( newValue, this.GetMaxScrollPosition( ) );

			this.ScrollPosition = newValue;
		}
		#endregion // ScrollLines
	
        #region RowScrollRegionTypeConverter Class

        /// <summary>
        /// TypeConverter for <see cref="RowScrollRegion"/> objects. Derives from <see cref="ExpandableObjectConverter"/>
        /// </summary>
        public sealed class RowScrollRegionTypeConverter : ExpandableObjectConverter
        {
            /// <summary>
            /// Returns true for InstanceDescriptor
            /// </summary>
            /// <param name="context">An object that provides a format context.</param>
            /// <param name="destinationType">A Type that represents the type you want to convert to.</param>
            /// <returns>Returns true for InstanceDescriptor</returns>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // converting to InstanceDescriptor will generate code
                // in InitializeComponent
                //                                                               
                if ( destinationType == typeof(InstanceDescriptor) )
                    return true;

                return base.CanConvertTo (context, destinationType);
                

            }

            /// <summary>
            /// Converts an object to another type.
            /// </summary>
            /// <param name="context">An object that provides a format context.</param>
            /// <param name="culture">A CultureInfo object.</param>
            /// <param name="value">The value object to convert.</param>
            /// <param name="destinationType">The Type to convert the value parameter so.</param>
            /// <returns>An object, of the type specified by the destinationType parameter, that represents the converted value.</returns>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == null) 
                {
                    throw new ArgumentNullException("destinationType");
                }
                // convert to instance descriptor when value is a RowScrollRegion
                //
                if ( destinationType == typeof(InstanceDescriptor) && value is RowScrollRegion)
                {
                    RowScrollRegion rsr = (RowScrollRegion)value;

                    // get the constructor for the RowScrollRegion
                    //
                    System.Reflection.ConstructorInfo ci = typeof(RowScrollRegion).GetConstructor(
                        new Type[]{typeof(int)});

                    if (ci != null)
                    {
                        return new InstanceDescriptor(ci, new object[] { 

                            rsr.Extent}, false);
                    }
                }

                return base.ConvertTo(context, culture, value, destinationType);

            }
        }
        #endregion RowScrollRegionTypeConverter Class
    }
}
