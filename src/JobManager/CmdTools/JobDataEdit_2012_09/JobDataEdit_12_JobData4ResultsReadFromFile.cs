/*
 * Reads a semicolon-separated result file named by the command-line arguments and copies each
 * row's result code, message, link, extended data, warning flag and start/end times onto the
 * matching object of a job data package, then writes the package out. The result package is used
 * if it already holds objects; otherwise the to-process package is used. Rows are matched to
 * objects by PUID, and unmatched PUIDs are logged and skipped. Column positions default to 1
 * through 8, but any first-row cell equal to a #...# key, ignoring case, moves that field to its
 * own position. When the file cannot be read, its failure result is returned and nothing is
 * written.
 */
using System;
using System.Data;
using System.Linq;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools.CLA;
using static VALSALOR.Tools.JF_ToolsFile;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.DomainModel;
using VALSALOR.PlmJobManager.JobServer.SubActions;

namespace JobManager.CmdTools.JobDataEdit_2012_09
{
    public class JobDataEdit_12_JobData4ResultsReadFromFile
    {
        /// <summary>
        /// A cell such as "05.03.2021 14:07:09" parses. A cell in any other form, or an empty one,
        /// leaves that time on the object unchanged.
        /// </summary>
        const string dateTimeFormat = "dd.MM.yyyy HH:mm:ss";
        readonly CLAs_cls CLAs_Obj;

        /// <summary>
        /// Private, so instances exist only inside the static Run, each holding one set of
        /// arguments.
        /// </summary>
        private JobDataEdit_12_JobData4ResultsReadFromFile(CLAs_cls clAsObj_p)
        {
            this.CLAs_Obj = clAsObj_p;
        }

        public static JF_Return_cls Run(ref JF_Return_cls Return_Obj_pr, CLAs_cls CLAs_cls_p)
        {
            // Return_Obj_pr is passed on by reference; the result of the instance Run is what the
            // caller gets back.
            return new JobDataEdit_12_JobData4ResultsReadFromFile(CLAs_cls_p).Run(ref Return_Obj_pr);
        }

