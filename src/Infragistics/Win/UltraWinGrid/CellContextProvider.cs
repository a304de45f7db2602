using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Hands the conditions of a value based appearance the cell whose value they test.
	/// </summary>
	internal class CellContextProvider : IConditionContextProvider
	{
		private UltraGridRow row;
		private UltraGridColumn column;

		internal CellContextProvider( UltraGridRow row, UltraGridColumn column )
		{
			this.row = row;
			this.column = column;
		}

		/// <summary>
		/// The cell of the row in the column.
		/// </summary>
		public object Context
		{
			get { return null == this.row || null == this.column ? null : this.row.Cells[ this.column ]; }
		}
	}
}
