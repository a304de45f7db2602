/*
 * Less-than operator; ByRuleSection reaches "<" only after "<>", "<=", ">=" and "=" have failed.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules.OperatorTypes
{
    public sealed class IsSmallerOperator : OperatorType
    {
        public const String TextRepresentation = "<";

        public override string ToString()
        {
            return TextRepresentation;
        }
    }
}
