/*
 * Builds the value-based colouring for a process-state grid column. SetUp asks SetColorCondition
 * for a ConditionValueAppearance and assigns it to the column, replacing whatever
 * ValueBasedAppearance it had before. SetColorCondition adds one condition group per state, each
 * paired with a named Appearance whose back and fore colours come from ProcStateColors. The groups
 * are an exact D, suffix tests for .OK, .W/.WRN and .ERR, and then Like patterns for the P, M, X,
 * N and A prefixes. They are added in a fixed order, which the M and M* entries rely on.
 */
using System;
using Infragistics.Win;
using VALSALOR.PlmJobManager.JobServer.ProcessState;
using Infragistics.Win.UltraWinGrid;

namespace VALSALOR.PlmJobManager.JobServer.Objects_tbl_AND_TaskSheduler_tbl_UltraGridLayout
{
    /// <summary>
    /// Colours process-state values by single-letter codes and by ".OK", ".W"/".WRN" and ".ERR"
    /// suffixes; all colours come from ProcStateColors.
    /// </summary>
    public class ProcStateCol_Colume
    {


        /// <summary>
        /// Each call builds a new appearance object and assigns it to the column, so calling it
        /// again swaps in an equal but separate set of conditions.
        /// </summary>
        public static void SetUp(ref UltraGridColumn UltraGridColumn_p)
        {
            // The column itself is handed over as the formula provider, which works because
            // UltraGridColumn implements IFormulaProvider.
            UltraGridColumn_p.ValueBasedAppearance = SetColorCondition(UltraGridColumn_p);
        }
           

        /// <summary>
        /// Returns one ConditionValueAppearance that holds condition groups in the order they are
        /// added. Each group has a single OperatorCondition, except the warning group, which has
        /// two.
        /// </summary>
        private static Infragistics.Win.ConditionValueAppearance SetColorCondition(Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider_p)
        {
            var Result = new Infragistics.Win.ConditionValueAppearance();


            var conditionGroup1 = new Infragistics.Win.ConditionGroup();
            // Like without a wildcard requires the whole value to be "D", so a value such as
            // "D.OK" is left to the suffix conditions below.
            var condition1 = new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.Like, "D");
            conditionGroup1.Add(condition1);
            var line1 = new Infragistics.Win.Appearance("D=Done");
            line1.BackColor = (ProcStateColors.D_Done.Background);
            line1.ForeColor = (ProcStateColors.D_Done.Foreground);
            // Each Add pairs one condition group with the appearance applied to cells whose value
            // meets it.
            Result.Add(conditionGroup1, line1);



            // EndsWith tests only the tail, so "D.OK", "P.OK" and "A.OK" all land here whatever
            // their leading letter.
            var condition2 = new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.EndsWith, ".OK");

            var conditionGroup2 = new Infragistics.Win.ConditionGroup();
            conditionGroup2.Add(condition2);
            var line2 = new Infragistics.Win.Appearance(".OK");
            line2.BackColor = (ProcStateColors.Ok.Background);
            line2.ForeColor = (ProcStateColors.Ok.Foreground);
            Result.Add(conditionGroup2, line2);



