using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A panel for a toolbars manager to dock its toolbars within (the manager's DockWithinContainer): its
	/// controls are laid out inside the border it draws.
	/// </summary>
	public class UltraToolbarsPanel : IGPanel
	{
		private UIElementBorderStyle borderStyle = UIElementBorderStyle.None;

		/// <summary>
		/// The style of the border drawn around the panel.
		/// </summary>
		[DefaultValue( UIElementBorderStyle.None )]
		public new UIElementBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set
			{
				if ( value == this.borderStyle )
					return;

				this.borderStyle = value;
				this.PerformLayout();
				this.Invalidate();
			}
		}

		/// <summary>
		/// The client area less the border.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle rect = base.DisplayRectangle;
				UIElementBorderWidths widths = DrawUtility.CalculateBorderWidths( this.borderStyle );
				return new Rectangle( rect.Left + widths.Left, rect.Top + widths.Top,
					rect.Width - widths.Left - widths.Right, rect.Height - widths.Top - widths.Bottom );
			}
		}

		/// <summary>
		/// Draws the border around the client area.
		/// </summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );

			AppearanceData appearance = new AppearanceData();
			appearance.BorderColor = SystemColors.ControlDark;
			appearance.BorderColor3DBase = this.BackColor;
			DrawUtility.DrawBorders( e.Graphics, this.borderStyle, Border3DSide.All, ref appearance,
				AlphaBlendMode.Disabled, this.ClientRectangle, e.ClipRectangle, ColorRenderMode.Color );
		}
	}
}
