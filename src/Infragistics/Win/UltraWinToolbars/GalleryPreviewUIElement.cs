using System;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// UIElement used to display the <see cref="PopupGalleryTool"/>'s preview area. This area contains all
    /// <see cref="GalleryToolItem"/> elements that are currently visible.
    /// </summary>
    public class GalleryPreviewUIElement : UIElement, IPopupElement
    {
        #region Private Member Variables

        /// <summary>
        /// Kept alongside PrimaryContext so the SubObjectPropChanged handler can be detached from
        /// the same PreviewInfo it was attached to, even if PrimaryContext changes.
        /// </summary>
        private PopupGalleryTool    gallery;
        private bool                ignoreMouseEvents;

        /// <summary>
        /// Fallback width of the button area used only when no gallery tool is attached; otherwise
        /// the tool's ButtonAreaWidth wins.
        /// </summary>
        internal const int BUTTONAREAWIDTH = 16;

        #endregion // Private Member Variables

        #region Constructor

        /// <summary>
        /// Constructs a new instance of a <see cref="GalleryPreviewUIElement"/>.
        /// </summary>
        /// <param name="parent">Parent element.</param>
        /// <param name="gallery">Related <see cref="PopupGalleryTool"/>.</param>
		public GalleryPreviewUIElement(UIElement parent, PopupGalleryTool gallery)
            : base(parent)
        {
            // Sets the primary context and hooks preview property changes; the style-dependent
            // members below read ToolbarsManager through GalleryTool, so they need this done
            // first.
            this.InitializeElement(gallery);
        }
         
        #endregion // Constructor

        #region BorderStyle

        /// <summary>
        /// Gets or sets the <see cref="UIElementBorderStyle"/>
        /// </summary>
        public override UIElementBorderStyle BorderStyle 
        { 
            get 
            {
                // The rounded border is returned for Office2007, ScenicRibbon and Office2010 only;
                // Office2013 still reports Solid here, although DrawBorders, Region and
                // RectInsideBorders treat it as rounded.
                switch (this.ToolbarsManager.StyleResolved)
                {
                    case ToolbarStyle.Office2007:
                    case ToolbarStyle.ScenicRibbon:
                    case ToolbarStyle.Office2010:
                        return UIElementBorderStyle.Rounded1;

                    default:
                        break;
                }

                return UIElementBorderStyle.Solid; 
            }
            
            set { base.BorderStyle = value; }
        }

        #endregion //BorderStyle

        #region ClipSelf

        /// <summary>
        /// Gets a bool that indicates whether drawing needs to be clipped to this element's rect.
        /// </summary>
        protected override bool ClipSelf
        {
            get
            {
                // These styles draw a rounded border and use a rounded clip region, so children
                // must be clipped to this element's rect to keep them off the corners.
                switch (this.ToolbarsManager.StyleResolved)
                {
                    case ToolbarStyle.Office2007:
                    case ToolbarStyle.ScenicRibbon:
                    case ToolbarStyle.Office2010:
                    case ToolbarStyle.Office2013:
                        return true;

                    default:
                        break;
                }

                return base.ClipSelf;
            }
        }

        #endregion //ClipSelf

        #region ContinueDescendantSearch

        /// <summary>
        /// Determines whether descendant searching should continue on to a 
        /// particular child element.
        /// </summary>
        /// <param name="type">Type of element being tested.</param>
        /// <param name="contexts">Array of search context objecs.</param>
        /// <returns>
        /// <b>true</b> to continue the descendant search.
        /// <b>false</b> to stop the descendant search.
        /// </returns>
        protected override bool ContinueDescendantSearch(Type type, Object[] contexts)
        {
            // The first context that is a tool or a gallery item decides the result; later
            // contexts are not examined. With no matching context, the search continues.
            if (contexts != null)
            {
                for (int i = 0; i < contexts.Length; ++i)
                {
                    if (contexts[i] is ToolBase)
                    {
                        ToolBase context = (ToolBase) contexts[i];
                        // Only the gallery tool shown by this preview is searched for; any other
                        // tool stops the descent here.
                        return context == this.GalleryTool;
                    }
                    else if (contexts[i] is GalleryToolItem)
                    {
                        GalleryToolItem context = (GalleryToolItem) contexts[i];

                        // An item is matched by logical tool, not by reference, so items of
                        // another instance of the same tool are still found in this preview.
                        if (null != this.GalleryTool)
                            return this.GalleryTool.IsSameLogicalTool(context.GalleryTool);
                        else
                            return false;
                    }
                }
            }

            return true;
        }
         
        #endregion // ContinueDescendantSearch

        #region DrawBorders

        /// <summary>
        /// Draws bordering edges for the element.
        /// </summary>
        /// <param name="drawParams">A <see cref="Infragistics.Win.UIElementDrawParams"/> object representing information to use when drawing elements.</param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            ToolbarStyle style = this.ToolbarsManager.StyleResolved;

            switch (style)
            {
                case ToolbarStyle.Office2007:
                case ToolbarStyle.ScenicRibbon:
                case ToolbarStyle.Office2010:
                case ToolbarStyle.Office2013:
                    // Only the border colour is requested, so InitAppearance fills it from the
                    // style's colour table.
                    AppearanceData appearance = new AppearanceData();

                    AppearancePropFlags flags = AppearancePropFlags.BorderColor;

                    this.InitAppearance(ref appearance, ref flags);

                    using (Pen pen = new Pen(appearance.BorderColor))
                    {
                        // ScenicRibbon rounds only the top-right corner; the other rounded styles
                        // round both right corners, which leaves the left edge square next to the
                        // adjacent content.
                        Corners corners = style == ToolbarStyle.ScenicRibbon ? Corners.TopRight : Corners.Right;

                        DrawUtility.DrawRounded1Border(drawParams.Graphics, 
                            System.Windows.Forms.Border3DSide.All, pen, this.Rect, 
                            drawParams.InvalidRect, corners, true);
                    }
                    // Returning skips the base border drawing, which would otherwise paint a
                    // second, square border over the rounded one.
                    return;

                default:
                    break;
            }

            base.DrawBorders(ref drawParams);
        }

        #endregion // DrawBorders

        #region InitAppearance

        /// <summary>
        /// Sets default values for unset properties in the Appearance object.
        /// </summary>
        /// <param name="appearance">Structure from which to get non-default appearance objects from.</param>
        /// <param name="requestedProps">Which appearance settings are being requested.</param>
		protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
            // Each branch fills a property only when it is requested, then clears its flag so
            // later resolution does not overwrite it. Styles without a branch leave everything to
            // later resolution.
            switch(this.ToolbarsManager.StyleResolved)
			{
                case ToolbarStyle.Office2000:
                case ToolbarStyle.VisualStudio2005:
					if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
					{
						appearance.BorderColor = SystemColors.ControlDark;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
					}
					break;

                case ToolbarStyle.OfficeXP:
                case ToolbarStyle.Office2003:
                case ToolbarStyle.WindowsVista:
                    {
                        if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                        {
                            appearance.BorderColor = this.ToolbarsManager.MSColors.ToolBorder;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                    }
                    break;

                case ToolbarStyle.Office2007:
                    {
                        if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                        {
                            appearance.BorderColor = Office2007ColorTable.Colors.PopupGalleryPreviewBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                    }
                    break;


                // The newer styles also force a flat background, GradientStyle.None, in addition
                // to the style's preview back colour.
                case ToolbarStyle.ScenicRibbon:
                    {
                        if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                        {
                            appearance.BackColor = ScenicRibbonColorTable.Colors.GalleryPreview;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                        {
                            appearance.BorderColor = ScenicRibbonColorTable.Colors.GalleryPreviewBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                    }
                    break;

                case ToolbarStyle.Office2010:
                    {
                        if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                        {
                            appearance.BackColor = Office2010ColorTable.Colors.GalleryPreview;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                        {
                            appearance.BorderColor = Office2010ColorTable.Colors.GalleryPreviewBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                    }
                    break;

                case ToolbarStyle.Office2013:
                    {
                        if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                        {
                            appearance.BackColor = Office2013ColorTable.Colors.GalleryPreview;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                        {
                            appearance.BorderColor = Office2013ColorTable.Colors.GalleryPreviewBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                    }
                    break;
            }
		}
		
		#endregion // InitAppearance

        #region OnDispose

        /// <summary>
        /// Called when this object is disposed.
        /// </summary>
        protected override void OnDispose()
        {
            // Detaches from the gallery's preview info so the disposed element is no longer
            // dirtied by later property changes; gallery is assumed non-null, since the
            // constructor sets it.
            base.OnDispose();
            this.gallery.PreviewInfo.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(PreviewInfo_SubObjectPropChanged);
        }

        #endregion // OnDispose

        #region AfterDraw

        /// <summary>
        /// Called immediately after drawing completes for the element.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Here you could draw custom elements that you want to be drawn over all the default
        /// element drawings.
        /// </para>
        /// <para class="note"><b>Note: </b>This call is invoked for each UltraToolbarsManager window material within which the element is
        /// used. To determine the particular window material invoking the call access the <see cref="UIElementDrawParams.WindowForMaterial"/> property of the <i>drawParams</i> 
        /// parameter.
        /// </para>
        /// </remarks>
        /// <param name="drawParams">A <see cref="Infragistics.Win.UIElementDrawParams"/> object representing information to use when drawing elements.</param>
        protected override void OnAfterDraw(ref UIElementDrawParams drawParams)
		{
			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

			// While customizing, a 2-pixel focus rectangle marks the preview when the customize
			// dialog has its gallery tool selected.
			if ( null != toolbarsManager && toolbarsManager.Customizing &&
				null != toolbarsManager.CustomizeDialog &&
				toolbarsManager.CustomizeDialog.SelectedObject == this.GalleryTool )
			{
				Pen focusRectPen = Utilities.CreatePen( SystemColors.ControlText, 2 );

				try
				{
					// Inset by 1 so the 2-pixel pen, which is centred on the rectangle path, stays
					// inside the element's rect.
					drawParams.Graphics.DrawRectangle(
						focusRectPen,
						Rectangle.Inflate( this.Rect, -1, -1 ) );
				}
				finally
				{
					if ( null != focusRectPen )
						focusRectPen.Dispose();
				}
			}

			base.OnAfterDraw ( ref drawParams );
		}

		#endregion // AfterDraw

        #region OnMouseDown

        /// <summary>
        /// Called when the element receives a MouseDown message.
        /// </summary>
        /// <param name="e">A <see cref="System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        /// <param name="adjustableArea">Indicates whether the element is in an area of the UIElement tree where an
        /// adjustable element might be found.</param>
        /// <param name="captureMouseForElement">A reference to a UIElement reference. This can be used to specify that a
        /// particular element should get mouse events all by itself. If it is specified then the element needs to be
        /// in this same UIElement tree.</param>
        /// <returns>True if the mouse was handled by the element</returns>
        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // We don't use the normal mouse-down/mouse-up logic to trigger events. When we intercept
            // a gallery item click we may cause the element to switch to a new element because the client
            // may recycle items, it may switch state, etc..Because of this there's no guarantee that
            // we'll be getting a mouse-down followed by a mouse-up.
            ((UltraToolbarsDockArea)this.Control).IgnoreNextMouseClick = true;

            // The flag is set before base handling, so the next click is ignored even if a handler
            // replaces this element.
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        #endregion //OnMouseDown

		#region OnMouseEnter

		/// <summary>
		/// Called when the mouse enters the element.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

			// check for null - just in case
			if ( toolbarsManager != null )
			{
				// Tool activation happens only when the preview sits inside a ribbon group that
				// allows hot tracking; outside a ribbon group the tool is not activated here.
				RibbonGroup ribbonGroup = (RibbonGroup)this.GetContext(typeof(RibbonGroup));
				
				// if the preview is being shown on top of a ribbon group, then we may
				// not want to mark the tool as hot as doing so may force the ribbon
				// into hot tracking mode
				if (ribbonGroup != null &&
					toolbarsManager.Ribbon.CanHotTrack(ribbonGroup))
				{
					// Calling through toolbarsManager will mark the target tool as active,
					// the old-active as inactive (and un-select it if the old-active tool 
					// was selected without being active when it transitioned to the inactive state)
					toolbarsManager.InternalSetActiveTool( this.GalleryTool, true, false );
				}
			}

            this.Invalidate();
            base.OnMouseEnter();
        }

		#endregion // OnMouseEnter

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves the element's rect and is not captured by a tracking element.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
            // The active state is cleared on leave only while the gallery is not dropped down, so
            // an open drop-down keeps the tool active.
            this.GalleryTool.ForceDrawAsActive = false;
            if (this.GalleryTool.IsActiveTool && !this.GalleryTool.IsOpen)
                this.GalleryTool.IsActiveTool = false;

			this.Invalidate();
            base.OnMouseLeave();
		}

		#endregion // OnMouseLeave

        #region RectInsideBorders

        /// <summary>
        /// Returns a rect that is inset by any borders
        /// that are drawn around the element.
        /// </summary>
        public override Rectangle RectInsideBorders
        {
            get
            {
                switch (this.ToolbarsManager.StyleResolved)
                {
                    case ToolbarStyle.Office2007:
                    case ToolbarStyle.ScenicRibbon:
                    case ToolbarStyle.Office2010:
                    case ToolbarStyle.Office2013:
                        {
                            // The rounded border is 1 pixel on the left, top and bottom; the width
                            // loses 3, which includes the right-hand border column. Example: a
                            // 100x40 rect gives 97x38 starting at (1,1) relative to the rect.
                            Rectangle rect = this.Rect;
                            return new Rectangle(rect.X + 1, rect.Y + 1,
                                rect.Width - 3, rect.Height - 2);
                        }

                    default:
                        break;
                }

                return base.RectInsideBorders;
            }
        }

        #endregion // RectInsideBorders

        #region Region

        /// <summary>
        /// Gets the element's clipping region.
        /// </summary>
        public override Region Region
        {
            get
            {
                switch (this.ToolbarsManager.StyleResolved)
                {
                    case ToolbarStyle.Office2007:
                        // The clip region corners match the ones DrawBorders rounds for each
                        // style, so nothing is painted outside the rounded edges.
                        return DrawUtility.CreateBorderRegion(this.Rect,
                            UIElementBorderStyle.Rounded1, Corners.Right);

                    case ToolbarStyle.ScenicRibbon:
                    case ToolbarStyle.Office2010:
                        return DrawUtility.CreateBorderRegion(this.Rect,
                            UIElementBorderStyle.Rounded1, Corners.TopRight);

                    case ToolbarStyle.Office2013:
                        return DrawUtility.CreateBorderRegion(this.Rect,
                            UIElementBorderStyle.Rounded1, Corners.TopRight);

                    default:
                        return base.Region;
                }
            }
        }

        #endregion // Region

        #region PositionChildElements

        /// <summary>
        /// Used to position the element's child elements.
        /// </summary>
        /// <remarks>
        /// <p class="body">The main element has two children - one for the actual 
        /// selection area and one for the button area (which contains the Up, 
        /// Down and Expansion buttons).</p>
        /// </remarks>
        protected override void PositionChildElements()
        {
            // The old children are kept in a local and the collection is cleared, so existing
            // button and item area elements can be pulled out and reused instead of recreated.
            UIElementsCollection childElements = this.ChildElements;
            this.childElementsCollection = null;

            // get the button area cell - create it if it doesn't exist
            //
            GalleryPreviewButtonAreaUIElement buttonAreaElement = (GalleryPreviewButtonAreaUIElement)UIElement.ExtractExistingElement(childElements, typeof(GalleryPreviewButtonAreaUIElement), true);
            if (null == buttonAreaElement)
                buttonAreaElement = new GalleryPreviewButtonAreaUIElement(this);

            // calculate its rect
            Rectangle clientRect = this.Rect;
            int buttonAreaWidth = this.GalleryTool == null ? GalleryPreviewUIElement.BUTTONAREAWIDTH : this.GalleryTool.ButtonAreaWidth;
            // The button area sits flush with the right edge over the full height of Rect, not of
            // RectInsideBorders, so it covers the right border column.
            Rectangle buttonAreaRect = new Rectangle(clientRect.Right - buttonAreaWidth, clientRect.Top, buttonAreaWidth, clientRect.Height);
            buttonAreaElement.Rect = buttonAreaRect;

            // add it to this element's children
            this.ChildElements.Add(buttonAreaElement);


            // next, get the selection area cell - create it if it doesn't exist
            //
            GalleryPreviewItemAreaUIElement itemAreaElement = (GalleryPreviewItemAreaUIElement)UIElement.ExtractExistingElement(childElements, typeof(GalleryPreviewItemAreaUIElement), true);
            if (null == itemAreaElement)
                itemAreaElement = new GalleryPreviewItemAreaUIElement(this, this.GalleryTool);

            // calculate its rect
            Rectangle rect = this.RectInsideBorders;
            // The item area spans from the inner left edge up to the button area. Example: Rect
            // X=0, Width=100, button width 16 and a 1-pixel border give item width 84 - 1 = 83.
            Rectangle itemAreaRect = new Rectangle(rect.X, rect.Y, buttonAreaRect.Left - rect.Left, rect.Height);
            itemAreaElement.Rect = itemAreaRect;

            // add it to this element's children
            this.ChildElements.Add(itemAreaElement);
        }

        #endregion PositionChildElements

        #region Private Methods

        /// <summary>
        /// Can be called again to rebind an existing element; the previous gallery's handler is
        /// removed first so it is never subscribed twice.
        /// </summary>
        internal void InitializeElement(PopupGalleryTool gallery)
        {
            if (this.gallery != null)
                this.gallery.PreviewInfo.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(PreviewInfo_SubObjectPropChanged);

            this.PrimaryContext = gallery;
            this.gallery = gallery;

            this.gallery.PreviewInfo.SubObjectPropChanged += new SubObjectPropChangeEventHandler(PreviewInfo_SubObjectPropChanged);
        }

        #endregion // Private Methods

        #region Internal Methods

        /// <summary>
        /// Repaints synchronously with mouse handling suppressed, so that mouse messages handled
        /// during the paint can be ignored through IgnoreMouseEvents.
        /// </summary>
        internal void Update()
        {
            // The flag is not reset if Control.Update throws.
            this.ignoreMouseEvents = true;
            this.Control.Update();
            this.ignoreMouseEvents = false;
        }

        /// <summary>
        /// Rounded styles use a 1-pixel border and all other styles use 2, for sizing outside this
        /// element.
        /// </summary>
        internal static int GetTotalBorderWidth(ToolbarStyle style)
        {
            switch (style)
            {
                case ToolbarStyle.Office2007:
                case ToolbarStyle.ScenicRibbon:
                case ToolbarStyle.Office2010:
                case ToolbarStyle.Office2013:
                    return 1;

                default:
                    return 2;
            }
        }

        #endregion // Internal Methods
        
        #region Internal Properties

        internal PopupGalleryTool GalleryTool { get { return this.PrimaryContext as PopupGalleryTool; } }
        internal bool IgnoreMouseEvents { get { return this.ignoreMouseEvents; } }

        internal Point LastMousePosition { get; set; }

        /// <summary>
        /// Throws when no gallery tool is set; every style-dependent member above depends on this.
        /// </summary>
        internal UltraToolbarsManager ToolbarsManager { get { return this.GalleryTool.ToolbarsManager; } }

        #endregion // Internal Properties

        #region Event Handlers

        /// <summary>
        /// Any preview setting change forces the button and item areas to be laid out again.
        /// </summary>
        void PreviewInfo_SubObjectPropChanged(PropChangeInfo propChange)
        {
            this.DirtyChildElements();
        }

        #endregion // Event Handlers

        #region IPopupElement Members

        void IPopupElement.ShowDropdown(bool delay)
        {
            this.GalleryTool.DropDown(delay);
        }

        #endregion
    }
}
