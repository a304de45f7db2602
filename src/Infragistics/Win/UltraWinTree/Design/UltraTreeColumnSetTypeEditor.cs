using System;
using System.ComponentModel;
using Infragistics.Shared;
using System.ComponentModel.Design;


namespace Infragistics.Win.UltraWinTree.Design
{
	/// <summary>
	/// Custom type editor that lists the column sets of the tree's column settings.
	/// </summary>
	internal class UltraTreeColumnSetTypeEditor : Infragistics.Shared.UITypeEditorListBase	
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
			// Settings come from the edited ColumnSettings, or from an Override's control. Only
			// the Override case adds a leading "None" entry.
			UltraTreeColumnSettings settings = null;
			bool failSafeRequired = false;
            // check the means by which we can get whether none is available
            if (null != context)
            {
                if (context.Instance is UltraTreeColumnSettings)
                    settings = context.Instance as UltraTreeColumnSettings;
                else if (context.Instance is Override)
                {
                    failSafeRequired = true;
                    Override overrideObject = (Override)context.Instance;
                    if (overrideObject.Control != null)
                        settings = overrideObject.Control.ColumnSettings;
                }
            }

            if (null != settings)
            {
                // Each column set is wrapped in a ColumnSetItem so the list shows its text, and
                // "None" for null.
                object[] columnSets = settings.ColumnSets.All;

                // in case of the override, we need to add a "None" entry
                int selectOffset = (!failSafeRequired) ? 0 : 1;
                int itemCount = columnSets.Length;
                if (failSafeRequired)
                    itemCount++;

				UltraTreeColumnSetTypeEditor.ColumnSetItem [] columnSetItems = new UltraTreeColumnSetTypeEditor.ColumnSetItem[itemCount];
                if (failSafeRequired)
                    columnSetItems[0] = new UltraTreeColumnSetTypeEditor.ColumnSetItem(null);

                for (int i = 0; i < columnSets.Length; i++ )
					columnSetItems[i + selectOffset] = new UltraTreeColumnSetTypeEditor.ColumnSetItem((UltraTreeColumnSet)columnSets[i]);

				// The array holds wrapper items, so searching it for the raw value finds no match
				// and the preselection falls to "None" or null.
				int index = System.Array.IndexOf(columnSetItems, value);
				if (index >= 0)
					currentEntry = columnSetItems[ index + selectOffset];
				else
				{
					if (failSafeRequired)
						currentEntry = columnSetItems[0];
					else
						currentEntry = null;
				}

				return columnSetItems;
			}
            else
            {
                // Without settings the list is null.
                return null;
            }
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
            if (selectedEntry is UltraTreeColumnSetTypeEditor.ColumnSetItem)
            {
                // return an actual column set
                return ((UltraTreeColumnSetTypeEditor.ColumnSetItem)selectedEntry).ColumnSet;
            }
            // set back the original value
            return value;
        }


        /// <summary>
        /// List wrapper around a column set; null stands for "None".
        /// </summary>
        private class ColumnSetItem
        {
            private UltraTreeColumnSet columnSet;

            internal ColumnSetItem(UltraTreeColumnSet columnSet)
            {
                this.columnSet = columnSet;
            }

            internal UltraTreeColumnSet ColumnSet
            {
                get { return this.columnSet; }
            }

            public override string ToString()
            {
				// localized 'none'
                return (this.columnSet == null) ?  Shared.SR.GetString("LDR_None") : this.columnSet.ToString();
            }


        }
	}
}
