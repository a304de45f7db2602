using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;

namespace Infragistics.Shared
{
	#region AboutDialogEditor class
	/// <summary>
	/// UITypeEditor for displaying an dialog containing version information.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	[ComVisible(false)]
	public sealed class AboutDialogEditor : UITypeEditor
	{


		/// <summary>
		/// Returns 'Modal'
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
		
		/// <summary>
		/// Displays the AboutDialog
		/// </summary>
		/// <param name="context"></param>
		/// <param name="provider"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override object EditValue( System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{			
			IUltraLicensedComponent component = context.Instance as IUltraLicensedComponent;
			if ( component != null )
			{
				// The dialog is disposed as soon as it closes. When the edited instance is not an
				// IUltraLicensedComponent, no dialog is shown.
				using ( AboutDialog d = new AboutDialog( component ) )
				{
					d.ShowDialog();
				}
			}

			// This always returns null, whether or not a dialog was shown.
			return null;
		}


	}
	#endregion

}
