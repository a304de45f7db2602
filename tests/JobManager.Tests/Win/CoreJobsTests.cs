using System.Drawing;
using Infragistics.Win;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// Appearances resolved from value conditions, as the job server colours its result code column.
    /// </summary>
    public class CoreJobsTests
    {
        // The job server's result code column: 0 is OK (green), "-n" an orange error, > 0 a red error.
        private static ConditionValueAppearance ResultCodeColours()
        {
            ConditionValueAppearance result = new ConditionValueAppearance();
            Add(result, new OperatorCondition(ConditionOperator.Like, 0), Color.GreenYellow);
            Add(result, new OperatorCondition(ConditionOperator.StartsWith, "-"), Color.FromArgb(0xff, 0x80, 0x00));
            Add(result, new OperatorCondition(ConditionOperator.GreaterThan, 0), Color.Red);
            return result;
        }

        private static void Add(ConditionValueAppearance values, ICondition condition, Color backColor)
        {
            ConditionGroup group = new ConditionGroup();
            group.Add(condition);
            Appearance appearance = new Appearance();
            appearance.BackColor = backColor;
            appearance.ForeColor = Color.Black;
            values.Add(group, appearance);
        }

        private static Color ResolvedBackColor(ConditionValueAppearance values, object value)
        {
            AppearanceData data = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.BackColor;
            values.ResolveAppearance(ref data, ref flags, value, null);
            return data.BackColor;
        }

        [Fact]
        public void AResultCodeTakesTheColourOfTheFirstMatchingConditionAndKeepsWhatIsAlreadyResolved()
        {
            ConditionValueAppearance colours = ResultCodeColours();
            Assert.Equal(Color.GreenYellow.ToArgb(), ResolvedBackColor(colours, 0).ToArgb());
            Assert.Equal(Color.FromArgb(0xff, 0x80, 0x00).ToArgb(), ResolvedBackColor(colours, "-2").ToArgb());
            Assert.Equal(Color.Red.ToArgb(), ResolvedBackColor(colours, 7).ToArgb());

            // A property the target already holds stays; the merged ones leave the requested flags.
            AppearanceData target = new AppearanceData();
            target.ForeColor = Color.Blue;
            AppearancePropFlags requested = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.FontBold;
            colours.ResolveAppearance(ref target, ref requested, 7, null);
            Assert.Equal(Color.Red.ToArgb(), target.BackColor.ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), target.ForeColor.ToArgb());
            Assert.Equal(AppearancePropFlags.FontBold, requested);
        }
    }
}
