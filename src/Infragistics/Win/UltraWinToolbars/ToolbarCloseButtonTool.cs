/*
 * Provides a close button tool for a toolbar that hides its owning toolbar when clicked or when
 * its shortcut is pressed. It shows only on toolbars that belong to a task pane toolbar. It sizes
 * itself to a small fixed glyph outside menus, draws the manager's close-window bitmap with
 * magenta remapped to a style-dependent foreground colour, and exposes a UI Automation stub whose
 * parent is the task pane toolbar.
 */
using Infragistics.Win.AppStyling;
using Infragistics.Win.UIAutomation;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Automation;
using System.Windows.Automation.Provider;

namespace Infragistics.Win.UltraWinToolbars
{
    internal class ToolbarCloseButtonTool : ButtonTool
    {
        /// <summary>
        /// The toolbar this button hides; clones are built for the same owner.
        /// </summary>
        private UltraToolbar owner;

        internal ToolbarCloseButtonTool(UltraToolbar owner)
            : base(null)
        {
            this.owner = owner;
            // Registers the tool in the owner's tool collection and makes it its own root tool, so
            // the tool works without being added to the manager's shared tools.
            this.OnAddedToCollection(owner.Tools);
            this.SharedProps.InternalSetRootTool(this);
            // A fixed priority value for this tool's shared properties.
            this.SharedProps.Priority = 1000;
        }

        protected internal override Size CalculateLogicalSizeOfToolInstance()
        {
            // Inside menus or the application menu area the base sizing applies; elsewhere a fixed
            // glyph size is used.
            if (this.OwnerIsMenuInternal || this.OwnerIsApplicationMenuArea)
            {
                return base.CalculateLogicalSizeOfToolInstance();
            }
            else
            {
                UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

                if (toolbarsManager != null)
                {
                    if (toolbarsManager.TouchMetricsEnabledResolved)
                    {
                        // Touch metrics win over the toolbar style, so a touch-enabled Office2000
                        // manager still gets ImageSizeTouchSmall.
                        return toolbarsManager.ImageSizeTouchSmall;
                    }

                    if (toolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                    {
                        // Office2000 style uses a 16x14 glyph; every other case, including a
                        // missing manager, falls through to 16x16.
                        return new Size(16, 14);
                    }
                }

                return new Size(16, 16);
            }
        }

        protected internal override ToolBase Clone(bool cloneNewInstance)
        {
            // The clone is built for the same owner and then takes this tool's settings through
            // InitializeFrom.
            ToolbarCloseButtonTool newTool = new ToolbarCloseButtonTool(this.owner);
            newTool.InitializeFrom(this, cloneNewInstance);
            return newTool;
        }

        protected internal override ColorMap[] GetColorRemapTable(object image, bool isOnToolbar, bool isHotTracked)
        {
            ColorMap[] map = new ColorMap[1];
            map[0] = new ColorMap();

            Color toolForecolor;
            // The colour that replaces magenta depends on the style: the Vista colour table's tool
            // foreground for WindowsVista, otherwise the system control-text colour. It is then
            // adjusted by GetImageMappingColor for toolbar placement and hot tracking.
            if (this.ToolbarsManager.StyleResolved == ToolbarStyle.WindowsVista)
            {
                toolForecolor = WindowsVistaColorTable.Colors.ToolForecolor;
            }
            else
            {
                toolForecolor = SystemColors.ControlText;
            }

            map[0].NewColor = this.GetImageMappingColor(isOnToolbar, false, isHotTracked, toolForecolor);
            map[0].OldColor = Color.Magenta;
            return map;
        }

        internal override string DefaultToolTipText
        {
            get { return UltraToolbarsManager.ToolbarCloseButtonToolTipText; }
        }

        internal override bool IsVisibleOnToolbar(UltraToolbarBase toolbar)
        {
            // Hidden on any toolbar that has no owning task pane toolbar, and on null.
            return toolbar != null && toolbar.OwningTaskPaneToolbar != null;
        }

        protected internal override void OnShortcutKeyPressed()
        {
            // The shortcut key has the same effect as a click.
            this.OnToolClick();
        }

        protected internal override void OnToolClick()
        {
            // Clicking only hides the owner; the tool itself is not removed.
            this.owner.Visible = false;
        }

        protected override void ResolveAppearancePhase(ref ResolveAppearancePhaseInfo phaseInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (phaseInfo.Phase == AppearanceResolutionPhase.Tool)
            {
                ResolutionOrderInfo order = phaseInfo.ResolutionOrder;

                // When the resolution order puts the style first, the UI role gets the first
                // chance to supply the image for the normal state.
                if(order.UseStyleBefore)
                {
                    phaseInfo.UIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal, AppearancePropFlags.Image);
                }

                if ((requestedProps & AppearancePropFlags.Image) == AppearancePropFlags.Image)
                {
                    // If no image was resolved yet, the manager's close-window bitmap is used and
                    // the Image flag is cleared, so the base resolution and later phases keep it.
                    appearance.Image = phaseInfo.Manager.CloseWindowBitmap;
                    requestedProps &= ~AppearancePropFlags.Image;
                }

            }

            base.ResolveAppearancePhase(ref phaseInfo,ref appearance, ref requestedProps);
        }

        public override UIRole UIRoleOnToolbars
        {
            get { return StyleUtils.GetRole(this.ToolbarsManagerInControl, StyleUtils.Role.ToolbarCloseButton); }
        }

        protected override ToolBase.ToolBaseUiaProviderStub CreateUIAutomationStub()
        {
            return new ToolbarCloseButtonTool.ToolbarCloseButtonToolUiaProviderStub(this);
        }

        #region Nested type: ToolbarCloseButtonToolUiaProviderStub

        public class ToolbarCloseButtonToolUiaProviderStub : ButtonTool.ButtonToolUiaProviderStub
        {
            internal ToolbarCloseButtonToolUiaProviderStub(ToolbarCloseButtonTool tool)
                : base(tool)
            {
            }

            protected override string CreateAutomationId()
            {
                // A fixed automation id, so every close button exposes the same id.
                return "Close Button";
            }

            public override IRawElementProviderFragment GetParent()
            {
                // Reports the task pane toolbar as the automation parent.
                return ((IProvideUIAutomation)this.TaskPaneToolbar).UIAutomationProvider;
            }

            internal UltraTaskPaneToolbar TaskPaneToolbar
            {
                get
                {
                    return this.Tool.OwningToolbarBase as UltraTaskPaneToolbar;
                }
            }
        }

        #endregion //ToolbarCloseButtonToolUiaProviderStub
    }
}
