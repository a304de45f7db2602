using System;
using System.IO;
using System.Linq;
using JobManager.CmdTools.Controller;
using VALSALOR.PlmJobManager.JobServer;

namespace JobManager.Tests.CmdTools
{
    /// <summary>
    /// A fresh copy of the example job folder (examples/Job_4711: items 4711 and 4712, each as item,
    /// revision A and UGMASTER dataset) in a temporary folder, and a run of the controller on it.
    /// </summary>
    public sealed class JobFolder : IDisposable
    {
        public string Root_DP { get; }

        public JobFolder()
        {
            // in a folder of its own: the tools keep programs in BinL beside the job root, which must not be shared
            // with the jobs of other test runs on this machine
            Root_DP = Path.Combine(Path.GetTempPath(), "JobManagerTests_" + Guid.NewGuid().ToString("N"), "Job");
            Directory.CreateDirectory(Root_DP);
            foreach (var file in Directory.GetFiles(ExampleJob_DP))
            {
                File.Copy(file, Path.Combine(Root_DP, Path.GetFileName(file)));
            }
        }

        public static string ExampleJob_DP
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "examples")))
                {
                    dir = dir.Parent;
                }
                return Path.Combine(dir.FullName, "examples", "Job_4711");
            }
        }

        public string File_DPNE(string name) => Path.Combine(Root_DP, name);

        /// <summary>Runs JobManagerCmdTools' controller with -JobRoot_DP set to this folder.</summary>
        public MainController Run(params string[] args)
        {
            return ProcessStateKeeper.Run(args.Concat(new[] { "-JobRoot_DP", Root_DP }).ToList());
        }

        public JobDataObjectsPackage_cls Read(JobDataObjectsPackage_cls.JobDataXmlFileType type)
        {
            return JobDataObjectsPackage_cls.ReadFromXml(Root_DP, type);
        }

        public ObjectData_cls Object(JobDataObjectsPackage_cls package, string cliName)
        {
            return package.ObjectDataSet_Obj.Values.Single(o => o.ObjectCliName == cliName);
        }

        public void Dispose()
        {
            try { Directory.Delete(Path.GetDirectoryName(Root_DP), true); } catch (IOException) { }
        }
    }
}
