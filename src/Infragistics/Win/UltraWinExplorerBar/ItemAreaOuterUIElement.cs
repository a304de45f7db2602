using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// The element representing the area containing the <see cref="ItemAreaMiddleUIElement"/>.
    /// </summary>
    public class ItemAreaOuterUIElement : UIElement
    {
		#region Private/Internal Members

		private bool isMouseOver;

		#endregion //Private/Internal Members

		#region Constructor

		internal ItemAreaOuterUIElement(UIElement parent)
			: base( parent )
		{
		}

		#endregion	// Constructor

        /// <summary>
        /// Returns the border style for this element
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> See the override in the derived class for the details of which border style is returned.</para>
        /// </remarks>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // Reads Group without a null check, unlike InitAppearance. This expects the
                // element to sit under a group element whenever the border style is asked for.
                return this.Group.SettingsResolved.BorderStyleItemArea;
            }
        }

        /// <summary>
        /// Indicates which side or sides of the border are to be drawn with a 3D raised appearance. 
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> See the override in the derived class for the details of which sides are raised.</para>
        /// </remarks>
        public override System.Windows.Forms.Border3DSide BorderSides
        {
            get
            {
                return Border3DSide.All;
            }
        }

		/// <summary>
		/// Overriden. Initializes the appearance for this UIElement
		/// </summary>
		/// <param name="appearance">Appearance to initialize (passed by ref)</param>
		/// <param name="requestedProps">Requested props</param>        
		protected override void InitAppearance(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			// If we are not parented by a group element, or there is no
			// explorer bar, we are not visible
			//
			if ( null == this.Group || null == this.ExplorerBar )
				return;

			// Image, back pattern and border color are never resolved for this area. The flags stay
			// removed from the request, so neither the group nor the parent elements supply them.
			requestedProps &= ~(AppearancePropFlags.Image | AppearancePropFlags.BackHatchStyle | AppearancePropFlags.BorderColor);

			this.Group.ResolveOuterItemAreaAppearance(ref appearance, ref requestedProps);
		}


        /// <summary>
        /// Overridden. Invalidates this element and forces a redraw.
        /// </summary>
        public override void Invalidate()
        {
            // A group that hosts a container control also needs that control repainted.
            // Invalidating only this element would leave the hosted control showing stale content.
            base.Invalidate();

			UltraExplorerBarGroup group = this.Group;

			if ( group.IsControlContainer && group.HasContainerControl( ) )
				group.Container.Invalidate( );
        }

		/// <summary>
		/// Returns true if the element shouldbe drawn.
		/// </summary>
		public override bool IsElementDrawn
		{
			get
			{
				UltraExplorerBar explorerBar = this.ExplorerBar;

				if ( null == explorerBar )
					return base.IsElementDrawn;

				// While the bar itself is collapsing or expanding, the animated group's item area
				// is hidden. It is hidden only once the animation is under way, not while it is
				// still pending; other animation types leave it drawn.
				if ( explorerBar.AnimationGroup == this.Group
					&& !explorerBar.IsAnimationPending )
				{
					// If the explorer bar is currently being collapsed or expanded,
					// then do not draw this one.
					//
					if ( UltraExplorerBar.AnimationTypes.ExplorerBarCollapse == explorerBar.AnimationType
						|| UltraExplorerBar.AnimationTypes.ExplorerBarExpand == explorerBar.AnimationType )
						return false;
				}
				
				return base.IsElementDrawn;
			}
		}

		/// <summary>
		/// Called when the mouse has moved over the element.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			// Make sure the super class's base.OnMouseEnter executes before anything
			// else
			//
			try
			{
				base.OnMouseEnter( );
			}
			finally
			{
				// The flag is set in finally so that the hover state is recorded even if the base
				// call throws. Children are repainted with the new hover state only when no
				// animation is running.
				this.isMouseOver = true;

				// Don't dirty the child elements during animations.
				//
				if ( null != this.ExplorerBar && ! this.ExplorerBar.IsAnimationActive )
					this.DirtyChildElements( true );
			}
		}

		/// <summary>
		/// Called when the mouse has left the element.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			UltraExplorerBarGroup group = this.Group;

			// With no group or no bar, the leave is ignored entirely, including the base handling,
			// and isMouseOver stays as it was.
			if ( null == group || null == group.ExplorerBar )
				return;

			// Make sure the super class's base.OnMouseLeave executes before anything
			// else
			//
			try
			{
				base.OnMouseLeave( );
			}
			finally
			{
				this.isMouseOver = false;

				// Unlike OnMouseEnter, children are dirtied even while an animation is running, so
				// the hover look is always cleared.
				this.DirtyChildElements( true );
			}
		}

		/// <summary>
        /// Returns a <see cref="Infragistics.Win.AppStyling.UIRole"/> object.
        /// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get 
			{ 
				return StyleUtils.GetRole( this.ExplorerBar, StyleUtils.Role.GroupItemAreaOuter ); 
			} 
		}

        /// <summary>
        /// Performs the actual sizing of child elements.
        /// </summary>
        /// <remarks>
        /// <para class="body">This method is called by the <see cref="PositionChildElements"/>, which also maintains an internal flag to ensure that child elements are only sized when necessary. In some specific cases where it is known that sizing of the child elements is necessary, you can simply call PositionChildElements.</para>
        /// </remarks>
        protected override void PositionChildElements()
        {
			// Get the inside rectangle of the outer item area element.
			//
			Rectangle insideRect = this.RectInsideBorders;

			Rectangle tmpRect = new Rectangle(0, 0, 0, 0);

			UIElementsCollection childElements = this.ChildElements;
			// The old children are detached and kept in a local list so the extract calls below
			// can reuse matching elements. Any child that is not reused is dropped.
			this.childElementsCollection = null;

			UltraExplorerBar explorerBar = this.ExplorerBar;
			// ExplorerBar is used without a null check. Positioning expects the element to be
			// inside a group that belongs to a bar.
			bool isNavigationPaneCollapsed = explorerBar.IsNavigationPaneCollapsed;
            
			// Reuse or create the ItemAreaMiddleUIElement
			//
			ItemAreaMiddleUIElement itemAreaMiddleElement = (ItemAreaMiddleUIElement)ExtractExistingElement(childElements, typeof(ItemAreaMiddleUIElement), true);
			if (null == itemAreaMiddleElement)
				itemAreaMiddleElement = new ItemAreaMiddleUIElement(this);

			// Calculate the rect of the ItemAreaMiddleUIElement.
			//
			tmpRect = UltraExplorerBarUtility.RectMinusMargins(insideRect, this.Group.SettingsResolved.ItemAreaOuterMargins);
			// In collapsed mode the middle area gives up a strip at the bottom as tall as the
			// resize grip, so the grip does not overlap the items.
			if (isNavigationPaneCollapsed)
				tmpRect.Height -= FlyoutResizeHandleUIElement.elementSize.Height;

			itemAreaMiddleElement.Rect = tmpRect;
			this.ChildElements.Add(itemAreaMiddleElement);

			// Reuse or create the FlyoutResizeHandleUIElement.
			//
			if (isNavigationPaneCollapsed)
			{
				FlyoutResizeHandleUIElement itemAreaResizeElement = null;

				itemAreaResizeElement = ExtractExistingElement(childElements, typeof(FlyoutResizeHandleUIElement), true) as FlyoutResizeHandleUIElement;
				if (null == itemAreaResizeElement)
					itemAreaResizeElement = new FlyoutResizeHandleUIElement(this);
				else
					itemAreaResizeElement.Initialize();

				tmpRect = insideRect;
				// The grip sits in the bottom-right corner of the area inside the borders. Its
				// height is the same as the strip taken from the middle area, but the strip's
				// width comes from the inside rectangle, not from the margins. For example, an
				// inside area of 0,0,200,300 with a 16x16 grip puts the grip at 184,284.
				tmpRect.Y = insideRect.Bottom - FlyoutResizeHandleUIElement.elementSize.Height;
				tmpRect.X = insideRect.Right - FlyoutResizeHandleUIElement.elementSize.Width;
				tmpRect.Size = FlyoutResizeHandleUIElement.elementSize;

				itemAreaResizeElement.Rect = tmpRect;
				this.ChildElements.Add(itemAreaResizeElement);
			}
        }
        
		/// <summary>
		/// Null when the parent is not a group element. InitAppearance and OnMouseLeave rely on
		/// that null check.
		/// </summary>
		public UltraExplorerBarGroup Group
		{
			get
			{
				GroupUIElement groupElement = this.parentElement as GroupUIElement;
				if ( null != groupElement )
					return groupElement.Group;

				return null;
			}
		}

        public UltraExplorerBar ExplorerBar 
		{ 
			get 
			{ 
				// Returns the control that hosts this element, not the group's own bar reference.
				// That reference is only checked for null, so an element under a group that has no
				// bar reports null.
				return null != this.Group && null != this.Group.ExplorerBar ? this.ControlElement.UltraControl as UltraExplorerBar : null;
			} 
		}

		internal bool IsMouseOver
		{
			get { return this.isMouseOver; }
		}
		/// <summary>
		/// Gives code in this assembly access to the protected appearance resolution, with the same
		/// removed flags and null guards as InitAppearance.
		/// </summary>
		internal void InternalInitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			InitAppearance(ref appearance, ref requestedProps);
		}
    }
}
