using System;
using System.Security;
using System.Security.Permissions;
using System.Text;
using Infragistics.Shared;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Object that represents a band header in the user interface. It is used for layout as well as for selecting all columns in the column header band.
	/// </summary>
	[Serializable]	
	public sealed class BandHeader : HeaderBase, ISerializable
	{
		#region Private Variables

		private UltraGridBand band;

		#endregion // Private Variables
		
		#region Constructor
		
		internal BandHeader( UltraGridBand band )
		{
			this.band = band;
		}

		private BandHeader( SerializationInfo info, StreamingContext context )
		{
			// Let us know whether or not to use the visible position for serialization
			//
			this.visiblePos = -1;

			this.DeserializeHelper( info, context );
		}
		
		internal void InitBand( UltraGridBand band )
		{
			this.band = band;
			this.InitAppearanceHolder();
		}

		#endregion // Constructor

		#region ISerializable Members

		/// <summary>
		/// Implements ISerializable.GetObjectData
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData( info, context);
		}

		#endregion // ISerializable Members

		#region DefaultCaption

		internal override string DefaultHeaderCaption
		{
			get
			{
				return this.Band.Key;
			}
		}
		#endregion // DefaultCaption

		#region Extent

		internal override int Extent
		{
			get
			{
				// GetExtent expects an origin parameter which for band headers has to be RowSelector.
				//
				return this.Band.GetExtent( BandOrigin.RowSelector );
			}
		}

		// Overload that takes in column scroll region so we 
		// can clip out band header elements properly.
		//
		internal int GetExtent( ColScrollRegion csr )
		{
			// Only a region with an exclusive column scroll region clips the band header; the
			// pre-row area is taken off so the width starts where Extent starts.
			if ( null != csr && null != csr.ExclusiveColScrollRegion )
			{
				return csr.GetBandExtent( this.Band ) - this.Band.PreRowAreaExtent;
			}

			return this.Extent;
		}

		#endregion // Extent

		#region VisiblePosition

		[ EditorBrowsable( EditorBrowsableState.Never ), Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public override int VisiblePosition
		{
			get 
			{
				return base.VisiblePosition;
			}
			set 
			{
				// A band header's place is set by the band, so setting it is always rejected.
				throw new System.NotSupportedException( Shared.SR.GetString("LE_NotSupportedException_21") );
			}
		}
		protected override bool ShouldSerializeVisiblePosition()
		{
			// The position is never written, because it cannot be set.
			return false;
		}

		#endregion // VisiblePosition

		#region SelectChange
		internal override SelectChange SelectChangeType
		{
			get
			{
				return SelectChange.Band;
			}
		}
		#endregion // SelectChange

		#region ComputeHeight

		internal int GetBandHeaderHeight( ) 
		{
			return this.GetBandHeaderHeight( false );
		}

		internal int GetBandHeaderHeight( bool ignoreHidden )
		{
			// A hidden header takes no vertical space unless the caller asks for the height it
			// would have if shown.
			if ( !ignoreHidden && ! this.Band.HeaderVisible )
				return 0;

			int defaultHeight = 0;

			int textHeight = 0;

			AppearanceData headerAppData = new AppearanceData();
			AppearancePropFlags headerFlags = AppearancePropFlags.FontName | AppearancePropFlags.Image
				| AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline
				| AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize;

			this.ResolveAppearance(ref headerAppData, headerFlags);

			// For vertically oriented text, the text eats up all the afforded width, so calculate
			// the composite string height.
			// 
			TextOrientationInfo orientation = Band.Header.TextOrientationResolved;

			// A null orientation is treated like horizontal and measured by font height alone.
			if ( null != orientation && ! object.Equals( orientation, TextOrientationInfo.Horizontal ) )
			{
				// In card view the band extent does not bound the caption, so a very large width
				// is passed to let the caption lay out without wrapping.
				int expectedExtent = this.Band.CardView ? 100000 : this.Band.GetExtent( BandOrigin.RowSelector );
				Size s = Band.Layout.CalculateFontSize( ref headerAppData, Band.Header.Caption, expectedExtent, orientation );
				textHeight = s.Height;
			}
			else
				textHeight = this.Band.Layout.CalculateFontHeight(ref headerAppData);

			// Image
			// 
			Size imageSize = Size.Empty;
			if ( null != headerAppData.Image )
			{
				Image image = headerAppData.GetImage( Band.Layout.Grid.ImageList );
				if ( null != image )
					imageSize = image.Size;
			}

			// Text and image share the height, so the taller of the two wins; e.g. a 13 pixel font
			// beside a 16 pixel image gives 16.
			defaultHeight = Math.Max( textHeight, imageSize.Height );

			// Border thickness counts once for the top and once for the bottom edge.
			int headerBorders = 2 * this.Band.HeaderBorderThickness;
			defaultHeight += headerBorders;

			// Fixed padding added on top of the borders, so a 13 pixel font with a 1 pixel border
			// gives 13 + 2 + 4 = 19.
			defaultHeight += 4;

			return defaultHeight;
		}

		#endregion // ComputeHeight

		#region Height

		/// <summary>
		/// Returns the height of the band header in pixels if applicable. If the band header has not been displayed yet, or if it is not applicable because the underlying API does not support it, or if hidden, it will return zero.
		/// </summary>
		public override int Height
		{
			get
			{
				// Height follows the band's header visibility, so a hidden header reports zero.
				return this.GetBandHeaderHeight( false );
			}
		}

		#endregion // Height
		
		#region Band

		/// <summary>
		/// Returns the <b>UltraGridBand</b> instance to which this <b>BandHeader</b> object belongs.
		/// </summary>
		[ Browsable( false ) ]
		public override UltraGridBand Band
		{
			get{ return this.band; }
		}

		#endregion //Band

		#region GetActualWidth

		internal override int GetActualWidth( bool ignoreDraggingWidth )
		{
			return this.Band.GetActualWidth( ignoreDraggingWidth );
		}

		#endregion // GetActualWidth

		#region Fixed

		/// <summary>
		/// Returns or sets a value indicating whether the node is fixed or not.
		/// </summary>
		[Browsable(false)]
		public override bool Fixed
		{
			get 
			{                   
				return base.Fixed;
			}
			set 
			{
				// Fixing of a band header is controlled by the band, so setting it here always
				// throws.
				throw new NotSupportedException( "Fixed property is not supported on BandHeaders." );
			}
		}

		#endregion //Fixed

		#region FixedHeaderIndicator

		/// <summary>
		/// Specifies or returns a value indicating whether and how to render the indicator which shows headers are fixed.
		/// </summary>
		[Browsable(false)]
		public override FixedHeaderIndicator FixedHeaderIndicator
		{
			get 
			{   
				return base.FixedHeaderIndicator;
			}
			set 
			{
				throw new NotSupportedException("FixedHeaderIndicator property is not supported on BandHeaders.");
			}
		}

		#endregion // FixedHeaderIndicator

		#region Hidden

		internal override bool Hidden
		{
			get { return !this.Band.HeaderVisible; }
		}

		#endregion // Hidden

		#region PivotOnRowScrollRegion

		internal override bool PivotOnRowScrollRegion
		{
			get { return false; }
		}

		#endregion // PivotOnRowScrollRegion

		#region PivotOnColScrollRegion

		internal override bool PivotOnColScrollRegion
		{
			get { return false; }
		}

		#endregion // PivotOnColScrollRegion

		#region GetRelatedVisibleCol

		internal override UltraGridColumn GetRelatedVisibleCol( UltraGridColumn column,
			NavigateType navType, bool includeNonActivateable )
		{
			HeadersCollection allHeaders = this.Band.OrderedHeaders;

			if ( null == allHeaders )
				return null;

			UltraGridColumn retColumn;
			UltraGridGroup group = column.GroupResolved;
			retColumn = null;
            
			ColScrollRegion csr = column.Header.ExclusiveColScrollRegion;

			// Vertical moves stay within one column or group, so they go to the group header when
			// there is one, otherwise to the column's own header.
			if (NavigateType.Above == navType || NavigateType.Below == navType || NavigateType.Topmost == navType || NavigateType.Bottommost == navType)
			{
				if (null != group)
				{
					return group.Header.GetRelatedVisibleCol( column, navType, includeNonActivateable );
				}
				else
				{
					return column.Header.GetRelatedVisibleCol( column, navType, includeNonActivateable );
				}
			}
            
			bool	foundHeader = false;

            
			foreach(HeaderBase header in allHeaders)
			{
				if(!header.Hidden)
				{
					// Headers in another exclusive column scroll region are skipped, so moves
					// never cross into a different region.
					if ( header.ExclusiveColScrollRegion != csr )
						continue;

					if ( NavigateType.First == navType )
					{
						retColumn = header.GetFirstVisibleCol( includeNonActivateable );

						if ( null != retColumn )
							break;
					}

					// Once the current header has been passed, the first visible column of any
					// later header is the next column.
					if ( NavigateType.Next == navType && foundHeader )
					{
						retColumn = header.GetFirstVisibleCol( includeNonActivateable );
						if ( null != retColumn )
							break;
					}

					// The header that owns the column is found either through its group or
					// directly; this sets foundHeader for the headers after it.
					if ( ( null != group && group.Header == header ) || column.Header == header )
					{
						foundHeader = true;
						if ( NavigateType.Next == navType )
						{  
							retColumn = header.GetNextVisibleCol( column, includeNonActivateable );

							if ( null != retColumn )
								break;							
						}
						else if ( NavigateType.Prev == navType )
						{
							// If the column has no earlier sibling in its own header, retColumn
							// keeps the last visible column of the headers before it, and the loop
							// stops here.
							UltraGridColumn sibling = header.GetPrevVisibleCol( column, includeNonActivateable );

							if ( null != sibling )
								retColumn = sibling;

							break;
						}

					}

					// For Prev this runs on every header before the current one, so retColumn ends
					// up as the last visible column of the nearest earlier header.
					if (NavigateType.Last   == navType ||
						NavigateType.Prev   == navType )
					{
						UltraGridColumn temp = header.GetLastVisibleCol( includeNonActivateable );

						if (temp != null)
							retColumn = temp;
					}
				}
			}
			// Null when no visible header in the region gives a match, e.g. Next from the last
			// column.
			return retColumn;
		}

		#endregion // GetRelatedVisibleCol

		#region Clone

		internal BandHeader Clone()
		{
			// A shallow copy, so the clone shares the band reference and other reference members
			// with this header.
			BandHeader clone = (BandHeader)this.MemberwiseClone();

			if ( null == clone )
				return null;

			return clone;
		}

		#endregion // Clone

		#region ResetFixed

		/// <summary>
		/// Resets the fixed property to its default state. Note that the Fixed property is not supported on BandHeaders. 
		/// </summary>  
		public override void ResetFixed()
		{
			// We don't wanna serialize the fixed properties for band headers since we
			// can't really fix/unfix them because fixing of a band header 
			// is controlled by the band.
			//
		}

		#endregion // ResetFixed

		#region ResetFixedHeaderIndicator

		/// <summary>
		/// Resets the FixedHeaderIndicator property to its default state. Note that the FixedHeaderIndicator 
		/// property is not supported on BandHeaders. 
		/// </summary> 
		public override void ResetFixedHeaderIndicator()
		{
			// We don't wanna serialize the fixed header indicator for band headers since 
			// it not really applicable to them - you can't fix unfix a band header and 
			// have the fixed indicator on them.
			//
		}

		#endregion // ResetFixedHeaderIndicator

		#region ActivationResolvedInternal

		internal override Activation ActivationResolvedInternal
		{
			get
			{
				UltraGridBand band = this.Band;

				// A band with no header or a disabled header cannot be activated; otherwise it can
				// only be activated, never edited.
				if ( null == band.Header || ! band.Header.Enabled )
					return Activation.Disabled;
				else
					return Activation.ActivateOnly;
			}
		}

		#endregion // ActivationResolvedInternal

		#region SelectionStrategyDefault

		internal override ISelectionStrategy SelectionStrategyDefault
		{
			get { return null; }
		}

		#endregion // SelectionStrategyDefault

		#region IsValidDropArea

		internal override bool IsValidDropArea( DropLocationInfo dropLocationInfo, Point point )
		{
			return false;
		}

		#endregion // IsValidDropArea

		#region CalcSelectionRange

		internal override void CalcSelectionRange( Selected newSelection, bool clearExistingSelection, bool select, Selected initialSelection )
		{
		}

		#endregion // CalcSelectionRange

		#region InternalSetWidth( int newWidth )
		internal override void InternalSetWidth( int newWidth, bool autofit )
		{
			// If it's the first item in the col region then the row selector extent
			// also factors in the new width.
			//
			if ( this.FirstItem )
				newWidth -= this.RowSelectorExtent;

			this.Column.SetWidth( newWidth, true, true, true, true, true, false, false );
		}
		#endregion // InternalSetWidth( int newWidth )
	
		#region Accessibility Functions

		#region BandHeaderAccessibleObject Class

		/// <summary>
		/// Accessibility Wrapper for the <see cref="Infragistics.Win.UltraWinGrid.BandHeader"/> object
		/// </summary>
		public class BandHeaderAccessibleObject : HeaderAccessibleObjectBase
		{
			#region BandHeaderAccessibleObject	(Constructor)
            /// <summary>
            /// Initializes a new instance of the <see cref="BandHeaderAccessibleObject"/> class.
            /// </summary>
            /// <param name="bandHeader">The band header</param>
            /// <param name="parent">The parent accessible object</param>
			public BandHeaderAccessibleObject( BandHeader bandHeader, Infragistics.Win.UltraWinGrid.HeadersCollection.HeadersAccessibleObject parent )
				: base( bandHeader, parent )
			{				
			}
			#endregion BandHeaderAccessibleObject	(Constructor)

			#region Bounds
			/// <summary>
			/// Returns the bounds of the header.
			/// </summary>
			public override System.Drawing.Rectangle Bounds
			{
				get
				{
					UIElement uiElement = this.ParentInternal.UIElement;

					if ( null == uiElement )
						return System.Drawing.Rectangle.Empty;

					bool found = false;

					foreach( UIElement child in uiElement.ChildElements )
					{
						// Looks for the child element for this header, skipping the band headers
						// container itself, which can also carry this header as context.
						if ( null != child && child.GetType( ) != typeof( BandHeadersUIElement ) && child.HasContext( this.Header, false ) )
						{
							uiElement = child;
							found = true;
							break;
						}
					}//end - foreach child

					if ( ! found || null == uiElement )
						return System.Drawing.Rectangle.Empty;

					Control control = uiElement.Control;

					if ( null == control )
						return System.Drawing.Rectangle.Empty;

					// ClipRect is in control coordinates, so it is turned into screen coordinates
					// for accessibility clients.
					return control.RectangleToScreen( uiElement.ClipRect );
				}
			}
			#endregion Bounds
		
			#region State
			/// <summary>
			/// State of the header
			/// </summary>
			public override System.Windows.Forms.AccessibleStates State
			{
				get
				{
					
					if ( this.HiddenResolved )
						return System.Windows.Forms.AccessibleStates.Invisible;

					return System.Windows.Forms.AccessibleStates.ReadOnly;					
				}
			}
			#endregion State
		
			#region Role
			/// <summary>
			/// Returns the role of this object - in this case StaticText
			/// </summary>
			public override System.Windows.Forms.AccessibleRole Role
			{
				get
				{
					return System.Windows.Forms.AccessibleRole.StaticText;
				}
			}
			#endregion Role

			#region Navigate
			/// <summary>
			/// Navigates to another object
			/// </summary>
			/// <param name="navdir">The direction in which to navigate</param>
			/// <returns></returns>
			public override System.Windows.Forms.AccessibleObject Navigate(System.Windows.Forms.AccessibleNavigation navdir)
			{
				switch ( navdir )
				{
					// The header has no accessible children.
					case System.Windows.Forms.AccessibleNavigation.FirstChild:
						return null;
					case System.Windows.Forms.AccessibleNavigation.LastChild:
						return null;
					case System.Windows.Forms.AccessibleNavigation.Down:
					case System.Windows.Forms.AccessibleNavigation.Next:
						// Moving down or next goes to the first visible column header, using
						// layout order when row layout is on.
						if ( this.Band.UseRowLayoutResolved )
							return this.ParentInternal.GetAccessibleObjectFor( this.Band.LayoutOrderedVisibleColumnHeaders.FirstVisibleHeader );
						else
							return this.ParentInternal.GetAccessibleObjectFor( this.Band.OrderedHeaders.FirstVisibleHeader );
					default:
						return null;

				}
			}
			#endregion // Navigate

			#region Band
			/// <summary>
			/// Returns the band of the header.
			/// </summary>
			public UltraGridBand Band
			{
				get{ return ((BandHeader)this.Header).Band; }
			}
			#endregion Band
		}

		#endregion // BandHeaderAccessibleObject Class
		#endregion // Accessibility Functions

		#region TextOrientationDefault

		internal override TextOrientationInfo DefaultTextOrientation
		{
			get
			{
				return null;
			}
		}

		#endregion // TextOrientationDefault

		#region SizeResolved
		/// <summary>
		/// Returns the size of the band header, made of the band's extent and the header height.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override Size SizeResolved
		{
			get
			{
				UltraGridBand band = this.Band;
				if ( band != null )
					return new Size( band.GetExtent( BandOrigin.RowSelector ), this.Height );
				else
					return Size.Empty;
			}
		}
		#endregion SizeResolved
	}
}
