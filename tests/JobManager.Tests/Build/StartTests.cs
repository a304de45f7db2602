using System.Diagnostics;
using Xunit;

namespace JobManager.Tests.Build
{
    public class StartTests
    {
        [Fact]
        public void TheProgramAssemblyLoads()
        {
            Assert.Equal("JobManagerCmdTools", typeof(JobManager.CmdTools.Program).Assembly.GetName().Name);
        }
    }
}
