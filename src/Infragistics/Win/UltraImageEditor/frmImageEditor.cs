namespace Infragistics.Win.UltraImageEditor
{
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The image editor's form: an <see cref="UltraImageEditor"/> filling it, and the text toolbar, shown while the editor draws
	/// text, whose font the editor draws text in.
	/// </summary>
	internal class frmImageEditor : Form
	{
		private readonly UltraImageEditor imageEditor;
		private readonly frmTextToolbar textToolbar;

		internal frmImageEditor(UltraImageEditor imageEditor)
		{
			this.imageEditor = imageEditor;
			imageEditor.Dock = DockStyle.Fill;
			this.Controls.Add(imageEditor);
			this.textToolbar = new frmTextToolbar(this, imageEditor.DrawingFont);
			this.AddOwnedForm(this.textToolbar);
			imageEditor.EditModeChanged += delegate { this.textToolbar.Visible = imageEditor.EditMode == ImageEditMode.DrawText; };
		}

		/// <summary>The text toolbar's font changed: the editor draws text in it.</summary>
		internal void TextToolbar_OnFontChanged()
		{
			this.imageEditor.DrawingFont = new Font(this.textToolbar.FontName, this.textToolbar.FontSize, this.textToolbar.FontStyle);
		}
	}
}
