using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Collections.Concurrent;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;

using LsUi = VALSALOR.PlmJobManager.UIControls.ProcessState;


namespace VALSALOR.PlmJobManager.UIControls
{
    public class Excel_CSV_Export_cls
    {

        public enum ExportFileType_Enum
        {
            toExcelFile = 1,
            toCSVFile = 2,
        }

        public delegate VALSALOR.PlmJobManager.JobServer.SettingsManager.Settings_cls MyAppl_SettingsGet();

        /// <summary>
        /// Delegates to invoke cross-form StatusBar Panel-Updates
        /// </summary>
        /// <returns>pointer to cross-form "current INFO-Panel" for write current Excel-Export steps, also for progressbar "CSV-Export"</returns>
        public delegate Valsalor.InfoSys.JF_InfoSys InfoSysCurrActivGet();
        public delegate void ReportCsvExportProgress_Delegate(Infragistics.Win.UltraWinGrid.UltraGrid UltraGrid_Obj_p, Double percentage, Valsalor.InfoSys.JF_InfoSys InfoSysCurrentActive, String ExportFile_DPNE);

        /// <summary>
        /// any call by property with <c>Excel_CSV_Export_cls.InfoSys_Curr.Invoke()</c> from Main via RemoteProperty
        /// </summary>
        public static InfoSysCurrActivGet InfoSys_Curr;

        /// <summary>
        /// provides the current application settings (export directory, instance name)
        /// </summary>
        public static MyAppl_SettingsGet MyAppl_Settings;

