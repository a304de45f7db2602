/*
 * Picks the concrete section handler for a rule section name. BySectionName lowercases the input
 * and compares it with each known name lowercased the same way, so "p.stat" and "P.STAT" both give
 * a ResultingProcessStateSection. Any name not in the chain returns null.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer.ProcessStateValueRules.SectionTypes
{
    public abstract class SectionType
    {
        #region Ctor

        protected SectionType()
        {
        }    

        #endregion Ctor


        #region static 

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "sectionName", Justification = "Das ist ok")]
        public static SectionType BySectionName(string sectionName)
        {
            // ToLower uses the current culture for both sides of each comparison; a null name
            // throws here.
            string lowerSectionName = sectionName.ToLower();

            if (lowerSectionName == "RuleID".ToLower())            { return new RuleIdSection(); }

            else if (lowerSectionName == "O.Type".ToLower())   { return new ObjectTypeSection(); }

            else if (lowerSectionName == "J.ResCode".ToLower()){ return new JobResultCodeSection(); }
            else if (lowerSectionName == "J.ResMsg".ToLower()) { return new JobResultMessageSection(); }
            else if (lowerSectionName == "J.ResWarn".ToLower()){ return new JobResultWarningSection(); }

            else if (lowerSectionName == "P.Stat".ToLower())    { return new ResultingProcessStateSection(); }
            else if (lowerSectionName == "P.StatDesc".ToLower())  { return new ProcessStateDescriptionSection(); }

            // The default of a class type is null, which ValueRuleSection.IsValid treats as an
            // unrecognised section.
            return default(SectionType);
        }

        #endregion static
    }
}
