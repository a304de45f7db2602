/*
 * Supplies a modal property-grid editor for a CustomVariables_cls value. It opens a
 * collection-editor dialog on the Variables list of a cloned value. On OK it returns a fresh
 * CustomVariables_cls holding the edited items; otherwise it returns the original object.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using VALSALOR.Tools.OrderedPropertyGrid;


namespace VALSALOR.PlmJobManager.JobServer
{
    public class CustomVariablesEditor : UITypeEditor
    {
        public CustomVariablesEditor()
        {
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            CustomVariables_cls newCustomVariables = new CustomVariables_cls();
            // The dialog is given the list from the CloneObject result rather than from value; on
            // cancel that result is dropped and value itself is returned.
            CustomVariables_cls customVariables = (CustomVariables_cls)VALSALOR.Tools.JF_Tools.CloneObject(value);
            JFCollectionEditor.JFCollectionEditorForm collectionEditorForm = new JFCollectionEditor.JFCollectionEditorForm();
            collectionEditorForm.JFCollectionEditorInitialize<CustomVariable_cls>(customVariables.Variables, ".xml", null, "", true, true, false);
            collectionEditorForm.Text = "Setup - Custom Variables";
            if (collectionEditorForm.ShowDialog() == DialogResult.OK)
            {
                object TempList = collectionEditorForm.ValueGet();
                newCustomVariables.Variables.AddRange((System.Collections.Generic.IEnumerable<CustomVariable_cls>)TempList);
            }
            else
            {
                newCustomVariables = (CustomVariables_cls)value;
            }

            collectionEditorForm.Dispose();
            // UITypeEditor's base EditValue hands back the object it is passed, so the grid
            // receives newCustomVariables.
            return base.EditValue(context, provider, newCustomVariables);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
