using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridRow
	{
		public partial class RowAccessibleObject
		{
			private UltraGridRow row;

			/// <summary>
			/// Creates the accessible object of the row.
			/// </summary>
			public RowAccessibleObject( UltraGridRow row )
			{
				this.row = row;
			}
		}
	}
}
