/*
 * Builds refile input list files from a job's object data. ExtractLists reads the package from the
 * job-data XML under the job root. It splits the objects by whether their owning-site ID equals
 * their from-site ID, then writes each group as a de-duplicated, newline-separated list of CLI
 * names into that group's own temp directory. How a name is chosen and how duplicates are found
 * both depend on CLAs_Obj.RfListContent. GetRefileParameter takes extra refile arguments from a
 * file or a direct value. CallRefileExe builds the command line for the refile executable and runs
 * it through Tools.ShellExecute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using static VALSALOR.PlmJobManager.JobServer.NameMapping;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.Contracts;
using Tools = JobManager.CmdTools.Controller.Tools;

namespace JobManager.CmdTools.RefileTc_2012_01
{
    public class Refile_cls
    {
        ///===============================================================================================
        #region --- Class Field(s) ---

        private CLAs_cls CLAs_Obj;
        private ICLAGlobal CLAGlobal_Obj;


        // Fields
        private JobDataObjectsPackage_cls _JobDataObjectsPackage_Obj;
        private string _RfLogFile1_SO_DPNE;
        private string _RfLogFile2_RO_DPNE;
        private string _RfFailedLog_NE;
        private string _RfFailedLog1_SO_DPNE;

        private string _RfFailedLog2_RO_DPNE;


        #endregion

        ///===============================================================================================

        #region --- Class Propertie(s) ---

        // Properties
        public JobDataObjectsPackage_cls JobDataObjectsPackage_Obj { get { return _JobDataObjectsPackage_Obj; } set { _JobDataObjectsPackage_Obj = value; } }
        public string RfLogFile1_SO_DPNE { get { return _RfLogFile1_SO_DPNE; } set { _RfLogFile1_SO_DPNE = value; } }
        public string RfLogFile2_RO_DPNE { get { return _RfLogFile2_RO_DPNE; } set { _RfLogFile2_RO_DPNE = value; } }
        public string RfFailedLog_NE { get { return _RfFailedLog_NE; } set { _RfFailedLog_NE = value; } }
        public string RfFailedLog1_SO_DPNE { get { return _RfFailedLog1_SO_DPNE; } set { _RfFailedLog1_SO_DPNE = value; } }
        public string RfFailedLog2_RO_DPNE { get { return _RfFailedLog2_RO_DPNE; } set { _RfFailedLog2_RO_DPNE = value; } }

        #endregion

        ///===============================================================================================
        #region --- Constructor ---
        public Refile_cls(CLAs_cls cla, ICLAGlobal claGlobal)
        {
            this.JobDataObjectsPackage_Obj = new JobDataObjectsPackage_cls();
            // Only the failed-log name gets a default here; the other log paths stay null until a
            // caller sets them through their properties.
            this.RfFailedLog_NE = "_Rf21_Failed_Refiles.log";
            this.CLAs_Obj = cla;
            this.CLAGlobal_Obj = claGlobal;
        }
        #endregion
        ///===============================================================================================
        #region --- Public Method(s) ---

        public void JobDataObjectsPackage_Obj_Read()
        {
            // Replaces the empty package made in the constructor with the content of the
            // JobData1ToProcess XML. The SO/RO split calls this itself, so the data is re-read on
            // each ExtractLists call.
            _JobDataObjectsPackage_Obj = JobDataObjectsPackage_cls.ReadFromXml(CLAGlobal_Obj.JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
        }

        public JF_Return_cls JobDataObjectsPackage_Obj_Write()
        {
            // If Read was never called, this writes the empty package created in the constructor
            // to the JobData2Result XML.
            return _JobDataObjectsPackage_Obj.WriteToXml(CLAGlobal_Obj.JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
        }

        // --- START Sub section ----

        public JF_Return_cls ExtractLists()
        {
            JF_Return_cls return_obj = new JF_Return_cls();
            try
            {
                // The result of this call is replaced by the RO list result below; only an
                // exception thrown here reaches the catch.
                return_obj = Tools.JobData2ResultWrite_DoneU("Rf:ERR");
                ObjectsToRefile_cls ObjectsToRefile_Obj = ObjectsToRefileSplitToSOROLists();
                // The RO list is built after the SO list; an SO error is kept in return_obj when
                // the RO list reports none.
                JF_Return_cls returnSO_obj = this.CreateRefileInputList_ForTc("RfInputList for SiteObjects (SO)", "SO", ObjectsToRefile_Obj.ObjectsSOList, this.CLAs_Obj.JobTemp1_SO_DP, this.CLAs_Obj.RfInputList_NE);
                return_obj = this.CreateRefileInputList_ForTc("RfInputList for ReplicaObjects (RO)", "RO", ObjectsToRefile_Obj.ObjectsROList, this.CLAs_Obj.JobTemp2_RO_DP, this.CLAs_Obj.RfInputList_NE);
                // Example: if the SO write throws an IOException and the RO write succeeds, the SO
                // result with its exception is returned. If both fail, the RO exception wins.
                if (return_obj.Ex == null && returnSO_obj.Ex != null)
                {
                    return_obj = returnSO_obj;
                }
            }
            catch (Exception excp)
            {
                // Catches failures from reading the job data or splitting it; the per-list write
                // errors are already recorded inside the returned objects.
                return_obj.Ex = excp;
            }
            return return_obj;
        }

        #endregion

        ///===============================================================================================
        #region --- Class Private Methode(s) ---

        private ObjectsToRefile_cls ObjectsToRefileSplitToSOROLists()
        {
            // An object whose owning-site and from-site IDs match goes to the SO list, any other
            // object to the RO list. Order within each list follows the enumeration order of
            // ObjectDataSet_Obj.Values.
            ObjectsToRefile_cls ObjectsToRefile_Obj = new ObjectsToRefile_cls();

            // Fill Job lists
            JobDataObjectsPackage_Obj_Read();

            // Reference all jobData from Job
            foreach (ObjectData_cls ObjectDataSetCur_Obj in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
            {
                if (ObjectDataSetCur_Obj.ObjectOwningSiteID.Equals(ObjectDataSetCur_Obj.ObjectFromSiteID))
                {
                    ObjectsToRefile_Obj.ObjectsSOList.Add(ObjectDataSetCur_Obj);
                }
                else
                {
                    ObjectsToRefile_Obj.ObjectsROList.Add(ObjectDataSetCur_Obj);
                }
            }

            return ObjectsToRefile_Obj;
        }


        // -----
        private JF_Return_cls CreateRefileInputList_ForTc(string RfListContendDescription, string RfListContendDescrShort, List<ObjectData_cls> ObjectList_p, string JobTemp_DP_p, string RfInputList_NE_p)
        {

            JF_Return_cls return_obj = new JF_Return_cls();

            #region -------   Vars section   -------

            // The "*_" placeholder in the list name becomes "_Rf01_", so "*_List.txt" turns into
            // "_Rf01_List.txt"; a name without "*_" is used unchanged. SO and RO use the same file
            // name but different directories.
            string RfInputList_DPNE_lo = Path.Combine(JobTemp_DP_p, RfInputList_NE_p.Replace("*_", "_Rf01_"));


            #endregion

            #region -------   SubsSection   -------


            Tools.PrintLine(Tools.PrintType_enum.Verbose, '.');

            // An empty group writes no file at all and returns a result without an exception.
            if (ObjectList_p.Count > 0)
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Rf.List Contend Descri.", RfListContendDescription);
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Rf.InputList_DPNE", RfInputList_DPNE_lo);
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Rf.List Content", this.CLAs_Obj.RfListContent);


                // create jobTemp if not exist yet
                try
                {
                    // A failure here is recorded in return_obj and the method carries on; if the
                    // later file write also throws, its exception replaces this one.
                    if (!Directory.Exists(JobTemp_DP_p))
                    {
                        Directory.CreateDirectory(JobTemp_DP_p);
                    }
                }
                catch (System.Exception excp)
                {
                    return_obj.Ex = excp;
                }

                RfInputList_cls MyRfList = new RfInputList_cls();

                foreach (ObjectData_cls ObjectDataSetCur_Obj in ObjectList_p)
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "ObjectDataSetCur_Obj", ObjectDataSetCur_Obj.ToString());
                    RfInputListItem_cls InputListItemCur = new RfInputListItem_cls();
                    // Item and revision are stored so that the IR-mode duplicate check can compare
                    // them separately from the final name.
                    InputListItemCur.item = ObjectDataSetCur_Obj.ObjectIr.ItemName;
                    InputListItemCur.rev = ObjectDataSetCur_Obj.ObjectIr.Rev;
                    // The mode is matched case-insensitively, so "ir", "Ir" and "IR" select the
                    // same branch. Any value other than IR or DS falls to the default.
                    switch (this.CLAs_Obj.RfListContent.ToUpper())
                    {
                        case "IR":
                            // An item has no revision and adds no line; its revisions name its parts.
                            InputListItemCur.NameForRfInputList = string.IsNullOrEmpty(InputListItemCur.rev) ? "" : ObjectDataSetCur_Obj.ObjectCliNameParse_Obj.IrNameCLI;
                            break;
                        case "DS":
                            // In DS mode a UGMASTER dataset is listed under its parsed IR name,
                            // and every other dataset type under its own CLI name.
                            if (ObjectDataSetCur_Obj.ObjectType == UgDataSetTypeNamesTc_Enum.UGMASTER.ToString())
                            {
                                InputListItemCur.NameForRfInputList = ObjectDataSetCur_Obj.ObjectCliNameParse_Obj.IrNameCLI;
                            }
                            else
                            {
                                InputListItemCur.NameForRfInputList = ObjectDataSetCur_Obj.ObjectCliName;
                            }
                            break;
                        default:
                            // Same name as in IR mode, but without skipping entries that have no
                            // revision.
                            InputListItemCur.NameForRfInputList = ObjectDataSetCur_Obj.ObjectCliNameParse_Obj.IrNameCLI;
                            break;
                    }

                    Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "      |-> Add to Rf.Li", "", false);
                    // An empty name, as produced in IR mode for an item without a revision, is
                    // neither checked nor added.
                    if (InputListItemCur.NameForRfInputList != "")
                    {
                        // First occurrence wins: a later duplicate is only logged, so the file
                        // keeps the order in which names first appeared.
                        if ((RfInputListItemIsAllreadyInList(InputListItemCur, MyRfList.RfInputList) == false))
                        {
                            MyRfList.RfInputList.Add(InputListItemCur);
                            Tools.PrintMsg(Tools.PrintType_enum.Verbose, $"YES -> CLI:[{InputListItemCur.NameForRfInputList}]");
                        }
                        else
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.Verbose, $"NO  -> CLI:[{InputListItemCur.NameForRfInputList}] because it is in list already");
                        }
                    }
                }
                try
                {
                    // Overwrites any existing file. Names are joined with Environment.NewLine, so
                    // there is no trailing newline, and the text is encoded in code page 1252.
                    File.WriteAllText(RfInputList_DPNE_lo, JF_ToolsList.ListOfStringAsString(MyRfList.CliNamesListGet(), Environment.NewLine), Encoding.GetEncoding(1252));
                    Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, $"Rf({RfListContendDescrShort}).List generated", "YES");
                }
                catch (System.Exception excp)
                {
                    return_obj.Ex = excp;
                }

            }
            else
            {
                // Only logged; the caller cannot tell from the return value that no file was
                // produced.
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, $"Rf({RfListContendDescrShort}).List generated", $"NO! because NO Data of type:[{RfListContendDescrShort}] contained in JobData");
            }

            #endregion

            return return_obj;
        }

        /// <summary>
        /// Linear scan over the items collected so far, returning on the first match. In IR mode,
        /// item "A1" rev "b" matches item "a1" rev "B", because both parts are compared after
        /// ToUpper. In other modes only the final CLI names are compared, also ignoring case.
        /// </summary>
        private bool RfInputListItemIsAllreadyInList(RfInputListItem_cls RfInputListItem_obj_p, List<RfInputListItem_cls> RfInputList_p)
        {
            foreach (RfInputListItem_cls RfInputListItem_obj_lo in RfInputList_p)
            {
                switch (this.CLAs_Obj.RfListContent.ToUpper())
                {
                    case "IR":
                        // The non-short-circuit & evaluates both comparisons, so both rev and item
                        // must be non-null on every entry.
                        if ((RfInputListItem_obj_lo.rev.ToUpper().Equals(RfInputListItem_obj_p.rev.ToUpper())) & (RfInputListItem_obj_lo.item.ToUpper().Equals(RfInputListItem_obj_p.item.ToUpper())))
                        {
                            return true;
                        }
                        break;
                    default:
                        if (RfInputListItem_obj_lo.NameForRfInputList.ToUpper().Equals(RfInputListItem_obj_p.NameForRfInputList.ToUpper()))
                        {
                            return true;
                        }
                        break;

                }
            }
            return false;
        }

        // -----
        public JF_Return_cls ExecuteRefile()
        {
            JF_Return_cls return_obj = new JF_Return_cls();
            try
            {
                // Errors while reading the parameter file are swallowed inside GetRefileParameter,
                // so this catch sees only other exceptions, such as a null path setting.
                string RfPara = this.GetRefileParameter();
            }
            catch (System.Exception excp)
            {
                return_obj.Ex = excp;
            }
            return return_obj;
        }

        private void CallRefileExe(string inputList_DPNE_p, string logFile_DPNE_p, string failedLog_DPNE_p, string specificParameters_p, ref JF_Return_cls return_obj_p, string rfPara_p)
        {
            try
            {
                ProcessStartInfo startInfo_obj = new ProcessStartInfo();

                startInfo_obj.FileName = this.CLAs_Obj.RfExe_DPNE;
                // Argument order: input list, log file, failed log, user, the password option
                // string as returned, group, then the general refile parameters and the
                // call-specific ones. Values are inserted as given, without quoting. Credentials
                // come from CLAGlobal.Instance rather than the CLAGlobal_Obj passed to the
                // constructor.
                startInfo_obj.Arguments = string.Format("-i={0} -log={1} -out={2} -u={3} {4} -g={5} {6} {7}", inputList_DPNE_p, logFile_DPNE_p, failedLog_DPNE_p, CLAGlobal.Instance.u, CLAGlobal.Instance.p_pf_PwOptGet, CLAGlobal.Instance.g, rfPara_p, specificParameters_p);

                bool waitForExit_lo = true;
                string stdOutput_lo = "";
                string stdError_lo = "";
                int? exitCode_lo = null;
                Tools.ShellExecute("TC Refile", startInfo_obj.FileName, startInfo_obj.Arguments, ref waitForExit_lo, ref stdOutput_lo, ref stdError_lo, -1, null, exitCode_lo, "", "", "");
            }
            catch (System.Exception excp)
            {
                // Errors are reported through the ref result object instead of being thrown,
                // matching the other methods' JF_Return_cls convention.
                return_obj_p.Ex = excp;
            }
        }

        private string GetRefileParameter()
        {
            string rfPara_lo = "";
            // A non-empty file path takes precedence over RfPara. If the file is missing or
            // unreadable, the result is "" and there is no fallback to RfPara.
            if (!this.CLAs_Obj.RfParaFile_DPNE.Equals(""))
            {
                try
                {
                    if (File.Exists(this.CLAs_Obj.RfParaFile_DPNE))
                    {
                        // The whole file content, including any line breaks, becomes the parameter
                        // string placed into the command line.
                        rfPara_lo = File.ReadAllText(this.CLAs_Obj.RfParaFile_DPNE);
                    }
                }
                catch (System.Exception)
                {
                }
            }
            else
            {
                rfPara_lo = this.CLAs_Obj.RfPara;
            }
            return rfPara_lo;
        }

        #endregion
    }

    #region --- Nested Class(s) ---

    /// <summary>
    /// Both lists are created empty, so the split can Add to them without null checks.
    /// </summary>
    public class ObjectsToRefile_cls
    {
        public ObjectsToRefile_cls()
        {
            this.ObjectsSOList = new List<ObjectData_cls>();
            this.ObjectsROList = new List<ObjectData_cls>();
        }

        // Fields
        private List<ObjectData_cls> _ObjectsSOList;
        private List<ObjectData_cls> _ObjectsROList;

        // Properties
        public List<ObjectData_cls> ObjectsSOList { get { return _ObjectsSOList; } set { _ObjectsSOList = value; } }
        public List<ObjectData_cls> ObjectsROList { get { return _ObjectsROList; } set { _ObjectsROList = value; } }
    }

    /// <summary>
    /// Collects the list items for one group. Item order is insertion order, which CliNamesListGet
    /// keeps when producing the lines of the file.
    /// </summary>
    public class RfInputList_cls
    {
        public RfInputList_cls()
        {
            this.RfInputList = new List<RfInputListItem_cls>();
        }

        // Fields
        private List<RfInputListItem_cls> _RfInputList;

        // Properties
        public List<RfInputListItem_cls> RfInputList { get { return _RfInputList; } set { _RfInputList = value; } }

        /// <summary>
        /// Returns one name per item in list order; duplicates never reach this point because they
        /// are filtered before Add.
        /// </summary>
        public List<string> CliNamesListGet()
        {
            List<string> returnValue_lo = new List<string>();
            foreach (RfInputListItem_cls RfInputListItemCur in this.RfInputList)
            {
                returnValue_lo.Add(RfInputListItemCur.NameForRfInputList);
            }
            return returnValue_lo;
        }
    }

    public class RfInputListItem_cls
    {
        public RfInputListItem_cls()
        {
            // The empty-string defaults let the duplicate check call ToUpper on an item whose
            // fields were never assigned.
            this.item = "";
            this.rev = "";
            this.NameForRfInputList = "";
        }

        // Field

        private string _item;
        private string _rev;
        private string _NameForRfInputList;

        // Property
        public string item { get { return _item; } set { _item = value; } }
        public string rev { get { return _rev; } set { _rev = value; } }
        public string NameForRfInputList { get { return _NameForRfInputList; } set { _NameForRfInputList = value; } }
    }
    #endregion

}
