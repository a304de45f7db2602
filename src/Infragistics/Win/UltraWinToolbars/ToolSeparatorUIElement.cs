/*
 * Draws a toolbar separator as one or two parallel one-pixel lines. Initialize stores the
 * orientation and toolbar style, and DrawBorders reads both to place the line inside the element's
 * rect and to pick the pens. SeparatorColor and SeparatorColor2 choose the colors: first a custom
 * style-cache value if it is set, then a per-style default, then system colors when no toolbars
 * manager can be found. The back color and image background overrides are empty, so only the lines
 * are painted.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Represents the UIElement for a toolbar separator.
    /// </summary>
    public class ToolSeparatorUIElement : UIElement
    {
	    #region Private Members

		/// <summary>
		/// Set only by Initialize. True gives a vertical line at the horizontal center of the rect;
		/// false gives a horizontal line at the vertical center.
		/// </summary>
		private bool						vertical;

		/// <summary>
		/// Toolbar style passed to Initialize; it drives both the line geometry and the color
		/// defaults.
		/// </summary>
		private ToolbarStyle				style;

		#endregion Private Members

	    #region Private Properties

		/// <summary>
		/// Primary line color, used by every branch of DrawBorders.
		/// </summary>
		private Color SeparatorColor
		{
			get

			{
                UltraToolbarsManager thisToolbarsManager = this.ToolbarsManager;

                // Without a toolbars manager ancestor, the style cache is never consulted and the
                // system dark color is used.
                if ( thisToolbarsManager == null )
                   return SystemColors.ControlDark;

				// Every fallback passed here is Color.Empty, so an empty result means no custom
				// separator color has been set.
				Color cachedColor =  (Color)StyleUtils.GetCachedPropertyVal( thisToolbarsManager, StyleUtils.CustomProperty.ToolSeparatorColor,
					Color.Empty, Color.Empty, Color.Empty );
				
				if ( false == cachedColor.IsEmpty )
				{
					return cachedColor;
				}

				// Office2000 and Office2003 use the system dark color, Office2010 and Office2013
				// read static color tables, and the other listed styles read the manager's
				// MSColors.
				switch (this.Style)
				{
					case ToolbarStyle.Office2003:
						
						return SystemColors.ControlDark;

					case ToolbarStyle.Office2007:
						
						return thisToolbarsManager.MSColors.SeparatorDark;

					case ToolbarStyle.ScenicRibbon:
                    case ToolbarStyle.VisualStudio2005:

						return thisToolbarsManager.MSColors.SeparatorDark;

					case ToolbarStyle.Office2000:

						return SystemColors.ControlDark;

					case ToolbarStyle.Office2000Plus:

						return thisToolbarsManager.MSColors.SeparatorDark;

                    case ToolbarStyle.WindowsVista:

                        return thisToolbarsManager.MSColors.SeparatorDark;

                    case ToolbarStyle.Office2010:

                        return Office2010ColorTable.Colors.SeparatorDark;

                    case ToolbarStyle.Office2013:

                        return Office2013ColorTable.Colors.SeparatorDark;
				}

				// Styles not listed in the switch also get the system dark color.
				return SystemColors.ControlDark;
			}
		}

		/// <summary>
		/// Second line color, drawn next to the primary line. Office2003 and Office2000Plus return
		/// the same dark color here as SeparatorColor does.
		/// </summary>
		private Color SeparatorColor2
		{
			get
			{
                UltraToolbarsManager thisToolbarsManager = this.ToolbarsManager;

                if ( thisToolbarsManager == null )
                   return SystemColors.ControlLightLight;

				Color cachedColor =  (Color)StyleUtils.GetCachedPropertyVal( thisToolbarsManager, StyleUtils.CustomProperty.ToolSeparatorColor2,
					Color.Empty, Color.Empty, Color.Empty );

				if ( false == cachedColor.IsEmpty )
				{
					return cachedColor;
				}

				switch (this.Style)
				{
					case ToolbarStyle.Office2003:

						return SystemColors.ControlDark;


					case ToolbarStyle.Office2007:						
					{
						return thisToolbarsManager.MSColors.SeparatorLight;
					}

					case ToolbarStyle.ScenicRibbon:
                    case ToolbarStyle.VisualStudio2005:

						return thisToolbarsManager.MSColors.SeparatorLight;

					case ToolbarStyle.Office2000Plus:

						return thisToolbarsManager.MSColors.SeparatorDark;

                    case ToolbarStyle.WindowsVista:

						return thisToolbarsManager.MSColors.SeparatorLight;

                    case ToolbarStyle.Office2010:

						return Office2010ColorTable.Colors.SeparatorLight;

                    case ToolbarStyle.Office2013:

						return Office2013ColorTable.Colors.SeparatorLight;
				}

				// Office2000 is not in this switch, so it gets the system highlight color here.
				return SystemColors.ControlLightLight;
			}
		}

		#endregion Private Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolSeparatorUIElement"/> class.
        /// </summary>
        public ToolSeparatorUIElement( UIElement parentElement ) : base( parentElement )
        {
        }

        #endregion Constructors

        #region Base Class Overrides
        
        #region BackColor

        /// <summary>
        /// Draws the background of the ToolSeparatorUIElement
        /// </summary>
        /// <param name="drawParams">Draw parameters</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
        }

        #endregion BackColor

        #region Borders

        /// <summary>
        /// Draws the borders of the ToolSeparatorUIElement.
        /// </summary>
        /// <param name="drawParams">Draw paramaters.</param>
        protected override void DrawBorders( ref Infragistics.Win.UIElementDrawParams drawParams )
		{
			Rectangle rect = this.Rect;

			Point startingPoint = Point.Empty;
			Point endingPoint = Point.Empty;

			// Office2000, Office2000Plus and WindowsVista are not in this set, so their lines take
			// the near full-length branches below.
			bool isThemedStyle = this.Style == ToolbarStyle.Office2003 ||
			                     this.Style == ToolbarStyle.Office2007 ||
			                     this.Style == ToolbarStyle.ScenicRibbon ||
			                     this.Style == ToolbarStyle.Office2010 ||
			                     this.Style == ToolbarStyle.Office2013 ||
			                     this.Style == ToolbarStyle.VisualStudio2005;

			// start w/ 1st pixel. remember that the ending point is 1 pixel past the
			// actual point where it is drawn
			//
			if (this.vertical)
			{
				// Themed vertical lines cover about the middle half of the height. Example: Top 0,
				// Height 20 gives Y from 0+5-1=4 to 20-5-2=13; VisualStudio2005 instead gives 5 to
				// 20-5+1=16.
				if ( isThemedStyle )
				{
					if ( this.Style != ToolbarStyle.VisualStudio2005 )
					{
						startingPoint.X = rect.Left + rect.Width / 2 - 1;
						startingPoint.Y = rect.Top + rect.Height / 4 - 1;

						endingPoint.X = startingPoint.X;
						endingPoint.Y = rect.Bottom - rect.Height / 4 - 2;
					}
					else
					{
						startingPoint.X = rect.Left + rect.Width / 2 - 1;
						startingPoint.Y = rect.Top + rect.Height / 4;

						endingPoint.X = startingPoint.X;
						endingPoint.Y = rect.Bottom - rect.Height / 4 + 1;
					}
				}
				else
				{
					// Non-themed vertical lines span the full height, inset by one pixel at each
					// end.
					startingPoint.X = rect.Left + rect.Width / 2 - 1;
					startingPoint.Y = rect.Top + 1;

					endingPoint.X = startingPoint.X;
					endingPoint.Y = rect.Bottom - 1;
				}
			}
			else if ( isThemedStyle )
			{
				// Themed horizontal lines cover about the middle half of the width. Example: Left
				// 0, Width 40 gives X from 11 to 29 for Office2003, and 9 to 31 for the other
				// themed styles.
				if ( this.Style == ToolbarStyle.Office2003 )
				{
					startingPoint.Y = rect.Top + rect.Height / 2 - 1;
					startingPoint.X = rect.Left + rect.Width / 4 + 1;

					endingPoint.X = rect.Right - rect.Width / 4 - 1;
					endingPoint.Y = startingPoint.Y;
				}
				else
				{
					startingPoint.Y = rect.Top + rect.Height / 2 - 1;
					startingPoint.X = rect.Left + rect.Width / 4 - 1;

					endingPoint.X = rect.Right - rect.Width / 4 + 1;
					endingPoint.Y = startingPoint.Y;
				}
			}
			else
			{
				// Non-themed horizontal lines span the full width, inset by one pixel at each end.
				startingPoint.X = rect.Left + 1;
				startingPoint.Y = rect.Top + rect.Height / 2 - 1;

				endingPoint.X = rect.Right - 1;
				endingPoint.Y = startingPoint.Y;
			}

            Pen pen1, pen2;
			// Two-line styles: the primary line is drawn first, then the points are shifted and
			// the second line is drawn. Office2000 is included here even though it is not a themed
			// style.
			if (this.Style == ToolbarStyle.Office2000 || this.Style == ToolbarStyle.Office2003 ||
				this.Style == ToolbarStyle.Office2007 || this.Style == ToolbarStyle.ScenicRibbon ||
				this.Style == ToolbarStyle.Office2010 || this.Style == ToolbarStyle.Office2013)
			{
				pen1 = Utilities.CreatePen( this.SeparatorColor );
				pen2 = Utilities.CreatePen( this.SeparatorColor2 );

				drawParams.Graphics.DrawLine(pen1, startingPoint, endingPoint );
			
				// Office2000 shifts the second line one pixel sideways only. The other styles
				// shift it one pixel along both axes, so it is also offset along its length.
				if (this.vertical)
				{
					if (this.Style == ToolbarStyle.Office2000)
					{
						startingPoint.X += 1;
						endingPoint.X += 1;
					}
					else
					{
						startingPoint.X += 1;
						startingPoint.Y += 1;
						endingPoint.X += 1;
						endingPoint.Y += 1;
					}

				}
				else
				{
					if (this.Style == ToolbarStyle.Office2000)
					{
						startingPoint.Y += 1;
						endingPoint.Y += 1;
					}
					else
					{

						startingPoint.X += 1;
						startingPoint.Y += 1;

						endingPoint.X += 1;
						endingPoint.Y += 1;
					}
				}

				drawParams.Graphics.DrawLine(pen2, startingPoint, endingPoint );
				// Both pens are disposed after the second line is drawn, unlike the pens obtained
				// from drawParams.GetPen in the branches below.
				pen1.Dispose();
				pen2.Dispose();
				return;
			}

			// WindowsVista draws the second color first at the computed points. It then draws the
			// primary color with both X coordinates moved one pixel left, which is a sideways step
			// only for a vertical line.
			if (this.Style == ToolbarStyle.WindowsVista)
			{
				pen2 = drawParams.GetPen( DrawCache.PenType.Solid, this.SeparatorColor2);

				drawParams.Graphics.DrawLine(pen2, startingPoint, endingPoint );
	
				// move the points in by a pixel
				//
				startingPoint.X -= 1;
				endingPoint.X -= 1;

				// The using block disposes this pen right after its single draw.
				using (pen1 = new Pen(this.SeparatorColor) )
					drawParams.Graphics.DrawLine(pen1, startingPoint, endingPoint );
				return;
			}
		
	        
			// Office2000Plus and any other style not handled above draw a single line in the
			// primary color.
			pen1 = drawParams.GetPen( DrawCache.PenType.Solid, this.SeparatorColor);

			drawParams.Graphics.DrawLine(pen1, startingPoint, endingPoint );
		}
        
        #endregion Borders

        #region ImageBackground

        /// <summary>
        /// Draws the background image of the ToolSeparatorUIElement.
        /// </summary>
        /// <param name="drawParams">Draw paramaters.</param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
        }
        #endregion ImageBackground

        #endregion Base Class Overrides

        #region Non-Public Properties

        #region Style

        /// <summary>
        /// Returns the style passed to Initialize, not a style resolved from the manager.
        /// </summary>
        internal ToolbarStyle Style { get { return this.style; } }

        #endregion Style

        #region ToolbarsManager

        /// <summary>
        /// Walks up the element tree to the nearest ToolbarUIElement. This is null when the
        /// separator is not inside one, and both color properties then fall back to system colors.
        /// </summary>
        internal UltraToolbarsManager ToolbarsManager
        {
            get 
            {
                ToolbarUIElement toolbarElement = 
                    this.GetAncestor(typeof(ToolbarUIElement)) as ToolbarUIElement;

                if (toolbarElement == null)
                    return null;

                return toolbarElement.ToolbarsManager;
            }
        }
        #endregion ToolbarsManager

        #endregion Non-Public Properties

        #region Public Properties

        #region Vertical

        /// <summary>
        /// Gets whether the ToolSeparater is vertical.
        /// </summary>
        public bool Vertical
        { 
            get { return this.vertical; }
        }
        #endregion Vertical

        #endregion Public Properties

        #region Non-Public Methods

        #region Initialize

        /// <summary>
        /// Initializes the ToolSeparatorUIElement and sets the style and orientation
        /// of the ToolSeaparator.
        /// </summary>
        /// <param name="vertical">Whether the ToolSeparator is vertical.</param>
        /// <param name="style">The toolbar's style.</param>
        internal protected void Initialize(bool vertical, ToolbarStyle style)
        {
            // Only stores the values; DrawBorders and the color properties read them the next time
            // the element is drawn.
            this.vertical = vertical;
            this.style = style;
        }
        #endregion Initialize

        #endregion Non-Public Methods
    }
}
