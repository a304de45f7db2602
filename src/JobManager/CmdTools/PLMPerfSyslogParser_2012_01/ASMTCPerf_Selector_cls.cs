/*
 * Property-grid drop-down editor that lists the names of CLAs_cls.ASMTCPerfOperationEnum in a
 * single-select list box. It preselects the name equal to the current value and closes the
 * drop-down as soon as the selection changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{
	public class ASMTCPerf_Selector_cls :  UITypeEditor 
	{
		private IWindowsFormsEditorService _editorService;

		public ASMTCPerf_Selector_cls()
		{
		}
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override  object  EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{
			_editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			ListBox _listBox = new ListBox();
			_listBox.SelectionMode = SelectionMode.One;
			_listBox.SelectedValueChanged += new EventHandler(OnListBoxSelectedValueChanged);

			List<string> ItemList = new List<string>();
			foreach (object enumObj in Enum.GetValues(typeof(CLAs_cls.ASMTCPerfOperationEnum)))
			{
				ItemList.Add(enumObj.ToString());
			}

			//Hinzufügen in ListBox
			foreach (string Item in ItemList)
			{
				int index = _listBox.Items.Add(Item);	
				// Equals compares the name with the current value object, so only a matching
				// string value preselects an item.
				if(Item.Equals(value))
				{
					_listBox.SelectedIndex = index;
				}
			}

			//Auswahl setzen
			_editorService.DropDownControl(_listBox);
			// If nothing is selected, the value passed in is returned unchanged. Otherwise the
			// enum name is returned as a string.
			if(_listBox.SelectedItem == null)
			{
				return value;
			}
			else
			{
				return _listBox.SelectedItem;
			}


		}

		//Events
		private void OnListBoxSelectedValueChanged(object sender, EventArgs e)
		{
			_editorService.CloseDropDown();
		}
	}
}
