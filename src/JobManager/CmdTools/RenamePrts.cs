/*
 * Run copies a one-section "Rename" group into each job object and calls RunForObjects, which
 * wraps RenamingExecute in banners. RenamingExecute checks the file name, ignoring case, for a
 * "_cyretix.prt" ending. If it matches, any file at the target path is deleted first, the
 * part-name tool from GlobalTools_NX writes the target, and the source is deleted only on success.
 * The object's directory is then scanned for structure lists naming the old path, and the same
 * tool edits each listed structure part in place once the rename has succeeded. The Rename section
 * ends as "YES:OK", "YES:ERR", "YES:ERR cannot delete file" or "NO".
 */
namespace JobManager.CmdTools
{
    using JobManagerResultSections;
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Renames "_cyretix" part files of the current job to the name without that suffix, then patches
    /// any "*_APStrc.txt"-listed structure part that references the old path. One result section
    /// "Rename" is added to every job object.
    /// </summary>
    public class RenamePrts
    {
        /// <summary>
        /// CLAs_Obj supplies the job temp directory and the timeout. ResGroupDefault is the
        /// template group copied into every object, and RSecRename is its single section, used to
        /// reach each object's copy.
        /// </summary>
        private NxDataProcessing_2013_09.CLAs_cls CLAs_Obj;
        private ResultSecs_cls ResGroupDefault;
        private ResultSec_cls RSecRename;
        /// <summary>
        /// Group and section start with code "0". RenamingExecute overwrites an object's copy in
        /// every branch except the one where the tool cannot run.
        /// </summary>
        public RenamePrts(ref NxDataProcessing_2013_09.CLAs_cls CLAs_Obj_p)
        {
            this.ResGroupDefault = new ResultSecs_cls("Rename", "0");
            this.RSecRename = this.ResGroupDefault.AddNewResultSection("Rename", "0");
            this.CLAs_Obj = CLAs_Obj_p;
        }

        private string CmdErrorOutputLogGet(string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, "CMDErrorOutputLog.txt");
        }

        private string CmdJobLogGet(string tempDir_DP_p)
        {
            return Path.Combine(tempDir_DP_p, "CMDJobLog.txt");
        }

        private string CreateCustomDatasetName(string Object_cur_NE)
        {
            string datasetName = this.CLAs_Obj.DS_Name;
            List<string> extensions = new List<string>();
            do
            {
                extensions.Add(VALSALOR.Tools.JF_ToolsFile.ParsePath_E(Object_cur_NE));
                Object_cur_NE = VALSALOR.Tools.JF_ToolsFile.ParsePath_N(Object_cur_NE);
            }
            while (VALSALOR.Tools.JF_ToolsFile.ParsePath_E(Object_cur_NE) != "");
            if (datasetName.ToLower().Contains("#filename#"))
            {
                datasetName = datasetName.Replace("#filename#", Object_cur_NE);
            }
            int index = extensions.Count - 1;
            while (index >= 0)
            {
                datasetName = datasetName + extensions[index];
                index--;
            }
            return datasetName;
        }

        private string CreateCustomTCItemName(string Object_cur_NE)
        {
            string itemName = this.CLAs_Obj.DS_Name;
            do
            {
                Object_cur_NE = VALSALOR.Tools.JF_ToolsFile.ParsePath_N(Object_cur_NE);
            }
            while (VALSALOR.Tools.JF_ToolsFile.ParsePath_E(Object_cur_NE) != "");
            if (itemName.ToLower().Contains("#filename#"))
            {
                itemName = itemName.Replace("#filename#", Object_cur_NE);
            }
            return itemName;
        }

        private string GetExtensionWithoutDot(VALSALOR.PlmJobManager.JobServer.ObjectData_cls Object_cur)
        {
            string extension = VALSALOR.Tools.JF_ToolsFile.ParsePath_E(Object_cur.ObjectFs_DPNE);
            if (extension.Contains("."))
            {
                extension = extension.Replace(".", "");
            }
            return extension;
        }

        private string GetTcReference(string Obj_DPNE)
        {
            switch (VALSALOR.Tools.JF_ToolsFile.ParsePath_E(Obj_DPNE).ToLower())
            {
                case ".pdf":
                    return "PDF_Reference";

                case ".dxf":
                    return "DXF";
            }
            return null;
        }

        private void NxTcTempVariablesSet(string tempDir_DP_p)
        {
            GlobalTools_OS.OS_TMP_DIR_SET(tempDir_DP_p);
            GlobalTools_TC.TC_TMP_DIR_SET(tempDir_DP_p);
            GlobalTools_NX.NX_DIR_SET(tempDir_DP_p, "");
        }

