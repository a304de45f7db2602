/*
 * Hosts the backstage as a popup control. A scroll panel placed below the header band receives the
 * toolbars dock area when the control is created. The dock area is sized to at least the backstage
 * manager's BackStageSize, which also becomes the panel's AutoScrollMinSize. That minimum is
 * re-applied when the panel resizes and when the control element lays out, so oversized content
 * scrolls. Create returns the trusted subclass when a UI permission check and its construction
 * succeed, and this base class otherwise. Helpers scroll tools into view, forward messages to the
 * deepest child under a point, hide key tips while scrolling, and release the panel and dock area
 * on dispose.
 */
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Automation.Provider;
using Infragistics.Win.UltraWinDock;

namespace Infragistics.Win.UltraWinToolbars
{
    [System.ComponentModel.ToolboxItem(false)]
    internal class BackStageViewControl : PopupControlBase, IDockingArea, Infragistics.Win.UltraWinDock.IDockingAreaEx
    {
        #region Private Variables

        /// <summary>
        /// Both the dock area and the scroll panel are created lazily by their properties and
        /// disposed in Dispose.
        /// </summary>
        private UltraToolbarsDockArea dockArea = null;
        private readonly ApplicationMenu2010 fileMenu = null;
        private BackStageViewControlUIElement mainElement = null;
        private Infragistics.Win.Misc.UltraPanel scrollPanel = null;
        #endregion //Private Variables

        #region Constructor
        internal BackStageViewControl(BackStageMenuAgent menuAgent)
            : base(menuAgent)
        {
            this.fileMenu = menuAgent.ApplicationMenu2010;
        }
        #endregion //Constructor

        #region Create

        /// <summary>
        /// Creates a new instance of BackStageViewControl.
        /// </summary>
        /// <param name="menuAgent"></param>
        /// <returns>A new BackStageViewControl object.</returns>
        internal static BackStageViewControl Create(BackStageMenuAgent menuAgent)
        {
            BackStageViewControl backStageView = null;

            try
            {
                // If VerifyPermission or the trusted construction throws, the catch falls back to
                // the plain control. That control lacks the trusted subclass's ProcessDialogKey
                // handling.
                UIPermission UIPermission = new System.Security.Permissions.UIPermission(UIPermissionWindow.AllWindows);
                ToolbarsManagerUtilities.VerifyPermission(UIPermission);

                backStageView = CreateControlFull(menuAgent);
            }
            catch (Exception)
            {
                backStageView = new BackStageViewControl(menuAgent);
            }

            return backStageView;
        }
        #endregion //Create

        #region CreateControlFull

        private static BackStageViewControl CreateControlFull(BackStageMenuAgent menuAgent)
        {
            BackStageViewControl backStageView = null;
            try
            {
                // A second fallback: if constructing the trusted subclass itself throws, the plain
                // control is returned instead.
                backStageView = new BackStageViewControlTrusted(menuAgent);
            }
            catch (Exception)
            {
                backStageView = new BackStageViewControl(menuAgent);
            }

            return backStageView;
        }
        #endregion //CreateControlFull

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.dockArea != null)
                {
                    this.dockArea.Dispose();
                    this.dockArea = null;
                }

