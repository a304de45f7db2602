/*
 * Draws the moving block of a marquee activity indicator, whose bounds the parent
 * MarqueeIndicatorUIElement sets and whose fill comes from the owning
 * MarqueeActivityIndicatorInfo's ResolveMarqueeFillAppearance. For the Aero view style, the back
 * color is painted into an off-screen bitmap and combined with a horizontal alpha mask, so the
 * marker fades out at both ends. The mask is cached per size, replaced when the size changes, and
 * disposed in OnDispose. Other non-Standard styles draw no background, and Standard falls back to
 * base drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using Infragistics.Win;

namespace Infragistics.Win.UltraActivityIndicator {

    /// <summary>
    /// UIelement for a MarqueeMarker moving element.
    /// </summary>
    public class MarqueeMarkerUIElement : UIElement {
        
		#region Addtional constants to support different widths for Standard and Aero activity indicators.
		// 
		internal const int MARKERWIDTH_AERO = 120;
		/// <summary>
		/// Default marker widths that MarqueeMarkerWidthResolved passes to style resolution: the
		/// Aero width when the view style is Aero, and the Standard width otherwise.
		/// </summary>
		internal const int MARKERWIDTH_STANDARD = 40;
		#endregion // Addtional constants to support different widths for Standard and Aero activity indicators.

		
private AppStyling.UIRoleCache roleCache;

        /// <summary>
        /// Cached alpha mask owned by this element; it is reused while the marker size stays the
        /// same.
        /// </summary>
        private System.Drawing.Bitmap alphaMaskBitmap = null;

        #region Constructor.
       
		/// <summary>
		/// Constructor.
		/// </summary>
        /// <param name="parent">Parent element for this marquee element.</param>
        public MarqueeMarkerUIElement( UIElement parent ) : base( parent ) {
        }	
        #endregion // Constructor.

        
        /// <summary>
        /// General method for drawing background colors.
        /// </summary>
        /// <param name="drawParams">Parameters for drawing the elements.</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams) {
            
			// Perform the alpha blending to make the aero marquee indicator look enaggled (assuming it's gonna be placed 
			// against a glass background).
			// 
			ActivityIndicatorViewStyle viewStyle = this.MarqueeActivityIndicatorInfo.ViewStyleResolved;

			if ( viewStyle != ActivityIndicatorViewStyle.Standard ) {
				if ( viewStyle == ActivityIndicatorViewStyle.Aero ) {
					Rectangle elementDrawingRect = drawParams.ElementDrawingRect;
					// Drawing at the origin of an image the marker's size keeps the painted pixels
					// aligned with the mask, which is built over the same rectangle.
					Rectangle drawRect = new Rectangle( System.Drawing.Point.Empty, elementDrawingRect.Size );

					using ( Bitmap bmp = new Bitmap( drawRect.Width, drawRect.Height ) ) 
					{
						Graphics graphics = Graphics.FromImage( bmp );
	                    try
	                    {
	                        drawParams.draw.DrawBackColor(null, graphics, ref drawParams.AppearanceData, drawRect, drawRect, this.Enabled, drawParams.AlphaBlendMode, false) ; 

	                        // The mask belongs to the cache and is not disposed here; only the
	                        // combined image is disposed after drawing.
	                        Bitmap alphaMask = this.CreateAlphaBlendBitmap(drawRect);
	                        using (Bitmap modifiedImage = DrawUtility.CombineImageWithAlphaMap(bmp, alphaMask))
	                        {
	                            drawParams.Graphics.DrawImage(modifiedImage, elementDrawingRect);
	                        }
	                    }
	                    finally
	                    {
	                        if (null != graphics)
	                            graphics.Dispose();
	                    }
					}
				}

				// Non-Standard styles return here, so only Standard reaches base drawing.
				return;
			}

			base.DrawBackColor(ref drawParams);
        }
        
        /// <summary>
        /// Sets an appearance on the marker.
        /// </summary>
        /// <param name="appearance">Set every property for the appearance passed.</param>
        /// <param name="requestedProps">Set only the properties that have been requested.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps) {
            MarqueeActivityIndicatorInfo activityInfo = this.MarqueeActivityIndicatorInfo;
            
			// Style, control appearance and view-style default colors are merged before base
			// defaults fill in the rest.
			activityInfo.ResolveMarqueeFillAppearance( ref appearance, ref requestedProps );
			
			base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Invoked from the Dispose method to allow derived classes to perform cleanup operations.
        /// </summary>
        protected override void OnDispose() 
        {
            if(this.alphaMaskBitmap != null)
            {
                this.alphaMaskBitmap.Dispose();
                this.alphaMaskBitmap = null;
            }

            base.OnDispose();
        }

        #region Base Class Overrides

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
                // Requires the parent to be a MarqueeIndicatorUIElement; with any other parent,
                // element is null and the next line throws.
                MarqueeIndicatorUIElement element = this.parentElement as MarqueeIndicatorUIElement;
                return element.ActivityIndicatorInfo as MarqueeActivityIndicatorInfo;
            }
        }

		#endregion // MarqueeActivityIndicatorInfo

		#endregion // Base Class Overrides


        #region CreateAlphaBlendBitmap

        private Bitmap CreateAlphaBlendBitmap( Rectangle workRect ) 
        {
            // A cached mask is returned as is only when its size equals the requested size;
            // otherwise a new one is built.
            if ( null != this.alphaMaskBitmap ) 
            {
                Size size = this.alphaMaskBitmap.Size;
                if ( size.Equals( workRect.Size ) )
                    return this.alphaMaskBitmap;
            }

            Rectangle rect = new Rectangle( Point.Empty, workRect.Size );
            Bitmap bmp = new Bitmap( workRect.Width, workRect.Height, PixelFormat.Format32bppArgb );			
            Graphics graphics = Graphics.FromImage( bmp );
            try
            {
                using ( LinearGradientBrush brush = new LinearGradientBrush( rect, Color.Transparent, Color.Black, LinearGradientMode.Horizontal ) )
                {
                    ColorBlend colorBlend = new ColorBlend( 4 );
                    // Eleven stops paired with eleven colors: transparent at both ends and black
                    // from 11/30 to 19/30. For a width of 120, this ramps up from 0 to 44 px,
                    // stays opaque from 44 to 76 px and fades out again by 120 px.
                    colorBlend.Positions = new Single[] { 0, 11 / 30f, 12 / 30f, 13 / 30f, 14 / 30f, 15 / 30f, 16 / 30f, 17 / 30f, 18 / 30f, 19 / 30f, 1 };
                    colorBlend.Colors = new Color[] {
                    Color.Transparent,
                    Color.Black, Color.Black, Color.Black, Color.Black, 
                    Color.Black, Color.Black, Color.Black, Color.Black, 
                    Color.Black, Color.Transparent 
                };
                    brush.InterpolationColors = colorBlend;

                    graphics.FillRectangle( brush, rect );
                }
            }
            finally
            {
                if (null != graphics)
                    graphics.Dispose();
            }
            
            // The old mask is disposed only after the new one is built, so the cache never holds a
            // disposed bitmap.
            if ( null != this.alphaMaskBitmap )
                this.alphaMaskBitmap.Dispose( );

            this.alphaMaskBitmap = bmp;
            return bmp;
        }
        #endregion //CreateAlphaBlendBitmap
    }
}
