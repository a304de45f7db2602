using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Defines the user interface element for the quick access toolbar's quick customize tool
	/// </summary>
	public class QatQuickCustomizeToolUIElement : SpecialPopupToolUIElement
	{
		#region Constructors

		internal QatQuickCustomizeToolUIElement( UIElement parent, QuickCustomizeToolBase tool ) : base( parent, tool ) 
		{
			// Setting PrimaryContext is what the QuickCustomizeTool property reads back.
			this.PrimaryContext = tool;
		}

		#endregion Constructors

		#region Methods

		#region Protected/Internal Methods

		#region DrawImage

		/// <summary>
		/// Overridden. Draws the image and/or text for this element.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <see cref="DrawParams"/> class has members and methods that make the implementation of this method very simple and straightforward.</p>
		/// <p class="body">Typically, overriders should first override the <see cref="DrawParams.AdjustRegion()">AdjustRegion</see> method to specify how much to shrink the clipping region.</p>
		/// <p class="body">Overriders may want to call the <see cref="DrawParams.DrawRect"/> method to initialize the <see cref="DrawParams.AppearanceData"/> struct to the colors appropriate for the element.</p>
		/// <p class="body">Overriders may want to use the <see cref="DrawParams.DrawFocus"/> method to display an indication that the element has focus.</p>
		/// <p class="body">Overriders may want to use a sub-class of the AppearanceData object to check for non-standard properties.</p>
		/// <p class="body">Overriders <b>must</b> ultimately use the <see cref="UltraWinToolbars.AppearanceData"/> struct's <see cref="AppearanceData.DrawText"/> method to draw any text they wish to draw using the properties of the AppearanceData struct.</p>
		/// <p class="body">Overriders <b>must</b> use the <see cref="DrawParams.DrawImage(Image)"/> method to draw the image if an image is being displayed.</p>
		/// <p class="body">Overriders <b>must</b> also use the <see cref="DrawParams.VisibleRect"/> property for the bounding rectangle of any text string they draw. Doing so protects them from being unreadable when the element gets cut off by one of its parents.</p>
		/// <p class="note"><b>Note:</b> the <see cref="DrawParams.DrawRect">DrawParams.DrawRect</see> method will also initialize the <see cref="Win.AppearanceData.HottrackBackColor">AppearanceData.HottrackBackColor</see> properties to the correct values.
		/// If using other methods to initialize the struct, drawing code may need to set these values if they want to display the &quot;hottracked&quot; background color.</p>
		/// </remarks>
		protected override void DrawImage( ref UIElementDrawParams drawParams )
		{
			// Do our own drawing at this point
			//
			UltraToolbarsManager manager = this.ToolbarsManager;
			if ( null != manager )
			{
				QuickCustomizeToolBase tool = this.Tool as QuickCustomizeToolBase;

				Image image;
				// The bumped glyph is drawn once tools have been bumped. The 2010 style has its
				// own bumped bitmap, while the unbumped glyph is always the 2007 one.
				if ( tool.Toolbar.ToolsHaveBeenBumped )
				{
					// We need to use the 2010 bitmap instead of the 2007 one when we're wanting the
					// 2010 style
					if (manager.StyleResolved == ToolbarStyle.Office2010)
						image = manager.GetCustomizeBumped2010Bitmap(tool.Toolbar);
					else
						image = manager.GetCustomizeBumped2007Bitmap(tool.Toolbar);
				}
				else
					image = manager.GetCustomize2007Bitmap(tool.Toolbar);

				if ( null != image )
				{
					// The attributes wrap an unmanaged resource, so they are disposed in finally
					// even if drawing throws.
					ImageAttributes attr = new ImageAttributes();
					try
					{
						// The glyph is recolored, not drawn as stored: black pixels become the
						// style's light glyph color and white pixels become the resolved
						// forecolor.
						ColorMap[] cMap = new ColorMap[2];
						cMap[0]				= new ColorMap();
						cMap[0].OldColor	= Color.Black;

						switch ( manager.StyleResolved )
						{
							case ToolbarStyle.ScenicRibbon:
								cMap[0].NewColor = ScenicRibbonColorTable.Colors.RibbonQATGlyphLight;
								break;
							case ToolbarStyle.Office2010:
								cMap[0].NewColor = Office2010ColorTable.Colors.RibbonQATGlyphLight;
								break;
							case ToolbarStyle.Office2013:
								cMap[0].NewColor = Office2013ColorTable.Colors.RibbonQATGlyphLight;
								break;
							default:
								cMap[0].NewColor = Office2007ColorTable.Colors.RibbonQATGlyphLight;
								break;
						}

						cMap[1]				= new ColorMap();
						cMap[1].OldColor	= Color.White;
						// This forecolor comes from ResolveAppearancePhaseDefaults, so the glyph
						// follows both enabled state and style.
						cMap[1].NewColor	= drawParams.AppearanceData.ForeColor;

						attr.SetRemapTable( cMap );

						Rectangle myRect = this.Rect;
						Size	  imgSize = image.Size;

						// Center the image within the element
						//
						Rectangle finalRect = new Rectangle(  myRect.X + ( ( myRect.Width - imgSize.Width ) / 2 ), 
															  myRect.Y + ( ( myRect.Height - imgSize.Height ) / 2 ),
															  imgSize.Width, 
															  imgSize.Height );


						drawParams.DrawImage( image, finalRect, true, attr );
					}
					finally
					{
						attr.Dispose();
					}


				}
			} // if manager != null
			
			// The base drawing still runs after the custom glyph has been drawn.
			base.DrawImage (ref drawParams);
		}

		#endregion //DrawImage

		#region OnMouseEnter

		/// <summary>
		/// Called when the mouse has entered this element
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			// This needs to work in conjunction with OnMouseLeave 
			// so the PopupControl can correctly handle mouse movement
			// and maintain a dropped state when moving between it and 
			// this element.
			//
			base.OnMouseEnter();
		}
		#endregion //OnMouseEnter

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse has left this element
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave();

			QatQuickCustomizeTool tool = this.Tool as QatQuickCustomizeTool;
			QuickAccessToolbar quickAccessToolbar = tool == null ? null : tool.OwningToolbarInternal as QuickAccessToolbar;
			// The fade runs only when the owner is a QuickAccessToolbar whose ribbon has
			// transitions enabled.
			if ( quickAccessToolbar != null && quickAccessToolbar.Ribbon != null && quickAccessToolbar.Ribbon.AreTransitionsEnabled )
			{
				// Do a fade transition on mouse leave
				this.InitiateTransition( UltraToolbarsManager.DefaultTransitionSettings, UIElementTransitionType.Fade );
			}
		}
		#endregion //OnMouseLeave

		#region OnMouseUp

		///<summary>
		///Called when the mouse has been released on the element
		/// </summary>
		/// <param name="e">The event args</param>
		/// <returns>True if the event was consumed</returns>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			// Right-click opens the menu only while tools aren't bumped. In the bumped state the
			// base handling runs.
			if (e.Button == MouseButtons.Right && 
				this.QuickCustomizeTool != null &&
				this.QuickCustomizeTool.Toolbar != null &&
				!this.QuickCustomizeTool.Toolbar.ToolsHaveBeenBumped)
			{
				Control control = this.Control;
				// PointToScreen needs a window handle, so without one the click goes to the base
				// handler instead.
				if (control != null && control.IsHandleCreated)
				{
					Point screenPoint = control.PointToScreen(new Point(e.X, e.Y));
					this.QuickCustomizeTool.ShowPopup(screenPoint);

					// After the popup is shown, true is returned without calling the base
					// handler.
					return true;
				}
			}

			return base.OnMouseUp(e);
		}
		#endregion //OnMouseUp	
	
		#endregion Protected/Internal Methods

		#endregion Methods
		#region Private Properties

		private QuickCustomizeToolBase QuickCustomizeTool
		{
			get { return this.PrimaryContext as QuickCustomizeToolBase; }
		}

		#endregion Private Properties
	}
}
