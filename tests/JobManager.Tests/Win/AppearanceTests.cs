/*
 * Exercises how appearance values resolve and merge, along with a case-insensitive match
 * condition, margins serialization, a scaled image part and the animation manager. Resolution and
 * merge methods fill an AppearanceData passed by ref. They also clear, in a ref flag set, the bit
 * of each property they supplied, so the flags left afterwards show what is still unresolved. The
 * tests assert on both the filled data and those leftover flags.
 */
using System;
using System.Drawing;
using System.Threading;
using Infragistics.Win;
using Xunit;

namespace JobManager.Tests.Win
{
    // The Win core's appearance resolution, its conditions, margins and image helpers.
    public class AppearanceTests
    {
        [Fact]
        public void AnItemsAppearanceWinsOverItsListsAndOnlyTheRequestedPropertiesStayUnresolved()
        {
            // Index 1 has its own red back colour, while the list supplies blue back, green fore
            // and bold, so the item's value must win for back colour only.
            ValueList list = new ValueList();
            list.ValueListItems.Add(1, "one");
            list.ValueListItems.Add(2, "two");
            list.ValueListItems[1].Appearance.BackColor = Color.Red;
            list.Appearance.BackColor = Color.Blue;
            list.Appearance.ForeColor = Color.Green;
            list.Appearance.FontData.Bold = DefaultableBoolean.True;

            AppearanceData appData = new AppearanceData();
            // TextHAlign is requested but set by neither the item nor the list, so it is the one
            // bit expected to survive in flags.
            AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.FontBold | AppearancePropFlags.TextHAlign;
            list.ResolveItemAppearance(1, ref appData, ref flags, null);

            Assert.Equal(Color.Red, appData.BackColor);
            Assert.Equal(Color.Green, appData.ForeColor);
            Assert.Equal(DefaultableBoolean.True, appData.FontData.Bold);
            // Back colour, fore colour and bold were each supplied from one level or the other, so
            // their bits were cleared and only TextHAlign remains.
            Assert.Equal(AppearancePropFlags.TextHAlign, flags);

            // An item without an appearance of its own takes the list's.
            AppearanceData other = new AppearanceData();
            AppearancePropFlags otherFlags = AppearancePropFlags.BackColor;
            // Index 0 has no appearance of its own, so blue comes from the list and its single
            // requested bit is cleared, leaving 0.
            list.ResolveItemAppearance(0, ref other, ref otherFlags, null);
            Assert.Equal(Color.Blue, other.BackColor);
            Assert.Equal((AppearancePropFlags)0, otherFlags);
        }

        [Fact]
        public void MergingKeepsWhatTheTargetHoldsAndLeavesExcludedPropertiesRequested()
        {
            Appearance sourceAppearance = new Appearance();
            sourceAppearance.BackColor = Color.Blue;
            sourceAppearance.ForeColor = Color.Green;
            sourceAppearance.TextHAlign = HAlign.Right;
            sourceAppearance.FontData.Italic = DefaultableBoolean.True;
            // The source sets four properties: back colour, fore colour, horizontal alignment and
            // italic. These four bits are the ones the merge below is expected to clear from
            // AllRenderAndCursor.
            AppearanceData source = sourceAppearance.Data;

            // Into an empty target: the source's settings are taken whole, and only the requested bits the source
            // supplied are cleared; the merged font data is the target's own.
            AppearanceData empty = new AppearanceData();
            AppearancePropFlags all = AppearancePropFlags.AllRenderAndCursor;
            AppearanceData.Merge(ref empty, ref source, ref all);
            Assert.Equal(Color.Blue, empty.BackColor);
            Assert.Equal(DefaultableBoolean.True, empty.FontData.Italic);
            Assert.Equal(AppearancePropFlags.AllRenderAndCursor & ~(AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.TextHAlign | AppearancePropFlags.FontItalic), all);
            // Setting the target's italic to False after the merge, while the source still reads
            // True, shows the two font data objects are not shared.
            empty.FontData.Italic = DefaultableBoolean.False;
            Assert.Equal(DefaultableBoolean.True, source.FontData.Italic);

            // Into a target that holds a fore colour: it keeps it, takes the requested rest, and the excluded
            // alignment is neither merged nor taken off the request.
            AppearanceData target = new AppearanceData();
            target.ForeColor = Color.Black;
            AppearancePropFlags requested = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.TextHAlign;
            AppearancePropFlags excluded = AppearancePropFlags.TextHAlign;
            // The target keeps its black fore colour, yet the ForeColor bit still leaves the
            // request. Only the excluded TextHAlign stays requested.
            AppearanceData.MergeExclude(ref target, ref source, ref requested, ref excluded);
            Assert.Equal(Color.Blue, target.BackColor);
            Assert.Equal(Color.Black, target.ForeColor);
            Assert.Equal(HAlign.Default, target.TextHAlign);
            Assert.Equal(AppearancePropFlags.TextHAlign, requested);
        }

