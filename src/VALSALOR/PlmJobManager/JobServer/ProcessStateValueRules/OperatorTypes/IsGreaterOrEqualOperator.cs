/*
 * Greater-or-equal operator; ByRuleSection tests ">=" before "=" and ">", so neither of those
 * matches first.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules.OperatorTypes
{
    public sealed class IsGreaterOrEqualOperator : OperatorType
    {
        public const String TextRepresentation = ">=";

        public override string ToString()
        {
            return TextRepresentation;
        }
    }
}
