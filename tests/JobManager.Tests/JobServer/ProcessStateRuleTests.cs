/*
 * Tests for process state value rules. A rule block of bracketed sections is parsed into rules.
 * ProcessStateInterpreted matches them against an object's type and job result to choose its
 * process state, result message and extra state columns. Each test builds an object with a result
 * code and the message "part is locked", puts the rule text on a JobData_cls and runs the
 * interpreter. When no rule matches, the state falls back to D.ERR for the result codes used here.
 */
using System.Linq;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules;
using Xunit;

namespace JobManager.Tests.JobServer
{
    public class ProcessStateRuleTests
    {
        /// <summary>
        /// The rule matches UGMASTER objects whose job result code is 3, with any message and
        /// warning. It sets state D.RETRY and a new result message. The leading // line is
        /// documentation, not a rule.
        /// </summary>
        private const string RetryRule =
            "// a locked master part is tried again\r\n" +
            "[RuleID=Retry] [O.Type=UGMASTER] [J.ResCode=3] [J.ResMsg=*] [J.ResWarn=*] [P.Stat=D.RETRY] [P.ResMsg=locked: retry later]\r\n";

        private static ObjectData_cls ObjectWithResult(string objectType_p, string resultCode_p)
        {
            var objectData = new ObjectData_cls();
            objectData.ObjectType = objectType_p;
            objectData.ProcessData_Obj.ProcessResultCode = resultCode_p;
            objectData.ProcessData_Obj.ProcessResultMsg = "part is locked";
            return objectData;
        }

        private static string Interpret(ObjectData_cls objectData_p, string rules_p)
        {
            var jobData = new JobData_cls { ProcStateValueRule = rules_p };
            // The returned string is the chosen state. The interpreter also writes into the
            // object's process data, which the tests read afterwards.
            return new ProcessStateInterpreted_cls().ProcessStateInterpreted(ref objectData_p, jobData);
        }

        [Fact]
        public void ARuleThatMatchesTheJobResultSetsItsState()
        {
            var objectData = ObjectWithResult("UGMASTER", "3");

            Assert.Equal("D.RETRY", Interpret(objectData, RetryRule));
            Assert.Equal("locked: retry later", objectData.ProcessData_Obj.ProcessResultMsg);
        }

        [Fact]
        public void ARuleThatDoesNotMatchLeavesTheStateOfTheResultCode()
        {
            var otherType = ObjectWithResult("UGPART", "3");
            var otherCode = ObjectWithResult("UGMASTER", "4");

            // A different object type or a different result code leaves the original message in
            // place and gives D.ERR.
            Assert.Equal("D.ERR", Interpret(otherType, RetryRule));
            Assert.Equal("part is locked", otherType.ProcessData_Obj.ProcessResultMsg);
            Assert.Equal("D.ERR", Interpret(otherCode, RetryRule));
        }

        [Fact]
        public void ARuleBlockParsesIntoRulesAndTheirDocumentation()
        {
            // The comment line becomes the ruleset's documentation. Big's four bracketed parts
            // give three sections, and >= is kept as its own operator with the value 100.
            var ruleset = ProcStateValueRuleset.Parse(RetryRule + "[RuleID=Big] [J.ResCode>=100] [Unknown=1] [P.Stat=D.ERR]");

            Assert.Equal(2, ruleset.Items.Count);
            Assert.StartsWith("// a locked master part", ruleset.Documentation);
            var big = ruleset.Items[1];
            Assert.Equal(3, big.Sections.Count());
            Assert.Equal(">=", big.Section("J.ResCode").OperatorType.ToString());
            Assert.Equal("100", big.Section("J.ResCode").Value);
            Assert.Equal("D.ERR", big.Section("P.Stat").Value);
        }
    

        [Fact]
        public void AMatchingRuleSetsOtherStateColumnsThroughTheUpdateItBuilds()
        {
            var objectData = ObjectWithResult("UGMASTER", "0");

            // Sections named P10.Stat and PRf.Stat do not change ProcessState. Only P.Stat does
            // that.
            Interpret(objectData, "[RuleID=Next] [J.ResCode=0] [J.ResMsg=*] [J.ResWarn=0] [P.Stat=D.OK] [P10.Stat=N] [PRf.Stat=O'K]");

            Assert.Equal("D.OK", objectData.ProcessData_Obj.ProcessState);
            // Each extra state section becomes a column assignment: P10 becomes ProcStateCol10 and
            // PRf becomes ProcStateColRf. They are joined by commas, and the quote in O'K is
            // doubled for SQL.
            Assert.Equal("ProcStateCol10='N',ProcStateColRf='O''K'", objectData.ProcessData_Obj.ProcessStateExtendetEdit_SQL);
        }

        [Fact]
        public void AnOrderingRuleComparesATextResultCodeAsTheJobsCodeAgainstTheRulesValue()
        {
            var objectData = ObjectWithResult("UGMASTER", "UL-010");

            // A text result code is compared as a string against the rule's value. UL-010 sorts
            // after UL-005, so the >= rule matches, while the <= rule does not and the state falls
            // back to D.ERR.
            Assert.Equal("D.UL", Interpret(objectData, "[RuleID=Unlock] [J.ResCode>=UL-005] [J.ResMsg=*] [J.ResWarn=*] [P.Stat=D.UL]"));
            Assert.Equal("D.ERR", Interpret(objectData, "[RuleID=Unlock] [J.ResCode<=UL-005] [J.ResMsg=*] [J.ResWarn=*] [P.Stat=D.UL]"));
        }
    }
}
