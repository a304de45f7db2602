using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;



namespace Infragistics.Win.UltraWinToolbars
{
	///<summary>Represents the chevron item in a <b>PopupToolBase</b>.</summary>
	public class PopupMenuChevronItemUIElement : PopupMenuSpecialItemUIElement
	{
		#region Private Members

		/// <summary>
		/// True while the pointer is over the chevron; this makes the chevron draw as active.
		/// </summary>
		private bool mouseInElement = false;
		/// <summary>
		/// Records whether the last mouse down used the left button; only then does a click expand
		/// the menu.
		/// </summary>
		private bool leftButtonDown = false;

		#endregion Private Members

		#region Constructor
		internal PopupMenuChevronItemUIElement( UIElement parent ) : base( parent ) 
		{
			
		}

		#endregion Constructor

		#region DrawBackColor

		/// <summary>
		/// The parent menu item area's background is painted first over the whole parent rectangle,
		/// so an inactive chevron blends with the menu behind it.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// if the menu is being drawn as active, then draw the background with the
			// active colors and rect and don't worry about what we drew with the 
			// MenuAreaUIElement parent's colors
			if ( this.DrawAsActive )
			{
				base.DrawBackColor( ref drawParams );
				return;
			}			

			// if we can resolve some desired background colors from the
			// parent MenuAreaUIElement's appearance then fill the rect with
			// it
			AppearanceData appearance				= new AppearanceData();

			AppearancePropFlags requestedProps		= AppearancePropFlags.BackColor | 
													  AppearancePropFlags.BackColorAlpha | 
													  AppearancePropFlags.BackColorDisabled | 
													  AppearancePropFlags.BackColor2 | 
													  AppearancePropFlags.BackColorDisabled2 | 
													  AppearancePropFlags.BackGradientStyle | 
													  AppearancePropFlags.BackHatchStyle | 
													  AppearancePropFlags.BackGradientAlignment; 


			MenuItemAreaUIElement menuItemAreaElement	= this.TryInitParentAppearance( ref appearance, ref requestedProps );

			if ( menuItemAreaElement != null )
				drawParams.DrawBackColor( ref appearance, menuItemAreaElement.Rect, drawParams.InvalidRect, this.Enabled ); 		

			// finish drawing the back color for this element
			base.DrawBackColor( ref drawParams );
		}

		#endregion DrawBackColor

		#region DrawImageBackground

		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			// if the menu is being drawn as active, then draw the background with the
			// active colors and rect and don't worry about what we drew with the 
			// MenuAreaUIElement parent's colors
			if ( this.DrawAsActive )
			{
				base.DrawImageBackground( ref drawParams );
				return;
			}			

			// if we can resolve some desired background colors from the
			// parent MenuAreaUIElement's appearance then fill the rect with
			// it
			AppearanceData appearance				= new AppearanceData();

			AppearancePropFlags requestedProps		= AppearancePropFlags.AllImageBackgroundProps;

			MenuItemAreaUIElement menuItemAreaElement	= this.TryInitParentAppearance( ref appearance, ref requestedProps );

			if ( menuItemAreaElement != null )
			{
				// Use the X coordinate of the left edge of the image area excluding the ImageBackground.
				// 
				Rectangle drawRect = drawParams.InvalidRect;

				Rectangle imageAreaRect = ToolbarsManagerUtilities.GetImageAreaRectForOfficeXP( menuItemAreaElement.RectInsideBorders, this.MenuAgent, this );
				int left1 = drawRect.X;
				// The background is clipped to start at the right edge of the image area, so the
				// icon column is not painted over. The width is reduced by the same amount.
				drawRect.X = Math.Max( drawRect.X, imageAreaRect.Right );
				drawRect.Width -= drawRect.X - left1;

				// A transparent border lets the background run under the border area; otherwise it
				// stays inside the borders.
				Rectangle menuItemAreaRect = appearance.BorderAlpha == Alpha.Transparent 
					? menuItemAreaElement.Rect 
					: menuItemAreaElement.RectInsideBorders;

				drawParams.DrawImageBackground( ref appearance, menuItemAreaRect, drawRect, this.Enabled ); 
			}

