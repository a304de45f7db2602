using System;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class Ribbon
	{
		/// <summary>
		/// Whether the direction <see cref="GetDirection"/> gave stands for the Tab key rather than an arrow key (it
		/// is none of the four directions).
		/// </summary>
		internal static bool IsTabKey( RibbonLayoutItemDirection direction )
		{
			return !Enum.IsDefined( typeof( RibbonLayoutItemDirection ), direction );
		}

		/// <summary>
		/// Resets one set of the caption buttons' appearances.
		/// </summary>
		internal void ResetCaptionButtonsAppearances( ResetCaptionButtonsAppearancesType type )
		{
			this.ResetCaptionButtonsAppearances( (int)type );
		}
	}
}
