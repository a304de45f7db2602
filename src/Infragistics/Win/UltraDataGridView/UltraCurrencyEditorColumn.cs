using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraDataGridView
{
    /// <summary>
    /// This column will be rendered as a UltraCurrencyEditor.
    /// </summary>
    [ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraCurrencyEditor.png")]
	public class UltraCurrencyEditorColumn : UltraMaskEditorColumn
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraCurrencyEditorColumn"/> class.
		/// </summary>
		public UltraCurrencyEditorColumn()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraCurrencyEditorColumn"/> class.
		/// </summary>
		/// <param name="container"></param>
		public UltraCurrencyEditorColumn(IContainer container) : base(container)
		{
		}
		#endregion //Constructors 

		#region DefaultValueType
		/// <summary>
		/// Returns the type of value to expect when we created an editor for the column.
		/// </summary>
		protected internal override Type DefaultValueType
		{
			get
			{
				// Cells of this column expect decimal values, which hold currency amounts without
				// binary rounding.
				return typeof(decimal);
			}
		}
		#endregion //DefaultValueType            

	}
}
