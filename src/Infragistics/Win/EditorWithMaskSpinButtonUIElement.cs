/*
 * Lays out and drives a pair of up/down spin buttons inside a masked editor element. The
 * constructor sets the delays and acceleration settings, and ResetSpinButtons builds both buttons,
 * copies those values into them and hooks one shared click handler. On each layout,
 * PositionChildElements splits the inner rectangle between the two buttons, side by side under
 * touch metrics and stacked otherwise, then adds them as children. A click goes through
 * OnElementClick to SpinButtonClick, which spins the EditInfo of the nearest
 * EditorWithMaskEmbeddableUIElement ancestor. CanSpin then recomputes whether each button is
 * enabled.
 */
namespace Infragistics.Win
{
    using System;

    internal class EditorWithMaskSpinButtonUIElement : UIElement
    {
        /// <summary>
        /// Up button; it and buttonDec are disposed and replaced whenever ResetSpinButtons runs, so
        /// outside references to the old instances go stale.
        /// </summary>
        private EditorWithMaskSpinScrollButtonUIElement buttonInc;
        private EditorWithMaskSpinScrollButtonUIElement buttonDec;
        /// <summary>
        /// Created once by ElementClickHandler and reused for both subscribing and unsubscribing
        /// the buttons' ElementClick.
        /// </summary>
        private UIElementEventHandler uiElementEventHandler;
        /// <summary>
        /// Both delays are passed to the button constructors only, so a change takes effect only by
        /// rebuilding the buttons.
        /// </summary>
        private int autoRepeatDelay;
        private int initialDelay;
        private Infragistics.Win.AppStyling.UIRoleCache roleCache;
        private bool accelerationEnabled;
        /// <summary>
        /// These defaults match the constructor's optional parameters.
        /// </summary>
        private int accelerationThreshold = 5;
        private int acceleratedInterval = 1;

        internal EditorWithMaskSpinButtonUIElement(UIElement parent, bool accelerationEnabled = false, int accelerationThreshold = 5, int acceleratedInterval = 1)
            : base(parent)
        {
            // The fields are set before InitializeAccelerationSettings runs, so it sees no change
            // in the delays. With all default arguments nothing differs, it skips the rebuild, and
            // the explicit ResetSpinButtons call below is what creates the buttons. If
            // acceleration is enabled, the buttons are built once there and again here.
            this.initialDelay = 750;
            this.autoRepeatDelay = 150;

            this.InitializeAccelerationSettings(initialDelay, autoRepeatDelay, accelerationEnabled, accelerationThreshold, acceleratedInterval);

            this.ResetSpinButtons();
        }

        /// <summary>
        /// Unhooks and disposes any existing buttons first, so a disposed button can no longer
        /// reach OnElementClick. The new buttons are added to ChildElements only by the next
        /// PositionChildElements.
        /// </summary>
        internal void ResetSpinButtons()
        {
            if (this.buttonDec != null)
            {
                this.buttonDec.ElementClick -= this.ElementClickHandler;
                this.buttonDec.Dispose();
            }
            if (this.buttonInc != null)
            {
                this.buttonInc.ElementClick -= this.ElementClickHandler;
                this.buttonInc.Dispose();
            }

            this.buttonInc = new EditorWithMaskSpinScrollButtonUIElement(this, System.Windows.Forms.ScrollButton.Up, this.autoRepeatDelay, this.initialDelay);
            this.buttonDec = new EditorWithMaskSpinScrollButtonUIElement(this, System.Windows.Forms.ScrollButton.Down, this.autoRepeatDelay, this.initialDelay);

            this.buttonInc.AcceleratedInterval = this.acceleratedInterval;
            this.buttonInc.AccelerationThreshold = this.accelerationThreshold;
            this.buttonInc.AccelerationEnabled = this.accelerationEnabled;

            this.buttonDec.AcceleratedInterval = this.acceleratedInterval;
            this.buttonDec.AccelerationThreshold = this.accelerationThreshold;
            this.buttonDec.AccelerationEnabled = this.accelerationEnabled;

            // Without an EditorWithMaskEmbeddableUIElement ancestor, CanSpin returns false and
            // both buttons start disabled.
            this.buttonInc.Enabled = this.CanSpin(this.buttonInc.Direction);
            this.buttonDec.Enabled = this.CanSpin(this.buttonDec.Direction);

            this.buttonInc.ElementClick += this.ElementClickHandler;
            this.buttonDec.ElementClick += this.ElementClickHandler;
        }

