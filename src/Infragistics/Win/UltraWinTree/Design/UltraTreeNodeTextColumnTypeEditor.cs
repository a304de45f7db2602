using System;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Win;





using Infragistics.Shared;
using System.ComponentModel.Design;
namespace Infragistics.Win.UltraWinTree.Design
{
	/// <summary>
	/// Custom type editor that lists the columns of a column set for choosing the node text column.
	/// </summary>
    internal class UltraTreeNodeTextColumnTypeEditor : UITypeEditorListBase
	{

		/// <summary>
		/// Returns the list of items for the List-based UITypeEditor.
		/// </summary>
		/// <param name="context">Type descriptor context.</param>
		/// <param name="provider">Value service provider.</param>
		/// <param name="value">Object being edited by the UITypeEditor.</param>
		/// <returns>Object array containing values to be displayed in the list editor.</returns>
		protected override object[] GetListItems(System.ComponentModel.ITypeDescriptorContext context,
			System.IServiceProvider provider, object value, ref object currentEntry)
		{
			// Only works when a column set is being edited; otherwise the list is null.
			if (context != null	&&
				context.Instance is UltraTreeColumnSet)
			{
				UltraTreeColumnSet columnSet = context.Instance as UltraTreeColumnSet;

				object [] columns = columnSet.Columns.All;
				// Slot 0 is always "None", so column i is shown at i+1.
				UltraTreeNodeTextColumnTypeEditor.ColumnItem [] columnItems = 
					new UltraTreeNodeTextColumnTypeEditor.ColumnItem[ columns.Length + 1 ];

				// Always add a None entry
				columnItems[0] = new UltraTreeNodeTextColumnTypeEditor.ColumnItem( null );

				for ( int i = 0; i < columns.Length; i++ )
				{
					columnItems[i+1] = new UltraTreeNodeTextColumnTypeEditor.ColumnItem(
						(UltraTreeNodeColumn) columns[i] );
				}
	

				// get the index of the current node text column
				int index = columnSet.NodeTextColumnIndex + 1;
				if (index >= 0)  
					currentEntry = columnItems[ index ];

				return columnItems;
			}
			return null;
		}


		/// <summary>
		/// Returns the object to be assigned to the control's property after editing is complete.
		/// Called by the base UITypeEditorBase.EditValue method.
		/// </summary>
		/// <param name="context">Type descriptor context.</param>
		/// <param name="provider">Value service provider.</param>
		/// <param name="value">Object being edited by the UITypeEditor.</param>
		/// <param name="selectedEntry">Entry selected by the user in the list editor.</param>
		/// <returns>The selected entry.</returns>
		protected override object ValidateEditItem(System.ComponentModel.ITypeDescriptorContext context,
			System.IServiceProvider provider, object value, object selectedEntry)
		{
			if ( selectedEntry is UltraTreeNodeTextColumnTypeEditor.ColumnItem )
			{
				// return an actual column
				return ((UltraTreeNodeTextColumnTypeEditor.ColumnItem)selectedEntry).Column;
			}
			// set back the original column
			return value;
		}

        /// <summary>
        /// List wrapper around a column; null stands for "None".
        /// </summary>
        private class ColumnItem
        {
            private UltraTreeNodeColumn column;

            internal ColumnItem(UltraTreeNodeColumn column)
            {
                this.column = column;
            }

            internal UltraTreeNodeColumn Column
            {
                get { return this.column; }
            }

            public override string ToString()
            {
                return (this.column == null) ? Shared.SR.GetString("LDR_None") : this.column.ToString();
            }
        }

	}
}
