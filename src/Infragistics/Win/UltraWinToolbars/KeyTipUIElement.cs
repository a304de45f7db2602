using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Draws a key tip on the key tip form: its value in a bordered box at the key tip's place.
	/// </summary>
	public class KeyTipUIElement : UIElement
	{
		private KeyTip keyTip;

		internal KeyTipUIElement( KeyTip keyTip ) : base( null )
		{
			this.keyTip = keyTip;
		}

		internal KeyTip KeyTip
		{
			get { return this.keyTip; }
		}

		/// <summary>
		/// Puts the element on the key tip form, at the key tip's place relative to the form.
		/// </summary>
		internal void SetForm( KeyTipForm form )
		{
			this.SetParent( form.MainUIElement );

			Rectangle rect = this.keyTip.Rect;
			rect.Offset( -form.Left, -form.Top );
			this.Rect = rect;
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
			{
				appearance.BackColor = SystemColors.Info;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 )
			{
				appearance.ForeColor = this.keyTip.Provider.IsEnabled ? SystemColors.InfoText : SystemColors.GrayText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
			{
				appearance.BorderColor = SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			TextRenderer.DrawText( drawParams.Graphics, this.keyTip.Value ?? string.Empty, this.keyTip.Font, this.RectInsideBorders,
				drawParams.AppearanceData.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix );
		}
	}
}
