/*
 * Builds and lays out the element tree of a scroll bar: arrow buttons, optional min/max buttons
 * and a track, all sized from resolved style settings and driven by a ScrollBarInfo. Reset links
 * element and info both ways and subscribes to the info's property-change notifications.
 * OnSubObjectPropChange turns those notifications into child re-layout, invalidation, parent
 * re-layout or ending mouse capture. PositionChildElements reclaims buttons from the previous
 * child collection and creates new ones only when none match. It then detaches the shared click
 * handler from any leftovers. Button clicks reach the info as small-increment or min/max actions,
 * and style values come from a lazily created ScrollBarStyleInfo whose cache is cleared on reset
 * and on most property changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
namespace Infragistics.Win.UltraWinScrollBar
{
	public class ScrollBarUIElement : UIElement
	{
		internal static readonly Color White240 = Color.FromArgb(240, 240, 240);
		internal static readonly Color White218 = Color.FromArgb(218, 218, 218);
		internal static readonly Color White205 = Color.FromArgb(205, 205, 205);
		internal static readonly Color White96 = Color.FromArgb(96, 96, 96);
		internal static readonly Color White166 = Color.FromArgb(166, 166, 166);
		internal static readonly Color White85 = Color.FromArgb(85, 85, 85);
		/// <summary>
		/// Created on the first layout that has room for a track and reused afterwards.
		/// ThumbReposition handling also reads its Rect to compute where the thumb should be.
		/// </summary>
		private ScrollTrackUIElement scrollTrackElement;
		/// <summary>
		/// One cached delegate is attached to the ElementClick of every newly created button.
		/// UnhookRemainingElements later removes that same delegate from buttons that were not
		/// reused.
		/// </summary>
		private UIElementEventHandler uielementHandler;
		private ScrollBarInfo scrollInfo;
		/// <summary>
		/// Cached so Reset can remove exactly the delegate it added to the info's
		/// SubObjectPropChanged event.
		/// </summary>
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		/// <summary>
		/// Built on demand from the current info and dropped in Reset, so a new info gets a new
		/// accessible object.
		/// </summary>
		private AccessibleObject accessibleObject;
		private ScrollBarStyleInfo styleInfo;
		/// <summary>
		/// Toggled by OnMouseEnter and OnMouseLeave, each of which also dirties the children so
		/// they are laid out again.
		/// </summary>
		private bool isMouseOverElement;
		/// <summary>
		/// A null info throws here. A non-null info is passed to Reset, which hooks its change
		/// event and makes the info point back at this element.
		/// </summary>
		public ScrollBarUIElement(UIElement parent, ScrollBarInfo scrollInfo) : base(parent)
		{
			if (scrollInfo == null)
			{
				throw new ArgumentNullException();
			}
			this.Reset(scrollInfo);
		}
		internal ScrollBarInfo ScrollInfo
		{
			get
			{
				return this.scrollInfo;
			}
		}
		/// <summary>
		/// Null when no info is attached. PositionChildElements treats that as nothing to lay out.
		/// </summary>
		internal ScrollBarLook ScrollLook
		{
			get
			{
				if (this.scrollInfo != null)
				{
					return this.scrollInfo.ScrollBarLook;
				}
				return null;
			}
		}
		/// <summary>
		/// Falls back to Horizontal while no info is attached.
		/// </summary>
		public Orientation Orientation
		{
			get
			{
				ScrollBarInfo scrollBarInfo = this.ScrollInfo;
				if (scrollBarInfo != null)
				{
					return scrollBarInfo.Orientation;
				}
				return Orientation.Horizontal;
			}
		}
		private SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if (this.subObjectPropChangeHandler == null)
				{
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChange);
				}
				return this.subObjectPropChangeHandler;
			}
		}
		internal ScrollBarStyleInfo StyleInfo
		{
			get
			{
				if (this.styleInfo == null)
				{
					this.styleInfo = new ScrollBarStyleInfo(this);
				}
				return this.styleInfo;
			}
		}
		internal bool IsMouseOverElement
		{
			get
			{
				return this.isMouseOverElement;
			}
		}
		/// <summary>
		/// Reset(null) runs before the base dispose, so the info stops referencing this element and
		/// stops sending it change notifications.
		/// </summary>
		protected override void OnDispose()
		{
			this.Reset(null);
			base.OnDispose();
		}
		/// <summary>
		/// Lays children out along the scroll axis: buttons are carved off the ends of the inner
		/// rectangle, and whatever remains becomes the track.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The old children are set aside and the field is cleared, so the children are rebuilt
			// on this pass. The Extract methods reclaim matching old elements from the saved
			// collection. On the early return below the bar is left with no children.
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;
			if (this.Disposed || this.scrollInfo == null || this.ScrollLook == null)
			{
				return;
			}
			Rectangle rect = this.RectInsideBorders;
			this.scrollInfo.ScrollBarResized();
			ScrollBarArrowStyle scrollBarArrowStyleResolved = this.StyleInfo.ScrollBarArrowStyleResolved;
			if (scrollBarArrowStyleResolved != ScrollBarArrowStyle.None)
			{
				Size btnSize = new Size(this.styleInfo.HorizontalScrollBarArrowWidthResolved, this.styleInfo.VerticalScrollBarArrowHeightResolved);
				// num counts the buttons to place. A BothAtEachEnd layout has 4 arrows and every
				// other style has 2. Showing min/max buttons doubles the count, because each arrow
				// gets a min/max partner.
				int num;
				if (scrollBarArrowStyleResolved == ScrollBarArrowStyle.BothAtEachEnd)
				{
					num = 4;
				}
				else
				{
					num = 2;
				}
				bool flag = this.StyleInfo.ShowMinMaxButtonsResolved;
				if (flag)
				{
					num *= 2;
				}
				if (this.ScrollInfo.Orientation == Orientation.Horizontal)
				{
					btnSize.Height = rect.Height;
					int num2 = btnSize.Width * num;
					// When the buttons don't fit, the min/max buttons are dropped only if the
					// overflow is smaller than the arrow count. Example: 2 arrows with min/max
					// gives num 4; at width 17 that needs 68 pixels, and in a 67-pixel bar the
					// overflow is 1, which is below 2, so num becomes 2 and the arrows keep their
					// width of 17.
					if (num2 > rect.Width)
					{
						if (flag && num2 - rect.Width < num / 2)
						{
							flag = false;
							num /= 2;
							num2 /= 2;
						}
						// If the buttons still overflow, they shrink to an equal share of the bar.
						// For example, 8 buttons at 17 pixels in a 100-pixel bar become 100 / 8 =
						// 12 pixels each, and the 4-pixel remainder is left for the track.
						if (num2 > rect.Width)
						{
							btnSize.Width = rect.Width / num;
						}
					}
				}
				else
				{
					btnSize.Width = rect.Width;
					int num3 = btnSize.Height * num;
					// Vertical mirror of the horizontal fit above, working on heights instead of
					// widths.
					if (num3 > rect.Height)
					{
						if (flag && num3 - rect.Height < num / 2)
						{
							flag = false;
							num /= 2;
							num3 /= 2;
						}
						if (num3 > rect.Height)
						{
							btnSize.Height = rect.Height / num;
						}
					}
				}
				// Each Add call takes its buttons out of rect, which is passed by ref, so after
				// the switch rect holds only the space left for the track.
				switch (scrollBarArrowStyleResolved)
				{
				case ScrollBarArrowStyle.BothAtLeftTop:
					this.AddButtonsTopLeft(true, ref rect, btnSize, oldElements, flag);
					break;
				case ScrollBarArrowStyle.BothAtRightBottom:
					this.AddButtonsBottomRight(true, ref rect, btnSize, oldElements, flag);
					break;
				case ScrollBarArrowStyle.BothAtEachEnd:
					this.AddButtonsTopLeft(true, ref rect, btnSize, oldElements, flag);
					this.AddButtonsBottomRight(true, ref rect, btnSize, oldElements, flag);
					break;
				case ScrollBarArrowStyle.OneAtEachEnd:
					this.AddButtonsTopLeft(false, ref rect, btnSize, oldElements, flag);
					this.AddButtonsBottomRight(false, ref rect, btnSize, oldElements, flag);
					break;
				}
			}
			// The track is added only when the remaining rectangle is not negative in either
			// dimension. A zero-size track is still added.
			if (rect.Height >= 0 && rect.Width >= 0)
			{
				if (this.scrollTrackElement == null)
				{
					this.scrollTrackElement = new ScrollTrackUIElement(this);
				}
				this.scrollTrackElement.Rect = rect;
				this.ChildElements.Add(this.scrollTrackElement);
			}
			// Old elements not reclaimed during this layout lose their click handler.
			this.UnhookRemainingElements(oldElements);
		}
		/// <summary>
		/// The bar's own appearance is resolved through the style info for the ScrollBar item in
		/// its normal button state.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.StyleInfo.ResolveAppearance(ScrollBarItem.ScrollBar, UIElementButtonState.Normal, ref appearance, ref requestedProps);
		}
		/// <summary>
		/// Requires both the base element and the info's EnabledResolved to be enabled. With no
		/// info, only the base setting counts.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				if (!base.Enabled)
				{
					return false;
				}
				ScrollBarInfo scrollBarInfo = this.ScrollInfo;
				return scrollBarInfo == null || scrollBarInfo.EnabledResolved;
			}
			set
			{
				base.Enabled = value;
			}
		}
		public override bool IsAccessibleElement
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Stays null while no info is attached, because the info is what creates the accessible
		/// object.
		/// </summary>
		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				if (this.accessibleObject == null && this.scrollInfo != null)
				{
					this.accessibleObject = this.scrollInfo.CreateAccessibilityInstance(null, this);
				}
				return this.accessibleObject;
			}
		}
		public override UIRole UIRole
		{
			get
			{
				return this.StyleInfo.GetRole(ScrollBarItem.ScrollBar);
			}
		}
		/// <summary>
		/// The Standard view style has no border. The listed WindowsXP, Office and VisualStudio2005
		/// styles get a solid border, and any other style uses the base border.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				ScrollBarViewStyle scrollBarViewStyle = this.StyleInfo.ViewStyleResolved;
				switch (scrollBarViewStyle)
				{
				case ScrollBarViewStyle.WindowsXP:
				case ScrollBarViewStyle.Office2003:
				case ScrollBarViewStyle.Office2007Blue:
				case ScrollBarViewStyle.Office2007Black:
				case ScrollBarViewStyle.Office2007Silver:
					return UIElementBorderStyle.Solid;
				case ScrollBarViewStyle.Standard:
					return UIElementBorderStyle.None;
				case ScrollBarViewStyle.VisualStudio2005:
					return UIElementBorderStyle.Solid;
				default:
					return base.BorderStyle;
				}
			}
			set
			{
				base.BorderStyle = value;
			}
		}
		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();
			this.isMouseOverElement = true;
			this.DirtyChildElements();
		}
		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave();
			this.isMouseOverElement = false;
			this.DirtyChildElements();
		}
		/// <summary>
		/// Answers requests for Orientation and ScrollBarInfo directly, so descendants can obtain
		/// them through GetContext. All other types go to the base lookup.
		/// </summary>
		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			if (type == typeof(Orientation))
			{
				return this.Orientation;
			}
			if (type == typeof(ScrollBarInfo))
			{
				return this.ScrollInfo;
			}
			return base.GetContext(type, checkParentElementContexts);
		}
		/// <summary>
		/// Always reports RightToLeft.No, whatever the base setting would be.
		/// </summary>
		public override RightToLeft RightToLeft
		{
			get
			{
				return RightToLeft.No;
			}
		}
		/// <summary>
		/// Detaches from the current info, then attaches the given one, which may be null. The
		/// info's ScrollBarElement is cleared only if it still points here, so it is left alone if
		/// the info already refers to another element. The style cache is cleared and the
		/// accessible object is dropped because both depend on the info.
		/// </summary>
		protected void Reset(ScrollBarInfo scrollInfo)
		{
			if (this.scrollInfo != null)
			{
				this.scrollInfo.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				if (this.scrollInfo.ScrollBarElement == this)
				{
					this.scrollInfo.ScrollBarElement = null;
				}
			}
			if (this.styleInfo != null)
			{
				this.styleInfo.ClearCachedValues();
			}
			this.scrollInfo = scrollInfo;
			this.accessibleObject = null;
			if (this.scrollInfo != null)
			{
				this.scrollInfo.ScrollBarElement = this;
				this.scrollInfo.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}
		private UIElementEventHandler UIElementHandler
		{
			get
			{
				if (this.uielementHandler == null)
				{
					this.uielementHandler = new UIElementEventHandler(this.OnElementClick);
				}
				return this.uielementHandler;
			}
		}
		/// <summary>
		/// A min/max click calls MinMaxButtonPressed and then EndScroll. An arrow click calls
		/// SmallIncrement in the arrow's direction, and clicks from any other element are ignored.
		/// </summary>
		private void OnElementClick(object sender, UIElementEventArgs e)
		{
			ScrollBarInfo scrollBarInfo = this.ScrollInfo;
			if (scrollBarInfo == null)
			{
				return;
			}
			if (e.Element is MinMaxButtonUIElement)
			{
				scrollBarInfo.MinMaxButtonPressed(((MinMaxButtonUIElement)e.Element).Direction);
				scrollBarInfo.EndScroll();
				return;
			}
			if (e.Element is ScrollArrowUIElement)
			{
				scrollBarInfo.SmallIncrement(((ScrollArrowUIElement)e.Element).Direction);
			}
		}
		/// <summary>
		/// Places buttons from the leading edge inward. The vertical order is min Up, arrow Up,
		/// arrow Down, min Down, and each button advances rect by one button size. Example: rect
		/// Y=0, H=100, buttons 17 tall, both arrows, no min/max puts Up at 0 and Down at 17,
		/// leaving rect at Y=34, H=66. With bothButtons false, only the Up arrow and its min button
		/// are placed.
		/// </summary>
		private void AddButtonsTopLeft(bool bothButtons, ref Rectangle rect, Size btnSize, UIElementsCollection oldElements, bool displayMinMax)
		{
			ScrollBarInfo scrollBarInfo = this.ScrollInfo;
			if (scrollBarInfo == null)
			{
				return;
			}
			ScrollArrowUIElement element = null;
			MinMaxButtonUIElement element2 = null;
			if (scrollBarInfo.Orientation == Orientation.Vertical)
			{
				if (displayMinMax)
				{
					element2 = this.ExtractMinMaxButton(ScrollButton.Up, oldElements);
					element2.Rect = new Rectangle(rect.Location, btnSize);
					rect.Y += btnSize.Height;
					rect.Height -= btnSize.Height;
					this.ChildElements.Add(element2);
				}
				element = this.ExtractScrollArrow(ScrollButton.Up, oldElements);
				element.Rect = new Rectangle(rect.Location, btnSize);
				rect.Y += btnSize.Height;
				rect.Height -= btnSize.Height;
				this.ChildElements.Add(element);
				if (bothButtons)
				{
					element = this.ExtractScrollArrow(ScrollButton.Down, oldElements);
					element.Rect = new Rectangle(rect.Location, btnSize);
					rect.Y += btnSize.Height;
					rect.Height -= btnSize.Height;
					this.ChildElements.Add(element);
					if (displayMinMax)
					{
						element2 = this.ExtractMinMaxButton(ScrollButton.Down, oldElements);
						element2.Rect = new Rectangle(rect.Location, btnSize);
						rect.Y += btnSize.Height;
						rect.Height -= btnSize.Height;
						this.ChildElements.Add(element2);
						return;
					}
				}
			}
			else
			{
				// The horizontal case follows the same order with Left and Right, advancing X and
				// shrinking Width.
				if (displayMinMax)
				{
					element2 = this.ExtractMinMaxButton(ScrollButton.Left, oldElements);
					element2.Rect = new Rectangle(rect.Location, btnSize);
					rect.X += btnSize.Width;
					rect.Width -= btnSize.Width;
					this.ChildElements.Add(element2);
				}
				element = this.ExtractScrollArrow(ScrollButton.Left, oldElements);
				element.Rect = new Rectangle(rect.Location, btnSize);
				rect.X += btnSize.Width;
				rect.Width -= btnSize.Width;
				this.ChildElements.Add(element);
				if (bothButtons)
				{
					element = this.ExtractScrollArrow(ScrollButton.Right, oldElements);
					element.Rect = new Rectangle(rect.Location, btnSize);
					rect.X += btnSize.Width;
					rect.Width -= btnSize.Width;
					this.ChildElements.Add(element);
					if (displayMinMax)
					{
						element2 = this.ExtractMinMaxButton(ScrollButton.Right, oldElements);
						element2.Rect = new Rectangle(rect.Location, btnSize);
						rect.X += btnSize.Width;
						rect.Width -= btnSize.Width;
						this.ChildElements.Add(element2);
					}
				}
			}
		}
		/// <summary>
		/// Places buttons from the trailing edge inward. Shrinking Height or Width without moving Y
		/// or X pulls rect's Bottom or Right back, so each button sits just before the previous
		/// one. Example: rect Y=34, H=66 (Bottom 100) with 17-pixel buttons puts the Down arrow at
		/// Y=83, rect's height becomes 49 (Bottom 83), and the Up arrow goes at Y=66.
		/// </summary>
		private void AddButtonsBottomRight(bool bothButtons, ref Rectangle rect, Size btnSize, UIElementsCollection oldElements, bool displayMinMax)
		{
			ScrollArrowUIElement element = null;
			MinMaxButtonUIElement element2 = null;
			Point location = rect.Location;
			if (this.ScrollInfo.Orientation == Orientation.Vertical)
			{
				if (displayMinMax)
				{
					element2 = this.ExtractMinMaxButton(ScrollButton.Down, oldElements);
					location.Y = rect.Bottom - btnSize.Height;
					element2.Rect = new Rectangle(location, btnSize);
					rect.Height -= btnSize.Height;
					this.ChildElements.Add(element2);
				}
				element = this.ExtractScrollArrow(ScrollButton.Down, oldElements);
				location.Y = rect.Bottom - btnSize.Height;
				element.Rect = new Rectangle(location, btnSize);
				rect.Height -= btnSize.Height;
				this.ChildElements.Add(element);
				if (bothButtons)
				{
					location.Y = rect.Bottom - btnSize.Height;
					element = this.ExtractScrollArrow(ScrollButton.Up, oldElements);
					element.Rect = new Rectangle(location, btnSize);
					rect.Height -= btnSize.Height;
					this.ChildElements.Add(element);
					if (displayMinMax)
					{
						element2 = this.ExtractMinMaxButton(ScrollButton.Up, oldElements);
						location.Y = rect.Bottom - btnSize.Height;
						element2.Rect = new Rectangle(location, btnSize);
						rect.Height -= btnSize.Height;
						this.ChildElements.Add(element2);
						return;
					}
				}
			}
			else
			{
				if (displayMinMax)
				{
					element2 = this.ExtractMinMaxButton(ScrollButton.Right, oldElements);
					location.X = rect.Right - btnSize.Width;
					element2.Rect = new Rectangle(location, btnSize);
					rect.Width -= btnSize.Width;
					this.ChildElements.Add(element2);
				}
				element = this.ExtractScrollArrow(ScrollButton.Right, oldElements);
				location.X = rect.Right - btnSize.Width;
				element.Rect = new Rectangle(location, btnSize);
				rect.Width -= btnSize.Width;
				this.ChildElements.Add(element);
				if (bothButtons)
				{
					element = this.ExtractScrollArrow(ScrollButton.Left, oldElements);
					location.X = rect.Right - btnSize.Width;
					element.Rect = new Rectangle(location, btnSize);
					rect.Width -= btnSize.Width;
					this.ChildElements.Add(element);
					if (displayMinMax)
					{
						element2 = this.ExtractMinMaxButton(ScrollButton.Left, oldElements);
						location.X = rect.Right - btnSize.Width;
						element2.Rect = new Rectangle(location, btnSize);
						rect.Width -= btnSize.Width;
						this.ChildElements.Add(element2);
					}
				}
			}
		}
		/// <summary>
		/// Reuses the first non-disposed old arrow with the same direction and nulls its slot, so
		/// it can't be reused twice or unhooked later. AutoRepeatDelay and PriorityScrolling are
		/// copied from the info on every layout, which is why an AutoRepeatDelay change only needs
		/// a re-layout. Only new arrows get the click handler, because reused ones already carry
		/// it.
		/// </summary>
		private ScrollArrowUIElement ExtractScrollArrow(ScrollButton scrollButton, UIElementsCollection oldElements)
		{
			if (oldElements != null)
			{
				for (int i = 0; i < oldElements.Count; i++)
				{
					ScrollArrowUIElement scrollArrowUIElement = oldElements[i] as ScrollArrowUIElement;
					if (scrollArrowUIElement != null && scrollArrowUIElement.Direction == scrollButton && !scrollArrowUIElement.Disposed)
					{
						oldElements[i] = null;
						if (this.ScrollInfo != null)
						{
							scrollArrowUIElement.AutoRepeatDelay = this.ScrollInfo.AutoRepeatDelay;
							scrollArrowUIElement.PriorityScrolling = this.ScrollInfo.PriorityScrolling;
						}
						return scrollArrowUIElement;
					}
				}
			}
			ScrollArrowUIElement scrollArrowUIElement2 = new ScrollArrowUIElement(this, scrollButton);
			if (this.ScrollInfo != null)
			{
				scrollArrowUIElement2.AutoRepeatDelay = this.ScrollInfo.AutoRepeatDelay;
				scrollArrowUIElement2.PriorityScrolling = this.ScrollInfo.PriorityScrolling;
			}
			scrollArrowUIElement2.ElementClick += this.UIElementHandler;
			return scrollArrowUIElement2;
		}
		/// <summary>
		/// Reclaims an old min/max button through ExtractExistingElement without matching on
		/// direction, then Reset re-points it to the requested direction. Only a newly created
		/// button is hooked to the click handler.
		/// </summary>
		private MinMaxButtonUIElement ExtractMinMaxButton(ScrollButton scrollButton, UIElementsCollection oldElements)
		{
			MinMaxButtonUIElement minMaxButtonUIElement = (MinMaxButtonUIElement)UIElement.ExtractExistingElement(oldElements, typeof(MinMaxButtonUIElement), true);
			if (minMaxButtonUIElement != null)
			{
				minMaxButtonUIElement.Reset(scrollButton);
				return minMaxButtonUIElement;
			}
			minMaxButtonUIElement = new MinMaxButtonUIElement(this, scrollButton);
			minMaxButtonUIElement.ElementClick += this.UIElementHandler;
			return minMaxButtonUIElement;
		}
		/// <summary>
		/// Removes the shared click handler from every arrow or min/max button still left in the
		/// saved collection.
		/// </summary>
		private void UnhookRemainingElements(UIElementsCollection oldElements)
		{
			if (oldElements == null)
			{
				return;
			}
			for (int i = 0; i < oldElements.Count; i++)
			{
				if (oldElements[i] != null)
				{
					if (oldElements[i] is ScrollArrowUIElement)
					{
						((ScrollArrowUIElement)oldElements[i]).ElementClick -= this.UIElementHandler;
					}
					else
					{
						if (oldElements[i] is MinMaxButtonUIElement)
						{
							((MinMaxButtonUIElement)oldElements[i]).ElementClick -= this.UIElementHandler;
						}
					}
				}
			}
		}
		/// <summary>
		/// Reacts only to ScrollBarPropertyIds changes raised by the attached info. A ScrollBarLook
		/// change whose trigger also carries a ScrollBarPropertyIds is handled as that inner
		/// property. The re-layout calls below pass !IsDrawing, so true is passed only when the
		/// element is not in the middle of drawing.
		/// </summary>
		private void OnSubObjectPropChange(PropChangeInfo propChangeInfo)
		{
			if (this.scrollInfo == null)
			{
				return;
			}
			if (propChangeInfo.Source == this.scrollInfo && propChangeInfo.PropId is ScrollBarPropertyIds)
			{
				ScrollBarPropertyIds scrollBarPropertyIds = (ScrollBarPropertyIds)propChangeInfo.PropId;
				if (scrollBarPropertyIds == ScrollBarPropertyIds.ScrollBarLook && propChangeInfo.Trigger != null && propChangeInfo.Trigger.PropId is ScrollBarPropertyIds)
				{
					scrollBarPropertyIds = (ScrollBarPropertyIds)propChangeInfo.Trigger.PropId;
				}
				switch (scrollBarPropertyIds)
				{
				case ScrollBarPropertyIds.Minimum:
				case ScrollBarPropertyIds.Maximum:
				case ScrollBarPropertyIds.Value:
				case ScrollBarPropertyIds.LargeChange:
				case ScrollBarPropertyIds.Enabled:
				case ScrollBarPropertyIds.ShowsFocus:
				case ScrollBarPropertyIds.AutoDisable:
					this.DirtyChildElements(!base.IsDrawing);
					return;
				default:
					switch (scrollBarPropertyIds)
					{
					// Appearance changes only invalidate. Nothing is done while drawing, or when
					// the change chain includes font data.
					case ScrollBarPropertyIds.Appearance:
					case ScrollBarPropertyIds.ThumbAppearance:
					case ScrollBarPropertyIds.ButtonAppearance:
					case ScrollBarPropertyIds.TrackAppearance:
						if (base.IsDrawing || propChangeInfo.FindPropId(AppearancePropIds.FontData) != null)
						{
							return;
						}
						this.Invalidate();
						return;
					// Visibility changes re-lay out the parent. The call is recursive outside
					// drawing; during drawing it is recursive only when the info is now hidden.
					case ScrollBarPropertyIds.Visible:
						if (this.Parent != null)
						{
							UIElement parent = this.Parent;
							bool recursive;
							if (base.IsDrawing)
							{
								if (this.scrollInfo != null)
								{
									recursive = !this.scrollInfo.Visible;
								}
								else
								{
									recursive = false;
								}
							}
							else
							{
								recursive = true;
							}
							parent.DirtyChildElements(recursive);
							return;
						}
						return;
					// The track's children are re-laid out only when the thumb's current rectangle
					// differs from the one the info computes for the track. Outside drawing, the
					// control is also updated at once through UpdateHelper.
					case ScrollBarPropertyIds.ThumbReposition:
					{
						UIElement descendant = base.GetDescendant(typeof(ScrollThumbUIElement));
						if (descendant == null || this.scrollTrackElement == null)
						{
							return;
						}
						Rectangle rect = descendant.Rect;
						Rectangle scrollThumbRect = this.scrollInfo.GetScrollThumbRect(this.scrollTrackElement.Rect);
						if (rect == scrollThumbRect)
						{
							return;
						}
						bool flag = base.IsDrawing;
						this.scrollTrackElement.DirtyChildElements(!flag);
						if (flag)
						{
							return;
						}
						UltraControlBase.UpdateHelper(base.ControlElement.Control);
						return;
					}
					// Cancelling a scroll ends mouse capture on the owning control element, if
					// there is one.
					case ScrollBarPropertyIds.CancelScroll:
					{
						ControlUIElementBase controlUIElementBase = base.ControlElement;
						if (controlUIElementBase != null)
						{
							controlUIElementBase.TerminateCapture();
							return;
						}
						return;
					}
					// A re-layout is enough, because ExtractScrollArrow copies the new delay into
					// each reused arrow.
					case ScrollBarPropertyIds.AutoRepeatDelay:
						this.DirtyChildElements(!base.IsDrawing);
						return;
					}
					break;
				}
				// Any other property, and a ScrollBarLook change without a usable trigger, can
				// affect resolved style values. For those the style cache is cleared before the
				// re-layout.
				if (this.styleInfo != null)
				{
					this.styleInfo.ClearCachedValues();
				}
				this.DirtyChildElements(!base.IsDrawing);
			}
		}
	}
}
