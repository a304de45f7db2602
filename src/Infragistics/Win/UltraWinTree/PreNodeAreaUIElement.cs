using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// UI Element for the pre-node area
	/// </summary>
	public class PreNodeAreaUIElement : UIElement
	{
		/// <summary>
		/// Constructor for the pre-node area UI element.
		/// </summary>
		public PreNodeAreaUIElement( UIElement parent ) : base( parent )
		{ 
		}


		/// <summary>
		/// Resolves the default appearance.
		/// </summary>
		/// <param name="appearance">The appearance</param>
		/// <param name="requestedProps">The properties to resolve</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps ) 
		{
			// Without an UltraTree as the control the appearance is left untouched, so the border
			// color stays whatever earlier resolution set.
			UltraTree tree = this.Control as UltraTree;
			
			if ( tree == null )
				return;

			// initialize the border color to the node connector color
			//
			appearance.BorderColor = tree.NodeConnectorColorResolved;
		}


		/// <summary>
		/// The node associated with this UIElement.
		/// </summary>
		public UltraTreeNode	Node
		{
			get 
			{
				// Null when no UltraTreeNode is in this element's context chain.
				return (UltraTreeNode)this.GetContext( typeof(UltraTreeNode) );
			}
		}

		/// <summary>
		/// UI element to be used in full row selection mode so that column cells don't contain the selected background
		/// </summary>
		public override Infragistics.Shared.ISelectableItem	SelectableItem
		{
			get
			{
				// This cast is not null-checked, so the element is assumed to sit only inside an
				// UltraTree here.
				UltraTree tree = this.Control as UltraTree;

				if ( tree.IsInFullRowSelectMode )
					return this.Node;
				else
					return null;
			}
		}

		/// <summary>
		/// Invoked to position any child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// if the node has no expansion indicator then there is
			// nothing to do and we should remove any child elements
			// we may have.
			//
			if ( !this.Node.HasExpansionIndicator )
			{           
				// With no indicator, any indicator left from an earlier layout is dropped so it is
				// not hit-tested or drawn.
				if ( this.childElementsCollection != null && this.childElementsCollection.Count > 0 )
				{
					this.childElementsCollection.Clear();
				}

				return;
			}

			ExpansionIndicatorUIElement expansionIndicatorElement = null;

			// An existing indicator element is reused rather than recreated on every layout pass.
			if ( this.childElementsCollection != null && this.childElementsCollection.Count > 0 )
			{
				// extract existing expansion indicator element
				//
				expansionIndicatorElement = (ExpansionIndicatorUIElement)UIElement.ExtractExistingElement( this.childElementsCollection,
					typeof( ExpansionIndicatorUIElement ), false );
			}

			// if we didn't get on from the list then create a new
			// one and add it
			//
			if ( expansionIndicatorElement == null )
			{

				expansionIndicatorElement = new ExpansionIndicatorUIElement( this );
				this.ChildElements.Add( expansionIndicatorElement );
			}

			Rectangle  rectInsideBorders = this.rectValue;

			// Get the overall maxium height we can have. we will
			// move the rect down to cener it
			//
			int ttlPossibleHeight = 
				this.Node.Control == null ? 9 : this.Node.Control.ExpansionIndicatorSizeResolved.Height;

			// This offset is computed but the rect is placed below by AdjustVAlign, so it does not
			// affect the result.
			int yOffset = ( rectInsideBorders.Top 
				+ 1
				+ ( rectInsideBorders.Height - ttlPossibleHeight ) / 2 );


			// An odd top shifts the center up one pixel, matching the line position used in
			// DrawForeground.
			if ( (rectInsideBorders.Top % 2 )> 0 )
				yOffset -=1;


			// Without a control a 9x9 indicator is assumed; the same fallback is used for the
			// height above.
			Rectangle gridRect = new Rectangle( 0, 0,
				this.Node.Control == null ? 9 : this.Node.Control.ExpansionIndicatorSizeResolved.Width,
				this.Node.Control == null ? 9 : this.Node.Control.ExpansionIndicatorSizeResolved.Height );
			
			// center the rect horizontally and vertiacally.
			//
			DrawUtility.AdjustHAlign( HAlign.Center, ref gridRect, rectInsideBorders );
			// Centering within the whole element puts the button where the connector line meets
			// the node.
			DrawUtility.AdjustVAlign( VAlign.Middle, ref gridRect, rectInsideBorders );

			expansionIndicatorElement.Rect = gridRect;
	
		}

		/// <summary>
		/// Used to paint the background color..
		/// </summary>
		/// <param name="drawParams">Used to access drawing related parameters.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// don't do anything
			//
		}

		/// <summary>
		/// Draws thr background image.
		/// </summary>
		/// <param name="drawParams">Used to access drawing related parameters.</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// don't do anything
			//
		}

		/// <summary>
		/// Used to paint the foreground.
		/// </summary>
		/// <param name="drawParams">Used to access drawing related parameters.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			UltraTree tree = this.Control as UltraTree;
			
			if ( tree == null )
				return;

			// We don't draw expansion lines if ShowLines is false.
			//
			if (!tree.ShowLines)
				return;

			// make sure the portion we are drawing intersects
			// this element's rect
			//
			Rectangle irect = drawParams.InvalidRect;
			// Skips drawing when the invalidated area misses this element, so repaints of other
			// rows cost nothing here.
			if ( !irect.IntersectsWith( drawParams.ElementDrawingRect ) )
				return;

			Rectangle rect = this.rectValue;

			// position the line in the vertical center of the element
			int yOffset = (rect.Top + rect.Bottom + 1 )/ 2;
				// Odd tops move the line up one pixel so it meets the expansion indicator drawn
				// with the same rounding. Example: top 11, bottom 31 gives (11+31+1)/2 = 21, then
				// 20.
				if ( (rect.Top % 2 )> 0 )
					yOffset-=1;

			UltraTreeNode node = this.Node;

			int x = rect.Left + rect.Width / 2;

			// With an indicator the line starts at its right edge, not the element center, so it
			// is not drawn across the button. Without a control half of a 9 pixel indicator is
			// taken as 4.
			if ( this.Node.HasExpansionIndicator )
				x += Node.Control == null ? 4 : this.Node.Control.ExpansionIndicatorSizeResolved.Width / 2;

			// Just draw a line in the center of this node
			// 
			Rectangle borders1 = rect;
			
			// set the left to the right edge of the indenet area
			borders1.X = x;
			// The line runs from x up to and including the right edge of the element.
			borders1.Width = 1 + this.Rect.Right - borders1.Left;
			borders1.Y  = yOffset;
			borders1.Height =  1;
			Border3DSide sides = Border3DSide.Top;

			UIElementBorderStyle borderStyle1 = tree.NodeConnectorBorderStyle;

			switch (borderStyle1)
			{
				case UIElementBorderStyle.Dotted:
				case UIElementBorderStyle.Dashed:
				case UIElementBorderStyle.Solid:
				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.Raised:
					break;

				// The soft styles draw two edges, so the rect is made two pixels tall; RaisedSoft
				// also moves up one so the pair straddles the center line.
				case UIElementBorderStyle.InsetSoft:
					borders1.Height++;
					sides |= Border3DSide.Bottom;
					break;

				case UIElementBorderStyle.RaisedSoft:
					borders1.Y--;
					borders1.Height++;
					sides |= Border3DSide.Bottom;
					break;
			}

			drawParams.DrawBorders(
				borderStyle1, 
				sides, 
				drawParams.AppearanceData.BorderColor, 
				borders1, 
				drawParams.InvalidRect);


		}
		
		/// <summary>
		/// Returns the border style. Overridden to avoid check for border appearance since we don't get it from the control.
		/// </summary>
		public override Infragistics.Win.UIElementBorderStyle BorderStyle
		{
			// Forced to None so the border is not taken from appearance; the connector line is
			// drawn in DrawForeground instead.
			get { return UIElementBorderStyle.None; }
		}

		/// <summary>
		/// Overridden to avoid check for border appearance since we don't get it from the control.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get { return 0;}
		}

	}//end class PreNodeAreaUIElement
}
