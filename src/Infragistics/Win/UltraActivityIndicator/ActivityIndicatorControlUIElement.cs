/*
 * Builds the root element of an activity indicator control. Each layout pass fills the control's
 * client area with one marquee child element. When themes are off and the control has text, a text
 * element is added on top of it. The indicator info object is shared between this element and the
 * marquee child: the first layout pass adopts the info the child creates, and later passes hand
 * the existing info to any new child. Appearance for this element is taken from that info first,
 * and the base class fills only what is left.
 */
namespace Infragistics.Win.UltraActivityIndicator
{
    public class ActivityIndicatorControlUIElement : ControlUIElementBase
    {
        private ActivityIndicatorInfoBase activityIndicatorInfo;
        private Infragistics.Win.AppStyling.UIRoleCache roleCache;
        public ActivityIndicatorControlUIElement(System.Windows.Forms.Control control, IUltraControl ultraControl) : base(control, ultraControl)
        {
        }
        /// <summary>
        /// ResolveAppearance clears each flag it satisfies from requestedProps, so the base call
        /// only fills properties the info left unset; when themed, the info is skipped entirely.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (!this.ActivityIndicatorInfo.IsUsingThemes)
            {
                this.ActivityIndicatorInfo.ResolveAppearance(ref appearance, ref requestedProps);
            }
            base.InitAppearance(ref appearance, ref requestedProps);
        }
        protected override void OnDispose()
        {
            // The info is released here because this element holds it and passes it to each
            // marquee child it creates.
            if (activityIndicatorInfo != null)
            {
                activityIndicatorInfo.Dispose();
                activityIndicatorInfo = null;
            }
            base.OnDispose();
        }
        protected override void PositionChildElements()
        {
            this.rectValue = this.Control.ClientRectangle;
            ActivityIndicatorUIElementBase aIUIE = null;
            UIElementsCollection children = this.ChildElements;
            // The previous children stay reachable through the local children variable, so
            // existing marquee and text elements can be extracted and reused rather than rebuilt
            // on every pass.
            childElementsCollection = null;
            aIUIE = UIElement.ExtractExistingElement(children, typeof(MarqueeIndicatorUIElement), true) as ActivityIndicatorUIElementBase;
            if (aIUIE == null)
            {
                // On the first pass there is no info yet, so the new child creates one and this
                // element adopts it; on later passes the existing info is reused so its settings
                // survive recreating the child.
                if (this.activityIndicatorInfo == null)
                {
                    aIUIE = new MarqueeIndicatorUIElement(this);
                    this.ActivityIndicatorInfo = aIUIE.ActivityIndicatorInfo;
                }
                else
                {
                    aIUIE = new MarqueeIndicatorUIElement(this.activityIndicatorInfo as MarqueeActivityIndicatorInfo, this);
                }
            }
            aIUIE.Rect = this.rectValue;
            this.ChildElements.Add(aIUIE);
            // The overlaid text is drawn only without themes and only for a non-empty resolved
            // text, placed inside the borders so it does not cover them.
            if (!this.ActivityIndicatorInfo.IsUsingThemes)
            {
                string text = this.UltraActivityIndicator.TextResolved;
                if (!System.String.IsNullOrEmpty(text))
                {
                    TextUIElement textUIElem = UIElement.ExtractExistingElement(children, typeof(TextUIElement), true) as TextUIElement;
                    if (textUIElem == null)
                    {
                        textUIElem = new TextUIElement(this, text);
                    }
                    else
                    {
                        textUIElem.Text = text;
                    }
                    textUIElem.Rect = this.RectInsideBorders;
                    this.ChildElements.Add(textUIElem);
                }
            }
        }
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                // The cache is filled on first use, so the role for the name "ActivityIndicator"
                // is looked up once.
                if (roleCache.IsEmpty)
                {
                    roleCache = new Infragistics.Win.AppStyling.UIRoleCache(this, "ActivityIndicator");
                }
                return roleCache.Role;
            }
        }
        internal ActivityIndicatorInfoBase ActivityIndicatorInfo
        {
            get
            {
                // Forcing child verification runs PositionChildElements, which assigns the info on
                // the first pass.
                if (activityIndicatorInfo == null)
                {
                    this.VerifyChildElements();
                }
                return activityIndicatorInfo;
            }
            set
            {
                activityIndicatorInfo = value;
            }
        }
        internal UltraActivityIndicator UltraActivityIndicator
        {
            get
            {
                // Null when the hosting control is not an UltraActivityIndicator.
                return this.Control as UltraActivityIndicator;
            }
        }
    }
}
