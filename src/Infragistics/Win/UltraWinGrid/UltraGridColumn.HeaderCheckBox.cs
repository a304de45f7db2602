using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		#region HeaderCheckBoxSynchronizationResolved

		/// <summary>
		/// What the column's header check box stands for: the band's override setting, else the
		/// layout's; by default the cells of the rows collection the header is shown for.
		/// </summary>
		internal HeaderCheckBoxSynchronization HeaderCheckBoxSynchronizationResolved
		{
			get
			{
				if ( null != this.band && this.band.HasOverride
					&& HeaderCheckBoxSynchronization.Default != this.band.Override.HeaderCheckBoxSynchronization )
					return this.band.Override.HeaderCheckBoxSynchronization;

				UltraGridLayout layout = this.Layout;
				if ( null != layout && layout.HasOverride
					&& HeaderCheckBoxSynchronization.Default != layout.Override.HeaderCheckBoxSynchronization )
					return layout.Override.HeaderCheckBoxSynchronization;

				return HeaderCheckBoxSynchronization.RowsCollection;
			}
		}

		#endregion // HeaderCheckBoxSynchronizationResolved
	}
}
