/*
 * Provides a drop-down property-grid editor that lists every public property of a type as #Name#
 * and returns the chosen entry as the new value. The type comes from the static ObjectType, shared
 * by all instances, so it must be set before the grid opens the editor. While it is null,
 * GetEditStyle offers no UI and EditValue returns values unchanged. Picking an entry closes the
 * drop-down through the SelectedValueChanged handler, which needs the editor service kept in a
 * field.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;


namespace VALSALOR.PlmJobManager.JobServer
{
    public class PropertyGitterVar_Selector_cls:UITypeEditor
    {
        private System.Windows.Forms.Design.IWindowsFormsEditorService _editorService;
        /// <summary>
        /// Static, so one setting applies at once to every property that uses this editor.
        /// </summary>
        private static Type _ObjectType = null;

        public static Type ObjectType
        {
            get { return _ObjectType; }
            set { _ObjectType = value; }
        }

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            if (ObjectType == null)
            {
                return UITypeEditorEditStyle.None;
            }
            else
            {
                return UITypeEditorEditStyle.DropDown;
            }
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Kept in a field because OnListBoxSelectedValueChanged, not this method, closes the
            // drop-down.
            _editorService = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
            if (ObjectType == null)
            {
                // No object type defined, nothing to select from
                return value;
            }

            try
            {
                System.Windows.Forms.ListBox lb = new System.Windows.Forms.ListBox();
                lb.SelectionMode = System.Windows.Forms.SelectionMode.One;

                lb.SelectedValueChanged += OnListBoxSelectedValueChanged;

                foreach (PropertyInfo PropDef_e in ObjectType.GetProperties())
                {
                    try
                    {
                        // Entries are wrapped in #, e.g. a property Name appears as #Name#, and
                        // the current value is preselected only if it equals that exact string.
                        string tmpItemString = string.Format("#{0}#", PropDef_e.Name);
                        int i = lb.Items.Add(tmpItemString);

                        // if this is the current item, select it
                        if (tmpItemString.Equals(value))
                            lb.SelectedIndex = i;
                    }
                    catch (Exception)
                    { }
                }
                // show the dropdown
                _editorService.DropDownControl(lb);

                // Closing the drop-down without a pick leaves SelectedItem null unless the current
                // value was preselected; any exception above also falls back to the original
                // value.
                if (lb.SelectedItem == null)
                {
                    // No Item selected, return original value
                    return value;
                }

                // Return the selected value
                return lb.SelectedItem;
            }
            catch (Exception)
            {
                return value;
            }

        }

        private void OnListBoxSelectedValueChanged(object sender, EventArgs e)
        {
            // close the dropdown
            _editorService.CloseDropDown();
        }

    }


}
