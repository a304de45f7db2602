using System.Drawing;
using Infragistics.Win;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// The Win core's jobs as the program joins them: appearances resolved from value conditions and merged,
    /// and a value list's items and lookup.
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
        public void AppearancesResolveFromTheMatchingConditionAndMergeOnlyWhatIsStillRequested()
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

            // Merging data into data: the source's set properties fill what is requested and unset.
            AppearanceData source = new AppearanceData();
            source.FontData.Bold = DefaultableBoolean.True;
            source.BackColor = Color.White;
            AppearanceData.Merge(ref target, ref source, ref requested);
            Assert.Equal(DefaultableBoolean.True, target.FontData.Bold);
            Assert.Equal(Color.Red.ToArgb(), target.BackColor.ToArgb());
            Assert.Equal((AppearancePropFlags)0, requested);
        }

        [Fact]
        public void AValueListLooksUpTextsByValueAndValuesByText()
        {
            ValueList list = new ValueList();
            list.ValueListItems.Add(1, "Open");
            list.ValueListItems.Add(2, "Running");
            list.ValueListItems.Add(3, "Done");

            int index = -1;
            Assert.Equal("Running", list.GetText(2, ref index));
            Assert.Equal(1, index);

            index = -1;
            Assert.Null(list.GetText(9, ref index));
            Assert.Equal(-1, index);

            index = -1;
            Assert.Equal(3, list.GetValue("done", ref index));
            Assert.Equal(2, index);

            Assert.Equal(1, list.FindString("Ru"));
            Assert.Equal(-1, list.FindStringExact("Run"));
            Assert.Equal(0, list.FindStringExact("Open"));
        }
    }
}