                if (this.scrollPanel != null)
                {
                    // Handlers are detached before the panel is disposed, so a late event cannot
                    // reach this control.
                    this.scrollPanel.ClientArea.MouseWheel -= new MouseEventHandler(this.OnScrollPanelMouseWheel);
                    this.scrollPanel.Scroll -= new ScrollEventHandler(this.OnScrollPanelScroll);
                    this.scrollPanel.SizeChanged -= new EventHandler(this.OnScrollPanelSizeChanged);

                    this.scrollPanel.Dispose();
                    this.scrollPanel = null;
                }
            }
                
            base.Dispose( disposing );
        }
        #endregion Dispose

        #region GetControlUIElement

        /// <summary>
        /// Gets backstage view control's UIElement.
        /// </summary>
        /// <returns></returns>
        protected internal override ControlUIElementBase GetControlUIElement()
        {
            // One main element is created on first request and returned on every later call.
            if ( this.mainElement == null )
                this.mainElement = new BackStageViewControlUIElement( this );

            return this.mainElement;
        }
        #endregion

        #region OnCreateControl

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Reading DockArea here also creates the scroll panel through ScrollPanel, so both
            // exist once the control has been created.
            this.ScrollPanel.ClientArea.Controls.Add(this.DockArea);
        }
        #endregion 

        #region OnResize
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }
        #endregion
        #region ScrollPanel
        internal Infragistics.Win.Misc.UltraPanel ScrollPanel
        {
            get
            {
                if (scrollPanel is null)
                {
                    this.scrollPanel = new PanelWithoutFocusScrolling();

                    // The panel starts below the header band. Example: for a 300x500 control with
                    // a header height of 40 and the Office2010 style, the location is (1,41) and
                    // the size is (300 - left - right border, 500 - 40 - top - bottom border).
                    // With other styles the offset is 0 and the border widths come from style
                    // None.
                    var padding = this.fileMenu.BackStageHeaderHeight;
                    bool office2010OrLater = this.fileMenu.DisplayStyleResolved == ApplicationMenu2010DisplayStyle.Office2010;
                    var xyPadding = office2010OrLater ? 1 : 0;

                    var borderSize = DrawUtility.CalculateBorderWidths(office2010OrLater ? UIElementBorderStyle.Solid : UIElementBorderStyle.None);
                    this.scrollPanel.Size = new System.Drawing.Size(this.Width - (borderSize.Left + borderSize.Right), this.Height - padding - (borderSize.Top + borderSize.Bottom));
                    this.scrollPanel.Location = new System.Drawing.Point(xyPadding, padding + xyPadding);

                    this.scrollPanel.AutoScroll = true;
                    this.scrollPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    // Scrolling hides key tips. A scroll bar scroll also repaints the ribbon, and
                    // a size change re-applies the auto-scroll minimum.
                    this.scrollPanel.ClientArea.MouseWheel += new MouseEventHandler(this.OnScrollPanelMouseWheel);
                    this.scrollPanel.Scroll += new ScrollEventHandler(this.OnScrollPanelScroll);
                    this.scrollPanel.SizeChanged += new EventHandler(this.OnScrollPanelSizeChanged);

                    this.Controls.Add(this.scrollPanel);
                }

                return this.scrollPanel;
            }
        }
        #endregion

        #region BackStage
        internal ApplicationMenu2010 BackStage
        {
            get
            {
                return this.fileMenu;
            }
        }
        #endregion //BackStage

        #region DockArea

        /// <summary>
        /// Gets the DockArea for the back stage (control created from its manager when its dockArea gets accessed for the first time).
        /// </summary>
        internal UltraToolbarsDockArea DockArea
        {
            get
            {
                // Example: a client area of 400x300 and a BackStageSize of 600x200 give a dock
                // area of 600x300, so the area never shrinks below either size.
                if (this.dockArea is null)
                {
                    this.dockArea = new UltraToolbarsDockArea(this.MenuAgent, true);
                    Size contentAreaSize = this.ScrollPanel.ClientArea.Size;
                    Size backStageSize = this.BackStage.BackStageManager.BackStageSize;
                    this.dockArea.Size = new Size(Math.Max(contentAreaSize.Width, backStageSize.Width),
                        Math.Max(contentAreaSize.Height, backStageSize.Height));
                    this.dockArea.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    // ResizeDockArea needs the scroll panel field, which the ScrollPanel access
                    // just above has already created.
                    this.ResizeDockArea();
                    this.dockArea.Name = "BackStage";
                    this.dockArea.ToolbarsManager = this.MenuAgent.ToolbarsManager;
                }

                return this.dockArea;
            }
        }
        #endregion DockArea

        #region ScrollPosition

        /// <summary>
        /// Gets the Filemenu control's scroll position.
        /// </summary>
        internal int ScrollPosition
        {
            get
            {
                // Reports the horizontal scroll value only.
                return this.ScrollPanel.HorizontalScrollProperties.Value;
            }
        }
        #endregion

        #region BackStageViewControlUIAutomationProviderStub
        protected class BackStageViewControlUIAutomationProviderStub : PopupControlBaseUIAutomationProviderStub
        {
            internal BackStageViewControlUIAutomationProviderStub(BackStageViewControl backStageViewControl)
                : base(backStageViewControl)
            {
            }

            protected override string CreateAutomationId()
            {
                // Automation id and default name are the same fixed string.
                return "BackStage View";
            }

            protected internal override string GetDefaultName()
            {
                return "BackStage View";
            }
            #region Properties
            private BackStageViewControl BackStageViewControl
            {
                get
                {
                    return UltraControl as BackStageViewControl;
                }
            }

            private UltraToolbarsManager UltraToolbarsManager
            {
                get
                {
                    return this.BackStageViewControl.ToolbarsManager;
                }
            }
            #endregion
        } 
        #endregion

        #region DirtyChildElements

        /// <summary>
        /// Dirties the child elements of the control's element, the scroll panel and the dock area.
        /// </summary>
        internal void DirtyChildElements()
        {
            // Nested checks: the panel is dirtied only when the main element exists, and the dock
            // area only when the panel also exists.
            if (this.mainElement != null)
            {
                this.mainElement.DirtyChildElements();
                if (this.scrollPanel != null)
                {
                    ((IUltraControlElement)this.scrollPanel).MainUIElement.DirtyChildElements();

                    if (this.dockArea != null)
                        this.dockArea.DirtyChildElements();
                }
            }
        }
        #endregion //DirtyChildElements

        #region BringIntoView

        internal void BringIntoView(ToolBase tool)
        {
            if (tool is null || tool.UIElement is null)
                return;

            Rectangle toolRect = tool.UIElement.Rect;

            // if precurseour is visibile then add its height to the visible area of scrollbar so that first tool is visible.
            if (tool.Index == 0)
                toolRect = new Rectangle(toolRect.X, 0, toolRect.Width, toolRect.Bottom);

            Size movement = this.IsInView(toolRect);
            if (movement.IsEmpty)
                return;

            try
            {
                // Both new values are clamped to 0..Maximum. Any exception while reading or
                // setting scroll values is swallowed, so this block never throws to the caller.
                int x = this.ScrollPanel.HorizontalScrollProperties.Value;
                int y = this.ScrollPanel.VerticalScrollProperties.Value;
                x = Math.Max(0, Math.Min(this.ScrollPanel.HorizontalScrollProperties.Maximum, x + movement.Width));
                y = Math.Max(0, Math.Min(this.ScrollPanel.VerticalScrollProperties.Maximum, y + movement.Height));

                
                this.ScrollPanel.SuspendLayout();
                this.ScrollPanel.HorizontalScrollProperties.Value = x;
                this.scrollPanel.VerticalScrollProperties.Value = y;
                this.ScrollPanel.ResumeLayout();
            }
            catch { }
        }
        /// <summary>
        /// Returns how far each scroll bar must move, with 0 on an axis whose bar is hidden.
        /// Example: vertical value 100, client height 200, tool bottom 350 gives dy = 350 - 300 + 1
        /// = 51. A tool top of 40 gives dy = 40 - 100 = -60.
        /// </summary>
        private Size IsInView(Rectangle toolRect)
        {
            int dx = 0, dy = 0;
            Rectangle r = this.ScrollPanel.ClientArea.ClientRectangle;
            Size s = r.Size;

            Infragistics.Win.Misc.ScrollProperties sp = this.ScrollPanel.HorizontalScrollProperties;
            if (sp.Visible)
            {
                if (toolRect.Left < sp.Value)
                    dx = toolRect.Left - sp.Value;
                else if (toolRect.Right > sp.Value + s.Width)
                    dx = toolRect.Right - (sp.Value + s.Width);
            }

            sp = this.ScrollPanel.VerticalScrollProperties;
            if (sp.Visible)
            {
                if (toolRect.Top < sp.Value)
                    dy = toolRect.Top - sp.Value;
                else if (toolRect.Bottom > sp.Value + s.Height)
                    dy = toolRect.Bottom - (sp.Value + s.Height) + 1;
            }

            return new Size(dx, dy);

        }
        #endregion //BringIntoView

        #region DrawContainedControl

        internal void DrawContainedControl(Control controlToDraw, Graphics graphics, Rectangle rect, Rectangle clipRect, float opacity)
        {
            this.DrawControl(controlToDraw, graphics, rect, clipRect, opacity);
        }
        #endregion //DrawContainedControl

        #region OnMessageForwarded
        internal IntPtr OnMessageForwarded(Message msg, Point point)
        {
            // Starting at this control, repeatedly takes the child under the screen point
            // (converted to each control's client coordinates) until none is found. The message is
            // then sent synchronously to that deepest control, and its result is returned.
            Control deepestControl = this;
            Control parent = this;
            while (parent != null)
            {
                deepestControl = parent;
                parent = deepestControl.GetChildAtPoint(deepestControl.PointToClient(point));
            }

            return NativeWindowMethods.SendMessageApi(deepestControl.Handle, msg.Msg, msg.WParam, msg.LParam);
        }
        #endregion //OnMessageForwarded

        #region ResizeDockArea
        internal void ResizeDockArea()
        {
            // AutoSized the dock area
            this.scrollPanel.AutoScrollMinSize = this.BackStage.BackStageManager.BackStageSize;
        }
        #endregion //ResizeDockArea

        #region ScrollPanel EventHandler
        private void OnScrollPanelMouseWheel(object sender, MouseEventArgs e)
        {
            UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
            if (toolbarsManager != null)
            {
                // Assumes the manager's Ribbon and its KeyTipManager are present whenever a
                // manager is.
                toolbarsManager.Ribbon.KeyTipManager.HideKeyTips();
            }
        }

        private void OnScrollPanelScroll(object sender, ScrollEventArgs e)
        {
            UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
            if (toolbarsManager != null)
            {
                toolbarsManager.Ribbon.KeyTipManager.HideKeyTips();

                toolbarsManager.Ribbon.UIElement.Invalidate(true);
            }
        }

        internal void OnScrollPanelSizeChanged(object sender, System.EventArgs e)
        {
            this.ResizeDockArea();
        }
        #endregion //ScrollPanel EventHandler

        #region IDockingAreaEX.Position

        DockingAreaPosition IDockingAreaEx.Position
        {
            get
            {
                return DockingAreaPosition.Front;
            }
        }
        #endregion

        #region IDockingArea.PriorityLevel

        int IDockingArea.PriorityLevel
        {
            get
            {
                return 550;
            }
        } 
        #endregion //IDockingArea.PriorityLevel

        #region CreateUIAutomationProvider
        protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider(object context)
        {
            return null;
        }
        #endregion //CreateUIAutomationProvider
    }

    internal class PanelWithoutFocusScrolling : Infragistics.Win.Misc.UltraPanel
    {
        /// <summary>
        /// An EmbeddableTextBox whose bounds are empty also keeps the current scroll position
        /// rather than scrolling toward it. All other controls use the base behaviour.
        /// </summary>
        protected internal override Point ScrollToControl(Control activeControl)
        {
            // when opening back stage menu it was scrolled down a bit off below the toolbarsdockarea due to below logic - i.e. the first control ( a dockarea toolsbsdockarea) has focus
            // so we should return the same value as in current scroll position
            UltraToolbarsDockArea da = activeControl as UltraToolbarsDockArea;
            if (da != null )
            {
                if (da.IsParentedOnBackStage)
                    return this.ClientArea.AutoScrollPosition;
            }
            else
            {
                EmbeddableTextBox textBox = activeControl as EmbeddableTextBox;
                if(textBox != null)
                {
                    Rectangle rect = textBox.Bounds;
                    if (rect.IsEmpty)
                        return this.ClientArea.AutoScrollPosition;
                }
            }

            return base.ScrollToControl(activeControl);
        }
    }
}
