using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    internal partial class CT_Table
    {
        #region ISupportSetProperty

        /// <summary>
        /// The children of a table (CT_Table): the table properties, the grid (whose columns become
        /// TblGrid) and the rows, added to Tr in the order read.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.TblPr:
                    this.TblPr = value as CT_TableProperties;
                    break;
                case ElementPropertyIds.TblGrid:
                    CT_TableGrid grid = value as CT_TableGrid;
                    this.TblGrid = grid != null ? grid.GridCol : null;
                    break;
                case ElementPropertyIds.Tr:
                    CT_TableRow row = value as CT_TableRow;
                    if (row == null)
                        break;
                    if (this.Tr == null)
                        this.Tr = new List<CT_TableRow>();
                    this.Tr.Add(row);
                    break;
            }
        }

        #endregion // ISupportSetProperty
    }
}
