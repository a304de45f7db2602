/*
 * Holds one parsed rule section made of a section type, an operator and a value text. Parse asks
 * OperatorType.ByRuleSection for the operator in the text, splits the text at it, maps the left
 * part through SectionType.BySectionName and keeps the right part as the value. IsValid then
 * reports whether all three were found. Instances come only from Parse or Empty, since the
 * constructor is private and the setters internal.
 */
using System;
using System.Text.RegularExpressions;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules
{
    public class ValueRuleSection
    {
        #region Ctor

        private ValueRuleSection()
        {
            type_lp = default;
            operatorType_lp = default;
            value_lp = string.Empty;
        } 

        #endregion Ctor


        #region Props

        private SectionTypes.SectionType type_lp;
        public SectionTypes.SectionType Type
        {
            get { return type_lp; }
            internal set { type_lp = value; }
        }

        private OperatorTypes.OperatorType operatorType_lp;
        public OperatorTypes.OperatorType OperatorType
        {
            get { return operatorType_lp; }
            internal set { operatorType_lp = value; }
        }

        private string value_lp;
        public string Value
        {
            get { return value_lp; }
            internal set { value_lp = value; }
        }

        /// <summary>
        /// Any missing piece makes the section invalid: an unknown section name (null type), no
        /// operator found, or nothing after the operator.
        /// </summary>
        internal bool IsValid
        {
            get { return Type != default(SectionTypes.SectionType) && OperatorType != default(OperatorTypes.OperatorType) && !string.IsNullOrEmpty(Value); }
        } 
        
        #endregion Props


        #region static

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "sectionString")]
        internal static ValueRuleSection Parse(string sectionString)
        {
            var result = new ValueRuleSection();

            result.OperatorType = OperatorTypes.OperatorType.ByRuleSection(sectionString);

            // With no operator found, the result stays as the constructor left it: null type,
            // default operator and empty value, so IsValid is false.
            if(result.OperatorType != default(OperatorTypes.OperatorType))
            {
                // The operator's ToString text is used as a regular-expression pattern. Only the
                // first two parts are kept, so any text after a second occurrence of the operator
                // is dropped.
                var values = System.Text.RegularExpressions.Regex.Split(sectionString, result.OperatorType.ToString());

                if(values.Length >= 2)
                {
                    result.Type = SectionTypes.SectionType.BySectionName(values[0]);
                    result.Value = values[1];
                }
            }


            return result;
        }

        internal static ValueRuleSection Empty
        {
            get { return new ValueRuleSection(); }
        }

        #endregion static


        #region overrides

        public override string ToString()
        {
            // Shows the three parts in brackets with nothing between them, relying on each part's
            // ToString.
            return string.Format("[{0}{1}{2}]", type_lp, operatorType_lp, value_lp);
        } 

        #endregion overrides
    }
}
