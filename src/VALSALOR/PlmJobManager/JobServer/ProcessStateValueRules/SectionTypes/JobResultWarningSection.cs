/*
 * Section type written as "J.ResWarn" in rule text, which is also what its ToString returns.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules.SectionTypes
{
    public sealed class JobResultWarningSection : SectionType
    {
        public const String TextRepresentation = "J.ResWarn";

        public override string ToString() { return TextRepresentation; }
    }
}
