using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridRow
	{
		/// <summary>
		/// The row's reference in the calc network.
		/// </summary>
		internal RowReferenceBase CalcReference
		{
			get
			{
				if ( null == this.calcReference && null != this.Layout )
					this.calcReference = new RowReference( this );

				return this.calcReference;
			}
		}

		internal bool HasCalcReference
		{
			get { return null != this.calcReference; }
		}
	}
}