			// finish drawing the back color for this element
			base.DrawImageBackground( ref drawParams );
		}

		#endregion DrawImageBackground

		#region InitAppearance

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion InitAppearance

		#region OnClick
		
		// Since we've added code to OnMouseDown to overwrite base class implementation
		// added this method to overwrite forcing the base class behavior.
		//
		protected internal override void OnClick( )
		{
			// Clicks from other buttons are ignored, so only a left click expands the full menu,
			// and it does so at once.
			if ( !this.leftButtonDown )
				return;

			base.OnClick( );
			this.MenuAgent.ShowFullMenu( -1 );
		}

		#endregion //OnClick

		#region OnMouseDown

		protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			this.leftButtonDown = ( e.Button & MouseButtons.Left ) == MouseButtons.Left;
			// Returning false means the element does not capture the mouse; the press is only
			// recorded.
			return false;
		}		

		#endregion OnMouseDown

		#region OnMouseEnter
		
		protected internal override void OnMouseEnter()
		{
			// call base method
			//
			base.OnMouseEnter( );

			// set the flag to true
			//
			this.mouseInElement = true;

			this.DirtyChildElements( );

			// Added MenuItemsActivated property on the ultra popup menu agent which
			// will be toggled off when the child elements are initialized in 
			// OnInitChildElements method of the popupmenuitemlistcontainerelement class.
			// Below basically forces the child elements to be initialized when this element
			// is entered.
			//
			this.MenuAgent.MenuItemsActivated = false;

			// Hovering expands the menu after the short delay; OnMouseLeave cancels the pending
			// display.
			this.MenuAgent.ShowFullMenu( this.MenuAgent.ShowFullMenuDelayShort );
		}

		#endregion OnMouseEnter

		#region OnMouseLeave
		
		protected internal override void OnMouseLeave()
		{
			// call base method
			//
			base.OnMouseLeave( );

			// clear the flag
			//
			this.mouseInElement = false;

			this.DirtyChildElements( );

			// Cancel any pending full menu display when the mouse leaves the chevron.
			//
			this.MenuAgent.CancelPendingFullMenuDisplay( );
		}		

		#endregion OnMouseLeave		
             
		#region UIRole
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManager;
				if (tm != null)
				{
					return StyleUtils.GetRole(tm, StyleUtils.Role.MenuExpander);
				}

				return null;
			}
		}
		#endregion //UIRole
		
		#region GetImageElement
		/// <summary>
		/// Returns the image element
		/// </summary>
		/// <param name="oldElements">The collection of old elements that we should attempt to reuse.</param>
		/// <param name="rectParent">The rect of the parent element. This is useful when trying to position images inside of quick access toolbars, 
		/// ribbons, and ribbon group showing their captions.</param>
		/// <returns>An <see cref="ImageUIElementBase"/></returns>
		protected internal override ImageUIElementBase GetImageElement(UIElementsCollection oldElements, Rectangle rectParent)
		{
			ChevronUIElement imageElement = (ChevronUIElement)UIElement.ExtractExistingElement(oldElements, typeof(ChevronUIElement), true);
			Image image;
			// With MSColors set and a style other than Vista, the fixed 2003 expand image is
			// always used; otherwise a chevron bitmap is made, sized by the popup tool's
			// large-image setting where a popup tool exists.
			if (ToolbarsManager.MSColors != null && ToolbarsManager.StyleResolved != ToolbarStyle.WindowsVista)
			{
				// If we are using the MultiSection colors then always use the 
				// office xp expand image in the next row.
				//
				if (imageElement == null)
					imageElement = new ChevronUIElement(this, ToolbarsManager.MenuExpandButton2003);
				else
					imageElement.Image = ToolbarsManager.MenuExpandButton2003;
			}
			else
			{
				// Refresh the bitmap associated with the chevron.
				// 
                // Use the UseLargeImages on the MenuAgent.PopupTool and not the ToolbarsManager if possible
                if (this.MenuAgent != null && this.MenuAgent.PopupTool != null)
                    image = this.ToolbarsManager.GetChevronBitmap(false, false, this.MenuAgent.PopupTool.UseLargeImagesOnMenuResolved);
                else
                    image = this.ToolbarsManager.GetChevronBitmap(false, false, this.ToolbarsManager.UseLargeImagesOnMenuResolved);

				if (imageElement == null)
					imageElement = new ChevronUIElement(this, image);
				else
					imageElement.Image = image;
			}

			// position the image centered in the rectParent
			Rectangle rectImage = rectParent;
			// Centered with integer division, so an odd leftover pixel goes to the right or
			// bottom. For example, a 20 pixel wide parent and a 7 pixel wide image give an X
			// offset of 6.
			rectImage.X = rectParent.X + ( ( rectParent.Width - imageElement.Image.Size.Width ) / 2 );
			rectImage.Width = imageElement.Image.Size.Width;

			rectImage.Y = rectParent.Y + ( ( rectParent.Height - imageElement.Image.Size.Height ) / 2 );
			rectImage.Height = imageElement.Image.Size.Height;
			imageElement.Rect = rectImage;

			return imageElement;
		}
		#endregion //GetImageElement

		#region TryInitParentAppearance
		
		private MenuItemAreaUIElement TryInitParentAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			MenuItemAreaUIElement parentElement = this.parentElement as MenuItemAreaUIElement;

			if ( parentElement == null )
				return null;

			parentElement.InitAppearanceInternal( ref appearance, ref requestedProps );

			return parentElement;
	}

		#endregion TryInitParentAppearance

		#region DrawAsActive
		
		protected internal override bool DrawAsActive
		{
			get
			{
				// With the pointer outside, the chevron still draws active once the full menu
				// timer has expired.
				if ( !this.mouseInElement )
					return this.MenuAgent.IsShowFullMenuTimerExpired;

				return true;
			}
		}

		#endregion DrawAsActive

		#region PositionChildElements
		protected override void PositionChildElements()
		{
			base.PositionChildElements();
		}
		#endregion //PositionChildElements
	}
}
