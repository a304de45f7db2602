/*
 * Section type written as "J.ResCode" in rule text, which is also what its ToString returns.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules.SectionTypes
{
    public sealed class JobResultCodeSection : SectionType
    {
        public const String TextRepresentation = "J.ResCode";

        public override string ToString() { return TextRepresentation; }
    }
}
