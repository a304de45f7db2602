/*
 * Opens SoundEditor as a modal dialog and returns its Value when it closes with Ok or Remove
 * Sound, otherwise the unchanged value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.Win.Misc.Design
{
	/// <summary>
	/// Type editor that shows a modal <see cref="SoundEditor"/> dialog to edit a sound property.
	/// </summary>
	public class SoundPropertyUITypeEditor : UITypeEditor
	{
		/// <summary>
		/// Fetched from the provider on each EditValue call.
		/// </summary>
		private IWindowsFormsEditorService edSvc;

		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			this.edSvc = (IWindowsFormsEditorService)provider.GetService( typeof( IWindowsFormsEditorService ) );

			SoundEditor editor = new SoundEditor( value );
			DialogResult result = this.edSvc.ShowDialog( editor );

			if ( result == DialogResult.OK )
				value = editor.Value;

			return value;
		}
	}
}
