using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinGrid
{
	#region ScrollRegionsCollectionBase Abstract Base Class

	/// <summary>
	/// Abstract base class for RowScrollRegionsCollection and ColScrollRegionsCollection
	/// </summary>
	[Serializable]
	[System.Security.Permissions.StrongNameIdentityPermissionAttribute( System.Security.Permissions.SecurityAction.InheritanceDemand, PublicKey="002400000480000094000000060200000024000052534131000400000100010001AFA6285B0AF5CDD03AA2B6FDAF33FC4759CF9CD9BCF8B778AE60B9FCF71FC8126B78DBF930519614013B7999297907DD9C00BCC487A14F4C6733FE9ADB96C053F005D7148F1666FCB882A0F9BA4307C85694B3322889DAB357AD5CEFD72CCC45E1B6973BDD2F15B2A300077B8D9DE30739200887C5407C8A68C90345CBC4F1" )]    
	public abstract class ScrollRegionsCollectionBase : SubObjectsCollectionBase
	{
		#region ScrollRegionBaseEnumerator

		/// <summary>
		/// Typed enumerator for the ScrollRegionBase's
		/// </summary>
		public class ScrollRegionBaseEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Constructor. Should not be called from user code. This constructor is called when user calls the GetEnumerator method.
			/// </summary>
			/// <param name="rowScrollRegions"></param>
			public ScrollRegionBaseEnumerator( ScrollRegionsCollectionBase rowScrollRegions ) : base( rowScrollRegions )
			{
			}

			/// <summary>
			/// Gets the current row scroll region in the collection
			/// </summary>
			public new ScrollRegionBase Current 
			{ 
				get 
				{
					return (ScrollRegionBase)((System.Collections.IEnumerator)this).Current;
				}
			}
		}
		#endregion // ScrollRegionBaseEnumerator

		/// <summary>
		/// Assigned by the constructor or the Layout setter. The parameterless constructor leaves
		/// it null, and LastVisibleRegion reads it directly.
		/// </summary>
		UltraGridLayout layout;
		/// <summary>
		/// These members are implemented by the row and column region collections.
		/// </summary>
		internal abstract void CheckIfSizeChanged( );
		internal abstract void InitFirstRegion( );

		internal abstract bool AreScrollbarsVisible( ScrollbarVisibility assumeColScrollbarsVisible );

		internal ScrollRegionsCollectionBase( UltraGridLayout layout )
		{
			this.layout = layout;
		}

		internal ScrollRegionsCollectionBase( )
		{
		}


		/// <summary>
		/// Layout that this collection belongs to.
		/// </summary>		
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]  
		public UltraGridLayout Layout
		{
			get
			{
				return this.layout;
			}
			set
			{
				this.layout = value;
			}
		}



        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override int InitialCapacity 
		{
			get
			{
				// Starts the backing storage with room for three regions.
				return 3;
			}
		}

		
		internal ScrollRegionBase FirstVisibleRegion
		{
			get
			{
				// InitFirstRegion is called before searching, so the collection is expected to
				// hold at least one region. The fallback to index 0 also depends on that.
				InitFirstRegion( );

				for ( int i = 0; i < this.Count; i++ )
				{
					if ( false == ((ScrollRegionBase)this.GetItem( i )).Hidden )
						return (ScrollRegionBase)this.GetItem( i );
				}

				// At least one region is expected to be visible, because the Hidden setter refuses
				// to hide the last visible one. If none is visible, the first region is returned
				// anyway.
				Debug.Assert( false );

				return (ScrollRegionBase)this.GetItem( 0 );
			}
		}

		
		internal ScrollRegionBase LastVisibleRegion
		{
			get
			{
				// When all columns are auto-fit, only one column region takes part, so first and
				// last are the same region.
				if ( this is ColScrollRegionsCollection && layout.AutoFitAllColumns )
					return this.FirstVisibleRegion;

				InitFirstRegion( );

				for ( int i = this.Count - 1; i >= 0; i-- )				
				{
					if ( false == ((ScrollRegionBase)this.GetItem( i )).Hidden )
						return (ScrollRegionBase)this.GetItem( i );
				}

				Debug.Assert( false );

				return (ScrollRegionBase)this.GetItem( 0 );
			}
		}
		
		#region ShouldSerialize (ScrollRegionsCollectionBase)
		/// <summary>
		/// Used to determine if any property on the object is a non-default value
		/// </summary>
		/// <returns>True if any property on the object is a non-default value</returns>
		protected internal bool ShouldSerialize()
		{	
			// Automatically 'new' ScrollRegion if there are 2 or more,
			// otherwise, defer to the child properties.
			//
			if ( this.Count > 1 )
				return true;


			// With a single region, the collection is persisted only if that region has
			// non-default values.
			foreach ( ScrollRegionBase item in this )
			{
				if( item.ShouldSerialize() )
					return true;
			}

			return false;
		}
		#endregion // ShouldSerialize

		#region Reset (ScrollRegionsCollectionBase)

		/// <summary>
		/// Resets all the properties on the object to their default values.
		/// </summary>
        public virtual void Reset()
		{
			foreach ( ScrollRegionBase item in this )
			{
				item.Reset();
			}
		}

		#endregion // Reset

		#region GetEnumerator()

		/// <summary>
		/// Returns typed enumerator 
		/// </summary>
		/// <returns>RowScrollRegions enumerator</returns>
		public ScrollRegionBaseEnumerator GetEnumerator()
		{
			return new ScrollRegionBaseEnumerator( this );
		}
		#endregion GetEnumerator
	}
	#endregion ScrollRegionsCollectionBase Abstract Base Class
	
	#region ScrollRegionBase Abstract Base Class

	/// <summary>
	/// Abstract base class for RowScrollRegion and ColScrollRegion
	/// </summary>  
	[Serializable]
	[System.Security.Permissions.StrongNameIdentityPermissionAttribute( System.Security.Permissions.SecurityAction.InheritanceDemand, PublicKey="002400000480000094000000060200000024000052534131000400000100010001AFA6285B0AF5CDD03AA2B6FDAF33FC4759CF9CD9BCF8B778AE60B9FCF71FC8126B78DBF930519614013B7999297907DD9C00BCC487A14F4C6733FE9ADB96C053F005D7148F1666FCB882A0F9BA4307C85694B3322889DAB357AD5CEFD72CCC45E1B6973BDD2F15B2A300077B8D9DE30739200887C5407C8A68C90345CBC4F1" )]    
	public abstract class ScrollRegionBase : SubObjectBase
	{
        /// <summary>
        /// Scroll origins are counted from 2^30 rather than 0. This keeps the value positive when
        /// scrolling moves it down.
        /// </summary>
        internal const int SCROLL_ORIGIN_BASE = 1 << 30;
				
		/// <summary>
		/// Holds the type of the last scroll event.
		/// </summary>
		internal ScrollEventType lastScrollType;

		private Scrollbar scrollbar;
		private SizingMode sizingMode;

		protected ScrollRegionsCollectionBase collectionValue;
		protected abstract bool IsVerticalScrollbar { get; }
        
		private bool hidden;
		private int origin;
		private int extent;
		
		protected System.Drawing.Rectangle scrollbarRectValue;
		
		protected bool regenerating;

		private HeadersCollection exclusiveItems;

		protected bool scrollbarRectSet;
		protected bool scrollbarPositionDirty;

		protected bool originCached;
		/// <summary>
		/// Starts at SCROLL_ORIGIN_BASE. PenOrigin uses this value's parity.
		/// </summary>
		protected int cachedScrollOriginValue;
		
		protected bool scrolling;

		protected bool regeneratedDuringScrolling; 
		
		protected bool eventInterrupted;

		protected bool dirtyGridElement;
		protected int extentLastResize;
		internal double oldScrollPercent;

		protected UltraWinScrollBar.ScrollBarInfo scrollBarInfoValue;

		protected ScrollRegionBase clonedFromRegion;

		#region Base Class Overrides

		#region Parameterless Constructor
		/// <summary>
		/// Creates an uninitialized scroll region.
		/// </summary>
		internal ScrollRegionBase()
		{ }
		#endregion // Parameterless Constructor

		#region Collection Constructor
        /// <summary>
        /// Creates a scroll region that belongs to the specified collection.
        /// </summary>
        /// <param name="collection">The collection to which this object belongs.</param>
        internal ScrollRegionBase( ScrollRegionsCollectionBase collection )
		{
			this.collectionValue = collection;
			// Reset goes through the property setters, so it runs with collectionValue already
			// assigned.
			this.Reset();

			this.scrollbarRectValue = new System.Drawing.Rectangle( 0,0,0,0 );
			this.cachedScrollOriginValue = SCROLL_ORIGIN_BASE;
		}
		#endregion // Collection Constructor

		#region Internal
        /// <summary>
        /// Layout that this scroll region belongs to.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraGridLayout Layout
		{
			get
			{
				return this.collectionValue == null ? null : this.collectionValue.Layout;
			}
		}

		#endregion // Internal

		#region ClonedFrom
		protected ScrollRegionBase ClonedFrom
		{
			get
			{
				return this.clonedFromRegion;
			}
		}
		#endregion // ClonedFrom

		#region IsClone
		/// <summary>
		/// Indicates whether this scroll region is a clone of another scroll region.
		/// </summary>
		public bool IsClone
		{
			get
			{
				return this.clonedFromRegion != null;
			}
		}
		#endregion // IsClone

		#region CheckIfSizeChanged
		
		internal abstract void CheckIfSizeChanged( );

		#endregion // CheckIfSizeChanged
		

		#region WillScrollbarBeShown
		
		internal abstract bool WillScrollbarBeShown( ScrollbarVisibility assumeRowScrollbarsVisible );
		#endregion // WillScrollbarBeShown


		#region OnScroll
		internal abstract bool OnScroll( 
			UltraWinScrollBar.ScrollBarInfo scrollBar, 
			System.Windows.Forms.ScrollEventType scrollType,
			bool exitEditMode,
			bool invalidateRegion );

		internal bool OnScroll( 
			UltraWinScrollBar.ScrollBarInfo scrollBar, 
			System.Windows.Forms.ScrollEventType scrollType )
		{
			// Scrolls from a scrollbar leave edit mode and do not invalidate the region.
			return this.OnScroll( scrollBar, scrollType, true, false );
		}

		#endregion OnScroll

		#region PositionScrollbar
		
		internal abstract void PositionScrollbar( bool resetScrollInfo );
		#endregion PositionScrollbar

		#region ResetScrollInfo

		protected abstract void ResetScrollInfo( );

		#endregion // ResetScrollInfo
		
		#region OnScroll
		internal void OnScroll( object sender, System.Windows.Forms.ScrollEventArgs e )
		{
			// If edit mode can't be exited, cancel the scroll and keep the current value.
			//
			if ( false == this.Layout.ExitEditModeHelper( true, true ) )
			{
				UltraWinScrollBar.ScrollBarInfo sbi = sender as UltraWinScrollBar.ScrollBarInfo;
				if ( null != sbi )
				{
					e.NewValue = sbi.Value;
					sbi.CancelScroll( true );
				}

				return;
			}

			// The old percentage is recorded before the value changes, so the accessibility
			// scroll-percent notification can compare old and new.
			this.oldScrollPercent = this.ScrollBarInfo.GetScrollPercent();
		
			// The derived OnScroll may clamp or adjust the position. The final value is written
			// back into e.NewValue so the scrollbar shows what was actually applied.
			this.scrollBarInfoValue.Value = e.NewValue;
			this.OnScroll( (UltraWinScrollBar.ScrollBarInfo)sender, e.Type );
			e.NewValue = this.scrollBarInfoValue.Value;

			this.RaiseScrollPatternScrollPercentPropertyIdChanged( );
		}
				
		#endregion OnScroll

		#region ScrollBarInfo
		internal UltraWinScrollBar.ScrollBarInfo ScrollBarInfo
		{
			get
			{
				// Created lazily. The orientation follows IsVerticalScrollbar, and look and
				// priority scrolling are copied from the layout when one is present.
				if ( null == this.scrollBarInfoValue ) 
				{			
					UltraControlBase ctl = this.Layout != null ? this.Layout.Grid : null;
											
					if ( this.IsVerticalScrollbar )
					{
						this.scrollBarInfoValue = new UltraWinScrollBar.ScrollBarInfo( ctl , System.Windows.Forms.Orientation.Vertical, null );
					}
					else
					{
						this.scrollBarInfoValue = new UltraWinScrollBar.ScrollBarInfo( ctl , System.Windows.Forms.Orientation.Horizontal, null );
					}

					if ( null != this.Layout )
						scrollBarInfoValue.ScrollBarLook = this.Layout.ScrollBarLook;
		
					// The handler is removed again in OnDispose.
					this.scrollBarInfoValue.Scroll += new System.Windows.Forms.ScrollEventHandler( this.OnScroll );
					
					this.scrollBarInfoValue.AutoDisable = true;


					// Always use the setting from the layout.
					// 
					if ( null != this.Layout )
					{
						this.scrollBarInfoValue.PriorityScrolling = this.Layout.PriorityScrolling;
					}
				}
				
				return this.scrollBarInfoValue;
			}
		}
		#endregion ScrollBarInfo

		// Checks for the scroll bar info without creating one, unlike the ScrollBarInfo property.
		#region HasScrollBarInfo
		internal bool HasScrollBarInfo
		{
			// Lets callers test for the scroll bar info without forcing it to be created.
			get { return this.scrollBarInfoValue != null; }
		}
		#endregion //HasScrollBarInfo


		#region OnDispose
		/// <summary>
		/// Releases the scroll bar info when the object is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			if ( null != this.scrollBarInfoValue )
			{
				// The handler is detached before disposal so the released scroll bar info no
				// longer references this region.
				this.scrollBarInfoValue.Scroll -= new System.Windows.Forms.ScrollEventHandler (this.OnScroll );
				this.scrollBarInfoValue.Dispose();
				this.scrollBarInfoValue = null;
			}
		}
		#endregion // OnDispose
		#endregion // Base Class Overrides

		#region Origin

        /// <summary>
        /// The origin of the scroll region.
        /// </summary>
        /// <seealso cref="Extent"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Origin 
		{
			get
			{
				return this.origin;
			}
		    set
			{
				this.origin = value;
			}
		}

        internal int ZoomedOrigin
        {
            get
            {
                // Zoomed values convert the stored origin and extent through the grid's zoom. They
                // need Layout and its Grid to be non-null.
                return Utilities.GetZoomedValue( this.origin, this.Layout.Grid, false );
            }
        }
		#endregion // Origin		
		
		#region GetObjectData
		/// <summary>
		/// Adds the persisted properties to the serialization info.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		internal void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			if( this.ShouldSerializeHidden() )
				Utils.SerializeProperty( info, "Hidden", this.hidden );

			if( this.ShouldSerializeScrollbar() )
				Utils.SerializeProperty( info, "Scrollbar", this.Scrollbar );

			if( this.ShouldSerializeSizingMode() )
				Utils.SerializeProperty( info, "SizingMode", this.SizingMode );

			// Extent is always written, while the other properties are written only when they
			// differ from their defaults.
			Utils.SerializeProperty( info, "Extent", this.extent );
			
			this.SerializeTag( info );
		}
		#endregion GetObjectData

		#region Constructor ( Deserialize )
		/// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected ScrollRegionBase( SerializationInfo info, StreamingContext context )
		{
			// Defaults are set first, so any entry missing from the stream keeps its default
			// value. Unknown entry names are skipped.
			this.Reset();

			this.scrollbarRectValue = new System.Drawing.Rectangle( 0,0,0,0 );
			this.cachedScrollOriginValue = SCROLL_ORIGIN_BASE;
			
			// Initialize to null in case of deserialization.
			//
			this.InitCollection( null );
			

			SerializationInfoEnumerator e = info.GetEnumerator();
			while( e.MoveNext() )
			{
				SerializationEntry entry = e.Current;
				
				switch( entry.Name )
				{
					case "Hidden":
						this.hidden = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.hidden );
						break;
					case "Scrollbar":
						this.Scrollbar = (Scrollbar)Utils.DeserializeProperty( entry, typeof( Scrollbar ), this.scrollbar );
						break;
					case "SizingMode":
						this.SizingMode = (SizingMode)Utils.DeserializeProperty( entry, typeof( SizingMode ), this.sizingMode );
						break;
					case TagSerializationName:
						DeserializeTag(entry);
						break;
					case "Extent":
						this.Extent = (int)Utils.DeserializeProperty( entry, typeof( int ), this.extent );
						break;
				}
			}
		}			
		#endregion // Constructor ( Deserialize )

		#region InitCollection
		internal void InitCollection( ScrollRegionsCollectionBase collection )
		{
			this.collectionValue = collection;
		}

		#endregion // InitCollection

		#region Collection
        /// <summary>
        /// The collection that this scroll region belongs to.
        /// </summary>
        internal ScrollRegionsCollectionBase Collection
		{
			get
			{
				return this.collectionValue;
			}
		}

		#endregion // Collection

		#region Extent
		internal int Extent 
		{
			get
			{
				return this.extent;
			}
			set
			{
				this.extent = value;
			}
		}

		internal int ZoomedExtent 
		{
			get
			{
                return Utilities.GetZoomedValue( this.extent, this.Layout.Grid, false );
			}
		}

        #endregion // Extent
		
		#region Internal Properties

		#region IsFirstVisibleRegion

		/// <summary>
        /// Indicates whether this is the first visible scroll region.
        /// </summary>
		public bool IsFirstVisibleRegion
		{
			get
			{
				// A clone answers by asking the region it was cloned from. A clone is not itself
				// in the collection, so comparing by reference would always fail.
				if ( null != this.clonedFromRegion )
					return this.clonedFromRegion.IsFirstVisibleRegion;

				return this == this.collectionValue.FirstVisibleRegion;
			}
		}
		
		#endregion // IsFirstVisibleRegion

		#region IsLastVisibleRegion

		/// <summary>
        /// Indicates whether this is the last visible scroll region.
        /// </summary>
		public bool IsLastVisibleRegion
		{
			get
			{
				if ( null != this.clonedFromRegion )
					return this.clonedFromRegion.IsLastVisibleRegion;

				return this == this.collectionValue.LastVisibleRegion;
			}
		}

		#endregion // IsLastVisibleRegion
		
		#region ScrollbarRect
		internal System.Drawing.Rectangle ScrollbarRect
		{
			get
			{
				return this.scrollbarRectValue;
			}
			set
			{
                // The first assignment always applies, even when the value equals the empty
                // default, so the scrollbar is hidden or positioned at least once.
                if (this.scrollbarRectSet)
                {
                    System.Drawing.Rectangle currentScrollbarRect = this.ScrollbarRect;
                    if (currentScrollbarRect.Equals(value))
                        return;
                }

				this.scrollbarRectValue = value;
				this.scrollbarRectSet = true;

				// An empty rect means there is no room for a scrollbar. It is hidden only if it
				// already exists, so no scroll bar info is created just to hide it.
				if ( this.scrollbarRectValue.IsEmpty )
				{
					if ( null != this.scrollBarInfoValue && this.scrollBarInfoValue.Visible )
					{
						this.scrollBarInfoValue.Hide( );
					}
				}
				else
				{
					this.PositionScrollbar( true );
				}

			}

		}
		#endregion //ScrollbarRect

		#region SetOriginAndExtent
		internal virtual void SetOriginAndExtent( int origin, int extent )
		{
			// When nothing changed, the scrollbar is still repositioned but its scroll info is
			// kept. Any change resets the scroll info.
			if ( this.origin == origin && this.extent == extent )
				this.PositionScrollbar( false );
			else			
			{
				this.origin = origin;
				this.extent = extent;

				this.PositionScrollbar( true );
			}
		}
		#endregion SetOriginAndExtent

		#endregion // Internal Properties
		
		#region Exposed Public Properties

		#region Hidden
		
		/// <summary>
		/// A clone answers for its source region, since only the source is in the collection.
		/// </summary>
		private bool AreAnyOtherScrollRegionsVisible( )
		{
			if ( null != this.clonedFromRegion )
				return this.clonedFromRegion.AreAnyOtherScrollRegionsVisible( );

			ScrollRegionsCollectionBase col = this.Collection;

			if ( null != col )
			{
				for ( int i = 0; i < col.Count; i++ )
				{
					ScrollRegionBase scrollRegion = col.GetItem( i ) as ScrollRegionBase;

					if ( null != scrollRegion && scrollRegion != this && ! scrollRegion.Hidden )
					{
						return true;
					}
				}
			}

			return false;
		}

        /// <summary>
        /// Determines whether the scroll region is hidden.
        /// </summary>
        /// <seealso cref="Reset"/>
        /// <seealso cref="ShouldSerializeHidden()"/>
        public bool Hidden
		{
			get
			{
				return this.hidden;
			}
			set
			{
				if (value != this.hidden)
				{
					// At least one region must stay visible. Hiding the only visible one throws.
					if ( value && ! this.AreAnyOtherScrollRegionsVisible( ) )
						throw new ArgumentException( SR.GetString( "LE_ArgumentException_258" ) );

                    // If this scroll region is the active one, make the grid
                    // reset its active scroll region when it is being hidden.
                    if ((value && !this.Disposed) &&
                        this.Layout != null &&
                        !this.Layout.Disposed &&
                        this.Layout.Grid != null &&
                        !this.Layout.Grid.IsDisposed)
                    {
                        if (this == this.Layout.ActiveColScrollRegion)
                            this.Layout.Grid.InternalResetActiveColScrollRegion();
                        else if (this == this.Layout.ActiveRowScrollRegion)
                            this.Layout.Grid.InternalResetActiveRowScrollRegion();
                    }          


					this.hidden = value;

                    // Setting Hidden marks the grid element as dirty so the region layout is
                    // rebuilt.
                    if ( null != this.Layout )
                        this.Layout.DirtyGridElement();
				}
			}
		}

		/// <summary>
		/// Determines if the <see cref="Hidden"/> property needs to be persisted.
		/// </summary>
		protected bool ShouldSerializeHidden()
		{
			return this.hidden;
		}

		/// <summary>
		/// Resets the <see cref="Hidden"/> property to its default value.
		/// </summary>
		public void ResetHidden()
		{
			this.Hidden = false;
		}
		
		#endregion // Hidden

		#region Public Methods

		/// <summary>
		/// Invalidates the part of the scroll region that intersects with the passed-in rectangle.
		/// </summary>
		/// <param name="intersectRect">Rectangle for which to invalidate.</param>
		internal void Invalidate( System.Drawing.Rectangle intersectRect )
		{
            // Invalidation applies only to the display layout. Other layouts have no screen area
            // to repaint.
            if ( !this.Layout.IsDisplayLayout )
                return;
			// Only the part of the given rectangle that overlaps this region is repainted.
			if ( intersectRect.IntersectsWith( this.Rect ) )
			{
				intersectRect.Intersect( this.Rect );

				this.Layout.Grid.ControlForGridDisplay.Invalidate( intersectRect );
			}
		}

		/// <summary>
		/// Invalidates the rectangle.
		/// </summary>
		internal void Invalidate( )
		{
            if (!this.Layout.IsDisplayLayout)
                return;

			this.Layout.Grid.ControlForGridDisplay.Invalidate( this.Rect );
		}

		#endregion // Public Methods

		#region Rect
		/// <summary>
        /// The rectangle of the scroll region.
        /// </summary>
        public abstract System.Drawing.Rectangle Rect { get; }
        #endregion // Rect

		#region ShouldSerialize (ScrollRegionBase)

		/// <summary>
		/// Used to determine if any property on the object is a non-default value that should be persisted.
		/// </summary>
		/// <returns>True if any property on the object is a non-default value.</returns>
		/// <seealso cref="ShouldSerializeHidden"/>
		/// <seealso cref="ShouldSerializeScrollbar"/>
		/// <seealso cref="ShouldSerializeSizingMode"/>
		public virtual bool ShouldSerialize() 
		{
			return this.ShouldSerializeHidden() || this.ShouldSerializeScrollbar() || this.ShouldSerializeSizingMode() || this.ShouldSerializeTag( );
		}    
		#endregion // ShouldSerialize 

		#region Reset (ScrollRegionBase)

		/// <summary>
		/// Resets all the properties on the object to their default values.
		/// </summary>
		/// <seealso cref="ResetScrollbar"/>
		/// <seealso cref="ResetSizingMode"/>

		public virtual void Reset() 
		{            
			this.ResetHidden();
			this.ResetScrollbar();
			this.ResetSizingMode();
			this.ResetTag( );
		}		
		#endregion // Reset

		#region Scrollbar

        /// <summary>
        /// Determines whether the scroll region shows a scrollbar.
        /// </summary>
        /// <seealso cref="Scrollbar"/>
		public Scrollbar Scrollbar
		{
			get{ return this.scrollbar; }

			set
			{
				if ( value != this.scrollbar )
				{
					// Values outside the enum are rejected. Setting the current value again raises
					// no change notification.
					if(!Enum.IsDefined(typeof(Scrollbar), value))
						throw new ArgumentException( SR.GetString( "LE_ArgumentException_259" ) );

					this.scrollbar = value;
					this.NotifyPropChange( PropertyIds.Scrollbar );
				}
			}
		}

		/// <summary>
		/// Determines if the <see cref="Scrollbar"/> property needs to be persisted.
		/// </summary>
		protected bool ShouldSerializeScrollbar(){ return Scrollbar.Default != this.scrollbar; }

		/// <summary>
		/// Resets the <see cref="Scrollbar"/> property to its default value.
		/// </summary>
		public void ResetScrollbar(){ this.Scrollbar = Scrollbar.Default; }
		
		#endregion // Scrollbar

		#region SizingMode

        /// <summary>
        /// Determines how the scroll region can be sized.
        /// </summary>
        /// <seealso cref="SizingMode"/>
        public SizingMode SizingMode
		{
			get{ return this.sizingMode; }
			
			set
			{
				if ( value != this.sizingMode )
				{
					if(!Enum.IsDefined(typeof(SizingMode), value))
						throw new ArgumentException( SR.GetString( "LE_ArgumentException_260" ) );

					this.sizingMode = value;
					this.NotifyPropChange( PropertyIds.SizingMode );
				}
			}
		}

		/// <summary>
		/// Determines if the <see cref="SizingMode"/> property needs to be persisted.
		/// </summary>
		protected bool ShouldSerializeSizingMode(){ return SizingMode.Free != this.sizingMode; }

		/// <summary>
		/// Resets the <see cref="SizingMode"/> property to its default value.
		/// </summary>
		public void ResetSizingMode(){ this.SizingMode = SizingMode.Free; }

		#endregion // SizingMode

		#region ShowScrollbar

		protected void ShowScrollbar( bool show, bool resetScrollInfo )
		{
			// Use the ScrollBarInfo property as that makes sure scroll bar info is there.
			// 
			if ( show )
				this.ScrollBarInfo.Show( );
			else
				this.ScrollBarInfo.Hide( );


			if ( resetScrollInfo )
				this.ResetScrollInfo( );
		}

		#endregion  // ShowScrollbar

		// In a cloned scroll region, use the resolved scrollbar of the region it was cloned from.
		//
		#region ScrollbarResolved
		/// <summary>
        /// The resolved scrollbar setting of the scroll region.
        /// </summary>
        protected Scrollbar ScrollbarResolved
		{
			get
			{
				if ( this.IsClone )
					return this.ClonedFrom.ScrollbarResolved;
                
                Scrollbars scrollbarsResolved;
				// Default inherits from the layout's Scrollbars setting according to this region's
				// orientation. Example: Vertical gives Show for row regions and Hide for column
				// regions. Automatic maps to ShowIfNeeded.
				if (this.Scrollbar == Scrollbar.Default)
				{
					switch (scrollbarsResolved = this.Layout.ScrollbarsResolved)
					{
						case Scrollbars.None:
							return Scrollbar.Hide;
						case Scrollbars.Horizontal:
							if (this.IsVerticalScrollbar)
								return Scrollbar.Hide;
							else
								return Scrollbar.Show;
						case Scrollbars.Vertical:
							if (this.IsVerticalScrollbar)
								return Scrollbar.Show;
							else
								return Scrollbar.Hide;
						case Scrollbars.Both:
							return Scrollbar.Show;
						case Scrollbars.Automatic:
							return Scrollbar.ShowIfNeeded;
						// Scrollbars values not listed above fall back to showing the scrollbar.
						default:
							return Scrollbar.Show;
					}
				}

				return this.Scrollbar; 
			}
		}
		#endregion // ScrollbarResolved

		#region ExclusiveItems
		internal HeadersCollection ExclusiveItems
		{
			get
			{
				// If exclusive items Collection is null then create a new one
				// because it is required to add items to newly created collection
				if (this.exclusiveItems == null)
					this.exclusiveItems = new HeadersCollection(0);
				
				// Returning the exclusive items list.
				return this.exclusiveItems;
			}
		} 

		// To check for empty of exclusive items
		internal bool HasExclusiveItems
		{
			get
			{
				// Returns count for having atleast one exclusive item in the region.
				if ( null != this.exclusiveItems )
					return this.exclusiveItems.Count > 0;

				return false;
			}
		}
		#endregion ExclusiveItems

		#region WillScrollbarBeShown - No Param

		/// <summary>
		/// Returns whether a scrollbar can be popoulated.
		/// </summary>
		internal bool WillScrollbarBeShown()
		{
			return this.WillScrollbarBeShown( ScrollbarVisibility.Check );
		}

		#endregion // WillScrollbarBeShown - No Param

		#region PenOrigin
		internal int PenOrigin
		{
			get
			{
				// Gives 0 or 1 depending on whether the cached scroll origin is even or odd.
				return this.cachedScrollOriginValue % 2;
			}
		}
		#endregion PenOrigin

        #region IsActiveScrollRegion

        /// <summary>
        /// Indicates if this ScrollRegion is the ActiveColScrollRegion or ActiveRowScrollRegion.
        /// </summary>
        /// <value>if <see cref="Infragistics.Win.UltraWinGrid.UltraGridLayout.RowScrollRegions"/> or <see cref="Infragistics.Win.UltraWinGrid.UltraGridLayout.ColScrollRegions"/> has multiple ScrollRegions, then this method will return true if this ScrollRegion is the active. This will only return true for row or column scroll regions.</value>
        /// <remarks>
        /// <para class="body">This property will return false for any scroll region except for row or column scroll regions.</para>
        /// </remarks>
        public abstract bool IsActiveScrollRegion { get; }

        #endregion //IsActiveScrollRegion

        #region RaiseScrollPatternScrollPercentPropertyIdChanged

        internal abstract void RaiseScrollPatternScrollPercentPropertyIdChanged();

        #endregion //RaiseScrollPatternScrollPercentPropertyIdChanged

		#endregion // Exposed Public Properties
    }
	#endregion ScrollRegionBase Abstract Base Class
}
