using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// The design time editor of a text property that may span several lines: a drop down text box, as the
	/// framework's multi-line string editor shows it.
	/// </summary>
	public class MultiLineTextEditor : UITypeEditor
	{
		private readonly MultilineStringEditor editor = new MultilineStringEditor();

		/// <summary>
		/// The text is edited in a drop down.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return this.editor.GetEditStyle(context);
		}

		/// <summary>
		/// Edits the text in the drop down and returns it.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			return this.editor.EditValue(context, provider, value);
		}
	}
}
