/*
 * Section type written as "RuleID" in rule text, which is also what ToString returns.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules.SectionTypes
{
    public sealed class RuleIdSection : SectionType
    {
        public const String TextRepresentation = "RuleID";

        public override string ToString() { return TextRepresentation; }
    }
}
