using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		#region PreferredRowLayoutSize

		/// <summary>
		/// The size the band's row layout manager lays the cells of a row out in at their preferred sizes.
		/// </summary>
		internal Size PreferredRowLayoutSize
		{
			get
			{
				LayoutContainerCalcSize container = this.GetCachedLayoutContainerCalcSize( );
				container.Initialize( );
				return this.RowLayoutManager.CalculatePreferredSize( container, null );
			}
		}

		#endregion // PreferredRowLayoutSize
	}
}
