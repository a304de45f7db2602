/*
 * Builds a modal dialog with one label and number box per margin, filled from the current value,
 * and shows it through the designer's editor service when one is found. Pressing OK returns new
 * margins built from the four boxes; any other close returns the value as passed in.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.Win
{
	/// <summary>
	/// The design time editor of <see cref="ImageBackgroundStretchMargins"/>: a dialog with the four
	/// margins.
	/// </summary>
	public class ImageBackgroundStretchMarginsTypeEditor : UITypeEditor
	{
		/// <summary>
		/// Modal makes a property grid show an ellipsis button that opens EditValue.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			ImageBackgroundStretchMargins margins = value as ImageBackgroundStretchMargins;

			// A null or non-margins value starts the boxes at zero.
			if ( null == margins )
				margins = new ImageBackgroundStretchMargins( 0, 0, 0, 0 );

			using ( Form form = new Form( ) )
			{
				form.Text = typeof( ImageBackgroundStretchMargins ).Name;
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.MinimizeBox = false;
				form.MaximizeBox = false;
				form.StartPosition = FormStartPosition.CenterParent;
				form.ClientSize = new Size( 220, 160 );

				string[] names = new string[] { "Left", "Top", "Right", "Bottom" };
				int[] values = new int[] { margins.Left, margins.Top, margins.Right, margins.Bottom };
				NumericUpDown[] editors = new NumericUpDown[4];

				for ( int i = 0; i < 4; i++ )
				{
					Label label = new Label( );
					label.Text = names[i];
					label.SetBounds( 10, 12 + i * 28, 80, 20 );

					NumericUpDown editor = new NumericUpDown( );
					editor.Minimum = 0;
					editor.Maximum = int.MaxValue;
					// Negative margins show as zero, since a value below Minimum would throw.
					editor.Value = Math.Max( 0, values[i] );
					editor.SetBounds( 100, 10 + i * 28, 100, 20 );

					form.Controls.Add( label );
					form.Controls.Add( editor );
					editors[i] = editor;
				}

				Button ok = new Button( );
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds( 125, 125, 75, 25 );
				form.Controls.Add( ok );
				form.AcceptButton = ok;

				// Without a provider or editor service, the form is shown on its own.
				IWindowsFormsEditorService service = null != provider ? provider.GetService( typeof( IWindowsFormsEditorService ) ) as IWindowsFormsEditorService : null;
				DialogResult result = null != service ? service.ShowDialog( form ) : form.ShowDialog( );

				if ( result != DialogResult.OK )
					return value;

				// The decimal values cast safely to int, since Maximum is int.MaxValue.
				return new ImageBackgroundStretchMargins( (int)editors[0].Value, (int)editors[1].Value, (int)editors[2].Value, (int)editors[3].Value );
			}
		}
	}
}
