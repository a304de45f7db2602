/*
 * Holds ownership data read from a spreadsheet, keyed by CAD file path, and copies it onto Solid
 * Edge objects. LoadPropertiesFromExcel must run first: it reads the first worksheet, finds the
 * columns by their header text and fills Properties with one entry per path.
 * PropertiesForSEObjectGet is then called once per object. It looks up the object's ObjectFs_DPNE,
 * copies owning user, owning group and project onto the object, and records the outcome in the
 * object's result section. Drawing (DFT) objects skip the lookup entirely. The lookup is an exact,
 * case-sensitive dictionary match, so the path text in the sheet must equal the stored path
 * character for character.
 */
using VALSALOR.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools
{
    public class SEExcelProperies_cls
    {
        /// <summary>
        /// Backing map for Properties. The key is the "File Path" cell text and the value is the
        /// parsed row.
        /// </summary>
        private Dictionary<string, SEExcelPropery_cls> _Properties;

        public SEExcelProperies_cls()
        {
            // Starting empty means that a lookup made before any load finds nothing and reports
            // the "not found in excel file" error.
            Properties = new Dictionary<string, SEExcelPropery_cls>();
        }

        public Dictionary<string, SEExcelPropery_cls> Properties
        {
            get { return _Properties; }
            set { _Properties = value; }
        }


        /// <summary>
        /// The outcome goes into the section that ResSecGet returns from the object's default
        /// result group, using resSecObj_p as the key. DFT gives code "0" with "np", a found path
        /// gives "0" with "OK", and a missing path gives "012" with "ERR".
        /// </summary>
        public void PropertiesForSEObjectGet(ref VALSALOR.PlmJobManager.JobServer.SolidEdge_cls SolidEdge_obj_p, JobManagerResultSections.ResultSec_cls resSecObj_p)
        {
            if ((SolidEdge_obj_p.SolidEdgeType == VALSALOR.PlmJobManager.JobServer.SolidEdgeTypeEnum.DFT))
            {
                // Drawings get no ownership values and are marked with "np" instead of an error,
                // so later steps still treat them as fine.
                var ResSec = SolidEdge_obj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(resSecObj_p);
                ResSec.ResCode = "0";
                ResSec.ResMsg = "np";
            }
            else
            {
                if (this.Properties.ContainsKey(SolidEdge_obj_p.JobMgrObjectDataObj.ObjectFs_DPNE))
                {
                    var SEExcelPropery_Obj = this.Properties[SolidEdge_obj_p.JobMgrObjectDataObj.ObjectFs_DPNE];

                    // Only these three properties are set. OwningGroup and ProjectID come from the
                    // computed getters of SEExcelPropery_cls, not straight from the cells.
                    SolidEdge_obj_p.SolidEdgeProperties.OwningUser = SEExcelPropery_Obj.OwningUser;
                    SolidEdge_obj_p.SolidEdgeProperties.OwningGroup = SEExcelPropery_Obj.OwningGroup;
                    SolidEdge_obj_p.SolidEdgeProperties.ProjectID = SEExcelPropery_Obj.Project;

                    Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("SE Property [OwningUser], Value[{0}]", SolidEdge_obj_p.SolidEdgeProperties.OwningUser));
                    Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("SE Property [OwningGroup], Value[{0}]", SolidEdge_obj_p.SolidEdgeProperties.OwningGroup));
                    Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("SE Property [ProjectID], Value[{0}]", SolidEdge_obj_p.SolidEdgeProperties.ProjectID));


                    var ResSec = SolidEdge_obj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(resSecObj_p);
                    ResSec.ResCode = "0";
                    ResSec.ResMsg = "OK";


                }
                else
                {
                    Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("file [{0}] was not found in excel file", SolidEdge_obj_p.JobMgrObjectDataObj.ObjectFs_DPNE));

                    var ResSec = SolidEdge_obj_p.JobMgrObjectDataObj.ProcessData_Obj.ResGroups.Default.ResSecGet(resSecObj_p);
                    ResSec.ResCode = "012";
                    ResSec.ResMsg = "ERR";
                    ResSec.ResMsgExtendet.Append("ERR:method[PropertiesForSEObjectGet]");
                }
            }



        }

        /// <summary>
        /// Returns false when loading throws or the workbook is null, and true otherwise, even if
        /// no data row had a path. Rows added before an exception stay in Properties. The caller
        /// also treats an empty map as a failure.
        /// </summary>
        public bool LoadPropertiesFromExcel(string excelFile_DPNE_p)
        {
            bool Result = true;


            Infragistics.Documents.Excel.Workbook xlWorkbook = null;

            //Check Columns
            string ColName_FilePath = "File Path";
            string ColName_OwningUser = "Owning User's Badge";
            string ColName_ProductGroup = "Product Group";
            string ColName_OwningGroup = "Owning Group";
            // These are the zero-based fallback columns used when a header is not found: file path
            // in A (0), owning user in C (2), owning group in E (4) and product group in I (8). A
            // matching header cell overrides its default.
            int Col_Nr_FilePath = 0;
            int Col_Nr_OwningUser = 2;
            int Col_Nr_ProductGroup = 8;
            int Col_Nr_OwningGroup = 4;
            bool FirstRow = true;



            try
            {

                // FileShare.Read lets other readers keep the file open. The stream is disposed
                // straight after Load, so the workbook is used from memory.
                using (System.IO.FileStream fileStream = new System.IO.FileStream(excelFile_DPNE_p, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    xlWorkbook = Infragistics.Documents.Excel.Workbook.Load(fileStream);
                }

                if (((xlWorkbook) != null))
                {

                    // Only the first worksheet is read. Any other sheets are ignored.
                    foreach (Infragistics.Documents.Excel.WorksheetRow osrow in xlWorkbook.Worksheets[0].Rows)
                    {

                        // The first row the enumeration returns is taken as the header row and is
                        // never stored as data.
                        if (FirstRow)
                        {
                            FirstRow = false;

                            foreach (Infragistics.Documents.Excel.WorksheetCell cell in osrow.Cells)
                            {
                                if (cell.Value != null)
                                {
                                    // Both sides are upper-cased, so header matching ignores case
                                    // but still needs exact spelling, spaces and apostrophe. For
                                    // example, "owning group" matches, while "Owning Group " with
                                    // a trailing space does not.
                                    var temp = cell.Value.ToString().ToUpper();

                                    if (temp == ColName_FilePath.ToUpper())
                                    {
                                        Col_Nr_FilePath = cell.ColumnIndex;
                                    }
                                    else if (temp == ColName_OwningUser.ToUpper())
                                    {
                                        Col_Nr_OwningUser = cell.ColumnIndex;
                                    }
                                    else if (temp == ColName_ProductGroup.ToUpper())
                                    {
                                        Col_Nr_ProductGroup = cell.ColumnIndex;
                                    }
                                    else if (temp == ColName_OwningGroup.ToUpper())
                                    {
                                        Col_Nr_OwningGroup = cell.ColumnIndex;
                                    }
                                }
                            }
                        }
                        else
                        {


                            // Rows whose path cell is null or empty are skipped, so blank
                            // separator rows add nothing.
                            if (osrow.Cells[Col_Nr_FilePath].Value != null && !string.IsNullOrEmpty(osrow.Cells[Col_Nr_FilePath].Value.ToString()))
                            {
                                SEExcelPropery_cls SEExcelPropery_Obj = new SEExcelPropery_cls();

                                SEExcelPropery_Obj.CADFilesystem_DPNE = osrow.Cells[Col_Nr_FilePath].Value.ToString();
                                // Convert.ToString turns a null cell into an empty string, so
                                // missing optional cells give "" rather than null.
                                SEExcelPropery_Obj.OwningUser = Convert.ToString(osrow.Cells[Col_Nr_OwningUser].Value);
                                SEExcelPropery_Obj.ProductGroup = Convert.ToString(osrow.Cells[Col_Nr_ProductGroup].Value);
                                SEExcelPropery_Obj.OwningGroupExcel = Convert.ToString(osrow.Cells[Col_Nr_OwningGroup].Value);



                                // On duplicate paths the first row wins and later rows are
                                // silently ignored, which avoids the exception Add would throw.
                                if (!this.Properties.ContainsKey(SEExcelPropery_Obj.CADFilesystem_DPNE))
                                {
                                    this.Properties.Add(SEExcelPropery_Obj.CADFilesystem_DPNE, SEExcelPropery_Obj);
                                }
                            }
                        }

                    }
                }
                else
                {
                    Result = false;
                    Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("ERR on reading Excel file [{0}], Excel workbook is nothing", excelFile_DPNE_p));

                }





            }
            catch (Exception ex)
            {

                // Any failure, such as a missing file, a locked file or an unreadable format, is
                // logged here and turned into a false return.
                Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex, string.Format("Ex on getting properties from excel file [{0}]", excelFile_DPNE_p));
                Result = false;
            }

            return Result;
        }
    }



}
