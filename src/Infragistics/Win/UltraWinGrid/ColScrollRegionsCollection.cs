using System;
using System.Security;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Drawing ;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

#region Nested type: ColScrollRegionEnumerator

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Represents a strongly typed collection of <see cref="Infragistics.Win.UltraWinGrid.ColScrollRegion"/> objects.
	/// </summary>
	/// <remarks>
	/// <p class="body">The ColScrollRegionsCollection contains methods to enumerable,
	/// create, add and split <see cref="ColScrollRegion"/>s.</p>
	/// <seealso cref="Infragistics.Win.UltraWinGrid.ColScrollRegion"/>
	/// <seealso cref="Infragistics.Win.UltraWinGrid.ColScrollRegionsCollection"/>
	/// <seealso cref="RowScrollRegionsCollection"/>
	/// <seealso cref="RowScrollRegion"/>    
	/// </remarks>
	[Serializable , TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class ColScrollRegionsCollection :
		ScrollRegionsCollectionBase ,
		ISerializable
	{
		/// <summary>
		/// A class to provide an enumerator interface for iterating the ColScrollRegionsCollection.
		/// </summary>
		public class ColScrollRegionEnumerator : DisposableObjectEnumeratorBase
		{

			/// <summary>
			/// Gets the current ColScrollRegion in the ColScrollRegionsCollection
			/// </summary>
			/// <remarks>
			/// <p class="note"><b>Note</b>: This method must be called while the enumerator is pointing to a valid element.</p>
			/// </remarks>
			public ColScrollRegion Current { get { return (ColScrollRegion)((System.Collections.IEnumerator)this).Current; } } 


			/// <summary>
			/// Constructor for <see cref="ColScrollRegionEnumerator"/>
			/// </summary>
			/// <param name="colScrollRegions">The collection being enumerated.</param>
			public ColScrollRegionEnumerator(ColScrollRegionsCollection colScrollRegions) : base(colScrollRegions) {}



		}
		#endregion	//	Nested type: ColScrollRegionEnumerator 

		/// <summary>
		/// Set whenever the regions change; InitializeMetrics does nothing while it is false.
		/// </summary>
		private bool metricsDirty;
		/// <summary>
		/// True only while InitializeMetricsHelper runs, so a nested InitializeMetrics call returns
		/// at once.
		/// </summary>
		private bool initializingMetrics;

		internal ColScrollRegionsCollection(UltraGridLayout layout) : base(layout)
		{

		}


		#region Add

		/// <summary>
		/// Not used - Adds an object to the end of the collection
		/// </summary>
		/// <param name="obj">The object to add to the end of the collection.</param>
		[ EditorBrowsable ( EditorBrowsableState.Never ), Browsable( false ) ]
		public int Add(object obj)
		{
			// The object is rejected if it is null, is not a ColScrollRegion, or already belongs
			// to a collection; only then is it bound to this one.
			if (obj == null)
				throw new System.ArgumentNullException ();

			if ( !(obj is ColScrollRegion) )
				throw new System.ArgumentException( Shared.SR.GetString("LE_ArgumentException_58") );

			if (((ColScrollRegion)obj).Collection != null)
				throw new System.NotSupportedException();
            
			((ColScrollRegion)obj).InitCollection( this );

			return this.AddScrollRegionHelper( (ColScrollRegion)obj );
		}

		#endregion // Add

		#region IsReadOnly

		/// <summary>
		/// Returns true if this collection is read-only.
		/// </summary>
		public override bool IsReadOnly
		{
			// Callers cannot change the list directly; regions are added and removed only through
			// the members of this class.
			get{ return true; }
		}
		#endregion // IsReadOnly
		
		#region Indexer

		/// <summary>
		/// The Indexer for the ColScrollRegionsCollection.
		/// </summary>
		public ColScrollRegion this[int index]
		{
			get
			{ 
				return (ColScrollRegion)this.List[index];
			}
		}

		#endregion // Indexer

		#region Clear

		public void Clear()
		{
			// Each region is unhooked before it is disposed, so a disposed region cannot raise
			// property changes into this collection.
			foreach (ColScrollRegion csr in this)
			{
                csr.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				csr.Dispose();
			}
			// Call the base class method directly instead of going
			// thru the list.
			//
			this.InternalClear( );

			// Make sure metrics are recalulated
			// 
			this.metricsDirty = true;
		}

		#endregion // Clear

		#region Clone

		internal ColScrollRegionsCollection Clone()
		{
			// Each new region is built against the new collection and then copied from the matching
			// source region, so the clone keeps the same count and order.
			ColScrollRegionsCollection newColScrollRegions = new ColScrollRegionsCollection(this.Layout);

			for (int i = 0; i < this.Count; i++)
			{
				ColScrollRegion newRegion = new ColScrollRegion( newColScrollRegions ) ;
				newRegion.InitializeFrom( this[i] );
				newColScrollRegions.AddScrollRegionHelper(newRegion);
			}
			return newColScrollRegions;		
		}


		#endregion // Clone

		#region AddScrollRegionHelper

		private int AddScrollRegionHelper( ColScrollRegion csr )
		{
			// Hook up event to monitor propertychanges
			//
            csr.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );			
			// The handler is hooked before the region is added, so every region in the list is
			// already being listened to.
			int i = this.InternalAdd( csr );
			
			
			return i;
		}

		#endregion // AddScrollRegionHelper

		#region InitLayout

		internal void InitLayout(UltraGridLayout layout)
		{
			this.Layout = layout;

			for (int i = 0; i < this.Count; i++)
			{
				// A collection built without a layout (as after deserialization) gets its layout
				// here; its regions are then rebound and hooked up.
				this[i].InitCollection( this );
                this[i].SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
			}
		}
		#endregion // InitLayout

		#region OnDispose


		/// <summary>
		/// Called when the collection is disposed. This method also disposes all items in the collection.
		/// </summary>
		protected override void OnDispose()
		{
			// Call Clear to destroy all items in the collection
			// 
			this.Clear();
		}

		#endregion // OnDispose

		#region IsSplitBoxVisible

		public bool IsSplitBoxVisible
		{
			get
			{
				// The split box stays shown only while another region can still be added under the
				// layout's maximum.
				return this.Count < this.Layout.MaxColScrollRegions;
			}
		}

		#endregion // IsSplitBoxVisible

		#region GetRegionFromOrigin

		internal ColScrollRegion GetRegionFromOrigin(int origin)
		{
			ColScrollRegion retRegion = null;

			// The origin is converted through the grid's zoom before it is compared with the
			// region bounds.
			origin = Utilities.GetZoomedValue( origin, this.Layout.Grid, true );

			// Both edges are inclusive, so a point on a shared boundary goes to the earlier
			// region.
			for (int i = 0; i < this.Count && null == retRegion; i++)
			{
				ColScrollRegion csr = this[i];

				if ( null != csr )
					if ( csr.SafeOrigin <= origin && csr.SafeOrigin + csr.ClippedExtent >= origin )
						retRegion = csr;
			}

			return retRegion;
		}
		#endregion // GetRegionFromOrigin

		#region AreScrollbarsVisible

		internal override bool AreScrollbarsVisible( ScrollbarVisibility assumeColScrollbarsVisible )
		{
			for (int i = 0; i < this.Count; i++)
			{
				ColScrollRegion csr = this[i];
				if ( null != csr && csr.WillScrollbarBeShown( assumeColScrollbarsVisible ) )
					return true;
			}
			return false;
		}
		#endregion // AreScrollbarsVisible

		#region OnSplitBoxDrop

		internal void OnSplitBoxDrop(Point point)
		{
			// Read the splitter bar width instead of scroll arrow width
			//
			int boxWidth = this.Layout.ColScrollRegionSplitterBarWidthResolved;
			
			// A drop that lands within one splitter-bar width of either edge of a region is
			// ignored.
			foreach (ColScrollRegion csr in this)
			{
				// If the drop point is on or near the boundaries of the
				// scroll regions or not over a scroll region at all
				// then we should simply skip over.
				//
				if ( point.X > csr.Origin + boxWidth &&
					point.X < csr.Origin + csr.Extent - boxWidth )
				{
					try
					{
						// The split position is relative to the region's own origin.
						csr.Split( point.X - csr.Origin );
						// We have found the scroll regions. If the split min extent check
						// fails in the Split, we should simply abort the operation instead
						// of trying other scroll regions as there aren't any other scroll
						// regions to try.
						//
						return;
					}
					catch
					{
						// Any failure in Split, such as the minimum-extent check, ends the drop
						// quietly instead of letting it propagate.
						return;
					}
				}
			}
		}
		#endregion // OnSplitBoxDrop

		#region OnResize

		internal void OnResize( ColScrollRegion csr, int deltaX )
		{
			// Read the splitter bar width instead of scroll arrow width
			//
			int boxWidth = this.Layout.ColScrollRegionSplitterBarWidthResolved;

			// csrOrigin is the new right edge of csr, not its origin. Example: origin 100, extent
			// 200 and deltaX 50 give an extent of 250 and a right edge of 350.
			int csrExtent = csr.Extent + deltaX;
			int csrOrigin = csr.Origin + csrExtent;

			ColScrollRegion next = GetNextVisibleRegion( csr, false );
			ColScrollRegion deleteAtRes = null, resizeRes = null;
			// A region dragged below 2 pixels wide is removed, and the next visible region takes
			// over its space.
			if ( csrExtent < 2 )
			{
				deleteAtRes = csr;
				resizeRes = next;
			}
			else if ( null != next && csrOrigin >= next.Origin + next.Extent - boxWidth )
			{
				// When the drag reaches the far edge of the next region, a fixed neighbour is kept
				// and csr is dropped; otherwise the neighbour is removed and csr absorbs it.
				if ( SizingMode.Fixed == next.SizingMode )
					deleteAtRes = csr;
				else
				{
					deleteAtRes = next;
					resizeRes = csr;
				}
			}
			else
				resizeRes = csr;
			
			if ( null != deleteAtRes )
			{
				// The remaining region starts at the smaller of the two origins, so it covers the
				// removed region's space.
				int minOrigin = deleteAtRes.Origin;
				if ( null != resizeRes && resizeRes.Origin < minOrigin )
					minOrigin = resizeRes.Origin;
				
				if ( null != resizeRes )
					csrExtent = resizeRes.Extent + deleteAtRes.Extent + boxWidth;

				this.Remove( deleteAtRes );
				// Remove can be cancelled by the BeforeColRegionRemoved event; if the region is
				// still in the list, nothing is resized.
				int csrIndex = this.IndexOf( deleteAtRes );
				if ( csrIndex >= 0 )
					return;
				
				// After removing the csr, update the remaining one whose extent
				// has been adjusted above to also cover the removed one.
				//
				if ( null != resizeRes )
					resizeRes.SetOriginAndExtent( minOrigin, csrExtent );

				this.Layout.UpdateUIElementRect();
			}
			else if ( null != resizeRes )
				this.SetExtent( resizeRes, csrExtent );
		}

		#endregion // OnResize

		#region SubObjectPropChanged

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Whenever anything changes, regenerate the metrics
			//
			this.metricsDirty = true;

			// Every change is passed up under ColScrollRegions, but the grid element is dirtied
			// only for the property ids listed below.
			this.NotifyPropChange( PropertyIds.ColScrollRegions, propChange );

			// Only bubble events up for the following props
			//
			if ( propChange.PropId is PropertyIds )
			{
				switch( (PropertyIds)(propChange.PropId) )
				{
					case PropertyIds.Hidden:
					case PropertyIds.Scrollbar:
					case PropertyIds.Position:
					case PropertyIds.Remove:
						this.Layout.DirtyGridElement();
						break;
				}
			}						

		}

		#endregion //SubObjectPropChanged

		#region CheckIfSizeChanged

		internal override void CheckIfSizeChanged()
		{
			for (int i = 0; i < this.Count; i++)
			{
				this[i].CheckIfSizeChanged();
			}
		}

		#endregion // CheckIfSizeChanged

		#region Properties

		#region MetricsDirty

		internal bool MetricsDirty { get { return this.metricsDirty; } }

		#endregion // MetricsDirty

		#region DirtyMetrics

		internal void DirtyMetrics()
		{
			this.DirtyMetrics( false );
		}

		internal void DirtyMetrics( bool setScrollToBeginning )
		{
			this.metricsDirty = true;

			// Every region's visible headers are rebuilt on the next pass; the flag can also send
			// each region back to its first column.
			for (int i = 0; i < this.Count; i++)
				this[i].SetDestroyVisibleHeaders(true, setScrollToBeginning);

			if ( null != this.Layout )
			{
				// Call BumpColumnHeaderHeightVersionNumber to make sure the headers
				// get redrawn.
				//
				this.Layout.BumpColumnHeaderHeightVersionNumber( );

				this.Layout.RowScrollRegions.DirtyAllVisibleRows( setScrollToBeginning );

				// DirtyMetrics does not cause the internally cached metrics to be
				// regenerated thus we need to dirty the grid element as well. The grid's
				// client area does not need to be repainted for a scroll metrics change.
				//
				this.Layout.DirtyGridElement( false );
			}
		}

		#endregion // DirtyMetrics

		#region InitializingMetrics
		internal bool InitializingMetrics { get { return this.initializingMetrics; } }

		#endregion // InitializingMetrics

		#region InitializeMetrics
		internal void InitializeMetrics()
		{
			// Initializing metrics while initializingMetrics is true
			// would cause a stack overflow.
			// 
			if ( this.initializingMetrics || ! this.metricsDirty )
				return;

			try
			{
				// Graphics caching is turned on for the whole pass and always turned off again,
				// even if metric calculation throws.
				DrawUtility.BeginGraphicsCaching();

				this.InitializeMetricsHelper();
			}
			finally
			{
				DrawUtility.EndGraphicsCaching();
			}
		}

		private void InitializeMetricsHelper()
		{
			// The dirty flag is cleared before work starts, so a change made during the pass marks
			// the metrics dirty again.
			this.metricsDirty = false;
            // Set before we do any metrics initialization
            this.initializingMetrics = true;

			try
			{
				// Exclusive widths are reset before band metrics are calculated.
				foreach ( ColScrollRegion csr in this )
					csr.ResetExclusiveWidth();

				// Calculate band extents of all the bands instead of just the ones that
				// are contained in this collection so that all scroll regions align.
				//
				this.Layout.BandsOverallExtent = this.Layout.Bands.CalculateBandMetrics();

				//	We will always need to call regenerate visible headers to make sure our
				//	visible header list is correct
				//
				for (int i = 0; i < this.Count; i++)
					this[i].RegenerateVisibleHeaders();
			}
			finally
			{
				this.initializingMetrics = false;

				// If we are auto-fitting columns, the metrics will already be recalcluated, so just set the value back to false.
				if ( this.Layout.AutoFitAllColumns )
					this.metricsDirty = false;
			}

			// While a cell is in edit mode with no active proxy, the editor's position has to be
			// recomputed against the new metrics.
			if ( this.Layout.CellInEditMode != null &&
				 this.Layout.ActiveProxy == null )
				this.Layout.TextControlPositionDirty = true;
		}
		#endregion // InitializeMetrics
		#endregion //Properties

		#region InitFirstRegion

		internal override void InitFirstRegion()
		{
			if (this.Count < 1)
			{
				ColScrollRegion firstRegion = new ColScrollRegion( this );
				// Adding straight to List skips InternalAdd, and the handler is hooked separately.
				this.List.Add(firstRegion);
				// Hook up event to monitor propertychanges
				//
                firstRegion.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
			}
		}
		#endregion // InitFirstRegion

		#region InternalInsert
		internal void InternalInsert(ColScrollRegion csr, int insertAt)
		{
			// Adds without the checks or the bookkeeping that Add performs; the caller chooses the
			// position.
			this.InternalInsert( insertAt, csr);

			// Hook up event to monitor propertychanges
			//
            csr.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			this.metricsDirty = true;
		}
		#endregion // InternalInsert

		#region GetNextVisibleRegion

		internal ColScrollRegion GetNextVisibleRegion(ColScrollRegion startRegion, bool wrap)
		{
			if (this.Count < 1)
				return null;

			ColScrollRegion retVal = null;
			int	i;

			// Scans backwards from the end, so when the start region is reached retVal holds the
			// nearest visible region after it. With wrap true and nothing visible after it, the
			// scan goes on and returns the last visible region before it, or null.
			for (i = this.Count - 1; i >= 0; i--)
			{
				if (startRegion == this[i] && (null != retVal || false == wrap))
					return retVal;
				else
					if (false == this[i].Hidden)
						retVal = this[i];
			}

			return retVal;		
		}

		#endregion // GetNextVisibleRegion

		#region GetPreviousVisibleRegion

		internal ColScrollRegion GetPreviousVisibleRegion(ColScrollRegion startRegion, bool wrap)
		{
			if (this.Count <= 0)
				return null;

			ColScrollRegion retVal = null;
			int	i;

			// Mirror of GetNextVisibleRegion: scans forwards, so retVal holds the nearest visible
			// region before the start region.
			for (i = 0; i < this.Count; i++)
			{
				if (startRegion == this[i] && (null != retVal || false == wrap))
					return retVal;
				else
					if (false == this[i].Hidden)
						retVal = this[i];
			}

			return retVal;		
		}

		#endregion // GetPreviousVisibleRegion

		#region SetExtent

		internal void SetExtent(ColScrollRegion csr, int newExtent)
		{
            // Check if we're inside the event first.  If we are, just
            // throw an exception.  Otherwise, continue with the method
            UltraGrid grid = this.Layout.Grid as UltraGrid;

            // Resizing from inside a BeforeColRegionSize or BeforeColRegionSplit handler would
            // re-enter this method, so it throws instead.
            if (grid != null && 
                (grid.EventManager.InProgress(GridEventIds.BeforeColRegionSize)             || 
                  grid.EventManager.InProgress(GridEventIds.BeforeColRegionSplit)))
            {
                throw new System.InvalidOperationException( Shared.SR.GetString("LE_InvalidOperationException_256") );
            }

            ColScrollRegion next = GetNextVisibleRegion(csr, false) ;

			// The space is taken from the next visible region, so the last visible region cannot
			// be resized this way.
			if ( null == next )
				throw new System.InvalidOperationException( Shared.SR.GetString("LE_InvalidOperationException_61") );

			int	oldOrigin  = csr.Origin,
				oldExtent  = csr.Extent;

			int	oldNextOrigin  = next.Origin,
				oldNextExtent  = next.Extent;

			if (newExtent < 0)
				throw new System.ArgumentOutOfRangeException( Shared.SR.GetString("LE_ArgumentOutOfRangeException_62") );

            int scrollBarWidth = this.Layout == null ? 
                    ScaledSystemInformation.GetVerticalScrollBarWidth( grid ) :
                    this.Layout.VerticalScrollBarWidthResolved;

			// The next region keeps at least one scroll bar width. Example: extents of 300 and 200
			// with a bar of 17 cap the new extent at 483. The cap is skipped when it is not
			// positive.
			int maxNewExtent = csr.Extent + next.Extent - scrollBarWidth;
			if ( newExtent > maxNewExtent && maxNewExtent > 0 )
				newExtent = maxNewExtent;

			if ( newExtent < 0 )
				newExtent = 0;

			int deltaExtent = newExtent - oldExtent;

			// Both regions are moved before the event is raised, so handlers see the new sizes,
			// and a cancel puts them back.
			csr.SetOriginAndExtent(oldOrigin, newExtent);
			next.SetOriginAndExtent(oldNextOrigin + deltaExtent, oldNextExtent - deltaExtent);

			if ( null != this.Layout.Grid )
			{
				BeforeColRegionSizeEventArgs e = new BeforeColRegionSizeEventArgs( csr, next );
				grid.FireEvent( GridEventIds.BeforeColRegionSize, e );

				// If the event is canceled then set the regions extents back to 
				// their previous lengths.
				//
				if ( e.Cancel )
				{
					csr.SetOriginAndExtent(oldOrigin, oldExtent);
					next.SetOriginAndExtent(oldNextOrigin, oldNextExtent);
				}
			}

			//	Now that the extent changes to the scroll regions are complete, dirty
			//  the grid element and regenerate all other UIElements.
			//
			this.Layout.DirtyGridElement();
			// Scrollbars are positioned after the grid element is dirtied, so they use the new
			// extents.
			csr.PositionScrollbar(true);
			next.PositionScrollbar(true);

			this.metricsDirty = true;
		}


		#endregion // SetExtent

		#region Remove

		/// <summary>
		/// Remove the given column region from the collection.
		/// </summary>
		/// <remarks>
		/// <p class="body">NOTE: if a column cannot be removed because it would result in zero column regions 
		/// then an InvalidOperationException will be thrown.</p>
		/// </remarks>
		public void Remove(ColScrollRegion csr)
		{
			// Removing a region needs an UltraGrid host; any other host throws.
			UltraGrid grid = this.Layout.Grid as UltraGrid;

			if (grid == null)
				throw new NotSupportedException( Shared.SR.GetString("LE_NotSupportedException_63") );

			//	We want to make sure we have at least two 
			//	scroll regions in the collection
			//
			if ( this.Count < 2 )
				throw new System.InvalidOperationException( Shared.SR.GetString("LE_InvalidOperationException_258") );

			int	index = this.IndexOf( csr );

			// Only a region found in the list fires the event and is disposed. A region that is
			// not in the list still goes through InternalRemove and the notifications below.
			if ( index >= 0 )
			{
				//	Notify the app of the event.  If it was not canceled,
				//	we can proceed with the deletion.
				//
				BeforeColRegionRemovedEventArgs e = new BeforeColRegionRemovedEventArgs( csr );

				if ( null != this.Layout.Grid )
					grid.FireEvent(GridEventIds.BeforeColRegionRemoved, e );

				// If cancelled, the region stays in the list; OnResize relies on this by checking
				// IndexOf afterwards.
				if ( e.Cancel )
					return;

				// Unhook the event.
				//
				csr.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

				csr.Dispose();
			}

			this.InternalRemove( csr );

            this.metricsDirty = true;
		
			if ( null != this.Layout ) 
			{
				// Because the col scroll regions were reset we need a call to DirtyGridElement
				//
				this.Layout.DirtyGridElement( true );
                // Now that the scroll region has been deleted, we 
                // can invalidate the tree.
                this.Layout.UIElementInternal.VerifyChildElements(true);
			}

			this.NotifyPropChange( PropertyIds.Remove );
		}
