/*
 * Carries the result of hit-testing a header drag: the target grid item, an optional group header,
 * a level, the before/after side, a group-by band and insert index, and the target's bounds. A
 * fresh instance is created for each drag move or drop and handed to the drag strategy to fill.
 * The drag effect then calls SetDropTargetItemBounds before reading IsDropTargetCardLabel, which
 * depends on those bounds. Whether the target is a column or a group is read from the item's
 * SelectChangeType rather than stored separately.
 */
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Contains information about a drop location (Where to drop and how to draw the drag guide).
	/// </summary>
	internal class DropLocationInfo
	{
		protected GridItemBase gridItem;
		protected GroupHeader groupHeader;
		protected int level;
		protected DropLocation dropLocation;
		protected UltraGridBand groupByBand; 
		/// <summary>
		/// Stays -1 until a strategy assigns an insert position.
		/// </summary>
		protected int groupBySortedColsInsertIndex = -1;

		/// <summary>
		/// The bounds of the item that we are dragging onto.
		/// </summary>
		private System.Drawing.Rectangle dropTargetItemBounds = System.Drawing.Rectangle.Empty;		


		/// <summary>
		/// Constructor for a valid drop location info
		/// </summary>
		internal DropLocationInfo() 
		{
			gridItem = null;
			groupHeader = null;
			level = -1;
			groupByBand = null;

		}

		internal GridItemBase GridItem
		{
			get
			{
				return gridItem;
			}

			set
			{
				gridItem = value;
			}
		}

		internal int Level
		{
			get
			{
				return level;
			}
			set
			{
				level = value;
			}
		}


		internal UltraGridBand GroupByBand
		{
			get { return groupByBand;	}
			set	{ groupByBand = value; }
		}

		internal int GroupBySortedColsInsertIndex
		{
			set
			{
				groupBySortedColsInsertIndex = value;
			}
			get { return groupBySortedColsInsertIndex;	}
		}

		internal ColumnHeader ColumnHeader
		{
			get 
			{
				if (this.IsDropTargetColumn)
					return (ColumnHeader)this.gridItem;

				return null;
			}
		}

		/// <summary>
		/// Resolved in this order: the target item when it is a group header, then an explicitly
		/// set group header, then the group that the target column resolves to. The setter only
		/// feeds the second step.
		/// </summary>
		internal GroupHeader GroupHeader
		{
			get 
			{ 
				if (this.IsDropTargetGroup)
					return (GroupHeader)this.gridItem;

				if (this.groupHeader != null)
					return this.groupHeader;

				if ( this.IsDropTargetColumn )
				{
					UltraGridGroup group = this.ColumnHeader.Column.GroupResolved;
					if ( null != group )
						return group.Header;
				}
				
				return  null;
			}
			set { this.groupHeader = value; }
		}

        /// <summary>
        /// Prefers the column header and falls back to GroupHeader when the target is not a column.
        /// </summary>
        internal HeaderBase Header
        {
            get
            {
                HeaderBase header = ColumnHeader;
                 if ( null == header )
                    header = GroupHeader;

                 return header;
            }
        }

		internal DropLocation DropLocation
		{
			get
			{
				return this.dropLocation;
			}

			set
			{
				this.dropLocation = value;
			}
		}

		/// <summary>
		/// Sets the bounds of the item that we are dragging onto.
		/// </summary>
		/// <param name="rect"></param>
		internal void SetDropTargetItemBounds( System.Drawing.Rectangle rect )
		{
			this.dropTargetItemBounds = rect;
		}


        internal bool IsDropTargetCardLabel
        {
            get
            {
                // Only a column target in a card-view band qualifies, and only when the stored
                // target bounds do not overlap the group-by box.
                if ( !this.IsDropTargetColumn || this.ColumnHeader == null )
                    return false;

                UltraGridColumn column = this.ColumnHeader.Column;

                if ( column.Band.CardView )
                {
				    GroupByBox groupByBox = column.Band.Layout.HasGroupByBox ? column.Band.Layout.GroupByBox : null;
				    if ( groupByBox != null )
				    {
					    UIElement groupByBoxElement = groupByBox.UIElement;
					    if ( groupByBoxElement != null )
					    {
						    System.Drawing.Rectangle cardLabelRect = groupByBoxElement.Rect;
						    if ( cardLabelRect.IntersectsWith( this.dropTargetItemBounds ) )
							    return false;
					    }
				    }

                    return true;
                }

                return false;
            }
        }
    		
        internal bool			IsDropTargetColumn
		{
			get
			{
				if (this.gridItem != null && SelectChange.Col ==  this.gridItem.SelectChangeType)
					return true;

				return false;
			}
		}

		internal bool IsDropTargetGroup
		{
			get
			{
				if ( null != this.gridItem && SelectChange.Group == this.gridItem.SelectChangeType )
					return true;

				return false;
			}
		}

		/// <summary>
		/// A null target item is read as a drop onto an empty level.
		/// </summary>
		internal bool IsDropTargetEmptyLevel
		{
			get
			{
				if (this.gridItem == null)
					return true;
				else
					return false;
			}
		}


	}

    
}
