using System.ComponentModel;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// The grid binds its layout's bands and rows through the grid's own binding context, and its rows are what the
    /// filters, the sorted columns and the summaries are evaluated on. The grid and its drop-downs are refused by their
    /// licence check, so binding a table or a data set, sorting, filtering, summing and editing a cell stay behind it.
    /// </summary>
    public class GridTests
    {
        [Fact]
        public void TheGridAndItsDropDownsAreRefusedAndALayoutNoGridHoldsHasNoBandsToBind()
        {
            Assert.Throws<LicenseException>(() => new UltraGrid());
            Assert.Throws<LicenseException>(() => new UltraCombo());
            Assert.Throws<LicenseException>(() => new UltraDropDown());

            UltraGridLayout layout = new UltraGridLayout();
            Assert.Equal(0, layout.Bands.Count);
        }
    }
}
