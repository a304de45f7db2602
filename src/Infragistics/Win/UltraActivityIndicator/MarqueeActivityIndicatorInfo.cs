using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using Infragistics.Win;

namespace Infragistics.Win.UltraActivityIndicator {
    /// <summary>
    /// Stores the state of a <see cref="MarqueeActivityIndicator"/>.
    /// </summary>
    public class MarqueeActivityIndicatorInfo : ActivityIndicatorInfoBase {
        
        /// <summary/>
        private const int DEFAULTSTEP_AERO = 6;

        /// <summary/>
        private const int DEFAULTSTEP_STANDARD = 10;
        
        /// <summary/>
        private int currentValue;

        /// <summary/>
        private int step = DEFAULTSTEP_STANDARD;

        /// <summary/>
        private MarqueeAnimationStyle marqueeAnimationStyle;

        /// <summary/>
        private AppearanceBase marqueeFillAppearance;

        /// <summary/>
        private int marqueeMarkerWidth;

        /// <summary/>
        private int minValue = 0;

        /// <summary/>
        private int maxValue = 100;

        /// <summary>
        /// dirty flag
        /// </summary>
        private bool isMaxValueDirty = true;

        /// <summary/>
        private int animationSpeedResolved = -1;

        /// <summary/>
        private ThemedActivityIndicatorOverlay themedOverlay;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="element">Element for which this object stores state.</param>
        public MarqueeActivityIndicatorInfo(UIElement element) : base(element) {
        }

        /// <summary>
        /// Bump the current value.
        /// </summary>
        public override void Animate() {
            // The position moves before the base animation step runs, so anything the base
            // triggers sees the new position.
            this.BumpCurrentValue();
            base.Animate();
        }
        
        /// <summary>
        /// Returns a value indicating the actual animation speed, derived from the <see cref="ActivityIndicatorInfoBase.AnimationSpeed"/> property and the <see cref="MarqueeAnimationStyle"/>
        /// </summary>
        public override int AnimationSpeedResolved {
            get {
                // A negative value means the cache is stale; the first read after invalidation
                // also resets the step size, so the step stays at its default until this getter
                // runs.
                if (this.animationSpeedResolved < 0) {
                    // For animation speeds of 100 and above, halve both the speed and the step.
                    //
                    int tmpStep = (ViewStyleResolved != ActivityIndicatorViewStyle.Standard) ? DEFAULTSTEP_AERO : DEFAULTSTEP_STANDARD;

                    // Example for speeds of 100 and above: with the Aero style, a speed of 150
                    // resolves to 75 and the step to 3; with Standard, 200 resolves to 100 and the
                    // step to 5.
                    if (AnimationSpeed < 100) {
                        this.animationSpeedResolved = AnimationSpeed;
                        // The step keeps its current sign, so the animation direction is preserved.
                        this.step = this.step < 0 ? -tmpStep : tmpStep;
                    } else {
                        this.animationSpeedResolved = AnimationSpeed / 2;
                        this.step = this.step < 0 ? -(tmpStep / 2) : tmpStep / 2;
                    }					
				}
                return this.animationSpeedResolved;
            }
        }

        /// <summary>
        /// Invoked when the animation speed has changed and the AnimationSpeedResolved is no longer valid. Should invalidate the value of the AnimationSpeedResolved.
        /// </summary>
        protected override void DirtyAnimationSpeedResolved() {
            // Any negative value forces a recalculation on the next read of
            // AnimationSpeedResolved.
            this.animationSpeedResolved = -1;
        }
        
        /// <summary>
        /// Invoked from the Dispose method to allow derived classes to perform cleanup operations.
        /// </summary>
        protected override void OnDispose() {
            this.marqueeFillAppearance = null;
            // The overlay is only touched if it already exists, because reading ThemedOverlay
            // would create and attach a new one during disposal.
            if (this.HasThemedOverlay) {
                // The overlay is removed from the host's Controls before it is disposed.
                if (null != this.Element.Control && this.Element.Control.Controls.Contains(this.themedOverlay))
                    this.Element.Control.Controls.Remove(this.themedOverlay);
                this.themedOverlay.Dispose();
                this.themedOverlay = null;
            }
            base.Dispose();
        }
        
        /// <summary>
        /// Resets the animation position.
        /// </summary>
        public override void ResetAnimation() {
            this.currentValue = 0;
            if ( this.IsUsingThemes )
                this.ThemedOverlay.ResetAnimation( this.Enabled );
            base.ResetAnimation();
        }