        /// <summary>
        /// Handles one object: decides whether it needs a rename, runs the rename, then updates
        /// structure parts whose lists contain the old path.
        /// </summary>
        private void RenamingExecute(VALSALOR.PlmJobManager.JobServer.ObjectData_cls Object_cur)
        {
            string jobTemp_DP = this.CLAs_Obj.JobTemp_DP;
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "Rename partfiles", "--", true, "");
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "File", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(Object_cur.ObjectFs_DPNE), true, "");
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "via", GlobalTools_NX.ug_edit_part_names_fd.File_NE, true, "");
            VALSALOR.Tools.JF_FileDef_cls sourceFile = new VALSALOR.Tools.JF_FileDef_cls( Object_cur.ObjectFs_DPNE);
            // For "X_cyretix.prt" the target is "X.prt", in the same directory as the source.
            string targetName = VALSALOR.Tools.JF_ToolsFile.Parse_N_StrRemoveFromEnd(sourceFile.File_NE, "_cyretix");
            VALSALOR.Tools.JF_FileDef_cls targetFile = new VALSALOR.Tools.JF_FileDef_cls( Path.Combine(sourceFile.File_DP, targetName));
            Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintMSG, "Nx.prt rename need", "", false, "");
            VALSALOR.Tools.JF_Return_cls renameResult = new VALSALOR.Tools.JF_Return_cls();
            // The test runs on the lower-cased name, so "X_CYRETIX.PRT" also matches. targetName
            // is computed before the test but only used inside this branch.
            if (sourceFile.File_NE.ToLower().EndsWith("_cyretix.prt"))
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintOK, "YES", true, "");
                renameResult = new VALSALOR.Tools.JF_Return_cls();
                string CMDErrorOutputLog = "";
                string CMDErrorOutputLineOld = "";
                // The old full path and name are saved because sourceFile is repointed after a
                // successful rename. The list scan and the -change_name argument need the old
                // values.
                string sourceOld_DPNE = sourceFile.File_DPNE;
                string sourceOld_NE = sourceFile.File_NE;
                TimeSpan maxDuration = TimeSpan.FromMinutes(this.CLAs_Obj.ShellExecMaxDuration_min);
                string Arguments = "";
                // Arguments are the quoted source path, then -o and the quoted target, for example
                // "D:\job\X_cyretix.prt" -o "D:\job\X.prt".
                Arguments = Arguments + string.Format("\"{0}\"", sourceFile.File_DPNE);
                Arguments = Arguments + string.Format(" -o \"{0}\"", targetFile.File_DPNE);
                bool shellExecFlag;
                // The target path is cleared first, and the tool runs only when FileDelete reports
                // success. Otherwise the section records the delete failure with the code of a
                // fresh JF_Return_cls.
                if (VALSALOR.Tools.JF_ToolsFile.FileDelete(targetFile.File_DPNE))
                {
                    ResultSec_cls resultSec;
                    shellExecFlag = true;
                    // The timeout is ShellExecMaxDuration_min in whole milliseconds through a
                    // checked cast, the same conversion the import uses; 2 minutes gives 120000.
                    renameResult = Controller.Tools.ShellExecute(string.Format("Rename PartFiles via {0}", GlobalTools_NX.ug_edit_part_names_fd.File_NE), GlobalTools_NX.ug_edit_part_names_fd.File_DPNE, Arguments, ref shellExecFlag, ref CMDErrorOutputLog, ref CMDErrorOutputLineOld, checked((int)Math.Round(Math.Floor(maxDuration.TotalMilliseconds))), null, null,"","","");
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("{0} were renamed", sourceFile.File_DPNE), true, "");
                    if (renameResult.ResultIsEverythingOk)
                    {
                        // The source is deleted only after a successful run. Afterward sourceFile
                        // points at the renamed file; the structure scan below uses the saved
                        // old path and name.
                        VALSALOR.Tools.JF_ToolsFile.FileDelete(sourceFile.File_DPNE);
                        sourceFile.File_DPNE = targetFile.File_DPNE;
                        resultSec = Object_cur.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSecRename);
                        resultSec.SetDefaultOk(null);
                        resultSec.ResMsg = "YES:OK";
                    }
                    else
                    {
                        // On a tool failure the source file stays in place and sourceFile is not
                        // repointed. The section stores the code as text with "YES:ERR", and the
                        // extended message repeats the code.
                        resultSec = Object_cur.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSecRename);
                        resultSec.ResCode = renameResult.ResultCode.ToString();
                        resultSec.ResMsg = "YES:ERR";
                        resultSec.ResMsgExtendet.Append(string.Format("process end with ERRORCODE:{0}", renameResult.ResultCode.ToString()));
                    }
                }
                else
                {
                    ResultSec_cls deleteResultSec = Object_cur.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSecRename);
                    deleteResultSec.ResCode = renameResult.ResultCode.ToString();
                    deleteResultSec.ResMsg = "YES:ERR cannot delete file";
                    deleteResultSec.ResMsgExtendet.Append(string.Format("cannot delete file:{0}", targetFile.File_DPNE));
                }
                // This scan runs for every matching object, also after a failed delete or rename.
                // A list file qualifies when its full text contains the old full path as an
                // ordinal, case-sensitive substring.
                string[] files = Directory.GetFiles(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(Object_cur.ObjectFs_DPNE),"*_APStrc.txt");
                int index = 0;
                while (index < files.Length)
                {
                    string path = files[index];
                    if (File.ReadAllText(path).Contains(sourceOld_DPNE))
                    {
                        // The structure part is looked for beside the list file. Its name is the
                        // list file's name with "_APStrc" removed and ".prt" appended.
                        string fileNameWithExtension = VALSALOR.Tools.JF_ToolsFile.Parse_N_StrRemoveFromEnd(path, "_APStrc") + ".prt";
                        string structurePrt_DPNE = Path.Combine(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(path), fileNameWithExtension);
                        new VALSALOR.Tools.JF_Return_cls();
                        string structureErrorOutputLog = "";
                        string structureErrorOutputLineOld = "";
                        TimeSpan structureMaxDuration = TimeSpan.FromMinutes(this.CLAs_Obj.ShellExecMaxDuration_min);
                        string structureArguments = "";
                        // The structure part is both input and -o output, so it is edited in
                        // place. Its reference changes from the old file name to targetName, e.g.
                        // -change_name "X_cyretix.prt" "X.prt".
                        structureArguments = structureArguments + string.Format("\"{0}\"", structurePrt_DPNE);
                        structureArguments = structureArguments + string.Format(" -o \"{0}\"", structurePrt_DPNE);
                        structureArguments = structureArguments + string.Format(" -change_name \"{0}\" \"{1}\"", sourceOld_NE, targetName);
                        // The in-place edit runs only after a successful rename, which set sourceFile
                        // to the renamed file. Any result of the edit is not recorded in the
                        // object's result section.
                        if (sourceFile.File_DPNE == targetFile.File_DPNE)
                        {
                            shellExecFlag = true;
                            Controller.Tools.ShellExecute(string.Format("Rename PartFiles via {0}", GlobalTools_NX.ug_edit_part_names_fd.File_NE), GlobalTools_NX.ug_edit_part_names_fd.File_DPNE, structureArguments, ref shellExecFlag, ref structureErrorOutputLog, ref structureErrorOutputLineOld, checked((int)Math.Round(Math.Floor(structureMaxDuration.TotalMilliseconds))), null, null, "", "", "");
                            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("{0} were renamed inside", path), true, "");
                        }
                    }
                    index++;
                }
            }
            else
            {
                // A file without the suffix counts as done: the section is set OK with the message
                // "NO".
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintOK, "NO", true, "");
                ResultSec_cls noRenameResultSec = Object_cur.ProcessData_Obj.ResGroups.Default.ResSecGet(this.RSecRename);
                noRenameResultSec.SetDefaultOk(null);
                noRenameResultSec.ResMsg = "NO";
            }
            Controller.Tools.Pause("After NxFileImport", false);
        }

        /// <summary>
        /// Renames object by object with no metadata step, and returns the job result written after
        /// the loop.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Run()
        {
            VALSALOR.Tools.JF_Return_cls  result  =  new VALSALOR.Tools.JF_Return_cls() ;
            string jobTemp_DP = CLAs_Obj.JobTemp_DP;
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls Object_cur in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                // Each object gets its own copy of the Rename group before RenamingExecute looks
                // up its section.
                Object_cur.ProcessData_Obj.ResGroupCopyAdd(ref this.ResGroupDefault, true, false);
                this.RunForObjects(Object_cur);
            }
            return CLAGlobal.Instance.JobData2Result_Write();
        }

        /// <summary>
        /// The banners name the configured ShellExecProg_DPNE, while RenamingExecute runs the tool
        /// from GlobalTools_NX.
        /// </summary>
        public void RunForObjects(VALSALOR.PlmJobManager.JobServer.ObjectData_cls Object_cur)
        {
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true, "");
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("############# Start Renaming files [{0}] #############", this.CLAs_Obj.ShellExecProg_DPNE), true, "");
            this.RenamingExecute(Object_cur);
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("############# End Renaming files [{0}] #############", this.CLAs_Obj.ShellExecProg_DPNE), true, "");
        }
    }
}
