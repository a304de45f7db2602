/*
 * Lets a property grid append a property-name token to a property's text value, picking it from a
 * drop-down list of the public properties of `PropertyGitterVar_Selector_cls.ObjectType`. When
 * that type is not set, no drop-down is offered and the value passes through unchanged.
 * `EditValue` opens the list and blocks until the list closes. A selection change closes the list
 * through the editor service kept in `_editorService`. The chosen token is then combined with the
 * existing value.
 */
namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// UI type editor whose drop-down and edit behaviour both depend on the static `ObjectType` of
    /// `PropertyGitterVar_Selector_cls`, not on the `ObjectType` declared here.
    /// </summary>
    public class PropertyGitterVar_Append_cls : System.Drawing.Design.UITypeEditor
    {
        private System.Windows.Forms.Design.IWindowsFormsEditorService _editorService;
        private static System.Type _ObjectType;
        static PropertyGitterVar_Append_cls() {
            ObjectType = null;
        }

        public PropertyGitterVar_Append_cls()
        {
        }

        public static System.Type ObjectType
        {
            get {
                return _ObjectType;
            }
            set {
                _ObjectType = value;
            }
        }

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(
            System.ComponentModel.ITypeDescriptorContext context)
        {
            System.Drawing.Design.UITypeEditorEditStyle editStyle;
            // Without a selector type there are no property names to list, so the grid shows no
            // drop-down button.
            if (PropertyGitterVar_Selector_cls.ObjectType == null)
            {
                editStyle = System.Drawing.Design.UITypeEditorEditStyle.None;
            }
            else
            {
                editStyle = System.Drawing.Design.UITypeEditorEditStyle.DropDown;
            }
            return editStyle;
        }

        public override object EditValue(
            System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider,
            object value)
        {
            // Stored in a field because `OnListBoxSelectedValueChanged` needs the same service to
            // close the drop-down.
            _editorService =
                (System.Windows.Forms.Design.IWindowsFormsEditorService)
                provider.GetService(typeof ( System.Windows.Forms.Design.IWindowsFormsEditorService));
            object result;
            if (PropertyGitterVar_Selector_cls.ObjectType == null)
            {
                result = value;
            }
            else
            {
                try
                {
                    System.Windows.Forms.ListBox listBox = new System.Windows.Forms.ListBox();
                    listBox.SelectionMode = System.Windows.Forms.SelectionMode.One;
                    // Any change of selection closes the drop-down at once, so one click both
                    // picks and commits an item.
                    listBox.SelectedValueChanged += OnListBoxSelectedValueChanged;
                    System.Reflection.PropertyInfo[] properties = PropertyGitterVar_Selector_cls.ObjectType.GetProperties();
                    int preIndex = -1;
                    int index = 0;
                    for (; index < properties.Length; index = checked( index + 1 ))
                    {
                        System.Reflection.PropertyInfo property = properties[index];
                        try
                        {
                            // Each item is the property name wrapped in '#', e.g. a property Name
                            // becomes "#Name#".
                            string itemText = string.Format("#{0}#", property.Name);
                            int itemIndex = listBox.Items.Add(itemText);
                            // This matches only when the current value is a string equal to the
                            // item text. That item is preselected, and its index is remembered so
                            // that re-picking it counts as no change.
                            if (itemText.Equals(System.Runtime.CompilerServices.RuntimeHelpers.GetObjectValue(value)))
                            {
                                // Setting `SelectedIndex` here can raise `SelectedValueChanged`
                                // before the list is shown. `preIndex` lets the result check below
                                // treat that preselection as no change.
                                listBox.SelectedIndex = itemIndex;
                                preIndex = itemIndex;
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    _editorService.DropDownControl(listBox);
                    // `DropDownControl` returns once the list closes. An empty selection or the
                    // preselected item leaves the value as it was.
                    if (listBox.SelectedItem == null || listBox.SelectedIndex == preIndex)
                    {
                        result = value;
                    }
                    else
                    {
                        // Uses Visual Basic `+` semantics, which concatenates strings. For
                        // example, value "#A#" plus selection "#B#" gives "#A##B#".
                        result = Microsoft.VisualBasic.CompilerServices.Operators.AddObject(value, listBox.SelectedItem);
                    }
                }
                catch (System.Exception)
                {
                    // Any failure while building or showing the list leaves the property value
                    // unchanged.
                    result = value;
                }
            }
            return result;
        }

        private void OnListBoxSelectedValueChanged(object sender, System.EventArgs e)
        {
            _editorService.CloseDropDown();
        }
    }
}
