/*
 * Draws the backstage header band. Its appearance comes entirely from the ApplicationMenu2010
 * found through the element context. Its border is one horizontal line along the bottom edge,
 * shaded from BorderColor to BorderColor2. The owning element caches an instance and re-parents it
 * with SetParentInternal on each layout pass.
 */
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.UltraWinToolbars;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// BackStageHeaderUIElement.
    /// </summary>
    public class BackStageHeaderUIElement : UIElement
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent"></param>
        internal BackStageHeaderUIElement(UIElement parent)
            : base(parent)
        {
        }
        #endregion //Constructor
     
        #region BorderStyle
        /// <summary>
        /// Solid style together with a Bottom-only side tells the base element that only the bottom
        /// border exists; DrawBorders below paints it.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.Solid;
            }
        }
        #endregion

        #region BorderSides
        public override Border3DSide BorderSides
        {
            get
            {
                return Border3DSide.Bottom;
            }
        }
        #endregion

        #region DrawBorders
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            Rectangle borderRect = this.Rect;
            // Rect.Bottom is exclusive, so Bottom - 1 puts the line on the last pixel row inside
            // the element. The end point stops two pixels short of the right edge, and the
            // gradient spans the same two points, so BorderColor is at the left end and
            // BorderColor2 at the right.
            Point startPoint = new Point(borderRect.Left, borderRect.Bottom - 1);
            Point endPoint = new Point(borderRect.Right - 2, borderRect.Bottom - 1);
            
            using (var brush = new LinearGradientBrush(startPoint, endPoint, drawParams.AppearanceData.BorderColor, drawParams.AppearanceData.BorderColor2))
            {
                using (var pen = new Pen(brush))
                {
                    drawParams.Graphics.DrawLine(pen, startPoint, endPoint);
                }
            }
        }
        #endregion //DrawBorders

        #region InitAppearance
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Base InitAppearance is not called, so the menu's header resolution is the only
            // source of the header appearance.
            this.ApplicationMenu2010.ResolveHeaderAppearance(ref appearance, ref requestedProps);
        }
        #endregion //InitAppearance

        #region ApplicationMenu2010
        public ApplicationMenu2010 ApplicationMenu2010
        {
            // An explicit cast: a null context passes through as null, while a context of another
            // type throws InvalidCastException.
            get { return (ApplicationMenu2010)this.GetContext(typeof(ApplicationMenu2010)); }
        }
        #endregion

        #region SetParentInternal

        internal void SetParentInternal(UIElement parent)
        {
            this.SetParent(parent);
        }
        #endregion //SetParentInternal
    }
}
