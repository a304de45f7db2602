/*
 * Not-equal operator; "<>" is the first text ByRuleSection looks for, ahead of "<".
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules.OperatorTypes
{
    public sealed class IsNotEqualOperator : OperatorType
    {
        public const String TextRepresentation = "<>";

        public override string ToString()
        {
            return TextRepresentation;
        }
    }
}
