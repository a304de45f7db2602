/*
 * Drives sub-actions of QuaneTo_2012_03 through RefileJob and checks the tags each one writes into
 * an object's ProcessResultMsg and ProcessResultCode. Every test first adds native parts and runs
 * GenerateCheckoutRequest, whose ProcessingObjectsPackage.xml is the source of each later
 * ProcessedObjectsPackage.xml. Either WriteProcessed copies the request's top-level objects and
 * attaches messages, or a test copies them and gives each object a part file. Later runs read that
 * package through -ProcessedObjectsPackageXml, and tags build up in the message across runs, so
 * the order of runs within a test matters.
 */
using System;
using System.IO;
using System.Linq;
using JobManager.CmdTools.QuaneTo_2012_03;
using Xunit;

namespace JobManager.Tests.Refile
{
    /// <summary>
    /// This class shares the CmdTools collection, so xUnit runs these tests one at a time together
    /// with the other tests of that collection.
    /// </summary>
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
                    // Each part gets its own Objects_tbl_ID before the first Run, which serializes
                    // the job data anew at every call.
                    job.AddNativePart(name).Objects_tbl_ID = Guid.NewGuid();
                }
                // This one path is rewritten by each WriteProcessed call below, so each analysis
                // sees only the messages written just before it.
                string processed = job.File_DPNE("ProcessedObjectsPackage.xml");

                // GenerateCheckoutRequest writes ProcessingObjectsPackage.xml into the job root,
                // and the next line reads it back.
                Assert.Equal(0, job.Run("-Action", "QuaneTo_2012_03", "-SubAction", "GenerateCheckoutRequest", "-GenerateCheckoutRequestObjectsPackage").ExitCode);
                var request = ProcessingObjectsPackage.DeserializeFrom(job.File_DPNE("ProcessingObjectsPackage.xml"));
                // Top-level objects keep the order in which the parts were added.
                Assert.Equal(new[] { "bracket", "housing", "shaft" }, request.ToplevelObjects.Select(o => o.Name).ToArray());
                // Generating the request already tags each object [CO:IP] before any analysis
                // runs.
                Assert.StartsWith("[CO:IP]", job.Result("@FS/bracket.prt").ProcessData_Obj.ProcessResultMsg);

                // bracket gets no message, housing gets a warning, and shaft gets an error whose
                // text the checkout analysis grades.
                WriteProcessed(request, processed, "housing", Message.Warning("attribute file missing"), "shaft", Message.Error("Part is on the Blacklist"));
                Assert.Equal(0, job.Run("-Action", "QuaneTo_2012_03", "-SubAction", "AnalyzeCheckout", "-AnalyzeCheckoutResult", "-ProcessMode", "WORK", "-ProcessedObjectsPackageXml", processed).ExitCode);
                // Grading traced from the messages: no message gives [CO:OK], a warning gives
                // [CO:WRN], and the error 'Part is on the Blacklist' gives [CO:ERR:BL] with code
                // CO-101.
                Assert.StartsWith("[CO:OK]", job.Result("@FS/bracket.prt").ProcessData_Obj.ProcessResultMsg);
                Assert.StartsWith("[CO:WRN]", job.Result("@FS/housing.prt").ProcessData_Obj.ProcessResultMsg);
                var shaft = job.Result("@FS/shaft.prt").ProcessData_Obj;
                Assert.StartsWith("[CO:ERR:BL]", shaft.ProcessResultMsg);
                Assert.Equal("CO-101", shaft.ProcessResultCode);

                // Only housing gets a message now. A null name matches no named object, so the
                // null message is never added.
                WriteProcessed(request, processed, "housing", Message.Error("checkin failed"), null, null);
                Assert.Equal(0, job.Run("-Action", "QuaneTo_2012_03", "-SubAction", "AnalyzeCheckinUnlock", "-AnalyzeCheckinUnlockResult", "-ProcessMode", "WORK", "-ProcessedObjectsPackageXml", processed).ExitCode);
                var bracket = job.Result("@FS/bracket.prt").ProcessData_Obj;
                // Checked with Contains because the message already held the checkout tag before
                // this run.
                Assert.Contains("[CIUL:OK]", bracket.ProcessResultMsg);
                var housing = job.Result("@FS/housing.prt").ProcessData_Obj;
                Assert.Contains("[CIUL:ERR]", housing.ProcessResultMsg);
                // A check-in error gives housing a [CIUL:ERR] tag, a message ending in [FR:ERR],
                // and code CIUL-101.
                Assert.EndsWith("[FR:ERR]", housing.ProcessResultMsg);
                Assert.Equal("CIUL-101", housing.ProcessResultCode);
            }
        }

        [Fact]
        public void CheckinUnlockRequestMarksEachObjectsStepInTheJobData()
        {
            using (var job = new RefileJob())
            {
                foreach (var name in new[] { "bracket", "shaft" })
                {
                    job.AddNativePart(name).Objects_tbl_ID = Guid.NewGuid();
                }
                string processed = job.File_DPNE("ProcessedObjectsPackage.xml");
                // The exit codes of these two setup runs are not checked; they only bring shaft to
                // a checkout error before the request is built.
                job.Run("-Action", "QuaneTo_2012_03", "-SubAction", "GenerateCheckoutRequest", "-GenerateCheckoutRequestObjectsPackage");
                WriteProcessed(ProcessingObjectsPackage.DeserializeFrom(job.File_DPNE("ProcessingObjectsPackage.xml")), processed, "shaft", Message.Error("Part is on the Blacklist"), null, null);
                job.Run("-Action", "QuaneTo_2012_03", "-SubAction", "AnalyzeCheckout", "-AnalyzeCheckoutResult", "-ProcessMode", "WORK", "-ProcessedObjectsPackageXml", processed);

                // The processed package is read, and -ProcessingObjectsPackageXml names
                // CheckinRequest.xml in the job root as the request file. bracket, checked out
                // without error, is then marked [CIUL:IP:CI], while shaft, with its blacklist
                // error, is marked [CIUL:IP:UL].
                Assert.Equal(0, job.Run("-Action", "QuaneTo_2012_03", "-SubAction", "GenerateCheckinUnlock", "-GenerateCheckinUnlockRequestObjectsPackage",
                    "-ProcessedObjectsPackageXml", processed, "-ProcessingObjectsPackageXml", job.File_DPNE("CheckinRequest.xml")).ExitCode);
                Assert.Contains("[CIUL:IP:CI]", job.Result("@FS/bracket.prt").ProcessData_Obj.ProcessResultMsg);
                Assert.Contains("[CIUL:IP:UL]", job.Result("@FS/shaft.prt").ProcessData_Obj.ProcessResultMsg);
            }
        }

        /// <summary>
        /// The NX flows on the parts the PDM side checked out (each in its own folder, listed in ProcessedObjectsPackage.xml):
        /// -NxRefileFiles refiles each part with NX's refile_part (stubs/NxRefilePart, found in %UGII_ROOT_DIR%) and grades
        /// its refile log; -NxCheckBoxExtract then extracts the CheckBox data of the parts without an error step (stubs/NxCheckBox)
        /// and archives the XML.
        /// </summary>
        [Fact]
        public void NxRefileAndCheckBoxExtractGradeEachCheckedOutPart()
        {
            using (var job = new RefileJob())
            {
                foreach (var name in new[] { "bracket", "housing", "shaft" })
                {
                    job.AddNativePart(name).Objects_tbl_ID = Guid.NewGuid();
                }
                Assert.Equal(0, job.Run("-Action", "QuaneTo_2012_03", "-SubAction", "GenerateCheckoutRequest", "-GenerateCheckoutRequestObjectsPackage").ExitCode);
                var request = ProcessingObjectsPackage.DeserializeFrom(job.File_DPNE("ProcessingObjectsPackage.xml"));

                // the checkout: each part in its NX process folder; shaft is empty, which NX cannot refile
                string partRoot = job.File_DPNE("CheckedOut");
                // Builds the checkout result by hand: each request object is copied and given one
                // file at CheckedOut/<name>/<name>.prt.
                var package = new ProcessedObjectsPackage();
                foreach (var processing in request.ToplevelObjects)
                {
                    var processed = ProcessedToplevelObject.FromProcessingToplevelObject(processing);
                    string dir = Path.Combine(partRoot, processed.Name);
                    string part = Path.Combine(dir, processed.Name + ".prt");
                    Directory.CreateDirectory(dir);
                    File.WriteAllText(part, processed.Name == "shaft" ? "" : "Units=mm\nBodies=1\n");
                    File.WriteAllText(Path.Combine(dir, processed.Name + ".lst"), part);   // NX CheckBox's part list
                    // Each entry carries its part path in FileProperties, e.g.
                    // <job>/CheckedOut/bracket/bracket.prt.
                    processed.FilePropertiesCollection.Add(new FileProperties { FileDPNE = part });
                    package.ToplevelObjects.Add(processed);
                }
                // Written to the job root, then passed to both runs below through
                // -ProcessedObjectsPackageXml.
                string checkout = job.File_DPNE("ProcessedObjectsPackage.xml");
                package.SerializeTo(checkout);
                string template = job.File_DPNE("UGII_LOAD_OPTIONS_Template.def");
                // The template is one Search_Dir line holding the placeholder #NxProcess_DP# and
                // no fixed folder.
                File.WriteAllLines(template, new[] { "Search_Dir = ''#NxProcess_DP#''" });
                string settings = job.File_DPNE("CBSettings.xml");
                // A settings file with an empty Settings_cls root, with which both runs below end
                // in exit code 0.
                File.WriteAllText(settings, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Settings_cls />\n");

                // NX's folder (-UGII_ROOT_DIR) holds refile_part.exe
                Assert.Equal(0, job.Run("-Action", "QuaneTo_2012_03", "-SubAction", "NxRefile", "-NxRefileFiles", "-ProcessedObjectsPackageXml", checkout,
                    "-PartRoot_DP", partRoot, "-UGII_Load_Options_Template_DPNE", template, "-RfParam", "''#PartFile_DPNE#'' -ll #default#", "-Verbose",
                    "-UGII_ROOT_DIR", Path.GetDirectoryName(RefileJob.Stub_DPNE("NxRefilePart", "refile_part.exe"))).ExitCode);
                var bracket = job.Result("@FS/bracket.prt").ProcessData_Obj;
                Assert.Contains("[RF:OK]", bracket.ProcessResultMsg);
                // bracket's part file itself is rewritten, so after the run it contains 'refiled'.
                Assert.Contains("refiled", File.ReadAllText(Path.Combine(partRoot, "bracket", "bracket.prt")));
                var shaft = job.Result("@FS/shaft.prt").ProcessData_Obj;
                Assert.Contains("[RF:ERR", shaft.ProcessResultMsg);
                // The test fixes only the prefix RF- of shaft's code, not its number.
                Assert.StartsWith("RF-", shaft.ProcessResultCode);

                // -NxCBProcessKey CB1 names this step's tag and appears in the archived file's
                // name matched below. -JobMgrDataOrg_Root_DP is the archive root.
                Assert.Equal(0, job.Run("-Action", "QuaneTo_2012_03", "-SubAction", "NxCheckBox", "-NxCheckBoxExtract", "-ProcessedObjectsPackageXml", checkout,
                    "-PartRoot_DP", partRoot, "-UGII_Load_Options_Template_DPNE", template, "-CB_Setting_DPNE", settings,
                    "-NxCBProg_DPNE", RefileJob.Stub_DPNE("NxCheckBox", "NxCheckBox.exe"), "-NxCBParam", " -partList=''#PartFile_DPN#.lst''", "-NxCBProcessKey", "CB1",
                    "-JobMgrDataOrg_Root_DP", job.File_DPNE("JobMgrData"), "-Verbose").ExitCode);
                Assert.Contains("[CB1:OK]", job.Result("@FS/bracket.prt").ProcessData_Obj.ProcessResultMsg);
                Assert.Contains("[CB1:NP]", job.Result("@FS/shaft.prt").ProcessData_Obj.ProcessResultMsg);   // an error step before: not extracted
                // Exactly one file matching bracket*_#CB1* must exist anywhere under JobMgrData;
                // Assert.Single fails on none or on several.
                Assert.Single(Directory.GetFiles(job.File_DPNE("JobMgrData"), "bracket*_#CB1*", SearchOption.AllDirectories));
            }
        }

        /// <summary>
        /// -NxCheckBoxExtract with -NxCBCompKey: after the extraction (CB3) the flow compares it with an earlier one (CB2) from the
        /// JobMgrData archive (stubs/NxCheckBox writes both). housing lost a component between the two (as a refile may): its
        /// compare step fails, bracket's passes; the compare report goes to the archive.
        /// </summary>
        [Fact]
        public void NxCheckBoxCompareGradesTheDifferenceBetweenTwoExtractions()
        {
            using (var job = new RefileJob())
            {
                foreach (var name in new[] { "bracket", "housing" })
                {
                    job.AddNativePart(name).Objects_tbl_ID = Guid.NewGuid();
                }
                Assert.Equal(0, job.Run("-Action", "QuaneTo_2012_03", "-SubAction", "GenerateCheckoutRequest", "-GenerateCheckoutRequestObjectsPackage").ExitCode);
                var request = ProcessingObjectsPackage.DeserializeFrom(job.File_DPNE("ProcessingObjectsPackage.xml"));
                string partRoot = job.File_DPNE("CheckedOut");
                var package = new ProcessedObjectsPackage();
                foreach (var processing in request.ToplevelObjects)
                {
                    var processed = ProcessedToplevelObject.FromProcessingToplevelObject(processing);
                    string part = Path.Combine(partRoot, processed.Name, processed.Name + ".prt");
                    Directory.CreateDirectory(Path.GetDirectoryName(part));
                    // Both parts start with the components SCREW and WASHER, so the first
                    // extraction sees the same assembly in each.
                    File.WriteAllText(part, "Units=mm\nComponent.SCREW=screw.prt\nComponent.WASHER=washer.prt\n");
                    File.WriteAllText(Path.Combine(partRoot, processed.Name, processed.Name + ".lst"), part);
                    processed.FilePropertiesCollection.Add(new FileProperties { FileDPNE = part });
                    package.ToplevelObjects.Add(processed);
                }
                string checkout = job.File_DPNE("ProcessedObjectsPackage.xml");
                package.SerializeTo(checkout);
                string template = job.File_DPNE("UGII_LOAD_OPTIONS_Template.def");
                File.WriteAllLines(template, new[] { "Search_Dir = ''#NxProcess_DP#''" });
                string settings = job.File_DPNE("CBSettings.xml");
                File.WriteAllText(settings, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Settings_cls />\n");
                // These arguments are shared by both runs. Each run appends its own process key,
                // and the second run also appends the compare keys.
                var extract = new[] { "-Action", "QuaneTo_2012_03", "-SubAction", "NxCheckBox", "-NxCheckBoxExtract", "-ProcessedObjectsPackageXml", checkout,
                    "-PartRoot_DP", partRoot, "-UGII_Load_Options_Template_DPNE", template, "-CB_Setting_DPNE", settings,
                    "-NxCBProg_DPNE", RefileJob.Stub_DPNE("NxCheckBox", "NxCheckBox.exe"), "-NxCBParam", " -partList=''#PartFile_DPN#.lst''",
                    "-JobMgrDataOrg_Root_DP", job.File_DPNE("JobMgrData"), "-Verbose" };

                // The first extraction, tagged CB2, is taken from the unchanged parts.
                Assert.Equal(0, job.Run(extract.Concat(new[] { "-NxCBProcessKey", "CB2" }).ToArray()).ExitCode);
                string housingPart = Path.Combine(partRoot, "housing", "housing.prt");
                // housing loses WASHER between the two extractions, while bracket stays as it was.
                File.WriteAllText(housingPart, "Units=mm\nComponent.SCREW=screw.prt\n");
                // CB3 is extracted and then compared as CBC23, with CB2 as the first side and CB3
                // as the second.
                Assert.Equal(0, job.Run(extract.Concat(new[] { "-NxCBProcessKey", "CB3", "-NxCBCompKey", "CBC23",
                    "-NxCBCompProcessKey1", "CB2", "-NxCBCompProcessKey2", "CB3" }).ToArray()).ExitCode);

                var bracket = job.Result("@FS/bracket.prt").ProcessData_Obj;
                Assert.Equal("0", bracket.ProcessResultCode);
                Assert.Contains("[CB2:OK]", bracket.ProcessResultMsg);
                // The compare tag follows the CB3 tag with nothing between them.
                Assert.Contains("[CB3:OK][CBC23:OK]", bracket.ProcessResultMsg);
                var housing = job.Result("@FS/housing.prt").ProcessData_Obj;
                // housing's lost component sets code CBC23-103 and a [CBC23:ERR:AS.Check:...] tag.
                Assert.Equal("CBC23-103", housing.ProcessResultCode);
                Assert.Contains("[CBC23:ERR:AS.Check:", housing.ProcessResultMsg);
                // Exactly one report matching housing*_CBDif.txt must be in the archive tree, and
                // it names the lost WASHER.
                string report = Assert.Single(Directory.GetFiles(job.File_DPNE("JobMgrData"), "housing*_CBDif.txt", SearchOption.AllDirectories));
                Assert.Contains("WASHER", File.ReadAllText(report));
            }
        }

        /// <summary>
        /// -NxCustomToolExecute runs the customer's NX update tool (stubs/NxCustomTool, the file -NxCustomToolToProcessOneObject_DPNE
        /// names) on each checked-out part, with load options from the template (the part's folder and the standard parts),
        /// and grades the ErrorLog.xml it writes beside the part: bracket is upgraded, housing has a component that is nowhere,
        /// shaft (empty) cannot be loaded.
        /// </summary>
        [Fact]
        public void NxCustomToolRunsOnEachCheckedOutPartAndGradesItsErrorLog()
        {
            using (var job = new RefileJob())
            {
                foreach (var name in new[] { "bracket", "housing", "shaft" })
                {
                    job.AddNativePart(name).Objects_tbl_ID = Guid.NewGuid();
                }
                Assert.Equal(0, job.Run("-Action", "QuaneTo_2012_03", "-SubAction", "GenerateCheckoutRequest", "-GenerateCheckoutRequestObjectsPackage").ExitCode);
                var request = ProcessingObjectsPackage.DeserializeFrom(job.File_DPNE("ProcessingObjectsPackage.xml"));

                // StdParts holds only screw.prt, so SCREW resolves there, while WASHER, named by
                // housing, is in no folder.
                string standard = job.File_DPNE("StdParts");
                Directory.CreateDirectory(standard);
                File.WriteAllText(Path.Combine(standard, "screw.prt"), "Units=mm\n");
                // Per-part content: bracket needs only SCREW, housing needs SCREW and WASHER, and
                // shaft is empty.
                var content = new System.Collections.Generic.Dictionary<string, string> {
                    { "bracket", "Units=mm\nComponent.SCREW=screw.prt\n" }, { "housing", "Units=mm\nComponent.SCREW=screw.prt\nComponent.WASHER=washer.prt\n" }, { "shaft", "" } };
                string partRoot = job.File_DPNE("CheckedOut");
                var package = new ProcessedObjectsPackage();
                foreach (var processing in request.ToplevelObjects)
                {
                    var processed = ProcessedToplevelObject.FromProcessingToplevelObject(processing);
                    string part = Path.Combine(partRoot, processed.Name, processed.Name + ".prt");
                    Directory.CreateDirectory(Path.GetDirectoryName(part));
                    File.WriteAllText(part, content[processed.Name]);
                    processed.FilePropertiesCollection.Add(new FileProperties { FileDPNE = part });
                    processed.ObjectAttributes = ObjectAttributes.UpdateWith(part);
                    package.ToplevelObjects.Add(processed);
                }
                string checkout = job.File_DPNE("ProcessedObjectsPackage.xml");
                package.SerializeTo(checkout);
                string template = job.File_DPNE("UGII_LOAD_OPTIONS_Template.def");
                // Two search folders: the #NxProcess_DP# placeholder and the fixed StdParts path.
                File.WriteAllLines(template, new[] { "Search_Dir = ''#NxProcess_DP#''", "Search_Dir = ''" + standard + "''" });
                string tool = job.File_DPNE("Tools", "NxCustomTool.exe");
                Directory.CreateDirectory(Path.GetDirectoryName(tool));
                // The tool runs from a copy in the job's Tools folder, and that copy's path is
                // what -NxCustomToolToProcessOneObject_DPNE gets.
                File.Copy(RefileJob.Stub_DPNE("NxCustomTool", "NxCustomTool.exe"), tool);

                Assert.Equal(0, job.Run("-Action", "QuaneTo_2012_03", "-SubAction", "NxCustomTool", "-NxCustomToolExecute", "-ProcessedObjectsPackageXml", checkout,
                    "-PartRoot_DP", partRoot, "-UGII_Load_Options_Template_DPNE", template, "-NxCustomToolToProcessOneObject_DPNE", tool,
                    "-JobMgrDataOrg_Root_DP", job.File_DPNE("JobMgrData")).ExitCode);
                var bracket = job.Result("@FS/bracket.prt").ProcessData_Obj;
                Assert.Equal("0", bracket.ProcessResultCode);
                // Only the part before any '[CB3' is checked, so [CT:OK] must be the last tag
                // ahead of it. With no '[CB3', Split returns the whole message, which is then
                // checked.
                Assert.EndsWith("[CT:OK]", bracket.ProcessResultMsg.Split(new[] { "[CB3" }, StringSplitOptions.None)[0]);
                // The tool rewrites bracket's part file in place.
                Assert.Contains("NX 7.5 (custom upgrade)", File.ReadAllText(Path.Combine(partRoot, "bracket", "bracket.prt")));
                Assert.DoesNotContain("History", File.ReadAllText(Path.Combine(partRoot, "bracket", "bracket_Orig.prt")));   // kept before the run
                var housing = job.Result("@FS/housing.prt").ProcessData_Obj;
                Assert.Equal("CT-102", housing.ProcessResultCode);
                // housing's missing WASHER, counted once, gives CT-102 and this nested tag.
                Assert.Contains("[CT:ERR:CT:ERR:CompNotFound(1x)]", housing.ProcessResultMsg);
                var shaft = job.Result("@FS/shaft.prt").ProcessData_Obj;
                Assert.Equal("CT-102", shaft.ProcessResultCode);
                // The empty shaft fails at loading instead, with the same code CT-102.
                Assert.Contains("PartLoad(1x)", shaft.ProcessResultMsg);
            }
        }

        /// <summary>
        /// Rebuilds a ProcessedObjectsPackage from every top-level object of the request, attaching
        /// message1 to the object named name1 and message2 to the one named name2. A null name
        /// matches no named object, so its message is skipped, and if both names are equal, that
        /// object gets both messages. Unmatched objects are written with no messages, which the
        /// analyses above grade as OK, as with bracket.
        /// </summary>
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
