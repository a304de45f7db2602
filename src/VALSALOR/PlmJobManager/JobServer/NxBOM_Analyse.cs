/*
 * Reads the assembly structure of an NX part by running ugpc.exe on it, then parses the listing
 * into a tree of NxBOMNode_cls and caches the nodes by part name. Run checks the cache first
 * unless forced. Otherwise NxBOMReadFromPart captures the tool's output, NxBOMStructureAnalyze
 * builds an NxBOM_cls from it and can write the listing to disk, and AddToDic fills the cache. The
 * cache is static and shared by all instances, but every constructor call replaces it. Static
 * helpers split single listing lines into part name, indent level and instance count.
 */
using System;
using System.Collections.Generic;
using Diagnostics = System.Diagnostics;
using IO = System.IO;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class NxBOM_Analyse
    {
        /// <summary>
        /// Shared by all instances and keyed by part name; it holds the first node seen for each
        /// name.
        /// </summary>
        static Dictionary<string, NxBOMNode_cls> NxBOMNodeCache;
        int levelMax;
        static int GetChildIndex = 0;

        public VALSALOR.Tools.JF_Return_cls RunResult_r;

        /// <summary>
        /// Replacing the static cache here means that creating any instance, including through
        /// RunShared or Instance, discards the nodes cached before.
        /// </summary>
        public NxBOM_Analyse()
        {
            RunResult_r = new VALSALOR.Tools.JF_Return_cls();
            NxBOMNodeCache = new Dictionary<string, NxBOMNode_cls>();
        }

        //Static Shared Function
        static NxBOM_Analyse RunSharedInstance;
        /// <summary>
        /// Uses its own lazily created instance, separate from Instance. AP_StrucFileWrite is
        /// passed on as the force-write flag of Run.
        /// </summary>
        public static NxBOMNode_cls RunShared(string Part_DPNE_p, string AlternativeRootPathForNxBOMFiles_p, bool ForceRun_p = false, bool AP_StrucFileWrite = false)
        {
            if (RunSharedInstance == null)
            {
                RunSharedInstance = new NxBOM_Analyse();
            }
            return RunSharedInstance.Run(Part_DPNE_p, AlternativeRootPathForNxBOMFiles_p, ForceRun_p, AP_StrucFileWrite);
        }

        //Singleton
        static NxBOM_Analyse InstanceShared;
        public static NxBOM_Analyse Instance
        {
            get
            {
                if (InstanceShared == null)
                {
                    InstanceShared = new NxBOM_Analyse();
                }
                return InstanceShared;
            }
        }
        /// <summary>
        /// Returns null when ugpc fails, when NxBOMStructureAnalyze returns null, or when the
        /// listing yields no levels. ForceRunNxBOMReadFromPart_p skips the cache lookup and runs
        /// ugpc again, but AddToDic keeps the earlier nodes whose names are already cached.
        /// </summary>
        public NxBOMNode_cls Run(string Part_DPNE_p, string AlternativeRootPathForNxBOMFiles , bool ForceRunNxBOMReadFromPart_p = false, bool ForceWriteNxBOMFile_p = false)
        {
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls NxBOM_fp = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls("");
            string NxBOMFilePath = VALSALOR.Tools.JF_ToolsFile.ParsePath_E_Replace(VALSALOR.Tools.JF_ToolsFile.ParsePath_NExtendAtEnd(Part_DPNE_p, "_Strc"), ".txt");
            NxBOMNode_cls ReturnValue = null;
            if (!ForceRunNxBOMReadFromPart_p & NxBOMNodeCache.ContainsKey(Part_DPNE_p))
            {
                //Take object from Chache
                ReturnValue = NxBOMNodeCache[Part_DPNE_p];
            }
            else
            {
            RunResult_r = NxBOMReadFromPart(Part_DPNE_p, ref NxBOM_fp);
                if (RunResult_r.ResultIsEverythingOk)
                {
                    NxBOM_cls NxBOM = NxBOMStructureAnalyze(Part_DPNE_p, ref NxBOM_fp, AlternativeRootPathForNxBOMFiles, ForceWriteNxBOMFile_p);
                    if (NxBOM != null && NxBOM.LevelsN>0)
                    {
                        AddToDic(NxBOM.Tree);
                        // Looked up under the part path passed in. That path must match a
                        // Part.Name stored by AddToDic, or the dictionary indexer throws
                        // KeyNotFoundException.
                        ReturnValue = NxBOMNodeCache[Part_DPNE_p];
                    }
                }
            }
            return ReturnValue;
        }

        /// <summary>
        /// Walks the tree depth first. When a part name repeats, the first node is kept, but the
        /// children of the later node are still visited.
        /// </summary>
        void AddToDic(ICollection<NxBOMNode_cls> NxBOMNodes)
        {
            foreach (NxBOMNode_cls NxBOMNode in NxBOMNodes)
            {
                if (!NxBOMNodeCache.ContainsKey(NxBOMNode.Part.Name))
                {
                    NxBOMNodeCache.Add(NxBOMNode.Part.Name, NxBOMNode);
                }
                AddToDic(NxBOMNode.ChildNodes);
            }
        }

        VALSALOR.Tools.JF_Return_cls NxBOMReadFromPart(string Part_DPNE, ref VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls NxBOM_fp_r)
        {
            var RunResult_r = new VALSALOR.Tools.JF_Return_cls();
            string Output = "";
            // Tries the NXBIN location first and falls back to UGII when no file exists there.
            // %UGII_BASE_DIR% is resolved through StringEnvironValuesGet.
            string UgpcPath = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet(@"%UGII_BASE_DIR%\NXBIN\ugpc.exe");          //NX10,11,12
            if (!System.IO.File.Exists(UgpcPath))
            {
                UgpcPath = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet(@"%UGII_BASE_DIR%\UGII\ugpc.exe");     //NX9-
            }
            // The part path is quoted so that a path with spaces stays one argument.
            string ArgString = string.Format(@"-s1 -n ""{0}""", Part_DPNE);
            System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo(UgpcPath, ArgString);
            processStartInfo.UseShellExecute = false;
            processStartInfo.CreateNoWindow = true;
            processStartInfo.RedirectStandardOutput = true;
            try
            {
                System.Diagnostics.Process exeProcess = new System.Diagnostics.Process();
                exeProcess.StartInfo = processStartInfo;
                exeProcess.Start();
                // Output is read completely before ExitCode is read. Waiting first could deadlock
                // on a full output pipe. After ReadToEnd returns, the process is waited for, so
                // ExitCode can be read.
                Output = exeProcess.StandardOutput.ReadToEnd();
                exeProcess.WaitForExit();
                // Exit codes 0 and 4 are both accepted, and any other code is written to ErrMsg.
                // The output is stored only if the result is still reported as ok afterwards.
                switch (exeProcess.ExitCode)
                {
                    case 0: break;
                    case 4: break;
                    default: RunResult_r.ErrMsg = string.Format("ExitCode:{0}.", exeProcess.ExitCode); break;
                 }
                if (RunResult_r.ResultIsEverythingOk)
                {
                    NxBOM_fp_r.ContentSetByString(Output);
                }
            }
            catch (Exception ex)
            {
                // Failures to start or read the process, such as a missing ugpc.exe, are returned
                // in Ex instead of being thrown.
                RunResult_r.Ex = ex;
            }
            return RunResult_r;
        }

        public NxBOM_cls NxBOMStructureAnalyze(string Part_DPNE_p, 
                                            ref VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls NXBOM_Struc_fp, 
                                            string AlternativeRootPathForNxBOMFiles,
                                            bool AP_StrucFileWrite = false)
        {
            NxBOM_cls Rtn = null;
            string BOMStructureFilePath = "";
            // Combines the alternative root with ParsePath_PTop and ParsePath_NE of the original
            // path. The listing file name is then derived from this new location instead of the
            // part's own folder.
            if (!String.IsNullOrEmpty(AlternativeRootPathForNxBOMFiles))
            {
                //Convert File to Directory;
                string sFile = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(Part_DPNE_p);
                string sDriveAndPath = VALSALOR.Tools.JF_ToolsFile.ParsePath_PTop(Part_DPNE_p);
                Part_DPNE_p = System.IO.Path.Combine(AlternativeRootPathForNxBOMFiles, sDriveAndPath, sFile);
            }

            // With no captured lines there is nothing to parse, so null is returned and no file is
            // written.
            if (NXBOM_Struc_fp.ListOfString.Count > 0)
            {
                Rtn = new NxBOMReader_cls(NXBOM_Struc_fp).ReadBOM();
                // Listings with at least one level get the _APStrc suffix, and all others get
                // _SPStrc. In both cases the extension becomes .txt.
                if ((Rtn.LevelsN > 0))
                {
                    BOMStructureFilePath = VALSALOR.Tools.JF_ToolsFile.ParsePath_NExtendAtEnd(Part_DPNE_p, "_APStrc");
                }
                else
                {
                    BOMStructureFilePath = VALSALOR.Tools.JF_ToolsFile.ParsePath_NExtendAtEnd(Part_DPNE_p, "_SPStrc");
                }

                BOMStructureFilePath = VALSALOR.Tools.JF_ToolsFile.ParsePath_E_Replace(BOMStructureFilePath, ".txt");
               
                if (AP_StrucFileWrite)
                {
                    var DirectoryName = VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(BOMStructureFilePath);
                    if (!System.IO.Directory.Exists(DirectoryName))
                    {
                        System.IO.Directory.CreateDirectory(DirectoryName);
                    }
                    NXBOM_Struc_fp.FileWriteAllText(BOMStructureFilePath, false);
                }

            }
            return Rtn;
        }

        /// <summary>
        /// Joins every token except the last two and drops the spaces between them. Example: "
        /// bolt.prt x 2" splits into bolt.prt, x and 2, giving "bolt.prt", while "my bolt.prt x 2"
        /// gives "mybolt.prt". A line with fewer than three tokens gives an empty string.
        /// </summary>
        public static string GetPart_DPNE(string BOMLine_p)
        {
            var Buffer = BOMLine_p.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string PartName = "";
            int n = Buffer.Length;
            for (int j = 0, loopTo = n - 3; j <= loopTo; j++)
            {
                PartName = PartName + Buffer[j];
            }
            return PartName;
        }
        
        /// <summary>
        /// Case-insensitive check for the ".prt x " marker inside the line.
        /// </summary>
        bool BOMLineIsValid(string BOMLine_p)
        {
            if (BOMLine_p.ToLower().Contains(".prt x "))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Counts the leading spaces, so "    bolt.prt x 1" gives 4. An empty or all-space line
        /// gives 0.
        /// </summary>
        public static int GetAssemblyLevel(string BOMLine_p)
        {
            int n = BOMLine_p.Length;
            int i = 0;
            int result = default(int);
            while (i < n)
            {
                if ((BOMLine_p[i])==' ')
                {
                }
                else
                {
                    result = i;
                    break;
                }
                i++;
            }
            return result;
        }

        /// <summary>
        /// Takes the text after the last single space, so "bolt.prt x 3" yields "3". It passes that
        /// text, with NInstance starting at 0, to CTypeTryDefault. A trailing space leaves an empty
        /// last token.
        /// </summary>
        public static int CompNInstances(string BOMLine_p)
        {
            var PartNameBuffer = BOMLine_p.Split(' ');
            string NInstancesBuffer = PartNameBuffer[PartNameBuffer.Length - 1];
            int NInstance = 0;
            return VALSALOR.Tools.JF_Tools.CTypeTryDefault<int>(NInstancesBuffer, ref NInstance);
        }
    }
}
