using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Drawing.Drawing2D;
using Infragistics.Win.AppStyling;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	#region SplitterUIElement

	/// <summary>
	/// The <see cref="RowScrollRegion"/> splitter element
	/// </summary>
	public class RowSplitterBarUIElement : SplitterUIElement
	{
        #region Private Members
        
        private RowScrollRegion rowScrollRegion;

        #endregion Private Members

        #region Constructor

        /// <summary>
		/// Creates a new instance of RowSplitterBarUIElement
		/// </summary>
		/// <param name="parent">Parent element</param>
  		public RowSplitterBarUIElement(UIElement parent)
            : base(parent, false)
        {
        }

        /// <summary>
        /// Binds the splitter to the region above it and makes that region the element's primary
        /// context. This must run before drawing or hit testing, because BorderStyle, UIRole and
        /// the adjustment code reach through rowScrollRegion.Layout without a null check.
        /// </summary>
        internal void initialize(RowScrollRegion rowScrollRegion)
        {
            this.rowScrollRegion = rowScrollRegion;			
			this.PrimaryContext = rowScrollRegion;
        }

		#endregion Constructor

		#region InitAppearance
		/// <summary>
		/// Used to setup the appearance of the element
		/// </summary>
		/// <param name="appearance">The structure to be modified</param>
		/// <param name="requestedProps">Provides information about what properties are being request for resolution</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// InitAppearance tolerates an element that has not been initialized yet. When no
			// region or layout is present, the appearance is left as it came in.
			UltraGridLayout layout = this.RowScrollRegion == null ? null : this.RowScrollRegion.Layout;

			if ( layout != null )
			{
                // Horizontal splitter appearance from the layout is merged with the row splitter
                // bar role in its Normal state. Hot or pressed states are never requested here.
                layout.MergeLayoutAppearances( ref appearance, ref requestedProps,
                    UltraGridLayout.LayoutAppearanceIndex.SplitterBarHorizontalAppearance,
                    StyleUtils.Role.RowScrollRegionSplitterBar,
                    Infragistics.Win.AppStyling.RoleState.Normal );
			}
		}
		#endregion InitAppearance

		#region RowScrollRegion

		/// <summary>
		/// Returns the associated <see cref="RowScrollRegion"/> object
		/// </summary>
		public RowScrollRegion RowScrollRegion
		{
			get
			{
				return this.rowScrollRegion;
			} 
		}
		#endregion RowScrollRegion

		#region BorderStyle
		/// <summary>
		/// Gets the border style.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.rowScrollRegion.Layout.BorderStyleSplitter;
			}
		}
		#endregion BorderStyle

		#region SupportsUpDownAdjustmentsFromPoint
        /// <summary>
        /// Determines if the element can be adjusted by dragging at the specified point
        /// </summary>
        /// <param name="point">The point to check</param>
        /// <returns>True if a free sized region exists on both sides of the splitter</returns>
		public override bool SupportsUpDownAdjustmentsFromPoint(Point point)
		{
			
            // Dragging is allowed only when at least one Free region lies at or above this
            // splitter and at least one Free region lies below it. That gives the size change
            // somewhere to come from and somewhere to go.
            int regionCount = this.RowScrollRegion.Layout.RowScrollRegions.Count;
			// The splitter sits below the region at currIndex. The next check reads index
			// currIndex + 1, so this region must not be the last in the collection.
			int currIndex = this.RowScrollRegion.Index;

            // If this region and the next one are both fixed, then return false.
            //
            if ( RowScrollRegion.SizingMode == SizingMode.Fixed
				&& RowScrollRegion.Layout.RowScrollRegions[ currIndex + 1 ].SizingMode == SizingMode.Fixed )
				return false;

			// Example with regions [Fixed, Free, Fixed, Free] and a splitter under index 2: index
			// 3 is Free and index 1 is Free, so the result is true.
			for (int i = currIndex + 1; i < regionCount; i++)				
				if ( RowScrollRegion.Layout.RowScrollRegions[ i ].SizingMode == SizingMode.Free )
					for (int j = currIndex; j >= 0; j--)
						if ( RowScrollRegion.Layout.RowScrollRegions[ j ].SizingMode == SizingMode.Free)
							return true;

            // Reached when every region below, or every region at or above, is Fixed.
            return false;
		}
		#endregion SupportsUpDownAdjustmentsFromPoint
	
		#region ApplyAdjustment
		/// <summary>
		/// Central routine for resizing the associated object
		/// </summary>
		/// <param name="delta">The number of units to adjust</param>
		public override void ApplyAdjustment(Point delta)
		{
			// Only vertical movement resizes row regions, so a purely horizontal drag does
			// nothing.
			if( delta.Y != 0 )
			{
				// A Fixed region cannot take the change itself. The walk goes upward, resizing
				// each Fixed region until the first Free one has been resized, then stops.
				if( this.rowScrollRegion.SizingMode == SizingMode.Fixed )
				{
					for (int i = this.rowScrollRegion.Index; i >=0; i --)
					{
						if ( this.rowScrollRegion.Layout.RowScrollRegions[ i ].SizingMode == SizingMode.Free )
						{
							this.rowScrollRegion.Layout.RowScrollRegions.OnResize( this.rowScrollRegion.Layout.RowScrollRegions[ i ], delta.Y );
							break;
						}
						else
							this.rowScrollRegion.Layout.RowScrollRegions.OnResize( this.rowScrollRegion.Layout.RowScrollRegions[ i ], delta.Y );
					}
				}
				else
					this.rowScrollRegion.Layout.RowScrollRegions.OnResize( this.rowScrollRegion, delta.Y );

				
				// Fixed regions directly below the splitter are resized in order until the first
				// Free region below it is reached.
				for (int i = this.rowScrollRegion.Index + 1; i < this.rowScrollRegion.Layout.RowScrollRegions.Count; i ++)
				{
					if ( this.rowScrollRegion.Layout.RowScrollRegions[ i ].SizingMode == SizingMode.Free )
						break;

					this.rowScrollRegion.Layout.RowScrollRegions.OnResize( this.rowScrollRegion.Layout.RowScrollRegions[ i ], delta.Y );
				}
			}
		}
		#endregion ApplyAdjustment

        #region OnMouseDown

        /// <summary>
        /// Called for all elements in the heirarchy. When the mouse is pressed down. Returns true if the message has been handled
        /// </summary>
        /// <param name="e">Mouse event object</param>
        /// <param name="adjustableArea">True if the origin of the mouse is within an adjustable area</param>
        /// <param name="captureMouseForElement">When setting to true, allows you to set the MouseCaptureElement</param>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// Leaving edit mode is requested after the base handles the press, so a resize drag
			// does not happen while a cell is being edited. The base result is returned unchanged.
			bool result = base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			if ( this.RowScrollRegion != null )
				this.RowScrollRegion.Layout.ExitEditModeHelper( true, true );

			return result;
		}
		#endregion //OnMouseDown

		#region UIRole

		/// <summary>
        /// Returns the associated role object
        /// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// The role is looked up through the region's layout, so this also needs initialize
				// to have run.
				return Infragistics.Win.UltraWinGrid.StyleUtils.GetRole( 
					this.RowScrollRegion.Layout,
					Infragistics.Win.UltraWinGrid.StyleUtils.Role.RowScrollRegionSplitterBar );
			}
		}
		#endregion // UIRole
	}
	#endregion SplitterUIElement

	#region RowSummariesButtonUIElement

	/// <summary>
	/// Summary footer button element.
	/// </summary>
	public class RowSummariesButtonUIElement : UIElement
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="RowSummariesButtonUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public RowSummariesButtonUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor

		#region Private/Internal properties

		/// <summary>
		/// Finds the header this button belongs to by walking up the element contexts. The result
		/// is null when the button is not inside a header.
		/// </summary>
		private HeaderBase Header
		{
			get
			{
				return (HeaderBase)this.GetContext(typeof(HeaderBase), true);
			}
		}

		#endregion // Private/Internal properties

		#region BorderStyle

		/// <summary>
		/// If an element wants to have a border, it should return a value
		/// indicating what border style it wants to have. Returing anything 
		/// other than None will cause the border to automatically be drawn,
		/// and the ClientRect of the element will be shrunk by the border thickness.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				HeaderBase header = this.Header;
				// No border is drawn when there is no header, when the owning control is not an
				// UltraGrid, or in design mode.
				UltraGrid grid = ( null != header ) ? header.Band.Layout.Grid as UltraGrid : null;
				if ( null == header || null == grid || grid.DesignMode )
					return UIElementBorderStyle.None;

				// The button gets a raised border while the mouse is over it. mouseIsDown is never
				// set to true here, so the inset branch cannot be reached.
				bool isMouseInElement = false;
				bool mouseIsDown      = false;
				UIElementBorderStyle boderStyle = UIElementBorderStyle.None;
				

				// Mouse position is read live on every call and converted to control coordinates.
				// OnMouseEnter and OnMouseLeave invalidate so this getter is evaluated again.
				Point mouseWithinContrl = this.Control.PointToClient( Control.MousePosition );
				if ( this.PointInElement( mouseWithinContrl ) )
					isMouseInElement = true;
				

				if ( mouseIsDown )
					boderStyle = UIElementBorderStyle.InsetSoft;
				else if ( isMouseInElement)
					boderStyle = UIElementBorderStyle.RaisedSoft;
			
				return boderStyle;
			}
		}

		#endregion // BorderStyle

		#region DrawForeground

		/// <summary>
		/// The DrawForeground method is passed a UIElementDrawParams structure that
		/// includes all information that your method should need about the drawing
		/// context/surface/tools/and-so-on.
		/// From within this method you should do whatever needs to be done to 
		/// paint your element over the background and any image background already
		/// painted and before any border that may or may not be drawn.
		/// </summary>
		/// <param name="drawParams">A structure previously initialized by the prepare drawParams method.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			HeaderBase header = this.Header;

			if ( null == header )
				return;

			UltraGridLayout layout = header.Band.Layout;

			if ( null == layout )
				return;

			System.Drawing.Image image = layout.SummaryButtonImage;
			System.Drawing.Rectangle rect = this.Rect;

			// The image area is shrunk by the raised border's thickness on every side, so the
			// image never covers the hover border.
			int insetX = layout.GetBorderThickness( UIElementBorderStyle.RaisedSoft );
			rect.Inflate( -insetX, -insetX );

			// With no custom image, a built-in summary icon is drawn in the element's resolved
			// fore color, which depends on whether the element is enabled.
			if ( null == image )
			{
				System.Drawing.Rectangle imageRect = GridDrawUtilities.GetImageRectForElement( ref drawParams, layout, false );
				System.Drawing.Color color = drawParams.AppearanceData.GetForeColor( drawParams.Element.Enabled );

				GridDrawUtilities.DrawRowSummaryIcon( ref drawParams, imageRect, color );					
			}
			else
			{
				int imageWidth = image.Width;
				int imageHeight = image.Height;

				// An oversized image is shrunk uniformly to fit, keeping its aspect ratio. Smaller
				// images are never enlarged. Example: a 32x16 image in a 16x16 rect gets factor
				// 0.5 and is drawn at 16x8.
				if ( imageWidth > rect.Width || imageHeight > rect.Height )
				{
					double scalingFactor = (double) System.Math.Min( rect.Width / (double) imageWidth, rect.Height / (double) imageHeight );

					imageWidth = (int) (scalingFactor * imageWidth);
					imageHeight = (int) (scalingFactor * imageHeight);
				}
						
				// Centers the image in the inset rect. Example: 16x8 in a 16x16 rect at (0,0)
				// gives (0,4,16,8).
				Rectangle imageRect = new System.Drawing.Rectangle(
					rect.X + ( rect.Width - imageWidth ) / 2,
					rect.Y + ( rect.Height - imageHeight ) / 2, 
					imageWidth,
					imageHeight ); 

				// The source rectangle is always the whole image, so scaling is done by the
				// destination rectangle alone.
				drawParams.DrawImage( image, imageRect, new System.Drawing.Rectangle( 0, 0, image.Width, image.Height ), null );
			}
		}
		#endregion // DrawForeground

		#region DrawBackColor

		/// <summary>
		/// The DrawBackColor method is passed a UIElementDrawParams
		/// structure that includes all information you should need about
		/// the drawing context/surface/tools/and-so-on.  From within this
		/// method you should do whatever needs to be done to paint your
		/// element's background.
		/// </summary>
		/// <param name="drawParams">A structure previously initialized by the prepare drawParams method.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}
		#endregion // DrawBackColor

		#region DrawImageBackground

		/// <summary>
		/// The DrawImageBackground method is passed a
		/// UIElementDrawParams structure that includes all information you
		/// should need about the drawing context/surface/tools/and-so-on.
		/// From within this method you should do whatever needs to be done
		/// to paint your element's image background.
		/// </summary>
		/// <param name="drawParams">A structure previously initialized by the prepare drawParams method.</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
		}
		#endregion // DrawImageBackground

		#region DrawFocus

		/// <summary>
		/// The DrawFocus method is passed a
		/// UIElementDrawParams structure that includes all information you
		/// should need about the drawing context/surface/tools/and-so-on.
		/// If the element represents something that can receive the focus
		/// then when it has the focus you should do whatever needs to be
		/// done to draw a focus rect inside of a rect that is returned by
		/// the GetFocusRect method. This should all be done from within
		/// this method.
		/// </summary>
		/// <param name="drawParams">A structure previously initialized by the prepare drawParams method.</param>
		protected override void DrawFocus(ref UIElementDrawParams drawParams)
		{
		}
		#endregion // DrawFocus

		#region OnMouseEnter

		/// <summary>
		/// Called when the mouse enters the element. Default implementation simpyl invalidates ( repaints ) the element.
		/// </summary>
		protected internal override void OnMouseEnter( )
		{
			base.OnMouseEnter( );

			this.Invalidate( );
		}
		#endregion // OnMouseEnter

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves the element. Default implementation simpyl invalidates ( repaints ) the element.
		/// </summary>
		protected internal override void OnMouseLeave( )
		{
			base.OnMouseLeave( );

			this.Invalidate( );
		}
		#endregion // OnMouseLeave

		#region OnMouseDown

		/// <summary>
		/// Called for all elements in the hierarchy when the mouse is pressed down. Returns true if the message is handled and a redraw is therefore needed.
		/// </summary>
		/// <param name="e">Provides data about mouse events.</param>
		/// <param name="adjustableArea">If true, helps determine routing of method calls for AdjustableHeader elements.</param>
		/// <param name="captureMouseForElement">When set to true, allows you to set the MouseCaptureElement.</param>
		/// <returns>True if redraw is needed.</returns>
		protected internal override bool OnMouseDown(MouseEventArgs e,bool adjustableArea, ref UIElement captureMouseForElement)
		{
			HeaderBase header = this.Header;

			// Presses inside the row layout designer are ignored so the designer can handle them.
			if ( null == header || LayoutContainerHelper.IsRowLayoutDesignerElement( this ) )
				return false;

			// exit edit mode
			//
			if ( ! header.Layout.ExitEditModeHelper( true, true ) )
				return true;
			

			if ( this.Enabled )
			{
				// The HeaderUIElement ancestor is passed to the header when the button is clicked.
				// Without it the click only triggers a redraw.
				HeaderUIElement headerUIElement = (HeaderUIElement)this.GetAncestor( typeof(HeaderUIElement) );

				if ( null != headerUIElement )
					header.OnClickSummaryRowsButton( headerUIElement );
			}

			// Mouse capture is not kept, so mouse-up is not routed to this button.
			captureMouseForElement = null;

			// redraw ourselves
			//
			this.Invalidate( );

			return true;
		}		

		#endregion // OnMouseDown
	}

	#endregion // RowSummariesButtonUIElement	

	#region RowUIElement

	/// <summary>
	/// The top most element in the display elements heirarchy for rows
	/// </summary>
	public class RowUIElement : RowUIElementBase 
	{
        /// <summary>
        /// Creates a new instance of the RowUIElement class
        /// </summary>
        /// <param name="parent">The <see cref="UIElement"/> object that containts this element</param>
        public RowUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>
		/// Corresponding row object
		/// </summary>
		public new UltraGridRow Row
		{
			get
			{
				return base.Row;
			}
		}
		
		/// <summary>
		/// Reuses a matching element from the previous child list when one exists, to avoid
		/// allocating a new one on every layout pass. The same pattern applies to the selector and
		/// pre-row area.
		/// </summary>
		protected override RowCellAreaUIElementBase CreateRowCellAreaUIElement(UIElementsCollection oldElems)
		{
			RowCellAreaUIElement rowCellArea = 
				(RowCellAreaUIElement)UIElement.ExtractExistingElement( oldElems, typeof(RowCellAreaUIElement), true );

			return rowCellArea != null ? rowCellArea : new RowCellAreaUIElement(this);
		}

		protected override RowSelectorUIElementBase CreateRowSelectorUIElement(UIElementsCollection oldElems)
		{
			RowSelectorUIElement rowSelector = 
				(RowSelectorUIElement)UIElement.ExtractExistingElement( oldElems, typeof(RowSelectorUIElement), true );

			return rowSelector != null ? rowSelector : new RowSelectorUIElement(this);
		}
		protected override PreRowAreaUIElement CreatePreRowAreaUIElement(UIElementsCollection oldElems)
		{
			PreRowAreaUIElement preRowArea = 
				(PreRowAreaUIElement)UIElement.ExtractExistingElement( oldElems, typeof(PreRowAreaUIElement), true );

			return preRowArea != null ? preRowArea : new PreRowAreaUIElement(this);
		}
		
		/// <summary>
		/// Called when the mouse is pressed down over the row.
		/// </summary>
		protected internal override bool OnMouseDown(MouseEventArgs e,bool adjustableArea, ref UIElement captureMouseForElement)
		{
			ControlUIElementBase ctlUIElem = this.ControlElement;
			UIElement uiElemFromPt = ctlUIElem.ElementFromPoint( e.Location );

			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		/// <summary>
		/// Called when the mouse is released over the row.
		/// </summary>
		/// <param name="e">Provides data about mouse events.</param>
		/// <returns>True if the message was handled.</returns>
		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			ControlUIElementBase ctrlUIElem = this.ControlElement;
			UIElement uiElemFromPt = ctrlUIElem.ElementFromPoint( e.Location );
			
			return base.OnMouseUp( e );
		}
	}
	#endregion RowUIElement
}
