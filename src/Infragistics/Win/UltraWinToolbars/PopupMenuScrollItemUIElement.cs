/*
 * A popup-menu item that scrolls its menu while the mouse hovers over it, drawn as an up or down
 * arrow with theme-specific colours. Mouse enter and leave set a hot-track flag, repaint, and
 * drive the shared MenuAgent: enter starts a scroll or redirects a running one to this item's
 * direction, and leave sets the direction to none. Mouse down and up set a pressed flag, which
 * InitAppearance reads together with the hot-track flag to pick normal, hot-tracked or pressed
 * colours for the Office2007, Office2010, Office2013 and Scenic ribbon styles. GetImageElement
 * reuses or creates an ArrowUIElement and places it inside the rectangle it is given. The
 * application-styling role also depends on the scroll direction.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UIElement for an item that supports scrolling when hovering over it.
	/// </summary>
	public class PopupMenuScrollItemUIElement : PopupMenuSpecialItemUIElement
	{
		/// <summary>
		/// Set by the constructor and by InitializeElement. It chooses the arrow orientation, the
		/// UI role and the direction handed to MenuAgent on mouse enter. Any value other than
		/// ScrollUp draws a down arrow, while UIRole returns null for any value other than ScrollUp
		/// or ScrollDown.
		/// </summary>
		private ScrollDirection scrollDirection;
		/// <summary>
		/// True from OnMouseEnter until OnMouseLeave; selects the hot-tracked or pressed colour
		/// sets instead of the normal ones.
		/// </summary>
		private bool isHotTracked = false;
		/// <summary>
		/// Set in OnMouseDown and cleared in OnMouseUp. It is read only while hot-tracked and only
		/// by the Office2010, Office2013 and Scenic ribbon branches.
		/// </summary>
		private bool isMouseDown = false;		

		internal PopupMenuScrollItemUIElement(UIElement parent, ScrollDirection scrollDirection)
			: base(parent)
		{
			this.scrollDirection = scrollDirection;
		}

		/// <summary>
		/// Read-only. Returns a value from the <see cref="UIElementBorderStyle"/> enumeration indicating the type of border that should be drawn around the element. (Overrides UIElement)
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// Without a toolbars manager the style cannot be resolved, so the base border
				// style is used. The four themed styles all get Rounded1 borders.
				if (this.ToolbarsManager != null)
				{
					switch (this.ToolbarsManager.StyleResolved)
					{
						case ToolbarStyle.Office2007:
						case ToolbarStyle.ScenicRibbonStyle:
						case ToolbarStyle.Office2010:
						case ToolbarStyle.Office2013:
							return UIElementBorderStyle.Rounded1;
					}
				}
				return base.BorderStyle;
			}
		}



		/// <summary>
		/// Reports that this item has no icon area, unlike the menu items it derives from.
		/// </summary>
		internal override bool DrawIconArea { get { return false; } }

		/// <summary>
		/// Determines the settings to be used to draw the element. (Overrides UIElement)
		/// </summary>
		/// <param name="appearance">The structure to be initialized</param>
		/// <param name="requestedProps">Indicates which properties should be overridden</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Every branch below assigns a property only while its flag is still set in
			// requestedProps, then clears the flag. Values resolved by an earlier caller therefore
			// win, and the base call at the end does not overwrite anything set here. Styles not
			// listed fall straight through to the base.
			if (this.ToolbarsManager != null)
			{
				switch (this.ToolbarsManager.StyleResolved)
				{
					#region Office2007
					// Office2007 has no pressed state; isMouseDown is ignored. Hot-tracked puts
					// the dark colour in BackColor with a GlassTop50Bright gradient, while normal
					// puts the light colour first with a vertical gradient.
					case ToolbarStyle.Office2007:
						if (this.isHotTracked)
						{
							if ((requestedProps & AppearancePropFlags.BackColor) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BackColor;
								appearance.BackColor = Office2007ColorTable.Colors.PopupMenuScrollItemHotTrackedGradientDark;
							}

							if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BackColor2;
								appearance.BackColor2 = Office2007ColorTable.Colors.PopupMenuScrollItemHotTrackedGradientLight;
							}

							if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BackGradientStyle;
								appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
							}

							if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BorderColor;
								appearance.BorderColor = Office2007ColorTable.Colors.PopupMenuScrollItemHotTrackedBorder;
							}
						}
						else
						{
							if ((requestedProps & AppearancePropFlags.BackColor) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BackColor;
								appearance.BackColor = Office2007ColorTable.Colors.PopupMenuScrollItemGradientLight;
							}

							if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BackColor2;
								appearance.BackColor2 = Office2007ColorTable.Colors.PopupMenuScrollItemGradientDark;
							}

							if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BackGradientStyle;
								appearance.BackGradientStyle = GradientStyle.Vertical;
							}

							if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BorderColor;
								appearance.BorderColor = Office2007ColorTable.Colors.PopupMenuScrollItemBorder;
							}
						}
						break;
					#endregion //Office2007 

					#region Office2010
					// Office2010 distinguishes three states: pressed (hot-tracked and mouse down),
					// hot-tracked, and normal. Only the colours differ between them.
					case ToolbarStyle.Office2010:
					{
						if (this.isHotTracked)
						{
							if (this.isMouseDown)
							{
								if ((requestedProps & AppearancePropFlags.BackColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor;
									appearance.BackColor = Office2010ColorTable.Colors.PopupMenuScrollItemPressedGradientDark;
								}

								if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor2;
									appearance.BackColor2 = Office2010ColorTable.Colors.PopupMenuScrollItemPressedGradientLight;
								}
									
								if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BorderColor;
									appearance.BorderColor = Office2010ColorTable.Colors.PopupMenuScrollItemPressedBorder;
								}
							}
							else
							{
								if ((requestedProps & AppearancePropFlags.BackColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor;
									appearance.BackColor = Office2010ColorTable.Colors.PopupMenuScrollItemHotTrackedGradientDark;
								}

								if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor2;
									appearance.BackColor2 = Office2010ColorTable.Colors.PopupMenuScrollItemHotTrackedGradientLight;
								}

								if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BorderColor;
									appearance.BorderColor = Office2010ColorTable.Colors.PopupMenuScrollItemHotTrackedBorder;
								}
							}
						}
						else
						{
							if ((requestedProps & AppearancePropFlags.BackColor) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BackColor;
								appearance.BackColor = Office2010ColorTable.Colors.PopupMenuScrollItemGradientDark;
							}

							if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BackColor2;
								appearance.BackColor2 = Office2010ColorTable.Colors.PopupMenuScrollItemGradientLight;
							}

							if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BorderColor;
								appearance.BorderColor = Office2010ColorTable.Colors.PopupMenuScrollItemBorder;
							}
						}

						// Placed after the state branches so the vertical gradient applies in
						// every state.
						if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
						{
							requestedProps &= ~AppearancePropFlags.BackGradientStyle;
							appearance.BackGradientStyle = GradientStyle.Vertical;
						}

						break;
					}
					#endregion //Office2010

					#region Office2013
					// Same three-state layout and vertical gradient as Office2010, using the
					// Office2013 colour table.
					case ToolbarStyle.Office2013:
					{
						if (this.isHotTracked)
						{
							if (this.isMouseDown)
							{
								if ((requestedProps & AppearancePropFlags.BackColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor;
									appearance.BackColor = Office2013ColorTable.Colors.PopupMenuScrollItemPressedGradientDark;
								}

								if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor2;
									appearance.BackColor2 = Office2013ColorTable.Colors.PopupMenuScrollItemPressedGradientLight;
								}
									
								if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BorderColor;
									appearance.BorderColor = Office2013ColorTable.Colors.PopupMenuScrollItemPressedBorder;
								}
							}
							else
							{
								if ((requestedProps & AppearancePropFlags.BackColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor;
									appearance.BackColor = Office2013ColorTable.Colors.PopupMenuScrollItemHotTrackedGradientDark;
								}

								if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor2;
									appearance.BackColor2 = Office2013ColorTable.Colors.PopupMenuScrollItemHotTrackedGradientLight;
								}

								if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BorderColor;
									appearance.BorderColor = Office2013ColorTable.Colors.PopupMenuScrollItemHotTrackedBorder;
								}
							}
						}
						else
						{
							if ((requestedProps & AppearancePropFlags.BackColor) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BackColor;
								appearance.BackColor = Office2013ColorTable.Colors.PopupMenuScrollItemGradientDark;
							}

							if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BackColor2;
								appearance.BackColor2 = Office2013ColorTable.Colors.PopupMenuScrollItemGradientLight;
							}

							if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BorderColor;
								appearance.BorderColor = Office2013ColorTable.Colors.PopupMenuScrollItemBorder;
							}
						}

						if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
						{
							requestedProps &= ~AppearancePropFlags.BackGradientStyle;
							appearance.BackGradientStyle = GradientStyle.Vertical;
						}

						break;
					}
					#endregion //Office2013

					#region ScenicRibbonStyle
					// Same three states as Office2010, but the gradient style set after the
					// branches is GlassTop50Bright rather than Vertical.
					case ToolbarStyle.ScenicRibbonStyle:
						if (this.isHotTracked)
						{
							if (this.isMouseDown)
							{
								if ((requestedProps & AppearancePropFlags.BackColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor;
									appearance.BackColor = ScenicRibbonColorTable.Colors.PopupMenuScrollItemPressedGradientDark;
								}

								if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor2;
									appearance.BackColor2 = ScenicRibbonColorTable.Colors.PopupMenuScrollItemPressedGradientLight;
								}
									
								if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BorderColor;
									appearance.BorderColor = ScenicRibbonColorTable.Colors.PopupMenuScrollItemPressedBorder;
								}
							}
							else
							{
								if ((requestedProps & AppearancePropFlags.BackColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor;
									appearance.BackColor = ScenicRibbonColorTable.Colors.PopupMenuScrollItemHotTrackedGradientDark;
								}

								if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BackColor2;
									appearance.BackColor2 = ScenicRibbonColorTable.Colors.PopupMenuScrollItemHotTrackedGradientLight;
								}

								if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
								{
									requestedProps &= ~AppearancePropFlags.BorderColor;
									appearance.BorderColor = ScenicRibbonColorTable.Colors.PopupMenuScrollItemHotTrackedBorder;
								}
							}
						}
						else
						{
							if ((requestedProps & AppearancePropFlags.BackColor) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BackColor;
								appearance.BackColor = ScenicRibbonColorTable.Colors.PopupMenuScrollItemGradientDark;
							}

							if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BackColor2;
								appearance.BackColor2 = ScenicRibbonColorTable.Colors.PopupMenuScrollItemGradientLight;
							}

							if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
							{
								requestedProps &= ~AppearancePropFlags.BorderColor;
								appearance.BorderColor = ScenicRibbonColorTable.Colors.PopupMenuScrollItemBorder;
							}
						}

						if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
						{
							requestedProps &= ~AppearancePropFlags.BackGradientStyle;
							appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
						}

						break;
					#endregion //ScenicRibbonStyle 
				}
			}

			// When every requested flag has been cleared there is nothing left for the base to
			// resolve. For example, with BackColor|ForeColor requested under Office2010, only
			// BackColor is cleared here, so ForeColor still reaches the base call.
			if (requestedProps == 0)
				return;

			base.InitAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Handles mouse down operation.
		/// </summary>
		/// <param name="e">Mouse event parameters associated with the mouse move</param>
		/// <param name="adjustableArea">True if the point is in the adjustable area of the element.</param>
		/// <param name="captureMouseForElement">This property can be set by derived classes to force 
		/// the mouse to be captured for a particular element as the control processes clicking and 
		/// dragging of the mouse. Typically, clicking on an element puts the control in 'resizing' 
		/// state where dragging over another element would result in the elements being resized.</param>
		/// <returns>True if the UIElement handled the MouseDown.</returns>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// Nothing is invalidated here, so the pressed colours appear at the next repaint.
			this.isMouseDown = true;
			return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);
		}

		/// <summary>
		/// Invoked to notify the UIElement that the mouse just entered its area.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			// Set before Invalidate so the repaint it triggers uses the hot-tracked colours.
			this.isHotTracked = true;

			this.Invalidate();

			base.OnMouseEnter();
			// When MenuAgent reports no scroll direction for this element, a new scroll starts in
			// this item's direction. Otherwise the running scroll is switched to this direction,
			// so moving from one scroll item to the other reverses the scroll without restarting
			// it.
			if (MenuAgent.GetScrollDirection(this) == ScrollDirection.ScrollNone)
				MenuAgent.StartScroll(this.scrollDirection, this);
			else
				MenuAgent.SetScrollDirection(this.scrollDirection, this);
		}

		/// <summary>
		/// Invoked to notify the UIElement that the mouse just pointer left its element area.
		/// </summary>
		protected internal override void OnMouseLeave()
		{				
			// Cleared and invalidated so the item repaints with its normal colours.
			this.isHotTracked = false;

			this.Invalidate();

			base.OnMouseLeave();

			// Setting the direction to none means the next OnMouseEnter takes the StartScroll path
			// again.
			MenuAgent.SetScrollDirection(ScrollDirection.ScrollNone, this);
		}
		
		/// <summary>
		/// Handles mouse up operation.
		/// </summary>
		/// <param name="e">Mouse event parameters associated with the mouse move</param>
		/// <returns>True if the UIElement handled the MouseUp</returns>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			// Clears the pressed state chosen in OnMouseDown; like OnMouseDown, it does not
			// invalidate.
			this.isMouseDown = false;
			return base.OnMouseUp (e);
		}

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.AppStyling.UIRole"/> which is used to resolve appearance, borders and more for the <see cref="Infragistics.Win.UIElement"/> instance.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// The role depends on the manager and the direction. It is null when there is no
				// manager, or when the direction is neither ScrollUp nor ScrollDown.
				UltraToolbarsManager tbm = this.ToolbarsManager;
				if (tbm != null)
				{
					if (scrollDirection == ScrollDirection.ScrollUp)
						return StyleUtils.GetRole(tbm, StyleUtils.Role.MenuScrollButtonUp);
					if (scrollDirection == ScrollDirection.ScrollDown)
						return StyleUtils.GetRole(tbm, StyleUtils.Role.MenuScrollButtonDown);
				}
				return null;
			}
		}

		#region InitializeElement

		/// <summary>
		/// Lets an existing element be reused with a different direction. It changes only the
		/// direction; the hot-track and pressed flags are left as they are, and nothing is
		/// invalidated.
		/// </summary>
		internal void InitializeElement(ScrollDirection scrollDirection)
		{
			this.scrollDirection = scrollDirection;
		}

		#endregion InitializeElement

		#region GetImageElement

		/// <summary>
		/// Returns the image element which contains the images for the element
		/// </summary>
		/// <param name="oldElements">The collection of existing embeddable elements from which the element must be removed (if reusable)</param>
		/// <param name="rectParent">The rectangle that contains the image</param>
		/// <returns>The <see cref="ImageUIElementBase"/> that contains the image.</returns>
		protected internal override ImageUIElementBase GetImageElement(UIElementsCollection oldElements,
			System.Drawing.Rectangle rectParent)
		{
			AppearanceData appData = new AppearanceData();

			AppearancePropFlags flags = AppearancePropFlags.BackColor |
				AppearancePropFlags.ForeColor;
			this.InitAppearance(ref appData, ref flags);

			ArrowUIElement.ArrowOrientation orientation;

			// Only ScrollUp yields an up arrow; every other direction, ScrollNone included, yields
			// a down arrow.
			if (this.scrollDirection == ScrollDirection.ScrollUp)
				orientation = ArrowUIElement.ArrowOrientation.Up;
			else
				orientation = ArrowUIElement.ArrowOrientation.Down;

			// Passing true removes a matching ArrowUIElement from oldElements so it can be reused.
			// If none is found, a new one is built, and the reused one is re-initialized with the
			// current orientation.
			ArrowUIElement arrowElement = (ArrowUIElement)ArrowUIElement.ExtractExistingElement(oldElements, typeof(ArrowUIElement), true);

			if (arrowElement == null)
				arrowElement = new ArrowUIElement(this, this.ToolbarsManager, orientation, ArrowUIElement.ArrowSize.Medium);
			else
				arrowElement.Initialize(orientation, ArrowUIElement.ArrowSize.Medium);

			Image image = arrowElement.Image;

			// Worked example with rectParent X=0, Y=0, 40 wide and 30 tall, and a 7×4 image. X
			// becomes (40−7)/2=16 with width 7. For up, Y becomes 0+(12−4)/2=4. For down, Y
			// becomes 30−4−4=22. Division is integer, and an image taller than 12 makes the offset
			// negative.
			Rectangle r = rectParent;

			// center it left/right
			r.X += (r.Width - image.Size.Width) / 2;
			r.Width = image.Size.Width;

			// make up several pixels from the middle of the rect
			if (this.scrollDirection == ScrollDirection.ScrollUp)
			{
				// The arrow sits inside a 12-pixel band measured from the top of the rectangle,
				// centred within that band rather than within the whole height.
				r.Y += (12 - image.Size.Height) / 2;
				r.Height = image.Size.Height;
			}
				// down several several pixels up from the bottom
			else
			{
				// Mirrors the up case: the arrow is centred in a 12-pixel band ending at the
				// rectangle's bottom.
				r.Y = r.Bottom - image.Size.Height - (12 - image.Size.Height) / 2;
				// After Y is moved, the height is set to the image height.
				r.Height = image.Size.Height;
			}

			arrowElement.Rect = r;

			return arrowElement;
		}

		#endregion //GetImageElement

		#region DrawAsActive
		internal protected override bool DrawAsActive
		{
			get
			{
				// True only when a manager exists and its resolved style is Office2007; every
				// other style, or no manager, reports false.
				if (this.ToolbarsManager != null &&
					this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007)
					return true;

				return false;
			}
		} 
		#endregion //DrawAsActive
	}
}
