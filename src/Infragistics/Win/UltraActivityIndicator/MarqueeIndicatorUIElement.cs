using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using Infragistics.Win;

namespace Infragistics.Win.UltraActivityIndicator {

    /// <summary>
    /// UIElement for a MarqueeIndicator.
    /// </summary>
    public class MarqueeIndicatorUIElement : ActivityIndicatorUIElementBase {
		
private UIRoleCache roleCache;

        private Rectangle overlayRect = Rectangle.Empty;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">Parent UIElement.</param>
        public MarqueeIndicatorUIElement(UIElement parent) : base(parent) {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="activityIndicatorInfo">Activity indicator info used for initializing 
        /// this uielement.</param>
        /// <param name="parent">Parent UIElement</param>
        public MarqueeIndicatorUIElement(MarqueeActivityIndicatorInfo activityIndicatorInfo, UIElement parent) : base(activityIndicatorInfo, parent) {
            
            if (null == activityIndicatorInfo)
                throw new ArgumentException("activityIndicatorInfo");
        }

        /// <summary>
        /// Gets/sets the activity indicator associated with this object.
        /// </summary>
        public override ActivityIndicatorInfoBase ActivityIndicatorInfo {
            get {
                return base.ActivityIndicatorInfo;
            }
            set {
                // Null is allowed so the info can be detached; any other type would break the
                // casts in MarqueeActivityIndicatorInfo.
                if (null != value && (value as MarqueeActivityIndicatorInfo) == null)
                    throw new NotSupportedException();
                base.ActivityIndicatorInfo = value;
            }
        }

        /// <summary>
        /// Returns true so that child elements are clipped to this element.
        /// </summary>
        protected override bool ClipChildren {
            get {
                return true;
            }
        }


        #region Instantiation and disposal
        /// <summary>
        /// Factory method for creating an ActivityIndicatorInfoBase
        /// </summary>
        /// <remarks>
        /// This allows us to specify a UI element specific derivation of an ActivityIndicatorInfoBase
        /// </remarks>
        /// <param name="parent"></param>
        /// <returns>An instance of ActivityIndicatorInfoBase</returns>
        internal override ActivityIndicatorInfoBase CreateActivityIndicatorInfo(UIElement parent) {
            return new MarqueeActivityIndicatorInfo(parent);
        }

        #endregion Instantiation and disposal

        #region Virtual methods overridden from UIElement
        
        /// <summary>
        /// General method for drawing the background colors
        /// </summary>
        /// <param name="drawParams">Parameters for drawing the elements.</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams) {

			// --------------------------------------------------------
			if ( this.MarqueeActivityIndicatorInfo.IsThemedOverlayVisible ) {
				ThemedActivityIndicatorOverlay overlay = this.MarqueeActivityIndicatorInfo.ThemedOverlay;
				// An overlay already showing is hidden again once theming no longer applies to
				// this draw.
				overlay.Visible = drawParams.UsesThemes && System.Windows.Forms.Application.RenderWithVisualStyles;
			}
			// --------------------------------------------------------

            base.DrawBackColor(ref drawParams);                     
        }
                
        /// <summary>
        /// Helper method for drawing a themed indicator.
        /// </summary>
        /// <param name="drawParams">Parameters for drawing the elements.</param>
        /// <returns>True if the element was drawn using themes, false if it needs to be custom drawn.</returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams) {

			bool useThemes = drawParams.UsesThemes && System.Windows.Forms.Application.RenderWithVisualStyles;

			// A non-short-circuit OR, so an overlay that exists is hidden when themes stop, while
			// a new one is only created when themes are on.
			if ( this.MarqueeActivityIndicatorInfo.HasThemedOverlay | useThemes )
				this.MarqueeActivityIndicatorInfo.ThemedOverlay.Visible = useThemes;

			if ( useThemes ) {
				// The native control draws the whole bar, so the element itself is not painted.
				this.MarqueeActivityIndicatorInfo.ThemedOverlay.Bounds = this.overlayRect;
				return true;
			}

			return base.DrawTheme( ref drawParams );
        }

        /// <summary>
        /// Sets an appearance on from the currently set properties for the marker.
        /// </summary>
        /// <param name="appearance">Set every property for the appearance passed.</param>
        /// <param name="requestedProps">Set only the properties that have been requested.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps ) {            
            if (!this.ActivityIndicatorInfo.IsUsingThemes) {				

				// ----------------------------------------------------------------
				ActivityIndicatorInfo.ResolveAppearance( ref appearance, ref requestedProps );  
				// ----------------------------------------------------------------
            }
			else {
                // Under themes the element stays transparent so the native overlay shows through.
                appearance.BackColor = System.Drawing.Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			base.InitAppearance(ref appearance, ref requestedProps);
		}        
           
