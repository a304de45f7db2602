/*
 * Drives the grid's editor columns through a shown form. Each grid is either bound to a table or
 * given unbound rows. A cell is put in edit mode, keys are fed in through the nested grid
 * subclasses, and the edit is ended. Each test then checks the table's or cell's value, the
 * editor's mode, a column's settings, or whether a key counts as input. Keys reach the grid
 * through its protected key handlers, not window messages. Each form is disposed at the end of its
 * test, and the grid goes with it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraDataGridView;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// The data grid view's columns: a DataGridView shows a DataTable's rows through the columns' editors and edits a
    /// cell's value through them.
    /// </summary>
    public class DataGridViewTests
    {
        // The grid's key handling, as a user's keys reach it.
        private class Grid : DataGridView
        {
            /// <summary>
            /// Hands each character to OnKeyPress in order, with no key-down before it, so only the
            /// cell's key-press handling sees typed text.
            /// </summary>
            public void Type(string text)
            {
                foreach (char c in text)
                    this.OnKeyPress(new KeyPressEventArgs(c));
            }

            /// <summary>
            /// Raises only the key-down, with no modifiers; non-character keys such as Back are
            /// handled there.
            /// </summary>
            public void Press(Keys key)
            {
                this.OnKeyDown(new KeyEventArgs(key));
            }
        }

        [Fact]
        public void TheColumnsShowATablesRowsAndTheCellsTakeAnEditedValueAndRefuseOneTheirMaskRefuses()
        {
            // The Part column stores raw characters without the mask's dash; the dash appears only
            // in the formatted value, so "AB12" shows as "AB-12".
            DataTable table = new DataTable();
            table.Columns.Add("Part", typeof(string));
            table.Columns.Add("Qty", typeof(int));
            table.Rows.Add("AB12", 12);
            table.Rows.Add("CD34", 40);

            using (Form form = new Form())
            {
                // With AutoGenerateColumns off, the table adds no text columns of its own beside
                // the two editor columns. With AllowUserToAddRows off, the row count stays at the
                // table's two rows.
                Grid grid = new Grid { AutoGenerateColumns = false, AllowUserToAddRows = false, Dock = DockStyle.Fill };
                UltraMaskEditorColumn part = new UltraMaskEditorColumn { DataPropertyName = "Part", InputMask = ">AA-##" };
                UltraNumericEditorColumn qty = new UltraNumericEditorColumn { DataPropertyName = "Qty" };
                grid.Columns.AddRange(part, qty);
                form.Controls.Add(grid);
                // The columns are added first and then bound, so each finds its data through its
                // DataPropertyName.
                grid.DataSource = table;
                form.Show();

                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("AB-12", grid.Rows[0].Cells[0].FormattedValue);
                Assert.Equal("40", grid.Rows[1].Cells[1].FormattedValue);
                // The bitmap is only disposed, so this step just paints every visible cell through
                // its column's editor.
                using (Bitmap bitmap = new Bitmap(grid.Width, grid.Height))
                    grid.DrawToBitmap(bitmap, new Rectangle(Point.Empty, grid.Size));

                // A part number typed over the last two places of its mask goes to the table.
                grid.CurrentCell = grid.Rows[0].Cells[0];
                Assert.True(grid.BeginEdit(false));
                Assert.True(part.Editor.IsInEditMode);
                // Position 5 follows the last character of the five shown, "AB-12". Two Backs
                // remove the 2 and the 1, and "56" fills those digit places, so the cell shows
                // "AB-56" and the table stores "AB56".
                part.Editor.SelectionStart = 5;
                grid.Press(Keys.Back);
                grid.Press(Keys.Back);
                grid.Type("56");
                Assert.True(grid.EndEdit());
                Assert.False(part.Editor.IsInEditMode);
                Assert.Equal("AB56", table.Rows[0]["Part"]);

                // A letter where the mask wants a digit is refused, and the part number it leaves unfinished is refused
                // too: the grid reports a data error and the table keeps its value.
                int dataErrors = 0;
                // Counts DataError raises, so the check below can require exactly one for the
                // refused commit.
                grid.DataError += (sender, e) => dataErrors++;
                grid.CurrentCell = grid.Rows[1].Cells[0];
                Assert.True(grid.BeginEdit(false));
                // The same position after "CD-34": one Back clears the 4, and the x offered for
                // that digit place is refused, so the place stays empty and EndEdit fails.
                part.Editor.SelectionStart = 5;
                grid.Press(Keys.Back);
                grid.Type("x");
                Assert.False(grid.EndEdit());
                Assert.Equal(1, dataErrors);
                // CancelEdit drops the unfinished text; the table still holds CD34 because the
                // failed commit never wrote to it.
                grid.CancelEdit();
                Assert.Equal("CD34", table.Rows[1]["Part"]);
            }
        }

        [Fact]
        public void ANumericColumnOfDecimalsKeepsATypedValueAsADecimal()
        {
            using (Form form = new Form())
            {
                // With no DataSource, Rows.Add gives one empty unbound row for the decimal column
                // to edit.
                Grid grid = new Grid { AllowUserToAddRows = false, Dock = DockStyle.Fill };
                UltraNumericEditorColumn price = new UltraNumericEditorColumn { NumericType = Infragistics.Win.UltraWinEditors.NumericType.Decimal };
                grid.Columns.Add(price);
                form.Controls.Add(grid);
                grid.Rows.Add();
                form.Show();

                grid.CurrentCell = grid.Rows[0].Cells[0];
                Assert.True(grid.BeginEdit(false));
                // One typed 7 into an empty cell. Assert.Equal compares as objects here, so only a
                // boxed decimal 7m passes, not an int or double 7.
                grid.Type("7");
                Assert.True(grid.EndEdit());
                Assert.Equal(7m, grid.Rows[0].Cells[0].Value);
            }
        }

        [Fact]
        public void AColorPickerColumnKeepsTheSettingsSetWhileACellIsEditedAfterTheEdit()
        {
            using (Form form = new Form())
            {
                Grid grid = new Grid { AllowUserToAddRows = false, Dock = DockStyle.Fill };
                UltraColorPickerColumn colour = new UltraColorPickerColumn();
                grid.Columns.Add(colour);
                form.Controls.Add(grid);
                grid.Rows.Add();
                form.Show();

                grid.CurrentCell = grid.Rows[0].Cells[0];
                Assert.True(grid.BeginEdit(false));
                Assert.True(colour.Editor.IsInEditMode);
                // Both settings change while the cell's editor is live; the checks after EndEdit
                // require that leaving edit mode left them as set.
                colour.AllowEmpty = false;
                colour.DefaultColor = Color.Green;
                Assert.True(grid.EndEdit());
                Assert.False(colour.Editor.IsInEditMode);

                Assert.False(colour.AllowEmpty);
                Assert.Equal(Color.Green, colour.DefaultColor);
            }
        }

        private class PreviewGrid : Grid
        {
            /// <summary>
            /// Returns whether the grid's preview handling marked the key as an input key, one the
            /// grid keeps for itself.
            /// </summary>
            public bool Preview(Keys key)
            {
                PreviewKeyDownEventArgs e = new PreviewKeyDownEventArgs(key);
                this.OnPreviewKeyDown(e);
                return e.IsInputKey;
            }
        }

        // Right at the end of a cell's text moves to the options, also in a cell that has no value yet.
        [Fact]
        public void RightInAnOptionSetCellWithoutAValueGoesToTheOptions()
        {
            using (Form form = new Form())
            {
                PreviewGrid grid = new PreviewGrid { AllowUserToAddRows = false, Dock = DockStyle.Fill };
                UltraOptionSetEditorColumn state = new UltraOptionSetEditorColumn();
                // The row's cell is never given a value, so edit mode starts on an empty cell with
                // two options.
                state.ValueList.ValueListItems.Add(1, "Open");
                state.ValueList.ValueListItems.Add(2, "Done");
                grid.Columns.Add(state);
                form.Controls.Add(grid);
                grid.Rows.Add();
                form.Show();

                grid.CurrentCell = grid.Rows[0].Cells[0];
                Assert.True(grid.BeginEdit(false));
                Assert.True(state.Editor.IsInEditMode);
                // False means the grid does not keep Right as an input key while the empty cell is
                // being edited.
                Assert.False(grid.Preview(Keys.Right));
            }
        }
    }
}
