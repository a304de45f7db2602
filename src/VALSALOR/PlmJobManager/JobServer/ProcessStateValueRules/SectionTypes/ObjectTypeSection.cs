/*
 * Section type written as "O.Type" in rule text, which is also what its ToString returns.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules.SectionTypes
{
    public sealed class ObjectTypeSection : SectionType
    {
        public const String TextRepresentation = "O.Type";

        public override string ToString() { return TextRepresentation; }
    }
}