        /// <summary>
        /// Method to export UltraGridView data to specific selectable output *.xlsx, *.csv file incl. ProcessState-data translation
        /// </summary>
        /// <param name="UltraGrid_p">UltraGrid-Object to export incl. Columnsprocessing/translation of ProcessState</param>
        /// <param name="ExportFile_N">Exportfile NAME part used for the proposed file name</param>
        /// <param name="ExportFileType_p">Exportfile type: Excel or CSV</param>
        public static void ExportData_from_Ultragrid(UltraGrid UltraGrid_p, String ExportFile_N, ExportFileType_Enum ExportFileType_p)
        {
            try
            {
                if (UltraGrid_p == null)
                {
                    return;
                }

                String ExportFile_Ext = "";
                VALSALOR.Tools.JF_FileDef_cls ExportFile_Obj = new VALSALOR.Tools.JF_FileDef_cls();

                var MyAppl_Settings_Obj = Excel_CSV_Export_cls.MyAppl_Settings();

                SaveFileDialog SaveFileDialog_Obj = new SaveFileDialog();
                SaveFileDialog_Obj.InitialDirectory = MyAppl_Settings_Obj.ServerSettings.Dir_11_DocumentationCustom_DP;
                SaveFileDialog_Obj.RestoreDirectory = true;

                // provide Excel specific user-form settings within Excel_CSV_Export_cls() object not within FmJobServer.cs!
                Valsalor.InfoSys.JF_InfoSys InfoSys_Curr_Obj = Excel_CSV_Export_cls.InfoSys_Curr();
                String InfoLine = "Excel";
                // Writes the line "Excel" to the current info panel before the dialog opens, for
                // both Excel and CSV exports.
                InfoSys_Curr_Obj.PrintInfoLine(ref InfoLine);
                switch (ExportFileType_p)
                {
                    case ExportFileType_Enum.toExcelFile:
                        ExportFile_Ext = ".xlsx";
                        SaveFileDialog_Obj.Filter = string.Format("Excel 2007 (*{0})|*{0}|Excel 97-2003 (*.xls)|*.xls", ExportFile_Ext);
                        SaveFileDialog_Obj.FilterIndex = 1;
                        break;
                    case ExportFileType_Enum.toCSVFile:
                        ExportFile_Ext = ".csv";
                        SaveFileDialog_Obj.Filter = string.Format("CSV Files (*{0})|*{0}", ExportFile_Ext);
                        break;
                }
                // The all-files filter is always appended, so the user can choose any extension.
                SaveFileDialog_Obj.Filter = SaveFileDialog_Obj.Filter + "|all files (*.*)|*.*";
                SaveFileDialog_Obj.FilterIndex = 1;
                // The proposed name combines instance, name part, minute timestamp and user. For
                // example, Inst_Jobs_2024-01-31_14-05_user.xlsx.
                SaveFileDialog_Obj.FileName = MyAppl_Settings_Obj.ServerSettings.MyAppl_WorkInstanceNameFull + "_" + ExportFile_N + "_" + System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm") + "_" + System.Environment.UserName + ExportFile_Ext;

                if (SaveFileDialog_Obj.ShowDialog() != System.Windows.Forms.DialogResult.OK)        // User cancelled the Windows Form =DIALOG_RESULT_CANCEL
                {
                    return;
                }
                // The name is taken from the dialog as typed, because under the *.* filter the
                // extension can differ from the proposed one.
                ExportFile_Obj.File_DPNE = SaveFileDialog_Obj.FileName;       // !!! need SaveFileDialog_Obj.FileName due to *.* filter
                if (ExportFile_Obj.File_Exists)
                {
                    // An existing file is deleted first. If deletion fails, the export stops
                    // without writing anything.
                    if (Tools.JF_ToolsFile.FileDelete(ExportFile_Obj.File_DPNE) == false)
                    { return; }
                }

                switch (ExportFileType_p)
                {
                    case ExportFileType_Enum.toExcelFile:
                        ExportData_from_Ultragrid_to_Excel(UltraGrid_p, ExportFile_Obj.File_DPNE);
                        break;
                    case ExportFileType_Enum.toCSVFile:
                        ExportData_from_Ultragrid_to_CSV(UltraGrid_p, ExportFile_Obj.File_DPNE);
                        break;
                }

                // The open prompt appears only if the export actually produced the file.
                if (System.IO.File.Exists(ExportFile_Obj.File_DPNE))
                {
                    if (MessageBox.Show(
                        "open export file:\r\n" + SaveFileDialog_Obj.FileName.ToString(),
                        "Open " + Tools.JF_ToolsFile.ParsePath_NE(SaveFileDialog_Obj.FileName) + " ?",
                        MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            System.Diagnostics.Process.Start(SaveFileDialog_Obj.FileName);
                        }
                        catch (Exception ex)
                        {
                            Tools.JF_ErrHandler_cls.MyAppl_ExceptionMsgbox_Show("error open document: " + SaveFileDialog_Obj.FileName.ToString(), ex, Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Tools.JF_ErrHandler_cls.MyAppl_ExceptionMsgbox_Show("error export file", ex, Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec);
            }
        }

        /// <summary>
        /// Method to export *.xlsx, *.csv from any UltraGridView incl. translating each ProcessState !!! Excepted ONLY if we change Exceltables backwards to the MIS !!!
        /// </summary>
        /// <param name="UltraGrid_p">UltraGrid-Object to export incl. Columnsprocessing/translation of ProcessState</param>
        /// <param name="ExportFile_DPNE_p">Exportfile NAME incl. path DIR to save exported UltraGrid-Data</param>
        private static void ExportData_from_Ultragrid_to_Excel(UltraGrid UltraGrid_p, String ExportFile_DPNE_p)
        {
            // generate excel-export object for excel formatting/export from UltraGridView: c
            UltraGridExcelExporter UltraGridExcelExporter_Obj = new UltraGridExcelExporter();

            // tanslate hidden original columns only until the export is finshed and revert


            // +++ provide export column "copies" for translated ProcessState + restore gui columm settings
            Dictionary<UltraGridColumn, UltraGridColumn> OrigToExportColumns_Dict = new Dictionary<UltraGridColumn, UltraGridColumn>();

            List<UltraGridColumn> ProcStateCols2BeRemovedLst = new List<UltraGridColumn>();
            ColumnEnumerator HiddenMeet = UltraGrid_p.DisplayLayout.Bands[0].Columns.GetEnumerator();
            UltraGridColumn condition;
            while (HiddenMeet.MoveNext())
            {
                condition = HiddenMeet.Current;

                // Only visible columns whose key starts with "ProcStateCol" and whose editor is
                // exactly a ProcStateSelectUltraEditorComboBox are replaced. The hidden check
                // keeps columns the user has already hidden out of the export.
                if((condition.Key.StartsWith("ProcStateCol") & condition.Hidden == false) && condition.Editor != null && condition.Editor.GetType() == typeof(LsUi.ProcStateSelectUltraEditorComboBox))
                {
                    // Each column collected here is hidden until after the export.
                    // ExcelExportColumnRemove makes it visible again, so every entry must reach
                    // the dictionary below.
                    ProcStateCols2BeRemovedLst.Add(condition);

                    // switch off visibility temporary
                    condition.Hidden = true;
                }
            }
            // prepare columns eternal translated ProcessState for UltraGridExcelExporter_Obj
            foreach (var PsColumnTranslate in ProcStateCols2BeRemovedLst)
            {
                // Generated Column TRANSLATED ProcessState 
                UltraGridColumn ColumnExcel = ExcelExportColumnGenerate(ref UltraGrid_p, PsColumnTranslate);
                // Add to a Dictionary: map original -> excel column; to remove + set Orig-GUI-Column back to visible
                OrigToExportColumns_Dict.Add(PsColumnTranslate, ColumnExcel);
            }

            try
            {
            // Change extension instead of use Exceltype_p
            if ((VALSALOR.Tools.JF_ToolsFile.ParsePath_E(ExportFile_DPNE_p).ToUpper() == ".xlsx".ToUpper()))
            {
                // Value lists are not exported to .xlsx, so the cells go out as their plain
                // values. Readable state text comes only from the translated helper columns.
                UltraGridExcelExporter_Obj.ExportValueLists = false;        // =false because the export ValueList performance is unable, ... while we remove the ExportValueList is working well 
                UltraGridExcelExporter_Obj.Export(UltraGrid_p, ExportFile_DPNE_p, Infragistics.Documents.Excel.WorkbookFormat.Excel2007);
            }
            else
            {
                // Any extension other than .xlsx, including a name typed under the *.* filter, is
                // written in the 97-2003 format.
                UltraGridExcelExporter_Obj.Export(UltraGrid_p, ExportFile_DPNE_p, Infragistics.Documents.Excel.WorkbookFormat.Excel97To2003);
            }

            }
            finally
            {
            // recalculate UltraGridTable incl. Removing Helper-Column translated ProcessState + restore Visibility to the eternal UltraGridTable (removing in detail: Remove() is delete, set Visibility(false) not)
            foreach (var Translate in OrigToExportColumns_Dict)
            {
                UltraGridColumn ColumnOrig = Translate.Key;
                UltraGridColumn ColumnExcel = Translate.Value;
                ExcelExportColumnRemove(UltraGrid_p, ColumnExcel, ColumnOrig);
            }
            }

        }

        /// <summary>
        /// Method to create *.xlsx conform translated/visualized display values from known ProcessState to show in excl as Text *.xlsx
        /// A copy of "Column" by "cloning" incl. translatingthe cell content of ProcessState information *.xlsx
        /// </summary>
        /// <param name="ultraGrid_p">Main UltraGrid-Object includeing technical ProcessState</param>
        /// <param name="procStateColOriginal_p">OriginalColumn technical ProcessState</param>
        private static UltraGridColumn ExcelExportColumnGenerate(ref UltraGrid ultraGrid_p, UltraGridColumn procStateColOriginal_p)
        {

            // Generate and Add new UltraGridColumn a *.xlsx-exportable-copy ot uraGridColumn ProcessState
            UltraGridBand MakeMe = ultraGrid_p.DisplayLayout.Bands[0];
            // Inserting at the original column's index and copying its visible position, caption
            // and width below makes the translated copy take the hidden original's place in the
            // exported sheet.
            UltraGridColumn ProcStateColExcel = MakeMe.Columns.Insert(procStateColOriginal_p.Index, procStateColOriginal_p.Key + "_ExcelExport");

            ProcStateColExcel.Header.Caption = procStateColOriginal_p.Header.Caption;
            ProcStateColExcel.DataType = typeof(System.String);
            ProcStateColExcel.Header.VisiblePosition = procStateColOriginal_p.Header.VisiblePosition;
            ProcStateColExcel.Width = procStateColOriginal_p.Width;

            //
            // POINT FOR *.XLSX: Visualize ProcessState as Text instead of technical codes JOB_XX or ANY_XX within Excel UltraWebGrid-translation is much more performant than XMLtranslation !!! ... we do generic by GUI !!!
            //
            foreach (UltraGridRow condition in MakeMe.GetRowEnumerator(Infragistics.Win.UltraWinGrid.GridRowType.DataRow))
            {
                // Despite the names, this cell belongs to the original column and is the one read
                // for the technical code.
                UltraGridCell ProcStateCell_Excel = condition.Cells[procStateColOriginal_p];
                // This cell belongs to the new export column and receives the translated text and
                // colour.
                UltraGridCell ProcStateCell_Orig = condition.Cells[ProcStateColExcel];

                // ind-implemented comboBox-Editor requested
                VALSALOR.PlmJobManager.JobServer.ProcessState.ProcState ProcState_Xls = ((VALSALOR.PlmJobManager.UIControls.ProcessState.ProcStateSelectUltraEditorComboBox) ProcStateCell_Excel.EditorResolved).GetProcState(ProcStateCell_Excel.Value.ToString());

                ProcStateCell_Orig.Value = ProcState_Xls.DisplayText;
                ProcStateCell_Orig.Appearance.BackColor = ProcState_Xls.BackgroundColor;
            }

            return ProcStateColExcel;
        }

        /// <summary>
        /// Method to delete former created *.xlsx conform copy of any column ProcessState
        /// by delition of the *.xlsx conform translated/visualized display values from owned ProcessState 
        /// </summary>
        /// <param name="UltraGrid_p">Main UltraGrid-Object may incl. translated ProcState_IdString and technical ProcessState</param>
        /// <param name="ProcStateColExcel">translated copy of column ProcessState created before</param>
        /// <param name="ProcStateColOriginal">OriginalColumn to keep by rollback to origianl status</param>
        private static void ExcelExportColumnRemove(UltraGrid UltraGrid_p, UltraGridColumn ProcStateColExcel, UltraGridColumn ProcStateColOriginal)
        {
            // remove copied column for export *.xlsx and restore visibility for the main table: restore compleate column to visualize
            UltraGridBand MakeMe = UltraGrid_p.DisplayLayout.Bands[0];
            // Remove deletes the helper column outright. Hiding it would leave it in the layout
            // for the next export.
            MakeMe.Columns.Remove(ProcStateColExcel);
            ProcStateColOriginal.Hidden = false;

            // CancelUpdate discards the pending cell edits that the translation made on each data
            // row.
            foreach (UltraGridRow condition in MakeMe.GetRowEnumerator(Infragistics.Win.UltraWinGrid.GridRowType.DataRow))
                condition.CancelUpdate();
        }

        /// <summary>
        /// Method to write CSV file directly from UltraGridtable datarows and datacolumn headers
        /// </summary>
        /// <param name="UltraGrid_Obj_p"></param>
        /// <param name="ExportFile_DPNE"></param>
        private static void ExportData_from_Ultragrid_to_CSV (UltraGrid UltraGrid_Obj_p, String ExportFile_DPNE)
        {
            bool GoErrHandling = false;
            String ErrLogFile = Tools.JF_ToolsFile.ParsePath_DPN(ExportFile_DPNE) + "_ERR.log";


            // establish InfoSys-Panels to write progress
            Valsalor.InfoSys.JF_InfoSys InfoSys_Curr_Obj = Excel_CSV_Export_cls.InfoSys_Curr();
            String InfoLine = String.Format("CSV Export to: {0}", ExportFile_DPNE);
            InfoSys_Curr_Obj.PrintInfoLine(ref InfoLine);

            // ======================================Establish SelectedColumn List-Index for comma-separated
            Dictionary<int, string> SelectedColumns_Dict = new Dictionary<int, string>();           // stored in sorted order

            ColumnsCollection Columns_Lst = UltraGrid_Obj_p.DisplayLayout.Bands[0].Columns;
            ColumnEnumerator ColumnsMeetMe = Columns_Lst.GetEnumerator();
            UltraGridColumn ColumnsMeeting;
            while (ColumnsMeetMe.MoveNext())
            {
                ColumnsMeeting = ColumnsMeetMe.Current;
                if(ColumnsMeeting.IsVisibleInLayout)
                {
                    // The visible position is used as the dictionary key. Two visible columns
                    // sharing a position would make Add throw.
                    SelectedColumns_Dict.Add(ColumnsMeeting.Header.VisiblePosition, ColumnsMeeting.Key);
                }
            }

            // sort the Dictionary by Key at input/definition all of VisibliePositons from Main-Grid to take care about final export file like Main-grid GUI-View
            SelectedColumns_Dict = SelectedColumns_Dict.OrderBy(entry => entry.Key).ToDictionary(pair => pair.Key, pair => pair.Value);

            // ======================================Start Progress
            int RowsCountTotal = UltraGrid_Obj_p.Rows.FilteredInRowCount;
            int ExportedRows_Cnt = 0;

            StringBuilder HeadLine = new StringBuilder();

            // write header line from the captions of the visible columns
                foreach (var ColumnsAsHeadLine in SelectedColumns_Dict)
                {
                    // Every header caption is quoted and followed by a semicolon, so each line
                    // ends with a trailing separator.
                    HeadLine.Append("\"" + Columns_Lst[ColumnsAsHeadLine.Value].Header.Caption.ToString() + "\";");
                }

            InfoLine = String.Format(" Export CSV ");
            InfoSys_Curr_Obj.StatusBarSetCurrActionInfo_Panel1(ref InfoLine);
            InfoLine = String.Format(" {0} ", Tools.JF_ToolsFile.ParsePath_NE(ExportFile_DPNE));
            InfoSys_Curr_Obj.StatusBarSetCurrActionStatusInfo_Panel3(ref InfoLine);

            // thread-safe collection of the rows created by the loop below
            ConcurrentBag<Tuple<int,string>> Rows2WriteCsv = new ConcurrentBag<Tuple<int, string>>();

            // Pairs each data row of the first band with its position, starting at 0, so the rows
            // can be put back into grid order before writing. Zip stops at the shorter sequence,
            // so the range only sets an upper limit on the row count.
            var rowsCollection = UltraGrid_Obj_p.DisplayLayout.Bands[0].GetRowEnumerator(Infragistics.Win.UltraWinGrid.GridRowType.DataRow).Cast<UltraGridRow>().Zip(Enumerable.Range(0, Int32.MaxValue), (x, i) => new Tuple<int, UltraGridRow>(i, x));  // xloc for row-dynamic variable, iloc runs from 0 on Int32 to Int32.MaxValue !!! 
            // Rows are turned into text on the calling thread, because grid cells and the status
            // bar may only be accessed from the UI thread. Each result carries its index, and
            // nothing is written to the file inside this loop.
            foreach (var gIndexedRow in rowsCollection)
            {
                // This flag is reset per row and cell. It records only that some cell failed at
                // some point.
                GoErrHandling = false;
              
                int gIndex = gIndexedRow.Item1;
                UltraGridRow excelRow = gIndexedRow.Item2;

                try
                {
                    // Filtered-out rows, the filter row and group-by rows are left out. The continue
                    // ends only this row's iteration, not the whole loop.
                    if ((excelRow.IsFilteredOut | excelRow.IsFilterRow | excelRow.IsGroupByRow) == true)
                    {
                        continue;     // not stop, only current foreach-cycle !!! (skip header-row(s) if available)
                    }

                    StringBuilder ExportRow = new StringBuilder();
                    ExportRow.Length = 0;


                    // go column-by-column and process any attribute into the Row-StringBuilder
                    foreach (var SelectedColumn in SelectedColumns_Dict)
                    {
                        try
                        {
                            GoErrHandling = false;
                            
                            // make the clean and complete conformant cell to export as CSV-conform... but simplified as only the display result is interesting
                            String CellValueForCsv = "";

                            // generic processing: every attribute is exported as string, DateTime-s get a fixed format
                            if (excelRow.Cells[SelectedColumn.Value].Text != null)
                            {
                                bool CheckIfUnhandledDateTimeRemaining = true;
                                try
                                {
                                    if(excelRow.Cells[SelectedColumn.Value].OriginalValue != null)
                                    {
                                        // DateTime values are written from the original value in a
                                        // fixed day.month.year format, independent of how the grid
                                        // displays them. Any other type falls back to the
                                        // displayed text.
                                        if (excelRow.Cells[SelectedColumn.Value].OriginalValue.GetType() == typeof(System.DateTime))
                                        {
                                            DateTime DateTimeTemp = Convert.ToDateTime(excelRow.Cells[SelectedColumn.Value].OriginalValue);
                                            CellValueForCsv = DateTimeTemp.ToString("dd.MM.yyyy HH:mm:ss");
                                            CheckIfUnhandledDateTimeRemaining = false;
                                        }
                                    }
                                }
                                catch (Exception ex1) { }

                                // check if succesfully there was a conversion done for DateTimeTemp.ToString("dd.MM.yyyy HH:mm:ss") otherwise simply process the displayed Text !!!
                                if (CheckIfUnhandledDateTimeRemaining == true)
                                {
                                    CellValueForCsv = excelRow.Cells[SelectedColumn.Value].Text;
                                }
                            }

                            // additionally Excel removes - sign for export ... so CSV only: prefix with '
                            if (CellValueForCsv.StartsWith("-"))
                            {
                                CellValueForCsv = "'" + CellValueForCsv;
                            }

                            // escape double quotes for CSV
                            CellValueForCsv = CellValueForCsv.Replace("\"", "\"\"");

                            // ########### write complete row destination-strBuilder as StringBuilder to gain performance but.... be careful to write in parallel with threadsafe ;-)
                            ExportRow.Append("\"" + CellValueForCsv + "\";");
                        }
                        catch (Exception ex)
                        {
                            GoErrHandling = true;
                            String ErrMsg = Tools.JF_ErrHandler_cls.MyAppl_ExToStr(Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec, ex, String.Format("Processing:{0}", ExportRow.ToString()));
                            // A cell that fails is logged to the _ERR.log file next to the export
                            // and left out of the row, so the columns on that line shift.
                            My.MyProject.Computer.FileSystem.WriteAllText(ErrLogFile, ErrMsg, true);
                        }
                    }

                    Tuple<int, string> NewRow = new Tuple<int, string>(gIndex, ExportRow.ToString());

                    Rows2WriteCsv.Add(NewRow);

                    // Thread Safe increment/Progress on Excel-file "expressionwise", GUI by define modulo xxx
                    System.Threading.Interlocked.Increment(ref ExportedRows_Cnt);
                    if (ExportedRows_Cnt % 100 == 0)
                    {
                        // Percentage is based on the filtered-in row count. For example, 300
                        // exported rows out of 1200 gives 25. The product is computed in int
                        // before the cast to double.
                        double Percentage = (double)(ExportedRows_Cnt*100) / RowsCountTotal;
                        ReportExportProgress(UltraGrid_Obj_p, Percentage, InfoSys_Curr_Obj, ExportFile_DPNE);
                    }
                }
                catch (Exception ex)
                {
                }
            }

            //
            // Export/Write into file first header line and thenOpen and Empty existing file append each selected row from the Dictionary
            //
            using (var writer = System.IO.File.OpenWrite(ExportFile_DPNE))
            {
                using (var streamWriter = new System.IO.StreamWriter(writer))
                {
                    // Export/Write into file first header line
                    streamWriter.WriteLine(HeadLine.ToString());

                    // write all data line by line, in grid order, as created above
                    foreach (var Row in Rows2WriteCsv.OrderBy(row => row.Item1).Select(row => row.Item2))
                    {
                        streamWriter.WriteLine(Row);
                    }
                }
            }

            // STATUS-BAR InfoSys set StatusBar-progress back to start
            InfoSys_Curr_Obj.StatusBarProgressBarSetIdle();
            // Resets the progress bar to 0 after the export completes.
            InfoSys_Curr_Obj.StatusBarProgressSetValue(0);      // 0 = equals slim idle

        }


        private static void ReportExportProgress(UltraGrid UltraGrid_Obj_p, Double percentage, Valsalor.InfoSys.JF_InfoSys InfoSysCurrentActive, String ExportFile_DPNE)
        {
            // The percentage is truncated, not rounded, for both the bar and the text. For
            // example, 99.9 shows as 99.
            InfoSysCurrentActive.StatusBarProgressSetValue( (int.Parse ( Math.Truncate(percentage).ToString() )));
            String StatusInfo = String.Format(" {0} {1}% ", Tools.JF_ToolsFile.ParsePath_NE(ExportFile_DPNE), int.Parse(Math.Truncate(percentage).ToString()));
            InfoSysCurrentActive.StatusBarSetCurrActionStatusInfo_Panel3(ref StatusInfo);
        }

    }
}
