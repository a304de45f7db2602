using System.ComponentModel;

namespace Infragistics.Win.UltraDataGridView
{
	/// <summary>
	/// Base class of the columns whose cells a text editor edits.
	/// </summary>
	public abstract class UltraTextEditorColumnBase : UltraEditorButtonColumnBase
	{
		/// <summary>
		/// Initializes a new text editor column.
		/// </summary>
		protected UltraTextEditorColumnBase()
		{
		}

		/// <summary>
		/// Initializes a new text editor column in the container.
		/// </summary>
		protected UltraTextEditorColumnBase(IContainer container) : base(container)
		{
		}

		/// <summary>
		/// The owner of a text editor column's editor.
		/// </summary>
		protected new class ColumnOwner : UltraEditorButtonColumnBase.ColumnOwner
		{
			/// <summary>
			/// Initializes the owner of the column's editor.
			/// </summary>
			public ColumnOwner(UltraTextEditorColumnBase column) : base(column)
			{
			}
		}
	}
}
