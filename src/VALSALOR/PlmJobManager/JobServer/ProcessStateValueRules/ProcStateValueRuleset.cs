/*
 * Holds a block of value rules parsed from multi-line text, enumerable over its rules in input
 * order. Parse splits the block into lines, keeps remarked lines as documentation text and parses
 * every other line into a ProcStateValueRule. Instances can only be created through Parse.
 */
using VALSALOR.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules
{
    public class ProcStateValueRuleset : IEnumerable<ProcStateValueRule>
    {
        System.Text.StringBuilder commentLines;
        List<ProcStateValueRule>  valueRules;
        
        private ProcStateValueRuleset()
        {
            commentLines = new StringBuilder();
            valueRules = new List<ProcStateValueRule>();
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<ProcStateValueRule> Items
        {
            get { return valueRules.AsReadOnly(); }
        }

        public String Documentation
        {
            get { return commentLines.ToString(); }
        }

        public IEnumerator<ProcStateValueRule> GetEnumerator()
        {
            return valueRules.GetEnumerator();
        }

        /// <summary>
        /// The non-generic enumerator goes through this virtual method, so a derived class can
        /// change it without touching the generic one.
        /// </summary>
        public virtual IEnumerator GetEnumerator1()
        {
            return valueRules.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator1();
        }

        public static ProcStateValueRuleset Parse(String ruleBlock)
        {
            var result = new ProcStateValueRuleset();

            // Splitting on CR and LF as separate characters and removing empty entries handles
            // both line-ending styles and skips blank lines.
            foreach (var valueRuleLine in ruleBlock.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                if (String.IsNullOrEmpty(valueRuleLine)) { continue; }

                // Remarked lines are stored word for word and are never parsed as rules.
                if (JF_ToolsString.StringIsStringRemarked(valueRuleLine))
                {   
                    result.commentLines.AppendLine(valueRuleLine);
                }
                else
                {
                    result.valueRules.Add(ProcStateValueRule.Parse(valueRuleLine));
                }
            }

            return result;
        }

        /// <summary>
        /// Documentation already ends in a newline from AppendLine, so one comment line plus one
        /// rule gives the comment, an empty line, then the rule; without comments the text begins
        /// with an empty line.
        /// </summary>
        public override string ToString()
        {
            var text = new StringBuilder();

            text.AppendLine(this.Documentation);

            foreach (var valueRule in this.Items)
            {
                text.AppendLine(valueRule.ToString());
            }

            return text.ToString();
        }
    }
}
