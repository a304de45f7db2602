using System.ComponentModel;

namespace Infragistics.Win.UltraDataGridView
{
	/// <summary>
	/// Base class of the columns whose cells a text editor with a drop down edits.
	/// </summary>
	public abstract class UltraTextDropDownEditorColumnBase : UltraTextEditorColumnBase
	{
		/// <summary>
		/// Initializes a new drop down editor column.
		/// </summary>
		protected UltraTextDropDownEditorColumnBase()
		{
		}

		/// <summary>
		/// Initializes a new drop down editor column in the container.
		/// </summary>
		protected UltraTextDropDownEditorColumnBase(IContainer container) : base(container)
		{
		}

		/// <summary>
		/// The owner of a drop down editor column's editor.
		/// </summary>
		protected new class ColumnOwner : UltraTextEditorColumnBase.ColumnOwner
		{
			/// <summary>
			/// Initializes the owner of the column's editor.
			/// </summary>
			public ColumnOwner(UltraTextDropDownEditorColumnBase column) : base(column)
			{
			}
		}
	}
}
