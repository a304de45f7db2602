/*
 * Lays out the root element of a form dock area: it decides which resize border elements exist,
 * where they sit, and how much room is left for the other children. PositionChildElements works
 * from RectInsideBorders, places edge and corner strips into a fixed five-slot array through
 * InitBorderElement and UnInitBorderElement, and narrows the remaining rectangle as it goes. It
 * then stacks the form area element and the maximized MDI child caption area from the top, and
 * adds the live resize elements to the children last. Appearance, the UI role and glass-region
 * painting are delegated to the form manager, the dock area and FormManagerUtilities.
 */
using Infragistics.Win.UltraWinToolbars;
using System;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// Slots in resizeAreas: for top and bottom areas, 0 is the horizontal strip, 1 and 2 are the
	/// left and right sides, and 3 and 4 are the left and right corners. For left and right areas,
	/// 0 is the side strip and 1 is its bottom corner.
	/// </summary>
	public class UltraFormDockAreaUIElement : ControlUIElementBase
	{
		private UltraFormDockArea dockArea;
		private bool isPopupArea;
		/// <summary>
		/// Created lazily with five slots. It lives across layout passes so elements can be reused,
		/// and a slot is disposed and set to null when it is no longer needed.
		/// </summary>
		private UltraFormDockAreaResizeUIElement[] resizeAreas;

		internal UltraFormDockAreaUIElement(UltraFormDockArea dockArea, bool isPopupArea) : base(dockArea, dockArea.FormManager)
		{
			this.dockArea = dockArea;
			this.isPopupArea = isPopupArea;
		}

		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// The glass-region painter gets the first chance. The base fill runs only when it
			// reports that nothing was drawn.
			if (!FormManagerUtilities.DrawRegionedAreaForGlass(this.dockArea, this, ref drawParams))
			{
				base.DrawBackColor(ref drawParams);
			}
		}

		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			if (!FormManagerUtilities.DrawRegionedBackgroundImageForGlass(this.dockArea, this, ref drawParams))
			{
				base.DrawImageBackground(ref drawParams);
			}
		}

		public override UIElementBorderStyle BorderStyle => UIElementBorderStyle.None;

		/// <summary>
		/// Matches the five resize slots.
		/// </summary>
		protected override int ChildElementArrayCapacity => 5;

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// With no manager, the appearance is left unresolved.
			if (this.FormManager == null)
			{
				return;
			}
			this.FormManager.ResolveDockAreaAppearance(this.dockArea, ref appearance, ref requestedProps);
		}

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				if (this.dockArea != null)
				{
					return this.dockArea.UIRole;
				}
				return null;
			}
		}

		/// <summary>
		/// The previous children are kept in childElements so existing elements can be extracted
		/// and reused. The collection is then cleared and refilled in order.
		/// </summary>
		protected override void PositionChildElements()
		{
			var childElements = this.ChildElements;
			this.childElementsCollection = null;
			var rectInsideBorders = this.RectInsideBorders;
			var formManager = this.FormManager;
			UltraFormManager ultraFormManager = null;
			if (formManager != null)
			{
				// When there is an MDI parent manager, its rounded setting decides whether resize
				// strips are built. Layout sizes still come from this area's own manager.
				ultraFormManager = formManager.MdiParentManagerInternal;
			}
			var validMdiParentManagerForUIManager = ultraFormManager;
			var flag = false;
			if (validMdiParentManagerForUIManager == null)
			{
				validMdiParentManagerForUIManager = formManager;
			}
			if (validMdiParentManagerForUIManager != null && validMdiParentManagerForUIManager.IsFormRounded)
			{
				// The top area and areas flagged with a resizing area get full border layout.
				// Other dock areas of a rounded form only add side strips, in the else branch
				// below.
				if (this.dockArea.ContainsResizingArea || this.dockArea.DockedPosition == DockedPosition.Top)
				{
					flag = true;
					// Corner element size in pixels. It matches the arc box used in DrawBorders.
					var num = 8;
					var bottomDockArea = formManager.GetDockAreas()[1];
					if (this.dockArea.DockedPosition == DockedPosition.Top || this.dockArea.DockedPosition == DockedPosition.Bottom)
					{
						var leftAnchoredDockArea2 = formManager.GetValidDockArea(DockedPosition.Left);
						var rightAnchoredDockArea2 = formManager.GetValidDockArea(DockedPosition.Right);
						// A corner or side strip is only built toward a neighbouring left or right
						// dock area that itself resizes.
						var flag2 = leftAnchoredDockArea2?.ContainsResizingArea ?? false;
						var flag3 = rightAnchoredDockArea2?.ContainsResizingArea ?? false;
						var roundedFormBorderWidth = formManager.RoundedFormBorderWidth;
						if (this.dockArea.DockedPosition == DockedPosition.Top)
						{
							// With a glass area, the top strip is 4 pixels tall rather than the
							// border width. It is not removed from rectInsideBorders, so it
							// overlaps the form area below.
							var num2 = this.FormManager.FormStyleSettings.HasGlassArea ? 4 : roundedFormBorderWidth;
							this.InitBorderElement(0, 12, new System.Drawing.Rectangle(rectInsideBorders.X, rectInsideBorders.Top, rectInsideBorders.Width, num2));
							var num3 = num;
							if (flag2)
							{
								this.InitBorderElement(3, 13, new System.Drawing.Rectangle(rectInsideBorders.X, rectInsideBorders.Y, num3, num3));
							}
							else
							{
								this.UnInitBorderElement(3);
							}
							if (flag3)
							{
								this.InitBorderElement(4, 14, new System.Drawing.Rectangle(rectInsideBorders.Right - num, rectInsideBorders.Y, num, num));
							}
							else
							{
								this.UnInitBorderElement(4);
							}
						}
						else
						{
							if (this.FormManager.ShouldIncludeResizeArea(DockedPosition.Bottom))
							{
								this.InitBorderElement(0, 15, new System.Drawing.Rectangle(rectInsideBorders.X, rectInsideBorders.Bottom - roundedFormBorderWidth, rectInsideBorders.Width, roundedFormBorderWidth));
							}
							else
							{
								this.UnInitBorderElement(0);
							}
							if (flag2)
							{
								this.InitBorderElement(3, 16, new System.Drawing.Rectangle(rectInsideBorders.X, rectInsideBorders.Bottom - num, num, num));
							}
							else
							{
								this.UnInitBorderElement(3);
							}
							if (flag3)
							{
								this.InitBorderElement(4, 17, new System.Drawing.Rectangle(rectInsideBorders.Right - num, rectInsideBorders.Bottom - num, num, num));
							}
							else
							{
								this.UnInitBorderElement(4);
							}
						}
						// Side strips go into the top area, and into a bottom area only if it is
						// taller than the border itself. Otherwise the left and right areas supply
						// the bottom corners.
						if (this.dockArea.DockedPosition == DockedPosition.Top || bottomDockArea.Size.Height > roundedFormBorderWidth)
						{
							if (flag2)
							{
								this.InitBorderElement(1, 10, new System.Drawing.Rectangle(rectInsideBorders.X, rectInsideBorders.Y, roundedFormBorderWidth, rectInsideBorders.Height));
							}
							else
							{
								this.UnInitBorderElement(1);
							}
							if (flag3)
							{
								this.InitBorderElement(2, 11, new System.Drawing.Rectangle(rectInsideBorders.Right - roundedFormBorderWidth, rectInsideBorders.Y, roundedFormBorderWidth, rectInsideBorders.Height));
							}
							else
							{
								this.UnInitBorderElement(2);
							}
						}
						else
						{
							this.UnInitBorderElement(1);
							this.UnInitBorderElement(2);
						}
						// The remaining space is narrowed by each side strip and, when it is
						// present, the bottom strip, so later children avoid them.
						if (flag2)
						{
							rectInsideBorders.Width -= roundedFormBorderWidth;
							rectInsideBorders.X += roundedFormBorderWidth;
						}
						if (flag3)
						{
							rectInsideBorders.Width -= roundedFormBorderWidth;
						}
						if (this.dockArea.DockedPosition == DockedPosition.Bottom && this.FormManager.ShouldIncludeResizeArea(DockedPosition.Bottom))
						{
							rectInsideBorders.Height -= roundedFormBorderWidth;
						}
					}
					else if (this.dockArea.DockedPosition == DockedPosition.Left)
					{
						var roundedFormBorderWidth = formManager.RoundedFormBorderWidth;
						this.InitBorderElement(0, 10, new System.Drawing.Rectangle(rectInsideBorders.X, rectInsideBorders.Y, roundedFormBorderWidth, rectInsideBorders.Height));
						// When the bottom area is just a bare border at the form's edge, this side
						// hosts the bottom corner. The corner reaches into the bottom strip: with
						// Bottom 500 and a width of 4, it spans Y 496 to 503.
						if (bottomDockArea != null && bottomDockArea.IsOutermostDockArea && bottomDockArea.Size.Height == roundedFormBorderWidth)
						{
							this.InitBorderElement(1, 16, new System.Drawing.Rectangle(rectInsideBorders.X, rectInsideBorders.Bottom + roundedFormBorderWidth - num, num, num));
						}
						else
						{
							this.UnInitBorderElement(1);
						}
						rectInsideBorders.X += roundedFormBorderWidth;
						rectInsideBorders.Width -= roundedFormBorderWidth;
					}
					else if (this.dockArea.DockedPosition == DockedPosition.Right)
					{
						var roundedFormBorderWidth = formManager.RoundedFormBorderWidth;
						this.InitBorderElement(0, 11, new System.Drawing.Rectangle(rectInsideBorders.Right - roundedFormBorderWidth, rectInsideBorders.Y, roundedFormBorderWidth, rectInsideBorders.Height));
						if (bottomDockArea != null && bottomDockArea.IsOutermostDockArea && bottomDockArea.Size.Height == roundedFormBorderWidth)
						{
							this.InitBorderElement(1, 17, new System.Drawing.Rectangle(rectInsideBorders.Right - num, rectInsideBorders.Bottom + roundedFormBorderWidth - num, num, num));
						}
						else
						{
							this.UnInitBorderElement(1);
						}
						rectInsideBorders.Width -= roundedFormBorderWidth;
					}
				}
				else
				{
					// Every slot is cleared before the side strips are rebuilt, so no top, bottom
					// or corner element survives from an earlier layout.
					if (this.resizeAreas != null)
					{
						var num4 = 0;
						var num5 = this.resizeAreas.Length;
						while (num4 < num5)
						{
							this.UnInitBorderElement(num4);
							num4++;
						}
					}
					var dockedPosition = this.dockArea.DockedPosition;
					var roundedFormBorderWidth = formManager.RoundedFormBorderWidth;
					if (dockedPosition == DockedPosition.Top || (dockedPosition == DockedPosition.Bottom && this.dockArea.Size.Height > roundedFormBorderWidth))
					{
						if (this.FormManager.GetValidDockArea(DockedPosition.Left)?.ContainsResizingArea == true)
						{
							this.InitBorderElement(1, 10, new System.Drawing.Rectangle(rectInsideBorders.X, rectInsideBorders.Y, roundedFormBorderWidth, rectInsideBorders.Height));
							rectInsideBorders.Width -= roundedFormBorderWidth;
							rectInsideBorders.X += roundedFormBorderWidth;
						}
						else
						{
							this.UnInitBorderElement(1);
						}
						if (this.FormManager.GetValidDockArea(DockedPosition.Right)?.ContainsResizingArea == true)
						{
							this.InitBorderElement(2, 11, new System.Drawing.Rectangle(rectInsideBorders.Right - roundedFormBorderWidth, rectInsideBorders.Y, roundedFormBorderWidth, rectInsideBorders.Height));
							rectInsideBorders.Width -= roundedFormBorderWidth;
						}
						else
						{
							this.UnInitBorderElement(2);
						}
					}
				}
			}
			// The form area spans the full inner width, ignoring the side strips. Its height is
			// capped by the style metric, and the space below it shifts down by that height.
			if (flag && this.dockArea.DockedPosition == DockedPosition.Top)
			{
				var ultraFormAreaUIElement = UIElement.ExtractExistingElement(childElements, typeof(UltraFormAreaUIElement), true) as UltraFormAreaUIElement;
				if (ultraFormAreaUIElement == null)
				{
					ultraFormAreaUIElement = new UltraFormAreaUIElement(this);
				}
				var rect2 = rectInsideBorders;
				var rectInsideBorders2 = this.RectInsideBorders;
				rect2.X = rectInsideBorders2.X;
				var rectInsideBorders3 = this.RectInsideBorders;
				rect2.Width = rectInsideBorders3.Width;
				rect2.Height = Math.Min(rect2.Height, formManager.FormStyleSettings.Metrics.UltraFormAreaAreaHeight);
				ultraFormAreaUIElement.Rect = rect2;
				this.ChildElements.Add(ultraFormAreaUIElement);
				rectInsideBorders.Y += rect2.Height;
				rectInsideBorders.Height -= rect2.Height;
			}
			// The maximized MDI child caption area is stacked under anything placed above it,
			// capped at the menu bar height.
			if (this.dockArea.IsMdiParentMenuBarInDockArea)
			{
				var uielement = UIElement.ExtractExistingElement(childElements, typeof(MaximizedMdiChildFormCaptionAreaUIElement), true) as MaximizedMdiChildFormCaptionAreaUIElement;
				if (uielement == null)
				{
					uielement = new MaximizedMdiChildFormCaptionAreaUIElement(this, this.dockArea);
				}
				var mdiChildMenuBarHeight = this.dockArea.MdiChildMenuBarHeight;
				var rect3 = rectInsideBorders;
				rect3.Height = Math.Min(rect3.Height, mdiChildMenuBarHeight);
				uielement.Rect = rect3;
				this.ChildElements.Add(uielement);
				rectInsideBorders.Y += rect3.Height;
				rectInsideBorders.Height -= rect3.Height;
			}
			// The resize elements are added after all the other children. When there is a glass
			// area, only the top strip is added.
			if (flag || (validMdiParentManagerForUIManager != null && validMdiParentManagerForUIManager.IsFormRounded))
			{
				if (this.resizeAreas != null)
				{
					var hasGlassArea = this.FormManager.FormStyleSettings.HasGlassArea;
					for (var i = 0; i < this.resizeAreas.Length; i++)
					{
						if (this.resizeAreas[i] != null && (!hasGlassArea || (hasGlassArea && this.resizeAreas[i].IsTop)))
						{
							this.ChildElements.Add(this.resizeAreas[i]);
						}
					}
				}
			}
		}

		/// <summary>
		/// A slot that already holds an element keeps it, along with the code it was created with;
		/// only its Rect is updated. The index must be between 0 and 4.
		/// </summary>
		private void InitBorderElement(int index, int hitTestCode, System.Drawing.Rectangle rect)
		{
			if (this.resizeAreas == null)
			{
				this.resizeAreas = new UltraFormDockAreaResizeUIElement[5];
			}
			if (this.resizeAreas[index] == null)
			{
				this.resizeAreas[index] = new UltraFormDockAreaResizeUIElement(this, this.dockArea, hitTestCode);
			}
			this.resizeAreas[index].Rect = rect;
		}

		/// <summary>
		/// Repaints every live resize element, skipping empty slots.
		/// </summary>
		internal void InvalidateResizeAreas()
		{
			if (this.resizeAreas != null)
			{
				for (var i = 0; i < this.resizeAreas.Length; i++)
				{
					if (this.resizeAreas[i] != null)
					{
						this.resizeAreas[i].Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Disposes the element and empties the slot, so a later InitBorderElement call creates a
		/// fresh one. Calls for empty slots, or before the array exists, do nothing.
		/// </summary>
		private void UnInitBorderElement(int index)
		{
			if (this.resizeAreas == null)
			{
				return;
			}
			if (this.resizeAreas[index] == null)
			{
				return;
			}
			this.resizeAreas[index].Dispose();
			this.resizeAreas[index] = null;
		}

		public UltraFormManager FormManager => this.dockArea.FormManager;
	}
}