#endregion	// Remove

		#region Reset

		public override void Reset()
		{
			base.Reset();

			// Stops at index 1, so the first region survives the reset; removing from the end
			// keeps the lower indices valid.
			for (int i = this.List.Count - 1; i > 0; i--)
			{
				ColScrollRegion csr = (ColScrollRegion)this.List[i];
                csr.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				csr.Dispose();
				
				this.InternalRemove(csr);
			}

			this.metricsDirty = true;

			this.NotifyPropChange( PropertyIds.Remove );
		}

		#endregion // Reset

		#region GetEnumerator()

		public ColScrollRegionEnumerator GetEnumerator()
		{
			return new ColScrollRegionEnumerator( this );
		}

		#endregion // GetEnumerator()

		#region Methods

		internal ColScrollRegion DefaultActiveRegion
		{
			get
			{
				if ( this.Count < 1 )
					return null;
				
				ColScrollRegion retVal = null;

				// Returns the first region that is not hidden, or null if every region is hidden.
				for ( int i = 0; i < this.Count; i++ )
				{
					if ( ! this[i].Hidden )
					{
						if ( null == retVal )
							retVal = this[i];

						return this[i];
					}
				}

				return retVal;
			}
		}


		#endregion // Methods

		#region InitialCapacity

		// There are hardly ever more than just a few elements so we don't
		// need a large initial capacity.
		//
		private int initialCapacity = 5;

		/// <summary>
		/// Returns initial capacity of the collection.
		/// </summary>
		protected override int InitialCapacity
		{
			get 
			{ 
				return this.initialCapacity;
			}
		}

		#endregion // InitialCapacity

		#region GetObjectData

		[SecurityPermission( SecurityAction.Demand, SerializationFormatter = true )]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Without categories in the context, all categories are serialized.
			//
			PropertyCategories categories = context.Context is PropertyCategories
				? (PropertyCategories)context.Context
				: (PropertyCategories)(-1);

			if ( 0 == ( categories & PropertyCategories.ColScrollRegions ) )
				return;

            // Regions are stored under their index as the name, with Count stored beside them.
            Utils.SerializeProperty(info, "Count", this.Count);

            for (int i = 0; i < this.Count; ++i)
                Utils.SerializeProperty( info, i.ToString(), this[i] );

			SerializeTag( info );
		}


		#endregion // GetObjectData

		#region ColScrollRegionsCollection

		/// <summary>
		/// The layout is null here and must be set later through InitLayout, which also hooks up
		/// the region handlers.
		/// </summary>
		private ColScrollRegionsCollection( SerializationInfo info,  StreamingContext context )
			: base( null )
		{
			// Without categories in the context, all categories are deserialized.
			//
			PropertyCategories categories = context.Context is PropertyCategories
				? (PropertyCategories)context.Context
				: (PropertyCategories)(-1);

			if ( 0 == ( categories & PropertyCategories.ColScrollRegions ) )
				return;

            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // Regions are matched by their stored type, not by name, and are added in the
                // order the enumerator returns them.
                if ( enumerator.Current.ObjectType == typeof( ColScrollRegion ) )
                {
                    ColScrollRegion csr = (ColScrollRegion)Utils.DeserializeProperty( enumerator.Current, typeof( ColScrollRegion ), null );

                    if ( null != csr )
                        this.InternalAdd( csr );
                }
                else
                {
                    switch ( enumerator.Name )
                    {
                        case "Count":
                            // Count only raises the initial capacity; the regions themselves are
                            // added as they are read.
                            this.initialCapacity = System.Math.Max( this.initialCapacity,
                                (int)Utils.DeserializeProperty( enumerator.Current, typeof( int ), this.initialCapacity ) );
                            break;

                        case ColScrollRegionsCollection.TagSerializationName:
                            DeserializeTag( enumerator.Current );
                            break;
                    }
                }
            }
		}
		#endregion // ColScrollRegionsCollection

		#region CopyFrom

		internal void InitializeFrom( ColScrollRegionsCollection source, PropertyCategories propertyCategories )
		{
			if ( source.ShouldSerializeTag( ) )
				this.tagValue = source.Tag;

			// Copy each col scroll region individually instead of wiping out and creating
			// new col scroll regions.
			//
			int diff = this.Count - source.Count;
			
			if ( diff > 0 )
			{
				// Extra regions are removed from the end, so the regions that remain keep their
				// indices.
				for ( int i = this.Count;  i > source.Count; i-- )
				{
					this[ i - 1 ].Dispose( );
					this.InternalRemove( i - 1 );
				}
			}

			if ( diff < 0 )
			{
				for ( int i = this.Count;  i < source.Count; i++ )
				{
					ColScrollRegion rsr = new ColScrollRegion( this ); 
					this.AddScrollRegionHelper( rsr );
				}
			}

			for ( int i = 0; i < this.Count; i++ )
				this[ i ].InitializeFrom( source[i] );
		}

		#endregion // CopyFrom

		#region CopyTo

		/// <summary>
		/// Copies the elements of the ColumnScrollRegions to an array of ColScrollRegion elements, starting at a particular index.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the elements copied from ColumnScrollRegions. The Array must have zero-based indexing. </param>
		/// <param name="index">The zero-based index in the target array at which copying begins. </param>
		/// <exception cref="ArgumentNullException">array is a null reference. </exception>
		/// <exception cref="ArgumentOutOfRangeException">index is less than zero or is equal to or greater than array.Length. </exception>
		/// <exception cref="ArgumentException">The number of elements in the source ColumnScrollRegions is greater than the number of elements that the destination array can contain. </exception>
		public void CopyTo(ColScrollRegion[] array, int index)
		{
			base.CopyTo( array, index );
		}

		#endregion // CopyTo
	}
}
