using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JobManager.CmdTools.Controller;
using JobManager.Tests.CmdTools;
using VALSALOR.PlmJobManager.JobServer;

namespace JobManager.Tests.Refile
{
    /// <summary>
    /// A job folder in a temporary folder whose JobData1ToProcess.xml holds the objects added,
    /// the stand-ins' paths, and a run of the controller on it.
    /// </summary>
    public sealed class RefileJob : IDisposable
    {
        readonly JobDataObjectsPackage_cls package_l = new JobDataObjectsPackage_cls();

        public string Root_DP { get; }

        public RefileJob()
        {
            // in a folder of its own: the tools keep programs in BinL beside the job root, which must not be shared
            // with the jobs of other test runs on this machine
            Root_DP = Path.Combine(Path.GetTempPath(), "RefileTests_" + Guid.NewGuid().ToString("N"), "Job");
            Directory.CreateDirectory(Root_DP);
            package_l.JobData_Obj = new JobData_cls();
            package_l.JobData_Obj.ProcessPacketName = "tc10_Refile_Test";
            package_l.JobData_Obj.ProcessOnSiteID = "tc10";
            package_l.JobData_Obj.ProcessProcStateCol = "ProcStateCol03";
        }

        public string File_DPNE(params string[] names) => Path.Combine(new[] { Root_DP }.Concat(names).ToArray());

        /// <summary>A native part file (.prt) with some content in the folder Parts, as object of the job.</summary>
        public ObjectData_cls AddNativePart(string name, string content = "NX part")
        {
            string file_l = File_DPNE("Parts", name + ".prt");
            Directory.CreateDirectory(Path.GetDirectoryName(file_l));
            if (content != null)
            {
                File.WriteAllText(file_l, content);
            }
            var object_l = new ObjectData_cls
            {
                ObjectFromSiteID = "tc10",
                ObjectOwningSiteID = "tc10",
                ObjectCliName = "@FS/" + name + ".prt",
                ObjectClass = "DS",
                ObjectType = "UGMASTER",
                ObjectId = name,
                ObjectName = name,
                ObjectPuid = "fs_" + name,
                ObjectFs_DPNE = file_l,
                ObjectFs_NE = name + ".prt",
                ObjectIsTcObject = false
            };
            package_l.AddObjectTry(object_l);
            return object_l;
        }

        /// <summary>A Teamcenter object (@DB/item/rev[/type/name]) of the job.</summary>
        public ObjectData_cls AddTcObject(string item, string rev, string objectClass, string type, string name = null)
        {
            var object_l = new ObjectData_cls
            {
                ObjectFromSiteID = "tc10",
                ObjectOwningSiteID = "tc10",
                ObjectClass = objectClass,
                ObjectType = type,
                ObjectId = name ?? item,
                ObjectName = name ?? item,
                ObjectPuid = string.Format("{0}_{1}_{2}_{3}", objectClass, item, rev, name),
                ObjectIsTcObject = true
            };
            object_l.ObjectIr.ItemName = item;
            object_l.ObjectIr.Rev = rev;
            object_l.ObjectCliName = name == null ? string.Format("@DB/{0}/{1}", item, rev) : string.Format("@DB/{0}/{1}/{2}/{3}", item, rev, type == "UGMASTER" ? "master" : type, name);
            package_l.AddObjectTry(object_l);
            return object_l;
        }

        public void WriteJobData1()
        {
            package_l.WriteToXml(Root_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
        }

        /// <summary>Writes JobData1ToProcess.xml and runs JobManagerCmdTools' controller with -JobRoot_DP set to this folder.</summary>
        public MainController Run(params string[] args)
        {
            WriteJobData1();
            return ProcessStateKeeper.Run(args.Concat(new[] { "-JobRoot_DP", Root_DP }).ToList());
        }

        public ObjectData_cls Result(string cliName)
        {
            var result_l = JobDataObjectsPackage_cls.ReadFromXml(Root_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
            return result_l.ObjectDataSet_Obj.Values.Single(o => o.ObjectCliName == cliName);
        }

        /// <summary>A folder of the test sources (tests/JobManager.Tests/&lt;name&gt;), e.g. with logs made for a test.</summary>
        public static string TestsFolder_DP(string name)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "tests", "JobManager.Tests", name)))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "tests", "JobManager.Tests", name);
        }

        /// <summary>The path of a stand-in program built beside the tests (stubs/&lt;name&gt;).</summary>
        public static string Stub_DPNE(string project, string exe) => Built_DPNE(Path.Combine("stubs", project), exe);

        /// <summary>The path of a program built beside the tests (build/&lt;name&gt;, examples/&lt;name&gt;, stubs/&lt;name&gt;).</summary>
        public static string Built_DPNE(string project_DP, string exe)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "stubs")))
            {
                dir = dir.Parent;
            }
            string file_l = Path.Combine(dir.FullName, project_DP, "bin", "Debug", "net48", exe);
            if (!File.Exists(file_l))
            {
                throw new FileNotFoundException("program not built", file_l);
            }
            return file_l;
        }

        public void Dispose()
        {
            if (Environment.GetEnvironmentVariable("REFILE_KEEP") == "1") return;
            try
            {
                foreach (var file in Directory.GetFiles(Path.GetDirectoryName(Root_DP), "*", SearchOption.AllDirectories))
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                }
                Directory.Delete(Path.GetDirectoryName(Root_DP), true);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