        internal EditorWithMaskEmbeddableUIElement MaskedEditEmbeddableElement
        {
            get { return (EditorWithMaskEmbeddableUIElement)this.GetAncestor(typeof(EditorWithMaskEmbeddableUIElement)); }
        }

        /// <summary>
        /// Right and Up count as forward. While EditInfo exists, EditInfo decides. Otherwise the
        /// answer follows whether the owner reports its context as enabled. With no masked ancestor
        /// the result is false.
        /// </summary>
        internal bool CanSpin(System.Windows.Forms.ScrollButton direction)
        {
            EditorWithMaskEmbeddableUIElement maskedElement = this.MaskedEditEmbeddableElement;
            if (maskedElement != null)
            {
                var ei = maskedElement.EditInfo;
                if (ei != null)
                {
                    bool forward = direction == System.Windows.Forms.ScrollButton.Right || direction == System.Windows.Forms.ScrollButton.Up;
                    return ei.CanSpin(forward);
                }

                if (!maskedElement.Owner.IsEnabled(maskedElement.OwnerContext))
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// In Standard display style, the owner's button style is used if it supplies one;
        /// otherwise the style is resolved from Default, falling back to Button. Office2000 and
        /// each of the later listed display styles give Borderless. Any other display style, a
        /// missing editor or owner, or no masked ancestor gives Button.
        /// </summary>
        internal Infragistics.Win.UIElementButtonStyle ButtonStyle
        {
            get
            {
                EditorWithMaskEmbeddableUIElement maskedElement = this.MaskedEditEmbeddableElement;
                if (maskedElement == null)
                    return Infragistics.Win.UIElementButtonStyle.Button;

                var editor = maskedElement.Editor;
                var owner = maskedElement.Owner;
                var ownerContext = maskedElement.OwnerContext;

                Infragistics.Win.UIElementButtonStyle buttonStyle = Infragistics.Win.UIElementButtonStyle.Button;
                if (editor != null && owner != null)
                {
                    var displayStyle = maskedElement.DisplayStyle;
                    buttonStyle = Infragistics.Win.UIElementButtonStyle.Button;
                    // Only honor ButtonStyle when in standard mode. Otherwise, the DisplayStyle determines the ButtonStyle.
                    if (Infragistics.Win.EmbeddableElementDisplayStyle.Standard == displayStyle)
                    {
                        if (!owner.GetButtonStyle(ownerContext, out buttonStyle))
                            buttonStyle = AppStyling.StyleUtilities.GetResolvedButtonStyle(this, Infragistics.Win.UIElementButtonStyle.Default, Infragistics.Win.UIElementButtonStyle.Button);

                    }
                    else if (Infragistics.Win.EmbeddableElementDisplayStyle.Office2000 == displayStyle)
                        buttonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
                    else if (Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP == displayStyle
                        || Infragistics.Win.EmbeddableElementDisplayStyle.Office2003 == displayStyle
                        || Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005 == displayStyle
                        || Infragistics.Win.EmbeddableElementDisplayStyle.Office2007 == displayStyle
                        || Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista == displayStyle
                        || Infragistics.Win.EmbeddableElementDisplayStyle.ScenicRibbon == displayStyle
                        || Infragistics.Win.EmbeddableElementDisplayStyle.Office2010 == displayStyle
                        || Infragistics.Win.EmbeddableElementDisplayStyle.Office2013 == displayStyle)
                        buttonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
                }

                return buttonStyle;
            }
        }

        /// <summary>
        /// Returns None whatever the button style.
        /// </summary>
        public override Infragistics.Win.UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.None; }
        }

        /// <summary>
        /// True while the mouse is over either button.
        /// </summary>
        internal bool IsHotTracked
        {
            get
            {
                if (this.buttonDec != null && this.buttonDec.IsMouseOver)
                    return true;

                if (this.buttonInc != null && this.buttonInc.IsMouseOver)
                    return true;

                return false;
            }
        }

