/*
 * Colors a numeric grid column by sign. SetUp attaches a ConditionValueAppearance with two rules:
 * a value of 0 is shown in magenta under the key "isLatest", and a negative value is shown in
 * light steel blue under "isNotLatest".
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace VALSALOR.PlmJobManager.JobServer.Objects_tbl_AND_TaskSheduler_tbl_UltraGridLayout
{
    public class Object_IrLatest
    {
        public static void SetUp(ref UltraGridColumn UltraGridColumn_p)
        {
            UltraGridColumn_p.ValueBasedAppearance = SetColorCondition(UltraGridColumn_p);
        }



        private static Infragistics.Win.ConditionValueAppearance SetColorCondition(Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider_p)
        {
            var Result = new Infragistics.Win.ConditionValueAppearance();
            var conditionGroup1 = new Infragistics.Win.ConditionGroup();
            // This compares against the integer 0, so a cell holding exactly zero is marked as
            // latest.
            var condition1 = new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.Equals, 0);
            conditionGroup1.Add(condition1);
            var line1 = new Infragistics.Win.Appearance("isLatest");
            line1.BackColor = System.Drawing.Color.Magenta;
            line1.ForeColor = System.Drawing.Color.Black;
            Result.Add(conditionGroup1, line1);


            var conditionGroup2 = new Infragistics.Win.ConditionGroup();
            // Any value below zero, for example -2, falls into this group. Positive values match
            // neither rule and keep the default appearance.
            var condition2 = new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.LessThan, 0);
            conditionGroup2.Add(condition2);
            Infragistics.Win.Appearance line2 = new Infragistics.Win.Appearance("isNotLatest");
            line2.BackColor = System.Drawing.Color.LightSteelBlue;
            line2.ForeColor = System.Drawing.Color.Black;
            Result.Add(conditionGroup2, line2);




            return Result;
        }


    }
}
