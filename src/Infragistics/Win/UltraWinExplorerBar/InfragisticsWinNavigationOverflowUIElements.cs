using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinExplorerBar;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
    /// Header area of the navigation pane.
	/// </summary>
    public class NavigationGroupHeaderAreaUIElement : UIElement
    {
        /// <summary>
        /// Initializes a new instance of <see cref="NavigationGroupHeaderAreaUIElement"/>.
        /// </summary>
        /// <param name="parent">Parent element.</param>
        public NavigationGroupHeaderAreaUIElement(UIElement parent)
            : base(parent)
        {
           
        }

		#region PositionChildElements
        /// <summary>
        /// PositionChildElements override. Virtual. Overridden to position the child elements and include codeto set up the UIElementsCollection.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Existing children are reused by type through ExtractExistingElement, and any element
            // not extracted again during this pass is dropped once the collection is rebuilt.
            UIElementsCollection elements = this.ChildElements;
            // The old collection has to be detached before the loop, because every Add below goes
            // into a fresh collection.
            childElementsCollection = null;

            Rectangle rect = this.RectInsideBorders;
            Rectangle r = Rectangle.Empty;
            UltraExplorerBarGroup group = null;

            // The loop bound comes from ExplorerBar.VisibleGroups while the item is read from
            // VisibleGroupsManager.VisibleGroups, so both are assumed to hold the same count.
            for (int i = 0; i < ExplorerBar.VisibleGroups.Count; i++)
            {
                group = ExplorerBar.VisibleGroupsManager.VisibleGroups[i] as UltraExplorerBarGroup;
                // A group with an empty header-area rectangle is not laid out in the header area,
                // so no element is created or reused for it.
                if (group.VirtualRectNavigationGroupHeaderArea == Rectangle.Empty)
                    continue;

                GroupUIElement element = ExtractExistingElement(elements, typeof(GroupUIElement), true) as GroupUIElement;
                if (element == null)
                    element = new GroupUIElement(this, group);
                else
                    element.InitializeElement(group);

                // The group's rectangle is relative to this area, so it is shifted by the inner
                // border origin; for example (0,30) inside borders at (1,1) lands at (1,31).
                r = group.VirtualRectNavigationGroupHeaderArea;
                r.Offset(rect.Left, rect.Top);
                element.Rect = r;
                this.ChildElements.Add(element);                
            }
        }
        #endregion PositionChildElements

		#region ExplorerBar
        /// <summary>
        /// Overall container.
		/// </summary>
        public UltraExplorerBar ExplorerBar
        {
            get
            {
                return this.Control as UltraExplorerBar;
            }
        }
		#endregion ExplorerBar


	}


	/// <summary>
	/// Overflow button area of the navigation pane.
	/// </summary>
    public class NavigationOverflowButtonAreaUIElement : UIElement
    {
        /// <summary>
        /// Initializes a new instance of <see cref="NavigationOverflowButtonAreaUIElement"/>.
        /// </summary>
        /// <param name="parent">Parent element.</param>
        public NavigationOverflowButtonAreaUIElement(UIElement parent)
            : base(parent)
        {
        }

		#region BorderSides (override)
        /// <summary>
        /// Override BorderSides. Returns all of the sides.
        /// </summary>
        public override System.Windows.Forms.Border3DSide BorderSides
        {
            get
            {
                return Border3DSide.All;
            }
        }
		#endregion BorderSides (override)

		#region BorderStyle (override)

		/// <summary>
		/// Overridden. Returns border style based on the <see cref="UltraExplorerBar.ViewStyle"/>.
		/// </summary>
        public override UIElementBorderStyle BorderStyle
		{
			get
			{
                if (this.ExplorerBar.IsViewStyleOffice2000)
                    return UIElementBorderStyle.RaisedSoft;

                return UIElementBorderStyle.None;
			}
		}
		#endregion BorderStyle (override)

        #region InitAppearance
        /// <summary>
        /// Initialize the appearance.
        /// </summary>
        /// <param name="appearance">The appearance to initialize.</param>
        /// <param name="requestedProps">Specifies which appearance properties are being requested.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ExplorerBar.ResolveNavigationOverflowButtonAreaAppearance(ref appearance, ref requestedProps);
        }
        #endregion InitAppearance

		#region UIRole
        /// <summary>
        /// Retrieves cross-themable UIRole of the UI-element (used for appearance etc...)
		/// </summary>
        public override UIRole UIRole
        {
            get
            {
                return StyleUtils.GetRole(this.ExplorerBar, StyleUtils.Role.NavigationOverflowButtonArea);
            }
        }
		#endregion UIRole

        #region PositionChildElements
        /// <summary>
        /// Reposition child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            UIElementsCollection elements = this.ChildElements;
            childElementsCollection = null;

            Rectangle rect = this.RectInsideBorders;
            Rectangle r = Rectangle.Empty;
            UltraExplorerBarGroup group = null;

            // Only pick the overflow groups and not the header groups.
            //
            for (int i = this.ExplorerBar.Metrics.NavigationPane.NavigationGroupHeaderCount; i < this.ExplorerBar.VisibleGroups.Count; i++)
            {
                group = this.ExplorerBar.VisibleGroupsManager.VisibleGroups[i] as UltraExplorerBarGroup;
                // An empty rectangle marks an overflow group that has no room for a button, so it
                // gets no element.
                if (group.VirtualRectNavigationOverflowButtonArea == Rectangle.Empty)
                    continue;
                
                NavigationOverflowButtonUIElement element = ExtractExistingElement(elements, typeof(NavigationOverflowButtonUIElement), true) as NavigationOverflowButtonUIElement;
                if (element == null)
                    element = new NavigationOverflowButtonUIElement(this, group);
                else
                    element.Initialize(group);

                r = group.VirtualRectNavigationOverflowButtonArea;
                r.Offset(rect.Left, rect.Top);
				
                // Buttons are of a fixed height.
                //
                r.Height = rect.Height;

                element.Rect = r;
                this.ChildElements.Add(element);
            }

            // The quick-customize button is only added when at least one group exists. With no
            // groups the area shows no buttons at all.
            if (this.ExplorerBar.Groups.Count > 0)
            {
                NavigationOverflowQuickCustomizeButtonUIElement quickCustomizeButton = ExtractExistingElement(elements, typeof(NavigationOverflowQuickCustomizeButtonUIElement), true) as NavigationOverflowQuickCustomizeButtonUIElement;
                if (quickCustomizeButton == null)
                    quickCustomizeButton = new NavigationOverflowQuickCustomizeButtonUIElement(this);

                r = rect;
                // The button is pinned to the right edge; for example with Right=200 and width 20
                // it spans x 180 to 200. Overflow buttons that reach that far are overlapped by
                // it.
                r.X = rect.Right - this.ExplorerBar.Metrics.NavigationPane.NavigationQuickCustomizeButtonWidth;
                r.Width = this.ExplorerBar.Metrics.NavigationPane.NavigationQuickCustomizeButtonWidth;
                
                quickCustomizeButton.Rect = r;
                this.ChildElements.Add(quickCustomizeButton);
            }
        }
        #endregion PositionChildElements

        #region ExplorerBar
        /// <summary>
        /// Overall container.
        /// </summary>
        public UltraExplorerBar ExplorerBar
        {
            get
            {
                return this.Control as UltraExplorerBar;
            }
        }
        #endregion ExplorerBar
    }


	/// <summary>
    /// Overflow button.
	/// </summary>
    public class NavigationOverflowButtonUIElement : UIElement, IToolTipItem
    {
        /// <summary>
        /// Kept separately from hot tracking so that painting can ask whether the mouse is over the
        /// button even while the mouse is captured and moved outside it.
        /// </summary>
        private bool isMouseOver = false;

        /// <summary>
        /// Initializes a new instance of <see cref="NavigationOverflowButtonUIElement"/>.
        /// </summary>
        /// <param name="parent">Parent element.</param>
        /// <param name="group">Group this element represents.</param>
        public NavigationOverflowButtonUIElement(UIElement parent, UltraExplorerBarGroup group)
            : base(parent)
        {
            Initialize(group);
        }

        #region ClipSelf (override)
        /// <summary>
        /// ClipSelf override. Returns true if the element's drawing will be clipped to its rect. Default returns false. Overridden.
        /// </summary>
        protected override bool ClipSelf
        {
            get
            {
                return true;
            }
        }
        #endregion ClipSelf (override)

        #region Cursor (override)
        /// <summary>
        /// Gets the required cursor.
        /// </summary>
        public override System.Windows.Forms.Cursor Cursor
        {
            get
            {
                // A disabled bar keeps the default cursor, except in design mode, where the hand
                // cursor still shows.
                if (!this.ExplorerBar.Enabled && !this.ExplorerBar.IsDesignMode)
                    return base.Cursor;

                return Cursors.Hand;
            }
        }
        #endregion Cursor (override)
        
		#region DrawFocus (override)
        /// <summary>
        /// DrawFocus override Virtual method.  Append focus cues to the 'drawParams' argument if appropriate.
		/// </summary>
        /// <param name="drawParams">UIElementDrawParams.</param>
        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
            drawParams.DrawFocusRectangle(this.RectInsideBorders);
        }
		#endregion DrawFocus (override)

		#region DrawsFocusRect (override) 
        /// <summary>
        /// DrawsFocusRect override Overridden. Returns true if the element draws the focus rect itself or if it doesn't want a focus rect drawn for it.
		/// </summary>
        protected override bool DrawsFocusRect
        {
            get
            {
                // Make sure the ExplorerBar is not null. We get a null when we use NativeWindow API to invalidate.
                if (this.ExplorerBar == null )
                {
                    return false;
                }

                // The focus rectangle is drawn only on the button of the active group, and only
                // while the bar has keyboard focus.
                if (this.ExplorerBar.Focused && this.ExplorerBar.ActiveGroup == this.Group)
                    return true;

                return false;
            }
        }
		#endregion DrawsFocusRect (override) 

        #region InitAppearance
        /// <summary>
        /// Delegates resolving of overflow button appearance to the group.
        /// </summary>
        /// <param name="appearance">The appearance to initialize.</param>
        /// <param name="requestedProps">Specifies which appearance properties are being requested.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (this.Group != null)
                this.Group.ResolveNavigationOverflowButtonAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance

        #region OnClick
        /// <summary>
        /// Overridden. Activates the group associated with this overflow button.
        /// </summary>
        protected internal override void OnClick()
        {
            if (this.Group != null)
                this.Group.DoHeaderClick();
        }
        #endregion OnClick

		#region OnMouseDown (override)
        /// <summary>
        /// OnMouseDown override.  Virtual method, called when a by the MouseDown event of the control. Overridden.
		/// </summary>
        /// <param name="e">The MouseEventArgs.</param>
        /// <param name="adjustableArea">True if the element resides in an area of a window where resize could occur.</param>
        /// <param name="captureMouseForElement">Ref param IUIElement. If you wish the element to capture the mouse when the button is down set this to the IUIElement.</param>
		/// <returns>False if standard processing should take place.</returns>
        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            UltraExplorerBarGroup group = this.Group;
            if ( group != null )
            {
                // A left press activates the group right away on mouse down. The quick-customize
                // subclass is excluded because it has no group of its own.
                if ( !(this is NavigationOverflowQuickCustomizeButtonUIElement)
                    && ( e.Button & MouseButtons.Left ) == MouseButtons.Left 
                    && group.EnabledResolved ) 
                    this.ExplorerBar.ActiveGroup = group;

                // The pressed button is recorded on the group, so later header click handling can
                // tell which button started the click.
                group.lastMouseButtonDownOnHeader = e.Button;
            }

            // The quick-customize button has no group, but it is pressed and captured the same way.
            if ( ( group != null || !this.HasAssociatedGroup )
                && ( e.Button & MouseButtons.Left) == MouseButtons.Left )
            {
                // Capturing the mouse keeps later move and up events on this button even after
                // the pointer leaves it; the pressed look needs this.
                captureMouseForElement = this;
                this.Parent.DirtyChildElements( true );
                // Returning true stops the base processing for a left press.
                return true;
            }
            return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);

        }
		#endregion OnMouseDown (override)

        #region OnMouseEnter
        /// <summary>
        /// OnMouseEnter override.  Virtual method, called when the mouse enters an element, or perhaps when the element is scrolled under the mouse. Default implementation sets the HotTracked state.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            this.isMouseOver = true;

            base.OnMouseEnter();

            this.Parent.DirtyChildElements(true);
        }
        #endregion OnMouseEnter

        #region OnMouseLeave
        /// <summary>
        /// OnMouseLeave override.  Virtual method, called when the mouse leaves an element, or perhaps when the element is scrolled under the mouse. Default implementation unsets the HotTracked state.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            this.isMouseOver = false;

            // Stop here when the group or its bar has already gone, for example after the group
            // was removed, so base handling and the repaint do not touch a detached element.
            if ( this.HasAssociatedGroup )
            {
                UltraExplorerBarGroup group = this.Group;
                if ( null == group || null == group.ExplorerBar )
                    return;
            }

            base.OnMouseLeave();

            this.Parent.DirtyChildElements(true);
        }
        #endregion OnMouseLeave

        #region OnMouseMove

        /// <summary>
        /// OnMouseMove override.  Virtual method, called when the mouse is moving over an element, or perhaps when the element is scrolled under the mouse. Default implementation maintains the Pressed state if appropriate.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>
        protected internal override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            if ((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left)
            {
                Point mousePosition = new Point(e.X, e.Y);
                // While the left button is held and the mouse is captured, hover follows whether
                // the pointer is still inside the button. This lets the pressed look turn off when
                // the pointer is dragged away.
                this.isMouseOver = this.Rect.Contains(mousePosition);
                this.Parent.DirtyChildElements(true);
            }

            base.OnMouseMove(e);
        }
        #endregion OnMouseMove

		#region OnMouseUp
        /// <summary>
        /// OnMouseUp override. Virtual method, called when the mouse Up event of the control. Return true if you 'handled' processing usually based on modifier keys (right & middle buttons specifically.)
		/// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>
        protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            // A right release opens the navigation context menu for this group, except in design
            // mode, and is then reported as handled.
            if ( ( e.Button & MouseButtons.Right ) == MouseButtons.Right &&
                !this.ExplorerBar.IsDesignMode )
            {               
                this.ExplorerBar.ShowNavigationContextMenu( this.Group, NavigationPaneClickArea.OverflowButton );
                return true;
            }
             if ( ( e.Button & MouseButtons.Left ) == MouseButtons.Left )
            {
                this.Parent.DirtyChildElements(true);
            }

            return base.OnMouseUp(e);
        }
		#endregion OnMouseUp
		
		#region UIRole
        /// <summary>
        /// Retrieves cross-themable UIRole of the UI-element (used for appearance etc...)
		/// </summary>
        public override UIRole UIRole
        {
            get
            {                
                return StyleUtils.GetRole(this.ExplorerBar, StyleUtils.Role.NavigationOverflowButton);
            }
        }
		#endregion UIRole

		#region Initialize
        internal void Initialize(UltraExplorerBarGroup group)
        {
            PrimaryContext = group;

            // We do not want tooltips for overflow buttons that represent the headers
            //
            if (group != null && group.SettingsResolved.ShowToolTips ||
                group == null && this is NavigationOverflowQuickCustomizeButtonUIElement)
            {
                this.ToolTipItem = this;
            }
            else
            {
                this.ToolTipItem = null;
            }
        }
		#endregion Initialize

		#region ShouldScaleImage
        /// <summary>
        /// Decides whether the image should be stretched to fit. Only two cases scale. A small slot
        /// gets an image larger than the small size in both directions, so it is shrunk. A large
        /// slot gets an image that is no bigger than the small size, so it is enlarged. Any other
        /// mismatch is drawn at its natural size.
        /// </summary>
        internal bool ShouldScaleImage(Size imageSize, Size requiredSize)
        {            
            if (imageSize == requiredSize)
                return false;

            if (requiredSize == this.ExplorerBar.ImageSizeSmall &&
                imageSize.Width > this.ExplorerBar.ImageSizeSmall.Width &&
                imageSize.Height > this.ExplorerBar.ImageSizeSmall.Height ) 
                return true;

            if (requiredSize == this.ExplorerBar.ImageSizeLarge &&     
                imageSize.Width <= this.ExplorerBar.ImageSizeSmall.Width &&
                imageSize.Height <= this.ExplorerBar.ImageSizeSmall.Height)
                return true;
 
            return false;            
        }
		#endregion ShouldScaleImage
		
		#region PositionChildElements
        /// <summary>
        /// PositionChildElements override. Virtual. Overridden to position the child elements and include codeto set up the UIElementsCollection.
        /// </summary>
        protected override void PositionChildElements()
        {
            UIElementsCollection elements = this.ChildElements;
            childElementsCollection = null;

            Rectangle rect = this.RectInsideBorders;
            Rectangle r = Rectangle.Empty;

            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image;
            Image image = null;
            Size imageSize;

            // The quick-customize button takes its image from the bar. Other buttons take it from
            // the group appearance first and fall back to the bar's default image.
            if (this is NavigationOverflowQuickCustomizeButtonUIElement)
            {
                image = this.ExplorerBar.NavigationOverflowQuickCustomizeImageResolved;
                imageSize = this.ExplorerBar.NavigationQuickCustomizeButtonImageSize;
            }
            else
            {
                // This path needs a group. It relies on the quick-customize subclass being the
                // only instance created with a null group.
                this.Group.ResolveNavigationOverflowButtonAppearance(ref appearance, ref flags);

                if (appearance.Image != null)
                    image = appearance.GetImage(this.Group.NavigationOverflowButtonImageList);
                if (image == null)
                    image = this.ExplorerBar.DefaultNavigationOverflowButtonImage;

                imageSize = this.ExplorerBar.NavigationOverflowButtonImageSize;
            }

            // With no image the button has no child, so nothing but the background is drawn.
            if (image == null)
                return;

            NavigationOverflowButtonImageUIElement imageElement = ExtractExistingElement(elements, typeof(NavigationOverflowButtonImageUIElement), true) as NavigationOverflowButtonImageUIElement;
            if (imageElement == null)
            {
                imageElement = new NavigationOverflowButtonImageUIElement(this, image);
            }
            else
            {
                imageElement.Image = image;
            }

            imageElement.Scaled = this.ShouldScaleImage(image.Size, imageSize);                                    
            imageElement.CenterImage = true;
            UltraExplorerBarUtility.ApplyTransparentColor(imageElement, this.ExplorerBar.ImageTransparentColor);

            // calculate rect
            r = rect;
            if (this is NavigationOverflowQuickCustomizeButtonUIElement)
            {
                // The image box is the image plus padding, limited to the button minus its own
                // padding. For example, a 16 px image with 4 px padding in a 40 px button with 8
                // px padding gives min(32, 20) = 20.
                r.Width = Math.Min(rect.Width - this.ExplorerBar.Metrics.NavigationPane.NavigationOverflowQuickCustomizeButtonPaddingHorzTotal,
                        image.Width + this.ExplorerBar.Metrics.NavigationPane.NavigationOverflowButtonImagePaddingHorzTotal);
                r.Height = Math.Min(rect.Height - this.ExplorerBar.Metrics.NavigationPane.NavigationOverflowQuickCustomizeButtonPaddingVertTotal,
                        image.Height + this.ExplorerBar.Metrics.NavigationPane.NavigationOverflowButtonImagePaddingVertTotal);
            }
            else
            {
                r.Width = Math.Min(rect.Width - this.ExplorerBar.Metrics.NavigationPane.NavigationOverflowButtonPaddingHorzTotal,
                    image.Width + this.ExplorerBar.Metrics.NavigationPane.NavigationOverflowButtonImagePaddingHorzTotal);
                r.Height = Math.Min(rect.Height - this.ExplorerBar.Metrics.NavigationPane.NavigationOverflowButtonPaddingVertTotal,
                    image.Height + this.ExplorerBar.Metrics.NavigationPane.NavigationOverflowButtonImagePaddingVertTotal);
            }

            // The box is centered in the inner rectangle; with a 40 px width and a 20 px box, X
            // moves by 10.
            r.X += (rect.Width - r.Width) / 2;
            r.Y += (rect.Height - r.Height) / 2;

            imageElement.Rect = r;
            this.ChildElements.Add(imageElement);
        }
        #endregion PositionChildElements

        #region ExplorerBar
        /// <summary>
        /// Overall container.
        /// </summary>
        public UltraExplorerBar ExplorerBar
        {
            get
            {
                return this.Control as UltraExplorerBar;
            }
        }
        #endregion ExplorerBar

		#region Group
        /// <summary>
        /// Group represented by this overflow button.
		/// </summary>
        public UltraExplorerBarGroup Group
        {
            get
            {
                return this.PrimaryContext as UltraExplorerBarGroup;
            }
        }
		#endregion Group

		#region IsMouseOver
		/// <summary>
        /// Indicates whether the mouse is over this element.
        /// </summary>
        /// <remarks>
        /// <p class="body">Use this property to determine whether the mouse is over this overflow button.</p>
        /// <p class="body">It is possible to capture the mouse over this element, and still drag the mouse beyond the rect of this overflow button. This is usually the case when resizing the UltraExplorerBar or dragging the navigation splitter.</p>
        /// <p class="body">This property is useful in painting routines, when the OnPaint method is triggered by the moving of the mouse and thus its location is unknown.</p>
        /// </remarks>
		public bool IsMouseOver
		{
			get
			{
				return this.isMouseOver;
			}
		}
		#endregion IsMouseOver

        #region ToolTipLocation
        internal Point ToolTipLocation
        {
            get
            {
                // The tooltip is placed 20 px below the current screen cursor position, so it does
                // not sit under the pointer.
                Point location = System.Windows.Forms.Cursor.Position;
                location.Offset(0, 20);

                return location;
            }
        }
        #endregion ToolTipLocation

        #region HasAssociatedGroup
        internal virtual bool HasAssociatedGroup
        {
            get
            {
                return true;
            }
        }
        #endregion HasAssociatedGroup

        #region IToolTipItem Members

        ToolTipInfo IToolTipItem.GetToolTipInfo(Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfo)
        {
            if (this is NavigationOverflowQuickCustomizeButtonUIElement)
            {
                toolTipInfo.ToolTipText = SR.GetString("NavigationQuickCustomizeButton_Tooltip");
            }
            else
            {
                // Disabled groups, and groups with tooltips turned off, return the info unchanged,
                // so no text is set.
                if (this.Group == null || !this.Group.EnabledResolved ||
                    !this.Group.SettingsResolved.ShowToolTips)
                    return toolTipInfo;

                toolTipInfo.ToolTipText = this.Group.ToolTipTextResolved;
            }
            
            toolTipInfo.Location = this.ToolTipLocation;
            return toolTipInfo;
        }
        #endregion IToolTipItem Members

        #region IsAccessibleElement (override)
        /// <summary>
        /// IsAccessibleElement override.
        /// </summary>
        public override bool IsAccessibleElement
        {
            get
            {
                return true;
            }
        }
        #endregion // IsAccessibleElement (override)

        #region AccessibilityInstance (override)
        /// <summary>
        /// Returns the accessibility instance for the UI element.
        /// </summary>
        public override AccessibleObject AccessibilityInstance
        {
            get
            {               
                // Assumes a group. The quick-customize subclass overrides this because its group
                // is null.
                return this.Group.OverflowButtonAccesibleObject;
            }
        }
        #endregion // AccessibilityInstance (override)

        #region UIAutomationProvider
        /// <summary>
        /// Overridden. Returns new instance of <see cref="UltraExplorerBarNavigationOverflowButtonUiaProvider"/>.
        /// </summary>
        /// <returns></returns>
        protected override IRawElementProviderFragment CreateUIAutomationProvider()
        {
            // A new provider is looked up on every read of UIAutomationProvider. The group's
            // overflow button stub is parented under the bar's overflow-area stub.
            UltraExplorerBar.NavigationOverflowButtonAreaUiaProviderStub parentStub = ((UltraExplorerBar.UltraExplorerBarUIAProviderStub)UIAutomation.Utilities.GetStub(this.ExplorerBar.UIAutomationProvider)).GetNavigationOverflowButtonAreaUiaProviderStub();

            return this.Group.GetNavigationOverflowButtonUiaProviderStub(parentStub).Provider;
        }
        /// <summary>
        /// Gets the Microsoft UI Automation provider for this instance.
        /// </summary>
        public override IRawElementProviderFragment UIAutomationProvider
        {
            get
            {
                return this.CreateUIAutomationProvider();
            }
        }
        #endregion // UIAutomationProvider

        #region IsUiaElement (override)
        /// <summary>
        /// Indicates whether this element is exposed to Microsoft UI Automation.
        /// </summary>
        public override bool IsUiaElement
        {
            get
            {
                return true;
            }
        }
        #endregion // IsUiaElement (override)
    }

	#region NavigationOverflowButtonImageUIElement Class
	/// <summary>Summary description for NavigationOverflowButtonImageUIElement.</summary>
    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "These are our interface methods and we expect the caller to know what he's doing.")]
    public class NavigationOverflowButtonImageUIElement : ImageUIElement
    {
        #region Constructor
        /// <summary>
        /// Initializes a new <see cref="NavigationOverflowButtonImageUIElement"/>.
        /// </summary>
        /// <param name="parent">Parent element.</param>
        /// <param name="image">Image that is represented by this element.</param>
        public NavigationOverflowButtonImageUIElement(UIElement parent, Image image)
            : base(parent, image)
        {
        }
        #endregion // Constructor

		#region BorderSides (override)
        /// <summary>
        /// Override BorderSides. Returns all of the sides.
        /// </summary>
        public override System.Windows.Forms.Border3DSide BorderSides
        {
            get
            {
                return Border3DSide.All;
            }
        }
		#endregion BorderSides (override)

		#region BorderStyle (override)

		/// <summary>
		/// Overridden. Returns border style based on the <see cref="UltraExplorerBar.ViewStyle"/>.
		/// </summary>
        public override UIElementBorderStyle BorderStyle
		{
			get
			{
                if (this.ExplorerBar.IsViewStyleOffice2000)
                    return UIElementBorderStyle.RaisedSoft;                

                if (this.ExplorerBar.IsViewStyleXP)
                    return UIElementBorderStyle.Solid;                

                return UIElementBorderStyle.None;
			}
		}
		#endregion BorderStyle (override)
		
		#region DrawBackColor (override)
        /// <summary>
        /// DrawBackColor override. Fills the whole rect with the back color while the mouse is over the button in the XP view style.
        /// </summary>
        /// <param name="drawParams">Provides a variety of things like the Graphics and BorderSides in an easy to use manner.</param>    
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // In the XP style with the mouse over the button, the whole rectangle is filled,
            // borders included, rather than only the area inside the borders.
            if (this.ExplorerBar.IsViewStyleXP && this.NavigationOverflowButtonUIElement != null && this.NavigationOverflowButtonUIElement.IsMouseOver )
                drawParams.Graphics.FillRectangle(drawParams.BackBrush, this.Rect);
            else
                base.DrawBackColor(ref drawParams);            
        }
		#endregion DrawBackColor (override)

		#region DrawBorders
        /// <summary>
        /// DrawBorders override. Draws the borders only while the mouse is over the button in the Office2000 and XP view styles.
        /// </summary>
        /// <param name="drawParams">Provides a variety of things like the Graphics and BorderSides in an easy to use manner.</param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            if (this.ExplorerBar.IsViewStyleOffice2000 || this.ExplorerBar.IsViewStyleXP)
            {          
                // In these styles borders are drawn only while the mouse is over the button.
                // Otherwise the button stays flat.
                if ( this.NavigationOverflowButtonUIElement != null
                    && this.NavigationOverflowButtonUIElement.IsMouseOver )
                    base.DrawBorders( ref drawParams );
                
            }
        }
		#endregion DrawBorders
		
		#region InitAppearance
        /// <summary>
        /// Initializes the appearance.
        /// </summary>
        /// <param name="appearance">The appearance to initialize.</param>
        /// <param name="requestedProps">Specifies which appearance properties are being requested.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Assumes the parent is a NavigationOverflowButtonUIElement. DrawBackColor checks for
            // null here but this line does not.
            if (this.ExplorerBar.IsViewStyleXP && this.NavigationOverflowButtonUIElement.IsMouseOver)
            {
                UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, 
                    AppearancePropFlags.BorderColor, XPItemColor.HighlightBorder );

                // The live mouse state picks the pressed colour over the hover colour while the
                // left button is down.
                if ( (Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left )
                {
                    UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor,
                        XPItemColor.HighlightMouseDown );
                }
                else
                {
                    UltraExplorerBarUtility.SetAppearanceColor( ref appearance, ref requestedProps, AppearancePropFlags.BackColor,
                        XPItemColor.HighlightMouseOver );
                }
                
            }
		}
		#endregion InitAppearance

		#region ExplorerBar
        /// <summary>
        /// The container.
        /// </summary>
        public UltraExplorerBar ExplorerBar
        {
            get
            {
                return this.Control as UltraExplorerBar;
            }
        }
		#endregion ExplorerBar

		#region Group
        /// <summary>
        /// Group behind this element.
        /// </summary>
        public UltraExplorerBarGroup Group
        {
            get
            {
                return this.PrimaryContext as UltraExplorerBarGroup;
            }
        }
        #endregion Group

        #region NavigationOverflowButtonUIElement

        internal NavigationOverflowButtonUIElement NavigationOverflowButtonUIElement
        {
            get 
            {
                return this.Parent as NavigationOverflowButtonUIElement;
            }
        }
        #endregion NavigationOverflowButtonUIElement
	}
	#endregion NavigationOverflowButtonImageUIElement Class

	#region NavigationOverflowQuickCustomizeButtonUIElement Class
	/// <summary>Quick customize button of the overflow button area.</summary>
    public class NavigationOverflowQuickCustomizeButtonUIElement : NavigationOverflowButtonUIElement
    {
        #region Constructor
        /// <summary>
        /// Initializes a new <see cref="NavigationOverflowQuickCustomizeButtonUIElement"/>.
        /// </summary>
        /// <param name="parent">Parent element.</param>
        public NavigationOverflowQuickCustomizeButtonUIElement(UIElement parent)
            : base(parent, null)
        {
        }
        #endregion // Constructor
        
		#region DrawsFocusRect (override) 
        /// <summary>
        /// DrawsFocusRect override Overridden. Returns true if the element draws the focus rect itself or if it doesn't want a focus rect drawn for it.
		/// </summary>
        protected override bool DrawsFocusRect
        {
            get
            {
                if (this.ExplorerBar == null)
                    return false;

                // For this button, focus follows the bar's quick-customize active flag, which is
                // set on a left press, instead of following the active group.
                if (this.ExplorerBar.IsQuickCustomizeButtonActive)
                {                    
                    return true;
                }

                return false;
            }
        }
		#endregion DrawsFocusRect (override) 

        #region InitAppearance
        /// <summary>
        /// Initializes the appearance.
        /// </summary>
        /// <param name="appearance">The appearance to initialize.</param>
        /// <param name="requestedProps">Specifies which appearance properties are being requested.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {            
            ExplorerBar.ResolveNavigationOverflowQuickCustomizeButtonAppearance( 
                ref appearance, ref requestedProps, this.IsMouseOver );            
        }

        #endregion InitAppearance

		#region OnClick
        /// <summary>
        /// Overridden. Shows the quick customize menu for the overflow button area.
        /// </summary>
        protected internal override void OnClick()
        {            
            this.ExplorerBar.ShowNavigationOverflowButtonAreaQuickCustomizeMenu();
        }
        #endregion OnClick

		#region OnMouseDown (override)
        /// <summary>
        /// OnMouseDown override.  Virtual method, called when a by the MouseDown event of the control. Overridden.
		/// </summary>
        /// <param name="e">The MouseEventArgs.</param>
        /// <param name="adjustableArea">True if the element resides in an area of a window where resize could occur.</param>
        /// <param name="captureMouseForElement">Ref param IUIElement. If you wish the element to capture the mouse when the button is down set this to the IUIElement.</param>
		/// <returns>False if standard processing should take place.</returns>
        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {            
            // The active flag is set before the base handling, and that handling then captures the
            // mouse and repaints the area.
            if ( ( e.Button & MouseButtons.Left) == MouseButtons.Left )
            {
                this.ExplorerBar.IsQuickCustomizeButtonActive = true;
            }

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
		#endregion OnMouseDown (override)

		#region OnMouseUp
        /// <summary>
        /// OnMouseUp override. Virtual method, called when the mouse Up event of the control. Return true if you 'handled' processing usually based on modifier keys (right & middle buttons specifically.)
		/// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>
        protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {			
            // A right release is swallowed, so no context menu appears for this button outside
            // design mode.
            if ( ( e.Button & MouseButtons.Right ) == MouseButtons.Right &&
                !this.ExplorerBar.IsDesignMode )
            {
                return true;
            }
            
            return base.OnMouseUp(e);
        }
		#endregion OnMouseUp
		
		#region UIRole
        /// <summary>
        /// Retrieves cross-themable UIRole of the UI-element (used for appearance etc...)
		/// </summary>
        public override UIRole UIRole
        {
            get
            {                
                return StyleUtils.GetRole(this.ExplorerBar, StyleUtils.Role.NavigationOverflowQuickCustomizeButton);
            }
        }
		#endregion UIRole

        #region HasAssociatedGroup (override)

        internal override bool HasAssociatedGroup
        {
            get
            {
                return false;
            }
        }
        #endregion HasAssociatedGroup (override)

        #region IsAccessibleElement (override)
        /// <summary>
        /// IsAccessibleElement override.
        /// </summary>
        public override bool IsAccessibleElement
        {
            get
            {
                return true;
            }
        }
        #endregion // IsAccessibleElement (override)

        #region AccessibilityInstance (override)
        /// <summary>
        /// Returns the accessibility instance for the UI element.
        /// </summary>
        public override AccessibleObject AccessibilityInstance
        {
            get
            {
                if (ExplorerBar == null)
                    return null;

                return this.ExplorerBar.QuickCustomizeButtonAccessibleObject;
            }
        }
        #endregion // AccessibilityInstance (override)

        #region UIAutomationProvider
        /// <summary>
        /// Overridden. Returns new instance of <see cref="UltraExplorerBarConfigureButtonsUiaProvider"/>.
        /// </summary>
        /// <returns></returns>
        protected override IRawElementProviderFragment CreateUIAutomationProvider()
        {
            return ((UltraExplorerBar.UltraExplorerBarUIAProviderStub)UIAutomation.Utilities.GetStub(this.ExplorerBar.UIAutomationProvider)).GetConfigureButtonsUiaProviderStub().Provider;
        }

        /// <summary>
        /// Gets the Microsoft UI Automation provider for this instance.
        /// </summary>
        public override IRawElementProviderFragment UIAutomationProvider
        {
            get
            {
                return this.CreateUIAutomationProvider();
            }
        }
        #endregion // UIAutomationProvider

        #region IsUiaElement (override)
        /// <summary>
        /// Indicates whether this element is exposed to Microsoft UI Automation.
        /// </summary>
        public override bool IsUiaElement
        {
            get
            {
                return true;
            }
        }
        #endregion // IsUiaElement (override)
    }
	#endregion NavigationOverflowQuickCustomizeButtonUIElement Class

}
