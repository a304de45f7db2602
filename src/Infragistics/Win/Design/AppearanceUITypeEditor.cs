/*
 * Lets a designer replace an appearance property with an appearance from the same holder's
 * collection. EditValue shows the collection's items in a drop-down list and keeps the current
 * value unless an item is clicked. A click closes the drop-down through the stored editor service.
 * A value that is not an AppearanceBase, or that has no holder, collection or items, is returned
 * unchanged.
 */
namespace Infragistics.Win.Design
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.InteropServices;
    using System.Windows.Forms.Design;

    [ComVisible(false)]
    public class AppearanceUITypeEditor : UITypeEditor
    {
        private IWindowsFormsEditorService edSvc;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && context.Instance != null && provider != null)
            {
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                AppearanceBase appearance = value as AppearanceBase;
                if (edSvc != null && appearance != null)
                {
                    // With nothing to choose from, no drop-down is shown.
                    if (appearance.Holder == null || appearance.Holder.Collection == null || appearance.Holder.Collection.Count == 0)
                    {
                        return value;
                    }

                    DropDownListBox listBox = CreateListBox(appearance);
                    edSvc.DropDownControl(listBox);
                    if (listBox.SelectedItem != null && listBox.WasItemClicked)
                    {
                        value = listBox.SelectedItem;
                    }
                }
            }
            return value;
        }

        private DropDownListBox CreateListBox(AppearanceBase appearance)
        {
            Appearance[] items = GetAppearanceItems(appearance);
            // The current appearance is passed to the list along with the items.
            DropDownListBox listBox = new DropDownListBox(items, appearance);
            listBox.Click += OnListClick;
            return listBox;
        }

        private static Appearance[] GetAppearanceItems(AppearanceBase appearance)
        {
            // EditValue already returns early in this case; the check guards other callers.
            if (appearance == null || appearance.Holder == null)
            {
                throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_ArgumentNullException_4"));
            }

            AppearancesCollection collection = appearance.Holder.Collection;
            if (collection == null)
            {
                // A missing collection gives an empty array rather than null.
                return new Appearance[0];
            }

            List<Appearance> items = new List<Appearance>(collection.Count);
            foreach (Appearance item in collection)
            {
                items.Add(item);
            }
            return items.ToArray();
        }

        /// <summary>
        /// Closing the drop-down makes DropDownControl in EditValue return.
        /// </summary>
        private void OnListClick(object sender, EventArgs e)
        {
            if (edSvc != null)
            {
                edSvc.CloseDropDown();
            }
        }
    }
}
