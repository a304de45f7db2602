/*
 * Builds batch scripts that run a refile executable once per volume-mapping rule. VolMapRulesGet
 * turns the mapping file's lines into rules, with a built-in keep-volume rule always at index 0.
 * VolMapObjectListAllDetails then assigns each object row to the first rule whose VolFrom matches,
 * case-insensitively. For each object it writes that rule's input list and a RfRun.cmd in the
 * rule's own folder. RfStartCmdCreate then writes one start script that calls each generated
 * RfRun.cmd. Main runs the three steps in this order, because each step reads rule state that the
 * step before it leaves behind.
 */
namespace JobManager.CmdTools.RefileTc_2012_01
{
    using VALSALOR.PlmJobManager.JobServer;
    using VALSALOR.Tools;
    using static VALSALOR.Tools.JF_ToolsFile;
    using JobManager.CmdTools.Contracts;
    using JobManager.CmdTools.Controller;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;

    public class VolumeMapper_cls
    {
        #region Variables
        private CLAs_cls CLAs_Obj;
        private ICLAGlobal CLAGlobal_Obj;
        private JF_FileProcessing_cls Refile_VolumeMapper_fp_Obj;
        /// <summary>
        /// After VolMapRulesGet has run, index 0 always holds the keep-volume rule, which is the
        /// fallback for objects whose volume matches no other rule.
        /// </summary>
        private List<VolMapRule_cls> VolMapRules_Obj;
        /// <summary>
        /// VolFrom of the built-in rule at index 0; it also becomes the suffix of that rule's
        /// folder name, JopTemp_RfVol_0_KeepVol.
        /// </summary>
        private const string KeepVol_key = "0_KeepVol";
        private List<ObjectVolMap_cls> ObjectVolMaps_Obj;
        private JF_Return_cls RfStartCmdCreate_Obj_r;
        #endregion
        #region Constructor
        public VolumeMapper_cls(CLAs_cls cla, ICLAGlobal claGlobal)
        {
            Refile_VolumeMapper_fp_Obj = new JF_FileProcessing_cls("");
            VolMapRules_Obj = new List<VolMapRule_cls>();
            ObjectVolMaps_Obj = new List<ObjectVolMap_cls>();
            RfStartCmdCreate_Obj_r = new JF_Return_cls();
            this.CLAs_Obj = cla;
            this.CLAGlobal_Obj = claGlobal;
        }
        #endregion
        #region Functions
        /// <summary>
        /// Rebuilds the rule list from scratch. The keep-volume rule comes first, with an empty
        /// VolTo and TcUser/TcPw copied from CLAGlobal.Instance.u and .p. One rule follows for each
        /// mapping line.
        /// </summary>
        public void VolMapRulesGet()
        {
            this.VolMapRules_Obj.Clear();
            VolMapRule_cls vmrNew_Obj = new VolMapRule_cls();
            vmrNew_Obj.VolFrom = KeepVol_key;
            vmrNew_Obj.VolTo = "";
            vmrNew_Obj.TcUser = CLAGlobal.Instance.u;
            vmrNew_Obj.TcPw = CLAGlobal.Instance.p;
            this.VolMapRules_Obj.Add(vmrNew_Obj);

            JF_FileProcessing_cls VolMap_Obj = this.CLAs_Obj.Refile_VolumeMapper_fp_Obj;
            long i_end = VolMap_Obj.ListOfString.Count - 1;
            // Row 0 is skipped as a header. Rows with fewer than four ';'-separated fields add no
            // rule, and fields past the fourth are ignored.
            for (long i = 1; i <= i_end; i++)
            {
                vmrNew_Obj = new VolMapRule_cls();
                string[] teile_a = VolMap_Obj.ListOfString[(int)i].Split(new char[] { ';' });
                if (teile_a.Length >= 4)
                {
                    vmrNew_Obj.VolFrom = teile_a[0];
                    vmrNew_Obj.VolTo = teile_a[1];
                    vmrNew_Obj.TcUser = teile_a[2];
                    vmrNew_Obj.TcPw = teile_a[3];
                    // When the fourth field equals the marker compared here, the rule takes its
                    // user name as its password.
                    if (vmrNew_Obj.TcPw == @"*..*")
                        vmrNew_Obj.TcPw = vmrNew_Obj.TcUser;
                    this.VolMapRules_Obj.Add(vmrNew_Obj);

                    Tools.PrintMsg(Tools.PrintType_enum.Verbose, String.Format("VolFrom:[{0}] with User:[{1}] via RfInputFile:[{2}]", vmrNew_Obj.VolFrom, vmrNew_Obj.TcUser, vmrNew_Obj.ObjectIrRfFile_DPNE), true, "");
                }
            }

            // Each rule, the keep-volume rule included, gets its own input list path. Example:
            // with the objects list in C:\job and VolFrom VOL1, the path is
            // C:\job\JopTemp_RfVol_VOL1\RfInput_ObjectsList.txt. Rules with equal VolFrom values
            // get the same path.
            foreach (VolMapRule_cls vmrNew_Obj2 in VolMapRules_Obj)
            {
                vmrNew_Obj2.ObjectIrRfFile_DPNE = System.IO.Path.Combine(System.IO.Path.Combine(this.CLAs_Obj.ObjectListAllDetails_fp_Obj.FileDef.File_DP, "JopTemp_RfVol_" + vmrNew_Obj2.VolFrom), "RfInput_ObjectsList.txt");
            }
            VolMap_Obj = null;
        }
        /// <summary>
        /// Maps each object row to a rule, then writes that rule's input list and RfRun.cmd. It
        /// needs VolMapRulesGet to have run first: indexing VolMapRules_Obj[0] throws on an empty
        /// list.
        /// </summary>
        public void VolMapObjectListAllDetails()
        {
            ObjectVolMaps_Obj.Clear();
            JF_FileProcessing_cls VolMap_input_Obj = this.CLAs_Obj.ObjectListAllDetails_fp_Obj;
            long i_end = VolMap_input_Obj.ListOfString.Count - 1;
            // Row 0 is skipped as a header. Only rows with at least 22 fields get an entry, with
            // an IrCli, a VolFrom and a rule; shorter rows, such as a blank line, are passed over.
            for (long i = 1; i <= i_end; i++)
            {
                string[] teile_a = VolMap_input_Obj.ListOfString[(int)i].Split(new char[]  {';'});
                ObjectVolMap_cls ovmNew_Obj = new ObjectVolMap_cls();
                if (teile_a.Length >= 22)
                {
                    ObjectVolMaps_Obj.Add(ovmNew_Obj);

                    ObjectVolMap_cls ovmForeach_Obj = ovmNew_Obj;
                    // Field 3 holds the object's identifier, passed through Semik_Revers, and
                    // field 21 holds its current volume.
                    ovmForeach_Obj.IrCli = VALSALOR.Tools.JF_CSV.Semik_Revers(teile_a[3]);
                    ovmForeach_Obj.VolFrom = teile_a[21];

                    // Starts from the keep-volume rule, so an object whose volume matches no
                    // mapping line keeps its volume.
                    ovmForeach_Obj.VolMapRule_Obj = VolMapRules_Obj[0];

                    foreach (VolMapRule_cls vmrForeach_Obj in VolMapRules_Obj)
                    {
                        // The comparison ignores case, and break keeps the first match. Because
                        // the keep-volume rule is scanned first, it wins when an object's volume
                        // is literally 0_KeepVol.
                        if (vmrForeach_Obj.VolFrom.ToUpper() == ovmNew_Obj.VolFrom.ToUpper())
                        {
                            ovmForeach_Obj.VolMapRule_Obj = vmrForeach_Obj;
                            break;
                        }
                    }

                }

                
            }
            VolMap_input_Obj = null;

            JF_FileProcessing_cls  RfInput_fp_OBJ = new JF_FileProcessing_cls("");
            JF_FileProcessing_cls RfRun_fp_OBJ = new JF_FileProcessing_cls("");

            string RfCmd1_str = "";
            string RfPara_str = "";
            string RfCmd2_str = "";

            // Objects that share a rule also share its input file, its folder and its RfRun.cmd,
            // which is rebuilt for each such object. A rule that no object uses never gets
            // RfCmd_DPNE set, so RfStartCmdCreate skips it.
            foreach (ObjectVolMap_cls ovmForeach_Obj in ObjectVolMaps_Obj)
            {
                ObjectVolMap_cls ovmNew_Obj = ovmForeach_Obj;
                RfInput_fp_OBJ.ResetToDefaultVaule();
                RfInput_fp_OBJ.FileDef.File_DPNE = ovmNew_Obj.VolMapRule_Obj.ObjectIrRfFile_DPNE;
                RfInput_fp_OBJ.ListOfString_AddString(ovmNew_Obj.IrCli);
                // Creates the rule's folder before the first write into it.
                JF_ToolsFile.DirCreate(JF_ToolsFile.ParsePath_DP(ovmNew_Obj.VolMapRule_Obj.ObjectIrRfFile_DPNE));
                RfInput_fp_OBJ.FileWriteAllText(true);
                
                RfRun_fp_OBJ.ResetToDefaultVaule();
                RfRun_fp_OBJ.FileDef.File_DPNE = System.IO.Path.Combine(RfInput_fp_OBJ.FileDef.File_DP, "RfRun.cmd");
                // The path is stored on the shared rule object, which is how RfStartCmdCreate
                // later finds every script.
                ovmNew_Obj.VolMapRule_Obj.RfCmd_DPNE = RfRun_fp_OBJ.FileDef.File_DPNE;

                RfCmd1_str = "";
                RfPara_str = "";
                RfCmd2_str = "";


                string environmentVariable = System.Environment.GetEnvironmentVariable(this.CLAs_Obj.RfPara);
                // The name of the environment variable comes from CLAs_Obj.RfPara; a missing
                // variable yields an empty parameter string.
                RfPara_str = (environmentVariable != null) ? environmentVariable : "";
                // With no parameters from the environment, a machine whose name has this prefix
                // gets the fixed default string below.
                if (RfPara_str == "" & System.Environment.MachineName.Contains("VALSALOR-"))
                {
                    RfPara_str = @"update_mod_props=no -keep_volume=yes -y -bypass=yes -convert_branelor=""C:\tmp\JobClient\Tc83_RfNx75Sp_M_00038_CustomerNameShort\JobTemp\_convert_branelor_report.txt""";
                }

                // An empty VolTo (always the case for the keep-volume rule) gives keep_volume=yes;
                // any target volume gives no. The value is stored for the start script's echo
                // line.
                string KeepVol_Value_str = (ovmNew_Obj.VolMapRule_Obj.VolTo == "") ? "yes" : "no"; ;
                ovmNew_Obj.VolMapRule_Obj.KeppVol = KeepVol_Value_str;

                // An existing -keep_volume= value is overwritten; otherwise the flag is prepended.
                // Example: "-y -keep_volume=no" with an empty VolTo becomes "-y -keep_volume=yes",
                // and "-y" becomes "-keep_volume=yes -y".
                string KeepVol_String_str = JF_ToolsString.StringParamParseValue(RfPara_str, "-keep_volume=", "", false);
                if (KeepVol_String_str != "")
                    RfPara_str = RfPara_str.Replace("-keep_volume=" + KeepVol_String_str, "-keep_volume=" + KeepVol_Value_str);
                else
                    RfPara_str = "-keep_volume=" + KeepVol_Value_str + " " + RfPara_str;

                string Convert_Branelor_String_str = JF_ToolsString.StringParamParseValue(RfPara_str, "-convert_branelor=", "", false);
                // Redirects the report into this rule's folder. The two Replace calls cover a
                // parsed value taken without its surrounding quotes and one taken with them, so
                // only one of them matches a given string.
                if (Convert_Branelor_String_str != "")
                {
                    RfPara_str = RfPara_str.Replace("-convert_branelor=" + Convert_Branelor_String_str, "-convert_branelor=\"" + System.IO.Path.Combine(RfInput_fp_OBJ.FileDef.File_DP, "_convert_branelor_report.txt") + "\"");
                    RfPara_str = RfPara_str.Replace("-convert_branelor=\"" + Convert_Branelor_String_str + "\"", "-convert_branelor=\"" + System.IO.Path.Combine(RfInput_fp_OBJ.FileDef.File_DP, "_convert_branelor_report.txt") + "\"");
                }

                RfRun_fp_OBJ.ListOfString_AddString("@Echo off");
                RfRun_fp_OBJ.ListOfString_AddString("setlocal");

                string Line_str = "----  ----  ----  ----  ----  ----  ----  ----  ----  ----  ----  ----  ----";
                RfRun_fp_OBJ.ListOfString_AddString("Echo " + Line_str);
                // Points the temp-directory variables at the rule's folder and switches into it,
                // so the executable's scratch files stay beside its input list and logs.
                RfRun_fp_OBJ.ListOfString_AddString("set temp=" + RfInput_fp_OBJ.FileDef.File_DP);
                RfRun_fp_OBJ.ListOfString_AddString("set TC_TMP_DIR=%temp%");
                RfRun_fp_OBJ.ListOfString_AddString("set IMAN_TMP_DIR=%temp%");
                RfRun_fp_OBJ.ListOfString_AddString("set UGII_TMP_DIR=%temp%");
                RfRun_fp_OBJ.ListOfString_AddString("cd /d \"%temp%\"");

                RfRun_fp_OBJ.ListOfString_AddString("Echo Refile Parameters:");
                // Both separators are a single space, so runs of spaces give empty entries; these
                // are skipped when the parameters are echoed.
                string[] RfPara_a = RfPara_str.Split(new String[] {" ", " "}, StringSplitOptions.None);
                for (int j = 0; j < RfPara_a.Length; j++)
                {
                    string RfPara_s = RfPara_a[j];
                    if (RfPara_s != "")
                        RfRun_fp_OBJ.ListOfString_AddString(JF_ToolsString.StringPadRight("Echo Parameter", 24, '.', ": ", '~') + RfPara_s);
                }

                RfRun_fp_OBJ.ListOfString_AddString("Echo " + Line_str);
                RfRun_fp_OBJ.ListOfString_AddString("Echo Refile Protokoll:");

                string RfCmd_i_DPNE = ovmNew_Obj.VolMapRule_Obj.ObjectIrRfFile_DPNE;
                string RfCmd_log_DPNE = System.IO.Path.Combine(JF_ToolsFile.ParsePath_DP(ovmNew_Obj.VolMapRule_Obj.ObjectIrRfFile_DPNE), "_RefileJob.LOG");
                // The log and the failed-refiles list also go into the rule's folder, next to the
                // input list passed with -i.
                string RfCmd_out_DPNE = System.IO.Path.Combine(JF_ToolsFile.ParsePath_DP(ovmNew_Obj.VolMapRule_Obj.ObjectIrRfFile_DPNE), "failed_refiles.log");

                RfCmd2_str += " -u=" + ovmNew_Obj.VolMapRule_Obj.TcUser;
                RfCmd2_str += " -p=" + ovmNew_Obj.VolMapRule_Obj.TcPw;
                RfCmd2_str += " -i=\"" + RfCmd_i_DPNE + "\"";
                RfCmd2_str += " -log=\"" + RfCmd_log_DPNE + "\"";
                RfCmd2_str += " -out=\"" + RfCmd_out_DPNE + "\"";

                // The executable path is written unquoted, while the file arguments in RfCmd2_str
                // are quoted.
                RfCmd1_str = "Call " + this.CLAs_Obj.RfExe_DPNE + " " + RfPara_str + " " + RfCmd2_str;
                RfRun_fp_OBJ.ListOfString_AddString(RfCmd1_str);

                RfRun_fp_OBJ.ListOfString_AddString("endlocal");
                RfRun_fp_OBJ.ListOfString_AddString("cd /d \"%temp%\"");

                RfRun_fp_OBJ.FileWriteAllText(false);

                Tools.PrintMsg(Tools.PrintType_enum.Verbose, String.Format("IrCli:[{0}] in Vol:[{1}] to Vol:[{2}] with User:[{3}] IrRfFile:[{4}] Result:[{5}]", new object[] { ovmNew_Obj.IrCli, ovmNew_Obj.VolFrom, ovmNew_Obj.VolMapRule_Obj.VolTo, ovmNew_Obj.VolMapRule_Obj.TcUser, ovmNew_Obj.VolMapRule_Obj.ObjectIrRfFile_DPNE, RfInput_fp_OBJ.Result.ResultMsgEvaluate }), true, "");
            }
        }
        /// <summary>
        /// Writes the top-level script that calls each rule's RfRun.cmd in rule-list order. It
        /// needs VolMapObjectListAllDetails to have set RfCmd_DPNE first.
        /// </summary>
        public void RfStartCmdCreate()
        {
            JF_FileProcessing_cls RfStart_fp_Obj = new JF_FileProcessing_cls(this.CLAs_Obj.RfStartCmd_DPNE);
            int wievielteS_int = 0;
            int Maximum_int = 0;
            RfStart_fp_Obj.ListOfString_AddString("Echo off");
            // Maximum_int counts every rule that has a script, whether or not its folder exists.
            // Example: three rules with two scripts give [1/2] and [2/2]. If one of those folders
            // is missing, only [1/2] is written.
            foreach (VolMapRule_cls item in VolMapRules_Obj)
            {
                if (!String.IsNullOrEmpty(item.RfCmd_DPNE))
                {
                    Maximum_int += 1;
                }
            }

            foreach (VolMapRule_cls item in VolMapRules_Obj)
            {
                if (!String.IsNullOrEmpty(item.RfCmd_DPNE))
                {
                    if (System.IO.Directory.Exists(JF_ToolsFile.ParsePath_DP(item.RfCmd_DPNE)))
                    {
                        wievielteS_int += 1;

                        RfStart_fp_Obj.ListOfString_AddString(string.Format("Echo -- Rf.:[{0}/{1}] with Volume Mapper Volume:[{2}] KeepVol:[{3}] TcUser:[{4}]", new object[] { wievielteS_int, Maximum_int, item.VolFrom, item.KeppVol, item.TcUser }));
                        RfStart_fp_Obj.ListOfString_AddString("Call \"" + item.RfCmd_DPNE + "\"");
                    }
                }
            }
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, RfStart_fp_Obj.ListOfString_TextString, true, "");
            RfStart_fp_Obj.FileWriteAllText(false);
        }
        /// <summary>
        /// Runs the three steps in dependency order. Any exception stops the remaining steps and is
        /// returned in Ex instead of being thrown.
        /// </summary>
        public JF_Return_cls Main()
        {
            JF_Return_cls jfr_Obj = new JF_Return_cls();
            try
            {
                VolMapRulesGet();
                VolMapObjectListAllDetails();
                RfStartCmdCreate();
            }
            catch (Exception e_Obj)
            {
                jfr_Obj.Ex = e_Obj;
            }
            return jfr_Obj;
        }
        #endregion
        #region Class
        /// <summary>
        /// One rule per mapping line, plus the keep-volume rule. ObjectIrRfFile_DPNE is filled in
        /// VolMapRulesGet; RfCmd_DPNE and KeppVol are filled only once an object uses the rule, and
        /// KeppVol then holds yes or no.
        /// </summary>
        private class VolMapRule_cls
        {
            #region Variables
            private string _RfCmd_DPNE;
            private string _ObjectIrRfFile_DPNE;
            private string _KeppVol;
            private string _VolFrom;
            private string _VolTo;
            private string _TcUser;
            private string _TcPw;
            #endregion
            #region Constructor
            public VolMapRule_cls()
            {
            }
            #endregion
            #region Property
            public string RfCmd_DPNE
            {
                get { return this._RfCmd_DPNE; }
                set { this._RfCmd_DPNE = value; }
            }
            public string ObjectIrRfFile_DPNE
            {
                get { return this._ObjectIrRfFile_DPNE; }
                set { this._ObjectIrRfFile_DPNE = value; }
            }
            public string KeppVol
            {
                get { return this._KeppVol; }
                set { this._KeppVol = value; }
            }
            public string VolFrom
            {
                get { return this._VolFrom; }
                set { this._VolFrom = value; }
            }
            public string VolTo
            {
                get { return this._VolTo; }
                set { this._VolTo = value; }
            }
            public string TcUser
            {
                get { return this._TcUser; }
                set { this._TcUser = value; }
            }
            public string TcPw
            {
                get { return this._TcPw; }
                set { this._TcPw = value; }
            }
            #endregion
        }
        /// <summary>
        /// One entry per object row. VolMapRule_Obj references a shared rule instance, so writes
        /// made through it are seen by every object mapped to that rule and by RfStartCmdCreate.
        /// </summary>
        private class ObjectVolMap_cls
        {
            #region Variables
            private string _IrCli;
            private string _VolFrom;
            private VolMapRule_cls _VolMapRule_Obj;
            #endregion
            #region Constructor
            public ObjectVolMap_cls()
            {
            }
            #endregion
            #region Property
            public string IrCli
            {
                get { return this._IrCli; }
                set { this._IrCli = value; }
            }
            public string VolFrom
            {
                get { return this._VolFrom; }
                set { this._VolFrom = value; }
            }
            public VolMapRule_cls VolMapRule_Obj
            {
                get { return this._VolMapRule_Obj; }
                set { this._VolMapRule_Obj = value; }
            }
            #endregion
        }
        #endregion
    }
}
