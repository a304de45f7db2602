/*
 * Provides a property-grid drop-down that lists every public property of a type as a #Name# token
 * and appends the chosen token to the edited value. The type is read from
 * PropertyGitterVar_Selector_cls.ObjectType; while that is null, the grid shows no editor button
 * and EditValue returns the value unchanged. EditValue keeps the editor service in a field so that
 * the list box's selection handler can close the drop-down once an entry is picked.
 */
namespace VALSALOR.PlmJobManager.JobServer
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using Microsoft.VisualBasic.CompilerServices;
    //for PropertyGitter Editor
    //appends a selected #PropertyName# variable to the current value
    public class PropertyGitterVar_Append_cls : UITypeEditor
    {
        private IWindowsFormsEditorService _editorService;
        private static Type _ObjectType;
        static PropertyGitterVar_Append_cls()
        {
            ObjectType = null;
        }
        public PropertyGitterVar_Append_cls() { }
        public static Type ObjectType
        {
            get { return _ObjectType; }
            set { _ObjectType = value; }
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (PropertyGitterVar_Selector_cls.ObjectType == null)
            {
                return UITypeEditorEditStyle.None;
            }
            return UITypeEditorEditStyle.DropDown;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            _editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (PropertyGitterVar_Selector_cls.ObjectType == null)
            {
                return value;
            }
            try
            {
                ListBox tListBox = new ListBox();
                tListBox.SelectionMode = SelectionMode.One;
                // Picking an entry closes the drop-down, which lets the blocking DropDownControl
                // call below return.
                tListBox.SelectedValueChanged += OnListBoxSelectedValueChanged;
                int tPreIndex = -1;
                foreach (PropertyInfo tProperty in PropertyGitterVar_Selector_cls.ObjectType.GetProperties())
                {
                    try
                    {
                        string tVarName = $"#{tProperty.Name}#";
                        int tIndex = tListBox.Items.Add(tVarName);
                        // Remembers the entry equal to the current value, so choosing it again
                        // counts as no change.
                        if (tVarName.Equals(value))
                        {
                            tListBox.SelectedIndex = tIndex;
                            tPreIndex = tIndex;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                _editorService.DropDownControl(tListBox);
                if (tListBox.SelectedItem == null || tListBox.SelectedIndex == tPreIndex)
                {
                    return value;
                }
                // Operators.AddObject applies the Visual Basic + operator, which concatenates
                // strings, e.g. "Out_" and "#Name#" give "Out_#Name#".
                return Operators.AddObject(value, tListBox.SelectedItem);
            }
            catch (Exception)
            {
                // Any failure while building or showing the list leaves the value as it was.
                return value;
            }
        }
        private void OnListBoxSelectedValueChanged(object sender, EventArgs e)
        {
            _editorService.CloseDropDown();
        }
    }
}