        protected override void PositionChildElements()
        {
            // Children are cleared and re-added on every layout, so the list holds just the
            // current two buttons, Inc first.
            this.ChildElements.Clear();

            // Get our container's rect minus its borders
            System.Drawing.Rectangle containingRect = this.RectInsideBorders;

            // Get the button style to know how we should position
            Infragistics.Win.UIElementButtonStyle buttonStyle = this.ButtonStyle;
            bool adjustBorders = false;

            // This uses Parent directly, not GetAncestor, so the border adjustment and the
            // Office2013 rounding below apply only when the masked element is the direct parent.
            EditorWithMaskEmbeddableUIElement embeddedElement = this.Parent as EditorWithMaskEmbeddableUIElement;

            // For Flat buttons inside a solid, dashed or dotted parent border, the area grows one
            // pixel above and below (Y-1, Height+2). It also shifts one pixel left when the spin
            // buttons sit on the left, else one pixel right; the width is unchanged.
            if (embeddedElement != null && Infragistics.Win.UIElementButtonStyle.Flat == buttonStyle)
            {
                UIElementBorderStyle borderStyle = embeddedElement.BorderStyle;
                if (UIElementBorderStyle.Solid == borderStyle || UIElementBorderStyle.Dashed == borderStyle || UIElementBorderStyle.Dotted == borderStyle)
                {
                    // Instead of adding to the border of the button, increase the size of the button on the 
                    // side being spun.
                    if (embeddedElement.MaskedEdit.SpinButtonDisplayStyle == Infragistics.Win.SpinButtonDisplayStyle.OnLeft)
                    {
                        containingRect.X -= 1;
                    }
                    else
                        containingRect.X += 1;
                    
                    containingRect.Y -= 1;
                    containingRect.Height += 2;
                    adjustBorders = true;
                }
            }

            if (this.AreTouchMetricsEnabled)
            {
                // Touch layout puts Inc on the left. Example: width 21 gives Inc 10 pixels; Dec
                // starts at X+10, or X+11 when Borderless or adjusted, and is 11 or 10 wide.
                // Math.Max keeps Dec's width from going negative in a very narrow area.
                int buttonIncWidth = containingRect.Width / 2;
                this.buttonInc.Rect = new System.Drawing.Rectangle(containingRect.X, containingRect.Y, buttonIncWidth, containingRect.Height);

                // move the containing rect for the dec button to the right
                int indexToStarDecButton = containingRect.X + buttonIncWidth;
                if (Infragistics.Win.UIElementButtonStyle.Borderless == buttonStyle || adjustBorders)
                    ++indexToStarDecButton;

                containingRect.Width = Math.Max(0, containingRect.Right - indexToStarDecButton);
                containingRect.X = indexToStarDecButton;

                this.buttonDec.Rect = containingRect;
            }
            else
            {
                //	Account for the Office 2013 style, where isFlatVertical spinner
                //	buttons should fill the interior incrementing button fifty percent.  So if the
                //	container rect is odd, instead of rounding down, we will round up.
                int buttonIncHeight = containingRect.Height / 2;
                // Example with height 21: under Office2013, Inc is 11 high and Dec starts at Y+10,
                // 11 high, so the two share one row. Otherwise, with Borderless, Inc is 10 high
                // and Dec starts at Y+11, 10 high, leaving a one-row gap. With an even height such
                // as 20 under Office2013, both are 10 high and there is no gap, because the
                // increment is skipped.
                bool isFlatVertical = embeddedElement != null && embeddedElement.DisplayStyle == EmbeddableElementDisplayStyle.Office2013;
                int adjustedButtonIncHeight = isFlatVertical && buttonIncHeight * 2 != containingRect.Height ? buttonIncHeight + 1 : buttonIncHeight;
                this.buttonInc.Rect = new System.Drawing.Rectangle(containingRect.X, containingRect.Y, containingRect.Width, adjustedButtonIncHeight);

                // move the containing rect for the dec button down
                int indexToStartDecButton = containingRect.Y + buttonIncHeight;
                if ( ( Infragistics.Win.UIElementButtonStyle.Borderless == buttonStyle || adjustBorders ) && !isFlatVertical )
                    ++indexToStartDecButton;

                containingRect.Height = Math.Max(0, containingRect.Bottom - indexToStartDecButton);
                containingRect.Y = indexToStartDecButton;

                this.buttonDec.Rect = containingRect;
            }

            // Re-evaluated on every layout, since the editor's spin state can change without a
            // click.
            this.buttonDec.Enabled = this.CanSpin(this.buttonDec.Direction);
            this.buttonInc.Enabled = this.CanSpin(this.buttonInc.Direction);

            // Finally, add the child elements
            this.ChildElements.Add(this.buttonInc);
            this.ChildElements.Add(this.buttonDec);       
        }

