/*
 * Greater-than operator; ByRuleSection tests ">" last, after every operator that also contains it.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules.OperatorTypes
{
    public sealed class IsGreaterOperator : OperatorType
    {
        public const String TextRepresentation = ">";

        public override string ToString()
        {
            return TextRepresentation;
        }
    }
}
