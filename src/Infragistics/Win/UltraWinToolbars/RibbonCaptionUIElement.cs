/*
 * Shows the form caption in the ribbon's caption area without storing any text: each read of Text
 * asks the ribbon found through GetContext for its active or inactive caption. Appearance comes
 * from the ribbon's caption area resolution, and centring is applied only to alignments left
 * unresolved. With no ribbon the text is empty.
 */
using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The caption text of the form, drawn centred in the ribbon's caption area in the caption area's appearance.
	/// </summary>
	public class RibbonCaptionUIElement : TextUIElementBase
	{
		internal RibbonCaptionUIElement( RibbonCaptionAreaUIElement parent ) : base( parent, string.Empty )
		{
		}

		private Ribbon Ribbon
		{
			get { return this.GetContext( typeof( Ribbon ) ) as Ribbon; }
		}

		public override string Text
		{
			get
			{
				Ribbon ribbon = this.Ribbon;
				if ( ribbon == null )
					return string.Empty;

				// DrawCaptionAsActive picks which resolved caption is shown, and a null caption
				// becomes an empty string.
				return ( ribbon.DrawCaptionAsActive ? ribbon.CaptionActiveResolved : ribbon.CaptionInactiveResolved ) ?? string.Empty;
			}
			// Assigned text goes to the base class, while reads still come from the ribbon.
			set { base.Text = value; }
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			Ribbon ribbon = this.Ribbon;
			if ( ribbon != null )
				ribbon.ResolveCaptionAreaAppearance( ribbon.DrawCaptionAsActive, ribbon.IsOnGlassArea, ref appearance, ref requestedProps );

			// The ribbon resolves first, so any alignment it sets wins. Centre and middle only
			// fill the bits still requested, and clearing each bit marks it as resolved.
			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 )
			{
				appearance.TextHAlign = HAlign.Center;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
		}
	}
}
