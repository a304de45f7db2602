/*
 * Colors one grid column by its cell value. SetUp builds a ConditionValueAppearance that holds
 * four equality rules and assigns it to the column's ValueBasedAppearance. Each rule pairs one
 * exact code with a keyed Appearance: SP is yellow, AP is dodger blue, NP is light yellow and NPwB
 * is light sky blue. All four use black text.
 */
using System;
using Infragistics.Win.UltraWinGrid;

namespace VALSALOR.PlmJobManager.JobServer.Objects_tbl_AND_TaskSheduler_tbl_UltraGridLayout
{
    public class ObjectUgMaster_Type_Colume
    {
        /// <summary>
        /// The column object is changed in place through its ValueBasedAppearance property, and the
        /// ref variable itself is never reassigned.
        /// </summary>
        public static void SetUp(ref UltraGridColumn UltraGridColumn_p)
        {
            UltraGridColumn_p.ValueBasedAppearance = SetColorCondition(UltraGridColumn_p);
        }

        /// <summary>
        /// Each rule is built the same way: a ConditionGroup holding one OperatorCondition, paired
        /// with an Appearance, then added to the result.
        /// </summary>
        private static Infragistics.Win.ConditionValueAppearance SetColorCondition(Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider_p)
        {
            var Result = new Infragistics.Win.ConditionValueAppearance();
            var conditionGroup1 = new Infragistics.Win.ConditionGroup();
            // Equals compares the whole value, so only a cell of exactly "SP" takes this color.
            // Values that match none of the four codes keep the column's normal look.
            var condition1 = new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.Equals, "SP");
            conditionGroup1.Add(condition1);
            // The string passed to the Appearance constructor is its key, and it is set equal to
            // the code it colors.
            var line1 = new Infragistics.Win.Appearance("SP");
            line1.BackColor = System.Drawing.Color.Yellow;
            line1.ForeColor = System.Drawing.Color.Black;
            Result.Add(conditionGroup1, line1);

            var conditionGroup2 = new Infragistics.Win.ConditionGroup();
            var condition2 = new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.Equals, 
                                                                    "AP");
            conditionGroup2.Add(condition2);
            var line2 = new Infragistics.Win.Appearance("AP");
            line2.BackColor = System.Drawing.Color.DodgerBlue;
            line2.ForeColor = System.Drawing.Color.Black;
            Result.Add(conditionGroup2, line2);


            var conditionGroup3 = new Infragistics.Win.ConditionGroup();
            var condition3 = new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.Equals, "NP");
            conditionGroup3.Add(condition3);
            var line3 = new Infragistics.Win.Appearance("NP");
            line3.BackColor = System.Drawing.Color.LightYellow;
            line3.ForeColor = System.Drawing.Color.Black;
            Result.Add(conditionGroup3, line3);




            var conditionGroup4 = new Infragistics.Win.ConditionGroup();
            // Because the comparison is whole-value, "NPwB" is not caught by the "NP" rule above
            // and gets its own color.
            var condition4 = new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.Equals, "NPwB");
            conditionGroup4.Add(condition4);
            var line4 = new Infragistics.Win.Appearance("NPwB");
            line4.BackColor = System.Drawing.Color.LightSkyBlue;
            line4.ForeColor = System.Drawing.Color.Black;
            Result.Add(conditionGroup4, line4);



            // Each rule tests equality against a different string, so at most one of them can
            // match any cell.
            return Result;
        }
    }
}
