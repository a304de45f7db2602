using System;
using System.IO;
using System.Linq;
using JobManager.CmdTools.QuaneTo_2012_03;
using Xunit;

namespace JobManager.Tests.Refile
{
    [Collection("CmdTools")]
    public class QuaneToTests
    {
        /// <summary>
        /// The data-upgrade package flows: the checkout request from the job's objects, then the analysis of the
        /// checkout and of the check-in/unlock results that the PDM side returns (ProcessedObjectsPackage.xml, written
        /// here from the request with the messages of each object).
        /// </summary>
        [Fact]
        public void CheckoutRequestAndTheAnalysesOfCheckoutAndCheckinGradeEachObject()
        {
            using (var job = new RefileJob())
            {
                foreach (var name in new[] { "bracket", "housing", "shaft" })
                {
                    job.AddNativePart(name).Objects_tbl_ID = Guid.NewGuid();
                }
                string processed = job.File_DPNE("ProcessedObjectsPackage.xml");

                Assert.Equal(0, job.Run("-Action", "QuaneTo_2012_03", "-SubAction", "GenerateCheckoutRequest", "-GenerateCheckoutRequestObjectsPackage").ExitCode);
                var request = ProcessingObjectsPackage.DeserializeFrom(job.File_DPNE("ProcessingObjectsPackage.xml"));
                Assert.Equal(new[] { "bracket", "housing", "shaft" }, request.ToplevelObjects.Select(o => o.Name).ToArray());
                Assert.StartsWith("[CO:IP]", job.Result("@FS/bracket.prt").ProcessData_Obj.ProcessResultMsg);

                WriteProcessed(request, processed, "housing", Message.Warning("attribute file missing"), "shaft", Message.Error("Part is on the Blacklist"));
                Assert.Equal(0, job.Run("-Action", "QuaneTo_2012_03", "-SubAction", "AnalyzeCheckout", "-AnalyzeCheckoutResult", "-ProcessMode", "WORK", "-ProcessedObjectsPackageXml", processed).ExitCode);
                Assert.StartsWith("[CO:OK]", job.Result("@FS/bracket.prt").ProcessData_Obj.ProcessResultMsg);
                Assert.StartsWith("[CO:WRN]", job.Result("@FS/housing.prt").ProcessData_Obj.ProcessResultMsg);
                var shaft = job.Result("@FS/shaft.prt").ProcessData_Obj;
                Assert.StartsWith("[CO:ERR:BL]", shaft.ProcessResultMsg);
                Assert.Equal("CO-101", shaft.ProcessResultCode);

                WriteProcessed(request, processed, "housing", Message.Error("checkin failed"), null, null);
                Assert.Equal(0, job.Run("-Action", "QuaneTo_2012_03", "-SubAction", "AnalyzeCheckinUnlock", "-AnalyzeCheckinUnlockResult", "-ProcessMode", "WORK", "-ProcessedObjectsPackageXml", processed).ExitCode);
                var bracket = job.Result("@FS/bracket.prt").ProcessData_Obj;
                Assert.Contains("[CIUL:OK]", bracket.ProcessResultMsg);
                var housing = job.Result("@FS/housing.prt").ProcessData_Obj;
                Assert.Contains("[CIUL:ERR]", housing.ProcessResultMsg);
                Assert.EndsWith("[FR:ERR]", housing.ProcessResultMsg);
                Assert.Equal("CIUL-101", housing.ProcessResultCode);
            }
        }

        static void WriteProcessed(ProcessingObjectsPackage request, string file, string name1, Message message1, string name2, Message message2)
        {
            var package = new ProcessedObjectsPackage();
            foreach (var processing in request.ToplevelObjects)
            {
                var processed = ProcessedToplevelObject.FromProcessingToplevelObject(processing);
                if (processed.Name == name1) processed.Messages.Add(message1);
                if (processed.Name == name2) processed.Messages.Add(message2);
                package.ToplevelObjects.Add(processed);
            }
            package.SerializeTo(file);
        }
    }
}
