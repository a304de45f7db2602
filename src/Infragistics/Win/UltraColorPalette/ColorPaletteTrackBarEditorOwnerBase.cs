/*
 * Acts as the editor owner for trackbars in the colour palette. Values are Int32, and the editor
 * stays in edit mode. ResolveAppearance paints the "Track" area with an image sized to the track
 * element, and the "Thumb" area with a square image whose side equals the palette's
 * TrackbarThickness. The thumb uses a focused variant when the palette's focused element is this
 * owner's editor element. Subclasses draw both images.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

using System.Drawing;

namespace Infragistics.Win.UltraColorPalette
{
	internal abstract class ColorPaletteTrackBarEditorOwnerBase : ColorPaletteEditorOwnerBase, System.IDisposable
	{
		#region Member Variables

		/// <summary>
		/// Subclasses may keep the track image here. Dispose releases it through OnDispose when it
		/// is set.
		/// </summary>
		protected Image trackImage;

		#endregion Member Variables
		#region Constructor

		public ColorPaletteTrackBarEditorOwnerBase(UltraColorPalette colorPalette) : base(colorPalette)
		{}

		#endregion Constructor
		#region Base Class Overrides

		#region GetDataType
		public override System.Type GetDataType(object ownerContext)
		{
			return typeof(System.Int32);
		}
		#endregion GetDataType

		#region IsEditorAlwaysInEditMode
		public override bool IsEditorAlwaysInEditMode(EmbeddableEditorBase editor)
		{
			return true;
		}
		#endregion IsEditorAlwaysInEditMode

		#region ResolveAppearance
		public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
		{
			// The "Track" branch needs both the editor element and its TrackUIElement. If either
			// is missing, it returns false before touching the appearance.
			if (customArea == "Track")
			{
				UIElement editorElement = this.GetEditorElement(ownerContext);

				if (null ==  editorElement)
					return false;

				// The track image is requested at the track element's current size, so it follows
				// layout changes.
				UIElement trackElement = editorElement.GetDescendant(typeof(TrackUIElement));

				if (null == trackElement)
					return false;

				Rectangle trackRect = trackElement.Rect;
				Size trackSize = trackRect.Size;

				Image trackImage = this.GetTrackImage( trackSize );
				appearance.ImageBackground = trackImage;

				// Clearing a flag marks that property as resolved here, so later layers leave it
				// alone.
				requestedProps &= ~AppearancePropFlags.ImageBackground;

				appearance.ImageBackgroundAlpha = Alpha.Opaque;

				requestedProps &= ~AppearancePropFlags.ImageBackgroundAlpha;
			}
			else if ("Thumb" == customArea)
			{
				UltraColorPalette cp = this.ColorPalette;
				bool focused = false;
				UIElement focusedElement = cp.UIElement.ElementWithFocus;
				// The thumb is drawn focused only when the palette's focused element is this
				// owner's editor element.
				if (null != focusedElement && focusedElement == this.GetEditorElement(ownerContext))
					focused = true;

				int thumbSize = cp.Metrics.TrackbarThickness;
				// The thumb is square. For example, a TrackbarThickness of 12 asks GetThumbImage
				// for a 12x12 image.
				Size size = new Size(thumbSize, thumbSize);
				Image image = this.GetThumbImage( size, focused );
				appearance.Image = image;

				requestedProps &= ~AppearancePropFlags.Image;

				appearance.ImageAlpha = Alpha.Opaque;

				appearance.ImageHAlign = HAlign.Center;
				appearance.ImageVAlign = VAlign.Middle;

				// The thumb gets no background image, leaving only the centered thumb image.
				appearance.ImageBackground = null;

				requestedProps &= ~(AppearancePropFlags.ImageAlpha | AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.ImageBackground);
			}

			// These settings apply to every area, including ones that are neither "Track" nor
			// "Thumb": a transparent background with no gradient or hatch.
			appearance.BackColor = Color.Transparent;
			appearance.BackGradientStyle = GradientStyle.None;
			appearance.BackHatchStyle = BackHatchStyle.None;

			appearance.ImageBackgroundOrigin = ImageBackgroundOrigin.Relative;

			appearance.ImageBackgroundDisabled = null;
			appearance.ImageBackgroundStretchMargins = null;

			// Only the thumb leaves ImageBackgroundStyle unresolved, for other layers to decide.
			if ("Thumb" != customArea)
			{
				appearance.ImageBackgroundStyle = ImageBackgroundStyle.Default;
				requestedProps &= ~AppearancePropFlags.ImageBackgroundStyle;
			}

			// The properties set above are reported as resolved, so no further appearance layers
			// are applied to them.
			requestedProps &= ~(AppearancePropFlags.BackColor | AppearancePropFlags.BackGradientStyle | AppearancePropFlags.BackHatchStyle | AppearancePropFlags.ImageBackgroundOrigin | AppearancePropFlags.ImageBackgroundDisabled | AppearancePropFlags.ImageBackgroundStretchMargins);

			// Returns true for every area except a "Track" area whose elements could not be found.
			return true;
		}
		#endregion ResolveAppearance

		#endregion Base Class Overrides
		#region Methods

		protected abstract Image GetThumbImage( Size size, bool focused );
		protected abstract Image GetTrackImage( Size size );

		#region OnDispose

		protected void OnDispose()
		{
			// Only the image stored in the field is disposed; images the subclasses return are not
			// touched here.
			if ( null != this.trackImage )
			{
				this.trackImage.Dispose();
			}
		}

		#endregion OnDispose

		#region Dispose

		public void Dispose()
		{
			// Dispose just forwards to OnDispose.
			this.OnDispose();
		}

		#endregion Dispose

		#endregion Methods
	}
}
