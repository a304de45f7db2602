/*
 * Colors a process-step grid column by text. SetUp attaches four rules, each with its own keyed
 * appearance. Text containing the Done enum's name is light green, text containing "End" is green
 * with white text, text containing "Proc" is orange, and text starting with "Step" is light gray.
 * Three rules use substring tests, so one cell value can satisfy more than one rule.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace VALSALOR.PlmJobManager.JobServer.Objects_tbl_AND_TaskSheduler_tbl_UltraGridLayout
{
    public class Taskscheduler_ProcessStepControl
    {
        public static void SetUp(ref UltraGridColumn UltraGridColumn_p)
        {
            UltraGridColumn_p.ValueBasedAppearance = SetColorCondition(UltraGridColumn_p);
        }


        private static Infragistics.Win.ConditionValueAppearance SetColorCondition(Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider_p)
        {
            var Result = new Infragistics.Win.ConditionValueAppearance();
            var conditionGroup1 = new Infragistics.Win.ConditionGroup();


            // The compared text comes from the enum member's ToString, which is its name "Done",
            // so renaming that member changes what this rule matches.
            conditionGroup1.Add(new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.Contains, GlobalConstants.TaskShedulerProcessStepControl_Enum.Done.ToString()));
            var line1 = new Infragistics.Win.Appearance("Done");
            line1.BackColor = System.Drawing.Color.LightGreen;
            line1.ForeColor = System.Drawing.Color.Black;
            Result.Add(conditionGroup1, line1);


            var conditionGroup2 = new Infragistics.Win.ConditionGroup();
            // Unlike the Done rule, the literal-string rules pass an extra false argument to
            // OperatorCondition.
            conditionGroup2.Add(new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.Contains, "End", false));
            var line2 = new Infragistics.Win.Appearance("End");
            line2.BackColor = System.Drawing.Color.Green;
            // This is the only rule with a white foreground instead of black.
            line2.ForeColor = System.Drawing.Color.White;
            Result.Add(conditionGroup2, line2);


            var conditionGroup3 = new Infragistics.Win.ConditionGroup();
            // A substring match, so any value containing "Proc" is colored, for example
            // "Processing".
            conditionGroup3.Add(new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.Contains, "Proc", false));
            var line3 = new Infragistics.Win.Appearance("Processing");
            line3.BackColor = System.Drawing.Color.Orange;
            line3.ForeColor = System.Drawing.Color.Black;
            Result.Add(conditionGroup3, line3);


            var conditionGroup4 = new Infragistics.Win.ConditionGroup();
            // Unlike the Contains rules, "Step" must appear at the very start of the value, so
            // "Step 3" matches but "Next Step" does not.
            conditionGroup4.Add(new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.StartsWith, "Step", false));
            var line5 = new Infragistics.Win.Appearance("Step");
            line5.BackColor = System.Drawing.Color.LightGray;
            line5.ForeColor = System.Drawing.Color.Black;
            Result.Add(conditionGroup4, line5);

            return Result;
        }
    }
}
