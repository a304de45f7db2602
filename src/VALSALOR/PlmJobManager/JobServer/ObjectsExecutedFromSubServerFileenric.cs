/*
 * Lets a property grid edit a script definition, made of script text and a parameter string,
 * through a modal dialog. The Editor attribute on GenericScript_Def ties it to
 * GenericScriptEditor, whose GetEditStyle makes the grid show a "..." button. On click, EditValue
 * asks the static EditForm_Get_Delegate for a form and shows it through the editor service. It
 * then calls the optional static SaveProperties_Delegate. Both delegates are static, so all editor
 * instances share them, and EditForm_Get_Delegate must be set before any edit.
 */
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using Microsoft.VisualBasic;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

namespace VALSALOR.PlmJobManager.JobServer
{
	[Serializable]
    [Editor(typeof(GenericScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class GenericScript_Def
	{
		string _Script;
		public string Script
		{
			get
			{
				return _Script;
			}
			set
			{
				_Script = value;
			}
		}

		string _Params;
		public string Params
		{
			get
			{
				return _Params;
			}
			set
			{
				_Params = value;
			}

		}

		public GenericScript_Def()
		{
		}

		/// <summary>
		/// The grid shows this text as the value, so an empty definition shows as blank.
		/// </summary>
		public override string ToString()
		{
			return this.Script;
		}
	}

	public class GenericScriptEditor : System.Drawing.Design.UITypeEditor
	{
		static System.Func<GenericScript_Def, Form> _EditForm_Get_Delegate = null;
		public static System.Func<GenericScript_Def, Form> EditForm_Get_Delegate
		{
			get
			{
				return _EditForm_Get_Delegate;
			}
			set
			{
				_EditForm_Get_Delegate = value;
			}
		}
		

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return System.Drawing.Design.UITypeEditorEditStyle.Modal;
		}

		static System.Action _SaveProperties_Delegate = null;
		public static System.Action SaveProperties_Delegate
		{
			get
			{
				return _SaveProperties_Delegate;
			}
			set
			{
				_SaveProperties_Delegate = value;
			}
		}
		/// <summary>
		/// A null or foreign value is replaced by a new empty definition. The form edits that
		/// instance in place, and the same object is returned, so the grid sees the changes.
		/// Without an editor service, the original value comes back unchanged, not the new
		/// instance.
		/// </summary>
		public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
		{
			var svc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			var script = value as GenericScript_Def;

			if (script == null)
			{
				script = new GenericScript_Def();
			}

			if (svc != null)
			{
				using (var form = EditForm_Get_Delegate(script))
				{
					// The dialog result is ignored, so closing the form by any means keeps
					// whatever the form already wrote into the object.
					svc.ShowDialog(form);
					value = script;
					// This runs after the dialog closes on every edit; with no callback set,
					// nothing is saved here.
					SaveProperties_Delegate?.Invoke();
				}
			}

			return value;
		}
	}

	public class JobDataObjectsPackageStatistic_cls
	{


        JobDataObjectsPackage_cls _JobDataObjectsPackage_Obj;
        JobDataObjectsPackage_cls JobDataObjectsPackage_Obj
        {
            get { return this._JobDataObjectsPackage_Obj; }
            set { this._JobDataObjectsPackage_Obj = value; }
        }
		public JobDataObjectsPackageStatistic_cls()
		{
            JobDataObjectsPackage_Obj = null;
		}

        public JobDataObjectsPackageStatistic_cls(JobDataObjectsPackage_cls JobDataObjectsPackage_Obj_p)
		{
            JobDataObjectsPackage_Obj = null;
            JobDataObjectsPackage_Obj = JobDataObjectsPackage_Obj_p;
        }

        public void XX()
        {
            foreach (ObjectData_cls looart_ObjectData_Obj in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
            {

            }
        }
    }
}
