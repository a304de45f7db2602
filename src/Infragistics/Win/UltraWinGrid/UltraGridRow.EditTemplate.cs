using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridRow
	{
		#region Row edit template

		/// <summary>
		/// The template that edits the row: the row's own, else its band's.
		/// </summary>
		internal UltraGridRowEditTemplate RowEditTemplateResolved
		{
			get
			{
				if ( null != this.rowEditTemplate )
					return this.rowEditTemplate;

				UltraGridBand band = this.BandInternal;
				return null != band ? band.RowEditTemplate : null;
			}
		}

		/// <summary>
		/// Shows the row's edit template for the row, making the row active first when activateRow
		/// is true. Returns whether the template was shown.
		/// </summary>
		internal bool ShowEditTemplate( bool activateRow, TemplateDisplaySource source )
		{
			UltraGridRowEditTemplate template = this.RowEditTemplateResolved;
			if ( null == template || template.IsShown || ! this.SupportsCells || this.IsFilterRow || this.IsDisabled || this.HiddenResolved )
				return false;

			if ( activateRow && ! this.IsActiveRow && ! this.Activate( ) )
				return false;

			template.Show( this );
			return true;
		}

		#endregion // Row edit template
	}
}
