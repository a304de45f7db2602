/*
 * Less-or-equal operator; ByRuleSection tests "<=" before "=" and "<", and ToString returns it.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules.OperatorTypes
{
    public sealed class IsSmallerOrEqualOperator : OperatorType
    {
        public const String TextRepresentation = "<=";

        public override string ToString()
        {
            return TextRepresentation;
        }
    }
}
