/*
 * Draws the ascending or descending sort arrow inside a tree column header. The header creates or
 * reuses this element, calls Initialize with the column's sort type and then sets its Rect.
 * Appearance is resolved through the tree's application-styling role for the current direction,
 * with fixed back and border colors as fallbacks. When that appearance supplies an image,
 * PositionChildElements hosts it in a child ImageUIElement and the base foreground drawing shows
 * it. Otherwise DrawForeground paints the arrow itself with IndicatorRenderer, sized from the
 * column's header metrics.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// The sort indicator element..
    /// </summary>
    public class SortIndicatorUIElement : UIElement
    {
        /// <summary>
        /// Only Ascending or Descending is ever stored here, because Initialize folds every other
        /// value into Descending.
        /// </summary>
        private SortType sortType = SortType.Ascending;

        public SortIndicatorUIElement(UltraTreeNodeColumnHeaderUIElement parent, SortType sortType) : base(parent)
        { this.Initialize(sortType); }

        /// <summary>
        /// Public so that an existing element can be re-targeted when the header reuses it, which
        /// makes a changed direction take effect without a new element. SortType.None, for example,
        /// is stored as Descending.
        /// </summary>
        public void Initialize(SortType sortType)
        {
            this.sortType = sortType == SortType.Ascending ? SortType.Ascending : SortType.Descending;
        }

        /// <summary>
        /// Border, back color and image background are suppressed, so only the foreground arrow or
        /// image paints over the header.
        /// </summary>
        protected override void DrawBorders(ref UIElementDrawParams drawParams) { }
        protected override void DrawBackColor(ref UIElementDrawParams drawParams) { }
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams) { }

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Passes the direction-specific UIRole, so ascending and descending indicators can be
            // styled separately.
            this.ResolveAppearance(ref appearance, ref requestedProps, this.UIRole);
        }

        protected override void PositionChildElements()
        {
            // Lets see if we have an image
            //
            AppearanceData appData = new AppearanceData();
            // Only the image is requested, because the image alone decides whether a child element
            // is needed.
            AppearancePropFlags requestedProps = AppearancePropFlags.Image;
            this.InitAppearance(ref appData, ref requestedProps);

            Image image = appData.Image as Image;
            // With no image the method returns before the child collection is touched, and
            // DrawForeground then paints the arrow directly.
            if (image == null)
                return;

            // Old children are detached so that an existing ImageUIElement can be pulled out and
            // reused. Anything not re-added is dropped.
            UIElementsCollection oldElements = this.ChildElements;
            childElementsCollection = null;

            ImageUIElement imageElement = UIElement.ExtractExistingElement((ArrayList)oldElements,
                typeof(ImageUIElement), true) as ImageUIElement;

            if (imageElement == null)
                imageElement = new ImageUIElement(this, image);
            else
                imageElement.Image = image;

            imageElement.Rect = this.RectInsideBorders;

            this.ChildElements.Add(imageElement);
        }

        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            // This mirrors PositionChildElements: with an image, the base call draws it through
            // the child element; without one, the arrow is painted here.
            if (null == drawParams.AppearanceData.Image)
            {
                Rectangle rect = drawParams.ElementDrawingRect;
                bool up = this.sortType == SortType.Ascending;

                UltraTreeNodeColumn column = this.GetContext(typeof(UltraTreeNodeColumn)) as UltraTreeNodeColumn;
                // Metrics come from the column found through GetContext, which the parent header
                // answers. The static HeaderMetrics defaults apply when no column is found.
                Size siSize = column != null ?
                                column.Metrics.HeaderMetrics.SortIndicatorSize :
                                HeaderMetrics.sortIndicatorSize;

                Size siPadding = column != null ?
                                    column.Metrics.HeaderMetrics.SortIndicatorPadding :
                                    HeaderMetrics.sortIndicatorPadding;

                // The arrow is right-aligned and vertically centred, then moved left by the
                // padding width. Example: the header makes this element 12 pixels wide at X 88 for
                // an 8-pixel arrow with 2-pixel padding. Right alignment puts the arrow at 92 and
                // the shift moves it to 90, leaving 2 pixels on each side.
                Rectangle siRect = rect;
                siRect.Size = siSize;
                DrawUtility.AdjustHAlign(HAlign.Right, ref siRect, rect);
                DrawUtility.AdjustVAlign(VAlign.Middle, ref siRect, rect);
                siRect.X -= siPadding.Width;

                // The resolved fore color is used when one is set, black otherwise.
                Color color = drawParams.AppearanceData.HasPropertyBeenSet(
                                AppearancePropFlags.ForeColor) ?
                                    drawParams.AppearanceData.ForeColor : Color.Black;

                IndicatorRenderer.DrawSortIndicator(ref drawParams, up, siRect, color);
            }
            else
            {
                base.DrawForeground(ref drawParams);
            }
        }

        public override Infragistics.Win.AppStyling.UIRole UIRole  //  if there is no UltraTreeRole, we return null
        {
            get
            {
                UltraTree tree = this.Control as UltraTree;
                UltraTreeRole treeRole = null == tree ? null : tree.ComponentRole as UltraTreeRole;

                // The role depends on the direction, so each arrow can be styled on its own. Null
                // is returned when the control has no UltraTreeRole.
                UltraTreeApplicationStylingRole stylingRole = (this.sortType == SortType.Ascending) ? UltraTreeApplicationStylingRole.SortIndicatorAscending :
                                                ((this.sortType == SortType.Descending) ? UltraTreeApplicationStylingRole.SortIndicatorDescending : UltraTreeApplicationStylingRole.SortIndicator);

                return null == treeRole ? null : treeRole.GetRole(UltraTreeRoleInfo.ToInteger(stylingRole));
            }
        }

        internal void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags flags, Infragistics.Win.AppStyling.UIRole role)
        {
            UltraTree tree = this.Control as UltraTree;
            UltraTreeRole treeRole = null == tree ? null : tree.ComponentRole as UltraTreeRole;
            // Without a tree role, resolution is control-only and the style lookup below is
            // skipped.
            Infragistics.Win.AppStyling.ResolutionOrderInfo orderInfo = treeRole == null ? new Infragistics.Win.AppStyling.ResolutionOrderInfo(Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly) : treeRole.GetResolutionOrderInfo();
            if (orderInfo.UseStyleBefore || orderInfo.UseStyleAfter)
            {
                ApplicationStylingUtilities.ResolveAppearance(role, Infragistics.Win.AppStyling.RoleState.Normal, ref appearance, ref flags);
            }

            // After any style step, back color falls back to ControlDark and border color to Black
            // whenever TreeUtils.ShouldResolve returns true for them.
            if (TreeUtils.ShouldResolve(AppearancePropFlags.BackColor, ref appearance, ref flags, true))
                appearance.BackColor = SystemColors.ControlDark;
            if (TreeUtils.ShouldResolve(AppearancePropFlags.BorderColor, ref appearance, ref flags, true))
                appearance.BorderColor = Color.Black;
        }

        /// <summary>
        /// Returns the SortType
        /// </summary>
        internal SortType SortType
        {
            get { return this.sortType; }
        }
    }
}
