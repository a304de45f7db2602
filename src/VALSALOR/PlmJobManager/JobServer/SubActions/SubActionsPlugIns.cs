using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace VALSALOR.PlmJobManager.JobServer.SubActions
{
    /// <summary>
    /// Drop-down picker for an action name, filled from the actions found under the shared bin
    /// folder.
    /// </summary>
    public class Actions_TypeEditor_cls : UITypeEditor
    {
        private IWindowsFormsEditorService _editorService;

        /// <summary>
        /// Initializes a new instance of the <see cref="Actions_TypeEditor_cls"/> class.
        /// </summary>
        public Actions_TypeEditor_cls() { }

        /// <summary>
        /// GETS THE STYLE
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// EDITVALUE
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            _editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            ListBox list = new ListBox();
            list.SelectionMode = SelectionMode.One;
            // Any selection change closes the drop-down, so a single click commits the choice.
            list.SelectedValueChanged += new EventHandler(OnListBoxSelectedValueChanged);

            List<string> actions_l = SubActionSettingsFactory_cls.GetActions(SubActionSettings_cls.BinPublic_ClientServer_DP);
            foreach (string Action_l in actions_l)
            {
                int i = list.Items.Add(Action_l);
                // Preselecting the current value raises SelectedValueChanged before the drop-down
                // is open; CloseDropDown is called then as well.
                if (Action_l.Equals(value))
                {
                    list.SelectedIndex = i;
                }
            }
            // Blocks until the drop-down closes.
            _editorService.DropDownControl(list);
            // Nothing selected keeps the old value, so closing the list without a choice changes
            // nothing.
            return list.SelectedItem == null ? value : list.SelectedItem;
        }

        /// <summary>
        /// ON LIST BOX SELECTED VALUE CHANGED
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnListBoxSelectedValueChanged(object sender, EventArgs e)
        {
            _editorService.CloseDropDown();
        }
    }

    /// <summary>
    /// Drop-down picker for a sub-action that belongs to the action already chosen on the same
    /// settings object.
    /// </summary>
    public class SubActions_TypeEditor_cls : UITypeEditor
    {
        private IWindowsFormsEditorService _editorService;

        /// <summary>
        /// Initializes a new instance of the <see cref="SubActions_TypeEditor_cls"/> class.
        /// </summary>
        public SubActions_TypeEditor_cls() { }

        /// <summary>
        /// GETS THE STYLE
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// EDITVALUE
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            _editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            ListBox list = new ListBox();
            list.SelectionMode = SelectionMode.One;
            list.SelectedValueChanged += new EventHandler(OnListBoxSelectedValueChanged);

            // Requires the grid's edited object to be a SubActionSettings_cls; any other instance
            // type throws here.
            SubActionSettings_cls subActionSettings_l = (SubActionSettings_cls)context.Instance;

            // With no action chosen yet the list stays empty and the current value is kept.
            if (!string.IsNullOrEmpty(subActionSettings_l.ActionPropertyGrid))
            {
                List<string> subActions_l = SubActionSettingsFactory_cls.GetSubactions(subActionSettings_l.ActionPropertyGrid, SubActionSettings_cls.BinPublic_ClientServer_DP);
                foreach (string SubAction_l in subActions_l)
                {
                    int i = list.Items.Add(SubAction_l);

                    if (SubAction_l.Equals(value))
                    {
                        list.SelectedIndex = i;
                    }
                }
            }

            _editorService.DropDownControl(list);
            return list.SelectedItem == null ? value : list.SelectedItem;
        }

        /// <summary>
        /// ON LIST BOX SELECTED VALUE CHANGED
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnListBoxSelectedValueChanged(object sender, EventArgs e)
        {
            _editorService.CloseDropDown();
        }
    }

    /// <summary>
    /// SELECTS THE XML ( XMLNAME_NE OF AN OPEN JOB SETTINGS)
    /// </summary>
    public class SubActionXML_Selector_cls : UITypeEditor
    {
        private IWindowsFormsEditorService _editorService;

        /// <summary>
        /// Initializes a new instance of the <see cref="SubActionXML_Selector_cls"/> class.
        /// </summary>
        public SubActionXML_Selector_cls() { }

        /// <summary>
        /// GETS THE STYLE
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// EDITVALUE
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            _editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            ListBox list = new ListBox();
            list.SelectionMode = SelectionMode.One;
            list.SelectedValueChanged += new EventHandler(OnListBoxSelectedValueChanged);

            // No open list gives an empty drop-down, so the value stays as it is.
            if (SubActionSettings_cls.SubActionSettingsListCurrent != null)
            {
                foreach (SubActionSettings_cls subActionSettings_l in SubActionSettings_cls.SubActionSettingsListCurrent)
                {
                    int i = list.Items.Add(subActionSettings_l.XmlFile_NE);

                    if (subActionSettings_l.XmlFile_NE.Equals(value))
                    {
                        list.SelectedIndex = i;
                    }
                }
            }

            _editorService.DropDownControl(list);
            return list.SelectedItem == null ? value : list.SelectedItem;
        }

        /// <summary>
        /// ON LIST BOX SELECTED VALUE CHANGED
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnListBoxSelectedValueChanged(object sender, EventArgs e)
        {
            _editorService.CloseDropDown();
        }
    }

    /// <summary>
    /// SELECTS ON OR OFF
    /// </summary>
    public class ON_OFF_Selector_cls : UITypeEditor
    {
        private IWindowsFormsEditorService _editorService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ON_OFF_Selector_cls"/> class.
        /// </summary>
        public ON_OFF_Selector_cls() { }

        /// <summary>
        /// GETS THE STYLE
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// EDITVALUE
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            _editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            ListBox list = new ListBox();
            list.SelectionMode = SelectionMode.One;
            list.SelectedValueChanged += new EventHandler(OnListBoxSelectedValueChanged);

            List<string> ON_OFF_l = new List<string>() { "ON", "OFF" };

            foreach (string ON_OFF_Element_l in ON_OFF_l)
            {
                int i = list.Items.Add(ON_OFF_Element_l);
                if (ON_OFF_Element_l.Equals(value))
                {
                    list.SelectedIndex = i;
                }
            }

            _editorService.DropDownControl(list);
            return list.SelectedItem == null ? value : list.SelectedItem;
        }

        /// <summary>
        /// ON LIST BOX SELECTED VALUE CHANGED
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnListBoxSelectedValueChanged(object sender, EventArgs e)
        {
            _editorService.CloseDropDown();
        }
    }

    /// <summary>
    /// SELECTS TRUE OR FALSE
    /// </summary>
    public class TRUE_FALSE_Selector_cls : UITypeEditor
    {
        private IWindowsFormsEditorService _editorService;

        /// <summary>
        /// Initializes a new instance of the <see cref="TRUE_FALSE_Selector_cls"/> class.
        /// </summary>
        public TRUE_FALSE_Selector_cls() { }

        /// <summary>
        /// GETS THE STYLE
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// EDITVALUE
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            _editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            ListBox list = new ListBox();
            list.SelectionMode = SelectionMode.One;
            list.SelectedValueChanged += new EventHandler(OnListBoxSelectedValueChanged);

            List<string> ON_OFF_l = new List<string>() { "True", "False" };

            foreach (string ON_OFF_Element_l in ON_OFF_l)
            {
                int i = list.Items.Add(ON_OFF_Element_l);
                if (ON_OFF_Element_l.Equals(value))
                {
                    list.SelectedIndex = i;
                }
            }

            _editorService.DropDownControl(list);
            return list.SelectedItem == null ? value : list.SelectedItem;
        }

        /// <summary>
        /// ON LIST BOX SELECTED VALUE CHANGED
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnListBoxSelectedValueChanged(object sender, EventArgs e)
        {
            _editorService.CloseDropDown();
        }
    }

    /// <summary>
    /// CLAPARAM INFO
    /// </summary>
    public class ClaParamInfo_cls
    {
        private string _ParameterName;
        private bool _IsGlobalParameter;

        public string ParameterName
        {
            get { return _ParameterName; }
            set { _ParameterName = value; }
        }

        public bool IsGlobalParameter
        {
            get { return _IsGlobalParameter; }
            set { _IsGlobalParameter = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClaParamInfo_cls"/> class.
        /// </summary>
        public ClaParamInfo_cls() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClaParamInfo_cls"/> class.
        /// </summary>
        /// <param name="parameterName_p">The parameter name_p.</param>
        /// <param name="isGlobalParameter_p">if set to <c>true</c> [is global parameter_p].</param>
        public ClaParamInfo_cls(string parameterName_p, bool isGlobalParameter_p)
        {
            ParameterName = parameterName_p;
            IsGlobalParameter = isGlobalParameter_p;
        }

        /// <summary>
        /// Gets the specified parameter name_p.
        /// </summary>
        /// <param name="parameterName_p">The parameter name_p.</param>
        /// <returns></returns>
        public static ClaParamInfo_cls Get(string parameterName_p)
        {
            return new ClaParamInfo_cls(parameterName_p, false);
        }

        /// <summary>
        /// Gets the global.
        /// </summary>
        /// <param name="parameterName_p">The parameter name_p.</param>
        /// <returns></returns>
        public static ClaParamInfo_cls GetGlobal(string parameterName_p)
        {
            return new ClaParamInfo_cls(parameterName_p, true);
        }
    }
}