        private UIElementEventHandler ElementClickHandler
        {
            get
            {
                if (this.uiElementEventHandler == null)
                    this.uiElementEventHandler = new UIElementEventHandler(this.OnElementClick);

                return this.uiElementEventHandler;
            }
        }

        /// <summary>
        /// Ignores clicks from elements that are not spin scroll buttons. After spinning, both
        /// buttons are refreshed, because a spin in one direction can change whether either
        /// direction is still possible.
        /// </summary>
        private void OnElementClick(object sender, UIElementEventArgs e)
        {
            EditorWithMaskSpinScrollButtonUIElement btn = e.Element as EditorWithMaskSpinScrollButtonUIElement;
            if (btn == null)
                return;

            this.SpinButtonClick(btn.Direction);

            // spinning enables/disables the scroll buttons that depend on it
            if (this.buttonDec != null)
                this.buttonDec.Enabled = this.CanSpin(this.buttonDec.Direction);

            if (this.buttonInc != null)
                this.buttonInc.Enabled = this.CanSpin(this.buttonInc.Direction);
        }

        /// <summary>
        /// Does nothing when there is no masked ancestor or its EditInfo is null.
        /// </summary>
        private void SpinButtonClick(System.Windows.Forms.ScrollButton direction)
        {
            EditorWithMaskEmbeddableUIElement maskedElement = this.MaskedEditEmbeddableElement;
            if (maskedElement != null)
            {
                var ei = maskedElement.EditInfo;
                if (ei != null)
                {
                    bool forward = direction == System.Windows.Forms.ScrollButton.Right || direction == System.Windows.Forms.ScrollButton.Up;
                    // With wrap false, spinning does not wrap around.
                    bool wrap = false;
                    ei.Spin(forward, wrap, true);
                }
            }
        }

        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                // The cache is created lazily on first access with the role name "SpinButton" and
                // reused afterwards.
                if (this.roleCache.IsEmpty)
                    this.roleCache = new Infragistics.Win.AppStyling.UIRoleCache(this, "SpinButton");

                return this.roleCache.Role;
            }
        }

        /// <summary>
        /// Each value is compared with the current field, and the buttons are rebuilt only if at
        /// least one differs, because the buttons receive these values only at creation. For
        /// example, changing only acceleratedInterval from 1 to 2 still rebuilds both buttons.
        /// </summary>
        internal void InitializeAccelerationSettings(int initialDelay, int autoRepeatDelay, bool accelerationEnabled, int accelerationThreshold, int acceleratedInterval)
        {
            bool reInitializeScrollButtons = false;

            if (this.initialDelay != initialDelay)
            {
                this.initialDelay = initialDelay;
                reInitializeScrollButtons = true;
            }

            if (this.autoRepeatDelay != autoRepeatDelay)
            {
                this.autoRepeatDelay = autoRepeatDelay;
                reInitializeScrollButtons = true; ;
            }

            if (this.accelerationEnabled != accelerationEnabled)
            {
                this.accelerationEnabled = accelerationEnabled;
                reInitializeScrollButtons = true;
            }

            if (this.accelerationThreshold != accelerationThreshold)
            {
                this.accelerationThreshold = accelerationThreshold;
                reInitializeScrollButtons = true;
            }

            if (this.acceleratedInterval != acceleratedInterval)
            {
                this.acceleratedInterval = acceleratedInterval;
                reInitializeScrollButtons = true;
            }

            if (reInitializeScrollButtons)
            {
                this.ResetSpinButtons();
            }
        }
    }
}
