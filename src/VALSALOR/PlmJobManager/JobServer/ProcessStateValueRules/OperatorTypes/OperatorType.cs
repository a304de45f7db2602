/*
 * Abstract base for the comparison operators, with a factory that picks one by searching a rule
 * section's text.
 */
using System;
using VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules.SectionTypes;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules.OperatorTypes
{
    public abstract class OperatorType
    {
        protected OperatorType() { }

        /// <summary>
        /// Two-character operators are tested before single-character ones because "&lt;=" also
        /// contains "&lt;" and "="; "P.Stat&lt;=3" therefore yields IsSmallerOrEqualOperator. Text
        /// that contains none of the operators gives null, and a null argument throws at Contains.
        /// </summary>
        public static OperatorType ByRuleSection(String ruleSection)
        {
            Boolean yes = true;

            if (yes == ruleSection.Contains(IsNotEqualOperator.TextRepresentation)) { return new IsNotEqualOperator(); }
            if (yes == ruleSection.Contains(IsSmallerOrEqualOperator.TextRepresentation)) { return new IsSmallerOrEqualOperator(); }
            if (yes == ruleSection.Contains(IsGreaterOrEqualOperator.TextRepresentation)) { return new IsGreaterOrEqualOperator(); }

            if (yes == ruleSection.Contains(IsEqualOperator.TextRepresentation)) { return new IsEqualOperator(); }
            if (yes == ruleSection.Contains(IsSmallerOperator.TextRepresentation)) { return new IsSmallerOperator(); }
            if (yes == ruleSection.Contains(IsGreaterOperator.TextRepresentation)) { return new IsGreaterOperator(); }

            return null;
        }
    }
}
