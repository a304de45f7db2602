using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	public sealed partial class YearSection
	{
		#region Constructor

		/// <summary>
		/// A year of four digits ("yyyy") or two ("yy"), from 0 to the largest value the digits hold.
		/// </summary>
		internal YearSection( bool isFourDigits )
			: base( isFourDigits ? 4 : 2 )
		{
			this.isFourDigits = isFourDigits;
		}

		#endregion // Constructor
	}
}
