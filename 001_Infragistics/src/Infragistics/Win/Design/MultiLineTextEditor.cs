using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// Edits a string property in a drop down multi-line text box.
	/// </summary>
	public class MultiLineTextEditor : UITypeEditor
	{
		/// <summary>
		/// The editor drops down.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Shows the value in a multi-line text box and returns what was typed there.
		/// </summary>
		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			IWindowsFormsEditorService editorService = provider == null ? null : provider.GetService( typeof( IWindowsFormsEditorService ) ) as IWindowsFormsEditorService;
			if ( editorService == null )
				return value;

			using ( TextBox textBox = new TextBox() )
			{
				textBox.Multiline = true;
				textBox.AcceptsReturn = true;
				textBox.ScrollBars = ScrollBars.Vertical;
				textBox.Height = 100;
				textBox.Text = value as string;
				editorService.DropDownControl( textBox );
				return textBox.Text;
			}
		}
	}
}