        [Fact]
        public void ACaseInsensitiveMatchConditionKeepsTheCaseOfItsPattern()
        {
            // \D is any character but a digit; lowered it would be \d, a digit.
            Assert.True(new OperatorCondition(ConditionOperator.Match, @"^\D+$", false).Matches("abc", null));
        }

        [Fact]
        public void MarginsLeftAtTheirDefaultsComeBackFromSerialization()
        {
            // The margins are round-tripped through MiscControlsTests.SaveAndLoad, and the loaded
            // copy must carry all four sides as they were set.
            Margins loaded = MiscControlsTests.SaveAndLoad(new Margins(1, 2, 3, 4, false));
            Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { loaded.Left, loaded.Top, loaded.Right, loaded.Bottom });
        }

        [Fact]
        public void AScaledImageOfAPartShowsOnlyThatPart()
        {
            // A 2x1 bitmap whose left pixel is red. Its right pixel is left untouched, which in a
            // new 32-bit ARGB bitmap is fully transparent.
            using (Bitmap original = new Bitmap(2, 1))
            {
                original.SetPixel(0, 0, Color.Red);

                // The source rectangle selects only the right pixel and scales it to 1x1, so an
                // alpha of 0 shows the red left pixel did not bleed into the result.
                using (Bitmap part = (Bitmap)DrawUtility.CreateScaledImage(original, new Size(1, 1), new Rectangle(1, 0, 1, 1)))
                    Assert.Equal(0, part.GetPixel(0, 0).A);
            }
        }

        [Fact]
        public void AConditionAddedTwiceIsGoneAfterClear()
        {
            ConditionValueAppearance conditions = new ConditionValueAppearance();
            OperatorCondition condition = new OperatorCondition(ConditionOperator.Equals, 1);
            // The identical condition object is added twice before Clear, which is the duplicate
            // case Clear has to cope with.
            conditions.Add(condition, new Appearance());
            conditions.Add(condition, new Appearance());
            conditions.Clear();

            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.BackColor;
            conditions.ResolveAppearance(ref appData, ref flags, 1, null);
            Assert.Equal(AppearancePropFlags.BackColor, flags);
        }

        [Fact]
        public void ResumingAnimationBeforeAnyControlExistsOnTheThreadDoesNotThrow()
        {
            // The manager's state is per thread, so a new thread has no control subscribed yet.
            Exception error = null;
            // Any exception is caught inside the thread and carried out through the captured
            // variable, because one left unhandled on another thread would never reach the
            // assertion. Join ensures it has been set before it is checked.
            Thread thread = new Thread(() =>
            {
                try { AnimatedImageManager.ResumeAnimation(); }
                catch (Exception e) { error = e; }
            });
            thread.Start();
            thread.Join();
            Assert.Null(error);
        }
    }
}
