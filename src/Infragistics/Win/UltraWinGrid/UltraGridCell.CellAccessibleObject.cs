using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridCell
	{
		/// <summary>
		/// The accessible object of a cell: its column's caption as name and its text as value.
		/// </summary>
		public class CellAccessibleObject : AccessibleObjectWrapper
		{
			private UltraGridCell cell;

			/// <summary>
			/// Creates the accessible object of the cell.
			/// </summary>
			public CellAccessibleObject( UltraGridCell cell )
			{
				this.cell = cell;
			}

			/// <summary>
			/// The caption of the cell's column.
			/// </summary>
			public override string Name
			{
				get { return this.cell.Column.Header.Caption; }
			}

			/// <summary>
			/// The text the cell shows.
			/// </summary>
			public override string Value
			{
				get { return this.cell.Text; }
			}

			/// <summary>
			/// A cell.
			/// </summary>
			public override AccessibleRole Role
			{
				get { return AccessibleRole.Cell; }
			}
		}
	}
}
