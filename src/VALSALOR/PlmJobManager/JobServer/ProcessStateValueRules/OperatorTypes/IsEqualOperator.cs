/*
 * Equality operator; "=" is the text ByRuleSection searches for and the text ToString returns.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules.OperatorTypes
{
    public sealed class IsEqualOperator : OperatorType
    {
        public const String TextRepresentation = "=";

        public override string ToString()
        {
            return TextRepresentation;
        }
    }
}
