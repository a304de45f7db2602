using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridRow
	{
		/// <summary>
		/// Whether the row is fixed (on top or at the bottom of its rows).
		/// </summary>
		internal bool FixedResolved
		{
			get { return FixedRowStyle.Default != this.FixedResolvedLocation; }
		}
	}
}
