namespace Infragistics.Win.UltraWinToolbars
{
    #region Using directives

    using System;
    using System.Windows.Forms;
    using System.Drawing;

    using Infragistics.Win;

    using Infragistics.Win.AppStyling;
    using Infragistics.Win.Layout;
    using Infragistics.Win.UIAutomation.Stubs;
    #endregion //Using directives

    #region TaskPaneToolbarUIElement

    /// <summary>
    /// UIElement that displays task pane toolbar.
    /// </summary>
    public class TaskPaneToolbarUIElement : UIElement
    {
        #region Member Variables

        /// <summary>
        /// Passed to the header ToolbarUIElement, which is created lazily.
        /// </summary>
        private UltraToolbarsDockArea dockArea = null;
        private UltraTaskPaneToolbar toolbar;
        private ToolbarUIElement headerElement;
        private TaskPaneSplitterUIElement splitterElement;
        private Infragistics.Win.Pager.PagerUIElement pagerElement;
        private NavigationButtonAreaUIElement navigationAreaElement;
        /// <summary>
        /// Holds only the Left and Right bits of the last mouse down or up. ProcessDoubleClick acts
        /// only when Left is set.
        /// </summary>
        private MouseButtons lastMouseUpOrDownButton;

        #endregion //Member Variables

        #region Constructor
        internal TaskPaneToolbarUIElement( UltraToolbarsDockAreaUIElement parent, UltraTaskPaneToolbar toolbar, UltraToolbarsDockArea ultraToolbarsDockArea)
            : base(parent)
        {
            this.dockArea = ultraToolbarsDockArea;
            this.InitializeElement(toolbar);
        }
        #endregion //Constructor

        #region Properties

        #region ToolbarElement
        /// <summary>
        /// Created on first use and then reused; InitializeElement is called again at every layout
        /// so it follows the current HeaderToolbar.
        /// </summary>
        internal ToolbarUIElement ToolbarElement
        {
            get
            {
                if (this.headerElement == null)
                    this.headerElement = new ToolbarUIElement(this, this.toolbar.HeaderToolbar, this.dockArea);

                return this.headerElement;
            }
        }
        #endregion //ToolbarElement

        #region SplitterElement
        /// <summary>
        /// The orientation is read only when the element is created, so a later change of
        /// IsVertical is not applied to an existing splitter.
        /// </summary>
        private TaskPaneSplitterUIElement SplitterElement
        {
            get
            {
                if (this.splitterElement == null)
                    this.splitterElement = new TaskPaneSplitterUIElement(this, this.toolbar.IsVertical);

                return this.splitterElement;
            }
        }
        #endregion //SplitterElement

        #region IsSplitterElementNeeded
        /// <summary>
        /// Floating panes are resized by their window, so only a docked pane with AllowResize gets
        /// a splitter.
        /// </summary>
        private bool IsSplitterElementNeeded
        {
            get
            {
                if (this.toolbar.DockedPosition == DockedPosition.Floating)
                    return false;

                return this.toolbar.AllowResize;
            }
        }
        #endregion //IsSplitterElementNeeded

        #region Toolbar
        public UltraTaskPaneToolbar Toolbar
        {
            get { return this.toolbar; }
        }
        #endregion //Toolbar

        #region ToolbarsManager
        public UltraToolbarsManager ToolbarsManager
        {
            get { return this.Toolbar.ToolbarsManager; }
        }
        #endregion //ToolbarsManager

        #region PagerElement
        private Infragistics.Win.Pager.PagerUIElement PagerElement
        {
            get
            {
                if (this.pagerElement == null)
                    this.pagerElement = new Infragistics.Win.Pager.PagerUIElement(this, this.toolbar.PagerInfo);

                return this.pagerElement;
            }
        }
        #endregion PagerElement

        #region NavigationAreaElement

        private NavigationButtonAreaUIElement NavigationAreaElement
        {
            get
            {
                if (this.navigationAreaElement == null)
                    this.navigationAreaElement = new NavigationButtonAreaUIElement(this);

                return this.navigationAreaElement;
            }
        }

        #endregion //NavigationAreaElement

        #endregion //Properties

        #region Methods       

        #region GetToolbarDragOffset