        /// <summary>
        /// Handler for the AfterDraw event.
        /// </summary>
        /// <param name="defaultDrawParams">The parameters used for drawing this UIElement.</param>
        protected override void OnAfterDraw(ref UIElementDrawParams defaultDrawParams) {

			if ( !this.ActivityIndicatorInfo.IsUsingThemes ) 
			{
				// Always draw the glass streaks for the Aero indicators.
				// 
				UltraControlBase ultraControl = Control as UltraControlBase;
				if ( null != ultraControl && !ultraControl.UseFlatModeResolved && this.MarqueeActivityIndicatorInfo.ViewStyleResolved == ActivityIndicatorViewStyle.Aero ) 
				{
					Rectangle rect = defaultDrawParams.ElementDrawingRect;

					if ( rect.Height > 0 && rect.Width > 0 ) 
					{
						// A second pass over the top half stacks glass there, making the top
						// brighter than the bottom.
						DrawUtility.DrawGlassOverlay( this.Control, defaultDrawParams.Graphics, GlowOrientation.Top, GlassPercentage.Glass50, false, 50, rect, ClipRect );

						// Given that this is a marquee indicator and we are streaming the progress from left to right, 
						// draw more glass on the top half of the indicator.
						Rectangle topRect = new Rectangle( rect.X, rect.Y, rect.Width, rect.Height / 2 );
						DrawUtility.DrawGlassOverlay( this.Control, defaultDrawParams.Graphics, GlowOrientation.Top, GlassPercentage.Glass50, false, 50, topRect, ClipRect );
					}

				}
			}

			base.OnAfterDraw(ref defaultDrawParams);
        }

        /// <summary>
        /// Positions child elements of this element.
        /// </summary>
        protected override void PositionChildElements() {

            // Under themes no marker is created; the native overlay does the animating.
            if (this.ActivityIndicatorInfo.IsUsingThemes)
                return;
            
            MarqueeMarkerUIElement markerElement = null;
            int markerWidth = this.MarqueeActivityIndicatorInfo.MarqueeMarkerWidthResolved;
			
            UIElementsCollection oldElements = this.ChildElements;
            // The collection is detached so that only elements added again stay children; the
            // existing marker is taken from the old list and reused.
            this.childElementsCollection = null;

            markerElement = UIElement.ExtractExistingElement( oldElements, typeof(MarqueeMarkerUIElement), true ) as MarqueeMarkerUIElement;
            
			if (markerElement == null ) {					   
				markerElement = new MarqueeMarkerUIElement( this );
			}

            System.Drawing.Rectangle rectIV = this.RectInsideBorders;

			int height = rectIV.Height;
			// The marker's right edge sits at CurrentValue, so a value of 0 keeps it just off the
			// left edge. Example: X=2, width 40, value 100 gives a left of 62.
			int left = rectIV.X - markerWidth + this.MarqueeActivityIndicatorInfo.CurrentValue;
			int top = rectIV.Y ;

			//					 
            Rectangle markerElementRect = new Rectangle(left, top, markerWidth, height);
            markerElement.Rect = markerElementRect;
			
            ChildElements.Add( markerElement );

			// Use a dirty flag to delay the calculation of MaxValue which it relies on 
			// the Element uielement's rect and the marker width.
			//
			this.MarqueeActivityIndicatorInfo.DirtyMaxValue( );
		}

        #endregion //Virtual methods overridden from UIElement

        #region Base Class Overrides

        /// <summary>
        /// Overridden. Returns or sets the Rectangle that specifies the size of this element.
        /// </summary>
        public override Rectangle Rect {
            get {
                return base.Rect;
            }
            set {
                base.Rect = value;

                if ( !value.IsEmpty )
                    this.overlayRect = new Rectangle( value.Location, new Size( value.Width, value.Height - 1 ) );
            }
        }
		

		#region UIRole

		/// <summary>
		/// Gets the UIRole assigned to this object.
		/// </summary>
        public override UIRole UIRole
        {
            get
            {
                if (this.roleCache.IsEmpty)
                    this.roleCache = new UIRoleCache(this, "ActivityIndicator_MarqueeFill");

                return this.roleCache.Role;
            }
        }

		#endregion // UIRole

		#region MarqueeActivityIndicatorInfo

        private MarqueeActivityIndicatorInfo MarqueeActivityIndicatorInfo {
            get {
                return this.ActivityIndicatorInfo as MarqueeActivityIndicatorInfo;
            }
        }

		#endregion // MarqueeActivityIndicatorInfo

		#endregion // Base Class Overrides
    }
}
