/*
 * Section type written as "P.StatDesc" in rule text, which is also what its ToString returns.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules.SectionTypes
{
    public sealed class ProcessStateDescriptionSection : SectionType
    {
        public const String TextRepresentation = "P.StatDesc";

        public override string ToString() { return TextRepresentation; }
    }
}
