/*
 * Tracks the check-in/check-out state of one processed object and holds the file paths used for
 * its BOM comparison. Several string properties read result messages from the default result group
 * of the wrapped ObjectData, each by a fixed section key. When ObjectData is null they all return
 * an empty string. LastProcessHadError scans the log file at LastProcessLog_DPNE and records the
 * first line that mentions an error.
 */
using System;
using System.Linq;
using System.Net.Mail;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools.NXUpdateStructure_2018_12
{
    public class CiCo_Obj
    {
        #region "public members"
        #region "internal stuff"
        public bool isCheckedOut;
        public bool CoStateChanged;
        public string CheckOutUser;
        public string irCLIName;
        public string CheckOutDescription;
        public bool NeedCheckIn;
        /// <summary>
        /// A second instance of the same type, kept for the object's BOM view; it stays null unless
        /// set from outside.
        /// </summary>
        public CiCo_Obj BomViewObject = null;
        public VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData = null;
        public string LastProcessLog_DPNE;
        public string ProcessErrorMsg;
        #endregion
        #region "preparation for bomview comparisson"
        public string TCExtractDataPreAsXML_DPNE;
        public string TCExtractDataPostAsXML_DPNE;
        public VALSALOR.Tools.JF_Return_cls ComparePreAndPostTC_BOM_Result;
        public string NXCBExtractFile1_DPNE, NXCBExtractFile2_DPNE;
        #endregion

        #region "properties"
        /// <summary>
        /// Sets the same defaults as the other constructor but leaves ObjectData null, so every
        /// section-based property below returns "". ProcessErrorMsg and the comparison paths are
        /// left null.
        /// </summary>
        public CiCo_Obj()
        {
            ObjectData = null;
            isCheckedOut = false;
            NeedCheckIn = false;
            CoStateChanged = false;
            CheckOutUser = "";
            CheckOutDescription = "";
            this.LastProcessLog_DPNE = "";

            this.irCLIName = "";
        }

        public CiCo_Obj(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_p)
        {

            this.ObjectData = ObjectData_p;

            isCheckedOut = false;
            NeedCheckIn = false;
            CoStateChanged = false;
            CheckOutUser = "";
            CheckOutDescription = "";
            this.LastProcessLog_DPNE = "";

            this.irCLIName = "";
        }

        public string ObjectCLIName
        {
            get
            {

                if (this.ObjectData == null)
                    return "";
                else
                    return this.ObjectData.ObjectCliName;
            }
        }

        /// <summary>
        /// Relies only on irCLIName being non-empty; BomViewObject is not consulted.
        /// </summary>
        public bool HasBOMView
        {
            get
            {
                if (string.IsNullOrEmpty(this.irCLIName))
                    return false;
                else
                    return true;
            }
        }

        public string ObjectGroup
        {
            get
            {
                if (this.ObjectData == null)
                    return "";
                else
                    return this.ObjectData.ObjectGroup;
            }
        }

        public string UpdateStrucResult
        {
            get
            {
                if (this.ObjectData == null)
                    return "";
                else
                {
                    // Worked example: a "NXPrt.Saved" message of "ok" upper-cases to "OK" and
                    // passes, while "FAILED" or an empty message returns "ERR" without reading the
                    // "NXData.UpdStrExPost" section.
                    string NxPartSaved = this.NxPartSaved;
                    if (!NxPartSaved.ToUpper().Contains("OK"))
                        return "ERR";
                    return this.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet("NXData.UpdStrExPost").ResMsg;
                }
            }
        }

        public string TcBomCheckRes
        {
            get
            {
                if (this.ObjectData == null)
                    return "";
                else
                    return this.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet("TC.BOMComp").ResMsg;
            }
        }

        public string SetCOStatus
        {
            get
            {
                if (this.ObjectData == null)
                    return "";
                else
                    return this.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet("CoSt.Set").ResMsg;
            }
        }

        public string CiCoRestoreRes
        {
            get
            {
                if (this.ObjectData == null)
                    return "";
                else
                    return this.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet("CoSt.Restore").ResMsg;
            }
        }

        public string NxPartSaved
        {
            get
            {
                if (this.ObjectData == null)
                    return "";
                else
                    return this.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet("NXPrt.Saved").ResMsg;
            }
        }

        public string TSOCheckRes
        {
            get
            {
                if (this.ObjectData == null)
                    return "";
                else
                    return this.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet("TSOData.Upd").ResMsg;
            }
        }
        #endregion
        #endregion

        #region "public functions"

        public bool LastProcessHadError()
        {
            // Reads the whole file at LastProcessLog_DPNE into lines before scanning.
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls fpObj = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(this.LastProcessLog_DPNE);
            fpObj.FileReadAllText();
            foreach (string line in fpObj.ListOfString)
            {
                // Matching is case-insensitive and stops at the first hit, so "error: x" is kept
                // in ProcessErrorMsg and later lines are never looked at.
                if (line.ToUpper().Contains("ERROR"))
                {
                    this.ProcessErrorMsg = line;
                    return true;
                }

            }
            // ProcessErrorMsg is not cleared when no error line is found, so a value from an
            // earlier call stays in place.
            return false;
        }
        #endregion

    }
}