        /// <summary>
        /// Area that we'll attempt to position the mouse within in when a floating task pane is
        /// displayed and the toolbar itself is dragged.
        /// </summary>
        private Point GetToolbarDragOffset(Point dragPoint)
        {
            const int minWidth = 20;

            Size floatSize = this.toolbar.CalculateFloatingWindowSize();
            // The x offset is half the floating width but never less than 20. The y offset sits in
            // the middle of the header. For example, with width 200 and header 24: (100, 16). The
            // drag point argument is unused.
            return new Point(Math.Max(minWidth, floatSize.Width / 2), 4 + this.toolbar.HeaderToolbarHeight / 2);
        }

        #endregion //GetToolbarDragOffset

        #region InitializeElement

        internal void InitializeElement(UltraTaskPaneToolbar toolbar)
        {
            this.toolbar = toolbar;
            // PrimaryContext lets the UIA stub find this toolbar through GetContext.
            this.PrimaryContext = toolbar;
        }
        #endregion //InitializeElement

        #region ProcessDoubleClick
        internal void ProcessDoubleClick()
        {
            UltraToolbar toolbar = this.Toolbar;
            if (toolbar == null)
                return;

            UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
            if (toolbarsManager == null)
                return;

            // Design mode skips the enabled, lock and allow-floating checks, so a designer can
            // always toggle docking.
            if (false == toolbarsManager.IsDesignMode)
            {
                if (false == toolbarsManager.Enabled || toolbarsManager.LockToolbars)
                    return;

                // A docked pane that may not float ignores double-clicks; a floating pane can
                // always try to dock.
                if (toolbar.DockedPosition != DockedPosition.Floating &&
                     false == toolbar.SettingsResolved.AllowFloatingResolved)
                    return;
            }

            
            // Ends any drag that began with the first click of the double-click before the docked
            // state is changed.
            toolbarsManager.OnDragToolbarEnd();

            if ((this.lastMouseUpOrDownButton & MouseButtons.Left) == MouseButtons.Left)
            {
                if (toolbar.DockedPosition == DockedPosition.Floating)
                {
                    // Tries the last docked position first and falls back to a new one. The Docked
                    // event fires only if one of them succeeds.
                    if (toolbar.RestoreLastDockedPosition() || toolbar.SetNewDockedPosition())
                    {
                        ToolbarModifiedEventArgs e = new ToolbarModifiedEventArgs(toolbar, ToolbarChangeType.Docked);
                        toolbarsManager.FireEvent(ToolbarEventIds.ToolbarModified, e);
                    }
                }
                else
                {
                    // Put the tool bar in floating position
                    toolbar.DockedPosition = DockedPosition.Floating;
                    // The floating window must already exist after the DockedPosition change, for
                    // the saved location to be applied to it.
                    ToolbarModifiedEventArgs e = new ToolbarModifiedEventArgs(toolbar, ToolbarChangeType.Undocked);

                    // Set the floating location explictly if it is not empty
                    if (toolbar.FloatingLocation != Point.Empty)
                    {
                        FloatingToolbarWindowBase window = toolbarsManager.GetFloatingWindow(toolbar);

                        if (window != null)
                            window.Location = toolbar.FloatingLocation;
                    }

                    toolbarsManager.FireEvent(ToolbarEventIds.ToolbarModified, e);
                }
            }
        }
        #endregion //ProcessDoubleClick

        #region SaveMouseButton

        private void SaveMouseButton(MouseButtons mouseButtons)
        {
            // Starts from None so a previous Left does not survive a release of a different
            // button.
            this.lastMouseUpOrDownButton = MouseButtons.None;

            if ((mouseButtons & MouseButtons.Left) == MouseButtons.Left)
                this.lastMouseUpOrDownButton |= MouseButtons.Left;

            if ((mouseButtons & MouseButtons.Right) == MouseButtons.Right)
                this.lastMouseUpOrDownButton |= MouseButtons.Right; 
        }
        #endregion //SaveMouseButton

        #endregion //Methods

        #region Base Class Overrides

        #region BorderStyle

        /// <summary>
        /// Use the border style of the actual control.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
        }
        #endregion //BorderStyle

        #region InitAppearance

