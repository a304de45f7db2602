using System;
using System.Collections;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using ApplicationException = System.ApplicationException;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// A collection of RowScrollRegion objects.
    /// </summary>
    /// <seealso cref="RowScrollRegion"/>
    [Serializable()]
    public sealed class RowScrollRegionsCollection : Infragistics.Win.UltraWinGrid.ScrollRegionsCollectionBase, System.Runtime.Serialization.ISerializable
    {
        private bool metricsDirty;
        private bool initializingMetrics;
        private int initialCapacity;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the RowScrollRegionsCollection class.
        /// </summary>
        /// <param name="layout">The layout this collection belongs to.</param>
        public RowScrollRegionsCollection(UltraGridLayout layout)
            : base(layout)
        {
        }

        #endregion Constructors

        #region Add

        /// <summary>
        /// Adds a new RowScrollRegion to the collection
        /// </summary>
        /// <param name="obj">The RowScrollRegion to be added</param>
        /// <returns>An int indicating the index to which the RowScrollRegion was added</returns>
        /// <seealso cref="RowScrollRegion"/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public int Add(object obj)
        {
            if (null == obj)
                throw new ArgumentNullException();

            if (false == (obj is RowScrollRegion))
                throw new ArgumentException(SR.GetString("LE_ArgumentException_254"));


            // can't add one that is already in another collection (must Remove first)
            // 
            if (((RowScrollRegion)obj).Collection != null)
                throw new NotSupportedException();

            ((RowScrollRegion)obj).InitCollection(this);

            return this.AddScrollRegionHelper((RowScrollRegion)obj);
        }

        #endregion Add

        /// <summary>
        /// Gets a value indicating whether the collection is read only.
        /// </summary>
		public override bool IsReadOnly
		{
			get{ return true; }
		}

		/// <summary>
		/// Returns the RowScrollRegion at the specified index.
		/// </summary>
        /// <seealso cref="RowScrollRegion"/>
        public RowScrollRegion this[int index]
		{
			get {return (RowScrollRegion)List[index]; }
		}

		/// <summary>
		/// Populates a <b>SerializationInfo</b> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The <see cref="StreamingContext"/> for this serialization.</param>
		[SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Utils.SerializeProperty( info, "Count", this.Count );

			for ( int i = 0; i < this.Count; i++ )
				Utils.SerializeProperty( info, i.ToString(), this[i] );

			this.SerializeTag( info );
		}

        internal void InitializeFrom(RowScrollRegionsCollection source, PropertyCategories propertyCategories)
        {
            if (source.ShouldSerializeTag())
                this.tagValue = source.Tag;

            // Extra regions are disposed from the end, or new ones added, until the count equals
            // the source's. Then each region copies its counterpart at the same index.
            int difference = this.Count - source.Count;

            if (difference > 0)
            {
                for (int i = this.Count; i > source.Count; i--)
                {
                    this[i - 1].Dispose();
                    this.InternalRemove(i - 1);
                }
            }

            if (difference < 0)
            {
                for ( int i=this.Count; i < source.Count; i++ )
                {
                    RowScrollRegion rowScrollRegion = new RowScrollRegion( this );
                    this.AddScrollRegionHelper( rowScrollRegion );
                }
            }

            for ( int i=0; i < this.Count; i++ )
                this[i].InitializeFrom( source[i] );
        }

        internal RowScrollRegionsCollection Clone()
        {
            RowScrollRegionsCollection collection =
                new RowScrollRegionsCollection( this.Layout );

            for ( int i=0; i < this.Count; i++ )
            {
                // The copies are added through AddScrollRegionHelper, so the clone's change
                // handler is wired to each of them.
                RowScrollRegion rowScrollRegion = new RowScrollRegion( collection );
                rowScrollRegion.InitializeFrom( this[i] );
                collection.AddScrollRegionHelper( rowScrollRegion );
            }

            return collection;
        }

        private int AddScrollRegionHelper(RowScrollRegion rsr)
        {
            rsr.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
            int index = this.InternalAdd(rsr);
            return index;
        }

        /// <summary>
        /// Resets the collection to its default state.  This removes all visible row scroll regions except for the first row scroll region, which is reset to its default state.
        /// </summary>
        public void Clear()
        {

            // First clear event handlers so the we don't dirty the grid for
            // each row scroll region removed.
            // 
			using ( RowScrollRegionEnumerator regions = this.GetEnumerator() )
			{
				while ( regions.MoveNext() )
				{
					RowScrollRegion region = regions.Current;
					region.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
					region.Dispose();
				}
			}

			// The metrics are marked dirty so the next InitializeMetrics regenerates the visible
			// rows.
			this.InternalClear();
			this.metricsDirty = true;
		}


		/// <summary>
		/// Entries are read in whatever order they were stored, and each region is added as it
		/// appears. Count only raises the initial capacity, so a wrong Count cannot drop regions.
		/// </summary>
		private RowScrollRegionsCollection( System.Runtime.Serialization.SerializationInfo info, StreamingContext context )
		{
			SerializationInfoEnumerator siter = info.GetEnumerator();

			while ( siter.MoveNext() )
			{
				System.Runtime.Serialization.SerializationEntry entry = siter.Current;

				if ( entry.ObjectType == typeof( RowScrollRegion )  )
				{
					RowScrollRegion scrollRegion = (RowScrollRegion)Utils.DeserializeProperty( entry, typeof( RowScrollRegion ), null );

					if ( null != scrollRegion )
						// Note: The layout has not been set yet, so we cannot call Add, we must call InternalAdd w/ out dirtying the grid.
						this.InternalAdd( scrollRegion );
				}
				else
				{
                    switch ( entry.Name )
					{
						case "Count":
							this.initialCapacity = Math.Max( this.initialCapacity, (int)Utils.DeserializeProperty( entry, typeof( int ), this.initialCapacity ) );
							break;
						case SubObjectBase.TagSerializationName:
							this.DeserializeTag( entry );
							break;
						default:
							// Ignore any unrecognized settings, for backwards compatibility.
							break;
					}
				}
			}
		}

        /// <summary>
        /// Regions that were deserialized have no collection or handlers yet, so both are wired
        /// here once the layout is known.
        /// </summary>
        internal void InitLayout(UltraGridLayout layout)
        {
            this.Layout = layout;

            for (int i = 0; i < this.Count; i++)
            {
                this[i].InitCollection(this);
                this[i].SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
            }
        }

        #region InitialCapacity

        /// <summary>
        /// Returns the initial capacity of the collection.
        /// </summary>
        protected override int InitialCapacity
		{
			get { return this.initialCapacity;  }
		}

        #endregion InitialCapacity

        internal bool AreCardsInView
		{
			get
			{
				// Quick check to see if any bands are card view
				//
				bool bandsInCardView = false;
				// Checking the bands first avoids asking every region when no visible band is in
				// card view.
				for ( int i = 0; i < this.Layout.SortedBands.Count; i++ )
				{
					if ( this.Layout.SortedBands[i].HiddenResolved == false &&
						this.Layout.SortedBands[i].CardView )
					{
						bandsInCardView = true;
						break;
					}
				}

				if ( bandsInCardView )
				{
					for ( int i = 0; i < this.Count; i ++ )
					{
						// if there is a region with an active card then we can exit
						//
						if ( this[i].AreCardsInView( false ) )
							return true;
					}
				}
				return false;
			}
		}

		protected override void OnDispose()
		{
			this.Clear();
		}

		public bool IsSplitBoxVisible
		{
			get
			{
				// The split box is hidden once the layout's maximum number of regions has been
				// reached.
				if ( this.Count >= this.Layout.MaxRowScrollRegions )
					return false;

				return true;
			}
		}

        internal override bool AreScrollbarsVisible(ScrollbarVisibility assumeColScrollbarsVisible)
        {
            for (int i = 0; i < this.Count; i++)
            {
                RowScrollRegion scrollRegion = this[i];

                if (scrollRegion != null && scrollRegion.WillScrollbarBeShown(assumeColScrollbarsVisible))
                    return true;
            }

            return false;
        }

        internal void OnSplitBoxDrop(Point point)
        {
			int splitterbarHeight = this.Layout.RowScrollRegionSplitterBarHeightResolved;

            using ( RowScrollRegionEnumerator regions = this.GetEnumerator() )
            {
                while ( regions.MoveNext() )
                {
                    RowScrollRegion rsr = regions.Current;

					// A split happens only when the drop point is more than a splitter bar's
					// height inside a region. Failures from Split, such as a cancelled event, are
					// ignored.
					if ( point.Y > ( rsr.Origin + splitterbarHeight) &&
						point.Y < (rsr.Origin + rsr.Extent - splitterbarHeight))
					{
						try
						{
							rsr.Split(point.Y - rsr.Origin);
						}
						catch
						{
						}
						// At most one region is split per drop.
						break;
					}
                }
            }
        }

        internal void OnResize(RowScrollRegion rsr, int deltaY)
        {
            int splitterbarHeight = this.Layout.RowScrollRegionSplitterBarHeightResolved;

			RowScrollRegion nextRegion;
			// Without a cancel the new height is rsr.Extent + deltaY; e.g. an extent of 120
			// dragged by -30 gives 90, and the new end is Origin + 90.
			int newExtent = rsr.Extent + deltaY;
			int newEnd = rsr.Origin + newExtent;

			nextRegion = this.GetNextVisibleRegion( rsr, false);

            RowScrollRegion dyingRSR = null;
            RowScrollRegion grower = null;

			//To indicate shrinkage past exceeds 2 pixels
            if (newExtent < 2)
            {
                dyingRSR = rsr;
                grower = nextRegion;
            }


            else if (nextRegion != null && newEnd >= nextRegion.Origin + nextRegion.Extent - splitterbarHeight)
            {
				// A Fixed next region is not absorbed. This region is removed and nothing grows,
				// since grower stays null.
				if (SizingMode.Fixed == nextRegion.SizingMode)
				{
					dyingRSR = rsr;
				}
				else 
				{
					// The next region is removed and this one grows
					dyingRSR = nextRegion;
					grower = rsr;
				}
            }

            else
            {
                grower = rsr;
            }



            // When merging, the survivor spans both regions plus the splitter bar between them and
            // starts at the smaller of the two origins.
            if ( dyingRSR != null )
            {
				int newOrigin = dyingRSR.Origin;

				// determine Origin
				if( grower != null  &&  grower.Origin < newOrigin )
					newOrigin = grower.Origin;

				// determine Extent
				if ( grower != null )
					newExtent = rsr.Extent + nextRegion.Extent + splitterbarHeight;
            
                this.Remove( dyingRSR );

                // Return if the region was not removed
                int leftOver = this.IndexOf( dyingRSR );

                if ( leftOver >= 0 )
                    return;

                if ( grower != null )
                    grower.SetOriginAndExtent( newOrigin, newExtent );

				this.Layout.UpdateUIElementRect();
            }
            else
            {
				if( grower != null )
                    this.SetExtent( grower, newExtent );
            }
        }

		internal bool MetricsDirty	{ get { return this.metricsDirty; } }

		internal bool InitializingMetrics
		{
			get { return this.initializingMetrics; }
		}

		internal void InitializeMetrics()
		{
			if (!this.metricsDirty)
				return;

			this.metricsDirty = false;

			try
			{
				// InitializingMetrics lets regions tell that a regeneration is in progress. The
				// finally block clears it even if a region throws.
				this.initializingMetrics = true;
				for (int i = 0; i < this.Count; i++)
				{
					this[i].RegenerateVisibleRows();
				}
			}
			finally
			{
				this.initializingMetrics = false;
			}

			// Reposition the editor of the cell in edit mode after the visible rows were regenerated.
			//
			if ( null != this.Layout.ActiveCell &&
				this.Layout.ActiveCell.IsInEditMode )
			{
				try
				{
					if ( null != this.Layout.ActiveCell )
						this.Layout.ActiveCell.RepositionTextBoxCtl();
				}
				catch ( Exception )
				{
				}
			}
		}
		

		internal override void CheckIfSizeChanged()
		{
			for (int i = 0; i < this.Count; i++)
			{
				this[i].CheckIfSizeChanged();
			}
		}

        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // This just provides a notification pass-through.
            // Note that we don't intercept Add, Remove, or Clear notifications - those
            // are notified directly.
            //
            this.NotifyPropChange(PropertyIds.RowScrollRegion, propChange);

            // Only the property IDs listed below dirty the grid element. Every change is still
            // passed on above.
            if (propChange.PropId is PropertyIds)
            {
                switch ((PropertyIds)propChange.PropId)
                {
                    // Make sure that scrolling changes, as well as a change to Hidden,
                    // dirty the grid element.
                    //
                    case PropertyIds.Scrollbar:
                    case PropertyIds.Hidden:
                    case PropertyIds.Remove:
                        this.Layout.DirtyGridElement();
                        break;
                }
            }
        }

        internal override void InitFirstRegion()
        {
            if (this.Count < 1)
            {
                // Note: The layout has not been set yet, so we cannot call Add, we must call InternalAdd w/ out dirtying the grid.
                RowScrollRegion defaultRegion = new RowScrollRegion(this);

                // This adds to the list directly, without the notifications and grid dirtying of
                // Add.
                this.List.Add(defaultRegion);

                defaultRegion.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
            }
        }

		internal void InternalInsert( RowScrollRegion rsr, int insertAt )
		{
			this.InternalInsert( insertAt, rsr );

			rsr.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

			this.metricsDirty = true;
		}

		internal RowScrollRegion GetNextVisibleRegion( RowScrollRegion startRegion, bool wrap )
		{
			RowScrollRegion nextRegion = null;

			if ( this.Count < 1 )
				return null;

			// The loop walks backwards, so nextRegion holds the nearest visible region after the
			// current index. Reaching startRegion returns it, or with wrap it keeps going to the
			// first visible region from the top.
			for ( int i=this.Count - 1; i >= 0; i-- )
			{
				if( startRegion == this[i] )
				{
					// With wrap, a null at startRegion means nothing visible follows it, so the
					// loop continues and ends with the first visible region overall, which may be
					// startRegion itself.
					if ( nextRegion != null || !wrap )
						return nextRegion;
				}

				if ( false == this[i].Hidden )
					nextRegion = this[i];
			}

			return nextRegion;
		}

		internal RowScrollRegion GetPreviousVisibleRegion( RowScrollRegion startRegion, bool wrap )
		{
			RowScrollRegion prevRegion = null;

			if ( this.Count <= 0 )
				return null;

			// This mirrors GetNextVisibleRegion. Walking forward, prevRegion is the nearest
			// visible region before the current index.
			for ( int i=0; i < this.Count; i++ )
			{
				if( startRegion == this[i] )
				{
					if ( prevRegion != null || !wrap )
						return prevRegion;
				}

				if ( false == this[i].Hidden )
					prevRegion = this[i];
			}

			return prevRegion;
		}

		internal void SetExtent( RowScrollRegion rsr, int newExtent )
		{
			// BeforeRowRegionSize / BeforeRowRegionSplit
			//
			UltraGrid grid = this.Layout.Grid as UltraGrid;
			// Resizing while a size or split event is being handled would re-enter that event, so
			// it is refused.
			if ( grid != null && 
				( grid.EventManager.InProgress( GridEventIds.BeforeRowRegionSize )
				   || grid.EventManager.InProgress( GridEventIds.BeforeRowRegionSplit ) ) )
			   throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_256"));

			RowScrollRegion otherRsr;
			// The space for the new extent comes from the next visible region, so a region with no
			// visible region after it cannot be resized.
			otherRsr = this.GetNextVisibleRegion( rsr, false);

			if( otherRsr == null)
				// This really is a response to trying to set the extent for an unexpected region
				//
				throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_61"));

			int currentOrigin = rsr.Origin;
			int currentExtent = rsr.Extent;
			int currentOriginOtherRsr = otherRsr.Origin;
			int currentExtentOtherRsr = otherRsr.Extent;

			if (newExtent < 0)
				throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_256"));

			// The next region must keep at least a horizontal scrollbar's height. For example,
			// extents of 100 and 80 with a 17-pixel bar allow at most 163. The cap is skipped when
			// that sum is not positive.
			int height     = (null != this.Layout) ? this.Layout.HorizontalScrollBarHeightResolved : ScaledSystemInformation.GetHorizontalScrollBarHeight(null);
			int maxExtent = currentExtent + currentExtentOtherRsr - height;

			if ( newExtent > maxExtent && maxExtent > 0 )
				newExtent = maxExtent;

			if ( newExtent < 0 )
				newExtent = 0;

			// The next region moves and shrinks by the same delta, so the combined height of the
			// two regions never changes.
			int delta = newExtent - currentExtent;
			rsr.SetOriginAndExtent( currentOrigin, newExtent );
			// The new sizes are applied before the event fires so handlers see them. They are
			// rolled back to the saved values if the event is cancelled.
			otherRsr.SetOriginAndExtent( currentOriginOtherRsr + delta, currentExtentOtherRsr - delta );

			// BeforeRowRegionSize / BeforeRowRegionSplit
			//
			if ( null != grid )
			{
				BeforeRowRegionSizeEventArgs args = new BeforeRowRegionSizeEventArgs( rsr, otherRsr );
				
				grid.FireEvent( GridEventIds.BeforeRowRegionSize, args );

				if (args.Cancel)
				{
					rsr.SetOriginAndExtent(currentOrigin, currentExtent);
					otherRsr.SetOriginAndExtent(currentOriginOtherRsr, currentExtentOtherRsr);
				}
			}

			this.Layout.DirtyGridElement();

			// Update scrollbar positions for these 2 regions
			//
			rsr.PositionScrollbar(true);
			otherRsr.PositionScrollbar(true);

			this.metricsDirty = true;
		}

		/// <summary>
		/// Removes the specified region from the collection.
		/// </summary>
		/// <param name="rsr">The region to be removed</param>
		public void Remove(RowScrollRegion rsr)
		{
			UltraGrid grid = this.Layout.Grid as UltraGrid;

			if ( null == grid )
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_257") );

			// The last region can never be removed, so the collection always keeps at least one
			// region.
			if ( this.Count < 2 )
			throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_258") );
			int index = this.IndexOf( rsr );

			// A region not in the collection skips the event and disposal, but the removal, the
			// dirtying and the notification still run.
			if ( index >= 0 )
			{
				BeforeRowRegionRemovedEventArgs args = new BeforeRowRegionRemovedEventArgs( rsr );
				grid.FireEvent( GridEventIds.BeforeRowRegionRemoved, args );

				if ( args.Cancel )
					return;

				// Unhooking before Dispose keeps the disposal from raising change notifications
				// through this collection.
				rsr.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
                
				//  no need to raise the global events
				rsr.Dispose();
			}
			base.InternalRemove(rsr);

			this.metricsDirty = true;

			if (this.Layout != null)
			{
				this.Layout.DirtyGridElement(true);
				this.Layout.UIElementInternal.VerifyChildElements(true);
			}

			this.NotifyPropChange( PropertyIds.Remove );
		}

		/// <summary>
		/// Resets the first RowScrollRegion's properties to their default values and removes all remaining RowScrollRegions
		/// </summary>
        public override void Reset()
		{
			base.Reset( );

			// Start at the end, and work toward index 0, leaving the first region in place
			//
			for ( int i = List.Count - 1; i > 0; i-- )
			{
				RowScrollRegion rsr = (RowScrollRegion)List[i];				
				rsr.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				rsr.Dispose();
				base.InternalRemove(rsr);
			}

			this.metricsDirty = true;
			this.NotifyPropChange( PropertyIds.Remove );
		}

        internal RowScrollRegion DefaultActiveRegion
        {
            get 
            {
				if (this.Count < 1)
					return null;

				for (int i = 0; i < this.Count; i++)
				{
					RowScrollRegion hr = this[i];
					if (!hr.Hidden)
						return hr;
				}
				return null;
			}
		}

		internal void OnRowDeleted( UltraGridRow deletedRow )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				if ( this[i].FirstRow == deletedRow )
				{
					// The region's first row is gone, so its visible rows are rebuilt and its
					// scroll position goes back to the beginning.
					this[i].SetDestroyVisibleRows(true, true);
				}
			}
		}

		internal void ResetFirstRowIfDescendantOf( RowsCollection rows )
		{
			// Go through the region collection.
			for ( int i = 0; i < this.Count; i++ )
			{
				RowScrollRegion rsr = this[i];

				UltraGridRow firstRow = rsr.FirstRow;

				if ( firstRow == null )
					continue;


				// The first row's ancestors are walked so that a region showing a row under the
				// cleared collection also moves to the collection's first visible row.
				while ( firstRow != null )
				{
					// If a rows collection was cleared then reset the FirstRow
					// to the first row in the collection
					//
					if ( firstRow.ParentCollection == rows )
					{
						rsr.SetFirstRow( rows.GetFirstVisibleRow() );
						break;
					}

					// Check the next parent
					//
					firstRow = firstRow.ParentRow;
				}
			}
		}

		// Marks the visible rows of every region to be regenerated
		// when appropriate.

		internal void DirtyAllVisibleRows()
		{
			this.DirtyAllVisibleRows( false );
		}
		
		internal void DirtyAllVisibleRows( bool setScrollToBeginning )
		{
			for ( int i = 0; i < this.Count; i ++ )
				this[i].SetDestroyVisibleRows( true, setScrollToBeginning );
		}
		
		internal void VerifyAllScrollbarPositions()
		{
			for ( int i = 0; i < this.Count; i ++ )
				this[i].PositionScrollbar( true );
		}

		/// <summary>
		///  Returns a typed enumerator.
		/// </summary>
		public RowScrollRegionEnumerator GetEnumerator()
		{
			return new RowScrollRegionEnumerator(this);
		}

		/// <summary>
		/// Copies the contents of the collection to the given array.
		/// </summary>
		public void CopyTo( RowScrollRegion[] array, int index)
		{
			base.CopyTo (array, index );
		}
		/// <summary>
		/// Type-specific enumeration class, used by RowScrollRegionsCollection.GetEnumerator.
		/// </summary>
		public class RowScrollRegionEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
		{

			/// <summary>
			/// Initializes a new RowScrollRegionEnumerator.
			/// </summary>
			/// <param name="rowScrollRegions">The collection to be enumerated.</param>
			public RowScrollRegionEnumerator(RowScrollRegionsCollection rowScrollRegions) : base (rowScrollRegions)
			{
			}

			/// <summary>
			/// Gets the current element in the collection.
			/// </summary>
			public RowScrollRegion Current
			{
				get { return (RowScrollRegion)((IEnumerator)this).Current; }
			}
		} 
	}
}
