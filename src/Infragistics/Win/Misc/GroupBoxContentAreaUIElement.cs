using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// The UI Element for the content area of a <see cref="UltraGroupBox"/>.
    /// </summary>
    public class GroupBoxContentAreaUIElement : UIElement
    {
        /// <summary>
        /// Both cached children are dropped in PositionChildElements, so a fresh pair is created on
        /// every layout pass.
        /// </summary>
        private GroupBoxContentAreaBackgroundUIElement groupBoxContentAreaBackgroundUIElement;
        private GroupBoxContentAreaBorderUIElement groupBoxContentAreaBorderUIElement;

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupBoxContentAreaUIElement"/> class.
        /// </summary>
        /// <param name="parent">Parent element.</param>
        public GroupBoxContentAreaUIElement(UIElement parent) : base(parent)
        {
        }

        /// <summary>
        /// Gets the <see cref="UltraGroupBox"/> this element is bound to.
        /// </summary>
        public UltraGroupBox GroupBox
        {
            get
            {
                // This assumes the parent is an UltraGroupBoxUIElement; any other parent makes the
                // cast null and this line throws.
                return (this.Parent as UltraGroupBoxUIElement).GroupBox;
            }
        }

        /// <summary>
        /// Gets the UI role for this element.
        /// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get { return StyleUtils.GetRole( this.GroupBox, StyleUtils.Role.UltraGroupBoxContentArea ); }
		}

        internal GroupBoxContentAreaBackgroundUIElement BackgroundElem
        {
            get
            {
                if (this.groupBoxContentAreaBackgroundUIElement == null)
                {
                    this.groupBoxContentAreaBackgroundUIElement = new GroupBoxContentAreaBackgroundUIElement(this);
                }
                return this.groupBoxContentAreaBackgroundUIElement;
            }
        }

        internal GroupBoxContentAreaBorderUIElement BorderElem
        {
            get
            {
                if (this.groupBoxContentAreaBorderUIElement == null)
                {
                    this.groupBoxContentAreaBorderUIElement = new GroupBoxContentAreaBorderUIElement(this);
                }
                return this.groupBoxContentAreaBorderUIElement;
            }
        }

        // The BackgroundUIElement for the UltraGroupBoxContentArea is just inset by the borders of the UltraGroupBox
        private Rectangle BackgroundElementRect
        {
            get
            {
                Rectangle wrappingRect = this.RectInsideBorders;

                // With no group box there is no border style to resolve, so only the generic
                // border inset is applied.
                if (this.GroupBox == null)
                    return wrappingRect;

                GroupBoxBorderStyle borderStyleResolved = this.GroupBox.BorderStyleResolved;

                // Any valid Border style should have a border thickness of 1
                // So exclude the 1 pixel border if the border style is not none.
                if (borderStyleResolved != GroupBoxBorderStyle.None)
                    wrappingRect.Inflate(-1, -1);

                // Inset and RaisedInset have an additional border thickness of 2
                // So exclude the 2 pixel border if the border style is Inset or RaisedInset
                if ((borderStyleResolved == GroupBoxBorderStyle.RectangularInset) ||
                    (borderStyleResolved == GroupBoxBorderStyle.RectangularRaised))
                    wrappingRect.Inflate(-2, -2);

                return wrappingRect;
            }
        }

        #region DrawImageBackground

        /// <summary>
        /// Left empty so the content area never paints an image background over what the inner
        /// background element draws.
        /// </summary>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            // Do nothing
        }

        #endregion // DrawImageBackground

        #region InitAppearance

        /// <summary>
        /// Initializes the appearance using the content area appearance of the GroupBox
        /// </summary>
        /// <param name="appearance">appearance structure to fill</param>
        /// <param name="requestedProps">requested properties to resolve</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.GroupBox.ResolveContentAreaAppearance(ref appearance, ref requestedProps);

            // We should never paint the background, so make it transparent as well.
            appearance.BackColor = Color.Transparent;
            appearance.BackColor2 = Color.Transparent;
            appearance.BackColorDisabled = Color.Transparent;
            appearance.BackColorDisabled2 = Color.Transparent;

            requestedProps &= ~AppearancePropFlags.BackColor;
            requestedProps &= ~AppearancePropFlags.BackHatchStyle;
            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            requestedProps &= ~AppearancePropFlags.BackGradientAlignment;
        }

        #endregion // InitAppearance

        #region PositionChildElements

        /// <summary>
        /// Positions child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            this.ChildElements.Clear();

            this.groupBoxContentAreaBackgroundUIElement = null;
            this.groupBoxContentAreaBorderUIElement = null;

            // A missing group box is treated as expanded, so the background is still laid out.
            bool groupBoxIsExpanded = this.GroupBox != null ? this.GroupBox.IsExpanded : true;

            // When collapsed, only the border is added and no background fills the content area.
            if (groupBoxIsExpanded)
            {
                this.BackgroundElem.Rect = this.BackgroundElementRect;
                this.ChildElements.Add(this.BackgroundElem);
            }

            // The border covers the full rect, while the background sits inside the border inset.
            this.BorderElem.Rect = this.Rect;
            this.ChildElements.Add(this.BorderElem);
        }
        #endregion //PositionChildElements
    }
}