        /// <summary>
        /// Gets or sets the right to left.
        /// </summary>
        // Remember the animation direction (Step's sign) as the RightToLeft changes. For this
        // we need to override the RightToLeft property and set the step's sign.
        //
        public override System.Windows.Forms.RightToLeft RightToLeft { 
            get {
                return base.RightToLeft;
            }
            set {
                base.RightToLeft = value;
                
                // The step's sign sets the direction, so a change of layout direction must flip it
                // to match.
                this.ResetSignOfStep( );
            }
        }

        /// <summary>
        /// Gets or sets the value indicating the animation style for the marquee. 
        /// </summary>
        public MarqueeAnimationStyle MarqueeAnimationStyle { 
            get {
                return this.marqueeAnimationStyle;
            }
            set {
                this.marqueeAnimationStyle = value;

                // Reset the step's sign such that the animation direction corresponds
                // to the default at the time the Wrap property is switched to on. Because
                // if the indicator was animating in right to left but the user wants it
                // to be left to right with the Wrap on, then we need to reset the direction.
                //
                if ( this.marqueeAnimationStyle == MarqueeAnimationStyle.Wrap )
                    this.ResetSignOfStep( );
            }
        }

        /// <summary>
        /// Gets or sets the appearance used when drawing fill of the marker.
        /// </summary>
        public AppearanceBase MarqueeFillAppearance { 
            get {
                return this.marqueeFillAppearance;
            }
            set {
                this.marqueeFillAppearance = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the marquee moving element. Setting this 
        /// value to zero (0) will cause the width to be determined dynamically 
        /// based on the control's width.
        /// </summary>
        public int MarqueeMarkerWidth { 
            get {
                return this.marqueeMarkerWidth;
            }
            set {
                // Zero is allowed and means the width comes from the style or the view-style
                // default.
                if (value < 0)
                    throw new ArgumentOutOfRangeException(Infragistics.Shared.SR.GetString("LE_ArgumentOutOfRangeException_188"));

                this.marqueeMarkerWidth = value;
				// The resolved marker width may be cached by the role, so the cache is cleared for
				// the new width to take effect.
				if (this.ComponentRole != null)
					this.ComponentRole.ClearCachedPropertyValues();
            }
        }

        /// <summary>
        /// Gets the value indicating the actual width that is used to show the marquee element moving inside the activity indicator.
        /// </summary>
        internal int MarqueeMarkerWidthResolved {
            get {
                int returnValue = 0;

                // A zero width is passed through as 0, which the style resolution below treats as
                // unset.
                if (this.marqueeMarkerWidth != 0)
                    returnValue = this.marqueeMarkerWidth;

                AppStyling.ComponentRole role = this.ComponentRole;

                if (role != null) {
                    // Only the Aero style gets the wide default; every other non-Standard style
                    // uses the Standard default.
                    int defaultValue = this.ViewStyleResolved == ActivityIndicatorViewStyle.Aero ? MarqueeMarkerUIElement.MARKERWIDTH_AERO : MarqueeMarkerUIElement.MARKERWIDTH_STANDARD;
                    // Without a component role, an unset width resolves to 0.
                    returnValue = (int)StyleUtilities.CalculateResolvedValue(role, role.GetProperty("MarqueeMarkerWidth"), returnValue, 0, defaultValue);
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Gets a value indicating what the current position is of the moving marker.
        /// </summary>
        internal int CurrentValue { 
            get {
                return this.currentValue;
            }
        }

        /// <summary>
        /// Gets the value indicating the position where the marker will begin its animation
        /// provided that the <see cref="MarqueeAnimationStyle"/> is <see cref="UltraActivityIndicator.MarqueeAnimationStyle.Wrap"/> 
        /// or <see cref="UltraActivityIndicator.MarqueeAnimationStyle.BounceBack"/> .
        /// </summary>
        internal int MaxValue {
            get {
                // Use a dirty flag to delay the calculation of MaxValue which it relies on 
                // the Element uielement's rect and the marker width.
                //
                if ( this.isMaxValueDirty ) {
                    // The end point is the element width plus the marker width, so the marker
                    // leaves the bar fully before it turns or wraps. Example: a 200-wide element
                    // with a 40-wide marker gives 240.
                    this.maxValue = this.Element.Rect.Width + this.MarqueeMarkerWidthResolved;

                    this.isMaxValueDirty = false;
                }
                return this.maxValue;
            }
        }

        /// <summary>
        /// Gets the value indicating the position where the marker will begin its animation
        /// provided that the <see cref="MarqueeAnimationStyle"/> is <see cref="UltraActivityIndicator.MarqueeAnimationStyle.Wrap"/> 
        /// or <see cref="UltraActivityIndicator.MarqueeAnimationStyle.BounceBack"/> for marquee indicator.
        /// </summary>
        internal int MinValue {
            get {
                return this.minValue;
            }
        }
        
        /// <summary>
        /// Gets the themed overlay used for drawing.
        /// </summary>
        internal ThemedActivityIndicatorOverlay ThemedOverlay {
            get {
                if ( null == this.themedOverlay ) {
                    // The overlay is created lazily, and the first access attaches it to the host
                    // control when there is one.
                    this.themedOverlay = new ThemedActivityIndicatorOverlay( this );

                    if ( null != this.Element.Control )
                        this.Element.Control.Controls.Add( this.themedOverlay );
                }

                return this.themedOverlay;
            }
        }
        
        /// <summary>
        /// Gets whether the overlay has been created.
        /// </summary>
        internal bool HasThemedOverlay {
            get {
                return null != this.themedOverlay;
            }
        }
        
        /// <summary>
        /// Gets whether the themed overlay is currently visible.
        /// </summary>
        internal bool IsThemedOverlayVisible {
            get {
                if ( this.HasThemedOverlay )
                    return this.themedOverlay.Visible;
                
                return false;				
            }
        }

        /// <summary>
        /// Resolves the appearance for the MarqueeFillAppearance.
        /// </summary>
        /// <param name="appearance"></param>
        /// <param name="requestedProps"></param>
        public virtual void ResolveMarqueeFillAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps ) {
            RoleState state = RoleState.Normal;

            // get the component role summary
            AppStyling.ComponentRole summary = this.ComponentRole;
            AppStyling.ResolutionOrderInfo order = AppStyling.ComponentRole.GetResolutionOrderInfo( summary );
            AppStyling.UIRole role = summary.GetRole( "ActivityIndicator_MarqueeFill" );

            // The style is applied before and/or after the control's own appearance according to
            // the resolution order, so either side can win.
            if ( order.UseStyleBefore && null != role )
                role.ResolveAppearance( ref appearance, ref requestedProps, state );

            if ( order.UseControlInfo && null != this.MarqueeFillAppearance )
                this.MarqueeFillAppearance.MergeData( ref appearance, ref requestedProps );

            if ( order.UseStyleAfter && null != role )
                role.ResolveAppearance( ref appearance, ref requestedProps, state );

            ActivityIndicatorViewStyle viewStyle = this.ViewStyleResolved;

            if ( viewStyle != ActivityIndicatorViewStyle.Standard ) {
                // Only Aero gets a default fill color; other non-Standard styles leave BackColor
                // unresolved here.
                if ( viewStyle == ActivityIndicatorViewStyle.Aero
                    && ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor 
                    && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) ) {
                    appearance.BackColor = Color.LimeGreen;
                    // The flag is cleared so later resolution in the chain does not overwrite the
                    // default chosen here.
                    requestedProps &= ~AppearancePropFlags.BackColor;    
                } 
            }
            else {
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )
                    && ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor ) {
                    appearance.BackColor = SystemColors.Highlight;
                    requestedProps &= ~AppearancePropFlags.BackColor;    
                }
            }
        }
		
        /// <summary>
        /// Ensures that the Sign of the Step and the RightToLeft match by making the Step negative
        /// if necessary.
        /// </summary>
        private void ResetSignOfStep( ) {
            // Make it -1 if we are RTL, 1 otherwise.
            //
            this.step = Math.Abs( this.step ) * ( this.RightToLeft != System.Windows.Forms.RightToLeft.Yes 
                ? 1 : -1 );
        }

        /// <summary>
        /// Sets the max value dirty flag.
        /// </summary>
        internal void DirtyMaxValue( ) {
            this.isMaxValueDirty = true;
        }

        /// <summary>
        /// Increments the marker's position.
        /// </summary>
        protected virtual void BumpCurrentValue() {							  
            // In the default style the value only grows and is never wrapped or clamped.
            this.currentValue += this.step;

            if ( this.marqueeAnimationStyle == MarqueeAnimationStyle.BounceBack ) {
                // if we are past the max value, reverse the direction.
                //
                if ( this.currentValue > this.MaxValue && this.step > 0 )
                    this.step *= -1;

                // if we are past the min value, reverse the direction.
                //
                else if ( this.currentValue < this.MinValue && this.step < 0 )
                    this.step *= -1;
            }
            else if ( this.marqueeAnimationStyle == MarqueeAnimationStyle.Wrap ) {
                    // if we are greater than the max and we are going in the positive direction 
                    // snap back to the min.
                    //
                    if ( this.currentValue > this.MaxValue && this.step > 0 )
                        this.currentValue = this.MinValue;

                    // if we are less than the min and we are going in the negative direction
                    // snap back to the max.
                    //
                    else if ( this.currentValue < this.MinValue && this.step < 0 )
                        this.currentValue = this.MaxValue;
            }
        }						   
    }
}
