/*
 * Checks a value list through the IValueList interface the editors use. The tests look up display
 * text by data value and data value by text, read items by position, and show how DisplayStyle,
 * FormatString and SortStyle change what each position reports. index is passed by ref and reset
 * to -1 before each lookup. It receives the matched item's position, or stays -1 on a miss.
 */
using Infragistics.Win;
using Xunit;

namespace JobManager.Tests.Win
{
    // A value list's items and lookup as the editors ask for them through IValueList.
    public class ValueListTests
    {
        [Fact]
        public void TheEditorsLookUpTheTextOfADataValueAndTheDataValueOfAText()
        {
            ValueList valueList = new ValueList();
            valueList.ValueListItems.Add(1, "one");
            valueList.ValueListItems.Add(2, "two");
            // This third item has data value 3 and no display text.
            valueList.ValueListItems.Add(new ValueListItem(3));
            IValueList list = valueList;

            int index = -1;
            Assert.Equal("two", list.GetText(2, ref index));
            Assert.Equal(1, index);
            index = -1;
            // The string "2" still finds the item whose data value is the integer 2.
            Assert.Equal("two", list.GetText("2", ref index));
            index = -1;
            // An item without display text shows its data value as text.
            Assert.Equal("3", list.GetText(3, ref index));
            index = -1;
            Assert.Null(list.GetText(99, ref index));
            Assert.Equal(-1, index);
            index = -1;
            Assert.Null(list.GetText(null, ref index));

            index = -1;
            // Text lookup ignores case, so "TWO" finds the item at position 1.
            Assert.Equal(2, list.GetValue("TWO", ref index));
            Assert.Equal(1, index);
            index = -1;
            // The item with no text is found by the text of its data value.
            Assert.Equal(3, list.GetValue("3", ref index));
            Assert.Equal(2, index);
            index = -1;
            Assert.Null(list.GetValue("four", ref index));
            Assert.Equal(-1, index);

            index = -1;
            // With start 0 and true as the last argument, "t" returns 2, the data value of the
            // item whose text begins with it.
            Assert.Equal(2, list.GetValue("t", ref index, 0, true));
            Assert.Equal(1, index);
            Assert.Equal(0, valueList.FindStringExact("ONE"));
            Assert.Equal(-1, valueList.FindString("o", 0));

            // An item whose data value is null answers for null.
            valueList.ValueListItems.Add(null, "(none)");
            index = -1;
            Assert.Equal("(none)", list.GetText(null, ref index));
            // The null-valued item was added fourth, so its position is 3.
            Assert.Equal(3, index);
        }

        [Fact]
        public void WhatAnItemShowsFollowsTheListsDisplayStyleAndTheItemsFollowItsSortStyle()
        {
            ValueList valueList = new ValueList();
            valueList.ValueListItems.Add(20, "b");
            valueList.ValueListItems.Add(10, "c");
            valueList.ValueListItems.Add(30, "a");
            valueList.ValueListItems.Add(new ValueListItem(40));
            IValueList list = valueList;

            // One-argument GetText reads by position. Position 3 falls back to its data value, and
            // position 7, past the end, gives an empty string rather than null.
            Assert.Equal("b", list.GetText(0));
            Assert.Equal("40", list.GetText(3));
            Assert.Equal(string.Empty, list.GetText(7));

            valueList.DisplayStyle = ValueListDisplayStyle.DataValue;
            Assert.Equal("20", list.GetText(0));
            int index = -1;
            Assert.Equal("30", list.GetText(30, ref index));

            valueList.DisplayStyle = ValueListDisplayStyle.DisplayText;
            // Under DisplayText, the item without text shows empty instead of its value.
            Assert.Equal(string.Empty, list.GetText(3));

            valueList.FormatString = "000";
            valueList.DisplayStyle = ValueListDisplayStyle.DataValue;
            // FormatString applies to data values shown under the DataValue style, so 10 becomes
            // 010.
            Assert.Equal("010", list.GetText(1));

            valueList.DisplayStyle = ValueListDisplayStyle.DisplayText;
            valueList.SortStyle = ValueListSortStyle.Ascending;
            // Ascending sorts by text, so the textless item comes first, then a, b and c. Position
            // 1 now holds 30.
            Assert.Equal(new object[] { "", "a", "b", "c" }, new object[] { list.GetText(0), list.GetText(1), list.GetText(2), list.GetText(3) });
            Assert.Equal(30, list.GetValue(1));

            valueList.SortStyle = ValueListSortStyle.DescendingByValue;
            // DescendingByValue orders by data value instead: 40, 30, 20, 10.
            Assert.Equal(new object[] { 40, 30, 20, 10 }, new object[] { list.GetValue(0), list.GetValue(1), list.GetValue(2), list.GetValue(3) });
        }
    }
}
