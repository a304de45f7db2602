using Infragistics.Win;
using Infragistics.Win.AppStyling;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Drawing.Drawing2D;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Track UI Element
	/// </summary>
	///
	public class TrackUIElement : UIElement
	{
        /// <summary>
        /// Stores the value set through TickmarkOffset; this element does not read it anywhere
        /// else.
        /// </summary>
        int tickmarkOffset = 0;

		public TrackUIElement(TrackAreaUIElement parent) : base( parent ) 
		{
		}

        private TrackBarEmbeddableUIElement EmbeddableElement
        {
            get { return this.TrackAreaElement.EmbeddableElement; }
        }

	
        /// <summary>
        /// Offset of the tickmarks
        /// </summary>
        internal int TickmarkOffset
        {
            get
            {
                return this.tickmarkOffset;
            }
            set
            {
                this.tickmarkOffset = value;
            }
        }

		private TrackAreaUIElement TrackAreaElement
        {
            // The constructor only takes a TrackAreaUIElement as the parent, which is what makes
            // this cast hold.
            get { return (TrackAreaUIElement)this.Parent; }
		}

		/// <summary>
		/// Draws only two one-pixel lines along the leading edge, BackColor then BackColor2, and
		/// leaves the rest of the track unpainted.
		/// </summary>
		private void DrawOffice2007Background(ref UIElementDrawParams drawParams)
		{
			// Get the edit area rect
			Rectangle drawRect = drawParams.ElementDrawingRect;

			// Fill a one pixel line with the BackColor
			using ( SolidBrush brush = Utilities.CreateSolidBrush( drawParams.AppearanceData.BackColor ) )
			{
				Rectangle rect;

				if ( this.EmbeddableElement.TrackBarEditor.Orientation == System.Windows.Forms.Orientation.Horizontal )
					rect = new Rectangle(drawRect.X, drawRect.Y, drawRect.Width, 1);
				else
					rect = new Rectangle(drawRect.X, drawRect.Y, 1, drawRect.Height);

				drawParams.Graphics.FillRectangle( brush, rect );
			}
			using ( SolidBrush brush = Utilities.CreateSolidBrush( drawParams.AppearanceData.BackColor2 ) )
			{
				Rectangle rect;

				if ( this.EmbeddableElement.TrackBarEditor.Orientation == System.Windows.Forms.Orientation.Horizontal )
					rect = new Rectangle(drawRect.X, drawRect.Y + 1, drawRect.Width, 1);
				else
					rect = new Rectangle(drawRect.X + 1, drawRect.Y, 1, drawRect.Height);

				drawParams.Graphics.FillRectangle( brush, rect );
			}
		}

        // Uses Graphics.FillPath to draw the border and background areas
		private void DrawUnthemedBackground(ref UIElementDrawParams drawParams)
		{
			// Get the edit area rect
			Rectangle drawRect = drawParams.ElementDrawingRect;

            UltraControlBase ctl = this.Control as UltraControlBase;
            // Flat mode skips the bevelled border and just fills the invalid area with the back
            // color.
            if ( null != ctl && ctl.UseFlatModeResolved )
            {
                // Simply call DrawBackColor and exit out
                drawParams.DrawBackColor( drawParams.InvalidRect );
                return;
            }

			GraphicsPath pathBorder = null;
			GraphicsPath pathBack	= null;
			GraphicsPath pathBack2	= null;
			GraphicsPath pathBorder2 = null;

			// Horizontal
			if ( this.EmbeddableElement.TrackBarEditor.Orientation == System.Windows.Forms.Orientation.Horizontal )
			{
				// Height
				int availH = drawRect.Height;
				// A zero height leaves no room for any border or fill, so nothing is drawn.
				if ( availH == 0 )
					return;

				pathBorder = new GraphicsPath();
				pathBorder.AddRectangle( new Rectangle(drawRect.Left, drawRect.Top, drawRect.Width - 1, 1));
				pathBorder.AddRectangle( new Rectangle(drawRect.Left, drawRect.Top + 1, 1, drawRect.Height - 1));
				// One row of the height is now used by the top border; the bottom border only fits
				// if a row is left.
				availH--;

				if ( availH > 0 )
				{
					pathBorder2 = new GraphicsPath();
					pathBorder2.AddRectangle( new Rectangle(drawRect.Left, drawRect.Bottom - 1, drawRect.Width, 1));
					pathBorder2.AddRectangle( new Rectangle(drawRect.Right - 1, drawRect.Top, 1, drawRect.Height - 1));	
					availH--;

					if ( availH > 0 )
					{
						// Top constraint
						int backTop = availH > 1 ? availH / 2 : availH;

						pathBack = new GraphicsPath();
						pathBack.AddRectangle( new Rectangle(drawRect.X + 1, 
							drawRect.Y + 1, drawRect.Width - 3, backTop) );
						availH -= backTop;

						if ( availH > 0 )
						{
							pathBack2 = new GraphicsPath();
							pathBack2.AddRectangle( new Rectangle(drawRect.X + 1,
								drawRect.Y + backTop + 1,
								drawRect.Width - 3, availH ) );
							// This column is filled with BackColor2 to form the inner right edge,
							// next to the right border.
							pathBack2.AddRectangle( new Rectangle(drawRect.Right - 2, 
								drawRect.Top + 1,
								1, drawRect.Height - 2));
						}
					}
				}
			}
			// Vertical
			else
			{
				// Width
				int availW = drawRect.Width;
				// A zero width leaves no room for any border or fill, so nothing is drawn.
				if ( availW == 0 )
					return;

				pathBorder = new GraphicsPath();
				pathBorder.AddRectangle( new Rectangle(drawRect.Left, drawRect.Top, 1, drawRect.Height - 1));
				pathBorder.AddRectangle( new Rectangle(drawRect.Left + 1, drawRect.Top, drawRect.Width - 1, 1));
				availW--;

				if ( availW > 0 )
				{
					pathBorder2 = new GraphicsPath();
					pathBorder2.AddRectangle( new Rectangle(drawRect.Right - 1, drawRect.Top, 1, drawRect.Height));
					pathBorder2.AddRectangle( new Rectangle(drawRect.Left, drawRect.Bottom - 1, drawRect.Width - 1, 1));
					availW--;

					if ( availW > 0 )
					{
						// Left constraint
						int backLeft = availW > 1 ? availW / 2 : availW;

						pathBack = new GraphicsPath();
						pathBack.AddRectangle( new Rectangle(drawRect.X + 1, 
							drawRect.Y + 1, backLeft, drawRect.Height - 3) );
						availW -= backLeft;

						if ( availW > 0 )
						{
							pathBack2 = new GraphicsPath();
							pathBack2.AddRectangle( new Rectangle(
								drawRect.X + backLeft + 1,
								drawRect.Y + 1, 
								availW, drawRect.Height - 3 ) );
								// This row is filled with BackColor2 to form the inner bottom
								// edge, just above the bottom border.
								pathBack2.AddRectangle( new Rectangle(drawRect.Left + 1, 
								drawRect.Bottom - 2,
								drawRect.Width - 2, 1));
						}
					}
				}
			}
			// Fill order matters where areas overlap: the light border goes first and the dark
			// border last, so the dark border ends up on top at the shared corners.
			if ( null != pathBorder )
			{
				using ( SolidBrush brushOuter = drawParams.CreateSolidBrush( drawParams.AppearanceData.BorderColor ) )
				{
					drawParams.Graphics.FillPath( brushOuter, pathBorder );
					pathBorder.Dispose();
				}
			}
			if ( null != pathBack )
			{
				using ( SolidBrush brush3 = drawParams.CreateSolidBrush( drawParams.AppearanceData.BackColor ) )
				{
					drawParams.Graphics.FillPath( brush3, pathBack );
					pathBack.Dispose();
				}
			}
			if ( null != pathBack2 )
			{
				using ( SolidBrush brushBack2 = drawParams.CreateSolidBrush( drawParams.AppearanceData.BackColor2 ) )
				{
					drawParams.Graphics.FillPath( brushBack2, pathBack2 );
					pathBack2.Dispose();
				}
			}
			if ( null != pathBorder2 )
			{
				using ( SolidBrush brushOuter2 = drawParams.CreateSolidBrush( drawParams.AppearanceData.BorderColor2 ) )
				{
					drawParams.Graphics.FillPath( brushOuter2, pathBorder2 );
					pathBorder2.Dispose();
				}
			}
		}





		#region BackColorOverride
        /// <summary>
		/// Indicates whether the element clips its own drawing
		/// </summary>
		protected override bool ClipSelf
			{
			// Returning true makes the element clip its own drawing to its rectangle.
			get
				{
				return true;
				}
			}

        /// <summary>
        /// An image background takes precedence over any of these back color styles, so none of
        /// them is drawn. Any other view style falls back to the base drawing.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
			// First check to see if our appearance has an image background
			// which we should draw instead
			//
			if ( drawParams.AppearanceData.GetImageBackground( this.Enabled ) != null )
				return;
			
			TrackBarViewStyle viewStyle = this.EmbeddableElement.TrackBarEditor.ViewStyleResolved;
			switch (viewStyle)
			{
				case TrackBarViewStyle.Standard:
					this.DrawUnthemedBackground(ref drawParams);
					break;
				case TrackBarViewStyle.Office2007:
					this.DrawOffice2007Background(ref drawParams);
					break;
				default:
					// Call base class' draw method
					base.DrawBackColor(ref drawParams);
					break;
			}
			
        }

        /// <summary>
        /// This method does any drawing necessary to diplay theming
        /// </summary>
        /// <param name="drawParams">Structure that contains Draw parameters</param>
        /// <returns>True if theming is being displayed</returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            return XPThemes.TrackBar.DrawTrack(EmbeddableElement.TrackBarEditor.Orientation,
                                               ref drawParams, this.Rect, drawParams.InvalidRect);
        }
		#endregion //BackColorOverride

        /// <summary>
        /// Resolves the appearance of the track.
        /// </summary>
        /// <param name="appearance">The AppearanceData instance to modify.</param>
        /// <param name="requestedProps">Structure having bit flags indicating which 
        /// AppearanceData properties the UIElement is requesting values for.
        /// Values for only those properties will be looked up. Element can add additional 
        /// flags if needed.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.EmbeddableElement.ResolveTrackAppearance(ref appearance, ref requestedProps, this.UIRole);
        }

		/// <summary>
		/// Called when a mouse button is pressed while the UIElement has captured
		/// the mouse.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data. </param>
		/// <param name="adjustableArea">An "out" parameter indicating if the point is on a part of 
		/// the element that is responsive to user dragging to adjust other elements</param>
		/// <param name="captureMouseForElement">An "out" parameter that is set to the element 
		/// that has captured the mouse</param>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // We want to put the slider in the proper location even if they 
            // don't drag it.
            //
            this.TrackAreaElement.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        /// <summary>
        /// Returns the UIRole of the element. AppStyling uses this to determine the appearance of the element.
        /// </summary>
        public override UIRole UIRole 
        {
            get
            {
                ComponentRole role = this.GetComponentRole();

                // The AppStyling role name depends on the orientation, so each orientation can be
                // styled separately.
                string roleName = this.EmbeddableElement.TrackBarEditor.Orientation == System.Windows.Forms.Orientation.Vertical ? "TrackBarTrackVertical" : "TrackBarTrackHorizontal";

                // Without a component role there is no AppStyling role to return, so this gives
                // null.
                return role == null ? null : role.GetRole(roleName);	
            }
        }
	}
}