        JF_Return_cls Run(ref JF_Return_cls Return_Obj_pr)
        {
            // The choice rests only on whether the result package has any objects; the chosen
            // package is later stored as the to-process package.
            JobDataObjectsPackage_cls JobData4ResultHolder =
                (CLAGlobal.Instance.JobData2Result.ObjectDataSet_Obj.Count > 0)
                    ? CLAGlobal.Instance.JobData2Result
                    : CLAGlobal.Instance.JobData1ToProcess;

            var fileProcessing = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(CLAs_Obj.JobDataResultFile_DPNE);
            fileProcessing.FileReadAllText();

            if (fileProcessing.Result.ResultIsEverythingOk)
            {
                string jlt = "";

                // Splits the text read above into rows and cells on ';'; csvLines[0] is then
                // treated as the header.
                fileProcessing.csv_Obj_Gen(';');

                #region columeHeader
                const string e_pantIndexKey = "#PUID#";
                // The defaults apply when the header has no matching name. They leave column 0
                // unread, so a headerless file needs the PUID in its second cell.
                int e_pantIndex = 1;
                string e_pantValue = "";

                const string e_erCodeIndexKey = "#ResultCode#";
                int e_erCodeIndex = 2;
                string e_erCodeValue = "";

                const string e_erMsgIndexKey = "#ResultMsg#";
                int e_erMsgIndex = 3;
                string e_erMsgValue = "";

                const string e_elnkIndexKey = "#ResultLnk#";
                int e_elnkIndex = 4;
                string e_elnkValue = "";

                const string e_pmeIndexKey = "#ResultMsgExtendet#";
                int e_pmeIndex = 5;
                string e_pmeValue = "";

                const string e_eWrnIndexKey = "#ResultHasWRN#";
                int e_eWrnIndex = 6;

                const string e_psIndexKey = "#ProcessTimeStart#";
                int e_psIndex = 7;

                const string e_peIndexKey = "#ProcessTimeEnd#";
                int e_peIndex = 8;
                #endregion
                // With an empty file this scan and the row loop below both do nothing, and the
                // package is still written.
                if (fileProcessing.csv_Obj.csvLines.Count > 0)
                {
                    int columeIndex = 0;
                    // Every cell of the first row is compared with every key. If a key appears
                    // twice, the later column wins. Example: the header "Id;#puid#;#ResultCode#"
                    // sets PUID to 1 and code to 2, and the other fields keep their defaults.
                    foreach (var columnName in fileProcessing.csv_Obj.csvLines[0].csvRowCell)
                    {
                        if (columnName.ToUpper().CompareTo(e_pantIndexKey.ToUpper()) == 0)
                        {
                            e_pantIndex = columeIndex;
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintOK, "Colume headerline found", String.Format("RawTxt:{0}", fileProcessing.csv_Obj.csvLines[0].csvRawTxt ), true, "");
                        }

                        if (columnName.ToUpper().CompareTo(e_erCodeIndexKey.ToUpper()) == 0)
                        {
                            e_erCodeIndex = columeIndex;
                        }

                        if (columnName.ToUpper().CompareTo(e_erMsgIndexKey.ToUpper()) == 0)
                        {
                            e_erMsgIndex = columeIndex;
                        }

                        if (columnName.ToUpper().CompareTo(e_elnkIndexKey.ToUpper()) == 0)
                        {
                            e_elnkIndex = columeIndex;
                        }

                        if (columnName.ToUpper().CompareTo(e_pmeIndexKey.ToUpper()) == 0)
                        {
                            e_pmeIndex = columeIndex;
                        }

                        if (columnName.ToUpper().CompareTo(e_eWrnIndexKey.ToUpper()) == 0)
                        {
                            e_eWrnIndex = columeIndex;
                        }
                        if (columnName.ToUpper().CompareTo(e_psIndexKey.ToUpper()) == 0)
                        {
                            e_psIndex = columeIndex;
                        }
                        if (columnName.ToUpper().CompareTo(e_peIndexKey.ToUpper()) == 0)
                        {
                            e_peIndex = columeIndex;
                        }
                        // Counts every cell, matched or not, so each index equals the cell's
                        // position in the row.
                        columeIndex++;
                    }
                }

                string eColumeItemTemp = "";

                // The header row runs through this loop too, and its PUID cell is looked up like
                // any other.
                foreach (var line in fileProcessing.csv_Obj.csvLines)
                {
                    ObjectData_cls ObjectData_cls_Obj = null;
                    // A row too short to reach the PUID column leaves the object null, and the
                    // row is then skipped.
                    if (line.csvRowCell.Count > e_pantIndex)
                    {
                        jlt = line.csvRowCell[e_pantIndex];
                        // An exact, case-sensitive match scanned over all objects. If several
                        // share a PUID, the first one returned by Values is updated.
                        ObjectData_cls_Obj = JobData4ResultHolder.ObjectDataSet_Obj.Values.Where(obj => obj.ObjectPuid.Equals(jlt)).FirstOrDefault();

                        if (ObjectData_cls_Obj == null)
                        {
                            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "Obj not found in Job packet", jlt, true, "");
                            continue;
                        }
                    }

                    if (ObjectData_cls_Obj == null)
                        continue;

                    // Each field is written only when the row reaches its column. In a shorter
                    // row, the later fields keep whatever the object already held.
                    if (line.csvRowCell.Count > e_erCodeIndex)
                    {
                        e_erCodeValue = line.csvRowCell[e_erCodeIndex];
                        ObjectData_cls_Obj.ProcessData_Obj.ProcessResultCode = e_erCodeValue;
                    }

                    if (line.csvRowCell.Count > e_erMsgIndex)
                    {
                        e_erMsgValue = line.csvRowCell[e_erMsgIndex];
                        ObjectData_cls_Obj.ProcessData_Obj.ProcessResultMsg = e_erMsgValue;
                    }

                    if (line.csvRowCell.Count > e_elnkIndex)
                    {
                        e_elnkValue = line.csvRowCell[e_elnkIndex];
                        // The placeholder is swapped for the job root path before the link is
                        // built from the value.
                        if (e_elnkValue.Contains("#JobRoot_DP#"))
                            e_elnkValue = e_elnkValue.Replace("#JobRoot_DP#", CLAGlobal.Instance.JobRoot_DP);

                        ObjectData_cls_Obj.ProcessData_Obj.ProcessResultLink = Controller.Tools.JobLog_lnkGen(e_elnkValue);
                    }

                    if (line.csvRowCell.Count > e_pmeIndex)
                    {
                        e_pmeValue = line.csvRowCell[e_pmeIndex];
                        ObjectData_cls_Obj.ProcessData_Obj.ProcessResultExtendedData = e_pmeValue;
                    }

                    if (line.csvRowCell.Count > e_eWrnIndex)
                    {
                        eColumeItemTemp = line.csvRowCell[e_eWrnIndex];
                        // A case-sensitive substring test: "true" or "istrue" give true, while
                        // "True" or an empty cell give false. A reachable cell therefore always
                        // overwrites the flag.
                        ObjectData_cls_Obj.ProcessData_Obj.ProcessResultHasWarning = (eColumeItemTemp.Contains("true") == true) ? true : false;
                    }

                    DateTime eDateTimeTemp;

                    // The length check runs first, so a short row never indexes past its cells.
                    if ((line.csvRowCell.Count > e_psIndex) && 
                         DateTime.TryParseExact(line.csvRowCell[e_psIndex], dateTimeFormat, null, System.Globalization.DateTimeStyles.None,out eDateTimeTemp ))
                    {
                        ObjectData_cls_Obj.ProcessData_Obj.ProcessTimeStart = eDateTimeTemp;
                    }

                    if ((line.csvRowCell.Count > e_peIndex) && 
                         DateTime.TryParseExact(line.csvRowCell[e_peIndex], dateTimeFormat, null, System.Globalization.DateTimeStyles.None,out eDateTimeTemp ))
                    {
                        ObjectData_cls_Obj.ProcessData_Obj.ProcessTimeEnd = eDateTimeTemp;
                    }
                }
            }
            else
            {
                JobManager.CmdTools.Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC,
                    JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec, fileProcessing.Result.Ex, "ERR on reading file [" + this.CLAs_Obj.JobDataResultFile_DPNE + "]"), true, "");
                // The file's own failure result goes back to the caller unchanged.
                return fileProcessing.Result;
            }

            // Even when the result package was the one updated, it becomes the to-process package
            // before the write.
            CLAGlobal.Instance.JobData1ToProcess = JobData4ResultHolder;
            return CLAGlobal.Instance.JobData2Result_Write();
        }
    }
}
