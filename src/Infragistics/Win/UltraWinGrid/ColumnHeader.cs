using System;
using System.Data;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.Layout;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared.Serialization;
using Infragistics.Shared;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Win.UltraWinScrollBar;
using System.Windows.Forms.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A column header: caption, size, position, drag, resize, selection, filter drop-down, summary
	/// dialog and header check box behaviour for one UltraGridColumn. Most values are delegated to
	/// the column, so many members assume the column is set.
	/// </summary>
	[Serializable()]
	public sealed class ColumnHeader : HeaderBase,		   
		ISerializable
	{	
		/// <summary>
		/// Null only for a header created without a column or restored from a stream; InitColumn
		/// assigns it later. Members that dereference it without a check assume it has been set.
		/// </summary>
		private UltraGridColumn column					= null;
		private HeaderCheckBoxVisibility checkBoxVisibility = HeaderCheckBoxVisibility.Default;
		private HeaderCheckBoxAlignment checkBoxAlignment = HeaderCheckBoxAlignment.Default;
		private HeaderCheckBoxSynchronization checkBoxSynchronization = HeaderCheckBoxSynchronization.Default;

		/// <summary>
		/// Subscribes to the column's sub-object notifications so OnSubObjectPropChanged can relay
		/// them as Header changes. A null column is allowed and simply skips the subscription.
		/// </summary>
		internal ColumnHeader( UltraGridColumn column ) 
		{
			this.column = column;

			// -1 means no position of its own; VisiblePosition falls back to this field only when
			// the column has no position.
			this.visiblePos = -1;
			
			if ( null != this.column )
				this.column.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

		}

		/// <summary>
		/// Restores from a serialized stream.
		/// </summary>
		/// <param name="info">object to restore from</param>
		/// <param name="context">serialization context</param>
		private ColumnHeader(SerializationInfo info, StreamingContext context )
		{
			// Must be set before DeserializeHelper so a stream without a visible position leaves
			// the header at -1 rather than 0.
			this.visiblePos = -1;

			// Base state is restored first; the loop below then picks up only the check box
			// entries and ignores every other name, including those the base already consumed.
			this.DeserializeHelper( info, context );

			SerializationInfoEnumerator enumerator = info.GetEnumerator( );

			while ( enumerator.MoveNext( ) )
			{
				SerializationEntry entry = enumerator.Current;

				switch ( entry.Name )
				{
					case "CheckBoxVisibility":
						// Each entry falls back to the current field value, Default, if the stored
						// value cannot be converted.
						this.checkBoxVisibility = (HeaderCheckBoxVisibility)
							Utils.DeserializeProperty (entry,typeof(HeaderCheckBoxVisibility), this.checkBoxVisibility );
						break;
					case "CheckBoxAlignment":
						this.checkBoxAlignment = (HeaderCheckBoxAlignment)
							Utils.DeserializeProperty (entry,typeof(HeaderCheckBoxAlignment), this.checkBoxAlignment );
						break;
					case "CheckBoxSynchronization":
						this.checkBoxSynchronization = (HeaderCheckBoxSynchronization)
							Utils.DeserializeProperty (entry,typeof(HeaderCheckBoxSynchronization), this.checkBoxSynchronization );
						break;					
					default:					
						break;
				}
			}
		}

		// redirect prop change notifications from the column to make the header
		// look like the source of the change. This allows us to avoid relaying
		// these events in the column, since both the column and the header go
		// through the appearance holder to find an appearance.
		//
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// A Header change raised by the column is dropped rather than re-raised, since
			// re-raising it as Header would make the header echo its own notification back in a
			// loop.
			if ( propChange.Source == this.column )
			{
				if ( propChange.PropId is PropertyIds &&		
					(PropertyIds)propChange.PropId == PropertyIds.Header)
					return;
			
				this.NotifyPropChange(PropertyIds.Header, propChange);
			}
			else
				base.OnSubObjectPropChanged (propChange);
		}

		protected override void OnDispose()
		{
			// Removes this header from the grid's selection before base disposal, so the selection
			// never keeps a disposed header.
			Infragistics.Win.UltraWinGrid.Selected.RemoveItemFromCollectionHelper( this );

			base.OnDispose ();
		}

		/// <summary>
		/// Caption order: data column caption, then property descriptor display name, then the
		/// column key. Empty string when there is no column.
		/// </summary>
		internal override string DefaultHeaderCaption
		{
			get
			{
				if ( null == this.column )
					return string.Empty;

				DataColumn dataColumn = this.column.GetDataColumn();

				if ( null != dataColumn && null != dataColumn.Caption )
					return dataColumn.Caption;

				if ( null != this.column.PropertyDescriptor && null != this.column.PropertyDescriptor.DisplayName )
					return this.column.PropertyDescriptor.DisplayName;

				return this.column.Key;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override UltraGridBand Band
		{
			get	{ return null != this.column ? this.column.Band : null; }
		}

		/// <summary>
		/// Indicates whether the header can be drag-and-dropped.
		/// Reports False if dragging is disabled/not allowed.
		/// </summary>
		protected internal override bool Draggable
		{
			get
			{
				UltraGridColumn col = this.Column;

				// In row layout the GridBagLayout moving setting decides; otherwise
				// AllowColMoving. When neither permits moving, dragging is still allowed in design
				// mode or to a visible group-by box when the column can be grouped.
				if ( this.Band == null || col == null )
					return false;

				// Allow dragging when in GridBagLayout
				//
				if ( this.Band.UseRowLayoutResolved )
				{
					if ( Infragistics.Win.Layout.GridBagLayoutAllowMoving.None 
						!= this.Band.AllowRowLayoutColMovingResolved )
						return true;
				}
				else if ( Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed != this.Band.AllowColMovingResolved )
					return true;

				if ( this.Band.Layout == null || this.Band.Layout.Grid == null )
					return false;

				if ( this.Band.Layout.Grid.DesignMode )
					return true;

				// Only a group-by box element actually present in the layout's element tree
				// counts; a hidden box has no element.
				UIElement uie = col.Layout.UIElementInternal;

				if ( uie != null )
					uie = uie.GetDescendant( typeof( GroupByBoxUIElement ) );

				// Allow dragging of the column onto the groupby box
				//
				if ( uie != null &&  DefaultableBoolean.True == col.AllowGroupByResolved )
					return true;

				return false;
			}
		}

		/// <summary>
		/// Re-targets the header to another column. The appearance holder caches the column, so it
		/// is rebuilt here; without that the header would keep resolving appearance from the old
		/// column.
		/// </summary>
		internal void InitColumn(UltraGridColumn column)
		{
			this.column = column;

			// since the header has stored
			// an instance of the column in its appearance holder, we need to
			// recreate the appearance holder so that it recaches the value.
			this.InitAppearanceHolder();
		}

		/// <summary>
		/// Column headers scroll horizontally with column scroll regions but not with row scroll
		/// regions.
		/// </summary>
		internal override bool PivotOnRowScrollRegion
		{
			get
			{
				return false;
			}
		}

		internal override bool PivotOnColScrollRegion
		{
			get
			{
				return true;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override UltraGridGroup Group
		{
			get
			{
				if( null != this.column )
                    return this.column.GroupResolved;
				else
					return null;
			}
		}

		/// <summary>
		/// In row layout the width comes from the cached header rectangle computed by the layout;
		/// otherwise it is the column extent plus any row selector extent folded into the first
		/// header.
		/// </summary>
		internal override int Extent
		{
			get
			{
				if ( null == this.column )
					return 0;

				UltraGridColumn lockedScrollCol = this.Column;

				if ( null != lockedScrollCol &&
					null != lockedScrollCol.Band &&
					lockedScrollCol.Band.UseRowLayoutResolved )
				{
					Rectangle rect = lockedScrollCol.RowLayoutColumnInfo.CachedHeaderRect;
					return rect.Width;
				}

                return this.column.Extent + this.RowSelectorExtent;
			}
		}

        /// <summary>
        /// Only the first header, and only when it is outside a group or in the first group,
        /// absorbs the band's row selector width.
        /// </summary>
        internal override int RowSelectorExtent
        {
            get
            {
                if (this.FirstItem)
                {
                    if (this.column.GroupResolved == null || this.column.GroupResolved.FirstItem)
                        return this.Band.RowSelectorExtent;
                }

                return 0;
            }
        }

		internal override int GetActualWidth(bool ignoreDraggingWidth)
		{
			return this.Column.GetActualWidth(ignoreDraggingWidth);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int Height
		{
			get
			{
				Size si;

				// The 4 added to the card label height is fixed padding.
				if ( this.Band.UseRowLayoutResolved )
				{
					si = this.Column.CardLabelSize;
					// Example: a card label 20 high gives a header height of 24.
					return si.Height + 4;  

				}
				else
				{
					// we maybe displaying multiple rows of headers,
					// so we will need to account for that
					int displayLevels = this.Band.GetColumnHeaderHeightIgnoreHidden();

					// Example with three levels and a total of 62: each row gets 62 / 3 = 20.
					// Levels 0 and 1 return 20; the last level returns 62 - 40 = 22, so the
					// integer remainder goes to the bottom row.
					int levelCount = this.Band.ActualColDisplayLevels;

					// if we're displaying multiple rows of headers
					// we need to see if we've displayed the last row
					if ( levelCount > 1 )
					{
						// compute the size of a single row of headers
						int rowHeight = displayLevels / levelCount;

						// compute how much of the total height was used by the headers
						// that are displayed BEFORE this row
						if ( this.Column.LevelResolved >= levelCount - 1 )
							displayLevels -= rowHeight * (levelCount - 1);
							// otherwise, if this isnt the last row, 
							// simply return the height of one row
						else
							displayLevels = rowHeight;
					}

					return displayLevels;    
				}
			}
		}

		/// <summary>
		/// A header covers exactly one column, so first, last, above and below all reduce to this
		/// column or null. A disabled column is returned only when includeNonActivateable is true.
		/// </summary>
		internal override UltraGridColumn GetFirstVisibleCol( bool includeNonActivateable )
		{
			if ( !this.column.HiddenResolved )
			{
				if (!includeNonActivateable && this.IsDisabled)
					return null;

				return this.column;
			}

			return null;
		}

		internal override UltraGridColumn GetNextVisibleCol( UltraGridColumn column ,bool includeNonActivateable)
		{
			// we only have 1 column so we dont need to find 'next' column
			return null;
		}

		internal override UltraGridColumn GetPrevVisibleCol( UltraGridColumn column , bool includeNonActivateable)
		{
			// we only have 1 column so we dont need to find 'prev' column
			return null;
		}

		internal override UltraGridColumn GetLastVisibleCol( bool includeNonActivateable )
		{
			// since this obj only has 1 column, delegate to
			// GetFirstVisibleCol
			return this.GetFirstVisibleCol(includeNonActivateable);
		}

		internal override UltraGridColumn GetVisibleColAbove( UltraGridColumn column, bool topMost , bool includeNonActivateable)
		{
			if ( topMost  && !this.Hidden )
				return this.GetFirstVisibleCol(includeNonActivateable);

			return null;
		}

		internal override UltraGridColumn GetVisibleColBelow( UltraGridColumn column , bool bottomMost, bool includeNonActivateable)
		{
			if ( bottomMost  && !this.Hidden )
				return this.GetFirstVisibleCol(includeNonActivateable);

			return null;
		}

		internal override bool Hidden
		{
			get { return this.column.HiddenResolved; }
		}

		/// <summary>
		/// Shrinks the rectangle to the band level the column sits on within a multi-level row: the
		/// top moves down by the level offset and the height is capped at the level height, without
		/// going past the original bottom.
		/// </summary>
		internal override void AdjustForCellLevel( ref Rectangle rect, UltraGridRow row )
		{
			int origBottom = rect.Bottom;
			int level = this.column.GetDisplayLevel();

			int offset = row.GetLevelOffset( level, true );

			rect.Y = rect.Y + offset;
			rect.Height = rect.Height - offset;

			// Example: rect Y 100, height 60 (bottom 160), offset 20, level height 25 gives Y 120
			// and height min(160, 145) - 120 = 25.
			offset = Math.Min( origBottom , rect.Top + row.GetLevelHeight( level ) );
			rect.Height = offset - rect.Top;
		}

		// The return value indicates whether a picture we are drawing
		// is clipped, in which case we should draw a solid
		// border around it.
		//
		internal override bool AdjustForCellPicture( ref Rectangle rect, ref Rectangle pictureRect, ref AppearanceData resolvedCellAppearance )
		{
			pictureRect = new Rectangle(0,0,0,0);
			bool pictureClipped = false;

			// if not image specified don't do anything
			if ( resolvedCellAppearance.Image == null )
				return false;

			// When the appearance image cannot be resolved to an Image, the layout's SizeOfImages
			// is used as the picture size.
			Image image = resolvedCellAppearance.GetImage( this.Band.Layout.Grid.ImageList );

			// get the size of the picture
			Size size = new Size( 0,0 );
			
			//  get the image from the file if its specified
			if ( image != null )
			{
				size = image.Size;
			}
			else
			{
				// use the size of images specified on display layout (imageensize)
				size = this.Band.Layout.SizeOfImages;
			}

			// if the image size calculation returned anything less than 1x1,
			// return false
			if ( size.Width < 1 || size.Height < 1 )
				return false;

			// if the size of the picture is actually higher than the available drawing space
			// then reduce the picture size proportionally until it fits.
			if ( rect.Height > 2 && size.Height > rect.Height - 2 )	
			{
				// Scaling keeps the aspect ratio and leaves a 1 pixel margin top and bottom.
				// Example: a 32x32 image in a rect 18 high becomes 16x16.
				pictureClipped = true;

				size.Width = (int)( size.Width * ( ( rect.Height - 2 ) / (double)size.Height) );
				size.Height = rect.Height - 2;
			}

			// Width is clipped without rescaling height and is not reported as clipped.
			if ( rect.Width > 2 && size.Width > rect.Width - 2 )
			{
				size.Width = rect.Width - 2;
			}

			// initialize the picture rect
			pictureRect = rect;
			pictureRect.Width = size.Width;
			pictureRect.Height = size.Height;

			// set the image alingnment on the picture rect
			DrawUtility.AdjustHAlign( resolvedCellAppearance.ImageHAlign , ref pictureRect , rect );
			DrawUtility.AdjustVAlign( resolvedCellAppearance.ImageVAlign , ref pictureRect , rect );

			// Add a spacer between the top of the image and the top of the cell
			if (pictureRect.Top == rect.Top)
				pictureRect.Y++;
			
			// Add a spacer between the bottom of the image and the bottom of the cell
			else if (pictureRect.Bottom == rect.Bottom)
				pictureRect.Y--;

			switch ( resolvedCellAppearance.ImageHAlign )
			{
				// A centred picture leaves rect unchanged, so text may draw over it.
				case HAlign.Center:
					break;
					
				// Right aligned: the picture moves 1 left and the text area loses the picture
				// width plus 1 on its right side.
				case HAlign.Right:
					pictureRect.X--;
					rect.Width -= pictureRect.Width + 1;
					break;
				
				// Left and any other alignment: the text area starts after the picture plus 1
				// pixel.
				default:
					pictureRect.X++;
					rect.Width -= pictureRect.Width + 1;
					rect.X += pictureRect.Width + 1;
					break;
			}

			return pictureClipped;
		}

		internal override bool AllowSizing
		{
			get
			{
				// Design mode allows sizing even when the band forbids it, but a disabled header
				// never allows it.
				if ( !this.Enabled )
					return false;

				Infragistics.Win.UltraWinGrid.AllowColSizing allowSizing = this.Band.AllowColSizingResolved;

				if ( this.Band.Layout.Grid.DesignMode )
					return true;

				if ( allowSizing != Infragistics.Win.UltraWinGrid.AllowColSizing.None )
					return !this.column.LockedWidth;

				return false;
			}
		}

		internal override bool AllowRowSummaries
		{
			get
			{
				return this.Column.AllowRowSummariesResolved;
			}
		}

		internal override bool HasFilterIcons
		{
			get
			{
				return  ( DefaultableBoolean.True == this.Column.AllowRowFilteringResolved ) &&
					( FilterUIType.HeaderIcons == this.Band.FilterUITypeResolved );
			}
		}
		internal bool AreFiltersActive(RowsCollection rows)
		{					
			RowFilterMode rfm = this.Band.RowFilterModeResolved;					
			ColumnFilter oCF = this.GetColumnFilter(rows);							
			if (oCF == null)						
			{							
				return false;						
			}						
			return oCF.HasFilterConditions;				
		}
	


		/// <summary>
		/// Band-wide mode, or no rows given, uses the band's filters; sibling mode uses the filters
		/// of that rows collection. Rows from another band yield null. Without allocateIfNecessary
		/// no filter object is created just to be read, so null means there is no filter.
		/// </summary>
		internal ColumnFilter GetColumnFilter(RowsCollection rows, bool allocateIfNecessary)
		{					
			UltraGridColumn column = this.Column;						
			UltraGridBand band = this.Band;						
			if (column == null || band == null)
			{
				return null;
			}
			if (rows != null && rows.Band != band)			
			{				
				return null;				
			}							
			ColumnFilter filter = null;						
			if (rows == null || RowFilterMode.AllRowsInBand == band.RowFilterModeResolved)						
			{							
				// && binds tighter than ||, so allocateIfNecessary alone is enough to create the
				// filter.
				if (band.HasColumnFilters && band.ColumnFilters.HasColumnFilter(column) || allocateIfNecessary)								
				{									
					filter = band.ColumnFilters[column];									
				}							
			}						
			else			
			{							
				if (rows.HasColumnFilters || allocateIfNecessary)									
				{										
					filter = rows.ColumnFilters[column];					
				}	
			}						
			return filter;				
		}
				
		internal ColumnFilter GetColumnFilter(RowsCollection rows)	
		{						
			return GetColumnFilter(rows, false);				
		}

		/// <summary>
		/// Opens the filter drop-down for this header. Band-wide mode edits band filters, using the
		/// root rows for the root band; sibling mode edits the filters of the rows the clicked
		/// element belongs to. Any other mode does nothing.
		/// </summary>
		internal override void OnClickFilterDropDown( HeaderUIElement headerElem, bool shiftKeyDown )
		{			
			if (headerElem == null)
			{											
				return;		
			}							
			// Band.Layout is read before the null check below, so this method relies on the band
			// being present.
			UltraGridBase grid = this.Band.Layout.Grid;			
			// DesignMode is set during the initialize component so we need to still allow this
			if (this.Band == null || grid == null || grid.DesignMode)
			{				
				return;			
			}

			ColumnFiltersCollection		coll = null;
			RowsCollection				rows = null;

			if (RowFilterMode.AllRowsInBand == this.Band.RowFilterModeResolved)
			{
				coll = this.Band.ColumnFilters;

				// In this case, right click should display the filter 
				// dropdown for the root rows collection
				if (this.Band.IsRootBand)
				{
					rows = this.Band.Layout.Rows;
				}
			}
			else if (RowFilterMode.SiblingRowsOnly == this.Band.RowFilterModeResolved)
			{
				// The rows context may be absent; the row and band-0 fallbacks below then supply
				// the rows collection.
				RowsCollection contextRows = (RowsCollection)(headerElem.GetContext(typeof(RowsCollection), true));
				rows = contextRows == null ? null : contextRows.TopLevelRowsCollection;

				if (rows == null)
				{
					UltraGridRow row = (UltraGridRow)(headerElem.GetContext(typeof(UltraGridRow), true));

					if (row != null)
						rows = row.ParentCollection;
				}

				// Band 0 falls back to the layout's top-level rows when the element gives no rows
				// context.
				if (rows == null && this.Band != null && this.Band.Index == 0)
				{
					rows = this.Band.Layout.Rows;
				}

				if (rows == null)
				{
					return;
				}

				coll = rows.ColumnFilters;
			}
			else
			{
				return;	
			}

			ValueList list = grid.FilterDropDown;

            IFilterUIProvider filterDropDownProvider = this.Band == null ? null : this.Band.FilterUIProviderResolved;
            // Without a filter UI provider the grid's own value list is driven, with a
            // RowFilterDropDownOwner receiving the selection.
            if (filterDropDownProvider == null)
            {
                ((IValueList)list).Activate(new RowFilterDropDownOwner(this, coll, rows));
            }

            // Since we're going to load the value list, we better display an hourglass.
            //
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // With a provider the list is filled with all options; shift forces all values. A
                // provider that is not IFilterUIProviderEx also gets all values.
                bool fillList = filterDropDownProvider != null;
                bool showAll = shiftKeyDown;

                // Using a provider doesn't mean that we'll immediately load the dropdown
                // (e.g., the provider might display a custom dialog instead).
                if (!showAll && fillList)
                {
                    IFilterUIProviderEx filterDropDownProviderEx = filterDropDownProvider as IFilterUIProviderEx;

                    showAll = filterDropDownProviderEx == null
                        || filterDropDownProviderEx.OperandListFilterBehaviorResolved == OperandListFilterBehavior.ShowAllItems;
                }

                this.Band.LoadFilterValueList(list, headerElem, showAll, fillList ? FilterValueListOptions.All : FilterValueListOptions.None);				
                
				//fire the before dropdown event
				BeforeRowFilterDropDownEventArgs e = new BeforeRowFilterDropDownEventArgs( this.Column, rows, list );

                // Raised after the list is loaded so handlers can inspect or edit the items;
                // cancelling skips showing it.
                grid.FireCommonEvent(CommonEventIds.BeforeRowFilterDropDown, e);

                if (e.Cancel)
                    return;

                if (filterDropDownProvider != null)
                {
                    FilterDropDownButtonUIElement ddButtonElement = headerElem.GetDescendant(typeof(FilterDropDownButtonUIElement)) as FilterDropDownButtonUIElement;

                    // The provider is positioned at the filter drop-down button; if no button
                    // element exists nothing is shown.
                    if (ddButtonElement != null)
                        filterDropDownProvider.Show(coll[this.Column], rows, Band.Layout.Grid.ControlForGridDisplay.RectangleToScreen(ddButtonElement.DrawingRect), list);
                }
                else
                {
                    //Display Drop Down
                    Rectangle rect = Band.Layout.Grid.ControlForGridDisplay.RectangleToScreen(headerElem.DrawingRect);

                    ((IValueList)list).DropDown(rect, -1, null);
                }
            }
            finally
            {
                // Reset in finally so the wait cursor is cleared on cancel and on exceptions.
                Cursor.Current = Cursors.Default;
            }
		}


		// Added support for summaries
		internal override void OnClickSummaryRowsButton( HeaderUIElement headerElement )
		{
			// The summary dialog is shown only for an UltraGrid, not for other UltraGridBase
			// controls.
			UltraGrid grid = this.Band.Layout.Grid as UltraGrid;
			
			// make sure we're called on a control that derives from ultragrid
			if ( grid == null )
				return;

			UltraGridColumn column			= this.Column;
			SummaryDialog	summaryDialog	= null;

			try 
			{
				summaryDialog = new SummaryDialog( column );

				//	fire the before dropdown event
				BeforeSummaryDialogEventArgs e = new BeforeSummaryDialogEventArgs( column , summaryDialog );

                grid.FireEvent(GridEventIds.BeforeSummaryDialog, e);

                if (e.Cancel)
					return;

				//	determine location to display dialog
				Rectangle drawingRect = headerElement.DrawingRect;
				Point		pt = drawingRect.Location;

				// The dialog opens 5 pixels below the header's bottom edge, converted from control
				// to screen coordinates.
				pt.Offset( 0 , 5 + drawingRect.Height );

                summaryDialog.Location = grid.EditorContainerControl.PointToScreen(pt);

                // Modal. AfterSummaryDialog carries its result, and scroll positions are refreshed
                // since rows may have changed.
                bool result = summaryDialog.ShowSummaryDialog();

                grid.FireEvent(GridEventIds.AfterSummaryDialog, new AfterSummaryDialogEventArgs(Column, result));

				//	if one or more rows were modified, call MaintainScrollPositions() to
				//	reorganize display
                if (grid.Rows != null)
                    grid.Rows.MaintainScrollPositionHelper();
				
			}
			finally
			{
				// Disposed in finally, so a cancelled or failed dialog is also released.
				if ( summaryDialog != null )
					summaryDialog.Dispose();
				
				summaryDialog = null;
			}
		}

		internal override void Synchronize()
		{
			this.Column.Synchronize();
		}

		/// <summary>
		/// In groups the origin is relative to the group, so the group header's overall origin is
		/// added; a hidden grouped header reports 0.
		/// </summary>
		internal override int OverallOrigin
		{
			get
			{
				if ( this.column.Band.UseRowLayoutResolved )
					return base.OverallOrigin;

                UltraGridGroup group = this.column.GroupResolved;

                if (group == null)
                    return base.OverallOrigin;

                if (this.Hidden)
                    return 0;

                return this.Origin + group.Header.OverallOrigin;
			}
		}

		/// <summary>
		/// When the first header includes the row selector width, the minimum grows by that extra
		/// width so the column itself keeps its own minimum. Example: column minimum 20 with a 15
		/// pixel selector gives 35.
		/// </summary>
		internal override void GetResizeRange(ref int minWidth, ref int maxWidth)
		{
			UltraGridColumn col = this.Column;

			col.GetResizeRange( ref minWidth, ref maxWidth );

			// If the RowSelectorHeaderStyle is ExtendFirstColumn,
			// then the rowselector extent is included in the non-lockable
			// areas of the first column header.
			int colWidth = col.Extent;
			int mywidth = this.Extent;

			if (colWidth != mywidth &&
				RowSelectorHeaderStyle.ExtendFirstColumn == this.Band.RowSelectorHeaderStyleResolved)
				minWidth += (mywidth - colWidth);
		}

		/// <summary>
		/// Clears the width sync state before a new synchronization pass. With wrapped header text
		/// the header height may change, so the layout's header height version is bumped.
		/// </summary>
		internal override void InitSynchronization()
		{
			UltraGridColumn col = this.Column;

			col.synchronizedWidth = 0;
			
			col.isSynchronized = false;

			// we need to find out where to show the cutoff string, so bump the version
			// number
			if ( col.Band.WrapHeaderTextResolved && col.Layout != null  )
				col.Layout.BumpColumnHeaderHeightVersionNumber();
		}

		/// <summary>
		/// A visible column occupies sync positions 0..ColSpan-1; its last position, ColSpan - 1,
		/// is returned. Other or hidden columns give -1.
		/// </summary>
		internal override int GetRelativeColSyncPosition(UltraGridColumn column)
		{
			if ( column != this.Column )
				return -1;

			if ( !column.HiddenResolved )
				return column.ColSpan - 1;

			return -1;
		}

		internal override int GetTotalColSyncPositions(ColScrollRegion exclusiveRegion)
		{
			UltraGridColumn cc = this.Column;
			if ( !cc.HiddenResolved && (exclusiveRegion == this.ExclusiveColScrollRegion) )
				return cc.ColSpan;
			return 0;


		}

		/// <summary>
		/// The requested width includes the row selector for the first header, so the selector
		/// width is removed before it reaches the column.
		/// </summary>
		internal override void InternalSetWidth(int newWidth, bool autofit)
		{
			if ( this.FirstItem == true )
				newWidth = newWidth - this.Band.RowSelectorExtent;

			if ( autofit )
				this.Column.SetWidth( newWidth, false, !autofit, true /*fireinitializelayout*/, true, true, false, true ); 
			else
				this.Column.SetWidth( newWidth, true, !autofit, true /*fireinitializelayout*/, true, true, false, false );
		}

		internal override bool AllowSwapping
		{
			get
			{
				return  this.Column.AllowSwapping;
			}
		}

		/// <summary>
		/// A drop is rejected outside the header's exclusive scroll region, or onto an exclusive
		/// region when the header has none, unless the band is a card view or columns auto-fit.
		/// Then the column moving mode decides.
		/// </summary>
		internal override bool IsValidDropArea(DropLocationInfo dropLocationInfo,
			Point point)
		{					
			Infragistics.Win.UltraWinGrid.UltraGridLayout layout = this.Column.Layout;			
			Infragistics.Win.UltraWinGrid.ColScrollRegionsCollection regions;						
			ColScrollRegion activeRegion;			
			regions = layout.GetColScrollRegions( false );																								
			if ( regions != null )			
			{				
				ColScrollRegion currentRgn;				
				activeRegion = this.ExclusiveColScrollRegionResolved;									
				currentRgn = regions.GetRegionFromOrigin(point.X);
				if (currentRgn == null)
					return false;
				if (activeRegion != null)				
				{					
					if (!(currentRgn.IsExclusive && currentRgn.SafeOrigin == activeRegion.SafeOrigin))					
						return false;				
				}				
				else if ( currentRgn.IsExclusive && !this.Band.CardView && !this.Band.Layout.AutoFitAllColumns )		 				
				{				
					return false;				
				}						
			}

			Infragistics.Win.UltraWinGrid.AllowColMoving	allowed;			
			bool							dropAllowed = false;									
			allowed		= this.Band.AllowColMovingResolved;												
			if (dropLocationInfo.IsDropTargetColumn)			
			{				
				Infragistics.Win.UltraWinGrid.UltraGridGroup	dgp;				
				Infragistics.Win.UltraWinGrid.ColumnHeader	colHeader;															

				colHeader = dropLocationInfo.ColumnHeader;																							
				if ( null != colHeader )		
				{																				
					dgp	= colHeader.Group;								

					bool bIsDesignMode = false;
					if ( layout.Grid != null )		
                        bIsDesignMode = layout.Grid.DesignMode && ( allowed == AllowColMoving.NotAllowed ); 
					if ( ( allowed == AllowColMoving.WithinGroup || bIsDesignMode ) && null != dgp )				
					{						
						if ( dgp == this.Group )							
							dropAllowed	= true;							
						else								
							dropAllowed = false;						
					}				
					else if ( allowed == AllowColMoving.WithinBand || ( allowed == AllowColMoving.WithinGroup && null == dgp ) || bIsDesignMode )				
					{					
						Infragistics.Win.UltraWinGrid.UltraGridBand gridBand;					
						Infragistics.Win.UltraWinGrid.UltraGridBand thisBand;
					
						gridBand = dropLocationInfo.GridItem.Band;						
						thisBand = this.Band;						
						if (gridBand == thisBand)						
						{							
							dropAllowed = true;						
						}						
						else						
						{							
							dropAllowed = false;						
						}						

						// Without a fixed header indicator the user cannot toggle fixed state, so
						// a column may only be dropped among headers with the same fixed state.
						if ( Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None == this.FixedHeaderIndicatorResolved )
							dropAllowed = dropAllowed && null != colHeader && this.FixedResolved == colHeader.FixedResolved;
					}				
				}
			}			
			else if (dropLocationInfo.IsDropTargetGroup || dropLocationInfo.IsDropTargetEmptyLevel)			
			{								
				// Dropping onto a group of another band is refused before the moving mode is
				// checked.
				UltraGridGroup group = dropLocationInfo.GroupHeader.Group;

				// Disable move for columns if they are located in a different band than the target group.
				// 
				if ( null != group && group.Band != this.Band )

					return false;

				if (allowed == AllowColMoving.WithinGroup && null != group)				
				{					
					if (group == this.Group)					
						dropAllowed = true;					
					else						
						dropAllowed = false;				
				}				
				else if (allowed == AllowColMoving.WithinBand)				
				{					
					dropAllowed = true;
					
					if ( Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None == this.FixedHeaderIndicatorResolved )
						dropAllowed = null != group 
							&& null != group.Header
							&& this.FixedResolved == group.Header.FixedResolved;
				}			
			}

			return dropAllowed;
		}

		internal override void CreateSwapList( Infragistics.Win.ValueList swapDropDown )
		{
			this.column.CreateSwapList( swapDropDown );
		}

		internal override void Swap( HeaderBase swapItem )
		{
			this.column.Swap( swapItem.Column );
		}

        #region StartDragNoSelection

		/// <summary>
		/// Starts a column drag without requiring a prior selection, used when dragging from a
		/// group-by button or directly.
		/// </summary>
		internal bool StartDragNoSelection()
		{
            return this.StartDragNoSelection(false);
		}
        internal bool StartDragNoSelection(bool isGroupByButton)
        {
			UltraGridColumn column	= this.Column;		

			UltraGrid grid = column.Layout.Grid as UltraGrid;
			UltraGridBand band = this.Band;

			if ( grid == null || this.IsDisabled )
				return false;

			// Allow dragging when in GridBagLayout
			//
			if ( band.UseRowLayoutResolved )
			{
				// Start the drag in the appropriately strategy
				// in the UltraGrid class.
				//
				grid.StartGridBagLayoutDrag ( column, isGroupByButton );

				// If the group by box is not showing, then we need to simulate
				// the opening of the column chooser 
				//
				if ( band.Layout.GroupByBox.HiddenResolved )
				{		
					grid.ColumnChooser_OnDragStart();
					return true;
                }
            }

            DragStrategyColumn dragStrategy = new DragStrategyColumn( band , 
                grid, 
                isGroupByButton );

            // The column chooser is notified only once the drag effect is set up and shown; false
            // means no drag was started.
            if ( dragStrategy.BeginDrag( this ) )
            {
                DragEffect de = grid.DragEffect;

                // If we successfully began dragging, then make sure the
                // DragEffect object is ready to go.					
                if ( de != null )
                {
                    // Initialize the drag effect with the drag strategy
                    // object we just created and then ask it to display
                    // itself.
                    //
                    de.Setup( dragStrategy );
                    de.Display();

                    // Simulate the opening of the column chooser
                    //
                    grid.ColumnChooser_OnDragStart();
                    return true;
                }
            }
			return false;
		}


        #endregion //StartDragNoSelection

        #region StartDrag

		/// <summary>
		/// Like StartDragNoSelection but, when the band allows column selection, a selection must
		/// already exist before a drag can start.
		/// </summary>
		internal bool StartDrag()
		{
			UltraGridColumn column	= this.Column;		

			UltraGrid grid = column.Layout.Grid as UltraGrid;
			UltraGridBand band = this.Band;

			if ( grid == null || this.IsDisabled )
				return false;

			Infragistics.Win.UltraWinGrid.Selected selected = grid.Selected;

			if ( null == selected )
				return false;

			// If the band supports column selection, the column header
			// (or the cell holding it) has to be selected before dragging.
			//
			bool bandDoesntSupportSelection = Band != null ? Band.SelectTypeColResolved != SelectType.None : false;

			// Allow dragging when in GridBagLayout
			//
			if ( this.Band.UseRowLayoutResolved )
			{
				// Start the drag in the appropriately strategy
				// in the UltraGrid class.
				//
				if ( bandDoesntSupportSelection )				
				{
					// In rowlayout the column header only needs to be selected
					// unless the col headers are in the layout area
					if (	this.Band.AreColumnHeadersInSeparateLayoutArea )
					{
						// In row layout exactly one selected column, or one cell when headers
						// share the cell area, is required.
						if (selected.Columns.Count != 1 )
							return false;
					}
					else
					{
						if (selected.Cells.Count != 1 ) 
							return false;
					}
				}

				grid.StartGridBagLayoutDrag( column, false );
							
				// If the group by box is not showing, then we need to simulate
				// the opening of the column chooser 
				//
				if ( band.Layout.GroupByBox.HiddenResolved )
				{		
					grid.ColumnChooser_OnDragStart( );
					return true;
				}
			}

			if ( bandDoesntSupportSelection )				
			{
				// In rowlayout the column header only needs to be selected
				// unless the col headers are in the layout area
				if ( this.Band.AreColumnHeadersInSeparateLayoutArea )
				{
					// Outside the row layout, or when row layout continues below, any non-empty
					// selection is enough.
					if (selected.Columns == null || selected.Columns.Count == 0 )
						return false;
				}
				else
				{
					if (selected.Cells == null || selected.Cells.Count == 0 ) 
						return false;
				}
			}

			DragStrategyColumn dragStrategy = new DragStrategyColumn( band , grid );

			if ( dragStrategy.BeginDrag( this ) )
			{
				DragEffect de = grid.DragEffect;

				// If we successfully began dragging, then make sure the
				// DragEffect object is ready to go.					
				if ( de != null )
				{
					// Initialize the drag effect with the drag strategy
					// object we just created and then ask it to display
					// itself.
					//
					de.Setup( dragStrategy );
					de.Display();

					// Simulate the opening of the column chooser
					//
					grid.ColumnChooser_OnDragStart( );
					return true;
				}
			}

			return false;
		}


        #endregion //StartDrag		

		/// <summary>
		/// The column keeps its own copy of the origin, used by accessibility navigation.
		/// </summary>
		internal override void SetOrigin(int origin)
		{
			base.SetOrigin( origin );

			this.Column.RelativeOrigin = origin;
		}

		/// <summary>
		/// Links this column after the first column of a synchronised band above that sits at the
		/// same sync position and level, searching upwards until one is found.
		/// </summary>
		internal override void AddColsToSyncColsList(SynchedBandAbove pSynchedBandAbove)
		{
			if(pSynchedBandAbove == null || this.Hidden)
				return;

			int syncPosition = this.Band.GetSyncPosition(column);

			UltraGridColumn pMatchingCC = null;

			SynchedBandAbove pSynchedBandAboveTemp = pSynchedBandAbove;

			UltraGridColumn pCCToInsertAfter = this.Column;

			ColScrollRegion pColScrollRegion = this.ExclusiveColScrollRegion;

			while(pSynchedBandAboveTemp != null && pMatchingCC == null)
			{
				pMatchingCC = pSynchedBandAboveTemp.Band.GetColAtSyncPosition(syncPosition, pCCToInsertAfter.LevelResolved, pColScrollRegion);

				pSynchedBandAboveTemp = pSynchedBandAboveTemp.synchedBandAbove;
			}

			if(pMatchingCC != null)
			{
				// we insert after the matching cc in the linked list so the this gets added
				// to the end of the collection for that band
				pCCToInsertAfter.InsertAfterLinkedList(pMatchingCC);
			}
		}


		internal override UltraGridColumn GetColAtRelativeSyncPosition(int nRelativeSyncPosition, 
			int nLevel,
			int nTotalSyncPositions, 
			Infragistics.Win.UltraWinGrid.ColScrollRegion exclusiveRegion)
		{
			UltraGridColumn colReturn = null;

			if(this.column.HiddenResolved == false &&
				this.column.ColSpan - 1 == nRelativeSyncPosition &&
				this.column.LevelResolved == nLevel &&
				exclusiveRegion == this.column.Header.ExclusiveColScrollRegion)
				colReturn = this.column;

			return colReturn;
		}

		internal override Activation ActivationResolvedInternal
		{
			get { return this.column.ActivationResolved; }
		}

		internal override SortIndicator SortIndicator
		{
			get { return this.column.SortIndicator; }
		}

        #region SelectChangeType

        internal override SelectChange SelectChangeType
        {
            get { return SelectChange.Col; }
        }

        #endregion //SelectChangeType

		/// <summary>
		/// Shallow copy; the appearance holder is cleared so the clone builds its own instead of
		/// sharing this header's.
		/// </summary>
		internal ColumnHeader Clone()
		{
			ColumnHeader clone = (ColumnHeader)this.MemberwiseClone();

            // The clone gets its own appearance holder
            //
            clone.appearanceHolder = null;

            return clone;
		}

		#region ISerializable Members

		[SecurityPermission( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info , StreamingContext context )
		{
			// Base properties are written first; check box settings are written only when they
			// differ from Default, matching the constructor that reads them back.
			this.GetObjectData( info , context );

			if ( this.ShouldSerializeCheckBoxVisibility( ) )
				Utils.SerializeProperty( info, "CheckBoxVisibility", this.CheckBoxVisibility );

			if ( this.ShouldSerializeCheckBoxAlignment( ) )
				Utils.SerializeProperty( info, "CheckBoxAlignment", this.CheckBoxAlignment );

			if ( this.ShouldSerializeCheckBoxSynchronization( ) )
				Utils.SerializeProperty( info, "CheckBoxSynchronization", this.CheckBoxSynchronization );
		}

		#endregion


		internal override ISelectionStrategy SelectionStrategyDefault
		{
			get
			{
				return ((ISelectionStrategyProvider)this.Band).SelectionStrategyColumn;
			}
		}

		internal override void RemoveFromCollection( Selected selected )
		{
			selected.Columns.Remove( this );
		}
		internal override void AddToCollection( Selected selected )
		{
			if ( selected == null )
				throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_112" ) );
			selected.Columns.InternalAdd( this );
		}

		/// <summary>
		/// Copies the current column selection into the initial selection so a later range extend
		/// can restore it.
		/// </summary>
		internal override void SetInitialSelection( Selected currentSelection, Selected initialSelection )
		{
			if ( currentSelection.Columns != null )
			{
				ColumnHeaderEnumerator enumerator = currentSelection.Columns.GetEnumerator();

				while( enumerator.MoveNext() )
				{
					ColumnHeader columnHeader = enumerator.Current;
				
					initialSelection.Columns.InternalAdd( columnHeader );
				}
			}
		}


		/// <summary>
		/// Gets the visible header position within its band. If column header is part of a group its absolute visible position is returned.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int VisiblePositionWithinBand
		{
			get
			{
				// With groups, the index within the group plus the column counts of all groups
				// ordered before it. Example: index 1 in the third group after groups of 3 and 2
				// columns gives 1 + 5 = 6. -1 if the column has no group, or is not found.
				int pos = -1;
				UltraGridColumn col = this.Column;
				if ( this.Band.GroupsDisplayed && RowLayoutStyle.GroupLayout != this.Band.RowLayoutStyle )
				{
					if ( null != col.Group )
					{
						pos = col.Group.Columns.IndexOf( col );

						// Now calculate the header position by adding up the column counts
						// of all the groups before this column's group
						// 
						int count = this.Band.OrderedGroupHeaders.Count;
						for ( int i = 0; i < count; i++ )
						{
							UltraGridGroup group = this.Band.OrderedGroupHeaders[i].Group;
							
							if ( group == col.Group )
								break;
							else 
								pos += group.Columns.Count;
						}
					}
				}
				else
				{
					pos = this.Band.OrderedColumnHeaders.IndexOf( col.Header );
				}

				return pos;
			}
		}

		/// <summary>
		/// Builds a range selection from the scroll region's pivot item to this header. A group
		/// header pivot is replaced by its first or last selectable column, depending on direction.
		/// Without row layout the range comes from visible positions; in row layout it is every
		/// enabled header whose shrunk rectangle intersects the union of the two header rectangles.
		/// </summary>
		internal override void CalcSelectionRange( Selected newSelection, bool clearExistingSelection, bool select, Selected initialSelection )
		{			
			GridItemBase originGridItem = this.Band.Layout.Grid.ActiveColScrollRegion.GetPivotItem();
			UltraGridColumn originColumn  = this.Column;			

			ColumnHeader originColumnHeader = originGridItem as ColumnHeader;

			// If the origin is a group header we need to determine the 
			// destination column to begin the selection.
			//
			if (originGridItem is GroupHeader)
			{
				UltraGridGroup originGroup = ((GroupHeader)originGridItem).Group;
				UltraGridGroup targetGroup = originColumn.GroupResolved;

				// if the origin is in a different group than the target
				if (targetGroup != null && originGroup != targetGroup)
				{
					// scrolling right from left
					if (originGroup.Header.VisiblePosition > targetGroup.Header.VisiblePosition)
					{
						UltraGridColumn column = originGroup.LastSelectableColumn;

						if (column != null)
							originColumnHeader = column.Header;
					}
					else
					{
						UltraGridColumn column = originGroup.FirstSelectableColumn;

						if (column != null)
							originColumnHeader = column.Header;
					}
				}
				else
				{
					// the origin was in the same group. use the first column in the group
					// so the selection is properly done
					UltraGridColumn column = originGroup.FirstSelectableColumn;

					if (column != null)
						originColumnHeader = column.Header;
				}
			}

			// if we could not determine the column header at which to begin the selection
			// just return
			if (originColumnHeader == null)
				return;

			if (!this.Band.UseRowLayoutResolved)
			{
				HeadersCollection headersForSelection = this.GetHeadersForSelection( select, originColumnHeader );
			
				for ( int i = 0; i < headersForSelection.Count; i++ )					
					newSelection.Columns.InternalAdd( (ColumnHeader)headersForSelection[i] );

				headersForSelection = null;

				// When extending, earlier selections outside the new range are kept, and selected
				// rows and cells are carried over too.
				if ( !clearExistingSelection )
				{					
					// col headers selected so far
					int origin = originColumn.InternalGetVisiblePosition();
					int target = originColumnHeader.VisiblePosition;					

					ColumnHeaderEnumerator enumerator = initialSelection.Columns.GetEnumerator( );
					while( enumerator.MoveNext( ) )
					{
						ColumnHeader columnHeader = enumerator.Current;
					
						int temp = columnHeader.VisiblePosition;

						if ( origin > target )
						{
							if ( temp < target || temp > origin )	
								newSelection.Columns.InternalAdd( columnHeader );																
						}						
						else
						{
							if ( temp < origin || temp > target )	
								newSelection.Columns.InternalAdd( columnHeader );																						
						}
					}				

					UltraGrid grid = this.Band.Layout.Grid as UltraGrid;

					if ( grid != null )
					{
						RowEnumerator rowEnumerator = grid.Selected.Rows.GetEnumerator( );
						while( rowEnumerator.MoveNext( ) )
						{
							UltraGridRow row = rowEnumerator.Current;
						
							newSelection.Rows.InternalAdd( row );
						}

						CellEnumerator cellEnumerator = grid.Selected.Cells.GetEnumerator( );
						while( cellEnumerator.MoveNext( ) )
						{
							UltraGridCell cell = cellEnumerator.Current;

							newSelection.Cells.InternalAdd( cell );
						}
					}
				}
				
				return;
			}

			if ( !clearExistingSelection )
			{
				UltraGrid grid = this.Band.Layout.Grid as UltraGrid;
				Selected selected = grid != null && grid.HasSelectedBeenAllocated ? grid.Selected : null;

				if ( null != selected )
				{
					RowEnumerator rowEnumerator = selected.Rows.GetEnumerator( );
					while( rowEnumerator.MoveNext( ) )
					{
						UltraGridRow row = rowEnumerator.Current;
						
						newSelection.Rows.InternalAdd( row );
					}

					CellEnumerator cellEnumerator = selected.Cells.GetEnumerator( );
					while( cellEnumerator.MoveNext( ) )
					{
						UltraGridCell cell = cellEnumerator.Current;

						newSelection.Cells.InternalAdd( cell );
					}
				}
					
				// from the initial selection we need to know which anchoring
				// columns/groups have been previously selected.				
				ColumnHeaderEnumerator enumerator = initialSelection.Columns.GetEnumerator( );
				while( enumerator.MoveNext( ) )
				{
					ColumnHeader columnHeader = enumerator.Current;
					
					newSelection.Columns.InternalAdd( columnHeader );
				}
			}

			if ( originColumnHeader == this )
			{
				if ( !newSelection.Columns.Contains(  this ) )
					newSelection.Columns.InternalAdd( this );
			}
			else
			{
				HeadersCollection orderedCols = this.Band.LayoutOrderedVisibleColumnHeaders;

				if ( orderedCols != null && orderedCols.Contains( originColumnHeader ) && orderedCols.Contains( this ) )
				{
					Rectangle rc = Rectangle.Union( originColumnHeader.Column.RowLayoutColumnInfo.CachedHeaderRect,
						this.Column.RowLayoutColumnInfo.CachedHeaderRect );			

					for ( int i = 0; i < orderedCols.Count; i++ )
					{
						ColumnHeader tmp = (ColumnHeader)orderedCols[i];

						Rectangle tmpRect = tmp.Column.RowLayoutColumnInfo.CachedItemRectHeader;

						// Each header rectangle is shrunk by 1 on every side so headers only
						// touching the union edge are excluded.
						tmpRect.Inflate(-1,-1);

						if ( !tmp.IsDisabled && rc.IntersectsWith( tmpRect ) && !newSelection.Columns.Contains( tmp ) )
							newSelection.Columns.InternalAdd( tmp );
					}
				}
			}
		}

		internal override void InternalSelect(bool value)
		{
			// Only real changes propagate. Deselecting a column always deselects its group header;
			// selecting it selects the group header only once every column in the group is
			// selected.
			if ( this.selectedValue != value )
			{
				this.selectedValue = value;

				UltraGridColumn column = this.Column;

				UltraGridGroup group = column.GroupResolved;
				if ( group != null )
				{
					if ( !value )
					{
						group.Header.SetSelectedFlag( value );
					}
					else
					{
						bool allColsSelected = true;
						foreach ( UltraGridColumn item in group.ColumnsResolved )
						{
							if ( !item.Header.Selected )
							{
								allColsSelected = false;
								break;
							}
						}

						if ( allColsSelected )
							group.Header.SetSelectedFlag( value );
					}
				}

				// The cell cache version is bumped so cells redraw with the new selection state.
				column.NotifyPropChange( PropertyIds.Selected );

				column.BumpCellChildElementsCacheVersion( );
			}
		}

		#region GetColumn

		internal override UltraGridColumn GetColumn( )
		{
			return this.column;
		}
		#endregion //GetColumn

		/// <summary>
		/// Accessibility object for a column header. The default action sorts when header clicks
		/// sort and sorting is enabled. Headers have no children.
		/// </summary>
		public class ColumnHeaderAccessibleObject : HeaderBase.HeaderAccessibleObjectBase
		{
			public ColumnHeaderAccessibleObject(ColumnHeader columnHeader, HeadersCollection.HeadersAccessibleObject parent) : base(columnHeader, parent)
			{
			}

			public override String DefaultAction
			{
				get
				{
					if ( this.IsSortingAllowed )
                        return Infragistics.Shared.SR.GetString("DefaultAction_SortColumn"); 

					return null;
				}
			}

			public override void DoDefaultAction()
			{
				if ( this.IsSortingAllowed )
				{
					this.Column.ClickSortIndicator( );
					
					this.GetMarshallingControl().Invalidate();
				}
			}

			public override AccessibleObject GetChild(int index)
			{
				return null;
			}

			public override int GetChildCount()
			{
				return 0;
			}

			public override AccessibleObject GetFocused()
			{
                return null;
            }

			public override AccessibleObject GetSelected()
			{
                return null;
			}

			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				switch( navdir )
				{
					case AccessibleNavigation.FirstChild:
						// column headers have no children
						return null;
					case AccessibleNavigation.LastChild:
						// column headers have no children
						return null;
				}

				NavigateType navType = NavigateType.Topmost;

				switch( navdir )
				{
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Down:

						HeaderBase headerForNavigation = null;

						// Up and down within a group go to the column on another level with the
						// largest horizontal overlap; if none is found, up goes to the group
						// header if visible.
						if ( this.Header.Band.GroupsDisplayed && RowLayoutStyle.GroupLayout != this.Header.Band.RowLayoutStyle && this.Column.Group != null )	
						{
							UltraGridGroup group = this.Column.Group;

							int overlap	= 0;
							int left	= this.Column.RelativeOrigin;
							int right	= left + this.Column.Group.OverallWidth;

							//	for each column in the group, determine which one
							//	has the greatest amount of overlap with this one,
							//	in either direction, up or down based on nav direction
							for ( int i = 0; i < group.Columns.Count; i++ )
							{
								UltraGridColumn col = group.Columns[i];
								//	is this column on the appropriate direction?
								if ( ( AccessibleNavigation.Up == navdir && col.Level < this.Column.Level ) ||
									( AccessibleNavigation.Down == navdir && col.Level > this.Column.Level ) )
								{
									int colLeft		= col.RelativeOrigin;
									int colRight	= colLeft + col.Group.OverallWidth;

									// Overlap is the shared span of the two ranges; disjoint
									// ranges give zero or less and are skipped.
									int colOverlap	= Math.Min( colRight, right ) - Math.Max( colLeft, left );
									
									if ( colOverlap > overlap )
									{
										overlap		= colOverlap;
										headerForNavigation = col.Header;
									}
								}
							}

							//	if we didnt find either, determine whether we're allowed
							//	to navigate to header/group header
							if ( headerForNavigation != null )
								return ParentInternal.GetAccessibleObjectFor( headerForNavigation );
							else if ( AccessibleNavigation.Up == navdir && !this.Column.Group.Header.Hidden )
								//	if so, return that
								return ParentInternal.GetAccessibleObjectFor( this.Column.Group.Header );

							return null;
						}
						else if ( this.Column.Band.UseRowLayoutResolved )
						{
							HeadersCollection headers = this.Column.Band.LayoutOrderedVisibleColumnHeadersVertical;
							int index = headers == null ? -1 : headers.IndexOf( this.Column.Header );

							// In row layout, neighbours come from the vertical order but only
							// count when their X spans overlap this one.
							if ( AccessibleNavigation.Up == navdir && index > 0 )
								headerForNavigation = headers[index-1];
							
							if ( AccessibleNavigation.Down == navdir && index >= 0 && index + 1 < headers.Count )
								headerForNavigation = headers[index + 1];

							if ( headerForNavigation != null )
							{
								RowLayoutColumnInfo thisInfo = this.Column.RowLayoutColumnInfo;
                                RowLayoutColumnInfo headerInfo = headerForNavigation.Column.RowLayoutColumnInfo;

                                bool overlap = Math.Min(thisInfo.OriginXResolved + thisInfo.SpanXResolved, headerInfo.OriginXResolved + headerInfo.SpanXResolved) -  Math.Max(thisInfo.OriginXResolved, headerInfo.OriginXResolved) > 0;

                                if (!overlap)
                                    headerForNavigation = null;
							}
						}

						// Up from the top row falls back to the band header when it is visible.
						if ( headerForNavigation == null && AccessibleNavigation.Up == navdir && !this.Column.Band.Header.Hidden )
							headerForNavigation = this.Column.Band.Header;

						if ( headerForNavigation == null )
							return null; 
						
						return ParentInternal.GetAccessibleObjectFor( headerForNavigation );
					case AccessibleNavigation.Left:
						// the columns may not be displayed left to right, so
						// identify the column previous to this one based on
						// its current position in the row region.
						if ( this.Header.Band.GroupsDisplayed && RowLayoutStyle.GroupLayout != this.Header.Band.RowLayoutStyle && this.Column.Group != null && this.Column.FirstItemInLevel )	
						{
							UltraGridGroup	curGroup = this.Column.Group;

                            UltraGridGroup previousGroup = curGroup.GetRelatedVisibleGroup(VisibleRelation.Previous);

							//	to ensure the returned column is on the appropriate level, 
							//	iterate over columns and check their level. return if found.
							if ( previousGroup != null )
							{
								int totalCols = previousGroup.Columns.Count;
								for ( int i = 0; i < totalCols; i++ )
								{
									UltraGridColumn column = previousGroup.Columns[i];

									if ( !column.Header.Hidden && column.LastItemInLevel  )
									{
										if ( this.Column.Level == column.Level )
											return ParentInternal.GetAccessibleObjectFor( column.Header );
									}
								}
							}

							return null;				
						}
						
						// Use GetRelatedVisibleCol with MakeVisible = true.  This way, we will still be able
						// to move from first/last column in a scrolling region to the next scrolling region
						// if an auto-scolling region is next to it.
						navType = NavigateType.Prev;
						break;
					case AccessibleNavigation.Right:
						// the columns may not be displayed left to right, so
						// identify the column next to this one based on
						// its current position in the row region.
						if ( this.Header.Band.GroupsDisplayed && RowLayoutStyle.GroupLayout != this.Header.Band.RowLayoutStyle && this.Column.Group != null && this.Column.LastItemInLevel )	
						{
							UltraGridGroup	curGroup = this.Column.Group;

                            UltraGridGroup nextGroup = curGroup.GetRelatedVisibleGroup(VisibleRelation.Next);

							//	to ensure the returned column is on the appropriate level, 
							//	iterate over columns and check their level. return if found.
							if ( nextGroup != null )
							{
								int totalCols = nextGroup.Columns.Count;
								for ( int i = 0; i < totalCols; i++ )
								{
									UltraGridColumn column = nextGroup.Columns[i];

									if ( !column.Header.Hidden )
									{

										if(  this.Column.Level == column.Level )
											return ParentInternal.GetAccessibleObjectFor( column.Header );
									}
								}
							}

							return null;				
						}

						// Use GetRelatedVisibleCol with MakeVisible = true.  This way, we will still be able
						// to move from first/last column in a scrolling region to the next scrolling region
						// if an auto-scolling region is next to it.
						navType = NavigateType.Next;

						break;
					case AccessibleNavigation.Next:
						// Next and Previous follow the parent's header list order, not the screen
						// layout.
						int itemIndex = this.ParentInternal.Headers.IndexOf( this.Header );
						
						if ( itemIndex < 0 || itemIndex + 1 >= this.ParentInternal.Headers.Count )
							return null;
						
						return this.ParentInternal.GetAccessibleObjectFor( this.ParentInternal.Headers[itemIndex + 1] ); 

					case AccessibleNavigation.Previous:
						int itemIndex2 = this.ParentInternal.Headers.IndexOf( this.Header );
						
						if ( itemIndex2 <= 0 )
							return null;
						
						return this.ParentInternal.GetAccessibleObjectFor( this.ParentInternal.Headers[itemIndex2 - 1] ); 
				}

				AccessibleObject ao = null;

				// The returned column may be scrolled into view. A target that did not end up on
				// the correct side of this header, such as the same column at an edge, counts as
				// no movement and gives null.
				if ( navType != NavigateType.Topmost )
				{
					UltraGridColumn col = this.Column.Band.GetRelatedVisibleCol( this.Column, navType, true );

					ao = this.ParentInternal.GetAccessibleObjectFor( col.Header );

					if ( ao != null && !Bounds.IsEmpty && !ao.Bounds.IsEmpty )
					{
						// If we didnt navigate ( in the current scroll region ), return null 
						//
						if ( navdir == AccessibleNavigation.Left && ao.Bounds.Right > Bounds.Left )						
						{
							ao = null;
						}

						if ( navdir == AccessibleNavigation.Right && ao != null && ao.Bounds.Left < Bounds.Right )
						{
							ao = null;
						}
					}
				}
					
				return ao;	
			}

			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.ColumnHeader;
				}
			}

			public UltraGridColumn Column
			{
				get
				{
					return ( (ColumnHeader)this.Header ).Column;
				}
			}

			private bool IsSortingAllowed 
			{
				get
				{
					return !this.Column.Header.Hidden && !this.Column.Header.IsDisabled && Infragistics.Win.UltraWinGrid.SortIndicator.Disabled != this.Column.Header.SortIndicator && ( this.Column.Band.HeaderClickActionResolved == HeaderClickAction.SortSingle ||
						this.Column.Band.HeaderClickActionResolved == HeaderClickAction.SortMulti );
				}
			}		
		}

		#region VisiblePosition

		/// <summary>
		/// Returns the visible position of this column header in its band's HeadersCollection taking group column headers into account.
		/// </summary>
		internal override int DefaultVisiblePosition
		{
			// -1 without a band; the grid supplies the default when present, else the column
			// index.
			get 
			{
				if( null == this.column || null == this.column.Band )
					return -1;

				UltraGridBase grid = this.column.GetGrid( );

				if ( null != grid )
					return grid.GetDefaultColumnHeaderVisiblePosition( this.column );
				
				return this.column.Index;
			}
		}

		/// <summary>
		/// Returns or sets the visible position of a column header. This is the relative position of a col within all visible cols with the same parent. If the col has no parent, this is the absolute visible position. Columns with the same parent form a consecutive integer range from 0 to n-1 where n is the number of visible cols, i.e. cols with .Hidden = false, contained within the parent.
		/// </summary>
		public override int VisiblePosition
		{
			get 
			{ 
				// If the column has a position, we go by the column's
				// position. Otherwise we return the header's own position.
				// 
				if ( null != this.column && null != this.column.Band )
				{
					int serializedVisiblePos = this.SerializedVisiblePosition;
						
					// The column's own position wins when it is non-negative; otherwise the
					// header's stored value is used.
					int tmp = this.column.InternalGetVisiblePosition( );
					if ( tmp >= 0 )
						return tmp;
				}

				return this.visiblePos;
			}
			set
			{ 
				this.SetVisiblePosition( value, false );
			}
		}
	
		/// <summary>
		/// Method used to set the visible order of the column header.
		/// </summary>
		/// <param name="visiblePosition">Relative position of header when this column and all other related columns are ordered.</param>
		/// <param name="raiseColPosChangedNotifications">If true, then BeforeColPosChanged event will be fired when the position has changed due to the set method call</param>
		public void SetVisiblePosition( int visiblePosition, bool raiseColPosChangedNotifications )
		{
			// Without a band the value is only stored, to be applied when the header is attached.
			if ( null == this.column || null == this.column.Band )
			{ 
				this.visiblePos = visiblePosition;
				return;
			}
			
			bool firedBeforeColPositionChanged = false;

			// Before and after events fire only when asked, the position really changes, and a
			// grid exists; the after event fires only if the before event did.
			if ( raiseColPosChangedNotifications )
			{	
				UltraGridBase grid = this.Layout != null ? this.Layout.Grid : null;								

				int oldPos = this.column.InternalGetVisiblePosition( );

				if ( oldPos != visiblePosition && null != grid )
				{
					BeforeColPosChangedEventArgs args = new BeforeColPosChangedEventArgs( 
						PosChanged.Moved, new ColumnHeader[]{ this }, PosChangedType.Moved );

					grid.FireBeforeColPosChanged( args );	

					firedBeforeColPositionChanged = true;
				}
			}

			this.column.InternalSetVisiblePosition( visiblePosition );

			
			// The base value is synced from what the column actually accepted, which may differ
			// from the requested value.
			base.VisiblePosition = this.column.InternalGetVisiblePosition( );
			
			if ( firedBeforeColPositionChanged )
			{
				AfterColPosChangedEventArgs args = new AfterColPosChangedEventArgs( 
					PosChanged.Moved, new ColumnHeader[]{ this }, PosChangedType.Moved );

				UltraGridBase grid = this.Layout != null ? this.Layout.Grid : null;
				if ( null != grid )
					grid.FireAfterColPosChanged( args );
			}
		}

		#endregion // VisiblePosition

		/// <summary>
		/// Grouped headers are never serialized, so a change of group takes effect on load. Without
		/// a default the value is serialized only if one was explicitly set.
		/// </summary>
		protected override bool ShouldSerializeVisiblePosition()
		{
			// If this header is part of the group then don't serializee so that changing the group
			// is properly reflected.
			//
			if ( null != this.column && ( null != this.column.Group || 0 != this.column.GroupId ) )
				return false;

			int defaultValue = this.DefaultVisiblePosition;
			if ( defaultValue < 0 )
				return this.SerializedVisiblePosition >= 0;

			return true;
		}

		#region SizeResolved

		/// <summary>
		/// Returns the relative size of the object.
		/// </summary>	
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override Size SizeResolved
		{
			get 
			{ 
				UltraGridBand band = this.Band;

				if ( band == null )
					return System.Drawing.Size.Empty;

				if ( band.UseRowLayoutResolved )
				{
					Rectangle rect = this.Column.RowLayoutColumnInfo.CachedItemRectHeader;
					return rect.Size;
				}
				else
				{
					return new Size( this.Column.Width , this.Height );
				}
			}
		}

		#endregion SizeResolved

		/// <summary>
		/// Hidden in row layout when the label position is None; otherwise hidden when the band
		/// shows no column headers. False without a band or column.
		/// </summary>
		internal bool HiddenResolved
		{
			get 
			{
				UltraGridColumn col = this.Column;

				UltraGridBand band = this.Band;

				// if band null then we will return false
				if ( band != null && col != null)
				{
					if ( band.UseRowLayoutResolved )
					{
						// if the label position is none, it is hidden
						if ( LabelPosition.None != col.RowLayoutColumnInfo.LabelPositionResolved )
							return false;
						else
							return true;
					}
					else
					{
						// if the col headers are off for the band return true
						if ( !band.ColHeadersVisible )
							return true;
					}
				}

				return false;
			}
		}

		internal override TextOrientationInfo DefaultTextOrientation
		{
			get 
			{
				if ( null == this.Band )
					return null;
				else				
					return this.Band.ColumnHeaderTextOrientationResolved;
			}
		}

		protected internal override bool ShouldSerialize()
		{
			return base.ShouldSerialize() ||
				this.ShouldSerializeCheckBoxAlignment() ||
				this.ShouldSerializeCheckBoxSynchronization() ||
				this.ShouldSerializeCheckBoxVisibility();
		}

		/// <summary>
		/// Resets the header to its default state.
		/// </summary>
		public override void Reset()
		{
			base.Reset ();

			this.ResetCheckBoxAlignment();
			this.ResetCheckBoxSynchronization();
			this.ResetCheckBoxVisibility();
		}

		#region CheckBoxVisibility

		/// <summary>
		/// Specifies whether to display a checkbox in the column header.
		/// </summary>
		[LocalizedDescription("LD_HeaderCheckBoxVisibility")]
		public HeaderCheckBoxVisibility CheckBoxVisibility
		{
			get
			{
				return this.checkBoxVisibility;
			}

			set 
			{
                if (this.checkBoxVisibility != value)
                {
                    GridUtils.ValidateEnum(typeof(HeaderCheckBoxVisibility), value);

                    this.checkBoxVisibility = value;

                    this.DirtyHeaderUIElements(null);

                    this.NotifyPropChange(PropertyIds.HeaderCheckBoxVisibility);
                }
			}
		}
		#endregion CheckBoxVisibility

		#region CheckBoxAlignment

		/// <summary>
		/// Specifies the location of the checkbox in the column header (always left, right, or center).
		/// </summary>
		[LocalizedDescription("LD_HeaderCheckBoxAlignment")]
		public HeaderCheckBoxAlignment CheckBoxAlignment
		{
			get
			{
				return this.checkBoxAlignment;
			}

			set 
			{
                if (this.checkBoxAlignment != value)
                {
                    GridUtils.ValidateEnum(typeof(HeaderCheckBoxAlignment), value);

                    this.checkBoxAlignment = value;

                    // dirty the value cache on the band
                    StyleUtils.DirtyCachedPropertyVals(this.Band);

                    this.DirtyHeaderUIElements(null);

                    this.NotifyPropChange(PropertyIds.HeaderCheckBoxAlignment);
                }
			}
		}
		#endregion CheckBoxAlignment

		#region CheckBoxSynchronization

		/// <summary>
		/// Specifies the scope and method for synchronizing header checkboxes.
		/// </summary>
		[LocalizedDescription("LD_HeaderCheckBoxSynchronization")]
		public HeaderCheckBoxSynchronization CheckBoxSynchronization
			{
			get
			{
				return this.checkBoxSynchronization;
			}

			set 
			{
				if ( this.checkBoxSynchronization != value )
				{
					GridUtils.ValidateEnum( typeof( HeaderCheckBoxSynchronization ), value );

					this.checkBoxSynchronization = value;

					this.NotifyPropChange( PropertyIds.HeaderCheckBoxSynchronization );
				}
			}
		}		
		#endregion CheckBoxSynchronization

        #region CheckBoxVisibilityResolved

        /// <summary>
		/// Returns the resolved value of CheckBoxVisibility.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public HeaderCheckBoxVisibility CheckBoxVisibilityResolved
		{
			get
			{
				// An explicit value overrides the band; with no band the resolved visibility is
				// Never.
				if ( ShouldSerializeCheckBoxVisibility() )
					return this.checkBoxVisibility;
				else
				{
					if ( this.Band != null )
						return this.Band.HeaderCheckBoxVisibilityResolved;
					else
						return HeaderCheckBoxVisibility.Never;
				}
			}
		}
		#endregion CheckBoxVisibilityResolved

		#region CheckBoxAlignmentResolved

		/// <summary>
		/// Returns the resolved value of CheckBoxAlignment.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public HeaderCheckBoxAlignment CheckBoxAlignmentResolved
		{
			get
			{
                HeaderCheckBoxAlignment retValue = HeaderCheckBoxAlignment.Default;

				if ( this.ShouldSerializeCheckBoxAlignment() )
				{
                    // Center only applies to an empty caption; with text the alignment falls back
                    // to the orientation default so the box does not overlap the caption.
                    if (this.checkBoxAlignment == HeaderCheckBoxAlignment.Center &&
                        this.Caption.Length > 0)
                    {
                        return this.DefaultHeaderCheckBoxAlignmentBasedOnTextOrientationResolved;
                    }

					return this.checkBoxAlignment;
				}
				else
				{
					if ( this.Band != null )
					{
                        retValue = this.Band.HeaderCheckBoxAlignmentResolved;

                        if (retValue == HeaderCheckBoxAlignment.Default)
                            retValue = this.DefaultHeaderCheckBoxAlignmentBasedOnTextOrientationResolved;

                        if ( retValue == HeaderCheckBoxAlignment.Center && 
                             this.Caption.Length > 0)
                        {
                            retValue = this.DefaultHeaderCheckBoxAlignmentBasedOnTextOrientationResolved;
                        }

                        return retValue;
					}
					else
						return this.DefaultHeaderCheckBoxAlignmentBasedOnTextOrientationResolved;
				}
			}
		}
		#endregion CheckBoxAlignmentResolved

		#region CheckBoxSynchronizationResolved

		/// <summary>
		/// Returns the resolved value of CheckBoxSynchronization.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public HeaderCheckBoxSynchronization CheckBoxSynchronizationResolved
		{
			get
			{
				HeaderCheckBoxSynchronization retValue = HeaderCheckBoxSynchronization.Default;

				// A header without a visible check box always resolves to None, whatever was set.
				if ( !this.IsHeaderCheckBoxVisible )
				{
					retValue = HeaderCheckBoxSynchronization.None;
				}
				else
				{
					if ( this.ShouldSerializeCheckBoxSynchronization() )
						retValue = this.checkBoxSynchronization;
					else if ( this.Band != null )
						retValue = this.Band.HeaderCheckBoxSynchronizationResolved;
				}

				// Default resolves to rows-collection sync for check editor columns, else None.
				if ( retValue == HeaderCheckBoxSynchronization.Default )
				{
					if ( this.column != null && this.column.Editor is CheckEditor )
						retValue = HeaderCheckBoxSynchronization.RowsCollection;
					else					
						retValue = HeaderCheckBoxSynchronization.None;
				}

                // When the headers are fixed on top, synchronize over the band
                //
                if ( retValue == HeaderCheckBoxSynchronization.RowsCollection &&
                      Infragistics.Win.UltraWinGrid.HeaderPlacement.FixedOnTop == this.Band.HeaderPlacementResolved )
                    retValue = HeaderCheckBoxSynchronization.Band;

				return retValue;
			}
		}

		#endregion CheckBoxSynchronizationResolved

        #region DefaultHeaderCheckBoxAlignmentBasedOnTextOrientationResolved

        /// <summary>
        /// Empty caption gives Center; horizontal or unspecified text gives Left; vertical text
        /// gives Top.
        /// </summary>
        private HeaderCheckBoxAlignment DefaultHeaderCheckBoxAlignmentBasedOnTextOrientationResolved
        {
            get
            {
                if (this.Caption.Length == 0)
                    return HeaderCheckBoxAlignment.Center;

                if (null == this.TextOrientationResolved ||
                    TextFlowDirection.Horizontal == this.TextOrientationResolved.FlowDirection)
                {
                    return HeaderCheckBoxAlignment.Left;
                }


                return HeaderCheckBoxAlignment.Top;
            }
        }

        #endregion DefaultHeaderCheckBoxAlignmentBasedOnTextOrientationResolved

        #region GetHeaderUIElements

        /// <summary>
        /// Finds this column's header elements currently built, either in the band header area or
        /// inside rows and card labels when headers are not separate. When rows is given, only
        /// elements in that collection are returned. Returns an empty list when nothing is laid
        /// out.
        /// </summary>
        internal List<HeaderUIElement> GetHeaderUIElements(RowsCollection rows)
        {
            List<HeaderUIElement> headerElements = new List<HeaderUIElement>();

            if (this.Layout == null ||
                this.Layout.UIElementInternal == null ||
                this.column == null)
                return headerElements;

            // get the data area for the layout
            DataAreaUIElement dataArea = this.Layout.UIElementInternal.GetDescendant(typeof(DataAreaUIElement)) as DataAreaUIElement;

            // bail out if it doesnt exist
            if (dataArea == null)
                return headerElements;

            // iterate over the row col intersections looking
            // for header elements
            foreach (UIElement elem in dataArea.ChildElements)
            {
                // only interested in the row col intersections
                if (elem is RowColRegionIntersectionUIElement)
                {
                    foreach (UIElement childElem in elem.ChildElements)
                    {
                        UltraGridBand band = this.Band;

                        // if the headers aren't displayed in a separate area
                        // they could be buried inside the row elements
                        if (band != null && !band.ColHeadersVisibleInSeparateAreaResolved)
                        {
                            // cardview
                            if (band.CardView && childElem is CardAreaUIElement)
                            {
                                // recursively find the headers in a card view
                                foreach (UIElement cardRegionElem in childElem.ChildElements)
                                {
                                    if (cardRegionElem is CardAreaScrollRegionUIElement)
                                    {
                                        foreach (UIElement cardLabelAreaElem in cardRegionElem.ChildElements)
                                        {
                                            if (cardLabelAreaElem is CardLabelAreaUIElement)
                                            {
                                                foreach (UIElement cardLabelElem in cardLabelAreaElem.ChildElements)
                                                {
                                                    // we are only interested in teh card labels
                                                    CardLabelUIElement label = cardLabelElem as CardLabelUIElement;

                                                    if (label != null && label.Header.Column == this.column)
                                                        headerElements.Add(label);
                                                }
                                            }
                                        }
                                    }
                                }
                                // otherwise traverse the data rows
                            }
                            else
                            {
                                // if we are going to append data then we need to ensure
                                // that the row is from our rows collection
                                RowUIElement rowElem = childElem as RowUIElement;

                                if (rowElem == null || rows != null && rowElem.GetContext(typeof(RowsCollection)) != rows)
                                    continue;

                                foreach (UIElement rowChildElem in rowElem.ChildElements)
                                {
                                    // the row children for col headers are contained in
                                    // a row cell area element
                                    if (rowChildElem is RowCellAreaUIElement)
                                    {
                                        foreach (UIElement rowBlockElem in rowChildElem.ChildElements)
                                        {
                                            HeaderUIElement headerUIElem = rowBlockElem as HeaderUIElement;

                                            // we are only interested in the header elements 
                                            // for our column
                                            if (headerUIElem != null && headerUIElem.Header.Column == this.column)
                                                headerElements.Add(headerUIElem);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // this is the case where ColHeadersVisibleInSeparateArea
                            // is true
                            BandHeadersUIElement bandHeadersElem = childElem as BandHeadersUIElement;

                            if (bandHeadersElem != null)
                            {
                                // if rows were specified make sure this headers element
                                // is == to the rows coll
                                if (rows == null || bandHeadersElem.GetContext(typeof(RowsCollection)) == rows)
                                {
                                    // just append all of the header elements withinout
                                    // looking into child elements
                                    foreach (UIElement headerElem in bandHeadersElem.ChildElements)
                                    {
                                        HeaderUIElement headerUIElem = headerElem as HeaderUIElement;

                                        if (headerUIElem != null && headerUIElem.Header.Column == this.column)
                                            headerElements.Add(headerUIElem);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return headerElements;
        }
        #endregion //GetHeaderUIElements		

        #region DirtyHeaderUIElements

        internal void DirtyHeaderUIElements(RowsCollection rows)
        {
            List<HeaderUIElement> elements = this.GetHeaderUIElements(rows);

            foreach (HeaderUIElement elem in elements)
            {
                elem.DirtyChildElements();
            }
        } 
        #endregion // DirtyHeaderUIElements

        #region ContainsVisibleHeaderCheckBoxOnLeftOrRight

        internal bool ContainsVisibleHeaderCheckBoxOnLeftOrRight
        {
            get
            {
                HeaderCheckBoxAlignment headerCheckBoxAlignment = this.CheckBoxAlignmentResolved;

                // Center counts as well because, with an empty caption, the box still occupies the
                // header's horizontal space.
                if (!this.HiddenResolved &&
                      this.IsHeaderCheckBoxVisible &&
                          ( headerCheckBoxAlignment == HeaderCheckBoxAlignment.Left ||
                            headerCheckBoxAlignment == HeaderCheckBoxAlignment.Right ||
                            headerCheckBoxAlignment == HeaderCheckBoxAlignment.Center ))
                                return true;

                return false;
            }
        } 
        #endregion // ContainsVisibleHeaderCheckBoxOnLeftOrRight

        #region IsHeaderCheckBoxVisible

        internal bool IsHeaderCheckBoxVisible
        {
            get
            {
                switch (this.CheckBoxVisibilityResolved)
                {
                    case HeaderCheckBoxVisibility.Always:
                        return true;

                    case HeaderCheckBoxVisibility.WhenUsingCheckEditor:
                        if (this.column != null && this.column.Editor is CheckEditor)
                            return true;
                        break;
                    default:
                        break;
                }

                return false;
            } 
        }
        #endregion // IsHeaderCheckBoxVisible

        #region Reset methods

        private bool ShouldSerializeCheckBoxVisibility() { return this.checkBoxVisibility != HeaderCheckBoxVisibility.Default; }
        /// <summary>
        /// Resets the CheckBoxVisibility to its default value.
        /// </summary>
        public void ResetCheckBoxVisibility()
        {
            this.CheckBoxVisibility = HeaderCheckBoxVisibility.Default;
        }


        private bool ShouldSerializeCheckBoxAlignment() { return this.checkBoxAlignment != HeaderCheckBoxAlignment.Default; }
        /// <summary>
        /// Resets the CheckBoxAlignment to its default value.
        /// </summary>
        public void ResetCheckBoxAlignment()
        {
            this.CheckBoxAlignment = HeaderCheckBoxAlignment.Default;
        }
        private bool ShouldSerializeCheckBoxSynchronization() { return this.checkBoxSynchronization != HeaderCheckBoxSynchronization.Default; }
        /// <summary>
        /// Resets the CheckBoxSynchronization to its default value.
        /// </summary>
        public void ResetCheckBoxSynchronization()
        {
            this.CheckBoxSynchronization = HeaderCheckBoxSynchronization.Default;
        }
        #endregion // Reset methods

        // Initializes this header from the passed in header.
        // 
        internal override void InitializeFrom( HeaderBase source, PropertyCategories propertyCategories )
        {
            base.InitializeFrom( source, propertyCategories );

            ColumnHeader src = source as ColumnHeader;
            if ( null != src )
            {
                this.checkBoxAlignment = src.checkBoxAlignment;
                this.checkBoxSynchronization = src.checkBoxSynchronization;
                this.checkBoxVisibility = src.checkBoxVisibility;
            }
        }

		#region RowFilterDropDownOwner Private Class

		/// <summary>
		/// Receives events from the grid's filter value list for one header and applies the chosen
		/// item to the filters given at creation.
		/// </summary>
		internal class RowFilterDropDownOwner : IValueListOwner
		{
			private ColumnHeader					columnHeader;
			private ColumnFiltersCollection			columnFilters;
			private RowsCollection					rows;

			internal RowFilterDropDownOwner( ColumnHeader columnHeader, ColumnFiltersCollection columnFilters, RowsCollection rows )
			{
				if ( columnHeader == null )
				{
					throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_108" ), SR.GetString( "LE_ArgumentNullException_321" ) );
				}

				if ( columnFilters == null )
				{
					throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_110" ), SR.GetString( "LE_ArgumentNullException_322" ) );
				}

				this.columnFilters = columnFilters;
				this.columnHeader = columnHeader;
				this.rows = rows;
			}

			internal ColumnHeader ColumnHeader
			{
				get { return this.columnHeader; }
			}


			#region IValueListOwner Members

			System.Windows.Forms.Control IValueListOwner.Control
			{
				get
				{
					UltraGridBase grid = this.ColumnHeader.Band.Layout.Grid;
					return grid == null ? null : grid.ControlForGridDisplay;
				}
			}

			IUltraControl IValueListOwner.UltraControl
			{
				get
				{
					UltraGridLayout layout = this.ColumnHeader.Layout;

					return layout == null ? null : layout.Grid;
				}
			}

			System.Windows.Forms.Control IValueListOwner.EditControl
			{
				get
				{
					return null;
				}
			}

			System.Windows.Forms.ImageList IValueListOwner.ImageList
			{
				get
				{
					return this.ColumnHeader.Band.Layout.Grid.ImageList;
				}
			}

			ValueListsCollection IValueListOwner.ValueLists
			{
				get
				{
					return null;
				}
			}

			void IValueListOwner.OnListGotFocus()
			{
			}


			void IValueListOwner.ResolveValueListAppearance( ref AppearanceData appData, AppearancePropFlags requestedProps )
			{
				// Text alignment is excluded so the layout's appearance cannot override list item
				// alignment.
				requestedProps &= ~AppearancePropFlags.TextVAlign;
                requestedProps &= ~AppearancePropFlags.TextHAlign;

				ResolveAppearanceContext context = new ResolveAppearanceContext( typeof( Infragistics.Win.UltraWinGrid.UltraGridLayout ),
					requestedProps );

				this.ColumnHeader.Band.Layout.ResolveColors( ref appData, ref context,
					SystemColors.Window, SystemColors.WindowFrame, SystemColors.WindowText, false );

				this.ColumnHeader.Band.Layout.ResolveAppearance( ref appData, ref context );
			}

			System.Drawing.Size IValueListOwner.SizeOfImages
			{
				get
				{
					return new Size( 0, 0 );
				}
			}

			bool IValueListOwner.IsDropDownList
			{
				get
				{
					return true;
				}
			}

			void IValueListOwner.OnCloseUp()
			{
				UltraGridBase grid = ( (IValueListOwner)this ).Control as UltraGridBase;

				if ( null != grid )
				{
					try
					{
						// Assert for UIPermission to avoid a security exception
						// from being thrown by the Focus call.
						//
						if ( DisposableObject.HasSamePublicKey( grid.GetType( ) ) )
						{
							UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
							if ( Utilities.CanAssert )
								perm.Assert( );
						}

						grid.Focus( );
					}
					catch
					{
					}
				}

				if ( null != this.ColumnHeader )
					this.ColumnHeader.InvalidateItem( );

				return;
			}

			void IValueListOwner.OnSelectedItemChanged()
			{
				return;
			}

			Infragistics.Win.UltraWinScrollBar.ScrollBarLook IValueListOwner.ScrollBarLook
			{
				get
				{
					UltraGrid grid = ( (IValueListOwner)this ).Control as UltraGrid;
					UltraGridLayout layout = null != grid ? grid.DisplayLayout : null;					

					return null != layout ? layout.ScrollBarLook : null;
				}
			}

			ScrollBarViewStyle IValueListOwner.ScrollBarViewStyle
			{
				get { return ScrollBarViewStyle.Default; }
			}

            EmbeddableElementDisplayStyle IValueListOwner.DisplayStyle
            {
                get { return EmbeddableElementDisplayStyle.Default; }
            }

			/// <summary>
			/// Shows the custom filter dialog on the given filter. Returns false when cancelled in
			/// the event or closed without OK. The event gets null rows in band-wide mode.
			/// </summary>
			internal static bool ShowCustomFilterDialogHelper( ColumnFilter columnFilter, RowsCollection rows )
			{
				bool retVal = true;
				UltraGridColumn column = columnFilter.Column;
				UltraGridBase grid = column.Layout.Grid;

				CustomRowFiltersDialog customFilterDialog = null;

				try
				{
					customFilterDialog = new CustomRowFiltersDialog( grid );

					customFilterDialog.InitializeDialog( column, columnFilter, rows );


					// fire the before custom dialog event so the user can
					// get a handle to the dialog 
					//
					BeforeCustomRowFilterDialogEventArgs e = new BeforeCustomRowFilterDialogEventArgs(
						column,
						rows == null || RowFilterMode.AllRowsInBand == rows.Band.RowFilterModeResolved ?
							null :
							rows.TopLevelRowsCollection,
						customFilterDialog );

					grid.FireCommonEvent( CommonEventIds.BeforeCustomRowFilterDialog, e );

					if ( !e.Cancel )
					{
						// A handler may already have shown the dialog; then it is not shown again
						// and counts as accepted.
						if ( customFilterDialog.Visible )
						{
							//do nothing, the dialog is already showing
						}
						else
						{
							DialogResult ret;

							if ( grid is UltraGrid )
							{
								ret = customFilterDialog.InternalShowDialog();
							}
							else
							{
								// For non-UltraGrid controls drop-down auto close is suspended
								// while the modal dialog runs, and always resumed.
								try
								{
									DropDownManager.SuspendAutoCloseUp();

									ret = customFilterDialog.InternalShowDialog();
								}
								finally
								{
									DropDownManager.ResumeAutoCloseUp();
								}
							}						

							if (DialogResult.OK == ret)
							{
								// no updating here. click the OK to update							
							}
							else
							{
								retVal = false;
							}
						}
					}
					else
					{
						retVal = false;
					}
				}
				finally
				{
					if ( null != customFilterDialog)
						customFilterDialog.Dispose();

					customFilterDialog = null;
				}				

				return retVal;
			}

			#endregion // IValueListOwner.Members
			
			#region IValueListOwner.OnSelectionChangeCommitted

			void IValueListOwner.OnSelectionChangeCommitted()
			{
				UltraGridBase grid = this.Grid;

				if (grid == null)
					return;

				int selectedIndex = ((IValueList)grid.FilterDropDown).SelectedItemIndex;

				// An index outside the item list leaves the filters unchanged.
				if (selectedIndex < 0 ||
					selectedIndex >= grid.FilterDropDown.ValueListItems.Count)
				{
					// something is very wrong, return
					return;
				}
			
				ValueListItem item = grid.FilterDropDown.ValueListItems[selectedIndex];

				if (this.columnFilters != null)
				{
					string displayText = item.DisplayText;

					string dataValue   = item.DataValue as string;

					// Special items keep their data value text so the comparisons below work
					// whatever their display text is.
					if (dataValue != null && dataValue.Length > 0)
					{
						if ( GridUtils.IsSameString (
							UltraGridBand.FilterAllText,    dataValue) ||
							GridUtils.IsSameString(
							UltraGridBand.FilterBlanks,     dataValue) ||
							GridUtils.IsSameString(
							UltraGridBand.FilterNonBlanks,  dataValue) ||
							GridUtils.IsSameString(
							UltraGridBand.FilterCustomText, dataValue))
						{
							displayText = dataValue;
						}
					}

					// handle null display text
					//
					if (displayText == null)
						displayText = "";

					ColumnFilter origColumnFilter = columnFilters[this.ColumnHeader.Column];

					ProcessColumnFilterSelection( 
						origColumnFilter, 
						rows,
						displayText,
						item is FilterValueListItem ? UltraGridBase.StaticFilterDataObject : item.DataValue
						);
				}

				// Check to see if the dropdown is closed and, if so,
				// invoke the CloseUp method.
				//
				if ( null != grid )
				{
					IValueList filterDropDown = grid.FilterDropDown;
					if ( null != filterDropDown && !filterDropDown.IsDroppedDown )
					{
						((IValueListOwner)this).OnCloseUp();
					}
				}

				if ( null != this.ColumnHeader )
					this.ColumnHeader.InvalidateItem( );
			}

			#endregion //IValueListOwner.OnSelectionChangeCommitted

			private UltraGridBase Grid
			{
				get
				{
					ColumnHeader columnHeader = this.ColumnHeader;

					if (columnHeader == null)
						return null;

					UltraGridBand band = columnHeader.Band;
					
					if (band == null)
						return null;

					UltraGridLayout layout = band.Layout;

					if (layout == null)
						return null;

					return layout.Grid;
				}
			}		
			/// <summary>
			/// Edits a clone and applies it only if accepted, so a cancelled custom dialog leaves
			/// the original filter untouched. Blanks is null, DBNull or empty joined by Or;
			/// non-blanks is the negation joined by And.
			/// </summary>
			internal static void ProcessColumnFilterSelection(
				ColumnFilter	origColumnFilter,
				RowsCollection	rows,
				string			text, 
				object			dataValue
				)
			{				
				// create a copy of the original filter
				ColumnFilter clone	= origColumnFilter.Clone();							
				bool			okToApply = true;
											
				// add the filter condition 
				if ( dataValue is FilterCondition )
				{
					clone.ClearFilterConditions();

					clone.FilterConditions.Add( (FilterCondition)dataValue );
				}
				else if ( dataValue is ColumnFilter )
				{
					clone.InitializeFrom( (ColumnFilter)dataValue );
				}
				else if (dataValue == UltraGridBase.StaticFilterDataObject)
				{					
					if ( GridUtils.IsSameString ( UltraGridBand.FilterAllText, text ) )
					{
						clone.ClearFilterConditions();
					}
					else if( GridUtils.IsSameString ( UltraGridBand.FilterBlanks, text ) )
					{
						clone.ClearFilterConditions();
						clone.FilterConditions.Add(																		
							FilterComparisionOperator.Equals,
							DBNull.Value );

						clone.FilterConditions.Add( FilterComparisionOperator.Equals , null );
						clone.FilterConditions.Add(																		
							FilterComparisionOperator.Equals, "" );

						clone.LogicalOperator = FilterLogicalOperator.Or;					
					}
					else if( GridUtils.IsSameString ( UltraGridBand.FilterNonBlanks, text ) )
					{
						clone.ClearFilterConditions();
						clone.FilterConditions.Add(																		
							FilterComparisionOperator.NotEquals,
							DBNull.Value );

						clone.FilterConditions.Add( FilterComparisionOperator.NotEquals , null );
						
						clone.FilterConditions.Add(																		
							FilterComparisionOperator.NotEquals, "" );						
						clone.LogicalOperator = FilterLogicalOperator.And;									
					}				
					else if ( GridUtils.IsSameString( UltraGridBand.FilterCustomText , text ) )
					{											
						// Show the custom row filter dialog for the current rows collection
						//
						okToApply = RowFilterDropDownOwner.ShowCustomFilterDialogHelper( clone, rows );
					}
					else if ( string.Compare( text, UltraGridBand.FilterErrors, true, System.Globalization.CultureInfo.CurrentCulture ) == 0 )
					{											
						clone.ClearFilterConditions( );
						FilterCondition fc = new DataErrorFilterCondition( true );
						clone.FilterConditions.Add( fc );
						clone.LogicalOperator = FilterLogicalOperator.Or;
					}
					else if ( string.Compare( text, UltraGridBand.FilterNonErrors, true, System.Globalization.CultureInfo.CurrentCulture ) == 0 )
					{											
						clone.ClearFilterConditions( );
						FilterCondition fc = new DataErrorFilterCondition( false );
						clone.FilterConditions.Add( fc );
						clone.LogicalOperator = FilterLogicalOperator.Or;
					}
				}
				else
				{
					clone.ClearFilterConditions();
					clone.FilterConditions.Add( FilterComparisionOperator.Equals, dataValue );
				}

				if ( okToApply )
				{	
					UltraGridBand band = origColumnFilter.Column.Band;
					UltraGridFilterRow filterRow = rows == null ? null : rows.FilterRow;

					// Band-wide filters of a child band are applied without a rows collection so
					// every sibling collection is affected.
					if (!band.IsRootBand &&
						band.RowFilterModeResolved == RowFilterMode.AllRowsInBand)
					{
						UltraGridFilterRow.ApplyNewFiltersHelper(origColumnFilter, clone, filterRow, null);
					}
					else
					{
						UltraGridFilterRow.ApplyNewFiltersHelper( origColumnFilter, clone, filterRow, rows );
					}
				}
			}		
		}

		#endregion // RowFilterDropDownOwner Private Class
	}
}
