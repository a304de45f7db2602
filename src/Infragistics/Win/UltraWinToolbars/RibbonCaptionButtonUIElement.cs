/*
 * Draws one form caption button in the ribbon's caption, keyed by a SystemButtonId that is stored
 * as the element's primary context. Enabled state, button style, app-style role, appearance and
 * click handling are all passed to the ribbon, and the ribbon field is the only state. Without a
 * ribbon the button is disabled, draws no image and ignores clicks. The image is centred in the
 * button; the built-in glyph has its magenta pixels recoloured to the resolved fore color.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A caption button of the form drawn in the ribbon's caption (minimize, maximize or restore, close, help):
	/// clicking it sends the button's system command to the form.
	/// </summary>
	public class RibbonCaptionButtonUIElement : ButtonUIElementBase
	{
		private Ribbon ribbon;

		internal RibbonCaptionButtonUIElement( UIElement parent, Ribbon ribbon, SystemButtonId id ) : base( parent )
		{
			this.ribbon = ribbon;
			// ButtonId reads this context back with a hard cast, so PrimaryContext must stay a
			// SystemButtonId.
			this.PrimaryContext = id;
		}

		/// <summary>
		/// The system command the button stands for.
		/// </summary>
		public SystemButtonId ButtonId
		{
			get { return (SystemButtonId)this.PrimaryContext; }
		}

		/// <summary>
		/// Rebinds the element to a ribbon after construction; every override below reads this
		/// field.
		/// </summary>
		internal void InitializeElement( Ribbon ribbon )
		{
			this.ribbon = ribbon;
		}

		public override bool Enabled
		{
			// The enabled state comes from the ribbon for this button id. When it is false,
			// DrawImage also draws the glyph disabled.
			get { return this.ribbon != null && this.ribbon.IsFormCaptionButtonEnabled( this.ButtonId ); }
			set { base.Enabled = value; }
		}

		public override UIElementButtonStyle ButtonStyle
		{
			get { return this.ribbon != null ? this.ribbon.Metrics.FormCaptionButtonStyle : UIElementButtonStyle.Button; }
		}

		public override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager manager = this.ribbon != null ? this.ribbon.ToolbarsManager : null;
				if ( manager == null )
					return null;

				// Each of the five known commands gets its own style role. Any other id, such as
				// the ribbon display options button, falls to the generic caption button role.
				switch ( this.ButtonId )
				{
					case SystemButtonId.Close:
						return StyleUtils.GetRole( manager, StyleUtils.Role.RibbonCaptionCloseButton );
					case SystemButtonId.Maximize:
						return StyleUtils.GetRole( manager, StyleUtils.Role.RibbonCaptionMaximizeButton );
					case SystemButtonId.Minimize:
						return StyleUtils.GetRole( manager, StyleUtils.Role.RibbonCaptionMinimizeButton );
					case SystemButtonId.Restore:
						return StyleUtils.GetRole( manager, StyleUtils.Role.RibbonCaptionRestoreButton );
					case SystemButtonId.ContextHelp:
						return StyleUtils.GetRole( manager, StyleUtils.Role.RibbonCaptionContextHelpButton );
					default:
						return StyleUtils.GetRole( manager, StyleUtils.Role.RibbonCaptionButton );
				}
			}
		}

		protected override bool ButtonClick()
		{
			if ( this.ribbon != null )
				this.ribbon.OnFormCaptionButtonClicked( this.ButtonId );

			// Returns true whether or not a ribbon received the click.
			return true;
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( this.ribbon == null )
				return;

			UIElementButtonState state = this.ButtonState;

			// Only the MouseOver and MouseDown bits of the state are passed. The id is passed as
			// an int, together with the role and style resolved above.
			this.ribbon.ResolveCaptionButtonAppearance( ref appearance, ref requestedProps, this.UIRole,
				( state & UIElementButtonState.MouseOver ) != 0,
				( state & UIElementButtonState.MouseDown ) != 0,
				false, false, this.ButtonStyle, (int)this.ButtonId );
		}

		protected override void DrawImage( ref UIElementDrawParams drawParams )
		{
			UltraToolbarsManager manager = this.ribbon != null ? this.ribbon.ToolbarsManager : null;
			if ( manager == null )
				return;

			// The manager's default glyph is used only when the resolved appearance has no Image
			// set. An Image from the appearance is drawn without remapping, and a non-Image value
			// draws nothing.
			bool useDefaultImage = !drawParams.AppearanceData.HasPropertyBeenSet( AppearancePropFlags.Image );
			Image image = useDefaultImage ? manager.GetCaptionButtonImage( this.ButtonId, false ) : drawParams.AppearanceData.Image as Image;

			if ( image == null )
				return;

			Rectangle rect = this.RectInsideButtonBorders;
			// Centring example: a 20x18 inner rect with a 10x10 image gives offsets of 5 and 4. An
			// image larger than the rect gets negative offsets and overhangs evenly.
			Rectangle imageRect = new Rectangle( rect.X + ( rect.Width - image.Width ) / 2, rect.Y + ( rect.Height - image.Height ) / 2, image.Width, image.Height );

			using ( ImageAttributes attributes = new ImageAttributes() )
			{
				// The default glyphs are drawn in magenta, which takes the fore color.
				if ( useDefaultImage )
				{
					ColorMap[] colorMap = new ColorMap[ 1 ];
					colorMap[ 0 ] = new ColorMap();
					colorMap[ 0 ].OldColor = Color.Magenta;
					// Magenta becomes the appearance's fore color if one was resolved, otherwise
					// black.
					colorMap[ 0 ].NewColor = drawParams.AppearanceData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) ? drawParams.AppearanceData.ForeColor : Color.Black;
					attributes.SetRemapTable( colorMap );
				}

				drawParams.DrawImage( image, imageRect, false, attributes, !this.Enabled );
			}
		}
	}
}
