/*
 * Colors a result-code grid column. SetUp attaches three rules: a match on 0 is shown green-yellow
 * as "=0 OK", text starting with "-" is orange as "<0 Err", and values above 0 are red as "<>0
 * Err". All three use black text.
 */
using System;
using Infragistics.Win.UltraWinGrid;

namespace VALSALOR.PlmJobManager.JobServer.Objects_tbl_AND_TaskSheduler_tbl_UltraGridLayout
{
    public class ProcessResultCode_Colume
    {
        public static void SetUp(ref UltraGridColumn UltraGridColumn_p)
        {
            UltraGridColumn_p.ValueBasedAppearance = SetColorCondition(UltraGridColumn_p);
        }
           

        public static Infragistics.Win.ConditionValueAppearance SetColorCondition(Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider)
        {
            var Result = new Infragistics.Win.ConditionValueAppearance();
            var conditionGroup1 = new Infragistics.Win.ConditionGroup();
            // This uses the Like operator with 0 as its operand instead of Equals, and the rule is
            // keyed "=0 OK".
            var condition1 = new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.Like, 0);
            conditionGroup1.Add(condition1);
            var line1 = new Infragistics.Win.Appearance("=0 OK");
            line1.BackColor = System.Drawing.Color.GreenYellow;
            line1.ForeColor = System.Drawing.Color.Black;
            Result.Add(conditionGroup1, line1);

            var condition2 =
                new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.StartsWith, "-");
            var conditionGroup2 = new Infragistics.Win.ConditionGroup();
            conditionGroup2.Add(condition2);
            var line2 = new Infragistics.Win.Appearance("<0 Err");
            // The ARGB channels are red 255, green 128 and blue 0, which gives an orange that is
            // distinct from the pure red used for positive codes.
            line2.BackColor = System.Drawing.Color.FromArgb(0xff,0x80, 0x00);
            line2.ForeColor = System.Drawing.Color.Black;
            Result.Add(conditionGroup2, line2);



            var condition3 =
                new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.GreaterThan, 0);
            var conditionGroup3 = new Infragistics.Win.ConditionGroup();
            conditionGroup3.Add(condition3);
            var line3 = new Infragistics.Win.Appearance("<>0 Err");
            line3.BackColor = System.Drawing.Color.Red;
            line3.ForeColor = System.Drawing.Color.Black;
            Result.Add(conditionGroup3, line3);



            return Result;
        }
    }
}
