using System.IO;
using System.Text;
using Infragistics.Win.UltraWinGrid;

namespace VALSALOR.PlmJobManager.UIControls
{
    /// <summary>
    /// The job server's grid: its layout is set from an XML string, and the unbound columns that
    /// the calculated columns fill are removed again before a layout is styled.
    /// </summary>
    public class UltraGridCustomControl : UltraGrid
    {
        public void DisplayLayoutXmlSet(string layoutXml)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(layoutXml)))
            {
                this.DisplayLayout.LoadFromXml(stream);
            }
        }

        public void RemoveCalculatedColumns()
        {
            foreach (UltraGridBand band in this.DisplayLayout.Bands)
            {
                band.Columns.ClearUnbound();
            }
        }
    }
}
