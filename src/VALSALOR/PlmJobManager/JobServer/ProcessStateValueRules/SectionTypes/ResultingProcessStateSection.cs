/*
 * Section type written as "P.Stat" in rule text, which is also what its ToString returns.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules.SectionTypes
{
    public sealed class ResultingProcessStateSection : SectionType
    {
        public const String TextRepresentation = "P.Stat";

        public override string ToString() { return TextRepresentation; }
    }
}
