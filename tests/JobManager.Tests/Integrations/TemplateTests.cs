/*
 * Runs the template tool in a job folder twice, once with a program that exits 0 and once with one
 * that exits 1. Each run checks the code and message stored on each of the six objects of the
 * result package.
 */
using JobManager.Tests.CmdTools;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.Integrations
{
    /// <summary>
    /// The tool template MyNewNamespace_Name_YYYY_MM: runs the program of -ShellExecProg_DPNE per object and
    /// records its exit code in the KEY1 result section.
    /// </summary>
    [Collection("CmdTools")]
    public class TemplateTests
    {
        /// <summary>
        /// Each row gives a program and the code and message expected for it: exit 1 is stored as
        /// the code 0001, while the message shows it as ERR:1.
        /// </summary>
        [Theory]
        [InlineData("/bin/true", "0", "[KEY1:OK][KEY2:np]")]
        [InlineData("/bin/false", "0001", "[KEY1:ERR:1][KEY2:np]")]
        public void SubAction1RecordsTheExitCodeOfTheProgramOnEveryObject(string program, string code, string message)
        {
            using (var job = new JobFolder())
            {
                var controller = job.Run("-Action", "MyNewNamespace_Name_YYYY_MM", "-SubAction", "SubAction1",
                    "-ShellExecProg_DPNE", program, "-u", "jm", "-p", "secret", "-g", "dba");

                // The job ends with 0 even when the program fails, because the failure is recorded
                // on each object and not in the exit code.
                Assert.Equal(0, controller.ExitCode);
                var package = job.Read(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                Assert.Equal(6, package.ObjectDataSet_Obj.Count);
                Assert.All(package.ObjectDataSet_Obj.Values, o =>
                {
                    Assert.Equal(code, o.ProcessData_Obj.ProcessResultCode);
                    Assert.Equal(message, o.ProcessData_Obj.ProcessResultMsg);
                });
            }
        }
    }
}
