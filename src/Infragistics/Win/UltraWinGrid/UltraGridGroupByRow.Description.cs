using System;
using System.Drawing;
using System.Text;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridGroupByRow
	{
		/// <summary>
		/// Whether the row shows a description: its description text is not empty.
		/// </summary>
		internal bool DescriptionVisible
		{
			get { return this.DescriptionWithSummaries.Length > 0; }
		}

		/// <summary>
		/// The row's description, and after it the text of the group's summaries when the band shows
		/// the group-by summaries as text.
		/// </summary>
		internal string DescriptionWithSummaries
		{
			get
			{
				string description = this.GetDescriptionFromMask( );

				UltraGridBand band = this.BandInternal;
				if ( ! band.HasSummaries || GroupBySummaryDisplayStyle.Text != band.GroupBySummaryDisplayStyleResolved )
					return description;

				SummaryDisplayAreaContext context = SummaryDisplayAreaContext.GetInGroupByRowsSummariesContext( this );
				StringBuilder sb = new StringBuilder( description );
				foreach ( SummaryValue summaryValue in this.Rows.SummaryValues )
				{
					if ( ! context.DoesSummaryMatch( summaryValue.SummarySettings ) )
						continue;

					if ( sb.Length > 0 )
						sb.Append( ' ' );

					sb.Append( summaryValue.SummaryText );
				}

				return sb.ToString( );
			}
		}

		/// <summary>
		/// The description: the band's group-by row description mask with its tokens in square
		/// brackets replaced: [CAPTION] by the caption of the column grouped by, [VALUE] by the text
		/// of the group's value, [COUNT] by the number of rows in the group. Other text stays as it is.
		/// </summary>
		private string GetDescriptionFromMask( )
		{
			string mask = this.BandInternal.GroupByRowDescriptionMaskResolved;
			if ( string.IsNullOrEmpty( mask ) )
				return string.Empty;

			return mask
				.Replace( "[CAPTION]", this.column.Header.Caption ?? string.Empty )
				.Replace( "[VALUE]", this.GetDisplayText( ) )
				.Replace( "[COUNT]", this.Rows.Count.ToString( ) );
		}

		/// <summary>
		/// The size the description takes on one line in the row's font, with its image. The width
		/// is worked out only when asked for (when the summaries may stand beside the description);
		/// else it is 0.
		/// </summary>
		internal Size GetDescriptionSize( bool measureWidth )
		{
			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.FontData;
			this.ResolveAppearance( ref appData, ref flags, false );

			Size textSize = this.Layout.CalculateFontSize( ref appData, this.DescriptionWithSummaries );
			Size imageSize = GroupByRowDescriptionUIElement.CalcImageSize( this, textSize.Height );

			return new Size( measureWidth ? textSize.Width + imageSize.Width : 0, Math.Max( textSize.Height, imageSize.Height ) );
		}
	}
}
