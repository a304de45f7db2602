namespace Infragistics.Win.UltraWinGrid
{
	using System;
	using System.Windows.Forms ;
	using System.Windows.Forms.Design ;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Security.Permissions;

	///	<summary>
	/// Invokes column editor at design time.
	/// </summary>
	[System.Security.Permissions.PermissionSet (System.Security.Permissions.SecurityAction.LinkDemand, Name="FullTrust")]
	[System.Security.Permissions.PermissionSet (System.Security.Permissions.SecurityAction.InheritanceDemand, Name="FullTrust")]
	public class ColumnUITypeEditor : UITypeEditor
	{
		/// <summary>
		/// Retrieves the editing style of this editor. 
		/// </summary>
		/// <param name="context">A type descriptor context (optional).</param>
		/// <returns>Modal edit style.</returns>
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary >
		///	 Edits the specified value with the specified UITypeEditorEditStyle.
		/// </summary>
		/// <param name="context">A type descriptor context (optional).</param>
		/// <param name="provider">the service provider.</param>
		/// <param name="value">The value.</param>
		/// <returns>Either the original or a new value to replace it with.</returns>
		public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			// Without a context instance, a provider, an editor service and a ColumnsCollection
			// value, the value is returned unchanged.
			if (context != null && context.Instance != null && provider != null)
			{
				IWindowsFormsEditorService edSvc = null ;
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (edSvc != null && value != null && value is ColumnsCollection)
				{
					try
					{
						// Exceptions from the dialog are swallowed, and the original value is
						// returned whether or not it was edited.
						edSvc.ShowDialog(new ColumnEditorDialog((ColumnsCollection)value));
					} 
					catch(Exception) {}
				}
			}
			return value;
		}
	}
}
