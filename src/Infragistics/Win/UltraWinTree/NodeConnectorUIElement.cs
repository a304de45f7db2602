using Infragistics.Shared;
using System.Drawing;
using System.Windows.Forms;


namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Draws one vertical connector line between nodes, in the tree's connector colour and border
	/// style.
	/// </summary>
	public class NodeConnectorUIElement : UIElement
	{
		#region Constructor
		
        public NodeConnectorUIElement( UIElement parent ) : base( parent )
		{	
		}
		#endregion //Constructor
			
		#region InitAppearance (override)

		/// <summary>
		/// Only the border colour is supplied, because DrawForeground draws the line as a border.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps  )
		{
			appearance.BorderColor = this.TreeControl.NodeConnectorColorResolved;
		}
		#endregion // InitAppearance (override)

		#region DrawBackColor (override)
		/// <summary>
		/// Draws the element's background color(s), NOT including the image background.
		/// Override this method to custom-draw the element.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// do nothing, since we will draw the line ourselves in DrawForeground()
		}
		#endregion // DrawBackColor (override)
		
		#region DrawImageBackground (override)
		/// <summary>
		/// Draws the element's background image.  Override this method to custom-draw the
		/// element.  By default, this method draws the image and the image background color.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// do nothing, since we aren't drawing anything here
		}

		#endregion // base.DrawImageBackground

		#region DrawForeground (override)
		/// <summary>
		/// Draws the element's foreground
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			// Skipping when the invalid area misses this element avoids redrawing every connector
			// on each paint.
			Rectangle invalidRect = drawParams.InvalidRect;

			// first check whether the node connector intersects the invalid
			// rect -- if so, it will need to be redrawn
			//
			if ( !invalidRect.IntersectsWith( drawParams.ElementDrawingRect ) )
				return;

            // Use a copy of the rectangle because it gets modified below.
            //
            System.Drawing.Rectangle rectValue = new Rectangle(
                this.rectValue.X, this.rectValue.Y, this.rectValue.Width, this.rectValue.Height );

            // modify the rect to position the lines closer to the nodes
			rectValue.X = ( rectValue.Left + rectValue.Right ) / 2;
			// The rectangle is narrowed to a one-pixel column at the horizontal centre; for X 10
			// and width 9 the line sits at X 14.
			rectValue.Width = 1;
			// One extra pixel lets this segment meet the next one so the line shows no gaps.
			rectValue.Height++;
	
			// Only the left edge of the one-pixel rectangle is drawn, producing a single vertical
			// line.
			Border3DSide borders = Border3DSide.Left;
					
			// based upon our style, vary the rect we're drawing by just a bit
			//
			switch ( this.TreeControl.NodeConnectorBorderStyle )
			{
				// Dotted and dashed lines are kept on even Y and even height so patterns of
				// stacked segments stay in phase; Y 7 becomes 6, height 11 becomes 10.
				case UIElementBorderStyle.Dotted:
				case UIElementBorderStyle.Dashed:
				{
					// Modified the drawing function a bit so that the 
					// connectors line up if the element doesn't start 
					// on the ypos=0
					//
					// in some cases we need to adjust the rect upwards by 
					// 1 pixel to get our dotted lines lined up right
					//
					if ( rectValue.Y % 2 > 0 )
						rectValue.Y -= 1;

					// in some cases we need to adjust the rect height by one pixel
					// to get our dotted lines lined up right
					//
					if ( rectValue.Height % 2 > 0 )
						rectValue.Height -= 1;
				
					break;
				}

				// These styles draw correctly on the plain one-pixel rectangle.
				case UIElementBorderStyle.Solid:
				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.Raised:
					break;

				// Soft styles draw two edges, so the rectangle widens to two pixels and the right
				// edge is added.
				case UIElementBorderStyle.InsetSoft:
				{
					rectValue.Width += 1;
					borders |= Border3DSide.Right;
					break;
				}
				
				// Widening to the left keeps the raised line aligned with the centre used by the
				// other styles.
				case UIElementBorderStyle.RaisedSoft:
				{
					rectValue.X -= 1;
					rectValue.Width += 1;
					borders |= Border3DSide.Right;
					break;
				}
			}

			// The invalid rectangle is passed so drawing is clipped to the area being repainted.
			drawParams.DrawBorders( this.TreeControl.NodeConnectorBorderStyle,	
				borders,  
				drawParams.AppearanceData.BorderColor, 
				rectValue, 
				drawParams.InvalidRect );
		}
		#endregion // base.DrawForeground

		#region TreeControl
		/// <summary>
		/// Returns the UltraTree who owns this element.
		/// </summary>
		public UltraTree TreeControl
		{
			// Null when the element is not hosted in an UltraTree; the drawing code assumes it is
			// present.
			get { return (UltraTree)this.GetContext( typeof( UltraTree ) ); }
		}

		#endregion //TreeControl
	}
}
