/*
 * Turns a ribbon drop-down into a popup that hosts an UltraToolbarsDockArea, and tracks which
 * ribbon item has keyboard focus while the popup is open. Subclasses supply the capture owner
 * (RootToolOwner) and the border style used for shaping (BorderStyleRegion). BeforeDropDown clears
 * the active tool and refuses to open in edit mode. GetPopupControl builds a fresh dock area,
 * DropDownBegin moves contained controls into it, and AfterDropDown adds drop shadows.
 * PerformCleanup then undoes this state after a close, a failed drop-down or a cancelled pending
 * drop-down.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
    internal abstract class RibbonMenuAgentBase : MenuAgentBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="RibbonMenuAgentBase"/>
        /// </summary>
        /// <param name="toolbarsManager">The <see cref="UltraToolbarsManager"/> instance to which the agent belongs</param>
        protected RibbonMenuAgentBase(UltraToolbarsManager toolbarsManager)
            : base(toolbarsManager)
        {
        }

        #endregion Constructor

        #region Member Variables

        /// <summary>
        /// Created by GetPopupControl and owned by this agent until DisposeDockArea releases it;
        /// null while no popup has been built.
        /// </summary>
        private UltraToolbarsDockArea dockArea;
        /// <summary>
        /// The ribbon item activated by keyboard navigation; change it through ItemWithFocus so
        /// that activation and repainting stay in step.
        /// </summary>
        private RibbonItem itemWithFocus;

        #endregion Member Variables

        #region Properties

        #region DockArea

        internal UltraToolbarsDockArea DockArea
        {
            get { return this.dockArea; }
        }

        #endregion DockArea

        #region ItemWithFocus

        internal RibbonItem ItemWithFocus
        {
            get { return this.itemWithFocus; }
            set
            {
                // The field is updated before the old item is deactivated, so the old item sees
                // the new value already in place. Assigning the same item deactivates and then
                // reactivates it, and assigning null only deactivates the old one.
                RibbonItem oldValue = this.itemWithFocus;
                this.itemWithFocus = value;

                if (null != oldValue)
                {
                    oldValue.Deactivate();
                    oldValue.Invalidate();
                }

                if (null != this.itemWithFocus)
                {
                    this.itemWithFocus.Activate();
                    this.itemWithFocus.Invalidate();
                }
            }
        }

        #endregion ItemWithFocus

        #region RootToolOwner

        /// <summary>
        /// Compared with the manager's ToolOwnerWithCapture in PerformCleanup, so that capture is
        /// released only when this menu's owner holds it.
        /// </summary>
        protected abstract object RootToolOwner
        {
            get;
        }

        #endregion RootToolOwner

        #region BorderStyleRegion

        /// <summary>
        /// Read only in GetPopupControl, to decide whether the popup gets a rounded region.
        /// DropDownBorderStyle is fixed at None, so the two styles are independent.
        /// </summary>
        protected internal abstract UIElementBorderStyle BorderStyleRegion
        {
            get;
        }

        #endregion BorderStyleRegion

        #endregion Properties

        #region Methods

        #region DisposeDockArea

        /// <summary>
        /// Reparents with false, the reverse of the true call in DropDownBegin, then hides and
        /// disposes the dock area. The field is cleared so the next GetPopupControl builds a new
        /// one; the method does nothing when no dock area exists.
        /// </summary>
        private void DisposeDockArea()
        {
            if (this.dockArea != null)
            {
                this.dockArea.ReparentContainedControls(false);
                this.dockArea.Hide();
                this.dockArea.Dispose();
                this.dockArea = null;
            }
        }

        #endregion DisposeDockArea

        #region PerformCleanup

        /// <summary>
        /// The focused item is deactivated but not invalidated here. The manager's active tool is
        /// cleared only when ContainsTool claims it, so a tool outside this menu stays active.
        /// </summary>
        internal virtual void PerformCleanup()
        {
            if (null != this.itemWithFocus)
            {
                this.itemWithFocus.Deactivate();
                this.itemWithFocus = null;
            }

            ToolBase tool = this.ToolbarsManager.ActiveTool;
            if (tool != null && this.ContainsTool(tool))
                this.ToolbarsManager.InternalSetActiveTool(null, false, false);

            if (this.ToolbarsManager.ToolOwnerWithCapture == this.RootToolOwner)
                this.ToolbarsManager.ToolOwnerWithCapture = null;

            this.DisposeDockArea();
        }

        #endregion PerformCleanup

        #endregion Methods

        #region Overrides

        #region AfterDropDown

        protected internal override void AfterDropDown()
        {
            // Shadows are created before the base notification runs.
            this.CreateDropShadows();
            base.AfterDropDown();
        }

        #endregion AfterDropDown

        #region AreTransitionsEnabled

        internal override bool AreTransitionsEnabled
        {
            get
            {
                // True only when the resolved transition areas include the RibbonTools flag; false
                // when there is no manager.
                if (this.ToolbarsManager != null)
                    return (this.ToolbarsManager.TransitionAreasResolved & ToolbarTransitionAreas.RibbonTools) != 0;

                return false;
            }
        }

        #endregion AreTransitionsEnabled

        #region BeforeDropDown

        protected internal override void BeforeDropDown(ref bool cancel)
        {
            // Any active tool is cleared before the edit-mode check, whether or not the drop-down
            // is then cancelled.
            this.ToolbarsManager.InternalSetActiveTool(null, false, true);

            if (this.ToolbarsManager != null && this.ToolbarsManager.IsInEditMode)
            {
                // we can't allow this if an on object is active in design.
                cancel = true;
            }

            base.BeforeDropDown(ref cancel);
        }

        #endregion BeforeDropDown

        #region DropDownBegin

        protected override void DropDownBegin()
        {
            base.DropDownBegin();

            // Runs after the base begins the drop-down, so controls are moved into the dock area
            // built by GetPopupControl.
            if (this.dockArea != null)
                this.dockArea.ReparentContainedControls(true);
        }

        #endregion DropDownBegin

        #region DropDownBorderStyle

        internal override UIElementBorderStyle DropDownBorderStyle
        {
            get { return UIElementBorderStyle.None; }
        }

        #endregion DropDownBorderStyle

        #region DropDownFailed

        /// <summary>
        /// Failure still needs the dock area, focus and capture released, as on a normal close.
        /// </summary>
        protected override void DropDownFailed()
        {
            base.DropDownFailed();
            this.PerformCleanup();
        }

        #endregion DropDownFailed

        #region DropDownRoundedCorners

        internal override Corners DropDownRoundedCorners
        {
            get { return Corners.None; }
        }

        #endregion DropDownRoundedCorners

        #region GetPopupControl

        /// <summary>
        /// The previous dock area is disposed first, so repeated drop-downs never leave two dock
        /// areas alive. The popup is sized from CalculateRequiredDropDownSize before the dock area
        /// is placed inside it.
        /// </summary>
        protected internal override PopupControlBase GetPopupControl()
        {
            DisposeDockArea();

            RibbonMenuControl popupControl = RibbonMenuControl.Create(this);
            popupControl.Size = this.CalculateRequiredDropDownSize();

            // dock area
            this.dockArea = new UltraToolbarsDockArea(this);
            this.dockArea.Name = "DockArea";
            this.dockArea.ToolbarsManager = this.ToolbarsManager;

            // With zero border widths the dock area simply fills the popup. Otherwise it is inset
            // by each width: a 200x100 client with 1 pixel on every side gives bounds (1, 1, 198,
            // 98). It is anchored on all sides so it keeps that inset when the popup resizes.
            UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(this.DropDownBorderStyle, this.DropDownBorderSides, this.ToolbarsManager.UseFlatModeResolved);
            if (borderWidths.Bottom == 0 && borderWidths.Left == 0 && borderWidths.Right == 0 && borderWidths.Top == 0)
                this.dockArea.Dock = DockStyle.Fill;
            else
            {
                this.dockArea.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                Rectangle totalPopupRectangle = popupControl.ClientRectangle;
                Rectangle dockAreaRectangle = new Rectangle(totalPopupRectangle.X + borderWidths.Left, totalPopupRectangle.Y + borderWidths.Top, totalPopupRectangle.Width - (borderWidths.Left + borderWidths.Right), totalPopupRectangle.Height - (borderWidths.Top + borderWidths.Bottom));
                this.dockArea.Bounds = dockAreaRectangle;
            }

            popupControl.Controls.Add(this.dockArea);

            // Only rounded border styles get a region; square styles keep the plain rectangular
            // window.
            if (DrawUtility.IsRoundedBorderStyle(this.BorderStyleRegion))
                popupControl.Region = DrawUtility.CreateBorderRegion(popupControl.ClientRectangle, this.BorderStyleRegion);

            return popupControl;
        }

        #endregion GetPopupControl

        #region OnPendingDropDownCancelled

        protected internal override void OnPendingDropDownCancelled()
        {
            base.OnPendingDropDownCancelled();
            this.PerformCleanup();
        }

        #endregion OnPendingDropDownCancelled

        #region OnPopupClosed

        protected internal override void OnPopupClosed(object sender, EventArgs e)
        {
            // Cleanup runs before the base close handling, so derived handlers that run after base
            // see state already reset.
            this.PerformCleanup();
            base.OnPopupClosed(sender, e);
        }

        #endregion OnPopupClosed

        #region PopupStyle

        protected internal override PopupStyle PopupStyle
        {
            get { return PopupStyle.Toolbar; }
        }

        #endregion PopupStyle

        #region ProcessNavigationKey

        protected internal override bool ProcessNavigationKey(Keys keyCode)
        {
            // Enter and Space on a focused tool or dialog box launcher item invoke
            // OnEnterKeyPressed, but only when the tool is enabled, and return its result. A
            // missing focus, a disabled tool or any other item type falls through to the base.
            if (keyCode == Keys.Enter || keyCode == Keys.Space)
            {
                RibbonItem item = this.ItemWithFocus;

                if (null != item)
                {
                    switch (item.ItemType)
                    {
                        case RibbonItemType.RibbonTool:
                        case RibbonItemType.RibbonGroupDialogBoxLauncher:
                            ToolBase tool = item.Context as ToolBase;

                            if (null != tool && tool.EnabledResolved)
                                return tool.OnEnterKeyPressed();

                            break;
                    }
                }
            }

            return base.ProcessNavigationKey(keyCode);
        }

        #endregion ProcessNavigationKey

        #region ResolveMenuAppearance

        /// <summary>
        /// Left empty, so the appearance data and requested flags pass through unchanged.
        /// </summary>
        protected internal override void ResolveMenuAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context)
        {
        }

        #endregion ResolveMenuAppearance

        #region ShouldFadeOnClose

        /// <summary>
        /// The popup always fades on close, and no supplemental drop shadows are shown beyond those
        /// made in AfterDropDown.
        /// </summary>
        protected override bool ShouldFadeOnClose
        {
            get { return true; }
        }

        #endregion ShouldFadeOnClose

        #region ShowSupplementalDropShadows

        protected override bool ShowSupplementalDropShadows
        {
            get { return false; }
        }

        #endregion ShowSupplementalDropShadows

        #endregion Overrides
    }
}
