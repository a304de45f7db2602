/*
 * Collects one object's results from several archiving steps into a single CSV row object and
 * writes it to two report files. The constructor prepares the directory and both paths, loads the
 * existing internal report into a CsvLogFile_cls made from the object's site ID and PUID, and
 * fills the row's base columns. Each public setter then fills the columns of one step: Cadiq,
 * translation, ingest, CheckMate or the move to the archive. writeLogFiles writes the row to the
 * internal and the external report. The setters and writeLogFiles need a constructor run that got
 * past directory creation, because that is where the row object is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using JobManager.CmdTools.Controller;
using VALSALOR.PlmJobManager.JobServer;

namespace JobManager.CmdTools
{
    public class LOTAR_2014_02_01_CsvLogFile_cls
    {
        #region Fields
        /// <summary>
        /// Report file names, both placed in the directory passed to the constructor.
        /// </summary>
        const string csvFile1_NE = "LOTAR_Analysis_Report.csv";
        const string csvFile2_external_NE = "LOTAR_Analysis_Report_external.csv";
        #endregion
        #region Properties
        string _csvFilesDir_DP;
        string csvFilesDir_DP
        {
            get
            {
                return _csvFilesDir_DP;
            }
            set
            {
                _csvFilesDir_DP = value;
            }
        }

        string _csvFile1_DPNE;
        string csvFile1_DPNE
        {
            get
            {
                return _csvFile1_DPNE;
            }
            set
            {
                _csvFile1_DPNE = value;
            }
        }

        string _csvFile2_external_DPNE;
        string csvFile2_external_DPNE
        {
            get
            {
                return _csvFile2_external_DPNE;
            }
            set
            {
                _csvFile2_external_DPNE = value;
            }
        }

        /// <summary>
        /// Every setter method below writes into this object's objectForCsv row.
        /// </summary>
        CsvLogFile_cls _csvLogFile_obj;
        CsvLogFile_cls csvLogFile_obj
        {
            get
            {
                return _csvLogFile_obj;
            }
            set
            {
                _csvLogFile_obj = value;
            }
        }
        #endregion
        #region Public Methodes And Constructor
        /// <summary>
        /// objectItemRev_obj_p may be null, which leaves the item-revision columns unset. An empty
        /// sip_DP_p leaves SIP_DP unset.
        /// </summary>
        public LOTAR_2014_02_01_CsvLogFile_cls(string csvFilesDir_DP_p, ref ObjectData_cls objectData_obj_p, [Optional, DefaultParameterValue(null)]ref ObjectData_cls objectItemRev_obj_p, string sip_DP_p = "")
        {
            if (!Directory.Exists(csvFilesDir_DP_p))
            {
                try
                {
                    Directory.CreateDirectory(csvFilesDir_DP_p);
                }
                catch (Exception ex)
                {
                    // On failure the constructor returns here, so the paths and csvLogFile_obj
                    // keep their default values.
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, ex.Message, true, "");
                    return;
                }
            }

            this.csvFilesDir_DP = csvFilesDir_DP_p;
            this.csvFile1_DPNE = Path.Combine(csvFilesDir_DP, csvFile1_NE);
            this.csvFile2_external_DPNE = Path.Combine(csvFilesDir_DP, csvFile2_external_NE);
            // The row object is created from the data-set object's site ID and PUID; the same PUID
            // is also copied into the row's PUID column below.
            this.csvLogFile_obj = new CsvLogFile_cls(objectData_obj_p.ObjectFromSiteID, objectData_obj_p.ObjectPuid);
            // Only the internal report is read back before the row is filled; the external file is
            // never read here.
            this.csvLogFile_obj.ReadCsvFile(csvFile1_DPNE);
            ObjectInformationToCsvObjectSet(ref objectData_obj_p, ref objectItemRev_obj_p, sip_DP_p);

        }

        public void writeLogFiles()
        {
            // Both files are written from the same row object; only the boolean passed to Write
            // differs, false for the internal report and true for the external one.
            this.csvLogFile_obj.Write(csvFile1_DPNE, false);
            this.csvLogFile_obj.Write(csvFile2_external_DPNE, true);
        }
        #endregion
        #region Private

        //This function is not used.
        void ReadOldCsvFile()
        {
            if (File.Exists(csvFile1_DPNE))
            {
                string[] csvLines_CA = new string[] { };
                try
                {
                    csvLines_CA = File.ReadAllLines(csvFile1_DPNE);
                }
                catch (Exception ex)
                {
                }

                int i = 0;
                foreach(string csvLine in csvLines_CA)
                {
                    switch(i++)
                    {
                        case 0:
                            continue;
                        case 1:
                            continue;
                        case 2:
                            continue;
                        default:
                            string[] value_CA = csvLine.Split(';');
                            ObjectLine_cls objectLine_obj = new ObjectLine_cls();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies identity, release and part-type data of the data-set object. Type, description
        /// and project IDs come only from the optional item-revision object.
        /// </summary>
        void ObjectInformationToCsvObjectSet(ref ObjectData_cls objectData_obj_p, ref ObjectData_cls objectItemRev_obj_p, string sip_DP_p)
        {
            this.csvLogFile_obj.objectForCsv.PUID = objectData_obj_p.ObjectPuid;
            this.csvLogFile_obj.objectForCsv.Ir_ID = objectData_obj_p.ObjectIr.ItemNameRev;
            this.csvLogFile_obj.objectForCsv.O_Rel_State = objectData_obj_p.ObjectReleaseState;
            this.csvLogFile_obj.objectForCsv.O_Rel_State_Date = objectData_obj_p.ObjectReleaseDate.ToString();
            this.csvLogFile_obj.objectForCsv.PartType = objectData_obj_p.ObjectAttr01;

            if (objectItemRev_obj_p != null)
            {
                this.csvLogFile_obj.objectForCsv.Ir_Type = objectItemRev_obj_p.ObjectType;
                this.csvLogFile_obj.objectForCsv.Ir_Description = objectItemRev_obj_p.ObjectDescription;
                this.csvLogFile_obj.objectForCsv.O_Prj_Info = objectItemRev_obj_p.ObjectPrjIds;
            }


            // A non-empty path stored here can later be replaced by
            // MoveToArchiveInformationToCsvObjectSet, which always overwrites SIP_DP.
            if (!sip_DP_p.Equals(""))
            {
                this.csvLogFile_obj.objectForCsv.SIP_DP = sip_DP_p;
            }
        }

        /// <summary>
        /// SIP_DP is set unconditionally. The link goes to one of three columns chosen
        /// case-insensitively; for example, "CheckMate" sets CM_P_Res_LNK, and an unknown value
        /// stores no link.
        /// </summary>
        public void MoveToArchiveInformationToCsvObjectSet(string moveToArchive_DP_p, string resultLink_p, string resultLinkFor_p)
        {
            this.csvLogFile_obj.objectForCsv.SIP_DP = moveToArchive_DP_p;
            if (resultLinkFor_p.ToUpper() == "cadiq".ToUpper())
            {
                this.csvLogFile_obj.objectForCsv.CADIQ_P_Res_LNK = resultLink_p;
            }
            else if (resultLinkFor_p.ToUpper() == "checkmate".ToUpper())
            {
                this.csvLogFile_obj.objectForCsv.CM_P_Res_LNK = resultLink_p;
            }
            else if (resultLinkFor_p.ToUpper() == "translation".ToUpper())
            {
                this.csvLogFile_obj.objectForCsv.TL_P_Res_LNK = resultLink_p;
            }
        }

        /// <summary>
        /// Fills the Cadiq columns from the interpreted process state, the object's process result
        /// data and the two watch-file results, capture_prt and compare_stp.
        /// </summary>
        public void CadiqInformationToCsvObjectSet(ref LOTAR_2014_02_01_Cadiq_cls cadiq_obj_p, ref ObjectData_cls objectData_obj_p, ref VALSALOR.PlmJobManager.JobServer.JobData_cls jobData_obj_p)
        {
            ProcessStateInterpreted_cls processStateInterpreted_obj = new ProcessStateInterpreted_cls();
            // ProcessStateInterpreted gets both the object and the job, so the stored state text
            // comes from that helper rather than from the raw ProcessState.
            this.csvLogFile_obj.objectForCsv.CADIQ_O_P_06 = processStateInterpreted_obj.ProcessStateInterpreted(ref objectData_obj_p, jobData_obj_p);
            this.csvLogFile_obj.objectForCsv.CADIQ_P_Res_Msg = objectData_obj_p.ProcessData_Obj.ProcessResultMsg;
            this.csvLogFile_obj.objectForCsv.CADIQ_P_Res_Ext_Data = objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData;
            this.csvLogFile_obj.objectForCsv.CADIQ_P_Res_LNK = objectData_obj_p.ProcessData_Obj.ProcessResultLink;
            // Periods are replaced by commas in the text; for example, "12.5" becomes "12,5".
            this.csvLogFile_obj.objectForCsv.CapturePrtExecTime = cadiq_obj_p.CadiqWatchFile_capture_prt.ExecTime.ToString().Replace(".",",");
            this.csvLogFile_obj.objectForCsv.CompareStpExecTime = cadiq_obj_p.CadiqWatchFile_compare_stp.ExecTime.ToString().Replace(".", ",");

            List<CadiqChecker_cls> step_checkers = new List<CadiqChecker_cls>();
            // Checkers of all compare_stp levels are concatenated in level order into one list.
            // The level number also picks the summary column, and the order is not numeric: "3"
            // fills Validate_LV01 while "4" fills VERIFY_LV01.
            foreach (CadiqLevel_cls cadiqLevel_obj in cadiq_obj_p.CadiqWatchFile_compare_stp.Levels)
            {
                step_checkers.AddRange(cadiqLevel_obj.CadiqCheckers);
                switch (cadiqLevel_obj.Level)
                {
                    case "2":
                        this.csvLogFile_obj.objectForCsv.CADIQ_STP_VERIFY_LV02 = cadiqLevel_obj.JobMgrStatus.ToString();
                        break;
                    case "3":
                        this.csvLogFile_obj.objectForCsv.CADIQ_STP_Validate_LV01 = cadiqLevel_obj.JobMgrStatus.ToString();
                        break;
                    case "4":
                        this.csvLogFile_obj.objectForCsv.CADIQ_STP_VERIFY_LV01 = cadiqLevel_obj.JobMgrStatus.ToString();
                        break;
                    case "5":
                        this.csvLogFile_obj.objectForCsv.CADIQ_STP_Validate_LV02 = cadiqLevel_obj.JobMgrStatus.ToString();
                        break;
                    default:
                        break;
                }
            }

            List<CadiqChecker_cls> catiaStep_checkers = new List<CadiqChecker_cls>();
            // Only levels "2" and "4" of capture_prt set a summary column. Checkers of every level
            // still go into catiaStep_checkers, which fills the CADIQ_JT_Checkers slots.
            foreach (CadiqLevel_cls cadiqLevel_obj in cadiq_obj_p.CadiqWatchFile_capture_prt.Levels)
            {
                catiaStep_checkers.AddRange(cadiqLevel_obj.CadiqCheckers);
                switch (cadiqLevel_obj.Level)
                {
                    case "2":
                        this.csvLogFile_obj.objectForCsv.CADIQ_NX_VERIFY_LV02 = cadiqLevel_obj.JobMgrStatus.ToString();
                        break;
                    case "3":
                        break;
                    case "4":
                        this.csvLogFile_obj.objectForCsv.CADIQ_NX_VERIFY_LV01 = cadiqLevel_obj.JobMgrStatus.ToString();
                        break;
                    case "5":
                        break;
                    default:
                        break;
                }
            }
            // Checkers are copied by position into the row's existing checker slots, so slot i
            // gets checker i. With 5 slots and 3 checkers, slots 0 to 2 are filled and slots 3 and
            // 4 stay as they were; with more checkers than slots, the extra checkers are not
            // written.
            int i = 0;
            foreach (CadiqChecker_csv_cls cadiqChecker_csv_obj in this.csvLogFile_obj.objectForCsv.CADIQ_STP_Checkers)
            {
                if (step_checkers.Count > i)
                {
                    cadiqChecker_csv_obj.Shortname = step_checkers[i].Code;
                    cadiqChecker_csv_obj.Status = step_checkers[i].JobMgrStatus.ToString();
                    cadiqChecker_csv_obj.ErrorCount = step_checkers[i].Hot.ToString();
                    // An Extreme containing "N/A" in any letter case leaves MaxError empty; any
                    // other value is stored with '.' replaced by ','.
                    if (step_checkers[i].Extreme.ToUpper().Contains("N/A"))
                    {
                        cadiqChecker_csv_obj.MaxError = "";
                    }
                    else
                    {
                        cadiqChecker_csv_obj.MaxError = step_checkers[i].Extreme.ToString().Replace(".", ",");
                    }
                    // Runtime is taken with a plain ToString, without the comma replacement used
                    // for MaxError.
                    cadiqChecker_csv_obj.Runtime = step_checkers[i].Time.ToString();
                }
                i++;
            }
            i = 0;
            // The same positional fill is used here for the capture_prt checkers, restarting at
            // slot 0.
            foreach (CadiqChecker_csv_cls cadiqChecker_csv_obj in this.csvLogFile_obj.objectForCsv.CADIQ_JT_Checkers)
            {
                if (catiaStep_checkers.Count > i)
                {
                    cadiqChecker_csv_obj.Shortname = catiaStep_checkers[i].Code;
                    cadiqChecker_csv_obj.Status = catiaStep_checkers[i].JobMgrStatus.ToString();
                    cadiqChecker_csv_obj.ErrorCount = catiaStep_checkers[i].Hot.ToString();
                    if (catiaStep_checkers[i].Extreme.ToUpper().Contains("N/A"))
                    {
                        cadiqChecker_csv_obj.MaxError = "";
                    }
                    else
                    {
                        cadiqChecker_csv_obj.MaxError = catiaStep_checkers[i].Extreme.ToString().Replace(".", ",");
                    }

                    cadiqChecker_csv_obj.Runtime = catiaStep_checkers[i].Time.ToString();
                }
                i++;
            }
        }

        /// <summary>
        /// Fills the translation columns: the interpreted state plus the message, extended data and
        /// link from the object's process data.
        /// </summary>
        public void TranslationInformationToCsvObjectSet(ref ObjectData_cls objectData_obj_p, ref VALSALOR.PlmJobManager.JobServer.JobData_cls jobData_obj_p)
        {
            ProcessStateInterpreted_cls processStateInterpreted_obj = new ProcessStateInterpreted_cls();
            this.csvLogFile_obj.objectForCsv.TL_O_P_02 = processStateInterpreted_obj.ProcessStateInterpreted(ref objectData_obj_p, jobData_obj_p);
            this.csvLogFile_obj.objectForCsv.TL_P_Res_Msg = objectData_obj_p.ProcessData_Obj.ProcessResultMsg;
            this.csvLogFile_obj.objectForCsv.TL_P_Res_Ext_Data = objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData;
            this.csvLogFile_obj.objectForCsv.TL_P_Res_LNK = objectData_obj_p.ProcessData_Obj.ProcessResultLink;
        }

        public void LOTARIngestToCsvObjectSet(ref ObjectData_cls objectDataSet_obj_p)
        {
            // The ingest columns take the raw ProcessState, without the ProcessStateInterpreted
            // step used by the other step setters.
            this.csvLogFile_obj.objectForCsv.LTI_O_P_08 = objectDataSet_obj_p.ProcessData_Obj.ProcessState;
            this.csvLogFile_obj.objectForCsv.LTI_P_Res_Msg = objectDataSet_obj_p.ProcessData_Obj.ProcessResultMsg;
            this.csvLogFile_obj.objectForCsv.LTI_P_Res_Ext_Data = objectDataSet_obj_p.ProcessData_Obj.ProcessResultExtendedData;
            this.csvLogFile_obj.objectForCsv.LTI_P_Res_LNK = objectDataSet_obj_p.ProcessData_Obj.ProcessResultLink;
        }

        /// <summary>
        /// Fills the CheckMate columns: the interpreted state, the process result data, the run
        /// time, two profile status columns and the checker slots.
        /// </summary>
        public void CheckmateInformationToCsvObjectSet(ref LOTAR_2014_02_01_CheckMate_cls checkMate_obj, ref ObjectData_cls objectData_obj_p, ref VALSALOR.PlmJobManager.JobServer.JobData_cls jobData_obj_p)
        {
            ProcessStateInterpreted_cls processStateInterpreted_obj = new ProcessStateInterpreted_cls();
            this.csvLogFile_obj.objectForCsv.CM_O_P_10 = processStateInterpreted_obj.ProcessStateInterpreted(ref objectData_obj_p, jobData_obj_p);
            this.csvLogFile_obj.objectForCsv.CM_P_Res_Msg = objectData_obj_p.ProcessData_Obj.ProcessResultMsg;
            this.csvLogFile_obj.objectForCsv.CM_P_Res_Ext_Data = objectData_obj_p.ProcessData_Obj.ProcessResultExtendedData;
            this.csvLogFile_obj.objectForCsv.CM_P_Res_LNK = objectData_obj_p.ProcessData_Obj.ProcessResultLink;
            this.csvLogFile_obj.objectForCsv.CM_Runtime = checkMate_obj.CheckMateRunTime;


            List<CheckMateChecker> checkMate_checkers = new List<CheckMateChecker>();
            // Only profiles named exactly "CMVer1_NX" and "CMVer2_NX" (case-sensitive) set the
            // level columns; checkers of all profiles are concatenated in profile order.
            foreach (CheckMateProfile checkMateProfile_obj in checkMate_obj.CheckMateProfiles)
            {
                checkMate_checkers.AddRange(checkMateProfile_obj.checkMateCheckers);
                switch (checkMateProfile_obj.name)
                {
                    case "CMVer1_NX":
                        this.csvLogFile_obj.objectForCsv.CM_LV1 = checkMateProfile_obj.status;
                        break;
                    case "CMVer2_NX":
                        this.csvLogFile_obj.objectForCsv.CM_LV2 = checkMateProfile_obj.status;
                        break;
                    default:
                        break;
                }
            }
            int i = 0;
            // This is the same positional slot fill as for the Cadiq checkers, except that no
            // Runtime is written for CheckMate slots.
            foreach (CheckMateChecker_csv_cls checkMateChecker_csv_obj in this.csvLogFile_obj.objectForCsv.CM_Checkers)
            {
                if (checkMate_checkers.Count > i)
                {
                    checkMateChecker_csv_obj.Shortname = checkMate_checkers[i].name;
                    checkMateChecker_csv_obj.Status = checkMate_checkers[i].status;
                    checkMateChecker_csv_obj.ErrorCount = checkMate_checkers[i].totalSetCount.ToString();
                    // maxErrorValue is turned into text and upper-cased before the "N/A" test, so
                    // the check ignores letter case.
                    if (checkMate_checkers[i].maxErrorValue.ToString().ToUpper().Contains("N/A"))
                    {
                        checkMateChecker_csv_obj.MaxError = "";
                    }
                    else
                    {
                        checkMateChecker_csv_obj.MaxError = checkMate_checkers[i].maxErrorValue.ToString().Replace(".", ",");
                    }
                }
                i++;
            }
        }
        #endregion
    }
}
