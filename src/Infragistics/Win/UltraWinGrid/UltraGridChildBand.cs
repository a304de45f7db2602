using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Represents a child band created as a result of defining Relation objects in the BandsCollection of the parent band
	/// </summary>
	public class UltraGridChildBand : Infragistics.Shared.KeyedSubObjectBase
	{
		#region Member Variables

		private UltraGridBand      band;
		// rows collection that will be used by this child band to contain
		// a collection of UltraGridRow objects
		//
		private RowsCollection     rows;
		
		// parent collection of child bands
		//
		private ChildBandsCollection parentCollection;
        /// <summary>
        /// Both accessible objects are created lazily and then reused.
        /// </summary>
        private System.Windows.Forms.AccessibleObject cardLabelsAccessibilityObject;
        private System.Windows.Forms.AccessibleObject rowsCollectionAccessibilityObject;

		/// <summary>
		/// Child bands start expanded.
		/// </summary>
		private bool expanded = true;

		#endregion // Member Variables
        
		#region Constructor
		internal UltraGridChildBand( ChildBandsCollection parentCollection, UltraGridBand band )
		{
			if ( parentCollection == null )
				throw new ArgumentNullException( Infragistics.Shared.SR.GetString("LE_ArgumentNullException_43") );

			if ( band == null )
				throw new ArgumentNullException( Infragistics.Shared.SR.GetString("LE_ArgumentNullException_44") );

			// set the parent collection
			this.parentCollection = parentCollection;

			// save a reference to the band
			this.band = band;
		}
		#endregion // Constructor

		#region Public Properties
		#region Band

		/// <summary>
		/// A reference to the band object that this child band corresponds to.
		/// </summary>
		public UltraGridBand Band
		{
			get 
			{
				return this.band;
			}
		}
		#endregion // Band


		#region ParentRow
		/// <summary>
		/// Returns the parent row of the band.
		/// </summary>
		public UltraGridRow ParentRow 
		{
			get
			{		
				return this.parentCollection.ParentRow;
			}
		}
		#endregion // ParentRow


		#region Index
		/// <summary>
		/// Returns the index of this child band in its parent collection
		/// </summary>
		public int Index
		{
			get
			{										
				return this.parentCollection.IndexOf( this );			
			}
		}
		#endregion // Index


		#region HaveRowsBeenInitialized
		/// <summary>
		/// Checking this does not force the rows collection to be created, unlike Rows.
		/// </summary>
		internal bool HaveRowsBeenInitialized 
		{
			get
			{
				return this.rows != null;
			}
		}
		#endregion // HaveRowsBeenInitialized


		#region HasRowsBeenAllocated
		internal bool HasRowsBeenAllocated 
		{
			get
			{
				return this.rows != null;
			}
		}
		#endregion // HasRowsBeenAllocated


		#region TopLevelRows

		internal RowsCollection TopLevelRows
		{
			get { return this.Rows.TopLevelRowsCollection;}
		}
		#endregion // TopLevelRows


		#region IsGroupByChildBand

		internal bool IsGroupByChildBand
		{
			get
			{
				// Only bands with group-by sort columns can be group-by child bands.
				if ( this.Band.HasGroupBySortColumns )
				{
					// A group-by child band could also be the next one to UltraGridGroupByRow because
					// the child band's will get indented below the group-by row.
					if ( this.ParentRow.Band != this.Band )
						return this.Band.HasGroupBySortColumns;
						

					// If the parent row is group by row and the child band is the next band after
					// that then return true.
					// 
					if ( this.ParentRow is UltraGridGroupByRow )
					{
						UltraGridGroupByRow parentRowAsGroupByRow = (UltraGridGroupByRow) this.ParentRow;
						int sortedIdx = parentRowAsGroupByRow.Band.SortedColumns.IndexOf( parentRowAsGroupByRow.Column );
						if ( sortedIdx >= 0 )
						{
							UltraGridColumn nextSortedColumn = null;
							// Guards the last sorted column, which has no next column.
							if ( 1 + sortedIdx < parentRowAsGroupByRow.Band.SortedColumns.Count )
								nextSortedColumn = parentRowAsGroupByRow.Band.SortedColumns[1 + sortedIdx];

							// The child band is group-by only when the next sorted column after
							// the parent's also groups.
							if ( null != nextSortedColumn && nextSortedColumn.IsGroupByColumn )
								return true;
						}
					}
				}
				return false;
			}
		}

		
		#endregion // IsGroupByChildBand


		#region Rows

		/// <summary>
		/// Returns a reference to the <see cref="RowsCollection"/> collection for the child band.
		/// </summary>
		/// <remarks>
		/// <para class="body">Each <see cref="UltraGridRow"/> object contains <see cref="UltraGridCell"/> cells. 
		/// Much of the functionality exposed by <b>RowsCollection</b> is available at the <b>UltraGridBand</b> 
		/// level as well. The <b>RowsCollection</b> class, however, provides an easier way to manipulate a 
		/// subset of the rows and to iterate through child bands.</para>
		/// </remarks>
		public RowsCollection Rows
		{
			get
			{
				// Created on first access; DirtyRows makes it populate, then
				// InitializeRowsCollection is raised once for it.
				if(this.rows == null)
				{
					// create the new row collection with the band and the parent row
					// as parameters
					//
					this.rows = new RowsCollection( this.band, this.ParentRow);

					// dirty the row collection so that it will be repopulated
					//
					this.rows.DirtyRows();

					// send the event to the user for row customization
					//
					this.rows.FireInitializeRowsCollection();					
				}

				return this.rows;
			}
		}
		#endregion // Rows

		#region Key

		#region Overrides

		/// <summary>
		/// Returns or sets the unique (within its collection) key associated with this object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Key
		{	
			get
			{
				return this.band.Key;
			}
			set
			{
				// The key always comes from the band and cannot be set.
				throw new NotSupportedException( Shared.SR.GetString("LER_NotSupportedException_345"));
			}
		}

		#endregion // Overrides

		#endregion // Key

		#endregion // Public Properties
		
		#region Protected Members
		#region OnDispose

		/// <summary>	
		/// OnDispose - Disposes of the object.
		/// </summary>
		protected override  void OnDispose()
		{
			// free the row collection object first 
			//
			if ( this.rows != null )
				this.rows.Dispose();

			// Releasing the reference lets a later Rows call create a new collection.
			this.rows = null;

			base.OnDispose();
		}

		#endregion // OnDispose	
		#endregion // Protected Members

        internal AccessibleObject GetAccessibleChild(int index)
        {
            // A collapsed parent row exposes no accessible children.
            if( false == ParentRow.IsExpanded )
                return null;

            // Order must match GetAccessibleChildCount: card labels, then the rows collection,
            // then the card scrollbar; each present item takes one index.
            if (this.CardLabelsAccessibilityObject != null)
            {
                if (index == 0)
                    return this.CardLabelsAccessibilityObject;
                index--;
            }

            if (this.RowsCollectionAccessibilityObject != null)
            {
                if (index == 0)
                    return this.RowsCollectionAccessibilityObject;
                index--;
            }

            AccessibleObject cardScrollbar = this.CardScrollbarAccessibilityObject;
            if (cardScrollbar != null)
            {
                if (index == 0)
                    return cardScrollbar;
                index--;
            }

            return null;
        }

        internal int GetAccessibleChildCount()
        {
            if (false == ParentRow.IsExpanded)
                return 0;

            // Counts the rows collection as always present, although
            // RowsCollectionAccessibilityObject returns null for a hidden band.
            int retVal = 1;

            if (this.CardLabelsAccessibilityObject != null)
                retVal++;

            if (this.CardScrollbarAccessibilityObject != null)
                retVal++;

            return retVal;
        }

        internal AccessibleObject CardLabelsAccessibilityObject
        {
            get
            {
                if (this.band.HiddenResolved == true)
                    return null;

                // Card labels only exist for a card view using the header card style.
                if (false == this.band.CardView ||
                    this.band.CardSettings.StyleResolved != CardStyle.UseHeader)
                    return null;

                if (this.cardLabelsAccessibilityObject == null)
                    this.cardLabelsAccessibilityObject = this.band.Layout.Grid.CreateAccessibilityInstance(new HeadersCollection.HeadersAccessibleObject(this));

                return this.cardLabelsAccessibilityObject;
            }
        }

        internal AccessibleObject CardScrollbarAccessibilityObject
        {
            get
            {
                if (false == this.ParentRow.IsExpanded)
                    return null;

                if (this.band.CardView == false)
                    return null;

                // Finds the scrollbar by searching the current scroll region intersection for this
                // band's card area with the same parent row.
                RowColRegionIntersectionUIElement intersection = this.band.Layout.UIElementInternal.GetDescendant(
                    typeof( RowColRegionIntersectionUIElement ),
                    new object[] { this.band.Layout.ActiveRowScrollRegion, this.band.Layout.ActiveColScrollRegion } ) as RowColRegionIntersectionUIElement;

                if ( null != intersection )
                {
                    foreach ( UIElement element in intersection.ChildElements )
                    {
                        CardAreaUIElement childCardAreaUIElement = element as CardAreaUIElement;
                        if (childCardAreaUIElement != null &&
                            childCardAreaUIElement.Band == this.band &&
                            childCardAreaUIElement.Rows.ParentRow == this.ParentRow)
                            return childCardAreaUIElement.ScrollbarAccessibilityObject;
                    }
                }

                return null;
            }
        }

        internal AccessibleObject RowsCollectionAccessibilityObject
        {
            get
            {
                if (this.band.HiddenResolved == true)
                    return null;

                return this.rowsCollectionAccessibilityObject ??
                    (this.rowsCollectionAccessibilityObject = this.band.Layout.Grid.CreateAccessibilityInstance(this.Rows));
            }
        }

		#region Expanded

		/// <summary>
		/// Determines whether child band is expanded or collapsed.
		/// </summary>
		public bool Expanded
		{
			get { return this.expanded; }
			set
			{
				UltraGrid grid = this.GetGrid( ) as UltraGrid;

				// Expanding needs an UltraGrid to raise events; other grid kinds throw.
				if ( null == grid )
					throw new NotSupportedException( Shared.SR.GetString("LE_NotSupportedException_230") );
				
				if ( this.expanded != value ) 
				{
					// Fire before expanded/collapsed events.
					//
					Infragistics.Win.UltraWinGrid.CancelableChildBandEventArgs e = new CancelableChildBandEventArgs( this );
					if ( value )
						grid.FireEvent( GridEventIds.BeforeChildBandExpanded, e );
					else
						grid.FireEvent( GridEventIds.BeforeChildBandCollapsed, e );

					// A handler cancelling the Before event leaves the value and layout unchanged
					// and skips the After event.
					if ( e.Cancel )
						return;

					// Set the new value.
					//
					this.expanded = value;

					// Dirty any objects that are affected by the property.
					//
					this.DirtyExpandedState( );

					this.NotifyPropChange( PropertyIds.ChildBandExpanded, null );

					// Fire after expanded/collapsed events.
					//										
					Infragistics.Win.UltraWinGrid.ChildBandEventArgs e2 = new ChildBandEventArgs( this );
					if ( value )
						grid.FireEvent( GridEventIds.AfterChildBandExpanded, e2 );
					else
						grid.FireEvent( GridEventIds.AfterChildBandCollapsed, e2 );

				}
			}
		}

		private void DirtyExpandedState( )
		{
			UltraGridRow parentRow = this.ParentRow;
			
			// Dirty the scroll position and the scroll count.
			//
			RowsCollection rows = this.Rows;
			// Reading Rows here creates the collection if it did not exist yet.
			if ( null != rows && null != rows.SparseArray )
			{				
				rows.SparseArray.DirtyScrollCount( );
				rows.MaintainScrollPositionHelper( );
			}

			UltraGridLayout layout = null != this.Band ? this.Band.Layout : null;
			if ( null != layout )
			{
				// Bumping these versions makes the layout and cached cell elements rebuild on the
				// next pass.
				layout.BumpGrandVerifyVersion( );
				layout.BumpCellChildElementsCacheVersion( );
			}
		}

		private UltraGridBase GetGrid( )
		{
			UltraGridBand band = this.band;
			if ( null == band )
				return null;

			UltraGridLayout layout = band.Layout;
			if ( null == layout )
				return null;

			return layout.Grid;
		}

		private ViewStyleBase GetViewStyle( )
		{
			UltraGridBand band = this.band;
			if ( null == band )
				return null;

			UltraGridLayout layout = band.Layout;
			if ( null == layout )
				return null;

			return layout.ViewStyleImpl;
		}

		#endregion // Expanded

		#region CollapsedResolved

		internal bool CollapsedResolved
		{
			get { return ! this.ExpandedResolved; }
		}

		#endregion // CollapsedResolved

		#region ExpandedResolved

		internal bool ExpandedResolved
		{
			get 
			{
				// In group-by sort expanded doesn't get applied.
				//
				return ! this.expanded && this.Rows.IsGroupByRows ? true : this.expanded; 
			}
		}

		#endregion // ExpandedResolved
	}
	
}
