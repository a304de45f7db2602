/*
 * Section type written as "J.ResMsg" in rule text, which is also what its ToString returns.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules.SectionTypes
{
    public sealed class JobResultMessageSection : SectionType
    {
        public const String TextRepresentation = "J.ResMsg";

        public override string ToString() { return TextRepresentation; }
    }
}
