/*
 * Draws the caption text of a summary footer. The element finds its rows collection through
 * GetContext, then takes the caption and appearance from that collection's summary values and the
 * border style from its band. When no rows collection is found, the border style is Default, only
 * the base appearance applies, and no text is drawn.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The caption above the summaries of a summary footer, such as "Grand Summaries".
	/// </summary>
	public class SummaryFooterCaptionUIElement : UIElement
	{
		internal SummaryFooterCaptionUIElement( UIElement parent ) : base( parent )
		{
		}

		private SummaryValuesCollection SummaryValues
		{
			get
			{
				RowsCollection rows = (RowsCollection)this.GetContext( typeof( RowsCollection ), true );
				return null == rows ? null : rows.SummaryValues;
			}
		}

		/// <summary>
		/// The band's summary footer caption border style.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				RowsCollection rows = (RowsCollection)this.GetContext( typeof( RowsCollection ), true );
				return null == rows ? UIElementBorderStyle.Default : rows.Band.BorderStyleSummaryFooterCaptionResolved;
			}
		}

		/// <summary>
		/// The summary footer caption appearance.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			SummaryValuesCollection summaryValues = this.SummaryValues;

			// Summary values resolve the caption appearance before the base call, which runs
			// whether or not they exist.
			if ( null != summaryValues )
				summaryValues.ResolveSummaryFooterCaptionAppearance( ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Draws the caption at the left.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			SummaryValuesCollection summaryValues = this.SummaryValues;
			string caption = null == summaryValues ? null : summaryValues.SummaryFooterCaptionResolved;

			// A null or empty resolved caption leaves the foreground blank.
			if ( string.IsNullOrEmpty( caption ) )
				return;

			Color foreColor = drawParams.AppearanceData.ForeColor;
			// An appearance with no fore colour falls back to the system control-text colour.
			if ( foreColor.IsEmpty )
				foreColor = SystemColors.ControlText;

			// With no control, the system default font is used.
			Font font = null == this.Control ? SystemFonts.DefaultFont : this.Control.Font;
			// The text is left-aligned and vertically centred inside the borders, and cut with an
			// ellipsis when it is too wide.
			TextRenderer.DrawText( drawParams.Graphics, caption, font, this.RectInsideBorders, foreColor,
				TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis );
		}
	}
}
