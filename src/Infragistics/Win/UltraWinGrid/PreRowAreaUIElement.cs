using System;
using System.Collections;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Infragistics.Win.UltraWinGrid
{
	// UIElement class to render the indentation and row indicator
	//
	/// <summary>
	/// A UIElement derived class used to display the row selector
	/// </summary>
	public class PreRowAreaUIElement : UIElement
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">UIElement from which to derive bounds and child elements</param>
		public PreRowAreaUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Initializes the element.
		/// </summary>
		/// <param name="row">Reference to a row object</param>
		public void Initialize(UltraGridRow row)
		{
			this.PrimaryContext = row;
		}

		/// <summary>
		/// Initializes a structure with the appearance settings the element should have.
		/// </summary>
		/// <param name="appearance">AppearanceData to initialize with the element's appearance settings.</param>
		/// <param name="requestedProps">A AppearancePropFlags that specifies which appearance settings should be resolved.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The connector colour is also used as the 3D base, so raised styles shade from that
			// same colour.
			appearance.BorderColor		= this.Row.Layout.RowConnectorColorResolved;
			appearance.BorderColor3DBase = appearance.BorderColor;
		}

		/// <summary>
		/// UltraGridRow represented by this UI element
		/// </summary>
		/// <remarks>
		/// <p class="body">This property returns the row last used to initialize the <see cref="UIElement"/>.</p>
		/// </remarks>
		public UltraGridRow Row
		{
			get { return (UltraGridRow)this.GetContext(typeof(UltraGridRow)); }
		}

		/// <summary>
		/// Used to determine if the element is selectable.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the ISelectableItem interface for the last object used to initialize the
		/// element object with the Initialize method.</p>
		/// </remarks>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			// This area is never selectable.
			get { return null; }
		}                
		

		/// <summary>
		/// Overridden. Used to size and position any child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraGridRow row = this.Row;

			// check for row indentation display
			//
			if ( !row.HasExpansionIndicator )
			{
				if ( this.childElementsCollection != null &&
					 this.childElementsCollection.Count > 0 )
				{
					// Rows without an expansion indicator keep no child elements.
					this.childElementsCollection.Clear();
				}

				return;
			}

			// we need to display an expansion indicator element.
			// It is the only child element so get it directly
			//
			ExpansionIndicatorUIElement expansionIndicatorElement = null;

			if ( this.childElementsCollection != null &&
				 this.childElementsCollection.Count > 0 )
			{
				// The existing indicator is reused across layout passes, and a new one is created
				// only when none is found.
				expansionIndicatorElement = (ExpansionIndicatorUIElement)UIElement.ExtractExistingElement( (ArrayList)this.childElementsCollection, typeof(ExpansionIndicatorUIElement), false );
			}

			if ( expansionIndicatorElement == null )
			{
				expansionIndicatorElement = new ExpansionIndicatorUIElement( this );
				this.ChildElements.Add( expansionIndicatorElement );
			}

			UltraGridBand band = row.BandInternal;

			Rectangle rect = this.Rect;

			// position the expansion indicator element in the middle of the
			// row connector line
			//
			expansionIndicatorElement.Rect = new Rectangle( 
				rect.Left + band.RowConnectorLineOffset - band.ExpansionIndicatorWidth / 2, 
				rect.Top + 1 + ( rect.Height - band.ExpansionIndicatorWidth ) / 2,
				band.ExpansionIndicatorWidth, 
				band.ExpansionIndicatorWidth ); 
		}

		/// <summary>
		/// Used to draw the background color
		/// </summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{ 
		}


		/// <summary>
		/// Used to draw the background image.
		/// </summary>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{ 
		}


		/// <summary>
		/// Used to draw the foreground.
		/// </summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			UltraGridRow row		 = this.Row;
			UltraGridRow parentRow = row.ParentRow;

			// if this is a group by child row but it is not the
			// expandible parent then punt since it doesn't connect
			// to anything
			//
			if ( parentRow is UltraGridGroupByRow &&
				!row.HasExpansionIndicator )
			{
				// A group-by child without its own indicator draws nothing when indicators are
				// never shown or when it has no siblings.
				if ( ( ShowExpansionIndicator.Never == row.BandInternal.ExpansionIndicatorResolved ) ||
					( !row.HasNextSibling( false, true, IncludeRowTypes.SpecialRows ) &&
					!row.HasPrevSibling( false, true, IncludeRowTypes.SpecialRows ) ) )
					return;
			}

			// adjust the rectangle for a right to left layout
			//
			Rectangle rect = this.rectValue;
			// The mirrored rect is used only for the invalid-area test below. The line itself is
			// laid out from the unmirrored rectValue.
			drawParams.AdjustForRightToLeft( ref rect );
			
			// see if we really need to draw this rect
			//
			Rectangle invalidRect = drawParams.InvalidRect;
			if ( !invalidRect.IntersectsWith( rect ) )
				return;

			Rectangle lineRect = this.rectValue;

			// This is the vertical centre that the horizontal connector is drawn on. For example,
			// Top 0 and Bottom 20 give (0 + 20 + 1) / 2 = 10.
			int middle = ( lineRect.Top + lineRect.Bottom + 1 ) / 2;
					
			UltraGridBand band	= row.BandInternal;
			UltraGridLayout layout = band.Layout;
			bool bShowChildBands = layout.ViewStyleImpl.IsMultiBandDisplay;
			if (!bShowChildBands && band.ExpansionIndicatorResolved == ShowExpansionIndicator.Always)
				bShowChildBands = true;

			// connectors are only drawn in an UltraGrid
			//
			if(!(layout.Grid is UltraGrid))
				bShowChildBands = false;

			// a flat, single band grid shows no connectors unless the
			// expansion indicator is explicitly shown
			//
			if(bShowChildBands && band.ParentBand == null && !band.HasChildBands()) 
			{
				// A single band with no child bands keeps connectors only when the indicator is
				// set to something other than Never or Default.
				if(band.ExpansionIndicatorResolved == ShowExpansionIndicator.Never || band.ExpansionIndicatorResolved == ShowExpansionIndicator.Default)
					bShowChildBands = false;
			}
				
			if ( !bShowChildBands )
				return;

			int horzCoordinate;
			// In multi-row-tier layouts, the first row under a parent with no earlier sibling
			// anywhere starts its line at the element's left edge. Other rows start at the
			// connector line offset.
			if ( layout.ViewStyleImpl.HasMultiRowTiers &&
				parentRow != null && 
				!row.HasPrevSibling( false, true, IncludeRowTypes.SpecialRows ) &&
				!row.HasSiblingInPrevSiblingBand( true ) )
			{
				horzCoordinate = lineRect.Left;
			}
			else if ( parentRow != null ||
				row.HasNextSibling( false, true, IncludeRowTypes.SpecialRows ) ||
				row.HasPrevSibling( false, true, IncludeRowTypes.SpecialRows ) ||
				row.HasSiblingInNextSiblingBand( true ) ||
				row.HasSiblingInPrevSiblingBand( true ) ||
				row.HasChild( true, IncludeRowTypes.SpecialRows ) )
			{
				horzCoordinate = lineRect.Left + band.RowConnectorLineOffset + 1;
			}
			else
			{
				// a lone row has nothing to connect to
				//
				return;
			}

			// Rows in a group-by collection get no horizontal connector here.
			if(row.ParentCollection.IsGroupByRows)
				return;
			
			// draw horizontal line
			//
			if ( row.HasExpansionIndicator )
			{
				// if the ExpansionIndicator is showing, connectors are from the center of the
				// ExpansionIndicator
				//
				if ( ViewStyleBand.Vertical == layout.ViewStyleBand )
					lineRect.X = horzCoordinate + band.ExpansionIndicatorWidth / 2;
				else
					lineRect.X = horzCoordinate;
			}
			else
			{
				lineRect.X = horzCoordinate;
			}

			// Adding 1 makes the line run up to and including this element's right edge, so it
			// meets whatever is drawn next to the row.
			lineRect.Width	= 1 + this.Rect.Right - lineRect.Left;
			lineRect.Y		= middle;
			lineRect.Height = 1;

			Border3DSide sides = Border3DSide.Top;
			UIElementBorderStyle borderStyle = layout.RowConnectorBorderStyle;

			switch( borderStyle )
			{
				case UIElementBorderStyle.Dotted:
				case UIElementBorderStyle.Dashed:
					// offset dotted lines by the pen origin of the scroll region
					//
					int penOrigin = Math.Abs(((ColScrollRegion)this.Parent.GetContext(typeof(ColScrollRegion))).PenOrigin);
					// Dotted and dashed lines are shifted by the scroll region's pen origin so the
					// pattern follows the scroll offset. The width shrinks by the same amount so
					// the right end stays where it was.
					lineRect.X += penOrigin;
					lineRect.Width -= penOrigin;
					break;
				case UIElementBorderStyle.Solid:
					break;
				case UIElementBorderStyle.Raised:
					// Raised styles draw a two-pixel line using both the top and bottom sides.
					lineRect.Height++;
					sides |= Border3DSide.Bottom;
					break;
				case UIElementBorderStyle.RaisedSoft:
					// RaisedSoft also moves up one pixel, so the extra pixel sits above the
					// middle.
					lineRect.Y--;
					lineRect.Height++;
					sides |= Border3DSide.Bottom;
					break;
			}

			drawParams.DrawBorders( borderStyle,
									sides,
									drawParams.AppearanceData.BorderColor,
									lineRect,
									drawParams.InvalidRect );
		}

		public override Infragistics.Win.UIElementBorderStyle BorderStyle
		{
			get
			{
				// The element draws no border of its own. Only the connector drawn in
				// DrawForeground is visible.
				return Infragistics.Win.UIElementBorderStyle.None;
			}
		}

		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				return 0;
			}
		}
  }
}
