/*
 * Prints the data of grid rows into an info panel as aligned "label: value" lines. The entry
 * method works out a common label width from the visible columns of the active row's band. It then
 * passes either every selected row or, if no rows are selected, the active row to the second
 * method. For each row, that method prints a header line and then one line per visible column, in
 * on-screen column order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Valsalor.InfoSys;
using VALSALOR.Tools;
using Microsoft.VisualBasic;

namespace VALSALOR.PlmJobManager.UIControls
{
    public class JF_Tools_Infragistics_UltraWinGrid
    {
        public JF_Tools_Infragistics_UltraWinGrid()
        {
        }

        public static void Ultragrid_UltraGridColumn_CopyCurrDataset_To_JF_InfoSys(UltraGrid Ultragrid_Obj_p, IInfoSysPanel JF_InfoSys_Obj_p)
        {
            // dynamischer Printfix:
            int PadRightLen = 0;
            if (Ultragrid_Obj_p != null)
            {
                var withBlock = Ultragrid_Obj_p;
                // Nothing is printed if the grid has no active row, because the column set comes
                // from the active row's band.
                if (withBlock.DisplayLayout.ActiveRow == null)
                    return;
                ColumnsCollection Ultragrid_Col = withBlock.DisplayLayout.ActiveRow.Band.Columns;
                ColumnEnumerator colEnum = Ultragrid_Col.GetEnumerator();
                while (colEnum.MoveNext())
                {
                    var col = colEnum.Current;
                    if (col.IsVisibleInLayout)
                        PadRightLen = Math.Max(PadRightLen, col.Header.Caption.Length);
                }
                // The extra 1 keeps at least one dot between the longest caption and its colon.
                // For example, a longest caption of "Status" (6 characters) gives a width of 7, so
                // the label prints as "Status." followed by ": ".
                PadRightLen += 1;

                // Selected rows take precedence. The active row prints only when nothing is
                // selected, and with no active row the method has already returned.
                if (Ultragrid_Obj_p.Selected.Rows.Count > 0)
                {
                    var RowEnum = withBlock.Selected.Rows.GetEnumerator();
                    while (RowEnum.MoveNext())
                    {
                        var GridRow = RowEnum.Current;
                        Ultragrid_UltraGridColumn_CopyCurrDataset_To_JF_InfoSys_Do(Ultragrid_Obj_p, Ultragrid_Col, GridRow, JF_InfoSys_Obj_p, PadRightLen);
                    }
                }
                else if (Ultragrid_Obj_p.ActiveRow != null)
                {
                    var GridRow = withBlock.ActiveRow;
                    Ultragrid_UltraGridColumn_CopyCurrDataset_To_JF_InfoSys_Do(Ultragrid_Obj_p, Ultragrid_Col, GridRow, JF_InfoSys_Obj_p, PadRightLen);
                }
            }
        }

        public static void Ultragrid_UltraGridColumn_CopyCurrDataset_To_JF_InfoSys_Do(UltraGrid Ultragrid_Obj_p, ColumnsCollection oCols, UltraGridRow oRow, IInfoSysPanel JF_InfoSys_Obj_p, int PadRightLen)
        {
            // This assigns the grid's Name to AccessibleDescription when it is empty, so the call
            // changes the grid itself.
            if (string.IsNullOrEmpty(Ultragrid_Obj_p.AccessibleDescription))
                Ultragrid_Obj_p.AccessibleDescription = Ultragrid_Obj_p.Name;
            // The header uses the same padding as the field lines, so all the colons line up.
            string infoLine = "Data details of".PadRight(PadRightLen, '.') + ": " + Ultragrid_Obj_p.Text;
            JF_InfoSys_Obj_p.PrintInfoLine(ref infoLine);
            var vsbCols = new List<UltraGridColumn>();
            ColumnEnumerator colEnum = oCols.GetEnumerator();
            while (colEnum.MoveNext())
            {
                var col = colEnum.Current;
                if (col.IsVisibleInLayout)
                    vsbCols.Add(col);
            }
            {
                // Sorting by Header.VisiblePosition makes the output follow the order the user
                // sees rather than the collection order.
                var withBlock = from col in vsbCols orderby col.Header.VisiblePosition select col;
                foreach (var col in withBlock)
                {
                    // Holding Shift while printing shows column keys instead of captions. PadRight
                    // never truncates, so a key longer than the caption-based width pushes its
                    // colon out of line.
                    if (Control.ModifierKeys == Keys.Shift)
                        JF_InfoSys_Obj_p.Print(col.Key.PadRight(PadRightLen, '.') + ": ", false);
                    else
                        JF_InfoSys_Obj_p.Print(col.Header.Caption.ToString().PadRight(PadRightLen, '.') + ": ", false);
                    // Each line break in a cell is followed by PadRightLen + 2 spaces, the width
                    // of the label plus ": ", so continuation lines start under the value. With a
                    // width of 7 that is 9 spaces.
                    string cellText = oRow.Cells[col.Key].Text.ToString().Replace("\r\n", "\r\n" + Strings.StrDup(PadRightLen + 2, " "));
                    JF_InfoSys_Obj_p.Print(ref cellText);
                }
            }
        }
    }
}
