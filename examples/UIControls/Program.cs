/*
 * Builds one form with two scroll bars and an EditorsControl; Main only turns on visual styles and
 * runs that form. Both scroll bars share the range 0–100 and start at 40. The editors are added as
 * combo, masked and date, which is also their order from top to bottom.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;

namespace UIControls
{
	/// <summary>
	/// A form with the library's scroll bars and editors: a value list editor, a masked editor and a date editor.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new ControlsForm());
		}
	}

	internal class ControlsForm : Form
	{
		public ControlsForm()
		{
			this.Text = "Infragistics.Win controls";
			this.ClientSize = new Size(420, 240);

			UltraScrollBar horizontal = new UltraScrollBar();
			horizontal.Orientation = Orientation.Horizontal;
			horizontal.Bounds = new Rectangle(10, 10, 300, 20);
			horizontal.Minimum = 0;
			horizontal.Maximum = 100;
			horizontal.Value = 40;

			UltraScrollBar vertical = new UltraScrollBar();
			vertical.Orientation = Orientation.Vertical;
			vertical.Bounds = new Rectangle(380, 10, 20, 200);
			vertical.Minimum = 0;
			vertical.Maximum = 100;
			vertical.Value = 40;

			// Each item pairs a data value with its display text; the combo's value 9302 is the
			// data value of the second item.
			ValueList parts = new ValueList();
			parts.ValueListItems.Add(9301, "9301 Housing");
			parts.ValueListItems.Add(9302, "9302 Cover");

			EditorsControl editors = new EditorsControl();
			// A height of 120 fits the three 32-pixel rows; the last one ends at 92.
			editors.Bounds = new Rectangle(10, 50, 300, 120);
			editors.AddCombo(9302, parts);
			editors.AddMasked(98765, "###-##");
			editors.AddDate(new DateTime(2026, 12, 13));

			this.Controls.Add(horizontal);
			this.Controls.Add(vertical);
			this.Controls.Add(editors);
		}
	}
}
