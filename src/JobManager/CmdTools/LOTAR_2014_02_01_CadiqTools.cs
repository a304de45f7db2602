/*
 * Builds the input list files for a comparison tool from the current job's objects. Run checks the
 * configured tool action, and for "CreateInputFiles" it sorts the job's objects by class and
 * processes each "DS" object. For each object a working directory is derived from the
 * data-organisation root plus an optional sub-directory, and expected model files are looked up in
 * it. Existing native/STEP pairs, and native/JT pairs when JT validation is on, are appended as
 * ';'-separated lines to the compare-model file. For each appended line, the object's item name
 * and revision are appended to a second list file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JobManager.CmdTools.Controller;
using VALSALOR.PlmJobManager.JobServer;

namespace JobManager.CmdTools
{    
    public class LOTAR_2014_02_01_CadiqTools
    {
        /// <summary>
        /// Settings object: it supplies the tool action, both list-file paths, the optional
        /// sub-directory and the JT validation flag.
        /// </summary>
        JobManager.CmdTools.LongTermArchivement_2014_02.CLAs_cls CLAs_Obj;
        /// <summary>
        /// Global job context: it supplies the job's object data set and the data-organisation root
        /// directory.
        /// </summary>
        JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj;
        /// <summary>
        /// The constructor only stores its two arguments; no files are touched until Run is called.
        /// </summary>
        public LOTAR_2014_02_01_CadiqTools(ref JobManager.CmdTools.LongTermArchivement_2014_02.CLAs_cls CLAs_Obj_p, ref JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj_p)
        {
            this.CLAs_Obj = CLAs_Obj_p;
            this.CLAGlobal_Obj = CLAGlobal_Obj_p;
        }

        public void Run()
        {
            // Both sides are upper-cased, so the match ignores case; any other value makes Run do
            // nothing.
            if (CLAs_Obj.CadIqTool.ToUpper() == "CreateInputFiles".ToUpper())
            {
                CadiqInputFilesCreate();
            }
        }

        void CadiqInputFilesCreate()
        {
            // Objects go into a list only when ObjectClass is exactly "DS", "IR" or "I"
            // (case-sensitive); objects with other class codes go into none of them.
            List<ObjectData_cls> dsObjectList_obj = new List<ObjectData_cls>();
            List<ObjectData_cls> irObjectList_obj = new List<ObjectData_cls>();            
            List<ObjectData_cls> iObjectList_obj = new List<ObjectData_cls>();

            foreach (ObjectData_cls objectDataSet_Obj in this.CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
            {
                if (objectDataSet_Obj.ObjectClass.Equals("DS"))
                {
                    dsObjectList_obj.Add(objectDataSet_Obj);
                }
                else if (objectDataSet_Obj.ObjectClass.Equals("IR"))
                {
                    irObjectList_obj.Add(objectDataSet_Obj);
                }
                else if (objectDataSet_Obj.ObjectClass.Equals("I"))
                {
                    iObjectList_obj.Add(objectDataSet_Obj);
                }
            }

            foreach(ObjectData_cls dsObject_Obj in dsObjectList_obj)
            {
                // The object is copied to a local because a foreach iteration variable cannot be
                // passed by ref.
                ObjectData_cls objectDataSet_Obj = dsObject_Obj;
                // The directory is created if it is missing before the model files are looked up
                // in it.
                string sipDir_DP = JobMgrDataOrgDirGet(ref objectDataSet_Obj);
                WriteCompareModelFile(ref objectDataSet_Obj, sipDir_DP);
            }
        }

        void WriteCompareModelFile(ref ObjectData_cls ObjectDataSet_Ob_p, string sipDir_DP_p)
        {
            try
            {
                // The directory derived from the compare-model file path is created when missing;
                // a failure is only logged and the method carries on.
                string compareModelDir_DP = VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(this.CLAs_Obj.CompareModelFile);
                if (!Directory.Exists(compareModelDir_DP))
                {
                    Directory.CreateDirectory(compareModelDir_DP);
                }
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, ex.Message, true, "");
            }

            // File names come from ObjectAttr04. For example, "A123" in directory D gives
            // D\A123.LT.prt and D\A123.LT.stp, while the JT file is searched with the pattern
            // "A123*.jt".
            string NXFile_DPNE = Path.Combine(sipDir_DP_p, ObjectDataSet_Ob_p.ObjectAttr04 + ".LT.prt");
            string StepFile_DPNE = Path.Combine(sipDir_DP_p, ObjectDataSet_Ob_p.ObjectAttr04 +".LT.stp");
            string JTFile_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(sipDir_DP_p, ObjectDataSet_Ob_p.ObjectAttr04 + "*.jt");

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, String.Format("'NXFile_DPNE': {0}", NXFile_DPNE), true, "");
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, String.Format("'StepFile_DPNE': {0}", StepFile_DPNE), true, "");
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, String.Format("'JTFile_DPNE': {0}", JTFile_DPNE), true, "");

            // Without the .LT.prt file nothing is written for this object, not even a JT pair.
            if (File.Exists(NXFile_DPNE))
            {               
                if (File.Exists(StepFile_DPNE))
                {
                    try
                    {
                        // The part-list entry follows only a successful append, because an
                        // exception skips WritePartOutDirnameFile.
                        File.AppendAllText(this.CLAs_Obj.CompareModelFile, NXFile_DPNE + ";" + StepFile_DPNE + System.Environment.NewLine);
                        WritePartOutDirnameFile(ref ObjectDataSet_Ob_p);
                    }
                    catch (Exception ex)
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, ex.Message, true, "");
                    }
                }
                else
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "File doese not exist 'StepFile_DPNE' [" + StepFile_DPNE + "]", true, "");
                }
                // The JT check does not depend on the STEP result, so an object with all three
                // files adds two compare lines and two identical part-list lines.
                if (this.CLAs_Obj.Validate_JT)
                {
                    if (File.Exists(JTFile_DPNE))
                    {
                        try
                        {
                            File.AppendAllText(this.CLAs_Obj.CompareModelFile, NXFile_DPNE + ";" + JTFile_DPNE + System.Environment.NewLine);
                            WritePartOutDirnameFile(ref ObjectDataSet_Ob_p);
                        }
                        catch (Exception ex)
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, ex.Message, true, "");
                        }
                    }
                    else
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "File doese not exist 'JTFile_DPNE' [" + JTFile_DPNE + "]", true, "");
                    }
                }
            }
            else
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "File doese not exist 'NXFile_DPNE' [" + NXFile_DPNE + "]", true, "");
            }
        }

        /// <summary>
        /// Appends "&lt;ItemName&gt;_&lt;Rev&gt;" of ObjectIr; for example, item "P100" revision
        /// "B" gives "P100_B". Repeated calls append repeated lines.
        /// </summary>
        void WritePartOutDirnameFile(ref ObjectData_cls ObjectDataSet_Ob_p)
        {
            try
            {
                string partOutDirnameDir_DP = VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(this.CLAs_Obj.PartOutDirnameFile);
                if (!Directory.Exists(partOutDirnameDir_DP))
                {
                    Directory.CreateDirectory(partOutDirnameDir_DP);
                }
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, ex.Message, true, "");
            }

            try
            {
                File.AppendAllText(this.CLAs_Obj.PartOutDirnameFile, 
                    ObjectDataSet_Ob_p.ObjectIr.ItemName + "_" + ObjectDataSet_Ob_p.ObjectIr.Rev + System.Environment.NewLine);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, ex.Message, true, "");
            }
        }

        /// <summary>
        /// Builds the object's working directory: the root comes from the data-organisation helper,
        /// and SubDir is appended when non-empty. For example, root R with SubDir "SIP" gives
        /// R\SIP.
        /// </summary>
        string JobMgrDataOrgDirGet(ref ObjectData_cls objectDataSet_Obj_p)
        {
            string sipDir_DP = "";
            sipDir_DP = Tools.JobMgrDataOrg_ObjectDataSet_GetRootDir_DP(objectDataSet_Obj_p, this.CLAGlobal_Obj.JobMgrDataOrg_Root_DP);
            if (!this.CLAs_Obj.SubDir.Equals(""))
            {
                sipDir_DP = Path.Combine(sipDir_DP, this.CLAs_Obj.SubDir);
            }            
            try
            {
                // A creation failure is ignored, so the path is returned even if the directory
                // does not exist; the later File.Exists checks then only log missing files.
                if (!Directory.Exists(sipDir_DP))
                {
                    Directory.CreateDirectory(sipDir_DP);
                }
            }
            catch (Exception ex)
            {
            }
            return sipDir_DP;
        }
    }
}
