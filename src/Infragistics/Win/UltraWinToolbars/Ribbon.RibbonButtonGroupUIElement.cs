/*
 * Draws and lays out a ribbon button group as one UI element whose look depends on the toolbars
 * manager's resolved style. The element finds that manager through its control element, and each
 * style-dependent member falls back to a plain default when that lookup yields null. Under
 * Office2007, Office2010 and Office2013 outside high contrast, BorderStyle, ClipSelf and Region
 * all switch together to a rounded shape, so painting, clipping and the element's region agree.
 * InitAppearance fills in per-style gradient and border colors for any property still unset, and
 * PositionChildElements hands child layout to the ButtonGroupLayoutItem given at construction or
 * later through Initialize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Since we cannot modify the border style of existing base elements, we need to create a new
    /// derived class for the rounded border functionality that we have for button groups in the
    /// new ribbon. This way we can modify the border style and react to the needed draw events.
    /// </summary>
    public class RibbonButtonGroupUIElement : UIElement
    {
        /// <summary>
        /// Source of the group name and of child layout; when it is null, ButtonGroup returns null,
        /// HasOnlyButtons returns true and GetContext falls back to the base lookup.
        /// </summary>
        private ButtonGroupLayoutItem layoutItem;

        internal RibbonButtonGroupUIElement(UIElement parent, ButtonGroupLayoutItem layoutItem)
            : base(parent)
        {
            this.Initialize(layoutItem);
        }

        public string ButtonGroup
        {
            // Null both when there is no layout item and when the layout item has no group name;
            // ContinueDescendantSearch compares tools against this value and GetContext returns
            // it.
            get { return this.layoutItem != null ? this.layoutItem.ButtonGroup : null; }
        }

        private MicrosoftColorTable ColorTable
        {
            get
            {
                // This can happen when we release references in our chain
                UltraToolbarsManager manager = this.ToolbarsManager;
                // A null table here makes InitAppearance fall back to Color.Black for the border
                // in styles that have no button-group color table of their own.
                return manager != null ? manager.MSColors : null;
            }
        }

        internal bool HasOnlyButtons
        {
            get
            {
                // This can happen when we release references in our chain
                if (this.layoutItem == null) return true;
                return this.layoutItem.HasOnlyButtons;
            }
        }

        internal bool IsOffice2007
        {
            get
            {
                // This can happen when we release references in our chain
                UltraToolbarsManager manager = this.ToolbarsManager;
                return manager != null ? manager.StyleResolved == ToolbarStyle.Office2007 : false;
            }
        }

        private bool ShouldDrawRoundedBorders
        {
            // High contrast is checked before the style, so it overrides every style: the element
            // then keeps a Solid border, the base clipping and the base region.
            get
            {
                // Rounded borders are not drawn in high contrast mode.
                if (Utilities.IsHighContrast)
                    return false;

                UltraToolbarsManager manager = this.ToolbarsManager;
                if (manager != null)
                {
                    // Only these three styles get rounded corners; ScenicRibbon, any other style,
                    // and a missing manager all fall through to false.
                    switch (manager.StyleResolved)
                    {
                        case ToolbarStyle.Office2007:
                        case ToolbarStyle.Office2010:
                        case ToolbarStyle.Office2013:
                            return true;
                    } // switch
                }

                return false;
            }
        }

        private UltraToolbarsManager ToolbarsManager
        {
            get
            {
                // Null when the element is not attached to a control element, and also when the
                // owning control is not an UltraToolbarsManager; callers treat both cases as
                // having no manager.
                if (this.ControlElement == null)
                    return null;

                return this.ControlElement.UltraControl as UltraToolbarsManager;
            }
        }

        /// <summary>
        /// Only swaps the layout item; nothing is laid out again here, and PositionChildElements
        /// uses the new item on its next call.
        /// </summary>
        internal void Initialize(ButtonGroupLayoutItem layoutItem)
        {
            this.layoutItem = layoutItem;
        }

        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // This will give us rounded corners on all edges. We'll treat the rounded corner 
                // as an additional clipping for our elements.
                if (this.ShouldDrawRoundedBorders)
                    return UIElementBorderStyle.Rounded1;

                // Solid covers high contrast and every style without rounded corners; DrawBorders
                // passes this value to the generic border drawing whenever it skips the Office2007
                // path.
                return UIElementBorderStyle.Solid;
            }
        }

        protected override bool ClipSelf
        {
            get
            {
                // Self-clipping is forced on exactly when Region returns the rounded region, so
                // child content is cut at the rounded corners; otherwise the base decides.
                if (this.ShouldDrawRoundedBorders)
                    return true;

                return base.ClipSelf;
            }
        }

        /// <summary>
        /// Stops the descendant search as soon as any context is a tool outside this group.
        /// Example: with ButtonGroup "G", contexts holding a non-tool object and a tool whose
        /// InstanceProps.ButtonGroup is "G" continue the search, while a tool with no instance
        /// props or with group "H" stops it. A null array and non-tool contexts never stop it.
        /// </summary>
        protected override bool ContinueDescendantSearch(Type type, object[] contexts)
        {
            // We want to keep searching as long as our child elements are either not a ToolBase 
            // or are one that all belong to the same button group.
            if (contexts != null)
            {
                for (int i = 0; i < contexts.Length; i++)
                {
                    if (contexts[i] is ToolBase)
                    {
                        ToolBase tool = (ToolBase)contexts[i];
                        // HasInstanceProps is tested before InstanceProps is read; a tool without
                        // instance props counts as outside the group even when ButtonGroup is
                        // null.
                        if (tool.HasInstanceProps == false || tool.InstanceProps.ButtonGroup != this.ButtonGroup)
                            return false;
                    }
                }
            }

            return true;
        }

        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // The Office2007 rounded border goes through a dedicated routine with an outer
            // two-color border and a fixed inner color, then returns so none of the generic
            // drawing below runs. In high contrast this branch is skipped and the generic border
            // is drawn with a Solid style.
            if (this.IsOffice2007 && this.ShouldDrawRoundedBorders)
            {
                // Unless an app style or appearance set them first, these two colors are the
                // Office2007 button-group border colors filled in by InitAppearance.
                Color borderColor = drawParams.AppearanceData.BorderColor;
                Color borderColor2 = drawParams.AppearanceData.BorderColor2;
                Color borderInnerColor = Office2007ColorTable.Colors.ButtonGroupBorderInner;

                DrawUtility.DrawOffice2007RibbonButtonBorders(ref drawParams, Corners.All,
                    borderColor, borderColor2, borderInnerColor);

                return;
            }

            drawParams.DrawBorders(this.BorderStyle, System.Windows.Forms.Border3DSide.All);

            UltraToolbarsManager manager = this.ToolbarsManager;
            // The outer border is already drawn at this point; a missing manager only skips the
            // extra inner highlight line.
            if (manager == null)
                return;

            // Draws lighter line on inner rect to give more 3D feel
            if (manager.StyleResolved == ToolbarStyle.ScenicRibbon)
            {
                // DrawRectangle covers Width+1 by Height+1 pixels, so for a Rect of (0,0,40,20)
                // the rectangle (1,1,37,17) is outlined from x 1 to 38 and y 1 to 18, one pixel
                // inside the outer border on every side.
                Rectangle lightBorderRect = new Rectangle(this.Rect.X + 1, this.Rect.Y + 1,
                    this.Rect.Width - 3, this.Rect.Height - 3);
                Pen pen = drawParams.GetPen(DrawCache.PenType.Solid, 
                    ScenicRibbonColorTable.Colors.ButtonGroupSeparatorLight);
                drawParams.Graphics.DrawRectangle(pen, lightBorderRect);
                return;
            }

            // Draws lighter line on inner rect to give more 3D feel
            if (manager.StyleResolved == ToolbarStyle.Office2010)
            {
                Rectangle lightBorderRect = new Rectangle(this.Rect.X, this.Rect.Y,
                    this.Rect.Width - 3, this.Rect.Height);
                Pen pen = drawParams.GetPen(DrawCache.PenType.Solid,
                    Office2010ColorTable.Colors.ButtonGroupSeparatorLight);
                drawParams.Graphics.DrawRectangle(pen, lightBorderRect);
                return;
            }
        }

        public override object GetContext(Type type, bool checkParentElementContexts)
        {
            // type.IsAssignableFrom(typeof(string)) is true for string and for its base types such
            // as object, so a request for typeof(object) also gets the group name, even when that
            // name is null.
            if (type != null && this.layoutItem != null)
            {
                // Return a string.
                if (type.IsAssignableFrom(typeof(string)))
                {
                    return this.layoutItem.ButtonGroup;
                }
            }

            return base.GetContext(type, checkParentElementContexts);
        }

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraToolbarsManager manager = this.ToolbarsManager;
            if (manager == null)
            {
                // Without a manager no role or style defaults apply and every requested property
                // is left to the base resolution.
                base.InitAppearance(ref appearance, ref requestedProps);
                return;
            }

            ResolutionOrderInfo resInfo = StyleUtils.GetResolutionOrder(manager);
            UIRole role = this.UIRole;

            // App-style role values are resolved first, when the resolution order calls for the
            // style before or after, so they count as set and the hard-coded style defaults below
            // do not overwrite them.
            if (role != null)
            {
                if (resInfo.UseStyleBefore || resInfo.UseStyleAfter)
                {
                    role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
                }
            }

            // Each block below fills a property only if it was requested and is still unset, then
            // clears its request bit; XOR clears it because the bit is known to be set, so
            // base.InitAppearance at the end does not resolve that property again. Office2007 is
            // the only style here that also supplies BorderColor2, which the rounded path in
            // DrawBorders reads.
            if (manager.StyleResolved == ToolbarStyle.Office2007)
            {
                if ((requestedProps & AppearancePropFlags.BackColor) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = Office2007ColorTable.Colors.ButtonGroupGradientDark;
                    requestedProps ^= AppearancePropFlags.BackColor;
                }

                if ((requestedProps & AppearancePropFlags.BackColor2) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                {
                    appearance.BackColor2 = Office2007ColorTable.Colors.ButtonGroupGradientLight;
                    requestedProps ^= AppearancePropFlags.BackColor2;
                }

                if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                {
                    // Office2007 and ScenicRibbon use this glass gradient; Office2010 and
                    // Office2013 below use a plain vertical gradient instead.
                    appearance.BackGradientStyle = GradientStyle.GlassTop37;
                    requestedProps ^= AppearancePropFlags.BackGradientStyle;
                }

                if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                {
                    appearance.BorderColor = Office2007ColorTable.Colors.ButtonGroupBorderColor;
                    requestedProps ^= AppearancePropFlags.BorderColor;
                }

                if ((requestedProps & AppearancePropFlags.BorderColor2) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                {
                    appearance.BorderColor2 = Office2007ColorTable.Colors.ButtonGroupBorderColor2;
                    requestedProps ^= AppearancePropFlags.BorderColor2;
                }
            }
            else if (manager.StyleResolved == ToolbarStyle.ScenicRibbon)
            {
                if ((requestedProps & AppearancePropFlags.BackColor) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = ScenicRibbonColorTable.Colors.ButtonGroupGradientDark;
                    requestedProps ^= AppearancePropFlags.BackColor;
                }

                if ((requestedProps & AppearancePropFlags.BackColor2) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                {
                    appearance.BackColor2 = ScenicRibbonColorTable.Colors.ButtonGroupGradientLight;
                    requestedProps ^= AppearancePropFlags.BackColor2;
                }

                if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                {
                    appearance.BackGradientStyle = GradientStyle.GlassTop37;
                    requestedProps ^= AppearancePropFlags.BackGradientStyle;
                }

                if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                {
                    appearance.BorderColor = ScenicRibbonColorTable.Colors.ButtonGroupBorderColor;
                    requestedProps ^= AppearancePropFlags.BorderColor;
                }
            }
            else if (manager.StyleResolved == ToolbarStyle.Office2010)
            {
                if ((requestedProps & AppearancePropFlags.BackColor) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = Office2010ColorTable.Colors.ButtonGroupGradientDark;
                    requestedProps ^= AppearancePropFlags.BackColor;
                }

                if ((requestedProps & AppearancePropFlags.BackColor2) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                {
                    appearance.BackColor2 = Office2010ColorTable.Colors.ButtonGroupGradientLight;
                    requestedProps ^= AppearancePropFlags.BackColor2;
                }

                if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                {
                    appearance.BackGradientStyle = GradientStyle.Vertical;
                    requestedProps ^= AppearancePropFlags.BackGradientStyle;
                }

                if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                {
                    appearance.BorderColor = Office2010ColorTable.Colors.ButtonGroupBorderColor;
                    requestedProps ^= AppearancePropFlags.BorderColor;
                }
            }
            else if (manager.StyleResolved == ToolbarStyle.Office2013)
            {
                if ((requestedProps & AppearancePropFlags.BackColor) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = Office2013ColorTable.Colors.ButtonGroupGradientDark;
                    requestedProps ^= AppearancePropFlags.BackColor;
                }

                if ((requestedProps & AppearancePropFlags.BackColor2) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                {
                    appearance.BackColor2 = Office2013ColorTable.Colors.ButtonGroupGradientLight;
                    requestedProps ^= AppearancePropFlags.BackColor2;
                }

                if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                {
                    appearance.BackGradientStyle = GradientStyle.Vertical;
                    requestedProps ^= AppearancePropFlags.BackGradientStyle;
                }

                if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                {
                    appearance.BorderColor = Office2013ColorTable.Colors.ButtonGroupBorderColor;
                    requestedProps ^= AppearancePropFlags.BorderColor;
                }
            }
            else
            {
                // Styles without a button-group color table only get a border color, the manager's
                // ToolBorder or black when no color table is available; back colors are left to
                // the base.
                MicrosoftColorTable colorTable = this.ColorTable;
                if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && 
                    false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                {
                    appearance.BorderColor = colorTable == null ? Color.Black : colorTable.ToolBorder;
                    requestedProps ^= AppearancePropFlags.BorderColor;
                }
            }

            // Runs last, so it only resolves the properties still requested after the role and the
            // style defaults.
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        protected override void PositionChildElements()
        {
            // The current children are copied into a new list and the collection is cleared before
            // LayoutContainer runs, so the children this element ends up with are whatever that
            // call puts there; the old children are passed along in the copy, or null when there
            // were none.
            System.Collections.ArrayList childElements = this.childElementsCollection != null ? new System.Collections.ArrayList( this.childElementsCollection ) : null;
            this.childElementsCollection = null;
            Rectangle rect = this.Rect;
            this.layoutItem.LayoutContainer(rect, this, childElements);
        }

        public override System.Drawing.Region Region
        {
            get
            {
                // Built from the same rounded border style that BorderStyle returns, so the region
                // matches the drawn corners and the clipping turned on by ClipSelf.
                if (this.ShouldDrawRoundedBorders)
                    return DrawUtility.CreateBorderRegion(this.Rect, this.BorderStyle);

                return base.Region;
            }
        }

        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManager;
                // Without a manager there is no role, which also skips the role resolution step in
                // InitAppearance.
                if (manager == null)
                    return null;

                return StyleUtils.GetRole(manager, StyleUtils.Role.RibbonGroupItemButtonGroup);
            }
        }
    }
}
