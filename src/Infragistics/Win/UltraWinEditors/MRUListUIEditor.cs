#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;

#endregion // Using directives

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Editor UI for MRU list of <see cref="UltraComboEditor"/> object.
	/// </summary>
	[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.InheritanceDemand, Name="FullTrust")]
	[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name="FullTrust")]	
	public class MRUListUIEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// Set on each EditValue call from the provider, so it only refers to the editor service of
		/// the current edit.
		/// </summary>
		private IWindowsFormsEditorService edSvc = null;

		#region GetEditStyle

		/// <summary>
		/// Determines the edit style in property grid
		/// </summary>
		/// <param name="context">Context</param>
		/// <returns>The edit style</returns>
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) 
		{		   
			return System.Drawing.Design.UITypeEditorEditStyle.Modal;
		}  
		#endregion // GetEditStyle

		#region EditValue

		/// <summary>
		/// Shows the dialog to edit the value
		/// </summary>
		/// <param name="context">Context</param>
		/// <param name="provider">Provider</param>
		/// <param name="value">Value to edit</param>
		/// <returns>New value</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			// Computed from the incoming value but never read; the dialog starts from ce.MRUList.
			object []MRUItemsList = value as object [];

			UltraComboEditor ce = context.Instance as UltraComboEditor;

			// No UltraComboEditor object, return null MRUList.
			if (ce == null)
				return null;

			// Let the user know that there are no items in the list
			if (ce.Items.Count == 0)
				throw new InvalidOperationException(Shared.SR.GetString("LE_InvalidOperationException_16"));
				
			// A bound editor's items come from its data source, so the MRU list is not edited
			// here.
			if ( ce.ShouldSerializeDataSource() ) 
				throw new InvalidOperationException(Shared.SR.GetString("LE_MRUListUIEditor_NotWhenBound"));

			// Create the dialog that contains the MRUList UI editor.
			frmMRUItemsUIEditor mruUIEditor = new frmMRUItemsUIEditor(ce.ValueList, ce.MRUList, ce.MaxMRUItems);
			// Make it a child of the value list dialog.
			this.edSvc.ShowDialog(mruUIEditor);

			// Get the MRU list items from the dialog.
			value = mruUIEditor.GetMRUList();
		
			// Whatever the dialog returns replaces the property value, even when the dialog was
			// cancelled.
			return value;
		}
		#endregion // EditValue
	}
}
