using System.ComponentModel;
using Infragistics.Win.UltraWinListView;
using Xunit;

namespace JobManager.Tests.Win
{
    // The list view stays refused by the licence rule.
    public class ListViewTests
    {
        [Fact]
        public void TheListViewControlIsRefusedByTheLicenceRule()
        {
            Assert.Throws<LicenseException>(() => new UltraListView());
        }
    }
}