            // The warning group is the only group that holds more than one condition.
            var conditionGroup3 = new Infragistics.Win.ConditionGroup();
            // Or makes either suffix enough; the default And would need both to hold at once.
            conditionGroup3.CombineOperator = Infragistics.Win.LogicalOperator.Or;
            // ".W" does not match "X.WRN" and ".WRN" does not match "X.W", which is why both tests
            // are needed.
            conditionGroup3.Add(new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.EndsWith, ".W"));
            conditionGroup3.Add(new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.EndsWith, ".WRN"));

            var line3 = new Infragistics.Win.Appearance(".WRN");
            line3.BackColor = ProcStateColors.Wrn_Warning.Background;
            line3.ForeColor = ProcStateColors.Wrn_Warning.Foreground;
            Result.Add(conditionGroup3, line3);



            // The suffix groups sit ahead of the prefix patterns. A value such as "P.ERR"
            // therefore meets this group before it reaches the P* entry.
            var condition4 = new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.EndsWith, ".ERR");

            var conditionGroup4 = new Infragistics.Win.ConditionGroup();
            conditionGroup4.Add(condition4);
            // Only the ".ERR" suffix is tested, despite the wildcard-style appearance name.
            var line4 = new Infragistics.Win.Appearance("*.Err*=Error");
            line4.BackColor = ProcStateColors.Err_Error.Background;
            line4.ForeColor = ProcStateColors.Err_Error.Foreground;
            Result.Add(conditionGroup4, line4);


            // The trailing * lets any text follow the letter. "P", "P1" and "P.x" all match, but
            // "xP" does not.
            var condition5 =
                new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.Like, "P*");

            var conditionGroup5 = new Infragistics.Win.ConditionGroup();
            conditionGroup5.Add(condition5);
            var line5 = new Infragistics.Win.Appearance("P*=in Process");
            line5.BackColor = ProcStateColors.P_InProcess.Background;
            line5.ForeColor = ProcStateColors.P_InProcess.Foreground;
            Result.Add(conditionGroup5, line5);



            // Plain "M" is tested before "M*" so an exact "M" can carry its own colour; "M*" also
            // matches "M" itself.
            var condition6 =
                new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.Like, "M");

            var conditionGroup6 = new Infragistics.Win.ConditionGroup();
            conditionGroup6.Add(condition6);
            var line6 = new Infragistics.Win.Appearance("M=M(anuell)");
            // The exact M entry and the M* entry below read their colours from separate M_Manual
            // calls, one without an argument and one with true, so the two can be coloured
            // differently.
            line6.BackColor = ProcStateColors.M_Manual().Background;
            line6.ForeColor = ProcStateColors.M_Manual().Foreground;
            Result.Add(conditionGroup6, line6);

            var condition7 =
                new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.Like, "M*");

            var conditionGroup7 = new Infragistics.Win.ConditionGroup();
            conditionGroup7.Add(condition7);
            var line7 = new Infragistics.Win.Appearance("M*=M*(anuell)");
            line7.BackColor = ProcStateColors.M_Manual(true).Background;
            line7.ForeColor = ProcStateColors.M_Manual(true).Foreground;
            Result.Add(conditionGroup7, line7);


            // Like "X*" also matches the bare value "X", so a lone X needs no separate entry.
            var condition10 =
                new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.Like, "X*");

            var conditionGroup10 = new Infragistics.Win.ConditionGroup();
            conditionGroup10.Add(condition10);
            var line10 = new Infragistics.Win.Appearance("X*=eXcludet");
            line10.BackColor = ProcStateColors.X_Excluded.Background;
            line10.ForeColor = ProcStateColors.X_Excluded.Foreground;
            Result.Add(conditionGroup10, line10);


            // Like the other prefix entries, N* is added after the suffix groups, so a value such
            // as "N.W" meets the warning group first.
            var condition11 =
                new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.Like, "N*");

            var conditionGroup11 = new Infragistics.Win.ConditionGroup();
            conditionGroup11.Add(condition11);
            var line11 = new Infragistics.Win.Appearance("N*=Not Processed");
            line11.BackColor = ProcStateColors.N_None.Background;
            line11.ForeColor = ProcStateColors.N_None.Foreground;
            Result.Add(conditionGroup11, line11);



            // A* is the last pattern added. A value starting with A still meets the suffix groups
            // first when it ends in .OK, .W, .WRN or .ERR.
            var condition12 =
                new Infragistics.Win.OperatorCondition(Infragistics.Win.ConditionOperator.Like, "A*");

            var conditionGroup12 = new Infragistics.Win.ConditionGroup();
            conditionGroup12.Add(condition12);
            var line12 = new Infragistics.Win.Appearance("A*=A(utomatic)");
            line12.BackColor = ProcStateColors.A_Automatic.Background;
            line12.ForeColor = ProcStateColors.A_Automatic.Foreground;
            Result.Add(conditionGroup12, line12);




            // A value that meets none of these conditions, such as an empty cell or one starting
            // with another letter, gets no entry from this object.
            return Result;
        }
    }
}