        /// <summary>
        /// Initializes appearance.
        /// </summary>
        /// <param name="appearance">Appearance.</param>
        /// <param name="requestedProps">Requested properties.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The toolbar's task pane appearance fills the requested flags first; the base only
            // fills what is still missing.
            this.toolbar.ResolveTaskPaneAppearance(ref appearance, ref requestedProps);
            base.InitAppearance(ref appearance, ref requestedProps);
        }
        #endregion //InitAppearance

        #region OnAfterDraw
        /// <summary>
        /// Invoked after an element is drawn.
        /// </summary>
        /// <param name="drawParams">Draw parameter.</param>
        protected override void OnAfterDraw(ref UIElementDrawParams drawParams)
        {
            UltraToolbarsManager toolbarsMgr = this.ToolbarsManager;

            if ((toolbarsMgr != null) && toolbarsMgr.Customizing && toolbarsMgr.CustomizeDialog != null && toolbarsMgr.CustomizeDialog.SelectedObject == this.Toolbar)
            {
                // Closes popups while this toolbar is selected in the customize dialog, so they do
                // not cover the selection frame.
                toolbarsMgr.PopupManager.CloseAllPopups();

                // Draw the frame around the area tool
                toolbarsMgr.DrawToolSelectionRect(Rectangle.Inflate(this.Rect, -1, -1), ref drawParams);
            }

            base.OnAfterDraw(ref drawParams);
        }
        #endregion //OnAfterDraw

        #region OnDoubleClick

        /// <summary>
        /// Called when the user double clicks on the element.
        /// </summary>
        /// <param name="adjustableArea"></param>
        protected internal override void OnDoubleClick(bool adjustableArea)
        {
            this.ProcessDoubleClick();
        } 
        #endregion //OnDoubleClick

        #region OnMouseDown

        /// <summary>
        /// Called when the left mouse button is clicked.
        /// </summary>
        /// <param name="e">Provides information about the event.</param>
        /// <param name="adjustableArea">False if the point is in the non-aadjustable area.</param>
        /// <param name="captureMouseForElement">Object capturing the mouse.</param>
        /// <returns>True if the event is handled.</returns>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            this.SaveMouseButton(e.Button);

            // Docked panes locked by LockToolbars are not dragged and pass the event to the base.
            // Floating panes can always be dragged.
            if (ToolbarsManager.LockToolbars && this.Toolbar.DockedPosition != DockedPosition.Floating)
            { }
            else
            {
                if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
                {
                    UltraToolbarsDockAreaUIElement dockArea = this.GetAncestor(typeof(UltraToolbarsDockAreaUIElement)) as UltraToolbarsDockAreaUIElement;

                    // Popup dock areas are excluded, so a pane shown inside a popup is not
                    // dragged.
                    if (dockArea != null && false == dockArea.IsPopupArea)
                    {
                        // Mouse capture moves to the dock area, so the move and up events of the
                        // drag reach it.
                        captureMouseForElement = dockArea;

                        Point dragOffset = this.GetToolbarDragOffset(new Point(e.X, e.Y));

                        // Drags the outermost task pane toolbar when this toolbar is nested in
                        // one.
                        UltraToolbar ultraToolbar = Toolbar.OwningTaskPaneToolbar != null ? Toolbar.OwningTaskPaneToolbar : Toolbar;
                        dockArea.OnDragToolbarBegin(ultraToolbar);
                        ToolbarsManager.OnDragToolbarBegin(ultraToolbar, dragOffset);
                        return true;
                    }
                }
            }

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        } 
        #endregion //OnMouseDown

        #region OnMouseUp

        /// <summary>
        /// Called when the left mouse button is released.
        /// </summary>
        /// <param name="e">mouse event argument</param>
        /// <returns>True if the message has been comsumed</returns>
        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
            // Recorded on release as well, so the double-click check sees the most recent button.
            this.SaveMouseButton(e.Button);

            return base.OnMouseUp(e);
        }       
        #endregion //OnMouseUp

        #region PositionChildElements

        /// <summary>
        /// Positions the child elements of this object.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Children are rebuilt on every layout, so elements left out of this pass disappear.
            this.ChildElements.Clear();

            Rectangle rectToUse = this.RectInsideBorders;

            // A collapsed element gets no children at all.
            if (rectToUse.Width <= 0 || rectToUse.Height <= 0)
                return;

            // Determine if we need the splitter for resizing
            //
            if (this.IsSplitterElementNeeded)
            {
                DockedPosition position = this.toolbar.DockedPosition;

                Rectangle rectSplitter;
                // The splitter takes a 3-pixel strip on the side facing the content, for example
                // the bottom edge when docked Top, and the content area shrinks by the same
                // amount.
                switch (position)
                {
                    case DockedPosition.Top:
                        rectSplitter = new Rectangle(rectToUse.Left, rectToUse.Bottom - 3, rectToUse.Width, 3);
                        rectToUse.Height -= 3;
                        break;
                    case DockedPosition.Bottom:
                        rectSplitter = new Rectangle(rectToUse.Left, rectToUse.Top, rectToUse.Width, 3);
                        rectToUse.Height -= 3;
                        rectToUse.Y += 3;
                        break;
                    case DockedPosition.Left:
                        rectSplitter = new Rectangle(rectToUse.Right - 3, rectToUse.Top, 3, rectToUse.Height);
                        rectToUse.Width -= 3;
                        break;
                    case DockedPosition.Right:
                        rectSplitter = new Rectangle(rectToUse.Left, rectToUse.Top, 3, rectToUse.Height);
                        rectToUse.Width -= 3;
                        rectToUse.X += 3;
                        break;
                    default:
                        rectSplitter = Rectangle.Empty;
                        break;
                }

                Size tempVar = rectSplitter.Size;
                // Unexpected docked positions produce an empty rectangle and no splitter.
                if (!(tempVar.IsEmpty))
                {
                    this.SplitterElement.Rect = rectSplitter;
                    this.ChildElements.Add(this.SplitterElement);

                    // If there's no more area left, bail
                    if (rectToUse.Width <= 0 || rectToUse.Height <= 0)
                        return;
                }
            }

            
            // Determine the header area
            ToolbarUIElement toolbarElement = ToolbarElement;
            toolbarElement.InitializeElement(toolbar.HeaderToolbar);
            Rectangle toolbarRect = rectToUse;
            
            // Tool widths are fitted to the available width before the header height is applied.
            toolbar.HeaderToolbar.AdjustToolWidths(rectToUse.Width);
            // The header is clamped to the remaining height, so a short pane shows only part of
            // the header.
            toolbarRect.Height = Math.Min(toolbar.HeaderToolbarHeight, rectToUse.Height);
            
            toolbarElement.Rect = toolbarRect;
            this.ChildElements.Add(toolbarElement);

            rectToUse.Height -= toolbarRect.Height;
            rectToUse.Y += toolbarRect.Height;

            // Determine the navigation area
            if (toolbar.ShowNavigationArea)
            {
                NavigationButtonAreaUIElement navAreaElement = NavigationAreaElement;
                // The navigation area uses the toolbar's own width and height, not the remaining
                // rectangle, and can extend past it.
                navAreaElement.Rect = new Rectangle(rectToUse.X, rectToUse.Y, toolbar.NavigationAreaWidth, toolbar.NavigationAreaHeight);
                this.ChildElements.Add(navAreaElement);

                rectToUse.Height -= navAreaElement.Rect.Height;
                rectToUse.Y += navAreaElement.Rect.Height;
            }

            // Add 1 pixel of separation between pager and content (remaining) area
            rectToUse.Height -= 1;
            rectToUse.Y += 1;

            // Remove the Pager from any Popup and set it to the correct control
            toolbar.ReparentPagerControl( this.ToolbarsManager.GetToolbarDockArea(toolbar), true );
            
            // If the Pager's parent Control is not the same, then this is a popup
            // don't set the PagerInfo. This will be set by the UltraToolbarsDockArea's
            // PositionChildElements to the correct docked area.
            if (toolbar.DockArea != this.Control)
                this.PagerElement.Initialize(null);
            else
                this.PagerElement.Initialize(toolbar.PagerInfo);
            // Whatever space remains after the header, navigation area and 1-pixel gap goes to the
            // pager; nothing stops it being negative in height.
            this.PagerElement.Rect = rectToUse;
            this.ChildElements.Add(this.PagerElement);
        }
        #endregion  // PositionChildElements

        #region UIRole
        /// <summary>
        /// Determines the ui role of the associated element.
        /// </summary>
        public override UIRole UIRole
        {
            get { return this.toolbar.UIRole; }
        }
        #endregion //UIRole

        #region WantsInputNotification
        /// <summary>
        /// Determines if the element wants notification of mouse input.
        /// </summary>
        /// <param name="inputType">The type of mouse input.</param>
        /// <param name="point">The position of the mouse.</param>
        /// <returns>True if notification is wanted, otherwise false.</returns>
        protected override bool WantsInputNotification(UIElementInputType inputType, Point point)
        {
            // The toolbar can block a given input type entirely before the base decides.
            if ( this.toolbar != null
                 && this.toolbar.PreventMouseInputNotification( inputType ) )
                return false;

            return base.WantsInputNotification( inputType, point );
        }
        #endregion //WantsInputNotification

        #region UIAutomation Related

        #region CreateUIAutomationStub

        /// <summary>
        /// Creates and returns the provider object that will be used for accessibility.
        /// </summary>
        /// <returns>A <b>IRawElementProviderFragment</b> instance that can be used by accessibility clients.</returns>
        protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
        {            
            return (new TaskPaneToolbarUIElementUiaProviderStub(this).Provider);
        }

		#endregion CreateUIAutomationStub

		#region IsUiaElement

		/// <summary>
		/// Returns whether or not the UIElement supports being exposed by UIAutomation
		/// </summary>
		public override bool IsUiaElement
		{
			get { return true; }
		}

		#endregion //IsUiaElement

		#region TaskPaneToolbarUIElementUiaProviderStub
		/// <summary>
		/// An object that contains the logic required to support UIAutomation for a Infragistics.Win.UltraWinToolbars.TaskPaneToolbarUIElement instance.  This class provides the virtual method overrides required to customize the behavior of the standard FragmentUIAProviderStub.
		/// </summary>
		public class TaskPaneToolbarUIElementUiaProviderStub : UIElement.UIElementUIAProviderStub
		{
			#region Constructor

			internal TaskPaneToolbarUIElementUiaProviderStub(UIElement taskPaneToolbarUIElement) : base(taskPaneToolbarUIElement) { }

			#endregion //Constructor

			#region Overrides

			/// <summary>
			/// Called when a new id is needed for UIAutomation
			/// </summary>
			/// <returns></returns>
			protected override string CreateAutomationId()
			{
				// Includes the toolbar key, so several task panes get different ids; the key comes
				// from the element's UltraToolbarBase context.
				return string.Format("TaskPane - {0}", Toolbar.Key);
			}

			#region GetControlType

			/// <summary>
			/// Called when a control type is requested.
			/// </summary>
			/// <returns>The System.Windows.Automation.ControlType that identifies the kind of control represented by this object.</returns>
			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.ToolBar;
			}

			#endregion //GetControlType

			#region GetDefaultName

			/// <summary>
			/// Returns the default name for this UIAutomation component
			/// </summary>
			/// <returns></returns>
			protected internal override string GetDefaultName()
			{
				return string.Format("TaskPane : {0}", Toolbar.Key);
			}

			#endregion //GetDefaultName

			#region GetIsKeyboardFocusable

			/// <summary>
			/// Indicates whether the element of the object can accept keyboard focus. Read-only.
			/// </summary>
			/// <returns>Returns false</returns>
			protected override bool GetIsKeyboardFocusable()
			{
				// Focus goes to the tools inside the pane, not to the pane element.
				return false;
			}

			#endregion //GetIsKeyboardFocusable			

			#region Private Properties

			#region Toolbar

            private UltraToolbarBase Toolbar
            {
                // Returns null if the element has no UltraToolbarBase context; the id and name
                // format calls then throw on Key.
                get { return this.UIElement.GetContext( typeof(UltraToolbarBase) ) as UltraToolbarBase; } 
            }

			#endregion //Toolbar

			#region ToolbarStub

			private Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub ToolbarStub
			{
				get { return Infragistics.Win.UIAutomation.Utilities.GetStub(((Infragistics.Win.UIAutomation.IProvideUIAutomation)this.Toolbar).UIAutomationProvider); }
			}

			#endregion //ToolbarStub

			#endregion //Private Properties 

			#endregion //Overrides
		}
		#endregion //TaskPaneToolbarUIElementUiaProviderStub
		#endregion UIAutomation Related

		#endregion //Base Class Overrides
	}
	#endregion //TaskPaneToolbarUIElement
}
