/*
 * Holds one rule line, parsed into sections keyed by their type name. Instances can only be
 * created through Parse. Section returns ValueRuleSection.Empty for a type that is absent, so
 * callers need not check for null.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules
{
    public class ProcStateValueRule
    {
        private Dictionary<string, ValueRuleSection> valueRuleSections;

        private ProcStateValueRule()
        {
            this.valueRuleSections = new Dictionary<string, ValueRuleSection>();
        }

        public ValueRuleSection Section(String sectionTypeName)
        {
            ValueRuleSection section = null;

            if (this.valueRuleSections.TryGetValue(sectionTypeName, out section))
            {
                return section;
            }

            return ValueRuleSection.Empty;
        }

        public IEnumerable<ValueRuleSection> Sections
        {
            get
            {
                return this.valueRuleSections.Values;
            }
        }

        /// <summary>
        /// Splits the line at every '[' and ']' and drops empty and blank pieces, so "[RuleID=1]
        /// [P.Stat=OK]" gives "RuleID=1" and "P.Stat=OK". Invalid sections are dropped, and when a
        /// type repeats only its first section is kept.
        /// </summary>
        internal static ProcStateValueRule Parse(String ruleLine)
        {
            var result = new ProcStateValueRule();

            foreach (var ruleSection in ruleLine.Split("[]".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                if (String.IsNullOrEmpty(Microsoft.VisualBasic.Strings.Trim(ruleSection))) { continue; }

                var valueRuleSection = ValueRuleSection.Parse(ruleSection);

                if (valueRuleSection.IsValid && 
                    (! result.valueRuleSections.ContainsKey(valueRuleSection.Type.ToString())))
                {
                    result.valueRuleSections.Add(valueRuleSection.Type.ToString(), valueRuleSection);
                }
            }

            return result;
        }

        /// <summary>
        /// Joins the text of each section with single spaces and trims the trailing space.
        /// </summary>
        public override string ToString()
        {
            var result = new StringBuilder();

            foreach (var section in this.Sections)
            {
                result.AppendFormat("{0} ", section);
            }

            return result.ToString().Trim();
        }
    }
}
